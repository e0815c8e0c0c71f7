using System;

namespace Garvavia.Security
{
	/// <summary>
	/// Registry access checks for the account the program runs under.
	/// </summary>
	public static class Registry
	{
		/// <summary>
		/// True when this account can read the local machine's software keys.
		/// </summary>
		public static bool CheckRegistryPermission()
		{
			try
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE"))
					key?.GetSubKeyNames();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
