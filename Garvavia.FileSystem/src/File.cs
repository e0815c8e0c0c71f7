namespace Garvavia.FileSystem
{
	/// <summary>
	/// File helpers; the name shadows System.IO.File, so calls to the framework type are fully
	/// qualified.
	/// </summary>
	public static class File
	{
		/// <summary>
		/// Appends text to a file, creating the file and its folder when they are missing.
		/// </summary>
		public static void CreateAndAppendText(string path, string text)
		{
			string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(folder))
				System.IO.Directory.CreateDirectory(folder);
			System.IO.File.AppendAllText(path, text);
		}
	}
}
