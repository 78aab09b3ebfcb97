using System;
using System.IO;
using UnityEngine;

namespace FuryStudios
{
  /// <summary>
  /// The game's save file handler: keeps raw text files under the persistent data path.
  /// </summary>
  public class SaveFileHandler_FurySdk
  {
    public void SaveRaw(string filename, string data)
    {
      File.WriteAllText(Path.Combine(Application.persistentDataPath, filename), data);
    }

    /// <summary>
    /// Passes the file's text, or null when there is no such file, to the callback.
    /// </summary>
    public void LoadRaw(string filename, Func<string, int> onLoad)
    {
      string path = Path.Combine(Application.persistentDataPath, filename);
      onLoad(File.Exists(path) ? File.ReadAllText(path) : null);
    }
  }
}
