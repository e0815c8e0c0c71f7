namespace Garvavia.EmailService.Plugins {
	/// <summary>
	/// How a protocol reaches its device; the Manager groups the protocols by it.
	/// </summary>
	public enum ProtocolStyle {
		RemoteOrLocal,
		Local,
		Secure,
		SingleServer
	}
}
