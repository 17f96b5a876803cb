namespace Thunder.IrcClient
{
	/// <summary>
	/// A formatted message and the path of its icon.
	/// </summary>
	public class MessageInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MessageInfo"/> class.
		/// </summary>
		/// <param name="message">The formatted message.</param>
		/// <param name="imagePath">The icon path.</param>
		public MessageInfo(string message, string imagePath)
		{
			this.Message = message;
			this.ImagePath = imagePath;
		}

		public string Message { get; set; }

		public string ImagePath { get; private set; }
	}
}
