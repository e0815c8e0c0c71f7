namespace Garvavia.EmailService.Plugins.Database {
	/// <summary>
	/// The channel a terminal sends its queries through; each result comes back to the terminal
	/// of that machine with the same query ID.
	/// </summary>
	public interface IDatabaseProcessor {

		void EnqueueQuery(uint machineID, int queryID, string query);
	}
}
