/*
 * Hosts one HostSurface: its View is cast to a Control, docked to fill and added. DesignerHost is
 * fetched from the surface on each read.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace GUIs.Raw.Host
{
    /// <summary>
    /// Shows the view of one design surface.
    /// </summary>
    public class HostControl : UserControl
    {
        public HostSurface HostSurface { get; }

        public IDesignerHost DesignerHost
        {
            get { return (IDesignerHost)HostSurface.GetService(typeof(IDesignerHost)); }
        }

        public HostControl(HostSurface hostSurface)
        {
            HostSurface = hostSurface;
            Control view = (Control)hostSurface.View;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }
    }
}
