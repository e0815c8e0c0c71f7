using System;
using System.Collections.Generic;

namespace Garvavia.EmailService.Plugins.Database {
	/// <summary>
	/// The rows a query returned, for the machine and query ID it was enqueued with.
	/// </summary>
	public class QueryResultEventArgs : EventArgs {

		public uint MachineID { get; set; }

		public int QueryID { get; set; }

		public List<List<string>> Results { get; set; }
	}
}
