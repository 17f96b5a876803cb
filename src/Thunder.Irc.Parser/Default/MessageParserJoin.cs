/*
 * Tracks joins: the client's own join opens the channel, and anyone else's join adds that user as
 * a member.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserJoin : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Join; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      if (Manager.IrcClient.IsMe(args.MessageData.Nick)) {
        Manager.OpenChannel(args.MessageData.Channel);
      } else { Manager.AddMember(args.MessageData.Channel, args.MessageData.Nick); }
      // The join line is written for the client's own joins and for other users' joins alike, but
      // only when ShowJoinPart is on.
      if (Manager.ShowJoinPart) { Manager.WriteText(args.MessageData.Channel, args.MessageData, string.Format(CultureInfo.CurrentCulture, Localized.ChannelJoin, args.MessageData.Nick)); }
    }
  }
}
