/*
 * Extracts a ZIP archive into a folder and refuses any entry whose resolved path would land
 * outside that folder. It reports success as a boolean instead of throwing.
 */
using System;
using System.IO;
using System.IO.Compression;


namespace lanviNix
{
    /// <summary>ZipFileを扱う</summary>
    public class CsZip
    {
        /// <summary>
        /// 展開します
        /// </summary>
        /// <param name="zipPath">ZIPファイルのパス</param>
        /// <param name="extractPath">展開先のフォルダパス</param>
        public static bool ExtractToDirectory(string zipPath, string extractPath)
        {
            try
            {
                string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(extractPath) ? "." : extractPath);
                // The trailing separator keeps the prefix test exact. With a base of C:\out\, a
                // path under C:\out2 no longer matches.
                if (!baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    baseFullPath += Path.DirectorySeparatorChar;
                }

                using (var zip = ZipFile.OpenRead(zipPath))
                {
                    foreach (var entry in zip.Entries)
                    {
                        string destinationPath = Path.GetFullPath(Path.Combine(extractPath, entry.FullName));
                        // An entry such as ..\x resolves outside the base and aborts the whole
                        // extraction.
                        if (!destinationPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException("Extracting the zip entry would place it outside the target directory.");
                        }
                        // Entries with an empty Name are folder entries, whose names end in a
                        // slash, and only create the directory.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            Directory.CreateDirectory(destinationPath);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        // Overwrites existing files.
                        entry.ExtractToFile(destinationPath, true);
                    }
                }
                return true;
            }
            catch(Exception ex)
            {

                // Any failure returns false, and files already extracted before it stay on disk.
                return false;
            }

        }

    }
}
