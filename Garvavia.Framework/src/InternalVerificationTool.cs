/*
 * Verifies that a file carries an embedded 64-byte block and that a checksum over the file's body
 * equals the stamp stored in that block. GetSignature finds the block and sums the file in one
 * pass, and CheckGarvaviaInternalSignature compares the two. The OCX and EXE variants first
 * resolve a path from the registry or from the running assembly, then call that check.
 * CheckLicenseControl separately sends a random challenge to a LicenseActiveXControl and tests
 * selected bits of its reply.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using LicenseControlLib;

internal static class InternalVerificationTool
{
    /// <summary>
    /// Only the first SIGNGUIDSIZE bytes are compared against the file, as the marker to locate.
    /// </summary>
    public static byte[] garvavia_signature_string = {
        35,84,151,104,249,189,79,113,147,74,156,57,224,159,148,50,214,139,
        135,31,239,210,79,199,153,18,133,128,48,191,131,211,53,23,218,4,74,
        43,133,13,53,105,218,4,186,219,117,13,210,242,89,109,74,219,117,253,
        248,157,208,212,209,79,154,39
    };

    /// <summary>
    /// Bytes per read; the checksum's per-word multiplier restarts with each chunk.
    /// </summary>
    public const int BUFFSIZE   = 32768;
    public const int I64SIZE    = 8;
    /// <summary>
    /// Marker bytes that must match in a row; the bytes after them, up to SIGNATURESIZE, become the
    /// four 64-bit data words.
    /// </summary>
    public const int SIGNGUIDSIZE   = 32;
    public const int SIGNDATASIZE   = 32;  
    public const int SIGNATURESIZE  = 64;
    /// <summary>
    /// Header bytes skipped when the name's third-to-last character is 'e' or 'E', as in ".exe";
    /// other files skip 512.
    /// </summary>
    public const int PEMAXSIZE      = 1024;

    // Method to extract the signature data
    public unsafe static long GetSignature(
        ulong* chk, ulong* stamp, int* filelength,
        int* signedlength, string fname, byte[] signature)
    {
        // Both persist across chunks, so a marker split over two reads is still found; j counts
        // matched marker bytes, then copied data bytes.
        int start_index = 0;
        int j = 0;

        *chk = 0;
        *filelength = 0;
        *signedlength = 1000000000;

        using (FileStream fs = File.OpenRead(fname))
        {
            // Without a stamp pointer the bound is the file length; otherwise the large initial
            // value applies until the block supplies the real signed length.
            if (stamp == null)
            {
                *signedlength = (int)fs.Length;
            }

            byte[] buff = new byte[BUFFSIZE];
            int fnameLength = fname.Length;
            int len = fname[fnameLength - 3] == 'e' || fname[fnameLength - 3] == 'E' ? PEMAXSIZE : 512;

            *filelength = len;
            // Skipped header bytes are neither searched nor summed, but filelength counts them
            // plus every byte read, so it ends as the file size.
            fs.Seek(len, SeekOrigin.Begin);

            int n = fs.Read(buff, 0, BUFFSIZE);
            ulong[] data = new ulong[4];

            int pos;
            while (n > 0)
            {
                *filelength = *filelength + n;
                // A mismatch resets j to zero; start_index holds the absolute offset of the
                // marker's first byte.
                for (pos = 0; j < SIGNGUIDSIZE && pos < BUFFSIZE && len + pos < *signedlength; pos++)
                {
                    if (buff[pos] == signature[j])
                    {
                        if (j == 0) start_index = len + pos;
                        j++;
                    }
                    else
                    {
                        j = 0;
                    }
                }

                // Once the marker is complete, the following bytes fill data and are zeroed in
                // buff, so the stored block does not feed its own checksum.
                if (j >= (SIGNGUIDSIZE) && j < SIGNATURESIZE)
                {
                    fixed (ulong* pdata = data)
                    {
                        byte* bdata = (byte*)pdata;
                        for (pos = start_index - len + j; j < SIGNATURESIZE && pos < BUFFSIZE && len + pos < *signedlength; pos++, j++)
                        {
                            bdata[j - SIGNGUIDSIZE] = buff[pos];
                            buff[pos] = 0;
                        }
                    }
                }

                // Both values are XOR-ed with the first word; the low 32 bits give the offset past
                // which nothing more is searched or summed.
                if (j == SIGNATURESIZE && stamp != null)
                {
                    *signedlength = (int)((data[1] ^ data[0]) & 0xffffffff);
                    *stamp = (data[3] ^ data[0]);
                }

                fixed (byte* pbuff = buff)
                {
                    // Each 8-byte word adds (dw >> 8) times (5 + pos % 213) plus its low 56 bits;
                    // pos 0 and pos 213 both use multiplier 5. Only words starting before
                    // signedlength count.
                    for (pos = 0; pos * 8 < n && len + pos * 8 < *signedlength; pos++)
                    {
                        ulong dw = ((ulong*)pbuff)[pos];
                        ulong sum = (dw >> 8) * (5 + (ulong)pos % 213) + (dw & 0xFFFFFFFFFFFFFF);
                        *chk ^= sum;
                    }
                }

                len += n;
                n = fs.Read(buff, 0, BUFFSIZE);
            }
        }
        // The marker offset is returned only when all 64 bytes were taken; otherwise -1.
        return (j == SIGNATURESIZE) ? start_index : -1;
    }

    // Method to check business software internal signature under the selected path
    public unsafe static bool CheckGarvaviaInternalSignature(string fname)
    {
        if (fname.Length > 0)
        {
            ulong chk = 0, stamp = 0;
            int filelength, signedlength;
            long start_index = GetSignature(&chk, &stamp, &filelength, &signedlength, fname, garvavia_signature_string);
            // True only when the block was found and the recomputed sum equals the stored stamp;
            // an unreadable file throws from File.OpenRead instead of returning false.
            return start_index >= 0 && chk == stamp;
        }
        return false;
    }

    // Method to check business software internal signature based on a guid
    public static bool CheckGarvaviaInternalSignatureOCX(string guid)
    {
        bool integrity_ok = false;
        if (guid.Length > 0)
        {
            // The default value of the type library's win32 key is taken as the file path; the
            // WOW6432Node key is tried only if the first check fails.
            string guidstr = "TypeLib\\" + guid + "\\1.0\\0\\win32";
            // Any registry or file error leaves the result false.
            try
            {
                RegistryKey rkey = Registry.ClassesRoot.OpenSubKey(guidstr);
                if (rkey != null)
                {
                    object regobj = rkey.GetValue("");
                    if (regobj != null)
                    {
                        string path = regobj.ToString();
                        integrity_ok = CheckGarvaviaInternalSignature(path);
                    }
                    rkey.Close();
                }
                if (!integrity_ok)
                {
                    string guidstr64 = "WOW6432Node\\TypeLib\\" + guid + "\\1.0\\0\\win32";
                    RegistryKey rkey64 = Registry.ClassesRoot.OpenSubKey(guidstr64);
                    if (rkey64 != null)
                    {
                        object regobj64 = rkey64.GetValue("");
                        if (regobj64 != null)
                        {
                            string path64 = regobj64.ToString();
                            integrity_ok = CheckGarvaviaInternalSignature(path64);
                        }
                        rkey64.Close();
                    }
                }
            }
            catch { }
        }
        return integrity_ok;
    }

    // Method to check itself (executable self-check) for the internal signature
    public static bool CheckGarvaviaInternalSignatureEXE()
    {
        bool bret = false;
        // Errors, including a CodeBase shorter than the prefix, yield false.
        try
        {
            string path = Assembly.GetExecutingAssembly().CodeBase;
            string shortpath = "file:///";
            if (path.Substring(0, shortpath.Length) == shortpath)
            {
                path = path.Substring(8, path.Length - shortpath.Length);
            }
            bret = CheckGarvaviaInternalSignature(path);
        }
        catch { }
        return bret;
    }

    // Method to check the license control with a challenge-response
    public static bool CheckLicenseControl(LicenseActiveXControl ctrl, int param1)
    {
        bool bRet = false;
        // Only modes 1 and 2 are handled; any other value returns false.
        switch (param1)
        {
            case 1:
                {
                    Random r1 = new Random(Environment.TickCount);
                    // Next's upper bound is exclusive, so the challenge runs from 1 to 9998.
                    int param2 = r1.Next(1, 9999);
                    int ret = ctrl.Reserved(1, param2);
                    // The reply's low 10 bits feed the expected value and bits 10 to 27 are
                    // compared; a reply with low bits 0 gives left = 1714 << 10 = 1755136.
                    int left = ((ret & 0x3FF) * 33 + 1714) << 10;
                    int right = ((((param2 & 0xFFFFF) * 859 + 1277065) ^ 0x33512AC3) & 0x0FFFFC00);
                    bRet = ((ret & 0x0FFFFC00) == (right ^ left));
                }
                break;
            case 2:
                {
                    Random r2 = new Random(Environment.TickCount);
                    int param2 = r2.Next(1, 29999);
                    int ret = ctrl.Reserved(2, param2);
                    int left = (((ret & 0xFFF) * 2613 & 0x3FFFF) << 12) + 900673536;
                    // Same scheme with a challenge from 1 to 29998: the reply's low 12 bits feed
                    // left and bits 12 to 30 are compared.
                    int right = ((((param2 & 0xFFF) * 472411 & 0x7FFFFFFF) + 24345737) ^ 0x33512AC3) & 0x7FFFF000;
                    bRet = ((ret & 0x7FFFF000) == (right ^ left));
                }
                break;
        }
        return bRet;
    }
}
