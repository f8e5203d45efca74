using System;
using System.IO;
using System.IO.Compression;

namespace ZipEmbed
{
    /// <summary>
    /// Backup and restore of an embedded database folder as a zip archive. The callers may end a
    /// folder with Windows' separator (see LocalPath).
    /// </summary>
    public class Zip
    {
        /// <summary>
        /// The folder with '\' taken as this file system's separator and no separator at its end.
        /// </summary>
        private static string LocalPath(string dir)
        {
            return dir.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Writes every file of dir into the archive &lt;database&gt;.zip beside dir (an older
        /// archive of that name is replaced).
        /// </summary>
        public void CreateZip(string database, string dir)
        {
            string folder = LocalPath(dir);
            string zipFile = Path.Combine(Path.GetDirectoryName(folder), database + ".zip");
            if (File.Exists(zipFile))
                File.Delete(zipFile);
            ZipFile.CreateFromDirectory(folder, zipFile);
        }

        /// <summary>
        /// Extracts the archive in stream into targetDir, overwriting files of the same name.
        /// </summary>
        public static void ExtractZipStream(Stream stream, string targetDir)
        {
            string folder = LocalPath(targetDir);
            Directory.CreateDirectory(folder);
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.Combine(folder, entry.FullName);
                    if (entry.Name == "")
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
