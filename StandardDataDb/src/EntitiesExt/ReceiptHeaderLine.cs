/*
 * Describes how one receipt header line is printed: its text, alignment, font size, style flags
 * and visibility. Alignment and size are stored as ints so XML serialization writes numbers, while
 * the enum properties wrap them for use in code. Get resolves the formatting for a line by its
 * text, preferring caller-supplied entries, then the built-in Defaults table, then a plain
 * left-aligned, normal, visible line. WidthX2_To_HeightX2 lets a caller turn a double-width size
 * into double height on a resolved line.
 */
using StandardPure;
using StandardUtilities;
using System.Collections.Generic;

namespace StandardDataDb.EntitiesExt
{
	public class ReceiptHeaderLine
    {
       
        public ReceiptHeaderLine()
        {
            this.alignEnum = LAlign.left;
            this.styleEnum = LFontSize.normal;
            this.bold = false;
            this.italic = false;
            this.underline = false;
            this.red = false;
            this.visible = true;
        }
        /// <summary>
        /// Runs the parameterless constructor first, then overwrites every field with the
        /// arguments. A call to new ReceiptHeaderLine() with no arguments binds to the
        /// parameterless overload, which gives the same values.
        /// </summary>
        public ReceiptHeaderLine(LAlign alignEnum = LAlign.left, LFontSize styleEnum = LFontSize.normal,
                                  bool bold = false, bool italic = false, bool underline = false, bool red = false, bool visible = true) : this()
        {
            this.alignEnum = alignEnum;
            this.styleEnum = styleEnum;
            this.bold = bold;
            this.italic = italic;
            this.underline = underline;
            this.red = red;
            this.visible = visible;
        }

        public string text { get; set; }
        public int align { get; set; }
        public int style { get; set; }
        public bool bold { get; set; }
        public bool italic { get; set; }
        public bool underline { get; set; }
        public bool red { get; set; }
        public bool visible { get; set; }


        /// <summary>
        /// XmlIgnore keeps these two wrappers out of XML output, so only align and style are
        /// written and read back. Setting styleEnum changes style, and setting style changes what
        /// styleEnum returns.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public LAlign alignEnum { get { return (LAlign)align; } set { align = (int)value; } }
        [System.Xml.Serialization.XmlIgnore]
        public LFontSize styleEnum { get { return (LFontSize)style; } set { style = (int)value; } }





        /// <summary>
        /// Built-in formatting keyed by line text. Entries created with visible set to false stay
        /// hidden unless dbFields supplies an entry for the same text.
        /// </summary>
        static Dictionary<string, ReceiptHeaderLine> Defaults = new Dictionary<string, ReceiptHeaderLine>()
        {
            { "COPY", new ReceiptHeaderLine(LAlign.center, LFontSize.height_x2, true, false, false, false, true) },

            { "SUBTOTAL_EX_DISCOUNT", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
            { "DISCOUNT_EX_TAX", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden

            { "ISNEW", new ReceiptHeaderLine(LAlign.center, LFontSize.width_height_x2, false, false, false, false, true) },

            { "ORGINTYPE", new ReceiptHeaderLine(LAlign.left, LFontSize.height_x2, false, false, false, false, true) },
            { "ISPAID", new ReceiptHeaderLine(LAlign.center, LFontSize.height_x2, false, false, false, false, true) },


            { "ITEMS", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, true, false, false, false, true) },
            { "ITEM_TAG", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, true) },
            { "ITEM_DEL", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, true, false, false, true) },
            { "CHILDITEMS", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, true, true) },
            { "KN", new ReceiptHeaderLine(LAlign.left, LFontSize.height_x2, false, false, false, false, true) },

            { "GROUPBY", new ReceiptHeaderLine(LAlign.left, LFontSize.height_x2, false, false, false, false, true) },
            { "GROUPBY_SEPARATOR", new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) },
            
            { "CUSTOMER NAME",  new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
            { "CUSTOMER NUMBER",  new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
            { "CUSTOMER VAT",  new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
            { "CUSTOMER COMPANY NAME",  new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
            { "CUSTOMER ADDRESS",  new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
            { "CUSTOMER TEL",  new ReceiptHeaderLine(LAlign.left, LFontSize.normal, false, false, false, false, false) }, // hidden
        };


        public static ReceiptHeaderLine Get(string text, Dictionary<string, ReceiptHeaderLine> dbFields)
        {
            // Looks up dbFields first (skipped when null), then Defaults, then falls back to a new
            // default line; any step that yields null falls through to the next. For example,
            // ISNEW with no dbFields comes back centered, double width and height, not bold.
            var field = dbFields?.TryGetValueOrDefault(text) ?? Defaults.TryGetValueOrDefault(text) ?? new ReceiptHeaderLine();
            return field;
        }




    }


    public static class ReceiptHeaderLineHelper
    {
        /// <summary>
        /// Changes the given object in place and returns the same reference so calls can be
        /// chained; null passes through unchanged.
        /// </summary>
        public static ReceiptHeaderLine WidthX2_To_HeightX2(this ReceiptHeaderLine dbField)
        {
            if (dbField != null)
            {
                // Both width_x2 and width_height_x2 become height_x2, as with ISNEW's default
                // size; height_x2 and normal are left as they are.
                if (dbField.styleEnum == LFontSize.width_x2 || dbField.styleEnum == LFontSize.width_height_x2)
                {
                    dbField.styleEnum =  LFontSize.height_x2;
                }
            }

            return dbField;
        }

    }



}
