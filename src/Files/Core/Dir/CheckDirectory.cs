using System.IO;

namespace Files.Core.Dir
{
    public static class CheckDirectory
    {
        /// <summary>
        /// True when the folder exists; with create a missing folder (and its parents) is created first.
        /// </summary>
        public static bool CheckExistDirectory(string path, bool create)
        {
            if (!Directory.Exists(path) && create)
            {
                Directory.CreateDirectory(path);
            }
            return Directory.Exists(path);
        }
    }
}
