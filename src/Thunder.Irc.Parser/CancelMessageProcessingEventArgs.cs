/*
 * Wraps one message for the parser chain; setting the inherited Cancel stops the later custom
 * parsers and all default parsers.
 */
namespace Thunder.Irc.Parser {
  using System.ComponentModel;
  using Meebey.SmartIrc4net;
  public class CancelMessageProcessingEventArgs : CancelEventArgs {
    public IrcMessageData MessageData { get; private set; }
    public CancelMessageProcessingEventArgs(IrcMessageData data) { MessageData = data; }
  }
}
