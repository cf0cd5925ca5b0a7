using System;
using System.Windows.Forms;

using Galnelin.Executables.N10010.Forms;
using Galnelin.Frameworks.N400005.Data;

namespace Galnelin.Executables.N10010
{
	internal static class Program
	{
		/// <summary>
		/// Loads the settings, asks for the login and shows the main window; a cancelled login
		/// ends the program.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Framework.Create();
			Properties.Settings.Load();

			LoginForm login = new LoginForm();
			DialogResult result = login.ShowDialog();
			login.Dispose();

			if (result != DialogResult.OK)
				return;

			Application.Run(new MainForm());
		}
	}
}
