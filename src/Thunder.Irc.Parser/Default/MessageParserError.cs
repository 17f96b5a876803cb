/*
 * Writes a server error as a status line: "<#", the localized error name, "> - ", then the message
 * text.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserError : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Error; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) { Manager.WriteStatus(string.Format(CultureInfo.CurrentCulture, "<#{0}> - {1}", Localized.UserNameError, args.MessageData.Message), ReceiveType.Error); }
  }
}
