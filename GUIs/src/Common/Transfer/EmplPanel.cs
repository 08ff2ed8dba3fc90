using GUIs.Common.All;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Common.Transfer
{
    /// <summary>
    /// First step of a transfer: a title over one button per user. A user's button runs the clock
    /// function for the user's state (FunctionButton.SetUserAdditionalFields), which the transfer
    /// panel takes as the pick of that user.
    /// </summary>
    public class EmplPanel : UserControl
    {
        private readonly Label lTitle;
        private readonly FlowLayoutPanel flowUsers;

        public EmplPanel()
        {
            lTitle = new Label { Name = "lTitle", Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Verdana", 12F, FontStyle.Bold), ForeColor = Color.White, UseMnemonic = false };
            flowUsers = new FlowLayoutPanel { Name = "flowUsers", Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(flowUsers);
            Controls.Add(lTitle);
        }

        /// <summary>
        /// Shows the users (only the clocked-in ones with onlyClockedIn) under the title; the
        /// selected user's button gets an orange border.
        /// </summary>
        public void ReloadUsers(IList<Users> users, string title, Users selectedUser, bool onlyClockedIn)
        {
            try
            {
                lTitle.Text = title;
                flowUsers.SuspendLayout();
                CtrlHelper.ControlsClearAndDispose(flowUsers);
                foreach (var user in (users ?? new List<Users>()).Where(u => !onlyClockedIn || u.IsClockedIn))
                {
                    var btn = new FunctionButton(user) { Size = new Size(160, 80) };
                    FunctionButton.SetUserAdditionalFields(btn, user);
                    if (selectedUser != null && user.id == selectedUser.id)
                        btn.StateCommon.Border.Color1 = Color.Orange;
                    flowUsers.Controls.Add(btn);
                }
                flowUsers.ResumeLayout(true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(EmplPanel), false);
            }
        }
    }
}
