/*
 * Saves one object graph to a named file under the persistent data path with BinaryFormatter, and
 * reads it back; Init must run first to set the path.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// 存档读写
/// </summary>
public class GL_FileReadWrite
{
    private string _path;

    public void Init(string name)
    {
        _path = Path.Combine(Application.persistentDataPath, name);
    }

    public void Write(object obj)
    {
        using (FileStream stream = File.Create(_path))
        {
            new BinaryFormatter().Serialize(stream, obj);
        }
    }

    /// <summary>
    /// null when there is no file yet
    /// </summary>
    public object Read()
    {
        if (File.Exists(_path) == false)
        {
            return null;
        }
        using (FileStream stream = File.OpenRead(_path))
        {
            // Deserialize returns a plain object, so the caller casts it to the saved type.
            return new BinaryFormatter().Deserialize(stream);
        }
    }
}
