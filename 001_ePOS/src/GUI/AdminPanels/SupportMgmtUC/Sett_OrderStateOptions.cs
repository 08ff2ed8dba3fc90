using ePOS.GUI.Controls.Settings;
using StandardDataDb.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Order states: enabled, and the order state a paid order takes and the one it moves on to
    /// when its tickets are bumped (DbSettle, the service), each chosen from the order states.
    /// </summary>
    internal class Sett_OrderStateOptions : SettingsPage
    {
        readonly List<(string Name, ComboBox Combo, OrderStates Loaded)> states = new List<(string, ComboBox, OrderStates)>();

        public Sett_OrderStateOptions() : base("Order State Options",
            B("orderstates_enabled", "Enabled"))
        {
            // The rows go before the page's empty last row.
            var table = Controls.OfType<TableLayoutPanel>().Single();
            var list = OrderStates.List(null, true);
            foreach (var (name, label, current) in new[] { ("orderstate_for_finalizedid", "Order state when paid", AppSetts.OrderState_for_Finalized), ("orderstate_for_bumpedid", "Order state when bumped", AppSetts.OrderState_for_Bumped) })
            {
                // The first entry (no order state) clears the setting.
                var combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "name", Anchor = AnchorStyles.Left | AnchorStyles.Right };
                combo.Items.Add("");
                combo.Items.AddRange(list.ToArray());
                combo.SelectedItem = list.FirstOrDefault(x => x.id == current?.id) ?? (object)"";
                var row = table.RowCount - 1;
                table.RowStyles.Insert(row, new RowStyle(SizeType.AutoSize));
                table.RowCount++;
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                table.Controls.Add(combo, 1, row);
                states.Add((name, combo, current));
                Height += 30;
            }
        }

        public override void SaveSettings()
        {
            base.SaveSettings();
            foreach (var (name, combo, loaded) in states.Where(x => (x.Combo.SelectedItem as OrderStates)?.id != x.Loaded?.id))
                AppSetts.SetId(null, name, combo.SelectedItem as OrderStates);
        }
    }
}
