using System;
using H.Security;

namespace H.Security.Example
{
    internal static class Program
    {
        private static void Main()
        {
            string text = "Hello, H.Security";

            Console.WriteLine("Text:      " + text);
            Console.WriteLine("MD5:       " + new UnSymmetricEncryption(UnSymmetricEncryptionType.MD5).Encrypt(text));
            Console.WriteLine("SHA1:      " + new UnSymmetricEncryption(UnSymmetricEncryptionType.SHA1).Encrypt(text));

            // The factory takes the full class name of the algorithm and a secret key (the IV defaults when null).
            SymmetricEncryption des = EncryptionFactory.CreateSymmetricAlgorithm("H.Security.DES", "my-secret");
            string encrypted = des.Encrypt(text);
            Console.WriteLine("Encrypted: " + encrypted);
            Console.WriteLine("Decrypted: " + des.Decrypt(encrypted));
        }
    }
}
