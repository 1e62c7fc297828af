/*
 * Declares the key, IV, string and byte-array encryption and decryption, and file encryption that
 * every symmetric algorithm class exposes.
 */
namespace H.Security
{
     /// <summary>
    /// 接口定义
    /// </summary>
    public interface ISymmetricEncryption
    {
        string SecretKey { get; set; }
        string IV { get; set; }
        byte[] Decrypt(byte[] src);
        string Decrypt(string src);
        string Encrypt(string src);
        byte[] Encrypt(byte[] srcBytes);
        void EncryptData(string inName, string outName);
    }
}
