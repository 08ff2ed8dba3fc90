/*
 * Serves the waiter POS endpoints for users: update, read, create and delete users, a JSON entity
 * import, and a mapper from a customer entity to its API shape. Every endpoint follows the same
 * order. It authenticates the caller with CheckUser and logs the outcome, checks the caller's
 * access level, and validates the request. Only then does it open a database scope. The user
 * endpoints run their work inside RunBodyTransaction with a body lambda and an exception lambda,
 * and both lambdas return the serialized JSON stream. The import runs under its own try/catch
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.Api
{
    // Waiter API: Users, Customers
    internal partial class ApiPosServer
    {
        // ---------- Users ------------------------------------------------

        public global::System.IO.Stream UpdateUser(JalsaLix.ApiContracts.User_Api request)
        {
            // The caller is authenticated against the POS group and this endpoint. The result is
            // logged as "In:" before it is tested, so rejected calls are logged too.
            global::StandardUtilities.RR rrApiAuth = CheckUser( System.ServiceModel.OperationContext.Current, global::StandardUtilities.ApiGroups.POS, global::StandardUtilities.ApiEndpoints.UpdateUser );
            OnApiLog( "In: " + global::StandardUtilities.RRHelper.GetText( rrApiAuth ), false );
            // An authentication failure writes a response with a null payload, so the client gets
            // no IsError flag or message. The later checks return a filled error object instead.
            if (global::StandardUtilities.RRHelper.IsNotOk( rrApiAuth ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>
                    ( null  );

            // The write level is tested only after authentication has passed, so an
            // unauthenticated caller never sees this permission message.
            if (!RequireWriteLevel( ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( 
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                    { 
                        IsError = true, 
                        Message = "You do not have permission to edit users."
                });

            // Guid.Empty counts as a missing id. This rejects the request before any database
            // scope is opened.
            if (request == null || request.user_id == global::System.Guid.Empty)
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                    {
                        IsError = true, 
                        Message = "A valid user id is required."
                    });

            // The first lambda is the transaction body and its return value becomes the response.
            // The last lambda builds the response when the body throws. No isolation level is
            // passed here, while GetUser passes ReadUncommitted.
            return new DbScope( null, false ).RunBodyTransaction<global::System.IO.Stream>(
                (dbScope) =>
                {
                    // A null result means no user row has this id, and the request stops with
                    // "User not found."
                    Users user = BaseEntity<Users>.Get( dbScope, request.user_id );
                    if (user == null )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                            {
                                IsError = true, 
                                Message = "User not found."
                            });

                    // The PIN check gets this user's own id. CreateUser passes Guid.Empty at the
                    // same point because a new user has no id yet.
                    if (!ValidateNewPinUnique( dbScope, request.user_new_pin, EntityHelper.GetId( user ), out var pinMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                            {
                                IsError = true, 
                                Message = pinMessage
                            } );

                    // The whole request goes to the profile resolver. The single profile it
                    // returns is later written to both the in and the out profile fields.
                    if (!ResolveSecProfile( dbScope, request, out var secProfile, out var profileMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                            {
                                IsError = true, Message = profileMessage
                            } );

                    // A false return aborts with the resolver's message. A true return may still
                    // leave userJobs null, and the code further down reads null as "keep the
                    // current jobs".
                    if (!ResolveUserJobs( dbScope, request.user_job_ids, out var userJobs, out var jobsMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                            {
                                IsError = true, 
                                Message = jobsMessage
                            } );

                    // The desk lookup has no failure path. A null result leaves the user's current
                    // desks as they are.
                    IList<global::StandardDataDb.Entities.Desks> desks = ResolveUserDesks( dbScope, request.user_desk_ids );

                    // The plain fields are copied only after every lookup has succeeded. A failed
                    // PIN, profile or job check therefore returns before the loaded entity is
                    // changed.
                    user.name = request.user_name;
                    user.reportname = request.user_report_name;
                    user.nr = request.user_nr;
                    user.isactive = request.user_is_active;
                    user.displayweight = request.user_display_weight;
                    user.secprofile_in = secProfile;
                    user.secprofile_out = secProfile;
                    user.isallowalltabs = request.user_access_any_tab;
                    user.isallowalldesks = request.user_access_any_table;
                    user.isalldesks = request.user_all_tables;
                    user.comm_rate = request.user_comm_rate;
                    user.comm_prio = request.user_comm_prio;
                    // Secrets are applied after the plain fields. If this fails, the method
                    // returns before Update, so no write is issued from here even though the
                    // in-memory entity already holds the new values.
                    if (!ApplyUserEditableSecrets( dbScope, user, request, out var secretsMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                            {
                                IsError = true, 
                                Message = secretsMessage
                            } );

                    // A non-null list replaces the whole set rather than merging into it. For
                    // example, current jobs {A,B} and resolved jobs {B,C} leave {B,C}, and a
                    // resolved empty list clears every job.
                    if (userJobs != null)
                    {
                        user.userjobs.Clear( );
                        user.userjobs.UnionWith( userJobs );
                    }

                    // Desks follow the same replace-all rule as jobs, with null meaning that the
                    // current set is kept.
                    if (desks != null)
                    {
                        user.desks.Clear( );
                        user.desks.UnionWith( desks );
                    }

                    // Update reports its outcome as a DbRR rather than throwing. A failure logs
                    // the result code and message and returns that message, falling back to
                    // "Update failed." when it is null.
                    DbRR updateResult = user.Update( dbScope );
                    if (updateResult.IsNotOk() )
                    {
                        OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: update user {EntityHelper.GetId( user )} FAILED ({updateResult.GetResult()}): {updateResult.GetMessage()}" , false );
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(new  global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>()
                        {
                            IsError = true, Message = updateResult.GetMessage() ?? "Update failed."
                        });
                    }

                    // The success log names the acting user. CurrentUser may be null, in which
                    // case the id prints as empty.
                    OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: updated user {EntityHelper.GetId( user )} by user {CurrentUser?.UserId}", false );
                    // The mapping happens after Update succeeds, so the client sees the values as
                    // they were saved.
                    return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>>(
                        new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>()
                        {
                            Item = MapUser( user ) });
                },
                typeof( ApiPosServer ), false, null,
                ( ex ) =>
                {
                    // The full exception goes only to the log. The client gets the generic "Update
                    // failed." text.
                    OnApiLogEx( $"In: {RRHelper.GetText( rrApiAuth )}: {ex}", typeof( ApiPosServer ) );
                    return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>>(
                        new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>()
                        {
                            IsError = true, 
                            Message = "Update failed." });
                } );
        }

        /// <summary>
        /// Returns a single user with full detail, found by id. It needs PII read access rather
        /// than write access.
        /// </summary>
        public global::System.IO.Stream GetUser(global::JalsaLix.ApiContracts.EntityByIdRequest_Api request)
        {
            global::StandardUtilities.RR rrApiAuth = CheckUser( System.ServiceModel.OperationContext.Current, global::StandardUtilities.ApiGroups.POS, global::StandardUtilities.ApiEndpoints.GetUser );
            OnApiLog( "In: " + global::StandardUtilities.RRHelper.GetText( rrApiAuth ), false );
            if (global::StandardUtilities.RRHelper.IsNotOk( rrApiAuth ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( null  );
            // Lacking PII read access gives a null payload, not the error-and-message object that
            // the write endpoints return.
            if (!RequirePiiReadLevel( ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( null );
            if (request == null || request.Id == global::System.Guid.Empty)
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( ) {  IsError = true, Message = "A valid user id is required."  });

            // ReadUncommitted lets this read see rows that other transactions have changed but not
            // yet committed.
            return new DbScope( null, false ).RunBodyTransaction<global::System.IO.Stream>(
                dbScope =>
                {
                    global::StandardDataDb.Entities.Users user = global::StandardDataDb.Entities.BaseEntity<global::StandardDataDb.Entities.Users>.Get( dbScope, request.Id );
                    if (user == null )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( ) { IsError = true, Message = "User not found." });
                    // The null-conditional counts log 0 when either collection is null, instead of
                    // throwing inside the body.
                    OnApiLog( $"Out: {(global::StandardUtilities.RRHelper.GetText( rrApiAuth ))}: user {(global::StandardDataDb.Entities.EntityHelper.GetId( user ))} jobs={user.userjobs?.Count ?? 0} desks={user.desks?.Count ?? 0}",
                        false );
                    // This uses MapUserFull, while Update and Create answer with MapUser.
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                        new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( ) { Item = MapUserFull( user )  });
                },
                typeof( ApiPosServer ), false, IsolationLevel.ReadUncommitted,
                e =>
                {
                    OnApiLogEx( $"In: {(global::StandardUtilities.RRHelper.GetText( rrApiAuth ))}: {e}", typeof( ApiPosServer ) );
                    // A failure while reading is returned as a null payload with no message,
                    // matching the authentication failure.
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( null );
                } );
        }

        // ---------- Create / Delete / Import z JSON ----------

        /// <summary>Tworzy nowego użytkownika WAITER POS.</summary>
        public global::System.IO.Stream CreateUser(global::JalsaLix.ApiContracts.User_Api request)
        {
            // The guard sequence matches UpdateUser, but no id is required because a new user has
            // none.
            global::StandardUtilities.RR rrApiAuth = CheckUser( System.ServiceModel.OperationContext.Current, global::StandardUtilities.ApiGroups.POS, global::StandardUtilities.ApiEndpoints.CreateUser );
            OnApiLog( "In: " + global::StandardUtilities.RRHelper.GetText( rrApiAuth ), false );
            if (global::StandardUtilities.RRHelper.IsNotOk( rrApiAuth ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( null  );
            if (!RequireWriteLevel( ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                        { IsError = true, Message = "You do not have permission to create users."  });
            if (request == null )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                        { IsError = true, Message = "Request is required." });

            return new DbScope( null, false ).RunBodyTransaction<global::System.IO.Stream>(
                dbScope =>
                {
                    // The profile is resolved before the PIN check here, which is the reverse of
                    // UpdateUser. Whichever check fails first decides the message the client sees.
                    if (!ResolveSecProfile( dbScope, request, out var secProfile, out var profileMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                                { IsError = true, Message = profileMessage } );
                    // Guid.Empty is passed as the user to exclude from the PIN check because the
                    // new user has no id yet.
                    if (!ValidateNewPinUnique( dbScope, request.user_new_pin, System.Guid.Empty, out var pinMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                                { IsError = true, Message = pinMessage  });
                    if (!ResolveUserJobs( dbScope, request.user_job_ids, out var userJobs, out var jobsMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                                { IsError = true, Message = jobsMessage  });
                    // As in Update, the desk lookup cannot fail, and null leaves the desk set as
                    // built.
                    var desks = ResolveUserDesks( dbScope, request.user_desk_ids );

                    // The entity is constructed only after every lookup has passed. Its field list
                    // mirrors the assignments in UpdateUser, so a new field must be added in both
                    // places.
                    Users user = new Users
                    {
                        name = request.user_name,
                        reportname = request.user_report_name,
                        nr = request.user_nr,
                        isactive = request.user_is_active,
                        displayweight = request.user_display_weight,
                        secprofile_in = secProfile,
                        secprofile_out = secProfile,
                        isallowalltabs = request.user_access_any_tab,
                        isallowalldesks = request.user_access_any_table,
                        isalldesks = request.user_all_tables,
                        comm_rate = request.user_comm_rate,
                        comm_prio = request.user_comm_prio
                    };
                    // The secrets are applied before Save, and a failure returns before anything
                    // is saved.
                    if (!ApplyUserEditableSecrets( dbScope, user, request, out var secretsMessage ) )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                                { IsError = true, Message = secretsMessage  });
                    // Jobs and desks use the same null-means-skip, otherwise clear-then-union rule
                    // as UpdateUser.
                    if (userJobs != null )
                        {  user.userjobs.Clear( );  user.userjobs.UnionWith( userJobs );  }
                    if (desks != null )
                        { user.desks.Clear( );  user.desks.UnionWith( desks ); }

                    // Save is used here for a new row, where UpdateUser calls Update on a loaded
                    // one. A failure returns the DbRR message or "Create failed."
                    DbRR result = user.Save( dbScope );
                    if (result.IsNotOk() )
                    {
                        OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: create user FAILED ({result.GetResult()}): {result.GetMessage()}" , false );
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(new  global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>()
                        {
                            IsError = true, Message = result.GetMessage() ?? "Create failed."
                        });
                    }

                    // The id is read after Save, so the log shows the id of the stored row.
                    OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: created user {EntityHelper.GetId( user )} by user {CurrentUser?.UserId}", false );
                    return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>>(
                        new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>()
                        {
                            Item = MapUser( user ) });
                },
                typeof( ApiPosServer ), false, null,
                ( ex ) =>
                {
                    OnApiLogEx( $"In: {RRHelper.GetText( rrApiAuth )}: {ex}", typeof( ApiPosServer ) );
                    return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>>(
                        new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.User_Api>()
                        {
                            IsError = true, Message = "Create failed."
                        });
                } );
        }

        /// <summary>Usuwa użytkownika WAITER POS po id.</summary>
        public global::System.IO.Stream DeleteUser(global::JalsaLix.ApiContracts.EntityDeleteRequest_Api request)
        {
            // Authentication, write access and a non-empty id are required before the delete
            // transaction opens.
            global::StandardUtilities.RR rrApiAuth = CheckUser( System.ServiceModel.OperationContext.Current, global::StandardUtilities.ApiGroups.POS, global::StandardUtilities.ApiEndpoints.DeleteUser );
            OnApiLog( "In: " + global::StandardUtilities.RRHelper.GetText( rrApiAuth ), false );
            if (global::StandardUtilities.RRHelper.IsNotOk( rrApiAuth ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( null  );
            if (!RequireWriteLevel( ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                        { IsError = true, Message = "You do not have permission to delete users."  });
            if (request == null || request.Id == global::System.Guid.Empty)
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( )
                        {  IsError = true, Message = "A valid user id is required."  });

            return new DbScope( null, false ).RunBodyTransaction<global::System.IO.Stream>(
                dbScope =>
                {
                    Users user = BaseEntity<Users>.Get( dbScope, request.Id );
                    // An unknown id returns an empty result with IsError unset. The client cannot
                    // tell this apart from a successful delete.
                    if (user == null )
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( 
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( ) );

                    // A failed delete is reported through DbRR. The log keeps the result code, and
                    // the client gets the message or "Delete failed."
                    DbRR result = user.Delete( dbScope );
                    if (result.IsNotOk() )
                    {
                        OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: delete user {EntityHelper.GetId( user )} FAILED ({result.GetResult()}): {result.GetMessage()}", false );
                        return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                            new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( ) { IsError = true, Message = result.GetMessage() ?? "Delete failed."  });
                    }

                    OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: deleted user {EntityHelper.GetId( user )} by user {CurrentUser?.UserId}", false );
                    // Success returns an empty result with no Item, the same shape as the
                    // not-found case above.
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>( 
                        new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>( ) );
                },
                typeof( ApiPosServer ), false, null,
                ex =>
                {
                    OnApiLogEx( $"In: {RRHelper.GetText( rrApiAuth )}: {ex}", typeof( ApiPosServer ) );
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>>(
                        new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.User_Api>() { IsError = true, Message = "Delete failed." });
                } );
        }

        /// <summary>
        /// Importuje encje z JSON-a. JSON może być gzip/base64.
        /// </summary>
        public global::System.IO.Stream ImportEntities(global::JalsaLix.ApiContracts.ImportEntitiesRequest_Api request)
        {
            // Imports entities of a named table from JSON. It needs support (debug read) access
            // rather than write access.
            global::StandardUtilities.RR rrApiAuth = CheckUser( System.ServiceModel.OperationContext.Current, global::StandardUtilities.ApiGroups.POS, global::StandardUtilities.ApiEndpoints.ImportEntities );
            OnApiLog( "In: " + global::StandardUtilities.RRHelper.GetText( rrApiAuth ), false );
            if (global::StandardUtilities.RRHelper.IsNotOk( rrApiAuth ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>( null  );
            // The access check uses RequireDebugReadLevel, not RequireWriteLevel as the user edits
            // do.
            if (!RequireDebugReadLevel( ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                        { IsError = true, Message = "Support access is required to import."  });
            if (request == null || string.IsNullOrWhiteSpace( request.table_name ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                        { IsError = true, Message = "An entity type is required."  });
            // The table name is checked against the known import types before the payload is
            // decoded.
            if (!global::JalsaLix.ApiContracts.ImportEntityTypes.IsKnown( request.table_name ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                        { IsError = true, Message = $"Unsupported entity type '{request.table_name}'."  });
            // Because of this whitespace check, the trimmed string below has at least one
            // character, so indexing it at 0 cannot go out of range.
            if (string.IsNullOrWhiteSpace( request.json ) )
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                        { IsError = true, Message = "No JSON to import."  });

            string json = request.json.Trim( );
            // A payload that does not start with '{' or '[' is taken to be gzip data in base64 and
            // is decompressed. Plain JSON passes through unchanged.
            if (json[ 0 ] != '{' && json[ 0 ] != '[' )
            {
                string decoded = CompressionHelper.TryDecompressStringGZipInBase64( json );
                // A null or blank result from decompression is reported as invalid input rather
                // than handed to the importer.
                if (string.IsNullOrWhiteSpace( decoded ) )
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                        new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                            { IsError = true, Message = "Invalid JSON (or unrecognised compressed format)."  });
                json = decoded.Trim( );
            }

            // The import does not use RunBodyTransaction. This try/catch is the only place its
            // exceptions are caught and turned into a response.
            try
            {
                // The sync record wraps the payload for the importer. It carries the Import root
                // type, CreateEntity, Pending status, the table name, an empty entity id and a
                // description naming the acting user, and the decoded JSON goes in through
                // EntityJSON.
                Syncs sync = new Syncs( Syncs.SyncRootType.Import, Syncs.SyncType.CreateEntity, Syncs.SyncStatus.Pending,
                    request.table_name, System.Guid.Empty, $"Waiter import ({request.table_name}) by user {CurrentUser?.UserId}" )
                    { EntityJSON = json };
                // A null result means the importer does not handle this table name, even though
                // IsKnown accepted it, so it gets the same message.
                DbRR importResult = Syncs.JsonToEntitiesByTableName( sync );
                if (importResult == null )
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                        new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                            { IsError = true, Message = $"Unsupported entity type '{request.table_name}'."  });

                // The per-entity outcomes are read from the result's tag. If the tag is not an
                // IList of DbRR, the cast gives null and the summary is built from an empty list.
                var subResults = DbRRHelper.GetTag( importResult ) as System.Collections.Generic.IList<DbRR>;
                var items = (subResults ?? new System.Collections.Generic.List<DbRR>( ))
                    .Select( re => new JalsaLix.ApiContracts.ImportEntityResult_Api
                    {
                        result = re.GetResult( ).ToString( ),
                        message = re.GetMessage( )
                    } ).ToList( );
                // Failures are the item count minus the successes. For example, 5 sub-results with
                // 3 OK give ok_count 3 and fail_count 2.
                int okCount = subResults != null ? subResults.Count( re => re.IsOk( ) ) : 0;
                var summary = new JalsaLix.ApiContracts.ImportSummary_Api
                {
                    ok_count = okCount,
                    fail_count = items.Count - okCount,
                    items = items
                };

                // The counts are logged before the overall result is checked, so a run with no
                // items still logs ok=0 fail=0.
                OnApiLog( $"Out: {RRHelper.GetText( rrApiAuth )}: import {request.table_name} ok={summary.ok_count} fail={summary.fail_count} by user {CurrentUser?.UserId}", false );
                // An overall failure is an error only when there are no per-entity results. With
                // results present, the summary is returned so the client can see which items
                // failed.
                if (!importResult.IsOk( ) && items.Count == 0 )
                    return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                        new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                            { IsError = true, Message = importResult.GetMessage() ?? "Import failed."  });

                return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.ImportSummary_Api>>(
                    new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.ImportSummary_Api>()
                    {
                        Item = summary
                    });
            }
            catch (System.Exception ex)
            {
                // Any exception from decoding the sync, importing or building the summary ends
                // here. Only the generic "Import failed." reaches the client.
                OnApiLogEx( $"In: {RRHelper.GetText( rrApiAuth )}: {ex}", typeof( ApiPosServer ) );
                return WriteJsonResponse<global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>>(
                    new global::JalsaLix.ApiContracts.EntityResult_Api<global::JalsaLix.ApiContracts.ImportSummary_Api>( )
                        { IsError = true, Message = "Import failed."  });
            }
        }

        /// <summary>
        /// Copies a customer entity field by field into its API shape. The balance comes from
        /// BalanceSumBrutto, and the created and modified timestamps are converted from UTC
        /// DateTime to Unix time.
        /// </summary>
        private static global::JalsaLix.ApiContracts.Customer_Api MapCustomer(global::StandardDataDb.Entities.Customers c)
        {
            return new global::JalsaLix.ApiContracts.Customer_Api
            {
                customer_id = global::StandardDataDb.Entities.EntityHelper.GetId( c ),
                customer_name = c.name,
                customer_nr = c.nr,
                customer_nip = c.nip,
                customer_descr = c.descr,
                customer_vipcard = c.vipcard,
                customer_creditmax = c.creditmax,
                customer_creditmax_daily = c.creditmax_daily,
                customer_is_active = c.isactive,
                customer_balance = c.BalanceSumBrutto,
                customer_created = global::StandardUtilities.DateHelper.UtcToUnixTime( c.created ),
                customer_modified = global::StandardUtilities.DateHelper.UtcToUnixTime( c.modified )
            };
        }
    }
}
