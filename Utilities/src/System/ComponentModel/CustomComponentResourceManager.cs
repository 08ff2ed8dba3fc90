/*
 * A ComponentResourceManager that looks up resources under a caller-given base name rather than
 * the type's.
 */
namespace System.ComponentModel
{
  public class CustomComponentResourceManager : ComponentResourceManager
  {
    public CustomComponentResourceManager(Type type, string resourceName) : base(type)
    {
      BaseNameField = resourceName;
    }
  }
}
