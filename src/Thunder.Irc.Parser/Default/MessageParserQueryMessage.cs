namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserQueryMessage : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.QueryMessage; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      // Private messages are shown under the sender's nickname as the channel key, so a reply goes back to them.
      Manager.WriteText(args.MessageData.Nick, args.MessageData, string.Format(CultureInfo.CurrentCulture, "{0}", args.MessageData.Message));
    }
  }
}
