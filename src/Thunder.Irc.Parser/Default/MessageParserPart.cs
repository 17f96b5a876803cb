/*
 * Tracks parts: when the client leaves a channel itself, that channel is closed, and another
 * user's part removes them as a member.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserPart : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Part; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      if (Manager.IrcClient.IsMe(args.MessageData.Nick)) {
        Manager.CloseChannel(args.MessageData.Channel);
      } else {
        Manager.RemoveMember(args.MessageData.Channel, args.MessageData.Nick);
        // Unlike joins, no line is written for the client's own part, even when ShowJoinPart is
        // on.
        if (Manager.ShowJoinPart) { Manager.WriteText(args.MessageData.Channel, args.MessageData, string.Format(CultureInfo.CurrentCulture, Localized.ChannelPart, args.MessageData.Nick)); }
      }
    }
  }
}
