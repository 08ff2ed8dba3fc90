/*
 * Keeps per-user UI state: floor-mode display choices, stored as int columns with enum wrappers,
 * and a menu-category navigation history packed into one byte array. The array holds up to 16
 * slots of 32 bytes, each a parent GUID followed by a child GUID, with slot 0 the newest.
 * InsertToHistory pushes onto it and resets currmenucatidx to 0; the Prev, Next and Curr methods
 * move that index toward older (higher) or newer (lower) slots. The public history methods find
 * the entry count by scanning for the first all-empty pair, and they trace exceptions and return a
 * fallback.
 */
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Linq;
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using StandardPure;

namespace StandardDataDb.Entities
{
    public class UserHistories : BaseEntity<UserHistories>
    {
        public static String TableName = "userhistories";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "UserHistories";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.UserHistories;

        static UserHistories()
        {
            Ent = new UserHistories();
            BaseEntity<UserHistories>.TableName = TableName;
            BaseEntity<UserHistories>.VidTableNames = VidTableNames;
            BaseEntity<UserHistories>.ClassName = ClassName;
            BaseEntity<UserHistories>.EntityType = EntityType;
        }

        /// <summary>
        /// Baseline defaults: position 0, buttons, no grouping, sorted by open time, own area, all
        /// views.
        /// </summary>
        public UserHistories() 
        {
            this.currmenucatidx = 0;
            this.floormode_showEnum = FloorModeShow.Buttons;
            this.floormode_groupbyEnum = FloorModeGroupBy.None;
            this.floormode_sortbyEnum = FloorModeSortBy.Open_Time;
            this.floormode_areaEnum = FloorModeArea.My_Area;
            this.floormode_viewEnum = FloorModeView.All;
        }

        /// <summary>
        /// For a new user's row, show, group-by and sort-by come from cached app settings through
        /// EnumHelper.ToEnum, with fallbacks Buttons, Employee and Table_Number rather than the
        /// parameterless defaults; area and view keep the values set by this().
        /// </summary>
        public UserHistories(Users user) : this()
        {
            this.user = user;
            this.floormode_show = (int)EnumHelper.ToEnum<FloorModeShow>(AppSetts.GetCachedInt("defaultshow", (int)FloorModeShow.Buttons), FloorModeShow.Buttons);
            this.floormode_groupby = (int)EnumHelper.ToEnum<FloorModeGroupBy>(AppSetts.GetCachedInt("defaultgroupby", (int)FloorModeGroupBy.Employee), FloorModeGroupBy.Employee);
            this.floormode_sortby = (int)EnumHelper.ToEnum<FloorModeSortBy>(AppSetts.GetCachedInt("defaultsortby", (int)FloorModeSortBy.Table_Number), FloorModeSortBy.Table_Number);
        }



        #region Columns 

        /// <summary>
        /// Packed history, null until the first InsertToHistory. Slot i starts at byte i*32, with
        /// the parent GUID in its first 16 bytes and the child GUID in the next 16.
        /// </summary>
        public virtual byte[]? lastmenucatsdata { get; set; }

        /// <summary>
        /// Position in the history: 0 is the newest slot and higher values are older ones.
        /// </summary>
        public virtual int currmenucatidx { get; set; }

        public virtual int floormode_groupby { get; set; }

        public virtual Guid? floormode_groupby_lastid { get; set; }

        public virtual Guid? floormode_os_lastid { get; set; }

        public virtual int floormode_sortby { get; set; }

        public virtual int floormode_area { get; set; }

        public virtual int floormode_view { get; set; }

        public virtual int floormode_show { get; set; }

        public virtual Users user { get; set; }

        #region Non Key Colums

        /// <summary>
        /// The enum wrappers cast to and from the int columns, and any stored int passes through
        /// unchanged; both JSON serializers ignore them, so only the ints are serialized.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] //NEWTONSOFT
        [System.Text.Json.Serialization.JsonIgnore] //SYSTEM.TEXT
        public virtual FloorModeGroupBy floormode_groupbyEnum { get { return (FloorModeGroupBy)this.floormode_groupby; } set { this.floormode_groupby = (int)value; } }
        [Newtonsoft.Json.JsonIgnore] //NEWTONSOFT
        [System.Text.Json.Serialization.JsonIgnore] //SYSTEM.TEXT
        public virtual FloorModeSortBy floormode_sortbyEnum { get { return (FloorModeSortBy)this.floormode_sortby; } set { this.floormode_sortby = (int)value; } }
        [Newtonsoft.Json.JsonIgnore] //NEWTONSOFT
        [System.Text.Json.Serialization.JsonIgnore] //SYSTEM.TEXT
        public virtual FloorModeArea floormode_areaEnum { get { return (FloorModeArea)this.floormode_area; } set { this.floormode_area = (int)value; } }
        [Newtonsoft.Json.JsonIgnore] //NEWTONSOFT
        [System.Text.Json.Serialization.JsonIgnore] //SYSTEM.TEXT
        public virtual FloorModeView floormode_viewEnum { get { return (FloorModeView)this.floormode_view; } set { this.floormode_view = (int)value; } }
        [Newtonsoft.Json.JsonIgnore] //NEWTONSOFT
        [System.Text.Json.Serialization.JsonIgnore] //SYSTEM.TEXT
        public virtual FloorModeShow floormode_showEnum { get { return (FloorModeShow)this.floormode_show; } set { this.floormode_show = (int)value; } }

        #endregion

        #endregion



        #region Props

        public class Properties
        {
            public const String id = "id";
            public const string lastmenucatsdata = "lastmenucatsdata";
            public const string currmenucatidx = "currmenucatidx";
            public const string floormode_groupby = "floormode_groupby";
            public const string floormode_lastid = "floormode_groupby_lastid";
            public const string floormode_sortby = "floormode_sortby";
            public const string floormode_area = "floormode_area";
            public const string floormode_view = "floormode_view";
            public const string floormode_os_lastid = "floormode_os_lastid";
            public const string user = "user";
        }

        #endregion



        /// <summary>
        /// Enum values are stored as ints, so these explicit numbers are what the columns hold, and
        /// changing them changes the meaning of saved rows.
        /// </summary>
        public enum FloorModeGroupBy
        {
            None = 0,
            Employee = 20,
            Price_Level = 30
        }

        public enum FloorModeSortBy
        {
            Open_Time = 0,
            Table_Number = 10,
            Employee = 20,
            Price_Level = 30
        }

        public enum FloorModeArea
        {
            My_Area = 0,
            All = 255
        }

        public enum FloorModeView
        {
            All = 0,
            Tabs = 1,
            Tables = 2
        }

        public enum FloorModeShow
        {
            Buttons = 0,
            Grid = 1
        }



        /// <summary>
        /// Serves both as the slot count and as the byte length of one GUID, so the buffer is
        /// 16*2*16 = 512 bytes and one slot is 32 bytes.
        /// </summary>
        public const int HistoryMaxCount = 16;



        #region Query Helpers

        /// <summary>
        /// Returns this user's history row, or null if there is none; Take(1) keeps SingleOrDefault
        /// from failing when several rows exist.
        /// </summary>
        public static UserHistories? GetByUser(DbScope dbScope, Users user)
        {
            dbScope = new DbScope(dbScope, false);
            return (dbScope.RunBody((dbs) => dbs.QueryOver<UserHistories>().Where(h => h.user == user).Take(1).SingleOrDefault(), typeof(UserHistories)));
        }

        #endregion



        #region Menu history

        /// <summary>
        /// Pushes a parent/child pair as the newest slot. Null arguments are ignored. Otherwise the
        /// position goes back to 0, even when the pair equals slot 0 and is not added again. A
        /// first call allocates a zeroed buffer; any other new pair shifts all slots down by one,
        /// dropping slot 15. Example: inserting A then B leaves B in slot 0 and A in slot 1.
        /// </summary>
        public virtual void InsertToHistory(MenuCategories parentMenuCat, MenuCategories childMenuCat)
        {
            try
            {
                if (parentMenuCat == null || childMenuCat == null)
                {
                    return;
                }

                Guid parentId = parentMenuCat.id;
                Guid childId = childMenuCat.id;

                this.currmenucatidx = 0;

                if (this.lastmenucatsdata == null)
                {
                    this.lastmenucatsdata = new byte[HistoryMaxCount * 2 * 16]; // 32 bytes per pair of guids
                }
                else
                {
                    //compare with top entry on the stack, return of same
                    GetFromHistoryRaw(0, out Guid dbParentId, out Guid dbChildId);
                    if (dbParentId == parentId && dbChildId == childId)
                    {
                        return;
                    }

                    //push stack down
                    Array.Copy(this.lastmenucatsdata, 0, this.lastmenucatsdata, HistoryMaxCount * 2, this.lastmenucatsdata.Length - (HistoryMaxCount * 2));

                }

                //insert new at top of stack

                parentId.ToByteArray().CopyTo(this.lastmenucatsdata, 0);
                // The child GUID goes at byte 16, right after the parent GUID in slot 0.
                childId.ToByteArray().CopyTo(this.lastmenucatsdata, HistoryMaxCount);

            }
            catch (Exception ex)
            {
                // Errors are only traced, and the history keeps whatever state it had reached.
                TraceHelper.Ex(ex, typeof(UserHistories));
            }

        }

        /// <summary>
        /// Reads slot index as two 16-byte copies, at index*32 and index*32+16. One buffer can be
        /// reused because Guid is a value type that takes its own copy of the bytes. Always returns
        /// true.
        /// </summary>
        private bool GetFromHistoryRaw(int index, out Guid parentId, out Guid childId)
        {
            byte[] readBytes = new byte[HistoryMaxCount];

            Array.Copy(this.lastmenucatsdata, (index * HistoryMaxCount * 2), readBytes, 0, HistoryMaxCount);

            parentId = new Guid(readBytes);

            Array.Copy(this.lastmenucatsdata, (index * HistoryMaxCount * 2) + HistoryMaxCount, readBytes, 0, HistoryMaxCount);

            childId = new Guid(readBytes);

            return true;
        }

        /// <summary>
        /// Counts filled slots from the newest, stopping at the first slot whose parent and child
        /// are both Guid.Empty, so the result is 0 to 16.
        /// </summary>
        private int GetHistoryCountRaw()
        {
            int count = 0;
            for (; count < HistoryMaxCount; count++)
            {
                GetFromHistoryRaw(count, out Guid parentId, out Guid childId);

                if (parentId == Guid.Empty && childId == Guid.Empty)
                {
                    break;
                }
            }

            return count;
        }

        /// <summary>
        /// A null buffer or a count of zero means empty; an exception returns false.
        /// </summary>
        public virtual bool IsEmpty()
        {
            try
            {
                if (this.lastmenucatsdata == null)
                {
                    return (true);
                }

                if (GetHistoryCountRaw() == 0)
                {
                    return (true);
                }

                return (false);

            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UserHistories));
                return (false);
            }
        }

        /// <summary>
        /// An older entry exists only while currmenucatidx is below count-1; with 2 entries, index
        /// 0 allows Prev and index 1 does not.
        /// </summary>
        public virtual bool IsPrevPossible()
        {
            try
            {
                if (this.lastmenucatsdata == null)
                {
                    return (false);
                }

                if (this.currmenucatidx >= (GetHistoryCountRaw() - 1))
                {
                    return (false);
                }

                return (true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UserHistories));
                return (false);
            }
        }

        /// <summary>
        /// Steps one slot older and returns that pair; if no move is possible, false is returned
        /// and both outputs stay Guid.Empty.
        /// </summary>
        public virtual bool GetPrevFromHistory(out Guid parentId, out Guid childId)
        {
            parentId = Guid.Empty;
            childId = Guid.Empty;

            try
            {
                if (!IsPrevPossible())
                {
                    return (false);
                }

                ++this.currmenucatidx;

                return (GetFromHistoryRaw(this.currmenucatidx, out parentId, out childId));
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UserHistories));
                return (false);
            }
        }

        /// <summary>
        /// A newer entry exists when the position is above 0 and the history has at least one slot.
        /// </summary>
        public virtual bool IsNextPossible()
        {
            try
            {
                if (this.lastmenucatsdata == null)
                {
                    return (false);
                }
                if (this.currmenucatidx <= 0)
                {
                    return (false);
                }
                if (GetHistoryCountRaw() <= 0)
                {
                    return (false);
                }

                return (true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UserHistories));
                return (false);
            }
        }

        /// <summary>
        /// Steps one slot newer, for example from 1 back to 0 after one GetPrevFromHistory, and
        /// returns that pair.
        /// </summary>
        public virtual bool GetNextFromHistory(out Guid parentId, out Guid childId)
        {
            parentId = Guid.Empty;
            childId = Guid.Empty;

            try
            {
                if (!IsNextPossible())
                {
                    return (false);
                }

                --this.currmenucatidx;

                return (GetFromHistoryRaw(this.currmenucatidx, out parentId, out childId));
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UserHistories));
                return (false);
            }
        }

        /// <summary>
        /// Returns the pair at the current position. A negative index, or one at or beyond the
        /// count, is first reset to 0, so a stale index still reads a valid slot. With an allocated
        /// but empty buffer it returns true with empty GUIDs.
        /// </summary>
        public virtual bool GetCurrFromHistory(out Guid parentId, out Guid childId)
        {
            parentId = Guid.Empty;
            childId = Guid.Empty;

            try
            {
                if (this.lastmenucatsdata == null)
                {
                    return (false);
                }

                if (currmenucatidx < 0 || currmenucatidx >= GetHistoryCountRaw())
                {
                    currmenucatidx = 0;
                }

                return (GetFromHistoryRaw(this.currmenucatidx, out parentId, out childId));
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UserHistories));
                return (false);
            }
        }

        #endregion

    }
}
