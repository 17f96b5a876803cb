/*
 * Writes informational server text as an Info status line.
 */
namespace Thunder.Irc.Parser.Default {
  using Meebey.SmartIrc4net;
  internal class MessageParserInfo : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Info; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      // A null or empty message writes nothing, so blank status lines never appear.
      if (string.IsNullOrEmpty(args.MessageData.Message)) { return; }
      Manager.WriteStatus(args.MessageData.Message, ReceiveType.Info);
    }
  }
}
