/*
 * Stores a link between a price level and a display group, with an active flag, in the
 * pricelvl2displaygroups table. The static constructor copies the table name, class name and
 * entity type into the generic base's static slots. Before serialization, OnSerializing clears any
 * reference that EntityHelper.IsInit reports as not initialized. Json.NET's ShouldSerialize naming
 * convention uses the same checks to leave those references out of the output.
 */
using System.Linq.Expressions;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using StandardDataDb.Entities;
using System.Runtime.Serialization;
using StandardPure;
using System.IO.Compression;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using NHibernate.Impl;
using NHibernate.Util;
using Newtonsoft.Json.Serialization;
using StandardUtilities;
using Microsoft.Data.SqlClient;
using NHibernate.Engine;
using StandardDataDb;
using StandardPure;
using StandardUtilities;
using System.Diagnostics.Contracts;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Collections.Concurrent;
using StringHelper = StandardPure.StrHelper;

namespace StandardDataDb.Entities {
	public class  PriceLevel2DisplayGroups : BaseEntity<PriceLevel2DisplayGroups> {
		
		
		public static string TableName = "pricelvl2displaygroups";
		
		public static string[] VidTableNames = { TableName };
		
		public static string ClassName = "PriceLevel2DisplayGroups";
		
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.PriceLevel2DisplayGroups;
		
		public PriceLevel2DisplayGroups() {
		}
		
		/// <summary>
		/// Only the table name, entity, class name and entity type are copied here; no DataSync
		/// value is assigned.
		/// </summary>
		static PriceLevel2DisplayGroups() {
			BaseEntity<PriceLevel2DisplayGroups>.Ent = new PriceLevel2DisplayGroups();
			BaseEntity<PriceLevel2DisplayGroups>.TableName = TableName;
			BaseEntity<PriceLevel2DisplayGroups>.VidTableNames = VidTableNames;
			BaseEntity<PriceLevel2DisplayGroups>.ClassName = ClassName;
			BaseEntity<PriceLevel2DisplayGroups>.EntityType = EntityType;
		}
// Class Variables Section
	public virtual bool isactive	     		{set;get;}
// Class Variables Section Ended
		
		
		public virtual PriceLevels pricelvl
		{
			set;
			get;
		}

		public virtual DisplayGroups displaygroup
		{
			set;
			get;
		}

		/// <summary>
		/// Json.NET calls a method named ShouldSerialize plus the property name to decide whether
		/// to write pricelvl.
		/// </summary>
		public virtual bool ShouldSerializepricelvl() {
			return EntityHelper.IsInit(pricelvl);
		}

		public virtual bool ShouldSerializedisplaygroup() {
			return EntityHelper.IsInit(displaygroup);
		}
		
		/// <summary>
		/// The references are cleared before base.OnSerializing runs, so the base sees the pruned
		/// state.
		/// </summary>
		public override void OnSerializing() {
			if (!ShouldSerializepricelvl()) {
				pricelvl = null;
			}
			if (!ShouldSerializedisplaygroup()) {
				displaygroup = null;
			}
			base.OnSerializing();
		}
		
		public new class Properties {
			public const string id = nameof(id);
			public const string isactive = nameof(isactive);
			public const string pricelvlid = nameof(pricelvlid);
			public const string periodid = nameof(periodid);
			public const string pricelvl = nameof(pricelvl);
			public const string displaygroup = nameof(displaygroup);
		}
		
		
	}
	
}
