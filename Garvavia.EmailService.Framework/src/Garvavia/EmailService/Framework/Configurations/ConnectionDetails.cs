namespace Garvavia.EmailService.Framework.Configurations {
	/// <summary>
	/// The engine's database settings, with the connection string Builder makes from them.
	/// </summary>
	public class ConnectionDetails : Garvavia.Database.ConnectionDetails {

		public string ConnectionString {
			get { return ((Database.SQL.Database)Database.Builder.Build(this)).ConnectionString; }
		}
	}
}
