/*
 * Converts a stored gratuity record into the API object sent to clients, following the same
 * pattern as the discount mapping but with fewer fields. It builds and returns a new object and
 * does no authorisation, logging or response writing itself.
 */
using Devices;
using Equin.ApplicationFramework;
using JalsaLix.ApiContracts;
using Krypton.Toolkit;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using static Krypton.Toolkit.KryptonForm;
using System.Drawing.Printing;
using System.Windows.Forms;
using static NHibernate.Criterion.MatchMode;
using System.Text.Json;
using DataDb.Api;
using ReportDb;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using DataDb;
using ePOS.Api;
using Newtonsoft.Json.Linq;
using Microsoft.ServiceBus;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        // ---------------------------------------------------------------------
        // Gratuity mapping
        // ---------------------------------------------------------------------

        static Gratuity_Api MapGratuity(Gratuities g)
        {
            // spName is not used; the profile name comes from SecProfileName.
            var spName = g.secprofile?.name;

            // gratuity_type_name casts the stored integer to Gratuities.GratuityType before
            // SpaceULcase, so a value with no enum member comes out as its number. The profile id
            // is null unless secprofile.IsInit() is true, while the profile name comes from
            // SecProfileName.
            return new Gratuity_Api
            {
                gratuity_id = g.GetId(),
                gratuity_name = g.name,
                gratuity_descr = g.descr,
                gratuity_type = g.type,
                gratuity_type_name = ((Gratuities.GratuityType)g.type).ToString().SpaceULcase(),
                gratuity_value = g.value,
                gratuity_is_active = g.isactive,
                gratuity_display_weight = g.displayweight,
                gratuity_secprofile_id = g.secprofile.IsInit() ? g.secprofile.GetId() : (Guid?)null,
                gratuity_secprofile_name = g.SecProfileName,

                gratuity_receiptname = g.receiptname,
                gratuity_minvalue = g.minvalue,
                gratuity_maxvalue = g.maxvalue,
                gratuity_is_print_suggested = g.isprintsuggested,
            };
        }

    }
}
