/*
 * Makes a uniquely named folder under the system temp path when constructed, writes files into it
 * while creating any missing subfolders, and deletes the whole tree on dispose.
 */
using System;
using System.IO;

namespace Garvavia.Tests {
	/// <summary>A fresh folder under the temp path, deleted on dispose.</summary>
	sealed class TempFolder : IDisposable {
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "garvavia-tests-" + Guid.NewGuid().ToString("N"));
		public TempFolder() { Directory.CreateDirectory(Path); }
		public string File(string relative, string content = "") {
			string full = System.IO.Path.Combine(Path, relative);
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(full));
			System.IO.File.WriteAllText(full, content);
			return full;
		}
		/// <summary>
		/// Deletes recursively; does nothing if the folder is already gone.
		/// </summary>
		public void Dispose() { if (Directory.Exists(Path)) Directory.Delete(Path, true); }
	}
}
