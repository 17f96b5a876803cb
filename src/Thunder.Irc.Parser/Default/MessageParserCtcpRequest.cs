/*
 * Answers CTCP requests. A VERSION request is logged as status and then answered with this
 * library's product name, the entry program's version and a platform string; any other request is
 * only logged as unknown.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using System.Reflection;
  using Meebey.SmartIrc4net;
  internal class MessageParserCtcpRequest : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.CtcpRequest; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      var request = args.MessageData.Message.Trim((char)1).ToLowerInvariant();
      switch (request) {
        case "version":
          Manager.WriteStatus(string.Format(CultureInfo.CurrentCulture, Localized.CtcpReceived, "Version"), ReceiveType.CtcpRequest);
          Manager.IrcClient.CtcpVersion = string.Format(CultureInfo.InvariantCulture, "{0} {1} for {2}", Assembly.GetExecutingAssembly().AssemblyProduct(), Assembly.GetEntryAssembly().GetName().Version, NonLocalized.Windows);
          Manager.IrcClient.SendReply(args.MessageData, string.Format(CultureInfo.InvariantCulture, "{0}VERSION {1}:{2}:{3}{0}", (char)1, Assembly.GetExecutingAssembly().AssemblyProduct(), Assembly.GetEntryAssembly().GetName().Version, NonLocalized.Windows));
          break;
        default:
          Manager.WriteStatus(string.Format(CultureInfo.CurrentCulture, Localized.CtcpUnknown, args.MessageData.Message), ReceiveType.CtcpRequest);
          break;
      }
    }
  }
}
