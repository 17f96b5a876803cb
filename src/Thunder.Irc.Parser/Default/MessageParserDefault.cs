/*
 * Handles messages of type Unknown, and reply codes handed on by the Name parser, by writing them
 * as status lines under their own type.
 */
namespace Thunder.Irc.Parser.Default {
  using System.Globalization;
  using Meebey.SmartIrc4net;
  internal class MessageParserDefault : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Unknown; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      // End-of-list replies such as EndOfNames or EndOfMotd produce no output; every other code,
      // ReplyCode.Null included, is written.
      switch (args.MessageData.ReplyCode) {
        case ReplyCode.EndOfStats:
        case ReplyCode.EndOfWho:
        case ReplyCode.EndOfWhoIs:
        case ReplyCode.EndOfInviteList:
        case ReplyCode.EndOfExceptionList:
        case ReplyCode.EndOfLinks:
        case ReplyCode.EndOfNames:
        case ReplyCode.EndOfBanList:
        case ReplyCode.EndOfWhoWas:
        case ReplyCode.EndOfInfo:
        case ReplyCode.EndOfMotd:
        case ReplyCode.EndOfUsers:
          break;
        default:
          Manager.WriteStatus(string.Format(CultureInfo.CurrentCulture, "{0}", args.MessageData.Message), args.MessageData.Type);
          break;
      }
    }
  }
}
