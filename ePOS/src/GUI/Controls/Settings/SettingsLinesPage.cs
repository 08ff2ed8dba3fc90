/*
 * Builds a grid editor for one printed-lines setting and hands that same grid, with the tag flag,
 * to StoreSettingsUC both to load it and to save it. Row 0 always holds the captions. The tagged
 * form adds one fixed row per tag, while the free form gets buttons that add or remove rows
 * through AddRemoveHeaderFooter. It chains to the parameterless SettingsPage constructor, so the
 * base keeps no rows and only this SaveSettings writes.
 */
using System.Drawing;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.SettingsMgmtUC;
using GUIs;
using GUIs.Keyboard;
using StandardUtilities;

namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// A page for one printed-lines setting (a list of ReceiptHeaderLine), through the
    /// StoreSettingsUC helpers. Without tags the lines are free text that can be added and
    /// removed (a header or footer). With tags there is one fixed row per printed field, keyed
    /// by its tag, with its look and whether it shows (a receipt or slip middle).
    /// </summary>
    internal class SettingsLinesPage : SettingsPage
    {
        private readonly string appsettName;
        /// <summary>
        /// True when tags were passed. It picks the column set, the row layout and the mode passed
        /// to the StoreSettingsUC helpers.
        /// </summary>
        private readonly bool isTagged;
        private readonly TableLayoutPanel table;

        public SettingsLinesPage(string title, string appsettName, string[] tags = null)
        {
            Text = title;
            this.appsettName = appsettName;
            isTagged = tags != null;

            // Tagged rows get two more flag columns, Visible and Red, giving 8 columns instead of
            // 6.
            var captions = isTagged
                ? new[] { "Text", "Align", "Style", "Bold", "Italic", "Underline", "Visible", "Red" }
                : new[] { "Text", "Align", "Style", "Bold", "Italic", "Underline" };
            // RowCount starts at 1 for the caption row; tag rows or added lines follow it.
            table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = captions.Length, RowCount = 1 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            // Columns 3 onward hold check boxes and size to their content.
            for (var indCol = 3; indCol < captions.Length; indCol++)
                table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            for (var indCol = 0; indCol < captions.Length; indCol++)
                table.Controls.Add(new Label { Text = captions[indCol], AutoSize = true }, indCol, 0);

            if (isTagged)
            {
                foreach (var tag in tags)
                {
                    // RowCount++ returns the old count, so the first tag lands in row 1, just
                    // under the captions.
                    var indRow = table.RowCount++;
                    table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    // The tag is held in both Text and Tag and is read-only, because it names the
                    // printed field this row controls.
                    table.Controls.Add(new TextBoxKB { Text = tag, Tag = tag, ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Right }, 0, indRow);
                    var align = new ComboBoxKB { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Left | AnchorStyles.Right };
                    align.SetEnums<LAlign>();
                    table.Controls.Add(align, 1, indRow);
                    var style = new ComboBoxKB { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Left | AnchorStyles.Right };
                    style.SetEnums<LFontSize>();
                    table.Controls.Add(style, 2, indRow);
                    // Adds one check box per flag column: Bold, Italic, Underline, and for tagged
                    // rows also Visible and Red.
                    for (var indCol = 3; indCol < captions.Length; indCol++)
                        table.Controls.Add(new CheckBox { AutoSize = true, Anchor = AnchorStyles.None }, indCol, indRow);
                }
            }
            else
            {
                var btnAdd = new Button { Text = "Add line", Size = new Size(120, 40), Dock = DockStyle.Left };
                var btnRemove = new Button { Text = "Remove line", Size = new Size(120, 40), Dock = DockStyle.Left };
                btnAdd.Click += (s, e) => StoreSettingsUC.AddRemoveHeaderFooter(table, true);
                btnRemove.Click += (s, e) =>
                {
                    // When only the caption row is left, Remove does nothing, so the captions are
                    // never removed.
                    if (table.RowCount > 1)
                        StoreSettingsUC.AddRemoveHeaderFooter(table, false);
                };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 44 };
                buttons.Controls.Add(btnRemove);
                buttons.Controls.Add(btnAdd);
                Controls.Add(buttons);
            }

            Controls.Add(table);
            // In the free form, this puts the Fill-docked table first in z-order. It is then laid
            // out last and takes only the space the bottom button panel leaves.
            table.BringToFront();
            // SettingsForm sizes itself from this. On a large enough screen, 860 by 600 gives a
            // form client area of 860 by 676.
            Size = new Size(isTagged ? 860 : 760, 600);

            // Loading runs last, after every caption row and tag row exists.
            StoreSettingsUC.LoadHeadersFooters(appsettName, table, isTagged);
        }

        public override void SaveSettings()
        {
            // Writes the whole table every time, without the changed-row check the base page uses.
            StoreSettingsUC.SaveHeadersFooters(null, appsettName, table, isTagged);
        }
    }
}
