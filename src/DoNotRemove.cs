/*
 * Turns a comma-separated list of byte values into a string through Process.Decrypt, optionally
 * caching the result keyed by the input text.
 */
using System.Collections.Generic;
using OPS.Rsa;

public class DoNotRemove
{
    public static string SkipMarker = "##__DoNot__##";

    static Dictionary<string, string> storage = new Dictionary<string, string>();

    private static byte[] _encryptImpl(byte[] p)
    {
        System.Security.Cryptography.HashAlgorithm hashAlgorithm = System.Security.Cryptography.SHA1.Create();
        return hashAlgorithm.ComputeHash(p);
    }


    public static string DecryptString(string encryptedString, bool cacheAllow)
    {
        string ret = string.Empty;

        int decodeKey = 1024;

        // Installs SHA-1 as Process.HashFunction on first use, unless a hash function was already
        // set.
        if (Process.HashFunction == null)
        {
            Process.HashFunction = _encryptImpl;
        }
        string value = null;
        if (!storage.TryGetValue(encryptedString, out value))
        {
            string[] strBytes = encryptedString.Split(',');
            byte[] bytes = new byte[strBytes.Length];

            for (int i = 0; i < strBytes.Length; i++)
            {
                // Each entry must be a decimal number from 0 to 255, otherwise byte.Parse throws.
                bytes[i] = byte.Parse(strBytes[i]);
            }


            string strResult = null;
            strResult = Process.Decrypt(ret, decodeKey, bytes);
            // Only cache misses reach this point, so Add never meets a duplicate key. With
            // cacheAllow false, the result is recomputed on every call.
            if (cacheAllow)
            {
                storage.Add(encryptedString, strResult);
            }
            value = strResult;
        }
        return value;
    }
}
