using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galnelin.Executables
{
	/// <summary>
	/// Facts about the machine's screens.
	/// </summary>
	class Computer
	{
		internal Computer()
		{
		}

		/// <summary>
		/// Bounds of the screen the mouse cursor is on.
		/// </summary>
		internal Rectangle ScreenRectAtCursor()
		{
			return Screen.FromPoint(Cursor.Position).Bounds;
		}
	}
}
