/*
 * Runs a Windows Forms message loop with a new AppContext.
 */
using System;
using System.Windows.Forms;

namespace Galnelin.Executables.N100003a
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.Run(new AppContext());
		}
	}
}
