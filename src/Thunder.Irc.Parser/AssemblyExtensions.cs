/*
 * Reads an assembly's product name from its first AssemblyProduct attribute, or returns an empty
 * string when there is none.
 */
namespace Thunder.Irc.Parser {
  using System.Reflection;
  public static class AssemblyExtensions {
    public static string AssemblyProduct(this Assembly assembly) {
      var atts = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
      return atts.Length != 0 ? ((AssemblyProductAttribute)atts[0]).Product : string.Empty;
    }
  }
}
