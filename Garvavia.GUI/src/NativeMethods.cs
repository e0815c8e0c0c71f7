using System;
using System.Runtime.InteropServices;

namespace Garvavia.GUI
{
	/// <summary>
	/// Windows user32.dll calls used by the signalling helpers.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		internal static extern int RegisterWindowMessage(string message);
	}

	/// <summary>
	/// Window messages registered with Windows, shared by every instance of the application.
	/// </summary>
	internal static class WMMessages
	{
		/// <summary>
		/// Asks a running instance to bring itself to front.
		/// </summary>
		internal static readonly int WM_SHOWME = NativeMethods.RegisterWindowMessage("WM_SHOWME");
	}
}
