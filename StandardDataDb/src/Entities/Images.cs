/*
 * Defines the image entity, mapped to the "images" table, which stores the encoded full image and
 * an optional thumbnail, each with its width, height and byte size, and belongs to an ImageLibs.
 * Decoded bitmaps are cached in memory per instance and keyed by the entity's modified timestamp,
 * so a changed record is decoded again on its next read. Before a save, PreSaveOrUpdateActions
 * decodes the raw image, resizes it to fit the library's min and max limits, re-encodes it and
 * rebuilds or clears the thumbnail. Further members derive display strings and blob file names,
 * find images that still need processing, and sync the parent library ahead of the image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;

#region   内部使用简写
using As = StandardDataDb.Entities.AppSetts;
#endregion

namespace StandardDataDb.Entities {
    public class Images : BaseEntity<Images>, IComparable<Images> {
        public static string TableName;
        public static string[] VidTableNames;
        public static string ClassName;
        public static DbFactory.EntityValueType EntityType;
        public static bool DataSync;

        /// <summary>
        /// VidTableNames lists both the images table and the library table, tying this entity to
        /// its parent's table in the base class metadata.
        /// </summary>
        static Images() {
            TableName = "images";
            VidTableNames = new string[] { TableName, ImageLibs.TableName };
            ClassName = "Images";
            EntityType = DbFactory.EntityValueType.Images;
            DataSync = true;

            // BaseEntity Static
            Ent = new Images();
            BaseEntity<Images>.TableName = TableName;
            BaseEntity<Images>.VidTableNames = VidTableNames;
            BaseEntity<Images>.ClassName = ClassName;
            BaseEntity<Images>.EntityType = EntityType;
            BaseEntity<Images>.DataSync = DataSync;
        }
        public Images() {
        }
        public Images(ImageLibs imagelib) : this() {
            this.imagelib = imagelib;
        }
        public class Properties {
            public const string id = "id";
            public const string imagedata = "imagedata";
            public const string imagedata_small = "imagedata_small";
            public const string width = "width";
            public const string height = "height";
            public const string filesize = "filesize";
            public const string filename = "filename";
            public const string filetype = "filetype";
            public const string created = "created";
            public const string imagelib = "imagelib";
        }

        /// <summary>
        /// The display name is the file name.
        /// </summary>
        public override string name { get { return filename; } }
        public virtual string filename { get; set; }
        public virtual string filetype { get; set; }
        public virtual byte[] imagedata { get; set; }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public virtual int filesize { get; set; }
        public virtual byte[] imagedata_small { get; set; }
        public virtual int width_small { get; set; }
        public virtual int height_small { get; set; }
        public virtual int filesize_small { get; set; }
        public virtual ImageLibs imagelib { get; set; }
        #region    读取大图小图
        /// <summary>
        /// Cache of the decoded full image, its encoding format override for new data, and the
        /// modified stamp it was decoded for; MinValue means nothing is cached yet.
        /// </summary>
        private object _ImageBitmapRaw;
        private object _ImageBitmapRawFormatForNew;
        private DateTime _ImageBitmapRawModified = DateTime.MinValue;
        /// <summary>
        /// Decodes imagedata only when the cached stamp differs from modified, then caches the
        /// bitmap under the current stamp; failures are traced and yield null rather than an
        /// exception.
        /// </summary>
        public virtual object GetImageBitmapRaw()
        {
            try
            {
                if (_ImageBitmapRawModified != modified) // 不需要锁
                {
                    object bm = StandardUtilities.ImageResizeHelper.ImgFromStream(imagedata);
                    SetImageBitmapRaw(bm, modified, false);
                }
                return _ImageBitmapRaw;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(Images));
                return null;
            }
        }
        private object _ImageBitmapSmall;
        private DateTime _ImageBitmapSmallModified = DateTime.MinValue;
        /// <summary>
        /// Serves the small bitmap from its own cache. A stored thumbnail is decoded directly;
        /// otherwise one is built from the raw bitmap when either side exceeds the thumbnail
        /// limits, and a small enough raw bitmap is reused as the small one. Errors are traced and
        /// give null.
        /// </summary>
        public virtual object GetImageBitmapSmall() {
            try {
                if (_ImageBitmapSmallModified != modified) { // 不需要锁
                    if (StandardPure.LinqHelper.IsNotNOE(imagedata_small)) {
                        // DB已经有小图
                        object bm = StandardUtilities.ImageResizeHelper.ImgFromStream(imagedata_small);
                        SetImageBitmapSmall(bm, modified);
                    } else {
                        // DB没有小图，动态生成
                        object bmRaw = GetImageBitmapRaw();
                        var wh = StandardUtilities.ImageResizeHelper.GetWidthHeightFormat(bmRaw);
                        int thumbnailMaxWidth = As.ThumbnailImageMaxWidth;
                        int thumbnailMaxHeight = As.ThumbnailImageMaxHeight;
                        // A null raw bitmap skips this branch, so it is cached as the small image
                        // too. GetThumbnailImage is tried first, and ImgResize is used only when
                        // it returns null.
                        if (bmRaw != null && (wh.Item1 > thumbnailMaxWidth || wh.Item2 > thumbnailMaxHeight)) {
                            object bm = StandardUtilities.ImageResizeHelper.GetThumbnailImage(bmRaw, thumbnailMaxWidth, thumbnailMaxHeight) ??
                                StandardUtilities.ImageResizeHelper.ImgResize(bmRaw, thumbnailMaxWidth, thumbnailMaxHeight, true, false);
                            SetImageBitmapSmall(bm, modified);
                            // 清除上面分配内存
                            DisposeImageBitmapRaw(true, false); // 首先Dispose first Raw image; otherwise will include it
                        } else {
                            // 不需要小图
                            SetImageBitmapSmall(bmRaw, modified);
                        }
                    }
                }
                return _ImageBitmapSmall;
            } catch (Exception ex) {
                StandardPure.TraceHelper.Ex(ex, typeof(Images));
                return null;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual object ImageBitmapSmall { get { return GetImageBitmapSmall(); } }
        /// <summary>
        /// Calling with both flags false does nothing. The finally block clears the requested cache
        /// slots and their stamps even when disposal throws, so the next read decodes again.
        /// </summary>
        public virtual void DisposeImageBitmapRaw(bool disposeRaw = true, bool disposeSmall = false) {
            if (!disposeRaw && !disposeSmall) return;
            try {
                bool realDisposeRaw = disposeRaw;
                bool realDisposeSmall = disposeSmall;
                // When the small cache holds the same object as the raw one, as happens when no
                // thumbnail was needed, that object is disposed only once.
                if (disposeRaw && disposeSmall && _ImageBitmapRaw == _ImageBitmapSmall) realDisposeSmall = false;
                if (realDisposeRaw) StandardUtilities.ImageResizeHelper.ImgDispose(_ImageBitmapRaw);
                if (realDisposeSmall) StandardUtilities.ImageResizeHelper.ImgDispose(_ImageBitmapSmall);
            } catch (Exception ex) {
                StandardPure.TraceHelper.Ex(ex, typeof(Images));
            } finally {
                // Passing true with null also clears the format override for new data, so a later
                // save uses the format detected from the image.
                if (disposeRaw) SetImageBitmapRaw(null, DateTime.MinValue, true, null);
                if (disposeSmall) SetImageBitmapSmall(null, DateTime.MinValue);
            }
        }
        // 不需要锁
        // imageBitmapRaw: Stored in memory not database
        public virtual void SetImageBitmapRaw(object imageBitmapRaw, DateTime imageBitmapRawModified, bool setImageBitmapRawFormatForNew = false, object imageBitmapRawFormatForNew = null) {
            _ImageBitmapRaw = imageBitmapRaw;
            _ImageBitmapRawModified = imageBitmapRawModified;
            if (setImageBitmapRawFormatForNew) _ImageBitmapRawFormatForNew = imageBitmapRawFormatForNew;
        }
        // 不需要锁
        // imageBitmapRaw: Stored in memory not database
        public virtual void SetImageBitmapSmall(object imageBitmapRaw, DateTime imageBitmapRawModified) {
            _ImageBitmapSmall = imageBitmapRaw;
            _ImageBitmapSmallModified = imageBitmapRawModified;
        }
        /// <summary>
        /// Returns whether this entity is initialized; if it is and a complete thumbnail (bytes,
        /// size, width and height all set) exists, the full bytes are dropped from this instance.
        /// </summary>
        public virtual bool ClearLargeImageDataIfSmallIsSet_ReturnIsInit() {
            var ret = EntityHelper.IsInit(this);
            if (ret && imagedata != null
                && StandardPure.LinqHelper.IsNotNOE(imagedata_small)
                && filesize_small > 0 && width_small > 0 && height_small > 0
            ) imagedata = null;
            return ret;
        }
        #endregion
        #region    User Friendly Property
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ImageLibId { get {
            return EntityHelper.GetId(imagelib); } } // thread safe
        /// <summary>
        /// Ensures a leading dot, for example "png" becomes ".png" while ".png", null and empty
        /// come back unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string FileTypeWithDot { get { return (!StandardPure.StrHelper.IsNOE(filetype) && !filetype.StartsWith(".")) ? "." + filetype : filetype; } }
        /// <summary>
        /// The reverse of FileTypeWithDot: ".png" becomes "png".
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string FileTypeWithoutDot { get { return (!StandardPure.StrHelper.IsNOE(filetype) && filetype.StartsWith(".")) ? filetype.Substring(1) : filetype; } }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string SizeBrief { get { return StandardUtilities.FileDirHelper.Bytes2String(filesize); } }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string SizeBriefSmall { get { return StandardUtilities.FileDirHelper.Bytes2String(filesize_small); } }
        /// <summary>
        /// Formats as width x height followed by the byte size in brackets.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ImageInformation_WidthHeightSize {
            get { return string.Format("{0}x{1} [{2}]", width, height, SizeBrief); }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ImageInformationSmall_WidthHeightSize {
            get { return string.Format("{0}x{1} [{2}]", width_small, height_small, SizeBriefSmall); }
        }
        /// <summary>
        /// Joins the file name and the size line with a newline, using the helper that takes only
        /// non-empty parts.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ImageInformation { get {
                return StandardPure.StrHelper.JoinNotNOE(Environment.NewLine, filename, ImageInformation_WidthHeightSize); } }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ImageInformationSmall { get {
                return StandardPure.StrHelper.JoinNotNOE(Environment.NewLine, filename, ImageInformationSmall_WidthHeightSize); } }
        #endregion
        #region   非标准
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
            if (propertyName == Properties.filename) fields[idx] = filename == null ? null : StandardPure.StrHelper.Truncate(filename, 128);
            else if (propertyName == Properties.filetype) fields[idx] = filetype == null ? null : StandardPure.StrHelper.Truncate(filetype, 16);
            #region   super
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
            #endregion
        }
        public override bool EagerLoad(NHibernate.IQueryOver<Images, Images> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (StandardUtilities.Egr.IsEagerProperty(eagerProperties, "@", Properties.imagelib))
                // To eagerly fetch, you must not use alias and use NHibernate.SelectMode.Fetch
                cri.Fetch(NHibernate.SelectMode.Fetch, mapping => mapping.imagelib);
            #region   super
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
            #endregion
        }
        /// <summary>
        /// Returns the first image whose filename matches exactly, or null when none match.
        /// </summary>
        public static Images GetByFilename(DbScope dbScope, string fileName) {
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBody(dbs => dbs.QueryOver<Images>(null, false)
                .Where(p => p.filename == fileName).Take(1).SingleOrDefault());
        }
        /// <summary>
        /// Returns every image ordered by idx.
        /// </summary>
        public static System.Collections.Generic.IList<Images> List(DbScope dbScope, params string[] eagerProperties) {
            return ListWhere(dbScope, null, p => p.idx, null, true, null, null, false, eagerProperties);
        }
        /// <summary>
        /// Lists ids of images that still need resizing, ordered by ascending file size. A non-icon
        /// image with data qualifies when both sides exceed the thumbnail limits and every
        /// thumbnail field is still empty, or when either side falls outside a limit that its
        /// library sets. The thumbnail limits are read before the query is built, so the expression
        /// compares against plain values.
        /// </summary>
        public static System.Collections.Generic.IList<Guid> ListMissingSmallIds(DbScope dbScope) {
            int thumbnailMaxWidth = As.ThumbnailImageMaxWidth;
            int thumbnailMaxHeight = As.ThumbnailImageMaxHeight;
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBody(dbs => {
                ImageLibs As_lib = null;
                return dbs.QueryOver<Images>(null, false)
                    .JoinAlias(d => d.imagelib, () => As_lib)
                    .Where(i =>
                       i.imagedata != null && i.filesize > 0 && i.filetype != IcoFileTypeWithDot && (
                          (i.width > thumbnailMaxWidth && i.height > thumbnailMaxHeight
                            && i.imagedata_small == null && i.filesize_small == 0 && i.width_small == 0 && i.height_small == 0)
                          || (As_lib.img_maxwidth != null && i.width > As_lib.img_maxwidth)
                          || (As_lib.img_minwidth != null && i.width < As_lib.img_minwidth)
                          || (As_lib.img_maxheight != null && i.height > As_lib.img_maxheight)
                          || (As_lib.img_minheight != null && i.height < As_lib.img_minheight)
                       )
                    ).OrderBy(i=>i.filesize).Asc.Select(i=>i.id).List<Guid>(); // 按filesize小的优先处理
            });
        }

        /// <summary>
        /// Icons only lose their thumbnail. For other types the raw bitmap is decoded, fitted to
        /// the library limits, re-encoded into imagedata, and the thumbnail is regenerated or
        /// cleared before the base actions run. If decoding yields null, the stored data is left as
        /// it is.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            // Icons never get a thumbnail, so any stored thumbnail fields are reset to empty and
            // zero.
            if (filetype == IcoFileTypeWithDot) { SetSmallImageData(null, 0, 0, 0); }
            else {
                object bmRaw = GetImageBitmapRaw();
                if (bmRaw != null) {
                    var wh = StandardUtilities.ImageResizeHelper.GetWidthHeightFormat(bmRaw); // width, height
                    // An explicitly set format for new data takes priority over the format read
                    // from the bitmap.
                    var imgFormat = _ImageBitmapRawFormatForNew ?? wh.Item3;

                    // 检查是否需要看Resize
                    bool isResizeFit = false;
                    // Width and height are checked independently, and a null target keeps that
                    // side unchanged. For example, with a max width of 1000 and no height limits,
                    // a 2000x1500 image gives targets 1000 and null, so ImgResize is asked for
                    // 1000x1500; only a minimum limit sets isResizeFit.
                    int? imgWidth;
                    int? imgHeight;
                    if (imagelib.img_maxwidth != null && wh.Item1 > imagelib.img_maxwidth) {
                        imgWidth = imagelib.img_maxwidth;
                    } else if (imagelib.img_minwidth != null && wh.Item1 < imagelib.img_minwidth) {
                        imgWidth = imagelib.img_minwidth;
                        isResizeFit = true;
                    } else imgWidth = null;
                    if (imagelib.img_maxheight != null && wh.Item2 > imagelib.img_maxheight) {
                        imgHeight = imagelib.img_maxheight;
                    } else if (imagelib.img_minheight != null && wh.Item2 < imagelib.img_minheight) {
                        imgHeight = imagelib.img_minheight;
                        isResizeFit = true;
                    } else imgHeight = null;
                    // The dimensions are read again after the resize, so the stored width and
                    // height describe the new bitmap.
                    if (imgWidth != null || imgHeight != null) {
                        bmRaw = StandardUtilities.ImageResizeHelper.ImgResize(bmRaw, imgWidth ?? wh.Item1, imgHeight ?? wh.Item2, true, isResizeFit);
                        wh = StandardUtilities.ImageResizeHelper.GetWidthHeightFormat(bmRaw);
                    }

                    // Main Image
                    using (var ms = new System.IO.MemoryStream()) {
                        StandardUtilities.ImageResizeHelper.ImgToStream(bmRaw, ms, imgFormat);
                        SetLargeImageData(ms.ToArray(), wh.Item1, wh.Item2, (int)ms.Length);
                    }
                    SetImageBitmapRaw(bmRaw, modified);

                    // Generate Thumbnails
                    int thumbnailMaxWidth = AppSetts.ThumbnailImageMaxWidth;
                    int thumbnailMaxHeight = AppSetts.ThumbnailImageMaxHeight;
                    // A thumbnail is built when either side exceeds the thumbnail limits, for
                    // example a 1000x500 image against a 640-wide limit; otherwise the thumbnail
                    // fields are cleared so the raw image serves as small.
                    if (wh.Item1 > thumbnailMaxWidth || wh.Item2 > thumbnailMaxHeight) {
                        using (var ms = new System.IO.MemoryStream()) {
                            var bm = StandardUtilities.ImageResizeHelper.ImgResize(bmRaw, thumbnailMaxWidth, thumbnailMaxHeight, true, false);
                            var wh2 = StandardUtilities.ImageResizeHelper.GetWidthHeightFormat(bm);
                            StandardUtilities.ImageResizeHelper.ImgToStream(bm, ms, imgFormat);
                            SetSmallImageData(ms.ToArray(), wh2.Item1, wh2.Item2, (int)ms.Length);
                            SetImageBitmapSmall(bm, modified);
                        }
                    } else {
                        SetSmallImageData(null, 0, 0, 0);
                    }
                }
            }
            #region   super
            base.PreSaveOrUpdateActions(dbScope);
            #endregion
        }
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
            if (propertyName == null || propertyName == Properties.filename) {
                if (string.IsNullOrEmpty(formattedValue == null ? filename : formattedValue as string)) {
                    return new DbRR(this, "File Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            if (propertyName == null || propertyName == Properties.filetype) {
                if (string.IsNullOrEmpty(formattedValue == null ? filetype : formattedValue as string)) {
                    return new DbRR(this, "File Type cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        public virtual void SetLargeImageData(byte[] data, int width, int height, int filesize) {
            this.imagedata = data;
            this.width = width;
            this.height = height;
            this.filesize = filesize;
        }
        public virtual void SetSmallImageData(byte[] data, int width, int height, int filesize) {
            this.imagedata_small = data;
            this.width_small = width;
            this.height_small = height;
            this.filesize_small = filesize;
        }
        /// <summary>
        /// Filter used when searching images: with no library set every image passes; otherwise
        /// only images whose library id equals that library's id pass.
        /// </summary>
        public class SearchOptions {
            public ImageLibs imageLib;
            public bool IsEmpty() { return imageLib == null; }
            public bool DoFilter(Images c) {
                try {
                    // If the check throws, the image is traced and kept rather than filtered out.
                    if (imageLib == null || imageLib.id == c.ImageLibId) return true;
                    else return false;
                } catch (Exception ex) {
                    StandardPure.TraceHelper.Ex(ex, typeof(SearchOptions));
                    return true;
                }
            }
        }
        /// <summary>
        /// Builds "&lt;id&gt;_&lt;suffix&gt;_&lt;unix seconds of modified&gt;" plus the dotted file
        /// type, with a null suffix for the full image. Because the timestamp is part of the name,
        /// each modification gives a new blob name; the hash file name is the blob name plus
        /// ".hash".
        /// </summary>
        private string GetBlobFileNameAndHashFileName(out string blobFileHashName, string suffix = null) {
            string blobFileName = StandardPure.StrHelper.JoinNotNOE("_", id.ToString()
                , suffix, StandardUtilities.DateHelper.UtcToUnixTime(modified).ToString())
                + FileTypeWithDot;
            blobFileHashName = blobFileName + ".hash";
            return blobFileName;
        }
        public virtual string GetBlobFileName_Full(out string blobFileHashName) {
            return GetBlobFileNameAndHashFileName(out blobFileHashName);
        }
        public virtual string GetBlobFileName_Small(out string blobFileHashName) {
            return GetBlobFileNameAndHashFileName(out blobFileHashName, "small");
        }
        /// <summary>
        /// The URL is the given base URL, a slash and the full blob file name; the hash name is
        /// computed and ignored.
        /// </summary>
        public virtual string GetBlobFileUrl_Full(string imagesBlobUrl) {
            string blobFileHashName;
            return $"{imagesBlobUrl}/{GetBlobFileName_Full(out blobFileHashName)}";
        }
        public virtual string GetBlobFileUrl_Small(string imagesBlobUrl) {
            string blobFileHashName;
            return $"{imagesBlobUrl}/{GetBlobFileName_Small(out blobFileHashName)}";
        }
        public const string IcoFileTypeWithDot = ".ico";
        /// <summary>
        /// During sync, a loaded library that is not yet in the database is saved first, so the
        /// image never refers to a missing parent; a failed library save is returned and the
        /// image's own sync stops.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync) {
            if (EntityHelper.IsInit(imagelib) && !BaseEntity<ImageLibs>.IsExistById(dbScope, imagelib.id, true)) {
                DbRR ret = imagelib.SaveSync(dbScope, sync);
                if (DbRRHelper.IsNotOk(ret)) return ret;
            }
            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }
                public virtual bool ShouldSerializeimagelib()
        {
            return EntityHelper.IsInit(imagelib);
        }
        /// <summary>
        /// An uninitialized library reference is set to null before serialization, so the
        /// serializer does not read through it.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializeimagelib()) imagelib = null;
            base.OnSerializing();
        }
                /// <summary>
                /// Orders images by their created timestamp, and the same instance compares as
                /// equal.
                /// </summary>
                public virtual int CompareTo(Images other)
        {
            if (this == other) return 0;
            int ret= this.created.CompareTo(other.created); if (ret != 0) return ret;
            return -1;
        }
        #endregion
       
    }
}
