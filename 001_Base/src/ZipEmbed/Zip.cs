using System;
using System.IO;
using System.IO.Compression;

namespace ZipEmbed
{
    /// <summary>
    /// Backup and restore of an embedded database folder as a zip archive. The callers name folders
    /// Windows style; they are found on this file system (see LocalPath).
    /// </summary>
    public class Zip
    {
        /// <summary>
        /// The folder named Windows style ('\' separators, any case) as it is on this file system.
        /// </summary>
        private static string LocalPath(string dir)
        {
            string path = dir.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
            if (Directory.Exists(path) || !Directory.Exists(Path.GetDirectoryName(path)))
                return path;
            foreach (string sibling in Directory.GetDirectories(Path.GetDirectoryName(path)))
                if (string.Equals(Path.GetFileName(sibling), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
                    return sibling;
            return path;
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
