using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of one of the customer's active addresses (the order's current one in bold);
	/// ResultAddress is the one tapped, null when cancelled.
	/// </summary>
	internal class AddressesForm : ChoiceForm
	{
		public Addresses ResultAddress { get; private set; }

		public AddressesForm(Customers customer, Guid? currentAddressId)
			: base(customer?.name + ": Address", new Size(560, 560), new Size(520, 90), 11F)
		{
			// The customer's addresses may not be loaded with it, so they are read again.
			var addresses = customer == null ? null : (EntityHelper.IsInit(customer.addresses) ? customer : Customers.Get(null, customer.id, "addresses"))?.addresses;
			foreach (var address in EntityHelper.GetInitOrEmpty(addresses).Where(a => a.isactive))
				AddChoice(address.DeliveryAddressReceiptFormat, () => ResultAddress = address, address.id == currentAddressId);
		}
	}
}
