namespace Thunder.Irc.Parser {
  using Meebey.SmartIrc4net;
  /// <summary>
  /// The base class for loaded parsers; Parse forwards to ParseCore, which does nothing unless
  /// overridden.
  /// </summary>
  public abstract class MessageParser : IMessageParser {
    public ParserManager Manager { get; private set; }
    public abstract ReceiveType MessageType { get; }
    /// <summary>
    /// The manager is stored before InitializeCore runs, so overrides can already use Manager
    /// there.
    /// </summary>
    public void Initialize(ParserManager manager) {
      Manager = manager;
      InitializeCore();
    }
    public void Parse(CancelMessageProcessingEventArgs args) { ParseCore(args); }
    protected virtual void InitializeCore() { }
    protected virtual void ParseCore(CancelMessageProcessingEventArgs args) { }
  }
}
