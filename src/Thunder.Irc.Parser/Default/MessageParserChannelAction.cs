/*
 * Writes a channel action's text under its channel; formatting turns a null message into an empty
 * string rather than passing null on.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserChannelAction : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.ChannelAction; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      Manager.WriteText(args.MessageData.Channel, args.MessageData, string.Format(CultureInfo.InvariantCulture, "{0}", args.MessageData.Message));
    }
  }
}
