namespace Garvavia.Configuration
{
	/// <summary>
	/// Process environment helpers.
	/// </summary>
	public static class Environment
	{
		/// <summary>
		/// Adds a folder to this process's PATH, so native libraries beside a plug-in can be
		/// found; a folder already listed is not added twice.
		/// </summary>
		public static void AppendToPathVariable(string folder)
		{
			string path = System.Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
			foreach (string entry in path.Split(System.IO.Path.PathSeparator))
				if (string.Equals(entry, folder, System.StringComparison.OrdinalIgnoreCase))
					return;
			System.Environment.SetEnvironmentVariable("PATH", path.Length == 0 ? folder : path + System.IO.Path.PathSeparator + folder);
		}
	}
}
