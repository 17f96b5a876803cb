/*
 * The contract for parsers; ParserManager.ParseMessage calls Parse on them.
 */
namespace Thunder.Irc.Parser {
  using Meebey.SmartIrc4net;
  public interface IMessageParser {
    ReceiveType MessageType { get; }
    void Initialize(ParserManager manager);
    void Parse(CancelMessageProcessingEventArgs args);
  }
}
