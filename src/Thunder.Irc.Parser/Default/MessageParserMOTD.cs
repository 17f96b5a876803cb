/*
 * Writes each message-of-the-day line under the empty channel key, which WriteStatus also uses,
 * and keeps the original message data.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserMOTD : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Motd; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) { Manager.WriteText(string.Empty, args.MessageData, string.Format(CultureInfo.CurrentCulture, "{1}", Localized.UserNameMotd, args.MessageData.Message)); }
  }
}
