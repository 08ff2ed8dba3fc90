/*
 * Lays out two order status panels and a gallery side by side on a black display and keeps their
 * titles and the gallery's visibility in line with cached settings. The refresh runs on every
 * gallery timer tick and whenever the current main panel is activated; the constructor subscribes
 * to that event and Dispose unsubscribes.
 */
using Devices.Type;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.Controls.Customer
{
  internal class OdsPanels : UserControl
  {
    protected GUIs.Manager.MainUserControl OwnerMainPanel;
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private GUIs.Common.Customer.OdsOnePanel odsPanelPreparing;
    private GUIs.Common.Customer.OdsOnePanel odsPanelCollect;
    private SecondaryDisplayGalleryPanel galleryPanel;

    public OdsPanels()
    {
      InitializeComponent();
      // In the designer or with no main panel no subscription is made, so only the gallery timer
      // refreshes the texts.
      if (GUIs.GUIsHelper.IsDesignerMode || GUIs.Manager.GuiVars.CurrentMainPanel == null)
        return;
      OwnerMainPanel = GUIs.Manager.GuiVars.CurrentMainPanel;
      OwnerMainPanel.ActivateMainPanel += new EventHandler(Events_ActivateMainPanel);
    }

    private void Events_ActivateMainPanel(object sender, EventArgs e)
    {
      try
      {
        // The tick handler ignores its arguments, so it is reused here for an immediate refresh.
        timerGallery_Tick(null, null);
      }
      catch (Exception ex)
      {
        StandardPure.TraceHelper.Ex(ex, typeof (OdsPanels));
      }
    }

    private void timerGallery_Tick(object sender, EventArgs e)
    {
      try
      {
        this.odsPanelPreparing.TitleText = StandardDataDb.Entities.AppSetts.GetCachedStr("ods_col1preparingname", "Preparing");
        this.odsPanelCollect.TitleText = StandardDataDb.Entities.AppSetts.GetCachedStr("ods_col2readyname", "Please Collect");
        this.galleryPanel.Visible = StandardDataDb.Entities.AppSetts.GetCachedBool("ods_galleryenabled", true);
      }
      catch (Exception ex)
      {
        StandardPure.TraceHelper.Ex(ex, typeof (OdsPanels));
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Unsubscribed whatever the value of disposing, so the main panel stops calling into a
      // disposed control.
      if (this.OwnerMainPanel != null)
        this.OwnerMainPanel.ActivateMainPanel -= new EventHandler(this.Events_ActivateMainPanel);
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (OdsPanels));
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.odsPanelPreparing = new GUIs.Common.Customer.OdsOnePanel();
      this.odsPanelCollect = new GUIs.Common.Customer.OdsOnePanel();
      this.galleryPanel = new SecondaryDisplayGalleryPanel();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources((object) this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add((Control) this.odsPanelPreparing, 0, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.odsPanelCollect, 1, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.galleryPanel, 2, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      resources.ApplyResources((object) this.odsPanelPreparing, "odsPanelPreparing");
      this.odsPanelPreparing.BackColor = Color.Black;
      this.odsPanelPreparing.Name = "odsPanelPreparing";
      this.odsPanelPreparing.OrderStateIds = new Guid[2]
      {
        new Guid("15a420f8-d789-48b4-a4ab-97abcb737912"),
        new Guid("240fb02a-a800-4b77-9024-a5e1b6376fd5")
      };
      this.odsPanelPreparing.TitleBackColor = Color.Green;
      this.odsPanelPreparing.TitleText = "Preparing";
      resources.ApplyResources((object) this.odsPanelCollect, "odsPanelCollect");
      this.odsPanelCollect.BackColor = Color.Black;
      this.odsPanelCollect.Name = "odsPanelCollect";
      this.odsPanelCollect.OrderStateIds = new Guid[1]
      {
        new Guid("194e6e31-eb69-480e-8e52-fdd51d06336a")
      };
      this.odsPanelCollect.TitleBackColor = Color.Blue;
      this.odsPanelCollect.TitleText = "Please Collect";
      resources.ApplyResources((object) this.galleryPanel, "galleryPanel");
      this.galleryPanel.BackColor = Color.Black;
      this.galleryPanel.BackColorPanel = Color.Black;
      this.galleryPanel.DefaultGalleryImage = (Image) null;
      this.galleryPanel.Name = "galleryPanel";
      this.galleryPanel.GalleryTimerTick += new EventHandler(this.timerGallery_Tick);
      resources.ApplyResources((object) this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.Black;
      this.Controls.Add((Control) this.tableLayoutPanel1);
      this.DoubleBuffered = true;
      this.Name = nameof (OdsPanels);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
