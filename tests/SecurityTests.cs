/*
 * Round-trips strings and bytes through each symmetric algorithm the factory builds from a class
 * name and key, including multi-byte keys and IVs and a file encrypted with EncryptData. It also
 * checks the MD5 and SHA1 hashes. Every cipher here comes from the factory, so the same
 * SymmetricEncryption calls are exercised for each algorithm.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using H.Security;
using Xunit;

namespace Program.Tests
{
    public class SecurityTests
    {
        private const string Key = "secret-key";

        /// <summary>
        /// Each InlineData runs the test once with that class name.
        /// </summary>
        [Theory]
        [InlineData("H.Security.DES")]
        [InlineData("H.Security.TripleDES")]
        [InlineData("H.Security.RC2")]
        [InlineData("H.Security.Rijndael")]
        public void StringAndBytesSurviveEncryptThenDecrypt(string algorithm)
        {
            SymmetricEncryption cipher = EncryptionFactory.CreateSymmetricAlgorithm(algorithm, Key);
            string text = "Hello, 世界! 0123456789";
            // The bytes include 0, 127, 128, 255 and the codes for line feed and carriage return,
            // values a text-based round trip could alter.
            byte[] bytes = { 0, 1, 10, 13, 127, 128, 255 };

            string encryptedText = cipher.Encrypt(text);
            byte[] encryptedBytes = cipher.Encrypt(bytes);

            // Only the string form is checked to differ from its input; both forms must come back
            // equal after Decrypt.
            Assert.NotEqual(text, encryptedText);
            Assert.Equal(text, cipher.Decrypt(encryptedText));
            Assert.Equal(bytes, cipher.Decrypt(encryptedBytes));
        }

        [Theory]
        [InlineData("H.Security.DES")]
        [InlineData("H.Security.TripleDES")]
        [InlineData("H.Security.RC2")]
        [InlineData("H.Security.Rijndael")]
        public void ChineseKeyAndIVSurviveEncryptThenDecrypt(string algorithm)
        {
            // Key and IV are Chinese text of different lengths, so the round trip passes only if
            // encoded keys and IVs of those byte lengths are accepted.
            SymmetricEncryption cipher = EncryptionFactory.CreateSymmetricAlgorithm(algorithm, "中文密钥中文", "向量");

            Assert.Equal("Hello, 世界!", cipher.Decrypt(cipher.Encrypt("Hello, 世界!")));
        }

        [Fact]
        public void EncryptDataWritesAFileThatDecryptReadsBack()
        {
            // Decrypt(byte[]) reads the plain text as one byte value per line, the form Encrypt(byte[]) writes,
            // so the file holds bytes in that form; EncryptData itself encrypts the file's bytes as they are.
            SymmetricEncryption cipher = EncryptionFactory.CreateSymmetricAlgorithm("H.Security.Rijndael", Key);
            string plainFile = Path.GetTempFileName();
            string encryptedFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(plainFile, "72\n105\n33\n", Encoding.ASCII);

                cipher.EncryptData(plainFile, encryptedFile);

                Assert.NotEqual(File.ReadAllBytes(plainFile), File.ReadAllBytes(encryptedFile));
                Assert.Equal(new byte[] { 72, 105, 33 }, cipher.Decrypt(File.ReadAllBytes(encryptedFile)));
            }
            finally
            {
                File.Delete(plainFile);
                File.Delete(encryptedFile);
            }
        }

        [Fact]
        public void FactoryTakesTheAssemblyStringAndClassName()
        {
            SymmetricEncryption cipher = EncryptionFactory.CreateSymmetricAlgorithm(
                typeof(SymmetricEncryption).Assembly.FullName, "H.Security.DES", Key, null);

            Assert.Equal("plain text", cipher.Decrypt(cipher.Encrypt("plain text")));
        }

        [Fact]
        public void DecryptingWithAnotherKeyThrows()
        {
            string encrypted = EncryptionFactory.CreateSymmetricAlgorithm("H.Security.DES", Key).Encrypt("plain text");
            SymmetricEncryption other = EncryptionFactory.CreateSymmetricAlgorithm("H.Security.DES", "other-key");

            // Decrypting with the wrong key fails with CryptographicException rather than
            // returning different text.
            Assert.Throws<CryptographicException>(() => other.Decrypt(encrypted));
        }

        [Fact]
        public void UnknownAlgorithmNameGivesNull()
        {
            // An unknown class name gives null rather than an exception, so callers must check the
            // result.
            Assert.Null(EncryptionFactory.CreateSymmetricAlgorithm("H.Security.NoSuchAlgorithm", Key));
        }

        [Theory]
        [InlineData(UnSymmetricEncryptionType.MD5, "900150983cd24fb0d6963f7d28e17f72")]
        [InlineData(UnSymmetricEncryptionType.SHA1, "a9993e364706816aba3e25717850c26c9cd0d89d")]
        public void HashOfAbcIsTheKnownDigest(UnSymmetricEncryptionType type, string hex)
        {
            UnSymmetricEncryption hash = new UnSymmetricEncryption(type);

            Assert.Equal(hex, hash.Encrypt("abc"));
            // Encrypt returns the digest as lowercase hex, while Raw returns its bytes. Those
            // bytes become the same hex once BitConverter's dashes are dropped and the case is
            // lowered.
            Assert.Equal(hex, BitConverter.ToString(hash.Raw("abc")).Replace("-", "").ToLowerInvariant());
        }
    }
}
