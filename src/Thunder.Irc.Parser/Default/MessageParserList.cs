/*
 * Accepts List messages without output, so they don't trigger the missing-parser error status.
 */
namespace Thunder.Irc.Parser.Default {
  using Meebey.SmartIrc4net;
  internal class MessageParserList : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.List; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
    }
  }
}
