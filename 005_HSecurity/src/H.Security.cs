/*
 * Computes MD5 or SHA1 digests of strings and encrypts or decrypts strings, byte arrays and files
 * with a symmetric cipher. UnSymmetricEncryption hashes text as a lowercase hex string or as raw
 * bytes. SymmetricEncryption holds a key and an IV as strings and fits them to the byte sizes that
 * each subclass declares; the subclass supplies the cipher object. Byte arrays are encrypted as
 * decimal text with one value per line. Strings pass as UTF-8 through that byte path and come out
 * as hex. EncryptionFactory builds a subclass by its type name through reflection.
 */
using System;
using System.Linq;

using System.Text;

using System.Security.Cryptography;
namespace H.Security
{
    /// <summary>
    /// 摘要算法类
    /// </summary>
    public sealed class UnSymmetricEncryption
    {
        /// <summary>
        /// With no argument, SHA1 is the default algorithm.
        /// </summary>
        public UnSymmetricEncryption() : this(UnSymmetricEncryptionType.SHA1) { }
        public UnSymmetricEncryption(string unSymmetricEncryptionName)
        {
            // The match is exact and case-sensitive, so "md5", null or any other name selects
            // SHA1.
            if (unSymmetricEncryptionName==UnSymmetricEncryptionType.MD5.ToString())
                _EncryptionType = UnSymmetricEncryptionType.MD5;
            else
                _EncryptionType = UnSymmetricEncryptionType.SHA1;
            // "x2" gives two lowercase hex digits for each byte, so 0x0A is written as "0a".
            _HexFormat = "x2";
        }
        public UnSymmetricEncryption(UnSymmetricEncryptionType unSymmetricEncryptionType)
        {
            _EncryptionType = unSymmetricEncryptionType;
            _HexFormat = "x2";
        }
        /// <summary>
        /// These names equal the enum's ToString values, so each one can be passed straight to the
        /// string constructor.
        /// </summary>
        public static string[] GetSymmetricAlgorithms()
        {
            string[] keyNames = { "MD5", "SHA1" };
            return keyNames;
        }
        public void SelectMD5CryptoServiceProvider()
        {
            this.SecretKey = UnSymmetricEncryptionType.MD5;
        }
        public void SelectSHA1CryptoServiceProvider()
        {
            this.SecretKey = UnSymmetricEncryptionType.SHA1;
        }
        /// <summary>
        /// The cast holds because, with raw_output false, the call returns the string from
        /// EncryptToString.
        /// </summary>
        public string Encrypt(string src)
        {
            return (string)Encrypt(src, false, System.Text.Encoding.Default);
        }
        public Object Encrypt(string src, bool raw_output)
        {
            return Encrypt(src, raw_output, System.Text.Encoding.Default);
        }
        /// <summary>
        /// Returns a hex string when raw_output is false and the digest bytes when it is true.
        /// </summary>
        public Object Encrypt(string src, bool raw_output, System.Text.Encoding charEncoder)
        {
            if (!raw_output)
            {
                return EncryptToString(src, charEncoder);
            }
            else
            {
                return Raw(src, charEncoder);
            }
        }
        public string EncryptToString(string src)
        {
            return EncryptToString(src, System.Text.Encoding.Default);
        }
        public string EncryptToString(string src, System.Text.Encoding charEncoder)
        {
            byte[] Result = Raw(src, charEncoder);
            int ArrayLength = Result.Length;
            // A capacity of 32 fits an MD5 digest (16 bytes × 2 chars); a SHA1 digest needs 40
            // chars, so the builder grows.
            StringBuilder strBuilder = new StringBuilder(32);
            for (int i = 0; i < ArrayLength; i++)
            {
                // Each byte is formatted with HexFormat, which can be changed after construction,
                // so setting "X2" gives uppercase digits.
                strBuilder.Append(Result[i].ToString(_HexFormat));
            }
            return strBuilder.ToString();
        }
        public byte[] Raw(string src)
        {
            return Raw(src, System.Text.Encoding.Default);
        }
        /// <summary>
        /// A new hash object is made on each call, so no hash state carries over between calls.
        /// </summary>
        public byte[] Raw(string src, System.Text.Encoding charEncoder)
        {
            switch (_EncryptionType)
            {
                case UnSymmetricEncryptionType.SHA1:
                    return SHA1.Create().ComputeHash(charEncoder.GetBytes(src));
                case UnSymmetricEncryptionType.MD5:
                    return MD5.Create().ComputeHash(charEncoder.GetBytes(src));
                // Only reached for a byte value cast into the enum that names neither member; such
                // values hash with SHA1.
                default:
                    return SHA1.Create().ComputeHash(charEncoder.GetBytes(src));
            }
        }
        private string _HexFormat;
        public string HexFormat
        {
            get { return _HexFormat; }
            set { _HexFormat = value; }
        }
        private UnSymmetricEncryptionType _EncryptionType;
        /// <summary>
        /// Despite its name, this property gets and sets the chosen hash algorithm, the same field
        /// that the Select methods write.
        /// </summary>
        public UnSymmetricEncryptionType SecretKey
        {
            get { return _EncryptionType; }
            set { _EncryptionType = value; }
        }
    }
    /// <summary>
    /// The numeric values are MD5 = 0 and SHA1 = 1.
    /// </summary>
    public enum UnSymmetricEncryptionType : byte
    {
        MD5,
        SHA1,
    }
    /// <summary>
    /// 对称算法基类,所有的对称加密要实现的接口与方法需要在此实现
    /// </summary>
    public abstract class SymmetricEncryption : ISymmetricEncryption
    {

        private const string hexFormat = "x2";
        /// <summary>
        /// Stays null until the derived constructor body runs, which is after the base
        /// constructor's Init.
        /// </summary>
        private SymmetricAlgorithm _SA = null;
        protected SymmetricAlgorithm SA { get { return _SA; } set { _SA = value; } }
        /// <summary>
        /// Used by the IV setter whenever the IV is null or empty.
        /// </summary>
        private string _DefaultIV = "8~.+Qf *";
        protected SymmetricEncryption()
        {
            Init("", "");
        }
        protected SymmetricEncryption(string secretKey)
        {
            Init(secretKey, "");
        }
        protected SymmetricEncryption(string secretKey, string iv)
        {
            Init(secretKey, iv);
        }
        /// <summary>
        /// Runs inside the base constructor, yet the setters already call the derived overrides of
        /// the size properties. This works because those overrides return constants; SA is still
        /// null here and is not touched.
        /// </summary>
        private void Init(string secretKey, string iv)
        {
            SecretKey = secretKey;
            IV = iv;
        }
        /// <summary>
        /// Each size property throws unless overridden, and Init reads them during construction, so
        /// a subclass must override all four of these and BlockSize.
        /// </summary>
        protected virtual Int32 SecretKeyMaxSize { get { throw new Exception("实现的代码不能为空！请补充代码！"); } }
        protected virtual Int32 SecretKeyMinSize { get { throw new Exception("实现的代码不能为空！请补充代码！"); } }
        /// <summary>
        /// The sizes are in bits; dividing by 8 gives the key length in bytes.
        /// </summary>
        Int32 SecretKeyStringMaxSize { get { return SecretKeyMaxSize / 8; } }
        Int32 SecretKeyStringMinSize { get { return SecretKeyMinSize / 8; } }
        protected virtual Int32 SecretKeyIncrement { get { throw new Exception("实现的代码不能为空！请补充代码！"); } }
        Int32 SecretKeyStringIncrement { get { return SecretKeyIncrement / 8; } }
        private string _SecretKey;
        public string SecretKey
        {
            get { return _SecretKey; }
            // Assigning null throws at value.Length; the constructors pass "" instead, which is
            // padded with '~' up to the minimum.
            set
            {
                // The minimum here counts chars. For RC2 (minimum 5), "abc" becomes "abc~~".
                if (value.Length < SecretKeyStringMinSize)
                    _SecretKey = value.PadRight(SecretKeyStringMinSize, '~');
                else
                    _SecretKey = value;
                // 密钥按UTF-8字节计长：按字补足后字节数不合规（非ASCII字符）时改按字节补足，过长时截到整字再补足
                Int32 secretKeyByteCount = Encoding.UTF8.GetByteCount(_SecretKey);
                // For DES (exactly 8 bytes), "密" is first padded to "密~~~~~~~", which is 3 + 7 =
                // 10 bytes. It is then redone from the value as "密" plus 5 '~', giving 8 bytes.
                if (secretKeyByteCount > SecretKeyStringMaxSize || (SecretKeyIncrement > 0 && secretKeyByteCount % SecretKeyStringIncrement > 0))
                    _SecretKey = value.PadRight(value.Length + Math.Max(0, SecretKeyStringMinSize - Encoding.UTF8.GetByteCount(value)), '~');
                if (Encoding.UTF8.GetByteCount(_SecretKey) > SecretKeyStringMaxSize)
                {
                    // Trailing chars are dropped one at a time so that a multi-byte char is never
                    // split. For DES, "0123456789" becomes "01234567".
                    while (Encoding.UTF8.GetByteCount(_SecretKey) > SecretKeyStringMaxSize)
                        _SecretKey = _SecretKey.Substring(0, _SecretKey.Length - 1);
                    // If the last char removed was multi-byte, the key can fall below the maximum;
                    // '~' bytes fill it back to exactly the maximum.
                    _SecretKey = _SecretKey.PadRight(_SecretKey.Length + SecretKeyStringMaxSize - Encoding.UTF8.GetByteCount(_SecretKey), '~');
                }
                if (SecretKeyIncrement > 0)
                {
                    // For TripleDES (step 8 bytes), a 20-byte key leaves 20 % 8 = 4, so it is
                    // padded by 4 to 24 bytes.
                    Int32 recoverySecretKeyLength = Encoding.UTF8.GetByteCount(_SecretKey) % SecretKeyStringIncrement;
                    if (recoverySecretKeyLength > 0)
                    {
                        Int32 SecretKeyStringIncrementCountLength = _SecretKey.Length +
                            SecretKeyStringIncrement - recoverySecretKeyLength;
                        _SecretKey = _SecretKey.PadRight(SecretKeyStringIncrementCountLength, '~');
                    }
                }
            }
        }
        protected virtual Int32 BlockSize { get { throw new Exception("实现的代码不能为空！请补充代码！"); } }
        private string _IV;
        public string IV
        {
            get { return _IV; }
            set
            {
                if (value == null || value == "")
                    _IV = _DefaultIV;
                else
                    _IV = value;
                // Length is counted in chars: DES turns "abc" into "abc*****", and longer values
                // are cut to 8 chars, or 16 for Rijndael.
                if (_IV.Length < BlockSize / 8)
                    _IV = _IV.PadRight(BlockSize / 8, '*');
                if (_IV.Length > BlockSize / 8)
                    _IV = _IV.Substring(0, BlockSize / 8);
            }
        }
        /// <summary>
        /// 用指定的密钥,向量加密文件
        /// </summary>
        /// <param name="inName"></param>
        /// <param name="outName"></param>
        public void EncryptData(string inName, string outName)
        {
            System.IO.FileStream fin = new System.IO.FileStream(inName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            // OpenOrCreate keeps existing content, so SetLength(0) empties the file first;
            // otherwise old bytes past the new end would remain.
            System.IO.FileStream fout = new System.IO.FileStream(outName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
            fout.SetLength(0);
            //Create variables to help with read and write.
            byte[] bin = new byte[100]; //This is intermediate storage for the encryption.
            long rdlen = 0;              //This is the total number of bytes written.
            long totlen = fin.Length;    //This is the total length of the input file.
            int len;                     //This is the number of bytes to be written at a time.
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // Key and IV become UTF-8 bytes; Take keeps only one block of IV bytes when non-ASCII
            // chars made the IV longer in bytes than in chars.
            System.Security.Cryptography.CryptoStream encStream = new System.Security.Cryptography.CryptoStream(fout, _SA.CreateEncryptor(encoding.GetBytes(_SecretKey), encoding.GetBytes(_IV).Take(BlockSize / 8).ToArray()), System.Security.Cryptography.CryptoStreamMode.Write);

            //read from the input file, then encrypt and write to the output file.
            while (rdlen < totlen)
            {
                len = fin.Read(bin, 0, 100);
                encStream.Write(bin, 0, len);
                rdlen = rdlen + len;
            }
            // Closing the crypto stream first writes the final padded block into fout, before fout
            // itself is closed.
            encStream.Close();
            fout.Close();
            fin.Close();
        }
        /// <summary>
        /// 加密字节数组
        /// </summary>
        /// <param name="srcBytes">byte[]</param>
        /// <returns>byte[]</returns>
        public byte[] Encrypt(byte[] srcBytes)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.ICryptoTransform symmetricAlgorithmEncryptor = _SA.CreateEncryptor(encoding.GetBytes(_SecretKey), encoding.GetBytes(_IV).Take(BlockSize / 8).ToArray());
            System.Security.Cryptography.CryptoStream encStream = new System.Security.Cryptography.CryptoStream(ms, symmetricAlgorithmEncryptor, System.Security.Cryptography.CryptoStreamMode.Write);
            System.IO.StreamWriter strmWriter = new System.IO.StreamWriter(encStream);
            // Each byte is written as a decimal number followed by the platform newline, so {65,
            // 7} is encrypted as the text "65\r\n7\r\n" on Windows.
            foreach (byte b in srcBytes)
            {
                // 写入自己的文档内容至流中:
                strmWriter.WriteLine((int)b);
            }
            // Closing the writer flushes through the crypto stream, which writes the last padded
            // block. MemoryStream.ToArray still returns the data after the stream is closed.
            strmWriter.Close();
            byte[] destBytes = ms.ToArray();
            encStream.Close();
            ms.Close();
            return destBytes;
        }
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="src">源字符串</param>
        /// <returns>字符串类型的加密字符串</returns>
        public string Encrypt(string src)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] srcBytes = encoding.GetBytes(src);
            // The input goes in as UTF-8 bytes; the cipher bytes come out as lowercase hex, two
            // chars per byte.
            byte[] destBytes = Encrypt(srcBytes);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in destBytes)
            {
                sb.AppendFormat("{0}", b.ToString(hexFormat));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 解密字节数组
        /// </summary>
        /// <param name="src">byte[]</param>
        /// <returns>byte[]</returns>
        public byte[] Decrypt(byte[] src)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(src);
            // Must use the same key, IV and cipher as encryption, or the padding check or the
            // number parsing fails.
            System.Security.Cryptography.ICryptoTransform symmetricAlgorithmDecryptor = _SA.CreateDecryptor(encoding.GetBytes(_SecretKey), encoding.GetBytes(_IV).Take(BlockSize / 8).ToArray());
            System.Security.Cryptography.CryptoStream encStream = new System.Security.Cryptography.CryptoStream(ms, symmetricAlgorithmDecryptor, System.Security.Cryptography.CryptoStreamMode.Read);
            System.IO.StreamReader strmReader = new System.IO.StreamReader(encStream);
            string strmContent = strmReader.ReadToEnd();

            System.Collections.Generic.List<byte> listByte = new System.Collections.Generic.List<byte>();
            while (true)
            {
                // Splits the decrypted text into lines; each line holds one byte value in decimal.
                Int32 indexNR = strmContent.IndexOf("\n");
                // The loop ends when no "\n" remains or when a line is empty, since an index of 0
                // also stops it.
                if (indexNR > 0)
                {
                    // Convert.ToByte ignores surrounding white space, so the "\r" left before "\n"
                    // does not break parsing; a value above 255 or a non-number throws.
                    listByte.Add(Convert.ToByte(strmContent.Substring(0, indexNR)));
                    strmContent = strmContent.Remove(0, indexNR + 1);
                }
                else
                {
                    break;
                }
            }
            // Picks up a last value that has no trailing newline.
            if (strmContent.Trim().Length > 0)
                listByte.Add(Convert.ToByte(strmContent.Substring(0)));
            byte[] destBytes = new byte[listByte.Count];
            for (Int32 i = 0; i < listByte.Count; i++)
            {
                destBytes[i] = listByte[i];
            }
            strmReader.Close();
            encStream.Close();
            ms.Close();
            return destBytes;
        }
        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="src">字符串类型的加密字符串</param>
        /// <returns>字符串类型的解密字符串，如有异常抛出</returns>
        public string Decrypt(string src)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // Two hex chars make one byte; with an odd length, the last char is ignored.
            byte[] srcBytes = new byte[src.Length / 2];
            int i = 0;
            int i2 = 0;

            while (i2 < src.Length - 1)
            {
                // For example, "4a0f" gives {0x4A, 0x0F}; any non-hex pair throws.
                srcBytes[i] = System.Convert.ToByte(
                    System.Int32.Parse(
                        src.Substring(i2, 2),
                        System.Globalization.NumberStyles.HexNumber
                        ));
                i2 += 2;
                i += 1;
            }

            byte[] destBytes = Decrypt(srcBytes);
            // The decrypted bytes are read back as UTF-8, the same encoding that Encrypt(string)
            // used.
            char[] destChar = encoding.GetChars(destBytes);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in destChar)
            {
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
    /// <summary>
    /// RC2对称加密算法实现类
    /// </summary>
    public sealed class RC2 : SymmetricEncryption
    {
        public RC2() { SA = new RC2CryptoServiceProvider(); }
        public RC2(string secretKey) : base(secretKey) { SA = new RC2CryptoServiceProvider(); }
        public RC2(string secretKey, string iv) : base(secretKey, iv) { SA = new RC2CryptoServiceProvider(); }
        /// <summary>
        /// The key is 5 to 16 bytes in whole-byte steps; the 64-bit block gives an 8-byte IV.
        /// </summary>
        protected override Int32 SecretKeyMaxSize { get { return 128; } }
        protected override Int32 SecretKeyMinSize { get { return 40; } }
        protected override Int32 SecretKeyIncrement { get { return 8; } }
        protected override Int32 BlockSize { get { return 64; } }
    }
    /// <summary>
    /// 加密工厂类,返回具体的对称算法
    /// 跟以前的相比，这段代码几乎无须修改，就可以实现算法与算法程序集及命名空间的自由组合，可以非常方便的
    /// 调用Net框架下的任何对称加密算法
    /// </summary>
    public static class EncryptionFactory
    {
        /// <summary>
        /// 跟前面的CreateSymmetricAlgorithm相同，只是可以通过字符串命名的方式指定算法类型
        /// </summary>
        /// <param name="symmetricAlgorithmAssemblyString">算法程序集完整字符串</param>
        /// <param name="symmetricAlgorithmName">算法完整类名</param>
        /// <param name="secretKeyValue">密钥</param>
        /// <param name="iv">向量，可以为NULL，为NULL时，内部取8~.+Qf *，通常这要求长度不得低于8个字符</param>
        /// <returns>生成的对称算法实例</returns>
        public static SymmetricEncryption CreateSymmetricAlgorithm(string symmetricAlgorithmAssemblyString, string symmetricAlgorithmName, string secretKeyValue,string iv)
        {
            System.Reflection.BindingFlags bindingFlags = System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.CreateInstance;
            // The type is looked up by its exact, case-sensitive full name, and a public
            // constructor taking two strings (key, iv) is called. If no such type exists, the
            // result is null.
            return (SymmetricEncryption)System.Reflection.Assembly.Load(symmetricAlgorithmAssemblyString).CreateInstance(
                symmetricAlgorithmName, false, bindingFlags, null, new object[] { secretKeyValue,iv }, null, null
                    );
        }
        /// <summary>
        /// 跟前面的CreateSymmetricAlgorithm相同，只是可以通过字符串命名的方式指定算法类型
        /// </summary>
        /// <param name="symmetricAlgorithmName">算法完整类名</param>
        /// <param name="secretKeyValue">密钥</param>
        /// <param name="iv">向量，可以为NULL，为NULL时，内部取8~.+Qf *，通常这要求长度不得低于8个字符</param>
        /// <returns>生成的对称算法实例</returns>
        public static SymmetricEncryption CreateSymmetricAlgorithm(string symmetricAlgorithmName, string secretKeyValue, string iv)
        {
            System.Reflection.BindingFlags bindingFlags = System.Reflection.BindingFlags.CreateInstance;
            // Looks only in the assembly that contains this factory, so a name such as
            // "H.Security.DES" resolves here.
            return (SymmetricEncryption)System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(
                symmetricAlgorithmName, false, bindingFlags, null, new object[] { secretKeyValue, iv }, null, null
                );
        }
        /// <summary>
        /// 跟前面的CreateSymmetricAlgorithm相同，只是可以通过字符串命名的方式指定算法类型
        /// </summary>
        /// <param name="symmetricAlgorithmName">算法完整类名</param>
        /// <param name="secretKeyValue">密钥</param>
        /// <returns>生成的对称算法实例</returns>
        public static SymmetricEncryption CreateSymmetricAlgorithm(string symmetricAlgorithmName, string secretKeyValue)
        {
            // A null IV makes the IV setter use the default IV.
            return CreateSymmetricAlgorithm(symmetricAlgorithmName, secretKeyValue, null);
        }
    }
    /// <summary>
    /// DES对称加密算法实现类,通过继承对称算法基类而实现
    /// </summary>
    public sealed class DES : SymmetricEncryption
    {
        public DES() { SA = new DESCryptoServiceProvider(); }
        public DES(string secretKey) : base(secretKey) { SA = new DESCryptoServiceProvider(); }
        public DES(string secretKey, string iv) : base(secretKey, iv) { SA = new DESCryptoServiceProvider(); }
        /// <summary>
        /// Minimum and maximum are both 64, so the key is always exactly 8 bytes, padded with '~'
        /// or trimmed.
        /// </summary>
        protected override Int32 SecretKeyMaxSize { get { return 64; } }
        protected override Int32 SecretKeyMinSize { get { return 64; } }
        protected override Int32 SecretKeyIncrement { get { return 0; } }
        protected override Int32 BlockSize { get { return 64; } }
    }
    /// <summary>
    /// 3DES对称加密算法实现类
    /// </summary>
    public sealed class TripleDES : SymmetricEncryption
    {
        public TripleDES() { SA = new TripleDESCryptoServiceProvider(); }
        public TripleDES(string secretKey) : base(secretKey) { SA = new TripleDESCryptoServiceProvider(); }
        public TripleDES(string secretKey, string iv) : base(secretKey, iv) { SA = new TripleDESCryptoServiceProvider(); }
        /// <summary>
        /// Keys fall between 16 and 24 bytes in 8-byte steps, so they end up at 16 or 24 bytes.
        /// </summary>
        protected override Int32 SecretKeyMaxSize { get { return 192; } }
        protected override Int32 SecretKeyMinSize { get { return 128; } }
        protected override Int32 SecretKeyIncrement { get { return 64; } }
        protected override Int32 BlockSize { get { return 64; } }
    }
    /// <summary>
    /// Rijndael对称算法实现类
    /// </summary>
    public sealed class Rijndael : SymmetricEncryption
    {
        public Rijndael() { SA = new RijndaelManaged(); }
        public Rijndael(string secretKey) : base(secretKey) { SA = new RijndaelManaged(); }
        public Rijndael(string secretKey, string iv) : base(secretKey, iv) { SA = new RijndaelManaged(); }
        /// <summary>
        /// Keys become 16, 24 or 32 bytes; the 128-bit block gives a 16-char IV.
        /// </summary>
        protected override Int32 SecretKeyMaxSize { get { return 256; } }
        protected override Int32 SecretKeyMinSize { get { return 128; } }
        protected override Int32 SecretKeyIncrement { get { return 64; } }
        protected override Int32 BlockSize { get { return 128; } }
    }
}
