using UnityEngine;
using LitJson;
using System.IO;
public class AndroidTableIni : MonoBehaviour {
    public UnityEngine.UI.Text tet;
    void Awake () {
        ToRead();
	}
    void ToRead()
    {
        // Both branches end in TableInit_Station; NewCreatJson first writes any missing table
        // files so that all four can be opened.
        string path = Application.persistentDataPath + "/Stations.json";
        if (!Directory.Exists(path))
        {
        NewCreatJson();
        }
        else {
       
            TableInit_Station();

       
        }
    }
    void NewCreatJson()
    {
        // All four copies must run before TableInit_Station, because it opens every file and a
        // missing one makes its StreamReader throw.
        CreatToPersistentData("Card");
        CreatToPersistentData("City");
        CreatToPersistentData("Subways");
        CreatToPersistentData("Stations");
        TableInit_Station();
    }
    void CreatToPersistentData(string name)
    {
       


        // Resources.Load finds the asset by name without extension; when it is null nothing is
        // written, and a later read of that table fails.
        TextAsset tt = Resources.Load(name) as TextAsset;

            if (tt != null)
            {
            Debug.Log(tt.text);
                //用持久化路径来创建文件
                string fileDataPath3 = Application.persistentDataPath + "/"+name+".json";
      

                //创建文件
                if (!File.Exists(fileDataPath3))
                {
                   Debug.Log("there");
                // The handle from File.Create is closed before StreamWriter opens the same path,
                // otherwise the second open would clash with it.
                FileStream filecrea = File.Create(fileDataPath3);
                filecrea.Close();
                //文件写入
                StreamWriter writer4 = new StreamWriter(fileDataPath3);
                writer4.WriteLine(tt.text);
                writer4.Close();
                  Debug.Log("thereppp");
            }
            }
            else
            {
                MonoBehaviour.print("未找到 helpInfo_inspire_keyboard ");
            }
        

    }
    void Start () {
    }
	
	void Update () {
		
	}
    void GameInit()
    {
      int  ins=PlayerPrefs.GetInt("install");
        if (ins < 10)
        {
        }
    }
    void TableInit_Station()//初始化
    {
        //Station表
       

        string SavePath = Application.persistentDataPath + "/Stations.json";

        // Each table is read whole and its array replaces the previous one on CityData.city_c, so
        // Train and the other readers see the new data afterwards.
        StreamReader sr = new StreamReader(SavePath);
        string sAll = sr.ReadToEnd();
      

        if (tet != null)
        {
            tet.text = sAll;
        }
        // JsonMapper.ToObject with an array type expects the file's top level to be a JSON array
        // whose keys match the public field names.
        CityData.city_c.Stations = JsonMapper.ToObject<Station_storage[]>(sAll);
        sr.Dispose();
        sr.Close();

        //Subway表
        SavePath = Application.persistentDataPath + "/Subways.json";
        StreamReader sr2 = new StreamReader(SavePath);
        string sAll2 = sr2.ReadToEnd();
        CityData.city_c.Subways = JsonMapper.ToObject<Subway_storage[]>(sAll2);
        sr2.Dispose();
        sr2.Close();

        //Card表
        SavePath = Application.persistentDataPath + "/Card.json";
        StreamReader sr3 = new StreamReader(SavePath);
        string sAll3 = sr3.ReadToEnd();
        CityData.city_c.Cards = JsonMapper.ToObject<BonusCard[]>(sAll3);
        sr3.Dispose();
        sr3.Close(); //城市表
        SavePath = Application.persistentDataPath + "/City.json";
        StreamReader sr4 = new StreamReader(SavePath);
        string sAll4 = sr4.ReadToEnd();
        CityData.city_c.city = JsonMapper.ToObject<City[]>(sAll4);
        sr4.Dispose();
        sr4.Close();
    }






    /// <summary>
    /// 获取可读文本数据
    /// streamingAssets
    /// </summary>
    public string getTextForStreamingAssets(string path)
    {
        string t_data = string.Empty;

        // 在Android中，你所看到的相对路径的起始位置是jar:file:///+"Application.streamingAssetsPath"。
        // 而Application.streamingAssetsPath在平台不同时返回值也是不一样的。
        // 在PC平台，所返回的值是"Assets/StreamingAssets"。此时你可以用相对路径"file://" + Application.streamingAssetsPath。
        // 但在Android平台，它的返回值是"jar:file://" + Application.dataPath + "!/assets"。
        // 在这个目录下的文件被包装在了.apk文件下，并且不可读（iOS平台也是如此）。
        if (Application.platform == RuntimePlatform.Android)
        {
            // No separator is added, so path must begin with "/"; on Android the persistent copy
            // is read instead of the packed streaming asset.
            t_data = Application.persistentDataPath + path;
        }
        else
        {
            t_data = "file:///" + Application.streamingAssetsPath + path;
        }

        WWW t_WWW = new WWW(t_data);

        // Spins until the request completes, holding the calling frame until the file is read.
        while (!t_WWW.isDone)
        {
            //等待这个文件被解析出来  
        }
        // On a load error the failing location is logged and an empty string is returned instead
        // of text.
        if (t_WWW.error != null)
        {
            Debug.LogError("error : " + t_data);
            return string.Empty;
        }
        Debug.Log("t_WWW.text=  " + t_WWW.text);
        return t_WWW.text;

    }
}
