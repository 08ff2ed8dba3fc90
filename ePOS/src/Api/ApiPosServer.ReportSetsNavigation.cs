/*
 * Builds the JSON and file responses for a group of POS API endpoints: report sets with their
 * reports and filters, the admin navigation menu, auto-update lookup, download and install, and
 * end-of-day summaries. Each endpoint first checks the caller with CheckUser or CheckLevel and
 * logs the result. If the check fails, it returns a default or null result without touching
 * anything else. The database endpoints run their queries inside DbScope.RunBodyTransaction at
 * ReadUncommitted isolation. Their exception body logs the error and writes the same default JSON
 * that an auth failure produces. The update endpoints use try/catch instead and return null on
 * failure.
 */
using ePOS.Api;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.MobileReports;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using Utilities;

namespace ePOS.Api
{
    partial class ApiPosServer : DataDb.Api.IAPIv1
    {
      /// <summary>
      /// Loads sets, reports and filters with three separate queries, then assembles the
      /// three-level tree in memory using dictionaries keyed by parent id.
      /// </summary>
      public Stream GetReportSets(EntityListRequest_Api request)
      {
         RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetReportSets);
         OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
         if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(default(ReportSetsResult_Api));
         // A null request falls back to a freshly constructed request, so IncludeInactive takes
         // that object's default value.
         EntityListRequest_Api req = request ?? new EntityListRequest_Api();
         bool inclInactive = req.IncludeInactive;
         return new DbScope().RunBodyTransaction<Stream>(
            (dbScope) =>
            {
               // The query timeout comes from the cached api_query_timeout_sec setting, with 30
               // passed as the fallback value.
               int timeoutSec = StandardDataDb.Entities.AppSetts.GetCachedInt("api_query_timeout_sec", 30);
               var setsQO = dbScope.QueryOver<ReportSets>(timeoutSec, true);
               // Without IncludeInactive, sets must be active and also not edit-mode-only. With
               // it, every set is returned, including edit-mode-only ones.
               if (!inclInactive) setsQO.Where(s => s.isactive && s.iseditmodeonly == false);
               IList<ReportSets> sets = setsQO.List();

               var reportsQO = dbScope.QueryOver<Reports>(timeoutSec, true);
               // Reports are not restricted to the loaded sets. A report whose set was filtered
               // out is still loaded, but it is never attached, because reports are reached only
               // through the ids of the loaded sets.
               if (!inclInactive) reportsQO.Where(r => r.isactive);
               IList<Reports> reports = reportsQO.List();

               var filtersQO = dbScope.QueryOver<ReportFilters>(timeoutSec, true);
               if (!inclInactive) filtersQO.Where(f => f.isactive);
               IList<ReportFilters> filters = filtersQO.List();

               // GroupBy makes the keys unique, so ToDictionary cannot fail on duplicates. Each
               // report's filters are pre-sorted by displayweight, so the projection below keeps
               // that order.
               Dictionary<Guid, List<ReportFilters>> filtersByReport = filters
                  .GroupBy(f => f.report.GetId())
                  .ToDictionary(g => g.Key, g => g.OrderBy(f => f.displayweight).ToList());

               // Groups reports by their set id and sorts each group by displayweight. For
               // example, reports with weights 5, 1 and 3 in one set come out as 1, 3, 5.
               Dictionary<Guid, List<Reports>> reportsBySet = reports
                  .GroupBy(r => r.reportset.GetId())
                  .ToDictionary(g => g.Key, g => g.OrderBy(r => r.displayweight).ToList());

               // Sets are ordered by displayweight, then by name. The TryGetValue fallbacks give a
               // set with no reports, or a report with no filters, an empty list rather than a
               // missing one.
               List<ReportSet_Api> setsApi = sets
                  .OrderBy(s => s.displayweight).ThenBy(s => s.name)
                  .Select(s => new ReportSet_Api
                  {
                     reportset_id = s.GetId(),
                     reportset_name = s.name,
                     reportset_descr = s.descr,
                     reportset_display_weight = s.displayweight,
                     reportset_is_active = s.isactive,
                     reportset_run_visible = s.run_visible,
                     reportset_reports = (reportsBySet.TryGetValue(s.GetId(), out List<Reports> rs) ? rs : new List<Reports>())
                        .Select(r => new Report_Api
                        {
                           report_id = r.GetId(),
                           report_name = r.name,
                           report_descr = r.descr,
                           report_type = r.type,
                           report_display_weight = r.displayweight,
                           report_is_active = r.isactive,
                           report_run_visible = r.run_visible.GetValueOrDefault(),
                           report_filters = (filtersByReport.TryGetValue(r.GetId(), out List<ReportFilters> fl) ? fl : new List<ReportFilters>())
                              .Select(f => new ReportFilter_Api
                              {
                                 reportfilter_id = f.GetId(),
                                 reportfilter_type = f.type,
                                 reportfilter_value = f.valuestr,
                                 reportfilter_display_weight = f.displayweight,
                                 reportfilter_is_active = f.isactive,
                              }).ToList()
                        }).ToList()
                  }).ToList();

               // Logs how many sets are returned; nested reports and filters are not counted.
               OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reportsets={setsApi.Count}");
               return WriteJsonResponse(new ReportSetsResult_Api { Items = setsApi });
            },
            typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) => { OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(default(ReportSetsResult_Api)); });
      }
      /// <summary>
      /// Returns the categories and buttons of the cached default left admin navigation menu,
      /// limited to what the current user's level allows.
      /// </summary>
      public Stream GetAdminNavigation(EntityListRequest_Api request)
      {
         RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetAdminNavigation);
         OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
         if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(default(AdminNav_Api));
         return new DbScope().RunBodyTransaction<Stream>(
            (dbScope) =>
            {
               int timeoutSec = StandardDataDb.Entities.AppSetts.GetCachedInt("api_query_timeout_sec", 30);
               var menu = Menus.GetOrCached_Default_AdminNavigationLeft(dbScope);
               // A missing menu yields an object with an empty Categories list. This differs from
               // an auth failure or exception, which return the default value.
               if (menu == null) return WriteJsonResponse(new AdminNav_Api { Categories = new List<AdminNavCategory_Api>() });
               // With no current user the level is 0. Any category whose SecProfileLevel is above
               // 0 is then hidden.
               int currentLevel = ApiPosServer.CurrentUser?.Level ?? 0;
               var categoriesQO = dbScope.QueryOver<MenuCategories>(timeoutSec, true);
               categoriesQO.Where(c => c.menu == menu && c.isactive);
               List<MenuCategories> cats = categoriesQO.List()
                  .OrderBy(c => c.displayweight).ThenBy(c => c.name).ToList();
               List<AdminNavCategory_Api> resCats = new List<AdminNavCategory_Api>();
               foreach (MenuCategories cat in cats)
               {
                  // A category is skipped when the user's level is below its SecProfileLevel. For
                  // example, level 3 against a category level of 5 hides the category, while level
                  // 5 shows it.
                  if (currentLevel < cat.SecProfileLevel) continue;
                  // Items are queried once per visible category, inside the loop, so the number of
                  // queries grows with the number of categories.
                  var itemsQO = dbScope.QueryOver<MenuItems>(timeoutSec, true);
                  itemsQO.Where(i => i.menucat == cat && i.isactive);
                  // Buttons are sorted by page, then row (posy), then column (posx), then weight,
                  // which puts them in row-by-row layout order within each page.
                  List<AdminNavButton_Api> buttons = itemsQO.List()
                     .OrderBy(i => i.page).ThenBy(i => i.posy).ThenBy(i => i.posx).ThenBy(i => i.displayweight)
                     .Select(i => new AdminNavButton_Api
                     {
                        button_fnnr = i.fnnr,
                        button_label = i.name,
                        button_backcolor = i.backcolor,
                        button_display_weight = i.displayweight
                     }).ToList();
                  // A visible category is still added when it has no active items, and it then
                  // carries an empty button list.
                  resCats.Add(new AdminNavCategory_Api
                  {
                     category_name = cat.name,
                     category_backcolor = cat.backcolor,
                     category_display_weight = cat.displayweight,
                     category_buttons = buttons
                  });
               }
               OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: adminnav cats={resCats.Count}");
               return WriteJsonResponse(new AdminNav_Api { Categories = resCats });
            },
            typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) => { OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(default(AdminNav_Api)); });
      }
      /// <summary>
      /// Returns the raw text of the latest-update pointer file. It returns null on auth failure,
      /// when the file does not exist, or on any exception.
      /// </summary>
      public string GetUpdateLatest()
      {
         RR rr = null;
         try
         {
            rr = CheckLevel(System.ServiceModel.OperationContext.Current, ApiGroups.AutoUpdate, ApiEndpoints.GetUpdateLatest);
            OnApiLog("In: " + RRHelper.GetText(rr));
            if (RRHelper.IsNotOk(rr)) return null;
            return File.Exists(UpdateHelper.SERVICE_LATEST_FILEPATH) ? File.ReadAllText(UpdateHelper.SERVICE_LATEST_FILEPATH) : null;
         }
         catch (Exception ex)
         {
            OnApiLogEx($"In: {RRHelper.GetText(rr)}: {ex}", typeof(ApiPosServer));
            return null;
         }
      }
      /// <summary>
      /// Resolves the pointer file's content to a finished download named DONE_ plus that content
      /// in the update directory. For content "abc" the path is UPDATE_DIRPATH/DONE_abc.
      /// </summary>
      public Stream GetUpdateLatestFile()
      {
         RR rr = null;
         try
         {
            rr = CheckLevel(System.ServiceModel.OperationContext.Current, ApiGroups.AutoUpdate, ApiEndpoints.GetUpdateLatestFile);
            OnApiLog("In: " + RRHelper.GetText(rr));
            if (RRHelper.IsNotOk(rr)) return null;
            if (!File.Exists(UpdateHelper.SERVICE_LATEST_FILEPATH)) return null;
            string latestStr = File.ReadAllText(UpdateHelper.SERVICE_LATEST_FILEPATH);
            // Empty or null content is rejected here, before it can produce a bare "DONE_" file
            // name.
            if (latestStr.IsNOE()) return null;
            string filepath = Path.Combine(UpdateHelper.UPDATE_DIRPATH, $"DONE_{latestStr}");
            if (!File.Exists(filepath)) return null;
            // The file is opened read-only and the open stream is handed back, so whoever consumes
            // the response must close it.
            return new FileStream(filepath, FileMode.Open, FileAccess.Read);
         }
         catch (Exception ex)
         {
            OnApiLogEx($"In: {RRHelper.GetText(rr)}: {ex}", typeof(ApiPosServer));
            return null;
         }
      }
      /// <summary>
      /// Both success and auth failure return null. Only an exception produces a BaseApiResponse,
      /// carrying the message, a true flag and the full exception text.
      /// </summary>
      public BaseApiResponse InstallUpdateLatestFile(bool forceInstallNoPrompt = false)
      {
         RR rr = null;
         try
         {
            rr = CheckLevel(System.ServiceModel.OperationContext.Current, ApiGroups.AutoUpdate, ApiEndpoints.InstallUpdateLatestFile);
            OnApiLog("In: " + RRHelper.GetText(rr));
            if (RRHelper.IsNotOk(rr)) return null;
            // Passes whether the process runs in service mode, together with the caller's
            // forceInstallNoPrompt flag, to the install routine.
            GUI.MainPanels.MainHelper.InstallNewVersionIfDownloaded(ArgsHelper.IsMode_Service, forceInstallNoPrompt);
            return null;
         }
         catch (Exception ex)
         {
            OnApiLogEx($"In: {RRHelper.GetText(rr)}: {ex}", typeof(ApiPosServer));
            return new BaseApiResponse($"Exception: {ex.Message}", true, ex.ToString());
         }
      }
      /// <summary>
      /// Authorizes against the MobileReports group using CheckLevel rather than CheckUser.
      /// </summary>
      public Stream GetEodsSummary(int pageIdx, int pageSize, string sort)
      {
         RR rrApiAuth = CheckLevel(System.ServiceModel.OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetEodsSummary);
         OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
         if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(default(IList<Eods_Api>));
         return new DbScope().RunBodyTransaction<Stream>(
            (dbScope) =>
            {
               int timeoutSec = StandardDataDb.Entities.AppSetts.GetCachedInt("api_query_timeout_sec", 30);
               var qoEod = dbScope.QueryOver<Eods>(timeoutSec, true);
               // Lists every Eods row without any filter or paging. Each row is converted by
               // EodUtils.EodMapper.
               IList<Eods_Api> eodsApi = qoEod.List().Select(ApiPosServer.EodUtils.EodMapper).ToList();
               OnApiLog(string.Format("Out: {0}: eodsSummary={1}", RRHelper.GetText(rrApiAuth), eodsApi.Count));
               return WriteJsonResponse(eodsApi);
            }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) => { OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(default(IList<Eods_Api>)); });
      }
    }
}
