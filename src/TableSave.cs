/*
 * Copies the in-memory CityData.city_c tables into four JSON files, City, Subways, Stations and
 * Card, under Application.dataPath/StreamingAssets. Each writer walks one array and emits a JSON
 * array of objects, field by field, with LitJson's JsonWriter into a StringBuilder. It then
 * truncates its file and writes that text as one line. SaveData runs all four in a fixed order and
 * OnDisable calls it, so deactivating or destroying the component saves; between Awake and
 * OnDestroy the same writers also sit on the static saveData delegate for outside callers.
 * getTextForStreamingAssets is a separate blocking reader for files under streamingAssetsPath.
 */
using UnityEngine;
using System.IO;
using LitJson;
using System.Text;

public class TableSave : MonoBehaviour
{
    /// <summary>
    /// Because saveData is static, one Invoke runs every subscribed writer from all live instances
    /// in subscription order, so two live TableSave objects would write each file twice.
    /// </summary>
    public delegate void Data();
    /// <summary>
    /// This delegate is static; each instance adds its four writers in Awake and takes them off in
    /// OnDestroy.
    /// </summary>
    public static Data saveData;
    // Use this for initialization
    void Awake()
    {
        // This subscription order (Stations, Subways, City, Card) differs from SaveData's, which
        // makes no difference because each writer reads CityData and writes only its own file.
        saveData += CreatConfigJson_Stations;
        saveData += CreatConfigJson_Subways;
        saveData += CreatConfigJson_City;
        saveData += CreatConfigJson_Card;
    }
    void OnDestroy()
    {
        // Unsubscribing with the same method groups removes exactly this instance's four entries,
        // so an Invoke after destruction does not reach this object.
        saveData -= CreatConfigJson_Stations;
        saveData -= CreatConfigJson_Subways;
        saveData -= CreatConfigJson_City;
        saveData -= CreatConfigJson_Card;
    }
    private void OnDisable()
    {
        // Unity calls OnDisable whenever the component or its GameObject is deactivated and before
        // OnDestroy, so every such event rewrites all four files.
        SaveData();
    }
    /// <summary>
    /// Writes synchronously on the calling thread; if one writer throws, for example on a locked
    /// file, the writers after it in this list do not run.
    /// </summary>
    public void SaveData()
    {
        CreatConfigJson_City();
        CreatConfigJson_Subways();
        CreatConfigJson_Stations();
        CreatConfigJson_Card();
    }

    private void CreatConfigJson_City()
    {
        //内置文件还是不能存储  存储空间还是只有在外部文件中
        //可能需要二进制才能解决问题  直接调用bfg存储 就行了  但是player 要打到电脑上面才生效
        string path = Application.dataPath + "/StreamingAssets/City.json";
        // OpenOrCreate keeps the old bytes, so the SetLength(0) below is what stops a shorter new
        // text from leaving the old file's tail behind as trailing garbage after the JSON.
        FileStream fs = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        fs.SetLength(0);//先清空之前的所有数据
        // Closing this writer at the end flushes its buffer and also closes fs, which it wraps.
        StreamWriter sw = new StreamWriter(fs);
        StringBuilder cc = new StringBuilder();
        // JsonWriter targets cc, not the stream, so the full array is assembled in memory before
        // any byte is written.
        JsonWriter writer = new JsonWriter(cc);
        //遍历配置列表 每一个都必须设置其属性

        for (int i = 0; i < CityData.city_c.city.Length; i++)
        {
            // The array opens inside the loop on the first pass, so an empty city array writes
            // nothing and leaves the file truncated to zero bytes rather than holding [].
            if (i == 0)
            {
                writer.WriteArrayStart();
            }
            // Each entry becomes one object of seventeen keys, spelled exactly as in these strings
            // with mixed styles such as leftTime and ticket_bonus; every WritePropertyName is
            // followed by exactly one Write so names and values stay paired.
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
            // Only the last pass closes the array and hands cc to the stream, giving one JSON line
            // ended by WriteLine's newline.
            if (i == CityData.city_c.city.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        // Close flushes the buffered text to disk and releases the file so the next save can
        // reopen it.
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// Uses the same assemble-then-write scheme over CityData.city_c.Cards, giving Card.json with
    /// sixteen keys per card.
    /// </summary>
    private void CreatConfigJson_Card()
    {
        //内置文件还是不能存储  存储空间还是只有在外部文件中
        //可能需要二进制才能解决问题  直接调用bfg存储 就行了  但是player 要打到电脑上面才生效
        string path = Application.dataPath + "/StreamingAssets/Card.json";
        FileStream fs = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        fs.SetLength(0);//先清空之前的所有数据
        StreamWriter sw = new StreamWriter(fs);
        StringBuilder cc = new StringBuilder();
        JsonWriter writer = new JsonWriter(cc);
        //遍历配置列表 每一个都必须设置其属性

        for (int i = 0; i < CityData.city_c.Cards.Length; i++)
        {
            // As with the city table, an empty Cards array leaves Card.json empty.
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
    /// Writes nine keys per station; id and used are the same two fields CreatStationPoint passes
    /// to each marker's SetPoint.
    /// </summary>
    private void CreatConfigJson_Stations()
    {
        //内置文件还是不能存储  存储空间还是只有在外部文件中
        //可能需要二进制才能解决问题  直接调用bfg存储 就行了  但是player 要打到电脑上面才生效
        string path = Application.dataPath + "/StreamingAssets/Stations.json";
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
            if (i == CityData.city_c.Stations.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// Writes seventeen keys per subway entry to Subways.json.
    /// </summary>
    private void CreatConfigJson_Subways()
    {
        //内置文件还是不能存储  存储空间还是只有在外部文件中
        //可能需要二进制才能解决问题  直接调用bfg存储 就行了  但是player 要打到电脑上面才生效
        string path = Application.dataPath + "/StreamingAssets/Subways.json";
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
            // This bonus is the per-car value DoorCollider multiplies into each fare while the
            // train's bonus is active, indexed by using_car - 1.
            writer.WritePropertyName("bonus");
            writer.Write(CityData.city_c.Subways[i].bonus);
            writer.WritePropertyName("using_card1");
            writer.Write(CityData.city_c.Subways[i].using_card1);
            writer.WritePropertyName("using_card2");
            writer.Write(CityData.city_c.Subways[i].using_card2);
            writer.WritePropertyName("spriteId");
            writer.Write(CityData.city_c.Subways[i].spriteId);
            writer.WriteObjectEnd();
            if (i == CityData.city_c.Subways.Length - 1)
            {
                writer.WriteArrayEnd();
                sw.WriteLine(cc.ToString());
            }
        }
        sw.Close();
        sw.Dispose();
    }
    //获取streamingAssets中文本  通用方法
    public string getTextForStreamingAssets(string path)
    {
        // path is appended straight to streamingAssetsPath, so it has to start with a separator,
        // for example "/City.json".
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
        // Spins on isDone with an empty body, so the call holds the calling thread until the
        // request completes.
        while (!www.isDone)
        {
        }
        // On error it logs the URL and returns string.Empty, so a failed read looks the same to
        // callers as an empty file.
        if (www.error != null)
        {
            Debug.LogError("error : " + filePath);
            return string.Empty;
        }
        // Successful reads log the whole text.
        Debug.Log("t_WWW.text=  " + www.text);
        return www.text;
    }
}
