using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Loads data from Resources and keeps saved data as BinaryFormatter files under
/// Application.persistentDataPath. Paths may be given with or without a leading slash.
/// </summary>
public static class DataManagingUtility<T>
{
    public static TResource LoadDataFromResources<TResource>(string path) where TResource : Object
    {
        return Resources.Load<TResource>(path);
    }

    public static void SaveDataWithBinarryFormatter(T data, string path)
    {
        using (var stream = File.Create(GetFullPath(path)))
        {
            new BinaryFormatter().Serialize(stream, data);
        }
    }

    public static T LoadDataWithBinarryFormatter(string path)
    {
        using (var stream = File.OpenRead(GetFullPath(path)))
        {
            return (T) new BinaryFormatter().Deserialize(stream);
        }
    }

    public static bool DataExists(string path) => File.Exists(GetFullPath(path));

    public static void ClearData(string path)
    {
        if (DataExists(path)) File.Delete(GetFullPath(path));
    }

    private static string GetFullPath(string path) =>
        Path.Combine(Application.persistentDataPath, path.TrimStart('/', '\\'));
}
