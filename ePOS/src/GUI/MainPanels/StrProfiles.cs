namespace ePOS.GUI.MainPanels
{
	/// <summary>
	/// Names of the permission settings (secpro_*) that the till's functions check by constant.
	/// </summary>
	internal static class StrProfiles
	{
		public const string secpro_override_credit_limit = "secpro_override_credit_limit";
		public const string secpro_servicecharge_override = "secpro_servicecharge_override";
		public const string secpro_set_stockqty = "secpro_set_stockqty";
		public const string secpro_surcharge = "secpro_surcharge";
	}
}
