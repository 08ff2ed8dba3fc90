/*
 * Defines the image library entity, mapped to the "imagelibs" table. Each library owns a set of
 * Images and may set minimum and maximum pixel sizes that Images applies when it saves an image.
 * The static constructor fills the class's own table and sync metadata and copies the same values
 * into the generic BaseEntity statics. The base class drives the persistence lifecycle through the
 * overridden hooks: truncating values before the write, adding eager fetches to queries,
 * validating, normalising the size limits before a save, and pruning state before serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using NHibernate;

#region   内部使用简写
using As = StandardDataDb.Entities.AppSetts;
#endregion

namespace StandardDataDb.Entities {
    [KnownType(typeof(HashSet<Images>))] // Otherwise DataContractSerializer error for Linq Bridge!
    public class ImageLibs : BaseEntity<ImageLibs> {
        public static string TableName;
        public static string[] VidTableNames;
        public static string ClassName;
        public static DbFactory.EntityValueType EntityType;
        public static bool DataSync;
        /// <summary>
        /// Each value is set on this class and then copied into BaseEntity&lt;ImageLibs&gt;, whose
        /// statics are separate per closed generic type; Ent holds a prototype instance for the
        /// base to use.
        /// </summary>
        static ImageLibs() {
            TableName = "imagelibs";
            VidTableNames = new string[] { TableName };
            ClassName = "ImageLibs";
            EntityType = DbFactory.EntityValueType.ImageLibs;
            DataSync = true;

            // BaseEntity Static
            Ent = new ImageLibs();
            BaseEntity<ImageLibs>.TableName = TableName;
            BaseEntity<ImageLibs>.VidTableNames = VidTableNames;
            BaseEntity<ImageLibs>.ClassName = ClassName;
            BaseEntity<ImageLibs>.EntityType = EntityType;
            BaseEntity<ImageLibs>.DataSync = DataSync;
        }
        public class Properties {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string backcolor = "backcolor"; // int?
            public const string issystem = "issystem";
            public const string img_maxwidth = "img_maxwidth"; // int?
            public const string img_maxheight = "img_maxheight"; // int?
            public const string img_minwidth = "img_minwidth"; // int?
            public const string img_minheight = "img_minheight"; // int?
            public const string displayweight = "displayweight"; // Inherited
            public const string images = "images";
        }
        public virtual string descr { get; set; }
        public virtual int? backcolor { get; set; }
        public virtual bool issystem { get; set; }
        public virtual int? img_maxwidth { get; set; }
        public virtual int? img_maxheight { get; set; }
        public virtual int? img_minwidth { get; set; }
        public virtual int? img_minheight { get; set; }
        public virtual ISet<Images> images { get; set; }
        /// <summary>
        /// New libraries start as non-system, with the maximum size taken from the thumbnail
        /// settings and no minimum, so only the upper bound is active by default.
        /// </summary>
        public ImageLibs() {
            issystem = false;
            img_maxwidth = As.ThumbnailImageMaxWidth;
            img_maxheight = As.ThumbnailImageMaxHeight;
            images = new HashSet<Images>();
        }
        /// <summary>
        /// With setMaxDisplayWeight the new library gets one more than the current highest display
        /// weight, so it lands after the existing ones; for example, a highest weight of 5 gives 6.
        /// </summary>
        public ImageLibs(DbScope dbScope, bool setMaxDisplayWeight) : this() {
            if (setMaxDisplayWeight) {
                displayweight = GetMaxDisplayweight(dbScope) + 1;
            }
        }
        public const int ImageDefaultSmallWidth = 120;
        public const int ImageDefaultSmallHeight = 90;
        public const int DefaultSecondaryDisplayMaxWidth = 1920;
        public const int DefaultSecondaryDisplayMaxHeight = 1080;
        #region   非标准
        /// <summary>
        /// Runs per persisted property and rewrites the outgoing value in fields[idx]; name and
        /// descr are cut to 128 characters, and nulls are kept as null.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
            if (propertyName == Properties.name) fields[idx] = name == null ? null : StandardPure.StrHelper.Truncate(name, 128);
            else if (propertyName == Properties.descr) fields[idx] = descr == null ? null : StandardPure.StrHelper.Truncate(descr, 128);
            #region   super
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
            #endregion
        }
        /// <summary>
        /// An eager list containing "*" or "images" adds a join fetch of the images collection;
        /// root transformation is forced on because a collection join returns one row per image,
        /// which repeats the library row.
        /// </summary>
        public override bool EagerLoad(NHibernate.IQueryOver<ImageLibs, ImageLibs> cri, bool isTransformToRoot, params string[] eagerProperties) {
            if (StandardUtilities.Egr.IsEagerProperty(eagerProperties, "*", Properties.images)) {
                // To eagerly fetch, you must not use alias and use NHibernate.SelectMode.Fetch
                isTransformToRoot = true;
                cri.Fetch(NHibernate.SelectMode.Fetch, mapping => mapping.images);
            }
            #region   super
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
            #endregion
        }
        /// <summary>
        /// Returns every library ordered by displayweight, eagerly loading the named properties.
        /// </summary>
        public static System.Collections.Generic.IList<ImageLibs> List(DbScope dbScope, params string[] eagerProperties) {
            return ListWhere(dbScope, null, p => p.displayweight, null, true, null, null, false, eagerProperties);
        }
        /// <summary>
        /// A library flagged issystem can never be deleted; any other library goes on to the base
        /// checks.
        /// </summary>
        public override DbRR ValidateDelete(DbScope dbScope) {
            if (issystem) {
                return new DbRR(this, "Cannot remove system library", DbRR.DbResult.ERROR_INVALID);
            }
            return base.ValidateDelete(dbScope);
        }
        /// <summary>
        /// A null propertyName means the whole entity is being validated, so the name is checked
        /// either way; a null formattedValue falls back to the current name.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
            if (propertyName == null || propertyName == Properties.name) {
                if (string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string)) {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        /// <summary>
        /// Keeps each maximum at least as large as its minimum by raising the maximum; for example,
        /// min width 800 and max width 600 become 800 and 800, and a pair with either side null is
        /// left alone.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope) {
            if (img_minwidth != null && img_maxwidth != null && img_minwidth > img_maxwidth) img_maxwidth = img_minwidth;
            if (img_minheight != null && img_maxheight != null && img_minheight > img_maxheight) img_maxheight = img_minheight;
            #region   super
            base.PreSaveOrUpdateActions(dbScope);
            #endregion
        }
                public virtual bool ShouldSerializeimages()
        {
            return false; 
        }
        /// <summary>
        /// ShouldSerializeimages always returns false, so serializing a library sets its images
        /// reference to null on this instance itself, not only in the output.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializeimages()) images = null;
            base.OnSerializing();
        }
        #endregion
    }
}
