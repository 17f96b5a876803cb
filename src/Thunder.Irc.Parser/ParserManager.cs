/*
 * Routes each IRC message given to ParseMessage to parser objects and relays what they report as
 * events. Initialize must run before ParseMessage. It loads parsers from the DLLs in a Parsers
 * folder under the current directory, then from this assembly. Each parser is bound to this
 * manager and filed under its MessageType. Parsers report back through WriteText, WriteStatus and
 * the channel and member methods, and each of these raises its event when something has
 * subscribed.
 */
namespace Thunder.Irc.Parser {
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Reflection;
  using Meebey.SmartIrc4net;
  public delegate void ChannelHandler(string channel);
  public delegate void MemberHandler(string channel, string name);
  public delegate void WriteTextHandler(string channel, IrcMessageData data, string message);
  public sealed class ParserManager {
    private ChannelHandler channelAdded, channelClosed, channelOpened;
    private MemberHandler memberAdded, memberRemoved;
    private WriteTextHandler textAdded;
    public event ChannelHandler ChannelAdded { add { channelAdded += value; } remove { channelAdded -= value; } }
    public event ChannelHandler ChannelClosed { add { channelClosed += value; } remove { channelClosed -= value; } }
    public event ChannelHandler ChannelOpened { add { channelOpened += value; } remove { channelOpened -= value; } }
    public event MemberHandler MemberAdded { add { memberAdded += value; } remove { memberAdded -= value; } }
    public event MemberHandler MemberRemoved { add { memberRemoved += value; } remove { memberRemoved -= value; } }
    public event WriteTextHandler TextAdded { add { textAdded += value; } remove { textAdded -= value; } }
    public IrcClient IrcClient { get; private set; }
    public bool ShowJoinPart { get; set; }
    /// <summary>
    /// Parsers from plug-in DLLs or from RegisterMessageParser, listed per message type in load or
    /// registration order; they run before the default ones.
    /// </summary>
    private readonly Dictionary<ReceiveType, List<IMessageParser>> customParsers = new Dictionary<ReceiveType, List<IMessageParser>>();
    private readonly Dictionary<ReceiveType, List<IMessageParser>> defaultParsers = new Dictionary<ReceiveType, List<IMessageParser>>();
    public ParserManager(IrcClient client) { IrcClient = client; }
    public void AddChannel(string channel) { OnChannelAdded(channel); }
    public void AddMember(string channel, string member) { OnMemberAdded(channel, member); }
    public void CloseChannel(string channel) { OnChannelClosed(channel); }
    public void Initialize() {
      LoadCustomParsers();
      LoadDefaultParsers();
    }
    public void OpenChannel(string channel) { OnChannelOpened(channel); }
    /// <summary>
    /// All parsers share one args object. Example: if the first of two custom ChannelMessage
    /// parsers sets Cancel, neither the second one nor the built-in ChannelMessage parser runs. The
    /// default parsers all run, because Cancel isn't checked between them.
    /// </summary>
    public void ParseMessage(IrcMessageData data) {
      var args = new CancelMessageProcessingEventArgs(data);
      if (customParsers.ContainsKey(data.Type)) {
        foreach (var parser in customParsers[data.Type]) {
          parser.Parse(args);
          if (args.Cancel) { break; }
        }
      }
      if (args.Cancel) { return; }
      if (defaultParsers.ContainsKey(data.Type)) {
        foreach (var parser in defaultParsers[data.Type]) {
          parser.Parse(args);
        }
      } else {
        // A type with no default parser becomes an error status built from the type and the
        // message text; before Initialize, every message that isn't cancelled ends up here.
        WriteStatus(string.Format(CultureInfo.CurrentCulture, Localized.ParserTypeNotFound, data.Type, data.Message), ReceiveType.Error);
      }
    }
    /// <summary>
    /// The type given here can differ from the parser's MessageType. Initialize isn't called, so
    /// the caller must bind the parser first. One parser may serve several types, but it can't be
    /// registered under one type twice.
    /// </summary>
    public void RegisterMessageParser(ReceiveType type, IMessageParser parser) {
      if (parser == null) { throw new ArgumentNullException("parser"); }
      if (!customParsers.ContainsKey(type)) { customParsers.Add(type, new List<IMessageParser>()); }
      if (customParsers[type].Contains(parser)) {
        throw new ArgumentOutOfRangeException("parser", string.Format(CultureInfo.InvariantCulture, "The parser is already registered for the '{0}' type", type));
      }
      customParsers[type].Add(parser);
    }
    public void RemoveMember(string channel, string member) { OnMemberRemoved(channel, member); }
    /// <summary>
    /// Wraps the text in an IrcMessageData that has no client, "#System" in its first two string
    /// fields and the given type, then writes it under the empty channel key.
    /// </summary>
    public void WriteStatus(string message, ReceiveType receiveType) {
      WriteText(string.Empty, new IrcMessageData(null, "#System", "#System", string.Empty, string.Empty, string.Empty, message, message, receiveType, ReplyCode.Null), message);
    }
    public void WriteText(string channel, IrcMessageData data, string message) { OnTextAdded(channel, data, message); }
    /// <summary>
    /// If there is no Parsers folder, no custom parsers load. Non-.NET files and assemblies whose
    /// types fail to load are skipped. Any other exception leaves Initialize before the default
    /// parsers load.
    /// </summary>
    private void LoadCustomParsers() {
      if (!Directory.Exists("Parsers")) { return; }
      var targetDir = Path.Combine(Environment.CurrentDirectory, "Parsers");
      var files = Directory.GetFiles(targetDir, "*.dll");
      foreach (var file in files) {
        try {
          LoadParsers(Assembly.LoadFile(file), customParsers);
        } catch (BadImageFormatException) {
          continue;
        } catch (ReflectionTypeLoadException) {
          // A plug-in whose dependencies cannot be loaded is skipped like any other bad file.
          continue;
        }
      }
    }
    private void LoadDefaultParsers() { LoadParsers(Assembly.GetAssembly(GetType()), defaultParsers); }
    /// <summary>
    /// Creates one instance of each type that derives from MessageParser, using its parameterless
    /// constructor. Each instance is initialized and appended under its MessageType, so several
    /// parsers can share a type.
    /// </summary>
    private void LoadParsers(Assembly assembly, IDictionary<ReceiveType, List<IMessageParser>> parsers) {
      var types = assembly.GetTypes();
      foreach (var type in types) {
        if (!type.IsSubclassOf(typeof(MessageParser))) { continue; }
        var parser = Activator.CreateInstance(type) as MessageParser;
        if (parser == null) { continue; }
        parser.Initialize(this);
        if (!parsers.ContainsKey(parser.MessageType)) { parsers.Add(parser.MessageType, new List<IMessageParser>()); }
        parsers[parser.MessageType].Add(parser);
      }
    }
    /// <summary>
    /// The local copy means a handler removed on another thread between the check and the call
    /// can't cause a null invocation; with no subscribers, nothing happens.
    /// </summary>
    private void OnChannelAdded(string channel) {
      var chAdded = channelAdded;
      if (chAdded != null) { chAdded(channel); }
    }
    private void OnChannelClosed(string channel) {
      var chClosed = channelClosed;
      if (chClosed != null) { chClosed(channel); }
    }
    private void OnChannelOpened(string channel) {
      var chOpened = channelOpened;
      if (chOpened != null) { chOpened(channel); }
    }
    private void OnMemberAdded(string channel, string member) {
      var memAdded = memberAdded;
      if (memAdded != null) { memAdded(channel, member); }
    }
    private void OnMemberRemoved(string channel, string member) {
      var memRemoved = memberRemoved;
      if (memRemoved != null) { memRemoved(channel, member); }
    }
    private void OnTextAdded(string channel, IrcMessageData data, string message) {
      var txtAdded = textAdded;
      if (txtAdded != null) { txtAdded(channel, data, message); }
    }
  }
}
