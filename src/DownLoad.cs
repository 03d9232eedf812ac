using System.IO;

public static class DownLoad {
    /// <summary>
    /// Writes bytes to path/name, creating the folder and replacing any old file.
    /// </summary>
    public static void CreateFile(string path, string name, byte[] bytes) {
        Directory.CreateDirectory(path);
        File.WriteAllBytes(Path.Combine(path, name), bytes);
    }
}
