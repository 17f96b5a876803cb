/*
 * Adds each nickname in a names reply as a member of its channel; other reply codes go to
 * MessageParserDefault.
 */
namespace Thunder.Irc.Parser.Default {
  using Meebey.SmartIrc4net;
  internal class MessageParserName : MessageParser {
    public override ReceiveType MessageType { get { return ReceiveType.Name; } }
    protected override void ParseCore(CancelMessageProcessingEventArgs args) {
      if (args.MessageData.ReplyCode == ReplyCode.NameReply) {
        // Doubled or trailing spaces yield no empty names.
        var users = args.MessageData.Message.Split(" ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var user in users) { Manager.AddMember(args.MessageData.Channel, user); }
        return;
      }
      // A new default parser bound to the same manager handles these codes, so an EndOfNames reply
      // arriving here is dropped without output.
      var parser = new MessageParserDefault();
      parser.Initialize(Manager);
      parser.Parse(args);
    }
  }
}
