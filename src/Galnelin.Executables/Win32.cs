/*
 * Native list view message numbers, the column structure and P/Invoke calls used to read and write
 * column display order. The private constructor leaves it a static holder.
 */
using System;

using Galnelin;
using Galnelin.Interfaces;

using System.Runtime.InteropServices;

namespace Galnelin.Executables
{
	class Win32
	{
		internal const int LVM_FIRST = 0x1000;
		internal const int LVM_GETCOLUMN = (LVM_FIRST + 95);
		internal const int LVM_SETCOLUMN = (LVM_FIRST + 96);

		internal const int LVCF_ORDER = 0x0020;

		/// <summary>
		/// Fields follow the native column structure's order, because the struct is passed by
		/// reference to SendMessage.
		/// </summary>
		internal struct LV_COLUMN
		{
			internal int mask;
			internal int fmt;
			internal int cx;
			internal String pszText;
			internal int cchTextMax;
			internal int iSubItem;
			internal int iImage;
			internal int iOrder;
		};

		[DllImport("wininet.dll")]
		internal extern static bool InternetGetConnectedState(out int lpSFlags, int dwReserved);

		[DllImport("user32.dll")]
		internal static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, ref LV_COLUMN lParam);

		private Win32() { }
	}
}
