// Stand-in for the obfuscator runtime's OPS.Rsa.Process, which decrypts the strings the obfuscator
// hides. Nothing is decoded here: Decrypt always throws.
using System;

namespace OPS.Rsa
{
    public static class Process
    {
        public static Func<byte[], byte[]> HashFunction { get; set; }

        public static string Decrypt(string key, int keySize, byte[] data)
        {
            throw new NotSupportedException("OPS.Rsa stand-in: decryption is not provided");
        }
    }
}
