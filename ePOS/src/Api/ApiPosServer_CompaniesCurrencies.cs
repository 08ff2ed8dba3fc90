/*
 * Turns a stored company into the API shape sent to clients, copying its id, name, active flag,
 * description and both credit limits.
 */
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Channels;

using DataDb;
using DataDb.Api;
using ePOS;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.Api
{
	internal partial class ApiPosServer
	{
		#region Companies

		/// <summary>
		/// Static and without side effects; every field passes through unchanged, with no unit or
		/// null conversion.
		/// </summary>
		private static Company_Api MapCompany(Companies c)
		{
			return new Company_Api
			{
				company_id = c.GetId(),
				company_name = c.name,
				company_is_active = c.isactive,
				company_descr = c.descr,
				company_creditmax = c.creditmax,
				company_creditmax_daily = c.creditmax_daily
			};
		}
		#endregion
	}
}
