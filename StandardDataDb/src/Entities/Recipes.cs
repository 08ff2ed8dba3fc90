/*
 * Entity for the recipes table. Its static constructor writes the table, class, entity-type and
 * sync settings both to its own static fields and to those of its generic base. Instance overrides
 * cut the name to 128 characters and reject an empty name before a save. A nested search class
 * filters recipes by matching the name, and two static helpers list all rows ordered by name
 * through the base class's ListWhere methods.
 */
using System;
using System.Collections.Generic;
using StandardUtilities;
using StandardDataDb;
using NHibernate;
using NHibernate.Criterion;
using StandardPure;

using Ent = StandardDataDb.Entities.Recipes;

namespace StandardDataDb.Entities {
  public class Recipes : BaseEntity<Ent> {
    /// <summary>
    /// The fields Recipes declares hide the base ones with the same names, so each value is set
    /// twice. The base copies are filled only once Recipes itself is first touched.
    /// </summary>
    static Recipes() {
      TableName = "recipes";
      VidTableNames = new string[] { TableName };
      ClassName = "Recipes";
      EntityType = DbFactory.EntityValueType.Recipes;

      DataSync = true;

      BaseEntity<Ent>.Ent = new Ent();
      BaseEntity<Ent>.TableName = TableName;
      BaseEntity<Ent>.VidTableNames = VidTableNames;
      BaseEntity<Ent>.ClassName = ClassName;
      BaseEntity<Ent>.EntityType = EntityType;
      BaseEntity<Ent>.DataSync = DataSync;
    }

    public static string TableName;

    public static string[] VidTableNames;

    public static string ClassName;

    public static DbFactory.EntityValueType EntityType;

    public static bool DataSync;

    public class Properties {

      public const string id = "id";
      public const string name = "name";

      public const string descr = "descr";
    }

    public class SearchOptions {
      public string simpleInput;

      public bool IsEmpty() {
        return string.IsNullOrEmpty(simpleInput);
      }

      /// <summary>
      /// An empty pattern lets every recipe through. If the match throws, the exception is logged
      /// and true is returned, so that recipe is kept rather than dropped.
      /// </summary>
      public bool DoFilter(Recipes r) {
        try {
          if (string.IsNullOrEmpty(simpleInput)) {
            return true;
          }

          if (r.name.Like(simpleInput)) {
            return true;
          }

          return false;
        } catch (Exception ex) {
          TraceHelper.Ex(ex, typeof(SearchOptions));
          return true;
        }
      }
    }

    public virtual string descr { get; set; }

    public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
      if (propertyName == "name") {
        // When name is null, the ?. yields null, and null is written. The base call below still
        // runs for this property.
        fields[idx] = name?.Truncate(128, false);
      }

      base.TruncateSaveOrUpdate(propertyName, fields, idx);
    }

    public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
      if (propertyName == null || propertyName == "name") {
        // A null propertyName means the whole entity is being checked. A non-string formattedValue
        // becomes null through as, which also fails: for example, 42 gives the empty-name error
        // and skips base validation.
        if (string.IsNullOrEmpty((formattedValue == null ? this.name : formattedValue as string))) {
          return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
        }
      }

      return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
    }

    public static IList<Ent> List(DbScope dbScope) {
      return ListWhere(dbScope, whereExpression: null, orderByExpression: r => r.name);
    }

    public static async System.Threading.Tasks.Task<IList<Ent>> ListAsync(DbScope dbScope) {
      return await ListWhereAsync(dbScope, whereExpression: null, orderByExpression: r => r.name);
    }
  }
}
