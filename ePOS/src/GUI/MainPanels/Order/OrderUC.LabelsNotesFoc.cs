/*
 * Handles the order panel's label, kitchen-note and free-of-charge (FOC) actions on the current
 * receipt held in DbVars.receipt. Every receipt action returns early unless that receipt is
 * non-null and not finalized. The search methods show a picker form and pass the chosen article to
 * the matching Id method. The Id method checks the article, may prompt for a name, and rings it up
 * at zero price through DbOrder.ArticlePurchaseOrRefund. The FOC methods first require the
 * "secpro_foc" level and then call DbOrder.FocReceiptOrRItems, and every action that reaches the
 * database raises ReloadBasket afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.Remoting.Messaging;

using System.Windows.Forms;

using StandardUtilities;


using StandardPure;
using StandardDataDb;
using StandardDataDb.Provider;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;


using GUIs;

using GUIs.Manager;
using GUIs.Keyboard;
using GUIs.Keyboard.Touch;
using GUIs.Common;
using GUIs.Common.Popup;
using ePOS.GUI.Forms;



namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        /// <summary>
        /// Resolves an optional label group from the sender or the id, lists its labels and lets
        /// the user pick one. It returns false on a wrong group type, an empty list, a cancelled
        /// pick or an exception. Otherwise it returns the result of Func_Label_Id.
        /// </summary>
        public bool Func_Label_Search(object sender = null, string strReportGroupId = null)
        {
            try
            {
                Groups labelGroup = MainHelper.Sender2Entity<Groups>(sender, strReportGroupId);

                // A null group is accepted and passed on to ListLabels unchanged; only a non-null
                // group that is not of label type is rejected.
                if (labelGroup != null && !labelGroup.IsLabelType)
                {
                    SetStatus("Label " + labelGroup.name + " is not Label type!", true);
                    return(false);
                }

                // eagerProperties asks the list call to load the article2devgroups and image
                // relations together with the articles.
                IList <Articles> ilstLabels = Articles.ListLabels(
                    dbScope: null
                    , labelGroup: labelGroup
                    , eagerProperties: new[]
                    {
                        "article2devgroups"
                        , "image"
                    }
                );
                // The message names the group only when one was resolved, for example "No labels
                // found for Tables!".
                if (ilstLabels.IsNOE())
                {
                    SetStatus((labelGroup!=null) ? "No labels found for " + labelGroup.name + "!" :  "No labels found!", true);
                    return(false);
                }

                LabelMsgForm frm = new LabelMsgForm(labelGroup, ilstLabels);

                // The Result properties are read after the helper has shown and disposed the form.
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                Articles art = frm.ResultLabelArticle;
                string sLabelReceiptName = frm.ResultLabelReceiptName;

                if (art == null) { return(false); }
                // The picked article goes in as the sender with a null id, and the name chosen on
                // the form is passed as the override, so Func_Label_Id does not prompt for a name
                // again.
                return(Func_Label_Id(art, null, sLabelReceiptName));
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MainHelper));
                return(false);
            }
        }

        /// <summary>
        /// Adds one label article to the receipt and keeps at most one active label per label
        /// group. Any active labels already in the article's group are voided before the new one is
        /// rung up. It returns true only when the purchase succeeds. ZeroFunc(true) in the finally
        /// block runs on every exit, including the early returns.
        /// </summary>
        public bool Func_Label_Id(object sender, string strArticleLabelId, string labelReceiptNameOverride = null)
        {
            bool ret = false;

            try
            {
                Receipts rc = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(rc)) { return(false); }

                MenuItems mItem;
                Articles artLabel = MainHelper.Sender2Article(sender, out mItem, strArticleLabelId);
                if (artLabel == null)
                {
                    SetStatus("Label not found", true);
                    return(false);
                }

                if (!artLabel.isactive)
                {
                    SetStatus(artLabel.name + " is disabled", true);
                    return(false);
                }
                if (!artLabel.IsLabelType)
                {
                    SetStatus(artLabel.name + " is not a label", true);
                    return(false);
                }

				// Without an override the name is the group name and the receipt name joined by ":
				// ". For example, group "Table" and receipt name "Window" give "Table: Window".
				string receiptName = labelReceiptNameOverride ?? (artLabel.GroupName + ": " + artLabel.ReceiptName);

                // The open-name prompt is shown only when no override was given. Cancelling it
                // adds nothing.
                if (labelReceiptNameOverride == null && artLabel.isopenname)
                {
                    if (!TouchKeyboardPopup.ShowPopup(title:"Enter Label NAME:", inputValue:receiptName, result:out receiptName)) { return(false); }
                }
                // Collects the active label items in the same group as the new label, including
                // any earlier copy of this same article.
                List<RItems> l_items1 = rc.ritems.Where(i => { return i.IsActiveStatus && i.IsLabelType && i.ArticleGroupId == artLabel.GroupId; }).ToList();
                if (l_items1.IsNotNOE())
                {
                    // Confirmation is asked only when this exact article is already present. A
                    // null popup result counts as NO through GetValueOrDefault.
                    if (l_items1.Any(i => { return i.ArticleId == artLabel.id; }))
                    {
                        if (!YesNoForm.ShowPopup("Label " + artLabel.name + " is already added!\nDo you want to replace it?", null, null, "YES", "NO").GetValueOrDefault()) { return(false); }
                    }

                    bool isCancelled;
                    Users tUserAuth;
                    // All collected items in the group are voided, including other labels that
                    // were not confirmed above. The user who authorised the void is returned in
                    // tUserAuth.
                    RR rrV1 = Func_Article_Void_RAW(
                        receipt: rc, ritemsToVoid: l_items1, 
                        actionCancelled: out isCancelled, exeUser: out tUserAuth
                    );
                    if (isCancelled) { return(false); }
                    // The basket is reloaded before rrV1 is checked, so it is refreshed even when
                    // the void reports an error.
                    OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });

                    if (rrV1 != null && rrV1.IsError)
                    {
                        this.SetStatus(rrV1);
                        return(false);
                    }
                }

                // The label is bought as a quantity of 1 at price 0 and tax rate 0, using the
                // normal receipt grouping mode.
                RR rr = DbOrder.ArticlePurchaseOrRefund(dbScope: null, receipt: rc, ritemPriceLevel: null, ringupSession: DbVars.session
                    , articleReceiptName: receiptName
                    , article: artLabel, buyModifTemp: null, buyModifItemActs: null, buyOneBrutto: 0
                    , buyMeasure: 1, buyOneTaxrate: 0, exRitemType: null, groupByMode: AppSetts.Receipt_GroupByMode, menuItem: null
                    , overrideGrouping: false, overrideGroupbyId: null, overrideGroupbyName: null, overrideGroupbyDw: 0
                    , forceScale: false, splitEachQty: false, purchaseOutOfStock: false
                );
                if (rr.IsNotOk())
                {
                    SetStatus(rr);
                }

                // The reload runs whether or not the purchase succeeded, and it selects whatever
                // object rr carries as its tag.
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt, selectedObject = rr.GetTag() });
                ret = rr.IsOk();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MainHelper));
            }
            finally
            {
                ZeroFunc(true);
            }
            return(ret);
        }

		/// <summary>
		/// Lets the user pick a kitchen-note article from KitchenMsgForm and adds it through
		/// Func_Kitchen_Note_Id. A cancelled pick does nothing.
		/// </summary>
		public void Func_Kitchen_Note_Search()
		{
			try
			{
				KitchenMsgForm frm = new KitchenMsgForm();
				GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
				Articles art = frm.ResultKitchenNoteArticle;

				if (art == null) { return; } 
				Func_Kitchen_Note_Id(art, null);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(MainHelper));
			}
		}

		/// <summary>
		/// Adds a kitchen-note article to the receipt. Unlike labels, existing notes are never
		/// voided or replaced, and there is no name override. ZeroFunc(true) runs on every exit.
		/// </summary>
		public void Func_Kitchen_Note_Id(object sender, string strArticleKnId)
		{
			try
			{
				Receipts rc = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(rc)) { return; }

				MenuItems mItem;
				Articles artKN = MainHelper.Sender2Article(sender, out mItem, strArticleKnId);
				if (artKN == null)
				{
					SetStatus("Kitchen Note not found", true);
					return;
				}

				if (!artKN.isactive)
				{
					SetStatus(artKN.name + " is disabled", true);
					return;
				}
				if (!artKN.IsKitchenNoteType)
				{
					SetStatus(artKN.name + " is not a kitchen note", true);
					return;
				}

				// The name is the article's ReceiptName alone, with no group prefix.
				string receiptName = artKN.ReceiptName;

				if (artKN.isopenname)
				{
					if (!TouchKeyboardPopup.ShowPopup(title:"Enter Kitchen Note NAME:", inputValue:receiptName, result:out receiptName)) { return; }
				}
				
				// overrideGrouping places the note under the fixed kitchen-note group id, title
				// and display weight, not under the article's own group.
				RR rr = DbOrder.ArticlePurchaseOrRefund(dbScope: null, receipt: rc, ritemPriceLevel: null, ringupSession: DbVars.session
					, articleReceiptName: receiptName
					, article: artKN, buyModifTemp: null, buyModifItemActs: null, buyOneBrutto: 0
					, buyMeasure: 1, buyOneTaxrate: 0, exRitemType: null, groupByMode: AppSetts.Receipt_GroupByMode, menuItem: null
					, overrideGrouping: true
					, overrideGroupbyId: Groups.KitchenNoteId
					, overrideGroupbyName: "*** KITCHEN NOTE ***"
					, overrideGroupbyDw: Groups.KitchenNoteDisplayWeight
					, forceScale: false, splitEachQty: false, purchaseOutOfStock: false
				);
				if (rr.IsNotOk())
				{
					SetStatus(rr);
				}

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt, selectedObject = rr.GetTag() });
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(MainHelper));
			}
			finally
			{
				ZeroFunc(true);
			}
		}

        /// <summary>
        /// Marks the selected basket items as FOC after a "secpro_foc" permission check. Only
        /// item-level FOC is changed (setRItems true, setReceipt false).
        /// </summary>
        private void Func_FOC_Item_Set()
        {
            try
            {
                Receipts rc = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(rc)) { return; }

                List<RItems> ilstRItems = GetCurrentRItems();
                if (ilstRItems.IsNOE())
                {
                    SetStatus("No items selected to set FOC!", isFailure: true);
                    return;
                }

                Users careUser;
                // The prompt lists each selected item's article name on its own line, indented by
                // three spaces. CheckLevel returns the authorising user, which is passed on as
                // exeUser. A failed check or a cancel ends the method without changes.
                if (!MainHelper.CheckLevel(
                    "secpro_foc", 
                    "Set FOC for items:\n" + StrHelper.JoinNotNOE("\n", ilstRItems.Select(i => "   " + i.articlename)),
                    out careUser
                )) 
                { 
                    return; 
                }

                RR rr = DbOrder.FocReceiptOrRItems(
                    dbScope: null
                    , receipt: rc
                    , ritemsToFoc: ilstRItems
                    , setReceipt: false
                    , setRItems: true
                    , isFOC: true
                    , fnnr: FnNumbers.FOC_Item_Set
                    , exeUser: careUser
                );
                if (rr.IsNotOk())
                {
                    SetStatus(rr);
                }

                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
        }

        /// <summary>
        /// Mirrors Func_FOC_Item_Set with isFOC false and the FOC_Item_Clear function number, so
        /// the FOC flag is removed from the selected items.
        /// </summary>
        private void Func_FOC_Item_Clear()
        {
            try
            {
                Receipts rc = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(rc)) { return; }

                List<RItems> ilstRItems = GetCurrentRItems();
                if (ilstRItems.IsNOE())
                {
                    SetStatus("No items selected to set FOC!", isFailure: true);
                    return;
                }

                Users careUser;
                if (!MainHelper.CheckLevel(
                    "secpro_foc",
                    "Unset FOC for items:\n" + StrHelper.JoinNotNOE("\n", ilstRItems.Select(i => "   " + i.articlename)),
                    out careUser
                )) 
                { 
                    return; 
                }

                RR rr = DbOrder.FocReceiptOrRItems(
                    dbScope: null
                    , receipt: rc
                    , ritemsToFoc: ilstRItems
                    , setReceipt: false
                    , setRItems: true
                    , isFOC: false
                    , fnnr: FnNumbers.FOC_Item_Clear
                    , exeUser: careUser
                );
                if (rr.IsNotOk())
                {
                    SetStatus(rr);
                }

                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
        }

        /// <summary>
        /// Marks the whole receipt FOC. It returns silently if the receipt is already FOC, so no
        /// permission prompt is shown in that case.
        /// </summary>
        private void Func_FOC_Order_Set()
        {
            try
            {
                Receipts rc = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(rc)) { return; }
                if (rc.isfoc) { return; }

                Users careUser;
                if (!MainHelper.CheckLevel(
                    "secpro_foc",
                    "Set order FOC",
                    out careUser
                )) 
                { 
                    return; 
                }

                // No item list is passed here because only the receipt-level flag is changed
                // (setReceipt true, setRItems false).
                RR rr = DbOrder.FocReceiptOrRItems(
                    dbScope: null
                    , receipt: rc
                    , ritemsToFoc: null
                    , setReceipt: true
                    , setRItems: false
                    , isFOC: true
                    , fnnr: FnNumbers.FOC_Order_Set
                    , exeUser: careUser
                );
                if (rr.IsNotOk())
                {
                    SetStatus(rr);
                }

                // forceClearRows is set for order-level changes, unlike the item-level reloads
                // above.
                OnReloadBasket(this, new ReloadBasket_Args() { forceClearRows = true, receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
        }

        /// <summary>
        /// Removes receipt-level FOC. It returns silently if the receipt is not FOC, mirroring
        /// Func_FOC_Order_Set with isFOC false.
        /// </summary>
        private void Func_FOC_Order_Clear()
        {
            try
            {
                Receipts rc = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(rc)) { return; }
                if (!rc.isfoc) { return; }

                Users careUser;
                if (!MainHelper.CheckLevel(
                    "secpro_foc",
                    "Unset order FOC",
                    out careUser
                ))
                {
                    return;
                }

                RR rr = DbOrder.FocReceiptOrRItems(
                    dbScope: null
                    , receipt: rc
                    , ritemsToFoc: null
                    , setReceipt: true
                    , setRItems: false
                    , isFOC: false
                    , fnnr: FnNumbers.FOC_Order_Clear
                    , exeUser: careUser
                );
                if (rr.IsNotOk())
                {
                    SetStatus(rr);
                }

                OnReloadBasket(this, new ReloadBasket_Args() { forceClearRows = true, receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
        }

        /// <summary>
        /// Builds the panel in Order mode. It turns on key and fingerprint events and turns off the
        /// user login and logout events. It subscribes two ReloadBasket handlers: this panel's own
        /// handler and FormMain's refresh of current data.
        /// </summary>
        public OrderUC() : base(FlexPanels.CtrlModes.Order)
        {
            // CurrentMainPanel points at this instance only while InitializeComponent runs and is
            // reset to null at the end of the constructor.
            GuiVars.CurrentMainPanel = this;
            InitializeComponent();
            this.Text = "ORDER";
            this.Dock = DockStyle.Fill;
            UsePopupStatusForErrors = true;
            EnableEventKeyPress = true;
            EnableEventKeyDown = true;
            EnableEventUserLogin = false;
            EnableEventUserLogout = false;
            EnableFingerprintReader = true;
            ReloadBasket += ClientEvents_ReloadBasket;
            ReloadBasket += FormMain.me.DbEvents_RefreshCurrents;
            // The logout timer ticks every 15000 ms, which is 15 seconds. It starts disabled, so
            // something else must enable it before timerLogout_Tick fires.
            timerLogout = new System.Windows.Forms.Timer() { Interval = 15000, Enabled = false };
            timerLogout.Tick += this.timerLogout_Tick;
            GuiVars.CurrentMainPanel = null;
        }

    }
}
