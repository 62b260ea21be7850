using System.IO;
using System.Linq;

namespace Files.Core
{
    /// <summary>
    /// Saving files, to the local disk or a removable drive; the target's folder is created.
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// Writes the data to the file. Without overwrite an existing file is an IOException. With
        /// verify the file is read back and compared, since a removable drive can lose a write
        /// silently; with readOnly the file is marked read-only.
        /// </summary>
        public static void SaveFile(string fileName, byte[] data, bool overwrite, bool verify, bool readOnly)
        {
            PrepareTarget(fileName, overwrite);
            File.WriteAllBytes(fileName, data);
            if (verify && !File.ReadAllBytes(fileName).SequenceEqual(data))
            {
                throw new IOException($"Файл {fileName} записан с ошибками");
            }
            if (readOnly)
            {
                File.SetAttributes(fileName, File.GetAttributes(fileName) | FileAttributes.ReadOnly);
            }
        }

        /// <summary>
        /// Copies the source file to the file. Without overwrite an existing file is an IOException.
        /// </summary>
        public static void SaveFile(string fileName, string sourceFileName, bool overwrite = false)
        {
            PrepareTarget(fileName, overwrite);
            File.Copy(sourceFileName, fileName, overwrite);
        }

        private static void PrepareTarget(string fileName, bool overwrite)
        {
            if (File.Exists(fileName))
            {
                if (!overwrite)
                {
                    throw new IOException($"Файл {fileName} уже существует");
                }
                // A file saved read-only before is replaced too.
                File.SetAttributes(fileName, FileAttributes.Normal);
            }
            var directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Dir.CheckDirectory.CheckExistDirectory(directory, true);
        }
    }
}
