using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using AvalonDock;

namespace Thunder.IrcClient
{
	/// <summary>
	/// The tab of one channel: its text and its members.
	/// </summary>
	public class ChannelControl : DocumentContent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelControl"/> class.
		/// </summary>
		/// <param name="client">The IRC client.</param>
		/// <param name="channel">The channel.</param>
		public ChannelControl(Meebey.SmartIrc4net.IrcClient client, string channel)
		{
			this.Title = channel;

			this.ChannelMembers = new SortableObservableCollection<MemberInfo>();

			this.ChannelText = new RichTextBox
			                   	{
			                   		IsReadOnly = true,
			                   		VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
			                   		HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
			                   		Document = new FlowDocument { PagePadding = new Thickness(0), PageWidth = 0 }
			                   	};

			this.Content = this.ChannelText;
		}

		/// <summary>
		/// Gets the members of the channel.
		/// </summary>
		public SortableObservableCollection<MemberInfo> ChannelMembers { get; private set; }

		/// <summary>
		/// Gets the text of the channel.
		/// </summary>
		public RichTextBox ChannelText { get; private set; }
	}
}
