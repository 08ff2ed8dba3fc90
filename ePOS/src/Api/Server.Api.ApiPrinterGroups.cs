/*
 * Handles API calls that create, update, delete and reorder printer groups and create and update
 * user jobs, and answers each one with a JSON response stream. Every endpoint runs the same steps
 * in order. It calls CheckUser with the POS group and its own endpoint and logs the result. It
 * then rejects the call if authentication fails, if RequireWriteLevel returns false, or if the
 * request fails its basic checks. Only after that does it do the database work inside
 * DbScope.RunBodyTransaction, whose final lambda logs any exception and returns a generic failure.
 * Saved entities are turned into the response item by MapPrinterGroup or MapUserJob.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using JalsaLix.ApiContracts;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        #region Printer Groups

        /// <summary>
        /// Builds a new DevGroups entity from the request, attaches its printer and KDS register
        /// links, then saves it. The response carries the mapped group, or an error message.
        /// </summary>
        public Stream CreatePrinterGroup(PrinterGroup_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreatePrinterGroup);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                // A failed authentication returns a null payload rather than an error object, so
                // the caller gets no IsError flag or Message.
                return WriteJsonResponse<EntityResult_Api<PrinterGroup_Api>>(null);
            }
            // The write-level check comes after authentication, so an unauthenticated caller
            // always gets the null payload, never the permission message.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to create printer groups."
                });
            }
            // The name is the only required field; description, quantity, active flag and device
            // lists pass through unchecked.
            if (request == null || string.IsNullOrWhiteSpace(request.printer_group_name))
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "Name cannot be empty!"
                });
            }

            // Error responses written inside the body are ordinary returns; only a thrown
            // exception reaches the handler lambda passed last.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var newEntity = new DevGroups(dbScope, true);
                newEntity.name = request.printer_group_name;
                newEntity.descr = request.printer_group_descr;
                // A print quantity of zero or less becomes 1, so 0 or -3 store 1 while 2 stays 2.
                newEntity.printqty = request.printer_group_print_qty > 0 ? request.printer_group_print_qty : 1;
                newEntity.isactive = request.printer_group_is_active;

                // The request's id lists are handed over exactly as received, and this is done
                // before Save, so the links are set on the entity before it is first saved.
                SetDevGroupDevices(dbScope, newEntity,
                    request.printer_devconf_ids,
                    request.kds_cashregister_ids);

                // When Save reports failure, the database message is returned if there is one,
                // otherwise the fixed "Create failed." text.
                var rr = newEntity.Save(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rr) ?? "Create failed."
                    });
                }

                // CurrentUser may be null, in which case the user part of the log line is empty.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created printergroup {EntityHelper.GetId(newEntity)} by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    Item = MapPrinterGroup(newEntity)
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                // The full exception goes only to the log; the client sees just the generic
                // message.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "Create failed."
                });
            });
        }

        /// <summary>
        /// Overwrites an existing printer group with the request's fields and device lists. It
        /// needs a non-empty id and a non-blank name, and returns "Printer group not found." when
        /// the id matches nothing.
        /// </summary>
        public Stream UpdatePrinterGroup(PrinterGroup_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdatePrinterGroup);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<PrinterGroup_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit printer groups."
                });
            }
            // The id is checked before the name, so a request missing both reports the id problem.
            if (request == null || request.printer_group_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "A valid printer group id is required."
                });
            }
            if (string.IsNullOrWhiteSpace(request.printer_group_name))
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "Name cannot be empty!"
                });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The lookup happens inside the transaction scope so the same dbScope is used for
                // the read and the later Update.
                var existing = BaseEntity<DevGroups>.Get(dbScope, request.printer_group_id);
                if (existing == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                    {
                        IsError = true,
                        Message = "Printer group not found."
                    });
                }

                // Every scalar field is overwritten, so a null description in the request clears
                // the stored one.
                existing.name = request.printer_group_name;
                existing.descr = request.printer_group_descr;
                // Same quantity rule as create: values of zero or less are stored as 1.
                existing.printqty = request.printer_group_print_qty > 0 ? request.printer_group_print_qty : 1;
                existing.isactive = request.printer_group_is_active;

                // The device lists are passed on each update just as on create, so what is sent
                // here decides the group's links.
                SetDevGroupDevices(dbScope, existing,
                    request.printer_devconf_ids,
                    request.kds_cashregister_ids);

                var rr = existing.Update(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rr) ?? "Update failed."
                    });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated printergroup {EntityHelper.GetId(existing)} by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    Item = MapPrinterGroup(existing)
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "Update failed."
                });
            });
        }

        /// <summary>
        /// Deletes a printer group by id. An id that matches no group is treated as success, so
        /// deleting the same id twice gives the same empty success response.
        /// </summary>
        public Stream DeletePrinterGroup(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeletePrinterGroup);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<PrinterGroup_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to delete printer groups."
                });
            }
            // Only a null request or an empty Guid is rejected before the database is touched.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "A valid printer group id is required."
                });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var existing = BaseEntity<DevGroups>.Get(dbScope, request.Id);
                if (existing == null)
                {
                    // A missing group returns an empty result with IsError unset, not an error.
                    return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>());
                }

                // The delete result is checked like Save and Update: the database message is used
                // when present, else "Delete failed."
                var rr = existing.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rr) ?? "Delete failed."
                    });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted printergroup {EntityHelper.GetId(existing)} by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>());
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "Delete failed."
                });
            });
        }

        /// <summary>
        /// Puts printer groups into the order of request.ids by handing out again the display
        /// weights those same groups already hold. Groups not named in the request keep their
        /// weights.
        /// </summary>
        public Stream ReorderPrinterGroups(EntityReorderRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.ReorderPrinterGroups);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<PrinterGroup_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to reorder printer groups."
                });
            }
            // A null request, a null list and an empty list are all rejected with the same
            // message.
            if (request?.ids == null || request.ids.Count == 0)
            {
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "No printer groups to reorder."
                });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var entities = new List<DevGroups>();
                // Empty Guids and ids with no matching group are skipped without error, so the
                // entities list keeps the request's order minus those entries.
                foreach (var id in request.ids)
                {
                    if (id != Guid.Empty)
                    {
                        var entity = BaseEntity<DevGroups>.Get(dbScope, id);
                        if (entity != null)
                        {
                            entities.Add(entity);
                        }
                    }
                }
                // If nothing usable was found, the call succeeds without changing anything.
                if (entities.Count == 0)
                {
                    return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>());
                }

                // The groups' current weights are sorted ascending and then assigned in request
                // order. Example: A=10, B=20, C=30 with request [C, A, B] gives C=10, A=20, B=30.
                var desiredWeights = entities.Select(e => e.displayweight).OrderBy(w => w).ToList();
                // If any weight repeats, the sorted values cannot give a strict order, so
                // positions 0..n-1 are used instead; weights [5, 5, 7] for request [C, A, B]
                // become C=0, A=1, B=2.
                var hasDuplicates = desiredWeights.Distinct().Count() != desiredWeights.Count;

                for (var i = 0; i < entities.Count; i++)
                {
                    var newWeight = hasDuplicates ? i : desiredWeights[i];
                    // Only groups whose weight actually changes are written, so a request already
                    // in order makes no updates.
                    if (entities[i].displayweight != newWeight)
                    {
                        entities[i].displayweight = newWeight;
                        var rr = entities[i].Update(dbScope);
                        // The first failed update ends the loop and returns its error; groups
                        // later in the list are not processed.
                        if (DbRRHelper.IsNotOk(rr))
                        {
                            return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                            {
                                IsError = true,
                                Message = DbRRHelper.GetMessage(rr) ?? "Reorder failed."
                            });
                        }
                    }
                }

                // The logged count is the number of groups found, not the number whose weight
                // changed.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reordered {entities.Count} printergroups by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>());
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<PrinterGroup_Api>
                {
                    IsError = true,
                    Message = "Reorder failed."
                });
            });
        }

        #endregion Printer Groups

        #region User Jobs

        /// <summary>
        /// Creates a user job from the request, resolving its menu category by id, saves it, then
        /// applies the job's settings. Only a null request is rejected; the name is not checked
        /// here.
        /// </summary>
        public Stream CreateUserJob(UserJob_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateUserJob);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<UserJob_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to create user jobs."
                });
            }
            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    IsError = true,
                    Message = "Request is required."
                });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The menu category is looked up only when an id is given and is not Guid.Empty;
                // otherwise it stays null. An id with no match stores whatever Get returns.
                var newEntity = new UserJobs
                {
                    name = request.userjob_name,
                    descr = request.userjob_descr,
                    isactive = request.userjob_is_active,
                    menucat = request.userjob_menucat_id.HasValue && request.userjob_menucat_id.Value != Guid.Empty
                        ? BaseEntity<MenuCategories>.Get(dbScope, request.userjob_menucat_id.Value)
                        : null
                };

                // Save is checked before anything else is done, so a failed save returns its error
                // without applying settings.
                var rr = newEntity.Save(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rr) ?? "Create failed."
                    });
                }

                // Settings are applied only after a successful save and receive the whole request;
                // no result from this call is checked here.
                ApplyUserJobSettings(dbScope, newEntity, request);

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created userjob {EntityHelper.GetId(newEntity)} by user {CurrentUser?.UserId}", false);

                // The item is mapped after the settings are applied.
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    Item = MapUserJob(newEntity)
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    IsError = true,
                    Message = "Create failed."
                });
            });
        }

        /// <summary>
        /// Updates an existing user job's fields and menu category, then applies its settings. It
        /// needs a non-empty id and returns "User job not found." when the id matches nothing; as
        /// with create, the name is not checked.
        /// </summary>
        public Stream UpdateUserJob(UserJob_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateUserJob);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<UserJob_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit user jobs."
                });
            }
            if (request == null || request.userjob_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    IsError = true,
                    Message = "A valid user job id is required."
                });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var existing = BaseEntity<UserJobs>.Get(dbScope, request.userjob_id);
                if (existing == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                    {
                        IsError = true,
                        Message = "User job not found."
                    });
                }

                // Name and description are overwritten as sent, so null or blank values from the
                // request are stored.
                existing.name = request.userjob_name;
                existing.descr = request.userjob_descr;
                existing.isactive = request.userjob_is_active;
                // Leaving out the category id, or sending Guid.Empty, clears the stored category
                // rather than keeping it.
                existing.menucat = request.userjob_menucat_id.HasValue && request.userjob_menucat_id.Value != Guid.Empty
                    ? BaseEntity<MenuCategories>.Get(dbScope, request.userjob_menucat_id.Value)
                    : null;

                // The entity's own fields are updated before the settings are applied, so a failed
                // update leaves the settings untouched.
                var rr = existing.Update(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rr) ?? "Update failed."
                    });
                }

                // Runs only after Update succeeds, with the same request object used for the
                // fields above.
                ApplyUserJobSettings(dbScope, existing, request);

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated userjob {EntityHelper.GetId(existing)} by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    Item = MapUserJob(existing)
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>
                {
                    IsError = true,
                    Message = "Update failed."
                });
            });
        }

        #endregion User Jobs
    }
}
