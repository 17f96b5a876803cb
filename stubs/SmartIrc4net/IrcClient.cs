// Stand-in for SmartIrc4net (Meebey.SmartIrc4net), which no registry here serves: a small IRC client
// that really talks IRC over TCP, with only the members Thunder IRC calls.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace Meebey.SmartIrc4net
{
    public class IrcClient
    {
        private readonly object sync = new object();
        private readonly List<string> joinedChannels = new List<string>();
        private readonly Queue<string> pending = new Queue<string>();
        private readonly List<byte> received = new List<byte>();
        private readonly byte[] chunk = new byte[4096];
        private Socket socket;
        private bool loggedIn;

        public event EventHandler OnConnecting;
        public event EventHandler OnConnected;
        public event EventHandler OnDisconnecting;
        public event EventHandler OnDisconnected;
        public event EventHandler<IrcEventArgs> OnRawMessage;
        public event EventHandler<NickChangeEventArgs> OnNickChange;

        public string Address { get; private set; }
        public int Port { get; private set; }
        public string Nickname { get; private set; }
        public string Realname { get; private set; }
        public string CtcpVersion { get; set; }
        public bool IsConnected { get; private set; }

        /// <summary>A copy, so callers may part or close channels while looping over it.</summary>
        public string[] JoinedChannels
        {
            get
            {
                lock (sync)
                {
                    return joinedChannels.ToArray();
                }
            }
        }

        /// <summary>
        /// Nothing here checks for an open connection, while SmartIrc4net's Connect throws
        /// AlreadyConnectedException when already connected.
        /// </summary>
        public void Connect(string address, int port)
        {
            Address = address;
            Port = port;
            Raise(OnConnecting);
            try
            {
                var tcp = new TcpClient();
                tcp.Connect(address, port);
                socket = tcp.Client;
            }
            catch (SocketException ex)
            {
                throw new CouldNotConnectException("Could not connect to " + address + ":" + port + ": " + ex.Message, ex);
            }
            lock (sync)
            {
                received.Clear();
                joinedChannels.Clear();
                loggedIn = false;
                IsConnected = true;
            }
            Raise(OnConnected);
        }

        /// <summary>Sends NICK and USER, then the lines written before the connection was up.</summary>
        public void Login(string[] nicks, string realname)
        {
            // Only the first nick is used; SmartIrc4net's automatic nick handling would try the
            // next nick in the list when the server reports one in use.
            Nickname = nicks[0];
            Realname = realname;
            lock (sync)
            {
                Send("NICK " + Nickname);
                Send("USER " + Nickname + " 0 * :" + realname);
                while (pending.Count > 0)
                {
                    Send(pending.Dequeue());
                }
                loggedIn = true;
            }
        }

        /// <summary>Handles one line; without blocking it returns at once when no whole line has arrived.</summary>
        public void ListenOnce(bool blocking)
        {
            string line;
            while ((line = TakeLine()) == null)
            {
                var current = socket;
                if (!IsConnected || current == null) return;
                int count;
                try
                {
                    if (!blocking && current.Available == 0 && !current.Poll(0, SelectMode.SelectRead)) return;
                    count = current.Receive(chunk);
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    count = 0;
                }
                if (count == 0)
                {
                    Close();
                    return;
                }
                for (var i = 0; i < count; i++) received.Add(chunk[i]);
            }
            if (line.Length == 0) return;

            var data = IrcMessageData.Parse(this, line);
            var words = data.RawMessageArray;
            if (words[0] == "PING")
            {
                WriteLine("PONG :" + data.Message);
            }
            else if (IsMe(data.Nick))
            {
                lock (sync)
                {
                    if (data.Type == ReceiveType.Join && !joinedChannels.Contains(data.Channel)) joinedChannels.Add(data.Channel);
                    if (data.Type == ReceiveType.Part) joinedChannels.Remove(data.Channel);
                }
                if (words.Length > 1 && words[1] == "NICK")
                {
                    Nickname = data.Message;
                    var handler = OnNickChange;
                    if (handler != null) handler(this, new NickChangeEventArgs(Nickname));
                }
            }
            var raw = OnRawMessage;
            if (raw != null) raw(this, new IrcEventArgs(data));
        }

        /// <summary>Lines written before the connection is up and logged in wait for Login.</summary>
        public void WriteLine(string line)
        {
            lock (sync)
            {
                if (loggedIn && IsConnected) Send(line);
                else pending.Enqueue(line);
            }
        }

        public void RfcJoin(string channel)
        {
            WriteLine("JOIN " + channel);
        }

        public void RfcPart(string channel)
        {
            WriteLine("PART " + channel);
        }

        public void RfcQuit()
        {
            WriteLine("QUIT");
        }

        /// <summary>
        /// The send type is ignored and every message goes out as PRIVMSG, while SmartIrc4net sends
        /// a NOTICE or a CTCP for its other send types.
        /// </summary>
        public void SendMessage(SendType type, string destination, string message)
        {
            WriteLine("PRIVMSG " + destination + " :" + message);
        }

        /// <summary>Answers the sender of a message with a NOTICE.</summary>
        public void SendReply(IrcMessageData data, string message)
        {
            WriteLine("NOTICE " + data.Nick + " :" + message);
        }

        public bool IsMe(string nickname)
        {
            return string.Equals(nickname, Nickname, StringComparison.OrdinalIgnoreCase);
        }

        public void Disconnect()
        {
            // Disconnecting while not connected does nothing here, while SmartIrc4net throws
            // NotConnectedException.
            if (!IsConnected) return;
            Raise(OnDisconnecting);
            Close();
        }

        private void Send(string line)
        {
            try
            {
                socket.Send(Encoding.UTF8.GetBytes(line + "\r\n"));
            }
            catch (SocketException)
            {
                Close();
            }
        }

        private string TakeLine()
        {
            var end = received.IndexOf((byte)'\n');
            if (end < 0) return null;
            var line = Encoding.UTF8.GetString(received.GetRange(0, end).ToArray()).TrimEnd('\r');
            received.RemoveRange(0, end + 1);
            return line;
        }

        /// <summary>Closes the socket; OnDisconnected is raised once, by whoever closed first.</summary>
        private void Close()
        {
            lock (sync)
            {
                if (!IsConnected) return;
                IsConnected = false;
                loggedIn = false;
                socket.Close();
            }
            Raise(OnDisconnected);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
