/*
 * Plain IEmail holder whose properties stay null until assigned, unlike EmailTemplate, which keeps
 * them in a configuration.
 */
namespace Garvavia.EmailService.Plugins {
	public class Email : Garvavia.EmailService.Plugins.Configurations.IEmail {

		public string From { get; set; }

		public string To { get; set; }

		public string CC { get; set; }

		public string BCC { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }
	}
}
