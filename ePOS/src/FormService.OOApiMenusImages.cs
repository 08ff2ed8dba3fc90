/*
 * Copies the images of active menus linked to active API authorisations of connection type 1 into
 * an Azure blob container named after the company, as a full-size and a small copy of each image.
 * Two in-progress flags on the form keep it from running alongside itself or the Uber menu sync. A
 * version key built from the last remote versions of Menus, ModifTemplates and ApiAuths decides
 * whether anything changed since the last send. The key is stored only when the pass finishes
 * without an exception, so a failed pass is retried on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandardUtilities;
using StandardPure;
using StandardDataDb;
using StandardDataDb.Entities;
using GUIs.Manager;
using Entities = StandardDataDb.Entities;

namespace ePOS
{
    public partial class FormService : MainForm
    {
        private async Task SendOOApiMenusImagesAsync()
        {
            // Returns before the try, so a skipped call leaves both flags untouched.
            if (OOApiMenusImagesSyncInProgress || UberMenuSyncInProgress)
                return;

            try
            {
                OOApiMenusImagesSyncInProgress = true;
                CacheVid vid = new CacheVid(Entities.BaseEntity<Menus>.LastRemoteVid, Entities.BaseEntity<ModifTemplates>.LastRemoteVid, Entities.BaseEntity<ApiAuths>.LastRemoteVid);
                // Returns inside the try still reach finally, which clears the in-progress flag.
                if (vid.IsInitVid() || LastOOApiMenusImagesSendVid.Eq(vid))
                    return;

                string connString = AppSetts.AzureHotBlobConnString_EnabledOrDefault;
                if (StrHelper.IsNOE(connString))
                    return;

                IList<ApiAuths> list = Entities.BaseEntity<ApiAuths>.ListWhere(null, (ApiAuths a) => a.conntype == 1 && a.isactive);
                if (list.IsNotNOE())
                {
                    Menus ooMenu = Menus.GetOrCached_Default_OnlineItemsMiddle();
                    // Grouping by menuid yields each linked menu once: three authorisations on two
                    // menus give two ids.
                    IEnumerable<Guid> menuIds = (from ApiAuths a in list
                                                 group a by a.menuid).Select((IGrouping<Guid, ApiAuths> g) => g.Key);
                    foreach (Guid menuId in menuIds)
                    {
                        // An authorisation without a menu carries Guid.Empty and is skipped.
                        if (menuId == default(Guid))
                            continue;

                        string container = AzureHelper.BlobShare_PrepareContainerName(Env.E.CompanyName);
                        string url = AzureHelper.BlobShare_ParseUrl(connString, container);
                        if (!StrHelper.IsNotNOE(connString) || !StrHelper.IsNotNOE(url) || !StrHelper.IsNotNOE(container))
                            continue;

                        // Reloads the menu by id and skips it if missing or inactive.
                        Menus menus = Menus.ListEntitiesForSync(null, null, new[] { menuId }).FirstOrDefaultNullSafe();
                        if (menus == null || !menus.isactive)
                            continue;

                        IDictionary<Guid, Images> images = menus.GetImagesUnique(true);
                        if (!images.IsNotNOE())
                            continue;

                        // If the container can't be created, only this menu is skipped; the loop
                        // goes on with the next.
                        if (!RRHelper.IsOk(await AzureHelper.BlobShare_CreateContainerAsync(connString, container, true)))
                            continue;

                        int count = images.Count;
                        foreach (Images image in images.Values)
                        {
                            string q = null;
                            string s = null;
                            // The out value from each name getter is passed with that image's data
                            // to the upload call.
                            string text = image.GetBlobFileName_Full(out q);
                            await AzureHelper.BlobShare_SendDataWithHashAsync(connString, container, image.imagedata, text, q);
                            text = image.GetBlobFileName_Small(out s);
                            await AzureHelper.BlobShare_SendDataWithHashAsync(connString, container, image.imagedata_small, text, s);
                            AddToLogs($"Online API: uploading {count} images (full and thumbnail)");
                        }
                    }
                }
                // Recorded even when every menu was skipped, so the same versions won't trigger
                // another pass.
                LastOOApiMenusImagesSendVid.Update(vid);
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so callers awaiting the task never see a
                // fault.
                ex.Ex(typeof(FormService));
            }
            finally
            {
                OOApiMenusImagesSyncInProgress = false;
            }
        }
    }
}
