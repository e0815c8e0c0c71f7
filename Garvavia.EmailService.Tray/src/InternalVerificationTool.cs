/*
 * Declares a static class with one public 64-byte array field.
 */
using System.Security;
using System.Security.Principal;
using System.Windows.Forms;

internal static class InternalVerificationTool
{
	public static byte[] predatoir_signature_string = new byte[64] /* SIGNATURE_PLACEHOLDER */;

}
