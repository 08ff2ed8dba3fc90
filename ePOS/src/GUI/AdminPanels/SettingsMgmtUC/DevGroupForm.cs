using StandardDataDb.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Edit form of a device group (DevGroupsUC); DevGroup is the stored entity when IsSuccess.
    /// Below the grid the printers (DevConfs) and the cash registers whose KDS shows the group's
    /// tickets are ticked, stored as the group's DevConf2DevGroups (group, printer, null) /
    /// (group, null, register).
    /// </summary>
    internal class DevGroupForm : EntityEditForm<DevGroups>
    {
        readonly CheckedListBox clbDevices = new CheckedListBox { Name = "clbDevices", Dock = DockStyle.Bottom, Height = 260, CheckOnClick = true, IntegralHeight = false };
        readonly List<object> devices = new List<object>();

        // An edited group is read again with its links (the screen's edit hands it without them).
        public DevGroupForm(GlobalUserControl.FormMode mode, DevGroups ent, EntityUserControl<DevGroups> uc)
            : base(mode, ent?.ReGet(null, "*") ?? ent, uc)
        {
            foreach (var printer in DevConfs.List(null, null, DevConfs.DevType.Printer, null, null, null, null, "@"))
                AddDevice(printer, "Printer: " + printer.FullNameDisplay + " - POS " + printer.CrNr);
            foreach (var cr in CashRegisters.List(null, true, null, CashRegisters.CashRegisterType.Service))
                AddDevice(cr, "KDS: POS #" + cr.nr + " (" + cr.TypeDisplay + ")");
            Controls.Add(clbDevices);
            Controls.SetChildIndex(clbDevices, 1);
        }

        public DevGroups DevGroup => Entity;

        void AddDevice(object device, string text)
        {
            devices.Add(device);
            clbDevices.Items.Add(text, Entity.devconf2devgroups.Any(l => IsLink(l, device)));
        }

        static bool IsLink(DevConf2DevGroups link, object device) =>
            device is DevConfs printer ? link.devconfId == printer.id : link.devconf == null && link.cashregisterId == ((CashRegisters)device).id;

        /// <summary>
        /// Links the ticked devices not linked yet and stores the group with them; the links of
        /// devices no longer ticked are then deleted.
        /// </summary>
        public override bool Save()
        {
            var ticked = clbDevices.CheckedIndices.Cast<int>().Select(i => devices[i]).ToList();
            var gone = Entity.devconf2devgroups.Where(l => !ticked.Any(d => IsLink(l, d))).ToList();
            foreach (var device in ticked.Where(d => !Entity.devconf2devgroups.Any(l => IsLink(l, d))))
                Entity.devconf2devgroups.Add(new DevConf2DevGroups(Entity, device as DevConfs, device as CashRegisters));
            if (!base.Save())
                return false;
            foreach (var link in gone)
            {
                Entity.devconf2devgroups.Remove(link);
                link.Delete();
            }
            return true;
        }
    }
}
