namespace GUIs.Common.Transfer
{
    /// <summary>
    /// Captions of the transfer screens.
    /// </summary>
    public static class LabelsProvider
    {
        public static class GUIsTranslations
        {
            public const string TransferToUser = "Transfer to user:";
        }
    }
}
