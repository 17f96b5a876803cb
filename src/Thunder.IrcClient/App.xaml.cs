using System;
using System.Windows;

namespace Thunder.IrcClient
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		private readonly SplashScreen splashScreen = new SplashScreen("Content/Images/Splash.png");

		/// <summary>
		/// Closes the splash screen; the main window calls it once it has loaded.
		/// </summary>
		public void CloseSplashScreen()
		{
			this.splashScreen.Close(TimeSpan.Zero);
		}

		/// <summary>
		/// Shows the splash screen, then the main window.
		/// </summary>
		/// <param name="e">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
		protected override void OnStartup(StartupEventArgs e)
		{
			this.splashScreen.Show(false);

			base.OnStartup(e);
		}
	}
}
