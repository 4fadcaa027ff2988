/*
 * Saves the CityData.city_c tables under Application.persistentDataPath, a folder the app can
 * write to at run time. SaveData, which OnDisable calls, passes the whole CityData object to
 * SerializHelp.SerializeFile with the single target persistentDataPath/city_c. The four per-table
 * JSON writers for City, Card, Stations and Subways are private and reachable only through the
 * static saveData delegate, which Awake fills and OnDestroy clears of this instance's entries.
 * Each of them builds a JSON array in memory with LitJson and writes it as one line to a truncated
 * file. getTextForStreamingAssets is an unrelated blocking reader for files under
 * streamingAssetsPath.
 */
using UnityEngine;
using System.IO;
using LitJson;
using System.Text;


public class TableSave_T : MonoBehaviour
{
    /// <summary>
    /// Invoking saveData runs every subscribed writer from all live instances in subscription
    /// order, so with two live objects each JSON file is written twice.
    /// </summary>
    public delegate void Data();
    /// <summary>
    /// This delegate is static and separate from TableSave.saveData; each instance adds its four
    /// writers in Awake and takes them off in OnDestroy.
    /// </summary>
    public static Data saveData;
    // Use this for initialization
    void Awake()
    {
        // Once Awake has run, invoking TableSave_T.saveData regenerates the four JSON files
        // independently of SaveData, which never calls these writers.
        saveData += CreatConfigJson_Stations;
        saveData += CreatConfigJson_Subways;
        saveData += CreatConfigJson_City;
        saveData += CreatConfigJson_Card;
    }
    void OnDestroy()
    {
        // Removing the same method groups detaches exactly this instance's entries, so later
        // invocations do not reach a destroyed object.
        saveData -= CreatConfigJson_Stations;
        saveData -= CreatConfigJson_Subways;
        saveData -= CreatConfigJson_City;
        saveData -= CreatConfigJson_Card;
    }
    private void OnDisable()
    {
        // Unity calls OnDisable on each deactivation and before destruction, so city_c is
        // rewritten every time while the JSON files are left as they are.
        SaveData();
    }
    public void SaveData()
    {
        // The file has no extension and sits at the root of persistentDataPath, beside the JSON
        // files.
        string path2 = Application.persistentDataPath + "/city_c";
        // The live city_c object is handed over whole, so every table's in-memory state at this
        // moment ends up in this one file.
        SerializHelp.SerializeFile<CityData>(path2, CityData.city_c);
    }

    private void CreatConfigJson_City()
    {
        // Unlike the dataPath target used by TableSave, persistentDataPath is a per-user folder
        // the app may write to on every platform.
        string path = Application.persistentDataPath + "/City.json";
        // OpenOrCreate leaves old bytes in place, and truncating with SetLength(0) stops a shorter
        // new text from leaving a stale tail after the JSON.
        FileStream fs = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        fs.SetLength(0);//先清空之前的所有数据
        // sw wraps fs, so closing sw at the end also flushes and closes the file.
        StreamWriter sw = new StreamWriter(fs);
        StringBuilder cc = new StringBuilder();
        // The array is built in cc first and reaches the file only on the last loop pass.
        JsonWriter writer = new JsonWriter(cc);
        //遍历配置列表 每一个都必须设置其属性

        for (int i = 0; i < CityData.city_c.city.Length; i++)
        {
            // Because the array start is written inside the loop, an empty city array produces no
            // output and City.json is left at zero bytes, not [].
            if (i == 0)
            {
                writer.WriteArrayStart();
            }
            // Writes seventeen keys per city entry, in the same spellings and order as TableSave,
            // each name followed by exactly one value.
            writer.WriteObjectStart();
            writer.WritePropertyName("coin");
            writer.Write(CityData.city_c.city[i].coin);
            writer.WritePropertyName("diamond");
            writer.Write(CityData.city_c.city[i].diamond);
            writer.WritePropertyName("ice_level");
            writer.Write(CityData.city_c.city[i].ice_level);
            writer.WritePropertyName("leftTime");
            writer.Write(CityData.city_c.city[i].leftTime);
            writer.WritePropertyName("milk_level");
            writer.Write(CityData.city_c.city[i].milk_level);
            writer.WritePropertyName("milk_bonus");
            writer.Write(CityData.city_c.city[i].milk_bonus);
            writer.WritePropertyName("milk_speed");
            writer.Write(CityData.city_c.city[i].milk_speed);

            writer.WritePropertyName("ice_bonus");
            writer.Write(CityData.city_c.city[i].ice_bonus);
            writer.WritePropertyName("ice_speed");
            writer.Write(CityData.city_c.city[i].ice_speed);

            writer.WritePropertyName("ticketmax_bonus");
            writer.Write(CityData.city_c.city[i].ticketmax_bonus);
            writer.WritePropertyName("ticket_bonus");
            writer.Write(CityData.city_c.city[i].ticket_bonus);
            writer.WritePropertyName("randTime");
            writer.Write(CityData.city_c.city[i].randTime);
            writer.WritePropertyName("season");
            writer.Write(CityData.city_c.city[i].season);
            writer.WritePropertyName("ticket_level");
            writer.Write(CityData.city_c.city[i].ticket_level);
            writer.WritePropertyName("ticket_maxlevel");
            writer.Write(CityData.city_c.city[i].ticket_maxlevel);
            writer.WritePropertyName("using_car");
            writer.Write(CityData.city_c.city[i].using_car);
            writer.WritePropertyName("using_site");
            writer.Write(CityData.city_c.city[i].using_site);
            writer.WriteObjectEnd();
            // The last pass closes the array and writes cc as one newline-terminated line.
            if (i == CityData.city_c.city.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        // Close flushes the text and frees the file handle for the next write.
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// Builds Card.json with sixteen keys per card, using the same truncate, assemble and
    /// write-once steps as the city writer.
    /// </summary>
    private void CreatConfigJson_Card()
    {
        //内置文件还是不能存储  存储空间还是只有在外部文件中
        //可能需要二进制才能解决问题  直接调用bfg存储 就行了  但是player 要打到电脑上面才生效
        string path = Application.persistentDataPath + "/Card.json";
        FileStream fs = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        fs.SetLength(0);//先清空之前的所有数据
        StreamWriter sw = new StreamWriter(fs);
        StringBuilder cc = new StringBuilder();
        JsonWriter writer = new JsonWriter(cc);
        //遍历配置列表 每一个都必须设置其属性

        for (int i = 0; i < CityData.city_c.Cards.Length; i++)
        {
            // An empty Cards array leaves the file empty.
            if (i == 0)
            {
                writer.WriteArrayStart();
            }
            writer.WriteObjectStart();

            writer.WritePropertyName("id");
            writer.Write(CityData.city_c.Cards[i].id);
            writer.WritePropertyName("egg_have");
            writer.Write(CityData.city_c.Cards[i].egg_have);
            writer.WritePropertyName("egg_rand");
            writer.Write(CityData.city_c.Cards[i].egg_rand);
            writer.WritePropertyName("egg_total");
            writer.Write(CityData.city_c.Cards[i].egg_total);
            writer.WritePropertyName("ice_bonus");
            writer.Write(CityData.city_c.Cards[i].ice_bonus);
            writer.WritePropertyName("ice_speed");
            writer.Write(CityData.city_c.Cards[i].ice_speed);
            writer.WritePropertyName("jem");
            writer.Write(CityData.city_c.Cards[i].jem);
            writer.WritePropertyName("milk_bonus");
            writer.Write(CityData.city_c.Cards[i].milk_bonus);
            writer.WritePropertyName("milk_speed");
            writer.Write(CityData.city_c.Cards[i].milk_speed);
            writer.WritePropertyName("name");
            writer.Write(CityData.city_c.Cards[i].name);
            writer.WritePropertyName("sprite_id");
            writer.Write(CityData.city_c.Cards[i].sprite_id);
            writer.WritePropertyName("ticket_bonus");
            writer.Write(CityData.city_c.Cards[i].ticket_bonus);
            writer.WritePropertyName("sale_gem");
            writer.Write(CityData.city_c.Cards[i].sale_gem);
            writer.WritePropertyName("ticket_max");
            writer.Write(CityData.city_c.Cards[i].ticket_max);
            writer.WritePropertyName("type");
            writer.Write(CityData.city_c.Cards[i].type);
            writer.WritePropertyName("used");
            writer.Write(CityData.city_c.Cards[i].used);
            writer.WriteObjectEnd();
            if (i == CityData.city_c.Cards.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// Writes the station data to Stations.json, the name the table loader reads.
    /// </summary>
    private void CreatConfigJson_Stations()
    {
        // Stations.json lands at the root of persistentDataPath beside City.json, Card.json and
        // Subways.json.
        string path = Application.persistentDataPath + "/Stations.json";
        FileStream fs = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        fs.SetLength(0);//先清空之前的所有数据
        StreamWriter sw = new StreamWriter(fs);
        StringBuilder cc = new StringBuilder();
        JsonWriter writer = new JsonWriter(cc);
        //遍历配置列表 每一个都必须设置其属性

        for (int i = 0; i < CityData.city_c.Stations.Length; i++)
        {
            // With no stations, the truncated file stays empty.
            if (i == 0)
            {
                writer.WriteArrayStart();
            }
            // Writes nine keys per station; id and used are the values CreatStationPoint hands to
            // each marker's SetPoint.
            writer.WriteObjectStart();
            writer.WritePropertyName("id");
            writer.Write(CityData.city_c.Stations[i].id);
            writer.WritePropertyName("used");
            writer.Write(CityData.city_c.Stations[i].used);
            writer.WritePropertyName("coin_ice");
            writer.Write(CityData.city_c.Stations[i].coin_ice);
            writer.WritePropertyName("coin_milk");
            writer.Write(CityData.city_c.Stations[i].coin_milk);
            writer.WritePropertyName("challenge_coin");
            writer.Write(CityData.city_c.Stations[i].challenge_coin);
            writer.WritePropertyName("challenge_ice");
            writer.Write(CityData.city_c.Stations[i].challenge_ice);
            writer.WritePropertyName("challenge_milk");
            writer.Write(CityData.city_c.Stations[i].challenge_milk);
            writer.WritePropertyName("challenge_second");
            writer.Write(CityData.city_c.Stations[i].challenge_second);
            writer.WritePropertyName("challenge_ticket");
            writer.Write(CityData.city_c.Stations[i].challenge_ticket);
            writer.WriteObjectEnd();
            // Only here is the array closed and the assembled text written, once, as a single
            // line.
            if (i == CityData.city_c.Stations.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        // Closing the writer flushes the text and releases Stations.json.
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// Writes seventeen keys per subway entry to Subways.json.
    /// </summary>
    private void CreatConfigJson_Subways()
    {
        string path = Application.persistentDataPath + "/Subways.json";
        FileStream fs = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        fs.SetLength(0);//先清空之前的所有数据
        StreamWriter sw = new StreamWriter(fs);
        StringBuilder cc = new StringBuilder();
        JsonWriter writer = new JsonWriter(cc);
        //遍历配置列表 每一个都必须设置其属性

        for (int i = 0; i < CityData.city_c.Subways.Length; i++)
        {
            if (i == 0)
            {
                writer.WriteArrayStart();
            }
            writer.WriteObjectStart();
            writer.WritePropertyName("id");
            writer.Write(CityData.city_c.Subways[i].id);
            writer.WritePropertyName("name");
            writer.Write(CityData.city_c.Subways[i].name);
            writer.WritePropertyName("used");
            writer.Write(CityData.city_c.Subways[i].used);
            writer.WritePropertyName("level");
            writer.Write(CityData.city_c.Subways[i].level);
            writer.WritePropertyName("coin");
            writer.Write(CityData.city_c.Subways[i].coin);
            writer.WritePropertyName("jem");
            writer.Write(CityData.city_c.Subways[i].jem);
            writer.WritePropertyName("type");
            writer.Write(CityData.city_c.Subways[i].type);
            writer.WritePropertyName("spLevel");
            writer.Write(CityData.city_c.Subways[i].spLevel);
            writer.WritePropertyName("spOpen");
            writer.Write(CityData.city_c.Subways[i].spOpen);
            writer.WritePropertyName("station");
            writer.Write(CityData.city_c.Subways[i].station);
            writer.WritePropertyName("exp");
            writer.Write(CityData.city_c.Subways[i].exp);
            writer.WritePropertyName("durable");
            writer.Write(CityData.city_c.Subways[i].durable);
            writer.WritePropertyName("durable_max");
            writer.Write(CityData.city_c.Subways[i].durable_max);
            writer.WritePropertyName("bonus");
            // bonus is the per-car multiplier DoorCollider applies to fares, read through
            // using_car - 1.
            writer.Write(CityData.city_c.Subways[i].bonus);
            writer.WritePropertyName("using_card1");
            writer.Write(CityData.city_c.Subways[i].using_card1);
            writer.WritePropertyName("using_card2");
            writer.Write(CityData.city_c.Subways[i].using_card2);
            writer.WritePropertyName("spriteId");
            writer.Write(CityData.city_c.Subways[i].spriteId);
            writer.WriteObjectEnd();
            // The closing bracket and the single write happen on the final entry only.
            if (i == CityData.city_c.Subways.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        // Closing flushes and releases Subways.json.
        sw.Close();
        sw.Dispose();
    }

    //获取streamingAssets中文本  通用方法
    public string getTextForStreamingAssets(string path)
    {
        // path must begin with a separator because it is concatenated directly, for example
        // "/Card.json".
        string filePath = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            filePath = Application.streamingAssetsPath + path;
        }
        else
        {
            filePath = "file:///" + Application.streamingAssetsPath + path;
        }
        WWW www = new WWW(filePath);
        // The empty loop blocks the calling thread until the request finishes.
        while (!www.isDone)
        {
        }
        // A failed request is logged and returns string.Empty, which callers cannot tell apart
        // from an empty file.
        if (www.error != null)
        {
            Debug.LogError("error : " + filePath);
            return string.Empty;
        }
        // Every successful read logs its full text.
        Debug.Log("t_WWW.text=  " + www.text);
        return www.text;
    }
}
