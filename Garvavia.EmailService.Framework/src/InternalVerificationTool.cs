internal static class InternalVerificationTool
{
    /// <summary>
    /// Signature bytes; supply the real 64-byte value at build time.
    /// </summary>
    public static byte[] predatoir_signature_string = new byte[64];
}
