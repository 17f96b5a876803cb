/*
 * Writes an error reply in the same format as the Error parser, and also reports it under
 * ReceiveType.Error rather than ErrorMessage.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserErrorMessage : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.ErrorMessage; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) { Manager.WriteStatus(string.Format(CultureInfo.CurrentCulture, "<#{0}> - {1}", Localized.UserNameError, args.MessageData.Message), ReceiveType.Error); }
  }
}
