/*
 * Holds the "Simple" property-grid category name used by Category attributes.
 */
namespace GUIs.Raw
{
    public class GuiConsts
    {
        public const string Simple = nameof(Simple);

    }
}
