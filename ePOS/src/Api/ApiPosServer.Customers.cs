/*
 * Customer endpoints of the POS API: list, fetch one, create, update and delete, each returning
 * JSON through WriteJsonResponse. Every endpoint first authenticates with CheckUser, then checks a
 * permission level (PII read for reads, write for changes), then validates the request before
 * opening a DbScope transaction. Entity-to-DTO conversion goes through MapCustomer, and
 * MapCustomerFull adds the ordered address list for the single-customer fetch. Create and update
 * share ApplyCustomerAddresses, which rewrites the customer's address collection from the payload
 * before the entity is saved. Exceptions inside the transaction are logged and turned into a
 * generic error or null payload.
 */
using JalsaLix.ApiContracts;
using Newtonsoft.Json;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ePOS.Api
{
    partial class ApiPosServer
    {
        /// <summary>
        /// Copies one address entity into its API shape; name, id and display weight come from the
        /// RawBaseEntity base, the rest from Addresses fields.
        /// </summary>
        private static CustomerAddress_Api MapCustomerAddress(Addresses a)
        {
            return new CustomerAddress_Api
            {
                address_id = ((RawBaseEntity)(object)a).GetId(),
                address_name = ((RawBaseEntity)(object)a).name,
                address_line1 = a.address1,
                address_line2 = a.address2,
                address_city = a.city,
                address_zip = a.zip,
                address_state = a.state,
                address_tel_areacode = a.telareacode,
                address_tel = a.tel,
                address_email = a.email,
                address_special_request = a.extrainfo,
                address_display_weight = ((RawBaseEntity)(object)a).displayweight
            };
        }

        private static Customer_Api MapCustomerFull(Customers c)
        {
            var dto = MapCustomer(c);
            // A null collection is treated as empty and null entries are skipped, so the result is
            // never null. Order is by display weight, then name: weights 1,0,0 with names
            // "B","C","A" come out as A(0), C(0), B(1).
            dto.customer_addresses = (c.addresses ?? (IEnumerable<Addresses>)Array.Empty<Addresses>())
                .Where(a => a != null)
                .OrderBy(a => ((RawBaseEntity)(object)a).displayweight)
                .ThenBy(a => ((RawBaseEntity)(object)a).name)
                .Select(MapCustomerAddress)
                .ToList();
            return dto;
        }

        /// <summary>
        /// Reconciles a customer's address list against the incoming DTO list:
        /// entries with matching ids are updated, new ones (empty guid) are added,
        /// and any existing address absent from the payload is removed from the
        /// collection. The first resulting address also becomes the customers.address pointer.
        /// </summary>
        private static void ApplyCustomerAddresses(DbScope dbScope, Customers ent, List<CustomerAddress_Api> incoming)
        {
            // A null list leaves the addresses untouched, while an empty list falls through and
            // clears them all.
            if (incoming == null)
            {
                return;
            }

            // Grouping by id before ToDictionary keeps the first of any duplicate ids instead of
            // throwing on a duplicate key.
            var existingById = (ent.addresses ?? (IEnumerable<Addresses>)Array.Empty<Addresses>())
                .Where(a => a != null)
                .GroupBy(a => ((RawBaseEntity)(object)a).GetId())
                .ToDictionary(g => g.Key, g => g.First());

            var keep = new List<Addresses>();
            // Weights are reassigned from the payload order, so the client's order becomes the
            // stored order.
            int displayWeight = 0;
            foreach (var dto in incoming)
            {
                if (dto == null)
                {
                    // A null entry is skipped without using up a weight.
                    continue;
                }

                Addresses addr = null;
                if (dto.address_id != Guid.Empty)
                {
                    existingById.TryGetValue(dto.address_id, out addr);
                }

                // An id that is empty or not among this customer's addresses both lead here, so an
                // unknown id becomes a new address rather than an error.
                if (addr == null)
                {
                    addr = new Addresses(ent);
                }

                ((RawBaseEntity)(object)addr).name = dto.address_name;
                addr.address1 = dto.address_line1;
                addr.address2 = dto.address_line2;
                addr.city = dto.address_city;
                addr.zip = dto.address_zip;
                addr.state = dto.address_state;
                addr.telareacode = dto.address_tel_areacode;
                addr.tel = dto.address_tel;
                addr.email = dto.address_email;
                addr.extrainfo = dto.address_special_request;
                ((RawBaseEntity)(object)addr).displayweight = displayWeight++;
                // Example: incoming [existing X, new entry] gives X weight 0 and the new address
                // weight 1, and X becomes ent.address below.
                keep.Add(addr);
            }

            // The collection is rebuilt from keep, so any existing address whose id was not sent
            // is dropped from it.
            ent.addresses.Clear();
            foreach (var a in keep)
            {
                ent.addresses.Add(a);
            }
            ent.address = keep.Count > 0 ? keep[0] : null;
        }

        public Stream GetCustomers(EntityListRequest_Api request)
        {
            // The auth result is computed once and its text is reused in every log line of this
            // call.
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetCustomers);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                // Failed auth or missing PII read level returns a null payload, not an error
                // object with a message.
                return WriteJsonResponse<PagedResult_Api<Customer_Api>>(null);
            }

            if (!RequirePiiReadLevel())
            {
                return WriteJsonResponse<PagedResult_Api<Customer_Api>>(null);
            }

            var req = request ?? new EntityListRequest_Api();
            // Maps the API sort names to entity properties; unknown or empty SortBy falls back to
            // "name".
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "customer_name", "name" },
                { "customer_nr", "nr" },
                { "customer_created", "created" },
            });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var result = EntityListHelper.RunList<Customers, Customer_Api>(dbScope,
                    q =>
                    {
                        if (!req.IncludeInactive)
                        {
                            // Inactive customers are hidden unless the request asks for them.
                            q.Where(c => c.isactive);
                        }

                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // MatchMode.Anywhere wraps the search term in wildcards, so "ann"
                            // matches "Joanna".
                            q.WhereRestrictionOn(c => c.name).IsLike(req.Search, MatchMode.Anywhere);
                        }
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    MapCustomer);
                // Logs page size against the total count, e.g. "customers=50/320".
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: customers={result.Items.Count}/{result.TotalCount}");
                // Reads run at ReadUncommitted; any exception is logged and answered with a null
                // payload.
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Customer_Api>>(null);
            });
        }

        public Stream CreateCustomer(Customer_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateCustomer);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Customer_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "You do not have permission to create customers." });
            }
            // Checked after auth and permission, so an unauthorised caller never gets the
            // validation message.
            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "Request is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // Scalar fields are copied straight from the request; nothing here checks the name
                // or numbers.
                var ent = new Customers
                {
                    name = request.customer_name,
                    nr = request.customer_nr,
                    nip = request.customer_nip,
                    descr = request.customer_descr,
                    vipcard = request.customer_vipcard,
                    creditmax = request.customer_creditmax,
                    creditmax_daily = request.customer_creditmax_daily,
                    isactive = request.customer_is_active,
                };
                // Runs before Save so the address collection and the address pointer are already
                // set on the entity when it is saved.
                ApplyCustomerAddresses(dbScope, ent, request.customer_addresses);
                var rrSave = ent.Save(dbScope);
                if (DbRRHelper.IsNotOk(rrSave))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: create customer FAILED ({DbRRHelper.GetResult(rrSave)}): {DbRRHelper.GetMessage(rrSave)}");
                    // The storage layer's message is passed to the client when there is one,
                    // otherwise a fixed text.
                    return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrSave) ?? "Create failed." });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created customer {ent.GetId()} by user {CurrentUser?.UserId}");
                // The created customer is returned through MapCustomer, carrying the id assigned
                // on save.
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { Item = MapCustomer(ent) });
            }, typeof(ApiPosServer), false, isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "Create failed." });
            });
        }

        public Stream UpdateCustomer(Customer_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateCustomer);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Customer_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "You do not have permission to edit customers." });
            }
            // An empty guid is rejected here because an update must name an existing customer.
            if (request == null || request.customer_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "A valid customer id is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // Load with addresses so the reconciliation can diff against the
                // existing set.
                var ent = BaseEntity<Customers>.Get(dbScope, request.customer_id, "addresses");
                if (ent == null)
                {
                    // A missing customer is reported as an error, unlike DeleteCustomer which
                    // answers an empty result.
                    return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "Customer not found." });
                }

                ((RawBaseEntity)(object)ent).name = request.customer_name;
                ent.nr = request.customer_nr;
                ent.nip = request.customer_nip;
                ent.descr = request.customer_descr;
                ent.vipcard = request.customer_vipcard;
                ent.creditmax = request.customer_creditmax;
                ent.creditmax_daily = request.customer_creditmax_daily;
                ent.isactive = request.customer_is_active;
                // A null customer_addresses keeps the stored addresses; an empty list removes them
                // all.
                ApplyCustomerAddresses(dbScope, ent, request.customer_addresses);

                // Update is used instead of Save because the entity was loaded in this scope.
                var rrSave = ent.Update(dbScope);
                if (DbRRHelper.IsNotOk(rrSave))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: update customer {ent.GetId()} FAILED ({DbRRHelper.GetResult(rrSave)}): {DbRRHelper.GetMessage(rrSave)}");
                    return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrSave) ?? "Update failed." });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated customer {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { Item = MapCustomer(ent) });
            }, typeof(ApiPosServer), false, isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "Update failed." });
            });
        }

        public Stream DeleteCustomer(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteCustomer);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Customer_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "You do not have permission to delete customers." });
            }
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "A valid customer id is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // Addresses are not fetched here, since nothing in this path reads them.
                var ent = BaseEntity<Customers>.Get(dbScope, request.Id);
                if (ent == null)
                {
                    // A customer that does not exist answers with an empty, non-error result, the
                    // same shape as a successful delete.
                    return WriteJsonResponse<EntityResult_Api<Customer_Api>>(new EntityResult_Api<Customer_Api>());
                }

                var rrDelete = ent.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rrDelete))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: delete customer {ent.GetId()} FAILED ({DbRRHelper.GetResult(rrDelete)}): {DbRRHelper.GetMessage(rrDelete)}");
                    return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrDelete) ?? "Delete failed." });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted customer {ent.GetId()} by user {CurrentUser?.UserId}");
                // Success carries no Item, only the absence of IsError.
                return WriteJsonResponse(new EntityResult_Api<Customer_Api>());
            }, typeof(ApiPosServer), false, isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "Delete failed." });
            });
        }

        public Stream GetCustomer(EntityByIdRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetCustomer);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Customer_Api>>(null);
            }

            if (!RequirePiiReadLevel())
            {
                return WriteJsonResponse<EntityResult_Api<Customer_Api>>(null);
            }

            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "A valid customer id is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // eager-fetch the addresses collection
                var ent = BaseEntity<Customers>.Get(dbScope, request.Id, "addresses");
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<Customer_Api> { IsError = true, Message = "Customer not found." });
                }

                // The null-conditional guards the log line when the collection is null, logging 0.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: customer {ent.GetId()} addresses={ent.addresses?.Count ?? 0}");
                // MapCustomerFull is used here so the single-customer answer carries the sorted
                // address list.
                return WriteJsonResponse(new EntityResult_Api<Customer_Api> { Item = MapCustomerFull(ent) });
            }, typeof(ApiPosServer), false, isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<Customer_Api>>(null);
            });
        }

    }
}
