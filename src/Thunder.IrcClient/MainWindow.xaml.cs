using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using AvalonDock;
using Microsoft.Windows.Controls.Ribbon;
using Meebey.SmartIrc4net;
using Thunder.Irc.Formatter;
using Thunder.Irc.Parser;
using Rfc2812=Meebey.SmartIrc4net.Rfc2812;

namespace Thunder.IrcClient
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		#region Constants

		private const double AverageFontSize = 20.0;

		private static readonly string DockPanelLayoutFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Thunder Irc\DockPane.xml";

		private static readonly DependencyProperty ConnectionStateProperty = DependencyProperty.Register("ConnectionState", typeof (ConnectionState), typeof (MainWindow));
		private static readonly DependencyProperty IsDisconnectedProperty = DependencyProperty.Register("IsDisconnected", typeof (Boolean), typeof (MainWindow));

		#endregion

		#region Variables

		private readonly Dictionary<string, ChannelControl> channelMapping = new Dictionary<string, ChannelControl>();

		private readonly SortableObservableCollection<string> channels = new SortableObservableCollection<string>();
		private readonly Meebey.SmartIrc4net.IrcClient client = new Meebey.SmartIrc4net.IrcClient();
		private readonly BackgroundWorker clientWorker = new BackgroundWorker();
		private readonly FormatManager formatManager;
		private readonly ParserManager parserManager;
		private delegate void MethodInvoker();

		#endregion

		/// <summary>
		/// Append to log.
		/// </summary>
		/// <param name="log">Target log.</param>
		/// <param name="element">Element name.</param>
		/// <param name="value">Value.</param>
		private static void LogEntry(XmlWriter log, string element, object value)
		{
			log.WriteStartElement(element);
			log.WriteValue(value);
			log.WriteEndElement();
		}

		public ConnectionState ConnectionState
		{
			get { return (ConnectionState) GetValue(ConnectionStateProperty); }
			private set { SetValue(ConnectionStateProperty, value); }
		}

		private string currentChannel;

		public bool IsDisconnected
		{
			get { return (bool) GetValue(IsDisconnectedProperty); }
			private set { SetValue(IsDisconnectedProperty, value); }
		}

		public MainWindow()
		{
			this.parserManager = new ParserManager(this.client);
			this.formatManager = new FormatManager(this.client);
			Application.Current.DispatcherUnhandledException += this.Application_DispatcherUnhandledException;
			InitializeComponent();
		}

		/// <summary>
		/// Provide a hook for the closing event.
		/// </summary>
		/// <param name="e">The Event Arguments.</param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			if (e.Cancel || !this.client.IsConnected) return;

			if (MessageBox.Show(Localized.DialogExitProgram, Localized.DialogConnectionOpen, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
			{
				e.Cancel = true;
				return;
			}

			this.client.RfcQuit();
			this.clientWorker.CancelAsync();
			this.client.Disconnect();
		}

		/// <summary>
		/// Closes the form.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void Application_Close(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Handles the DispatcherUnhandledException event of the Application control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Threading.DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			// create a XmlTextWriter that will send its output to a file
			using (XmlTextWriter log = new XmlTextWriter("UnhandledException.log", Encoding.UTF8))
			{
				log.WriteStartElement("log");

				log.WriteStartElement("connection");

				if(this.client.IsConnected)
				{
					LogEntry(log, "IsConnected", this.client.IsConnected);

					this.clientWorker.CancelAsync();
					this.client.Disconnect();
				}

				log.WriteEndElement();	// connection

				log.WriteStartElement("channels");

				foreach (ChannelControl channel in this.channelMapping.Values)
				{
					log.WriteStartElement("channel");

					LogEntry(log, "name", channel.Title);

					TextRange content = new TextRange(channel.ChannelText.Document.ContentStart, channel.ChannelText.Document.ContentEnd);

					LogEntry(log, "messages", content.Text);

					log.WriteEndElement();	// channel
				}

				log.WriteEndElement();	// channels

				log.WriteEndElement();	// log
			}
		}

		/// <summary>
		/// Changes the theme to black.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ChangeThemeBlack_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			RemoveThemes();
			Resources.MergedDictionaries.Add(PopularApplicationSkins.Office2007Black);
		}

		/// <summary>
		///	Changes the theme to blue.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ChangeThemeBlue_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			RemoveThemes();
			Resources.MergedDictionaries.Add(PopularApplicationSkins.Office2007Blue);
		}

		/// <summary>
		///	Changes the theme to silver.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ChangeThemeSilver_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			RemoveThemes();
			Resources.MergedDictionaries.Add(PopularApplicationSkins.Office2007Silver);
		}

		/// <summary>
		/// Occurs when the client connects to a server.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void Client_Connected(object sender, EventArgs e)
		{
			// update connection info field
			Properties.Settings.Default.QuickPort = this.client.Port;
			Properties.Settings.Default.QuickServer = this.client.Address;
			Properties.Settings.Default.Save();

			Dispatcher.Invoke(new MethodInvoker(() => this.UpdateUIState(ConnectionState.Connected)));
		}

		/// <summary>
		/// Occurs when the client is connecting.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Client_Connecting(object sender, EventArgs e)
		{
			Dispatcher.Invoke(new MethodInvoker(() => this.UpdateUIState(ConnectionState.Connecting)));
		}

		/// <summary>
		/// Occurs when the client has disconnected for any reason.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Client_Disconnected(object sender, EventArgs e)
		{
			Dispatcher.Invoke(new MethodInvoker(() => this.UpdateUIState(ConnectionState.Disconnected)));
		}

		/// <summary>
		/// Occurs when the client is disconnecting.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Client_Disconnecting(object sender, EventArgs e)
		{
			Dispatcher.Invoke(new MethodInvoker(() => this.UpdateUIState(ConnectionState.Disconnecting)));
		}

		/// <summary>
		/// Handles the NickChange event of the client.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="NickChangeEventArgs"/> instance containing the event data.</param>
		private static void Client_NickChange(object sender, NickChangeEventArgs e)
		{
			Properties.Settings.Default.Nick = e.NewNickname;
		}

		/// <summary>
		/// Hands a received message on to the worker.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="IrcEventArgs"/> instance containing the event data.</param>
		private void Client_RawMessage(object sender, IrcEventArgs e)
		{
			// Add the recieved message to the worker
			this.clientWorker.ReportProgress(0, e.Data);
		}

		/// <summary>
		/// Connects to the server, logs in, joins the channel if one is given and listens until disconnected or cancelled.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
		private void ClientWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			ConnectionInfo info = e.Argument as ConnectionInfo;

			if (info == null)
				throw new ArgumentException("Worker arguments must be a ConnectionInfo");

			try
			{
				this.client.Connect(info.Address, info.Port);
			}
			catch (CouldNotConnectException ex)
			{
				Dispatcher.Invoke(new MethodInvoker(() =>
				{
					MessageBox.Show(this, ex.Message, Localized.DialogCouldNotConnect);
					this.UpdateUIState(ConnectionState.Disconnected);
				}));
				return;
			}

			this.client.Login(new[] { Properties.Settings.Default.Nick }, Properties.Settings.Default.RealName);

			if (!string.IsNullOrEmpty(info.Channel))
				this.client.RfcJoin(info.Channel);

			while (this.client.IsConnected && !this.clientWorker.CancellationPending)
			{
				Thread.Sleep(10);

				if (!this.client.IsConnected || this.clientWorker.CancellationPending) break;

				this.client.ListenOnce(false);
			}
		}

		/// <summary>
		/// Passes a received message on to the parser.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
		private void ClientWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			IrcMessageData data = e.UserState as IrcMessageData;

			if (data == null) return;

			if (data.Type == ReceiveType.List)
			{
				this.ParseList(data);
				return;
			}

			this.parserManager.ParseMessage(data);
		}

		/// <summary>
		/// Reports the disconnection in the status window.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
		private void ClientWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			IrcMessageData data = new IrcMessageData(null, "#System", "#System", string.Empty, string.Empty, string.Empty, Localized.ServerDisconnected, Localized.ServerDisconnected, ReceiveType.Unknown, ReplyCode.Null);

			this.ParserManager_TextAdded(string.Empty, data, Localized.ServerDisconnected);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to <c>true</c> internally.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MainWindow_Initialized(object sender, EventArgs e)
		{
			this.parserManager.Initialize();
			this.formatManager.Initialize();

			// Make sure we refresh the button states
			this.ConnectionState = ConnectionState.Disconnected;

			IsDisconnected = true;

			// Set default theme
			this.Resources.MergedDictionaries.Add(PopularApplicationSkins.Office2007Silver);

			// Setup irc stuff
			this.InitializeIrcClient();
			this.InitializeParserManager();

			// setup background worker
			this.InitializeBackgroundWorker();

			// Setup the ui.
			InitializeComponent();

			this.StatusText.Document = new FlowDocument { PagePadding = new Thickness(0), PageWidth = 0 };

			this.StatusText.MouseDoubleClick += RichTextBox_MouseDoubleClick;

			Title = Assembly.GetExecutingAssembly().AssemblyProduct();

			this.dockManager.PropertyChanged += this.DockingManager_PropertyChanged;

			this.ChannelList.ItemsSource = this.channels;

            this.InputText.Focus();
		}

		/// <summary>
		/// Handles the Loaded event of the MainWindow control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", MessageId = "Thunder.IrcClient.App")]
		private void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// Close the SplashScreen

			var app = Application.Current as App;

			if (app == null)
				throw new InvalidOperationException("Application must be of type App");

			app.CloseSplashScreen();
		}

		private void ParserManager_ChannelAdded(string channel)
		{
			this.channels.Add(channel);
		}

		/// <summary>
		/// Handles the ChannelClosed event of the ParserManager control.
		/// </summary>
		/// <param name="channel">The channel.</param>
		private void ParserManager_ChannelClosed(string channel)
		{
			if (this.channelMapping.ContainsKey(channel))
			{
				this.channelMapping[channel].Close();
				this.channelMapping.Remove(channel);
			}

			if (this.channels.Contains(channel))
			{
				this.channels.Remove(channel);
			}
		}

		/// <summary>
		/// Handles the ChannelOpened event of the ParserManager control.
		/// </summary>
		/// <param name="channel">The channel.</param>
		private void ParserManager_ChannelOpened(string channel)
		{
			if (this.channelMapping.ContainsKey(channel)) return;

			ChannelControl control = new ChannelControl(this.client, channel);

			control.GotFocus += this.RichTextBox_GotFocus;

			control.ChannelText.MouseDoubleClick += RichTextBox_MouseDoubleClick;

			this.channelMapping.Add(channel, control);

			int index = documentsHost.Items.Add(control);

			documentsHost.SelectedIndex = index;
		}

		/// <summary>
		/// Handles the MemberAdded event of the ParserManager control.
		/// </summary>
		/// <param name="channel">The channel.</param>
		/// <param name="name">The name.</param>
		private void ParserManager_MemberAdded(string channel, string name)
		{
			if (!this.channelMapping.ContainsKey(channel)) return;

			ChannelControl channelControl = this.channelMapping[channel];

			SortableObservableCollection<MemberInfo> members = channelControl.ChannelMembers;

			if (members.Contains((MemberInfo)name)) return;

			members.Add((MemberInfo)name);

			members.Sort();
		}

		/// <summary>
		/// Handles the MemberRemoved event of the ParserManager control.
		/// </summary>
		/// <param name="channel">The channel.</param>
		/// <param name="name">The name.</param>
		private void ParserManager_MemberRemoved(string channel, string name)
		{
			if (string.IsNullOrEmpty(channel))
			{
				foreach (ChannelControl control in this.channelMapping.Values)
				{
					if (control.ChannelMembers.Count == 0) continue;

					if (!control.ChannelMembers.Contains((MemberInfo)name)) continue;

					control.ChannelMembers.Remove((MemberInfo)name);
				}

				return;
			}

			if (!this.channelMapping.ContainsKey(channel))
			{
				this.ParserManager_ChannelOpened(channel);
			}

			ChannelControl channelControl = this.channelMapping[channel];

			SortableObservableCollection<MemberInfo> members = channelControl.ChannelMembers;

			members.Remove((MemberInfo)name);
		}

		/// <summary>
		/// Handles the TextAdded event of the ParserManager control.
		/// </summary>
		/// <param name="channel">The channel.</param>
		/// <param name="data">The <see cref="Meebey.SmartIrc4net.IrcMessageData"/> instance containing the data.</param>
		///  <param name="message">The message.</param>
		private void ParserManager_TextAdded(string channel, IrcMessageData data, string message)
		{
			RichTextBox richTextBox;

			if (string.IsNullOrEmpty(channel))
			{
				richTextBox = this.StatusText;
			}
			else
			{
				if (!this.channelMapping.ContainsKey(channel))
				{
					this.ParserManager_ChannelOpened(channel);
				}

				richTextBox = this.channelMapping[channel].ChannelText;
			}

			DocumentContent content = documentsHost.SelectedItem as DocumentContent;

			if (content == null) return;

			string nick = data.Nick;

			Regex regex = new Regex(string.Format(CultureInfo.InvariantCulture, @"(?i)[@+]?(\b{0}\b)", Regex.Escape(this.client.Nickname ?? string.Empty)));

			Match match = regex.Match(message);

			// clear out control codes
			message = message.Replace("\x01", "");
			message = message.Replace("\x02", "");
			message = message.Replace("\x03", "");

			MessageInfo messageInfo = this.FormatMessage(data, message);

			if (match.Success)
			{
				if (nick != null)
				{
					nick = nick.Replace("&", "&amp;");
					nick = nick.Replace("<", "&lt;");
					nick = nick.Replace(">", "&gt;");
				}

				// the escaped nick where the formatter put it, at the start of the text
				Regex sender = new Regex(@"^((?:<[^>]*>)*(?:&lt;)?)" + Regex.Escape(nick ?? string.Empty));

				nick = string.Format(CultureInfo.InvariantCulture, "<Span Foreground=\"#FF0000FF\"><Underline>{0}</Underline></Span>", nick);

				messageInfo.Message = sender.Replace(messageInfo.Message, "$1" + nick, 1);
			}

			const string MessageText = @"<Section xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" 
                                                    xml:space=""preserve"" 
                                                    FontFamily=""Lucida Console"" 
                                                    FontSize=""14"" 
                                                    Margin=""0,0,0,0""
	TextAlignment=""Left"" 
	LineHeight=""Auto"" 
	IsHyphenationEnabled=""False"" 
	xml:lang=""en-us"" 
	FlowDirection=""LeftToRight""                                                    ><Paragraph Margin=""0,0,0,0"">[{0}] <Image Stretch=""None"" Margin=""0,0,0,0"" Source=""{1}""></Image> {2}</Paragraph></Section>";

			string text = string.Format(CultureInfo.CurrentCulture, MessageText, DateTime.Now.ToLongTimeString(), messageInfo.ImagePath, messageInfo.Message);

			LoadMessage(text, richTextBox);

			ResetVerticalScroll(richTextBox, message);
		}

		/// <summary>
		/// Connects the server.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ConnectServer_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.ValidateButtonState(e.Command);
		}

		/// <summary>
		/// Connects the server.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ConnectServer_Executed(object sender, ExecutedRoutedEventArgs e)
		{
		}

		/// <summary>
		/// Disconnects from the current server.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
		private void Disconnect_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.ValidateButtonState(e.Command);
		}

		/// <summary>
		/// Disconnects from the current server.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void Disconnect_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (!this.client.IsConnected)
			{
				MessageBoxResult result = MessageBox.Show(this, Localized.DialogDisconnect, NonLocalized.DialogCaption, MessageBoxButton.YesNo);

				if (result == MessageBoxResult.No)
					return;
			}

			foreach (string key in this.client.JoinedChannels)
			{
				this.client.RfcPart(key);
			}

			this.clientWorker.CancelAsync();
			this.client.Disconnect();
		}

		/// <summary>
		/// Docking manager layout loaded.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void DockingManager_Loaded(object sender, RoutedEventArgs e)
		{
			if (File.Exists(DockPanelLayoutFile))
				this.dockManager.RestoreLayout(DockPanelLayoutFile);
		}

		/// <summary>
		/// Follows the active document: the current channel and its members.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void DockingManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "ActiveDocument":
					this.currentChannel = this.dockManager.ActiveDocument.Title;

					if (this.currentChannel != "Status")
					{
						Properties.Settings.Default.QuickChannel = this.currentChannel;
					}

					this.MemberList.ItemsSource = this.channelMapping.ContainsKey(currentChannel) ? this.channelMapping[currentChannel].ChannelMembers : null;

					break;
			}
		}

		/// <summary>
		/// Formats the specified data.
		/// </summary>
		/// <param name="data">The <see cref="Meebey.SmartIrc4net.IrcMessageData"/> instance containing the data.</param>
		/// <param name="message">The message.</param>
		/// <returns></returns>
		private MessageInfo FormatMessage(IrcMessageData data, string message)
		{
			return new MessageInfo(this.formatManager.FormatMessage(data, message), this.formatManager.GetImagePath(data));
		}

		/// <summary>
		/// Determines whether the channel list can be requested.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
		private void GetChannelList_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.client.IsConnected;
		}

		/// <summary>
		/// Requests the channel list from the server.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void GetChannelList_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			this.client.WriteLine(Rfc2812.List());
		}

		/// <summary>
		/// Initializes the background worker.
		/// </summary>
		private void InitializeBackgroundWorker()
		{
			this.clientWorker.WorkerReportsProgress = true;

			this.clientWorker.WorkerSupportsCancellation = true;

			this.clientWorker.RunWorkerCompleted += this.ClientWorker_RunWorkerCompleted;

			this.clientWorker.DoWork += this.ClientWorker_DoWork;

			this.clientWorker.ProgressChanged += this.ClientWorker_ProgressChanged;
		}

		/// <summary>
		/// Initializes the IRC client.
		/// Register event handlers.
		/// </summary>
		private void InitializeIrcClient()
		{
			this.client.OnConnecting += this.Client_Connecting;
			this.client.OnConnected += this.Client_Connected;
			this.client.OnDisconnecting += this.Client_Disconnecting;
			this.client.OnDisconnected += this.Client_Disconnected;
			this.client.OnRawMessage += this.Client_RawMessage;
			this.client.OnNickChange += Client_NickChange;
		}

		/// <summary>
		/// Initializes the parser manager.
		/// </summary>
		private void InitializeParserManager()
		{
			this.parserManager.ChannelAdded += this.ParserManager_ChannelAdded;
			this.parserManager.ChannelOpened += this.ParserManager_ChannelOpened;
			this.parserManager.ChannelClosed += this.ParserManager_ChannelClosed;
			this.parserManager.TextAdded += this.ParserManager_TextAdded;
			this.parserManager.MemberAdded += this.ParserManager_MemberAdded;
			this.parserManager.MemberRemoved += this.ParserManager_MemberRemoved;

			this.parserManager.ShowJoinPart = Properties.Settings.Default.ShowJoinPart;
		}

		/// <summary>
		/// Points to raise events when the user pressed a key in the text box.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="KeyEventArgs"><see/> instance containing the event data.</param>
		private void InputText_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Return:

					if (string.IsNullOrEmpty(this.InputText.Text.Trim())) return;

					if (!this.InputText.Text.StartsWith("/"))
					{
						// send text
						this.SendMessage(this.InputText.Text);

						break;
					}

					if (this.InputText.Text.StartsWith("/connect"))
					{
						string[] arguments = this.InputText.Text.Split(" ".ToCharArray());

						if (this.ConnectionState == ConnectionState.Connected || this.ConnectionState == ConnectionState.Disconnected)
						{
							if (MessageBox.Show(this, "Disconnect?", NonLocalized.DialogCaption, MessageBoxButton.YesNo) == MessageBoxResult.No) return;

							this.clientWorker.CancelAsync();

							this.client.Disconnect();
						}

						ConnectionInfo serverInfo = new ConnectionInfo
						                            	{
						                            		Address = arguments[1],
						                            		Port = int.Parse(arguments[2])
						                            	};

						if (this.clientWorker.IsBusy)
						{
							// the old connection's worker finishes after this handler returns; connect from its completion
							RunWorkerCompletedEventHandler reconnect = null;
							reconnect = (s, args) =>
							{
								this.clientWorker.RunWorkerCompleted -= reconnect;
								this.clientWorker.RunWorkerAsync(serverInfo);
							};
							this.clientWorker.RunWorkerCompleted += reconnect;
						}
						else
						{
							this.clientWorker.RunWorkerAsync(serverInfo);
						}

						break;
					}

					this.SendCommand(this.InputText.Text);

					break;

				default:
					return;
			}

			this.InputText.Clear();
		}

		/// <summary>
		/// Loads the message.
		/// </summary>
		/// <param name="formattedText">The formatted text.</param>
		/// <param name="richTextBox">The richtextbox to load to..</param>
		/// <exception cref="ArgumentNullException"><c>formattedText</c> is a null reference.</exception>
		private static void LoadMessage(string formattedText, RichTextBox richTextBox)
		{
			if (string.IsNullOrEmpty(formattedText))
				throw new ArgumentNullException();

			// Create a TextRange for convenient access
			TextRange range = new TextRange(richTextBox.Document.ContentEnd, richTextBox.Document.ContentEnd);

			richTextBox.BeginChange();

			using (MemoryStream stream = new MemoryStream())
			{
				using (StreamWriter writer = new StreamWriter(stream))
				{
					// Write the Xaml
					writer.Write(formattedText);
					writer.Flush();
					stream.Seek(0, SeekOrigin.Begin);

					range.Load(stream, DataFormats.Xaml);
				}
			}

			richTextBox.EndChange();

			// Scroll to end of inserted text
			richTextBox.ScrollToEnd();

			richTextBox.UpdateLayout();
		}

		/// <summary>
		/// Parses the list.
		/// </summary>
		/// <param name="data">The <see cref="Meebey.SmartIrc4net.IrcMessageData"/> instance containing the data.</param>
		private void ParseList(IrcMessageData data)
		{
			switch (data.ReplyCode)
			{
				case ReplyCode.ListStart:
					this.channels.Clear();
					break;
				case ReplyCode.List:
					this.ParserManager_ChannelAdded(data.RawMessageArray[3]);
					break;
				case ReplyCode.ListEnd:
					MessageBox.Show("Channels: " + this.ChannelList.Items.Count);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Backs up the layout.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void MainWindow_Closing(object sender, CancelEventArgs e)
		{
			this.dockManager.SaveLayout(DockPanelLayoutFile);
		}

		/// <summary>
		/// Enables Quick Connect while disconnected.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
		private void QuickConnect_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.ValidateButtonState(e.Command) && !this.client.IsConnected;
		}

		/// <summary>
		/// Connects to the saved server and joins #ThunderTest.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void QuickConnect_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ConnectionInfo info = new ConnectionInfo
			{
				Address = Properties.Settings.Default.QuickServer,
				Port = Properties.Settings.Default.QuickPort,
				Channel = "#ThunderTest"
			};

			this.clientWorker.RunWorkerAsync(info);

			this.currentChannel = info.Channel;
		}

		/// <summary>
		/// Removes the currently active themes.
		/// </summary>
		private void RemoveThemes()
		{
			Resources.MergedDictionaries.Remove(PopularApplicationSkins.Office2007Blue);
			Resources.MergedDictionaries.Remove(PopularApplicationSkins.Office2007Black);
			Resources.MergedDictionaries.Remove(PopularApplicationSkins.Office2007Silver);
		}

		/// <summary>
		/// Fixes a bug in the rich text.  This will auto adjust the PageWidth so that a horizontal scrollbar will appear if the message is bigger than the window allows.
		/// </summary>
		/// <param name="richTextBox">The richtextbox to update.</param>
		/// <param name="message">The message.</param>
		private static void ResetVerticalScroll(RichTextBox richTextBox, string message)
		{
			FormattedText formattedText = new FormattedText(message, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Lucida Console"), AverageFontSize, Brushes.Black);

			double length = formattedText.Width;

			if (richTextBox.Document.PageWidth < length)
				richTextBox.Document.PageWidth = length;
		}

		private void RichTextBox_GotFocus(object sender, RoutedEventArgs e)
		{
            InputText.Focus();
		}

		/// <summary>
		/// Saves the file.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private static void RichTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			RichTextBox richTextBox = sender as RichTextBox;

			if (richTextBox == null) return;

			TextRange range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);

			string format = DataFormats.Text;
			string fileExtension = Path.GetExtension("dump.xaml");

			if (string.Compare(fileExtension, ".xaml", true) == 0)
				format = DataFormats.Xaml;
			else if (string.Compare(fileExtension, ".rtf", true) == 0)
				format = DataFormats.Rtf;

			using (FileStream fileStream = File.Create("dump.xaml"))
			{
				range.Save(fileStream, format);
			}

			MessageBox.Show("Saved");
		}

		/// <summary>
		/// Sends the command.
		/// </summary>
		/// <param name="text">The text.</param>
		private void SendCommand(string text)
		{
			text = text.TrimStart("/".ToCharArray());

			this.client.WriteLine(text);
		}

		/// <summary>
		/// Sends the message.
		/// </summary>
		/// <param name="message">The message.</param>
		private void SendMessage(string message)
		{
			this.client.SendMessage(SendType.Message, this.currentChannel, message);

			this.parserManager.ParseMessage(
				new IrcMessageData(this.client, this.client.Realname, this.client.Nickname, this.client.Nickname, string.Empty, this.currentChannel, message, message, ReceiveType.ChannelMessage, ReplyCode.Null)
				);
		}

		/// <summary>
		/// Shows the options.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ShowOptions_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			MessageBox.Show("Bingo");
		}

		/// <summary>
		/// Updates the UI state based on the connection state.
		/// </summary>
		/// <param name="connectionState">State of the connection.</param>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		private void UpdateUIState(ConnectionState connectionState)
		{
			this.ConnectionState = connectionState;

			switch (connectionState)
			{
				case ConnectionState.Connected:
					{
						IsDisconnected = false;

						break;
					}

				case ConnectionState.Connecting:
					{
						break;
					}

				case ConnectionState.Disconnected:
					{
						this.InputText.Text = string.Empty;

						IsDisconnected = true;

						break;
					}

				case ConnectionState.Disconnecting:
					{
						break;
					}

				default:
					throw new ArgumentOutOfRangeException("connectionState");
			}
		}

		/// <summary>
		/// Validates the state of the button.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns></returns>
		private bool ValidateButtonState(ICommand command)
		{
			RibbonCommand ribbonCommand = command as RibbonCommand;

			if (ribbonCommand == null) return true;

			bool isEnabled = false;

			switch (ribbonCommand.CommandName)
			{
				case "ConnectServer":
				case "QuickConnect":
					isEnabled = this.ConnectionState == ConnectionState.Disconnected;
					break;

				case "Disconnect":
					isEnabled = this.ConnectionState == ConnectionState.Connected;
					break;
			}

			return isEnabled;
		}
	}
}
