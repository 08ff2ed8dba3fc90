/*
 * Builds zip archives from the files of one directory or from a single file, copying each file
 * into an entry named by its file name.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace StandardUtilities
{
    public static class ZipHelper
    {
        /// <summary>
        /// Creates or overwrites the zip and takes only the top-level files of the source
        /// directory; subdirectories are not included.
        /// </summary>
        public static void CreateZipFromDirectorySafe(string sourceDirPath, string zipFilePath, CompressionLevel compressionLevel = CompressionLevel.Optimal)
        {
            using (FileStream fs = new FileStream(zipFilePath, FileMode.Create))
            {
                using (ZipArchive arch = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    var txtFiles = Directory.GetFiles(sourceDirPath);
                    if (txtFiles != null && txtFiles.Length > 0)
                    {
                        // The zip already exists on disk at this point, so when it lies inside the
                        // source directory it appears in the listing. For source C:\t and zip
                        // C:\T\a.zip, the case-insensitive full-path match drops it.
                        var fullZipPath = Path.GetFullPath(zipFilePath);
                        txtFiles = txtFiles.Where(f => !string.Equals(Path.GetFullPath(f), fullZipPath, StringComparison.OrdinalIgnoreCase)).ToArray();
                        CreateEntrySafe(arch, compressionLevel, txtFiles);
                    }
                }
            }
        }



        /// <summary>
        /// Creates or overwrites the zip with one entry for the source file.
        /// </summary>
        public static void CreateZipFromFileSafe(string sourceFilePath, string zipFilePath, CompressionLevel compressionLevel = CompressionLevel.Optimal)
        {
            using (FileStream fs = new FileStream(zipFilePath, FileMode.Create))
            {
                using (ZipArchive arch = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    CreateEntrySafe(arch, compressionLevel, sourceFilePath);
                }
            }
        }

        /// <summary>
        /// Entries are named by file name only and are never deduplicated. A missing path throws
        /// after its entry is made, so callers check File.Exists first.
        /// </summary>
        public static ZipArchive CreateEntrySafe(this ZipArchive archive, CompressionLevel compressionLevel, params string[] filePathsToZip)
        {
            if (filePathsToZip == null || filePathsToZip.Length == 0) { return archive; }
            foreach (var filePath in filePathsToZip)
            {
                #region File to Archive
                var filename = Path.GetFileName(filePath);
                var entry = archive.CreateEntry(filename, compressionLevel);
                entry.LastWriteTime = File.GetLastWriteTime(filePath);
                // FileShare.ReadWrite allows reading a file that another process still holds open
                // for writing, such as an active log.
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var entryStream = entry.Open())
                {
                    fileStream.CopyTo(entryStream);
                }
                #endregion
            }
            return archive;
        }

        /// <summary>
        /// Same as the overload above, with CompressionLevel.Optimal.
        /// </summary>
        public static ZipArchive CreateEntrySafe(this ZipArchive archive, params string[] filePathsToZip)
            => CreateEntrySafe(archive: archive, compressionLevel: CompressionLevel.Optimal, filePathsToZip: filePathsToZip);
    }
}
