/*
 * Writes login text from the server as a Login status line.
 */
namespace Thunder.Irc.Parser.Default {
  using Meebey.SmartIrc4net;
  internal class MessageParserLogin : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Login; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      // A null or empty message writes nothing, so no blank status lines appear.
      if (string.IsNullOrEmpty(args.MessageData.Message)) { return; }
      Manager.WriteStatus(args.MessageData.Message, ReceiveType.Login);
    }
  }
}
