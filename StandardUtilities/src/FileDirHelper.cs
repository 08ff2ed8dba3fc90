// File and directory helper for .Net standard
namespace StandardUtilities {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Compression;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security.Authentication;
	using System.Security.Claims;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
	using System.Security.Principal;
	using Newtonsoft.Json;
	using SendGrid;
	using SendGrid.Helpers.Mail;
	using StandardPure;
	using StandardUtilities;

	public static class FileDirHelper {
		public const string Base64GzipFileExtension = "base64gzip";
		public const string JsonFileExtension = "json";

		public static bool DeleteFiles(string dirPath) {
			try {
				// Returns false only when the folder is missing or listing it throws. True does
				// not mean every file went away.
				if (System.IO.Directory.Exists(dirPath) == false) return false;
				var files = new List<string>(System.IO.Directory.GetFiles(dirPath));
				// Each delete has its own catch, so one locked or read-only file is skipped and
				// the rest are still tried. Subfolders and their files are not touched.
				files.ForEach(x => { try { System.IO.File.Delete(x); } catch { } });
				return true;
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FileDirHelper), false, false);
				return false;
			}
		}

		public static bool DeleteFile(string filePath) {
			try {
				// A missing file still counts as success, so callers can use this just to make
				// sure the file is gone.
				if (System.IO.File.Exists(filePath)) System.IO.File.Delete(filePath);
				return true;
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FileDirHelper), false, false);
				return false;
			}
		}

		public static bool DeleteDirectory(string dirPath, bool recursive = true) {
			try {
				// With the default recursive=true, all the contents go too. With false, a folder
				// that is not empty throws and this returns false.
				if (System.IO.Directory.Exists(dirPath)) System.IO.Directory.Delete(dirPath, recursive);
				return true;
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FileDirHelper), false, false);
				return false;
			}
		}

		/// <summary>
		/// 如果文件夹不存在則創建文件夾，並返回其路徑。出錯則返回 null。
		/// </summary>
		/// <param name="dirPath"></param>
		/// <returns></returns>
		public static string CreateDirNotExist(string dirPath) {
			try {
				// CreateDirectory also creates missing parent folders, so a deep path works in one
				// call.
				if (System.IO.Directory.Exists(dirPath) == false) System.IO.Directory.CreateDirectory(dirPath);
				return dirPath;
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FileDirHelper), false, false);
				return null;
			}
		}

		/// <summary>
		/// Returns the matching files if directory exists. Otherwise null.
		/// </summary>
		/// <param name="directoryPath"></param>
		/// <returns></returns>
		public static string[] GetFiles(string directoryPath, string searchPattern) {
			try {
				if (System.IO.Directory.Exists(directoryPath) == false) return null;
				return System.IO.Directory.GetFiles(directoryPath, searchPattern);
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FileDirHelper), false, false);
				return null;
			}
		}

		/// <summary>
		/// 		Return string of given file size bytes
		///
		/// From http://stackoverflow.com/a/4975942
		/// </summary>
		/// <param name="i">File size bytes</param>
		/// <returns>eg: 100 KB</returns>
		public static string Bytes2String(long i) {
			try {
				// The size is picked from the absolute value, but the shift uses the signed value,
				// so negative sizes keep their sign.
				long absolute_i = (i < 0 ? -i : i);
				string suffix;
				double readable;
				// Each threshold is 1024 of the next unit down. The shift is ten bits less than
				// the unit, and the later divide by 1024 adds back the fraction. Example: 1536
				// bytes is KB, 1536/1024 = 1.5, giving "1.5 KB".
				if (absolute_i >= 0x1000000000000000) // Exabyte
				{
					suffix = "EB";
					readable = (i >> 50);
				} else if (absolute_i >= 0x4000000000000) // Petabyte
				{
					suffix = "PB";
					readable = (i >> 40);
				} else if (absolute_i >= 0x10000000000) // Terabyte
				{
					suffix = "TB";
					readable = (i >> 30);
				} else if (absolute_i >= 0x40000000) // Gigabyte
				{
					suffix = "GB";
					readable = (i >> 20);
				} else if (absolute_i >= 0x100000) // Megabyte
				{
					suffix = "MB";
					readable = (i >> 10);
				} else if (absolute_i >= 0x400) // Kilobyte
				{
					suffix = "KB";
					readable = i;
				} else {
					return i.ToString("0 B"); // Byte
				}
				// This divide brings back up to three decimals that a plain shift would lose.
				// Example: 3 MB plus 512 KB becomes 3584 >> 10... then 3584/1024 = 3.5 MB.
				readable = (readable / 1024);

				return readable.ToString("0.### ") + suffix;
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FileDirHelper), false, false);
				return null;
			}
		}

		public static string CreateMilisecondsTempDir(string overridePrefix = "POS") {
			try {
				// The tick count makes the name unique per call, unless two calls land in the same
				// tick, when both get the same folder back.
				string tmpDir = Path.Combine(System.IO.Path.GetTempPath(), string.Format("{0}_{1}", overridePrefix, DateTime.Now.Ticks));
				System.IO.Directory.CreateDirectory(tmpDir);
				return tmpDir;
			} catch {
				return null;
			}
		}
	} //class
} //namespace
