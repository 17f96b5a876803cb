/*
 * Writes an ordinary channel message under the channel named in the message data, with its text
 * unchanged.
 */
namespace Thunder.Irc.Parser.Default {
  using Meebey.SmartIrc4net;
  internal class MessageParserChannelMessage : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.ChannelMessage; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) { Manager.WriteText(args.MessageData.Channel, args.MessageData, args.MessageData.Message); }
  }
}
