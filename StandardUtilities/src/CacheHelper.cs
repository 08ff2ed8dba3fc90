/*
 * Tracks cache version ids and builds the folder paths used to exchange multisite messages.
 * CacheVid pairs a version number with a database Guid and can be updated from raw values or from
 * other instances. Its comparisons check both parts, so a version only counts as equal or newer
 * when it comes from the same database. CacheHelper supplies initial version constants and picks
 * the latest of several timestamps or versions. It also creates the cache, multisite and
 * per-session send or receive folders under the application data folder on demand.
 */
using System;
using System.Linq;
using StandardPure;

namespace StandardUtilities
{
	public class CacheVid
	{
		private long Vid;
		private Guid DbId;

		/// <summary>
		/// Value that Reset restores and IsInitVid compares with. Only the (long, Guid) constructor
		/// sets it, so instances built from other CacheVids keep 0 here.
		/// </summary>
		private readonly long InitVid;

		public CacheVid(long vid, Guid dbId = default(Guid))
		{
			InitVid = vid;

			Update(vid, dbId);
		}

		/// <summary>
		/// Inizializza a vuoto se nessun valore
		/// </summary>
		public CacheVid(params CacheVid[] remoteVids)
		{
			// Copies the first element, or resets to Vid 0 with an empty Guid when the array is
			// null or empty. With more than one element, that copy is then replaced by the element
			// with the highest Vid, DbId included.
			Update(remoteVids?.FirstOrDefault());

			if (remoteVids != null && remoteVids.Length > 1)
			{
				UpdateMax(remoteVids);
			}
		}

		public CacheVid Update(long remoteVid, Guid remoteDbId)
		{
			Vid = remoteVid;
			DbId = remoteDbId;
			
			return this;
		}
		
		public CacheVid Reset()
		{
			return Update(InitVid, default(Guid));
		}

		public CacheVid Update(CacheVid remoteVid)
		{
			if (remoteVid != null) 
			{
				return Update(remoteVid.Vid, remoteVid.DbId);
			}

			return Reset();
		}
		
		public CacheVid UpdateMaxVid(Guid remoteDbId, params long[] remoteVids)
		{
			if (remoteVids.IsNOE())
			{
				return this;
			}
			
			// The Guid comes from the caller rather than from any element; when remoteVids.IsNOE()
			// is true the instance is left unchanged.
			return Update(remoteVids.Max(), remoteDbId);
		}

		public CacheVid UpdateMax(params CacheVid[] remoteVids)
		{
			if (remoteVids.IsNOE())
			{
				return this;
			}

			// The DbId travels with the highest Vid, so Vids 3, 9 and 5 leave this instance at 9
			// with that element's database id.
			return Update(remoteVids.OrderByDescending(r => r.Vid).FirstOrDefault());
		}

		public bool Eq(long remoteVid, Guid remoteDbId)
		{
			return Vid == remoteVid &&
				   DbId == remoteDbId;
		}

		public bool NotEq(long remoteVid, Guid remoteDbId)
		{
			return !Eq(remoteVid, remoteDbId);
		}

		public bool Eq(CacheVid remoteVid)
		{
			return remoteVid != null &&
				   Eq(remoteVid.Vid, remoteVid.DbId);
		}

		public bool NotEq(CacheVid remoteVid)
		{
			return !Eq(remoteVid);
		}

		public bool Greater(long remoteVid, Guid remoteDbId)
		{
			// A higher Vid only counts when both sides share a DbId, so versions from different
			// databases are never greater in either direction.
			return Vid > remoteVid &&
				   DbId == remoteDbId;
		}

		public bool Greater(CacheVid remoteVid)
		{
			return remoteVid != null &&
				   Greater(remoteVid.Vid, remoteVid.DbId);
		}

		public bool EqDbId(Guid remoteDbId)
		{
			return DbId == remoteDbId;
		}

		public bool NotEqDbId(Guid remoteDbId)
		{
			return !EqDbId(remoteDbId);
		}

		public bool EqDbId(CacheVid remoteVid)
		{
			return remoteVid != null &&
				   EqDbId(remoteVid.DbId);
		}

		public bool NotEqDbId(CacheVid remoteVid)
		{
			return !EqDbId(remoteVid);
		}

		public bool IsInitVid()
		{
			return Vid == InitVid;
		}

		public bool IsInitVidOrNotEqDbId(CacheVid remoteVid)
		{
			// True while this instance still holds its initial Vid, or when the other instance is
			// null or belongs to a different database.
			return IsInitVid() ||
				   NotEqDbId(remoteVid);
		}
	}

	public static class CacheHelper
	{
		public const string CACHE_DIRNAME = "cache";
		/// <summary>
		/// Recomputed on every read, so it follows whatever AppHelper.GetExistingAppDataFolder
		/// returns at that moment.
		/// </summary>
		public static string CACHE_DIRPATH => System.IO.Path.Combine(AppHelper.GetExistingAppDataFolder(), CACHE_DIRNAME);

		/// <summary>
		/// Both initial markers are negative, below 0, which is the lowest value GetLatest(long[])
		/// can return.
		/// </summary>
		public const long InitVidForMemory = -65535;
		public const long InitVidForDB = -255;

		/// <summary>
		/// Appending DateTime.MinValue lets Max work on an empty array, and a null array also
		/// yields MinValue.
		/// </summary>
		public static DateTime GetLatest(params DateTime[] dt)
			=> dt?.Concat(new[] { DateTime.MinValue }).Max() ?? DateTime.MinValue;

		/// <summary>
		/// Appending 0 makes 0 the floor, so an empty or null array gives 0, and all-negative input
		/// such as -255 and -65535 also gives 0.
		/// </summary>
		public static long GetLatest(params long[] vids)
			=> vids?.Concat(new[] { 0L }).Max() ?? 0;
		
		public const string MULTISITE_DIRNAME = "multisite";
		public static string MULTISITE_DIRPATH => System.IO.Path.Combine(CACHE_DIRPATH, MULTISITE_DIRNAME);
		
		public const string MULTISITE_RECV_DIRNAME = "recv";
		public static string MULTISITE_RECV_DIRPATH => System.IO.Path.Combine(MULTISITE_DIRPATH, MULTISITE_RECV_DIRNAME);

		public static string GetMultisiteRecvDirPath(string msgSessionId)
		{
			return System.IO.Path.Combine(MULTISITE_RECV_DIRPATH, msgSessionId);
		}
		
		/// <summary>
		/// Creates cache, multisite, recv and the session folder one level at a time, skipping any
		/// that exist, then returns the session folder path. Repeated calls with the same id just
		/// return that path.
		/// </summary>
		public static string InitMultisiteRecvDir(string msgSessionId)
		{
			if (!System.IO.Directory.Exists(CACHE_DIRPATH))
			{
				System.IO.Directory.CreateDirectory(CACHE_DIRPATH);
			}

			if (!System.IO.Directory.Exists(MULTISITE_DIRPATH))
			{
				System.IO.Directory.CreateDirectory(MULTISITE_DIRPATH);
			}

			if (!System.IO.Directory.Exists(MULTISITE_RECV_DIRPATH))
			{
				System.IO.Directory.CreateDirectory(MULTISITE_RECV_DIRPATH);
			}

			var dirPath = GetMultisiteRecvDirPath(msgSessionId);
			
			if (!System.IO.Directory.Exists(dirPath))
			{
				System.IO.Directory.CreateDirectory(dirPath);
			}

			return dirPath;
		}

		public const string MULTISITE_SEND_DIRNAME = "send";
		public static string MULTISITE_SEND_DIRPATH => System.IO.Path.Combine(MULTISITE_DIRPATH, MULTISITE_SEND_DIRNAME);
		
		public static string GetMultisiteSendDirPath(string msgSessionId)
		{
			return System.IO.Path.Combine(MULTISITE_SEND_DIRPATH, msgSessionId);
		}
		
		/// <summary>
		/// Same steps as InitMultisiteRecvDir, but under the send folder.
		/// </summary>
		public static string InitMultisiteSendDir(string msgSessionId)
		{
			if (!System.IO.Directory.Exists(CACHE_DIRPATH))
			{
				System.IO.Directory.CreateDirectory(CACHE_DIRPATH);
			}

			if (!System.IO.Directory.Exists(MULTISITE_DIRPATH))
			{
				System.IO.Directory.CreateDirectory(MULTISITE_DIRPATH);
			}

			if (!System.IO.Directory.Exists(MULTISITE_SEND_DIRPATH))
			{
				System.IO.Directory.CreateDirectory(MULTISITE_SEND_DIRPATH);
			}
			
			var dirPath = GetMultisiteSendDirPath(msgSessionId);
			
			if (!System.IO.Directory.Exists(dirPath))
			{
				System.IO.Directory.CreateDirectory(dirPath);
			}

			return dirPath;
		}
	}
}
