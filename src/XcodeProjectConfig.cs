/// <summary>
/// An internal class with no state; its public constructor does nothing.
/// </summary>
internal class XcodeProjectConfig
{
  public XcodeProjectConfig()
  {
  }
}
