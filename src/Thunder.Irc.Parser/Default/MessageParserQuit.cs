/*
 * Tracks quits: the user is removed with an empty channel, because a quit names no channel.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserQuit : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Quit; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      Manager.RemoveMember(string.Empty, args.MessageData.Nick);
      // When the client itself quit, each joined channel is closed and no quit line is written.
      if (Manager.IrcClient.IsMe(args.MessageData.Nick)) {
        foreach (var channel in Manager.IrcClient.JoinedChannels) { Manager.CloseChannel(channel); }
      } else if (Manager.ShowJoinPart) { Manager.WriteText(args.MessageData.Channel, args.MessageData, string.Format(CultureInfo.CurrentCulture, Localized.ChannelQuit, args.MessageData.Nick)); }
    }
  }
}
