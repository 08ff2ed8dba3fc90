namespace GUIs.Raw.Loader
{
    /// <summary>
    /// Kind of document a designer host is loaded as.
    /// </summary>
    public enum LoaderType
    {
        UserControl
    }
}
