namespace Thunder.Irc.Parser {
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Localized {
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Localized() {
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Thunder.Irc.Parser.Localized", typeof(Localized).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    internal static string ChannelJoin {
      get {
        return ResourceManager.GetString("ChannelJoin", resourceCulture);
      }
    }
    internal static string ChannelPart {
      get {
        return ResourceManager.GetString("ChannelPart", resourceCulture);
      }
    }
    internal static string ChannelQuit {
      get {
        return ResourceManager.GetString("ChannelQuit", resourceCulture);
      }
    }
    internal static string CtcpReceived {
      get {
        return ResourceManager.GetString("CtcpReceived", resourceCulture);
      }
    }
    internal static string CtcpUnknown {
      get {
        return ResourceManager.GetString("CtcpUnknown", resourceCulture);
      }
    }
    internal static string DialogConnectionOpen {
      get {
        return ResourceManager.GetString("DialogConnectionOpen", resourceCulture);
      }
    }
    internal static string DialogCouldNotConnect {
      get {
        return ResourceManager.GetString("DialogCouldNotConnect", resourceCulture);
      }
    }
    internal static string DialogDisconnect {
      get {
        return ResourceManager.GetString("DialogDisconnect", resourceCulture);
      }
    }
    internal static string DialogExitProgram {
      get {
        return ResourceManager.GetString("DialogExitProgram", resourceCulture);
      }
    }
    internal static string ParserTypeNotFound {
      get {
        return ResourceManager.GetString("ParserTypeNotFound", resourceCulture);
      }
    }
    internal static string ServerDisconnected {
      get {
        return ResourceManager.GetString("ServerDisconnected", resourceCulture);
      }
    }
    internal static string UserNameDefault {
      get {
        return ResourceManager.GetString("UserNameDefault", resourceCulture);
      }
    }
    internal static string UserNameError {
      get {
        return ResourceManager.GetString("UserNameError", resourceCulture);
      }
    }
    internal static string UserNameMotd {
      get {
        return ResourceManager.GetString("UserNameMotd", resourceCulture);
      }
    }
  }
}
