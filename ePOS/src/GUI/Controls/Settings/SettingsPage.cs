/*
 * Turns a list of Sett entries into a two-column grid of caption and editor, filling each editor
 * from the AppSetts cache for one cash register or for none. Each row keeps the string its editor
 * held when built. SaveSettings writes only the rows whose string now differs, choosing the
 * AppSetts setter by kind. Subclasses pass entries made by the B, S, I, D, P, O, Pay and T
 * factories; SettingsForm calls SaveSettings on SAVE.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIs.Keyboard;
using StandardDataDb.Entities;

namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// A settings page for SettingsForm: one row per app setting with its editor (a check box for
    /// a flag, a text box for text, a number or a time of day (HH:mm), a list for a security profile,
    /// an order state or a payment),
    /// filled from the cached settings. SaveSettings writes back through AppSetts the rows whose
    /// value changed, for the page's cash register or store-wide when it has none. Pages with their
    /// own layout override SaveSettings.
    /// </summary>
    internal class SettingsPage : UserControl
    {
        /// <summary>
        /// Int, Decimal, Time and Str share a text box; SecProfile, OrderState and Payment share a
        /// drop-down list.
        /// </summary>
        public enum SettKind { Bool, Str, Int, Decimal, SecProfile, OrderState, Payment, Time }

        /// <summary>
        /// Name is the AppSetts key, and Label is the caption shown beside its editor.
        /// </summary>
        public class Sett
        {
            public string Name;
            public string Label;
            public SettKind Kind;
        }

        /// <summary>
        /// Each factory only pairs a key and caption with a kind. That kind then picks the editor
        /// in the constructor, the reader in LoadText and the setter in SaveSettings.
        /// </summary>
        protected static Sett B(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.Bool };
        protected static Sett S(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.Str };
        protected static Sett I(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.Int };
        protected static Sett D(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.Decimal };
        protected static Sett P(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.SecProfile };
        protected static Sett O(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.OrderState };
        protected static Sett Pay(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.Payment };
        protected static Sett T(string name, string label) => new Sett { Name = name, Label = label, Kind = SettKind.Time };

        /// <summary>
        /// Passed unchanged to every AppSetts read and write. It is null when the two-argument
        /// constructor was used.
        /// </summary>
        private readonly CashRegisters cashRegister;
        /// <summary>
        /// Loaded is the ValueOf result taken right after the editor was filled; SaveSettings
        /// compares against it.
        /// </summary>
        private readonly List<(Sett Sett, Control Editor, string Loaded)> rows = new List<(Sett, Control, string)>();

        public SettingsPage()
        {
            Font = new Font("Verdana", 8.25F);
        }

        protected SettingsPage(string title, params Sett[] setts) : this(title, null, setts)
        {
        }

        protected SettingsPage(string title, CashRegisters cashRegister, params Sett[] setts) : this()
        {
            Text = title;
            this.cashRegister = cashRegister;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            // Each list is fetched once per page, and only when a row of that kind exists, so
            // pages without such rows query nothing.
            var profiles = setts.Any(x => x.Kind == SettKind.SecProfile) ? SecProfiles.List(null) : null;
            var orderStates = setts.Any(x => x.Kind == SettKind.OrderState) ? OrderStates.List(null, true) : null;
            var payments = setts.Any(x => x.Kind == SettKind.Payment) ? Payments.List(null, true) : null;

            foreach (var sett in setts)
            {
                Control editor;
                switch (sett.Kind)
                {
                    case SettKind.Bool:
                        // A key with no stored value shows unchecked.
                        editor = new CheckBox { AutoSize = true, Checked = AppSetts.GetCachedBool(sett.Name, false, cashRegister) };
                        break;
                    case SettKind.SecProfile:
                    case SettKind.OrderState:
                    case SettKind.Payment:
                        var combo = new ComboBox { Name = sett.Name, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "name", Anchor = AnchorStyles.Left | AnchorStyles.Right };
                        // The first entry (no profile, state or payment) clears the setting.
                        combo.Items.Add("");
                        // Picks the list fetched for this kind, or an empty list if that fetch
                        // returned null.
                        var choices = (sett.Kind == SettKind.SecProfile ? (IEnumerable<RawBaseEntity>)profiles : sett.Kind == SettKind.OrderState ? orderStates : payments) ?? new List<RawBaseEntity>();
                        foreach (var choice in choices)
                            combo.Items.Add(choice);
                        // A security profile is read as an entity and reduced to its id; the other
                        // two kinds read a stored id directly.
                        var currentId = sett.Kind == SettKind.SecProfile ? AppSetts.GetCachedSecProfile(sett.Name, cashRegister)?.id : AppSetts.GetCachedId(sett.Name, default, cashRegister);
                        // With no stored id, or one that no choice matches, FirstOrDefault gives
                        // null. The blank string is then looked up instead, and index 0 is chosen.
                        // For example, a stored id matching the third choice selects index 3,
                        // because the blank entry sits at 0.
                        combo.SelectedIndex = Math.Max(0, combo.Items.IndexOf((object)choices.FirstOrDefault(x => x.id.Equals(currentId)) ?? ""));
                        editor = combo;
                        break;
                    default:
                        editor = new TextBoxKB { Anchor = AnchorStyles.Left | AnchorStyles.Right, Text = LoadText(sett) };
                        break;
                }

                var indRow = table.RowCount++;
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.Controls.Add(new Label { Text = sett.Label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, indRow);
                table.Controls.Add(editor, 1, indRow);
                // Captured after the editor is filled, so a row the user never touches compares
                // equal and is not saved.
                rows.Add((sett, editor, ValueOf(editor)));
            }
            // An empty last row takes the spare height, so the last setting's row keeps its size.
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.RowCount++;

            Controls.Add(table);
            // Width is 720, and height is 40 plus 30 per entry, capped at 720. For example, 9
            // entries give 310, while 24 would give 760 and are capped to 720.
            Size = new Size(720, Math.Min(40 + 30 * setts.Length, 720));
        }

        /// <summary>
        /// The nullable readers default to null, so a missing Int, Decimal or Time shows an empty
        /// box rather than 0.
        /// </summary>
        private string LoadText(Sett sett)
        {
            switch (sett.Kind)
            {
                case SettKind.Int:
                    return AppSetts.GetCachedIntNullable(sett.Name, null, cashRegister)?.ToString();
                case SettKind.Decimal:
                    return AppSetts.GetCachedDecimalNullable(sett.Name, null, cashRegister)?.ToString();
                case SettKind.Time:
                    // Only hours and minutes are shown, so the stored date part is dropped. On
                    // save, a value like "07:30" parses to that time on the current date.
                    return AppSetts.GetCachedDateTimeNullable(sett.Name, null, cashRegister)?.ToString("HH:mm");
                default:
                    return AppSetts.GetCachedStr(sett.Name, null, cashRegister);
            }
        }

        /// <summary>
        /// A check box gives "True" or "False", and a list gives the chosen entity's id, or null
        /// for the blank entry. Any other editor gives its text.
        /// </summary>
        private static string ValueOf(Control editor)
        {
            if (editor is CheckBox check)
                return check.Checked.ToString();
            if (editor is ComboBox combo)
                return (combo.SelectedItem as RawBaseEntity)?.id.ToString();
            return editor.Text;
        }

        /// <summary>
        /// Writes the changed rows. An empty text box, or a number or time that does not parse, clears
        /// the setting.
        /// </summary>
        public virtual void SaveSettings()
        {
            // Change is judged by these strings, so retyping "5" as "05" counts as a change and
            // saves 5 again.
            foreach (var row in rows.Where(x => ValueOf(x.Editor) != x.Loaded))
            {
                var text = row.Editor.Text;
                switch (row.Sett.Kind)
                {
                    case SettKind.Bool:
                        // The cast holds because the constructor gives every Bool row a CheckBox.
                        AppSetts.SetBool(null, row.Sett.Name, ((CheckBox)row.Editor).Checked, cashRegister);
                        break;
                    case SettKind.Int:
                        // Text that does not parse, such as "12a", saves null and clears the
                        // setting.
                        AppSetts.SetInt(null, row.Sett.Name, int.TryParse(text, out var intVal) ? intVal : (int?)null, cashRegister);
                        break;
                    case SettKind.Decimal:
                        // Parsed with the current culture, the same culture LoadText used to
                        // format the value.
                        AppSetts.SetDecimal(null, row.Sett.Name, decimal.TryParse(text, out var decVal) ? decVal : (decimal?)null, cashRegister);
                        break;
                    case SettKind.SecProfile:
                        // The blank entry is a string, so the cast gives null and the setting is
                        // cleared.
                        AppSetts.SetSecProfile(null, row.Sett.Name, ((ComboBox)row.Editor).SelectedItem as SecProfiles, cashRegister);
                        break;
                    case SettKind.OrderState:
                        AppSetts.SetId(null, row.Sett.Name, ((ComboBox)row.Editor).SelectedItem as OrderStates, cashRegister);
                        break;
                    case SettKind.Payment:
                        AppSetts.SetId(null, row.Sett.Name, ((ComboBox)row.Editor).SelectedItem as Payments, cashRegister);
                        break;
                    case SettKind.Time:
                        AppSetts.SetDateTime(null, row.Sett.Name, DateTime.TryParse(text, out var time) ? time : (DateTime?)null, cashRegister);
                        break;
                    default:
                        // An empty box saves null, so it reads back the same as a key that was
                        // never set.
                        AppSetts.SetStr(null, row.Sett.Name, string.IsNullOrEmpty(text) ? null : text, cashRegister);
                        break;
                }
            }
        }
    }
}
