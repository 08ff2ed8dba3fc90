/*
 * Stores configurable panels as entity rows, each with a control type name, a byte payload, a
 * numeric mode and an active flag. The static constructor runs before the class is first used and
 * copies this class's table, class and entity-type values into the shared base statics, so generic
 * base queries target this table. New panels start from fixed defaults, and the scoped constructor
 * can place a panel after all existing ones. Text fields are shortened just before saving, and
 * List reads panels by mode and activity in displayweight order.
 */
namespace StandardDataDb.Entities
{
  using System.Collections.Generic;
  using NHibernate;
  using NHibernate.Linq;
  using NHibernate.Criterion.Lambda;
  using Newtonsoft.Json;
  using System.Linq.Expressions;
  using StandardUtilities;

  /// <summary>
  /// A configurable screen panel for one control mode, shown in displayweight order.
  /// </summary>
  public class FlexPanels : BaseEntity<FlexPanels>
  {
    #region Entity
    public static string TableName = "flexpanels";
    public static string[] VidTableNames = new string[] { TableName };
    public static string ClassName = "FlexPanels";
    public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.FlexPanels;
    static FlexPanels()
    {
      Ent = new FlexPanels();
      BaseEntity<FlexPanels>.TableName = TableName;
      BaseEntity<FlexPanels>.VidTableNames = VidTableNames;
      BaseEntity<FlexPanels>.ClassName = ClassName;
      BaseEntity<FlexPanels>.EntityType = EntityType;
    }

    public FlexPanels() : base()
    {
      // New panels default to an active Restaurant-mode UserControl.
      name = "New";
      ctrltype = "UserControl";
      ctrlmode = (int)CtrlModes.Restaurant;
      isactive = true;
    }

    public FlexPanels(DbScope dbScope, bool setMaxDisplayWeight) : this()
    {
      // The new panel goes after the current highest weight; for example, if the largest
      // displayweight is 7, this panel gets 8.
      if (setMaxDisplayWeight)
        this.displayweight = FlexPanels.GetMaxDisplayweight(dbScope, false) + 1;
    }

    public virtual string descr { get; set; }
    public virtual string ctrltype { get; set; }
    public virtual byte[] ctrldata { get; set; }
    public virtual int ctrlmode { get; set; }
    public virtual bool isactive { get; set; }
    #endregion

    #region Logic
    /// <summary>
    /// The cast maps the stored integer straight to the enum, so a stored value with no named
    /// member, such as 7, reads back as an unnamed CtrlModes value rather than failing.
    /// </summary>
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual FlexPanels.CtrlModes ctrlmodeEnum
    {
      get { return (FlexPanels.CtrlModes)this.ctrlmode; }
      set { this.ctrlmode = (int) value; }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsUserControl
    {
      // The comparison is exact and case-sensitive, so a value such as "usercontrol" is not
      // treated as a UserControl.
      get { return ctrltype == "UserControl"; }
    }
    #endregion

    public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
    {
      // Text columns are cut to 128 characters, ending in "...", before saving; nulls stay null.
      if (propertyName == "ctrltype")
        fields[idx] = this.ctrltype == null ? null : StandardPure.StrHelper.Truncate(this.ctrltype, 128, false, "...");
      else if (propertyName == "name")
        fields[idx] = this.name == null ? null : StandardPure.StrHelper.Truncate(this.name, 128, false, "...");
      else if (propertyName == "descr")
        fields[idx] = this.descr == null ? null : StandardPure.StrHelper.Truncate(this.descr, 128, false, "...");

      // The base implementation still runs for every property, after any truncation done here.
      base.TruncateSaveOrUpdate(propertyName, fields, idx);
    }

    #region List
    public static IList<FlexPanels> List(DbScope dbScope, FlexPanels.CtrlModes? ctrlmode
      , bool activeOnly)
    {
      // Reassigning the parameter only changes the local variable; the caller's scope object is
      // left as it was.
      dbScope = new DbScope(dbScope, false);
      return dbScope.RunBody(dbs =>
      {
        var cri = dbs.QueryOver<FlexPanels>();
        // A null mode returns panels of every mode, still sorted by displayweight alone.
        if (ctrlmode.HasValue)
          cri.Where(f => f.ctrlmode == (int)ctrlmode);
        // When activeOnly is false, inactive panels are returned along with active ones.
        if (activeOnly)
          cri.Where(f => f.isactive);
        // Ordering is by displayweight only, so panels with equal weights come back in no defined
        // relative order.
        return cri.OrderBy(f => f.displayweight).Asc.List();
      });

    }
    #endregion

    #region Properties
    public class Properties
    {
      public const string id = "id";
      public const string name = "name";
      public const string descr = "descr";
      public const string ctrltype = "ctrltype";
      public const string ctrldata = "ctrldata";
      public const string ctrlmode = "ctrlmode";
      public const string displayweight = "displayweight";
      public const string isactive = "isactive";
    }

    #endregion

    #region CtrlModes
    /// <summary>
    /// The numbers are stored in ctrlmode; gaps are deliberate values, so existing ones must not be
    /// renumbered.
    /// </summary>
    public enum CtrlModes
    {
      Login,
      Order,
      Restaurant,
      Settlement,
      Split,
      Transfer,
      Admin = 10,
      KDS = 20,
      ODS = 30,
      Online = 50,
      TouchResolutionNoButtons = 60,
    }
    #endregion

  }
}
