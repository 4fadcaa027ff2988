using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

/// <summary>
/// Writes an object to a file. BinaryFormatter is gone from .NET 10, so the save is JSON, written
/// by LitJson like the tables.
/// </summary>
public static class SerializHelp
{
    public static void SerializeFile<T>(string path, T obj)
    {
        // LitJson also exports public static fields, and CityData.city_c points back at the
        // object, which would recurse without end. So the top level is built from the instance
        // fields only; the values below it (the table arrays) have no such fields.
        Dictionary<string, object> top = new Dictionary<string, object>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            top[f.Name] = f.GetValue(obj);
        }
        File.WriteAllText(path, JsonMapper.ToJson(top));
    }
}
