namespace Garvavia.EmailService.Plugins.Configurations {
	/// <summary>
	/// The fields of an e-mail message as a plug-in hands it to the engine.
	/// </summary>
	public interface IEmail {

		string From { get; set; }

		string To { get; set; }

		string CC { get; set; }

		string BCC { get; set; }

		string Subject { get; set; }

		string Body { get; set; }
	}
}
