/*
 * Collects static helpers for hashing, symmetric and RSA encryption, Base64 conversion and
 * certificate reading, plus P/Invoke entry points into native crc.dll, rsac.dll and
 * pcclientdll.dll. Most managed helpers turn a string into bytes with a fixed encoding (UTF-8,
 * GB2312, GBK or Encoding.Default, depending on the method), run a .NET or BouncyCastle primitive,
 * and return Base64 or hex text. Paired encrypt and decrypt methods therefore only interoperate
 * when both sides use the same key format, mode, padding and text encoding. The string hashes
 * share HashAlgorithmBase and Bytes2Str, which produce uppercase hex. The only shared state is
 * certFile, a cache that Read fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Data;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Utilities.Encoders;

namespace MelraFen.Common
{
    /// <summary>
    /// DLL DES加密解密接口
    /// </summary>
    public static class EncryptHelper
    {
        // DES 解密C++
        [DllImport("crc.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr getDecStrData(string Data, string Key);

        // DES 加密C++
        [DllImport("crc.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr getEncStrData(string Data, string Key);

        // RSA 使用私钥加密
        [DllImport("rsac.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EncryptByPrivate(string sourcStr, string key);

        // RSA 使用公钥加密
        [DllImport("rsac.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EncryptByPublic(string sourcStr, string key);

        // RSA 使用私钥解密
        [DllImport("rsac.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr DecryptByPrivate(string sourcStr, string key);

        // RSA 使用公钥解密
        [DllImport("rsac.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr DecryptByPublic(string sourcStr, string key);

        /// <summary>
        /// 解密文件
        /// </summary>
        /// <param name="directory">数据文件的路径</param>
        /// <param name="inFile">加密的文件的路径</param>
        /// <param name="outFile">解密后的文件路径</param>
        /// <returns></returns>
        [DllImport("pcclientdll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int decDataFile(string directory, string inFile, string outFile);

        /// <summary>
        /// 生成文件摘要
        /// </summary>
        /// <param name="XMLFileName"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        [DllImport("crc.dll", CallingConvention = CallingConvention.StdCall,
             BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Ansi)]
        public static extern IntPtr getCRC2(string XMLFileName, StringBuilder Value);

        /// <summary>
        /// 解密明文
        /// </summary>
        /// <param name="m_fileName">待解密文件</param>
        /// <param name="m_data"></param>
        /// <param name="m_key"></param>
        /// <returns></returns>
        [DllImport("crc.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int getDecByte(StringBuilder m_fileName, StringBuilder m_data, StringBuilder m_key);

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="m_fileName">待加密文件</param>
        /// <param name="fileLen">需加密的长度</param>
        /// <param name="m_key"></param>
        /// <param name="m_destfilename"></param>
        /// <returns></returns>
        [DllImport("crc.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int getEncStr(StringBuilder m_fileName, int fileLen, StringBuilder m_key, StringBuilder m_destfilename);

        /// <summary>
        /// md5加密
        /// </summary>
        public static string MD532(string data)
        {
            // MD5 gives 16 bytes, and each is written as two lowercase hex digits, so the result
            // is always 32 characters; for example byte 0xAB becomes "ab". A null data makes the
            // UTF-8 conversion throw.
            MD5 md5 = MD5.Create();
            var result = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            string strHashData = "";

            for (int i = 0; i < result.Length; i++)
                strHashData += result[i].ToString("x2");

            return strHashData.ToLower();
        }

     

        /// <summary>
        /// SHA1加密
        /// </summary> 
        public static string Sha1(this string value)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithm = new SHA1CryptoServiceProvider();
            // SHA1 gives 20 bytes, which HashAlgorithmBase renders as 40 uppercase hex characters.
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// SHA256加密
        /// </summary>
        public static string Sha256(this string filepath)
        {
            if (filepath == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");

            // The argument is a file path, not text. OpenOrCreate means a missing path is created
            // as an empty file and the hash of zero bytes is returned. The 32-byte digest becomes
            // 64 uppercase hex characters.
            Stream str = File.Open(filepath, FileMode.OpenOrCreate);
            var str256 = new SHA256Managed();
            byte[] byt = str256.ComputeHash(str);
            str.Close();
            string hash = Bytes2Str(byt, "{0:X2}");

            return hash;
        }

        /// <summary>
        /// SHA512加密
        /// </summary>
        public static string Sha512(this string value)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithm = new SHA512Managed();
            // SHA512 gives 64 bytes, so the result is 128 uppercase hex characters.
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// HmacSHA1加密
        /// </summary>
        public static string HmacSha1(this string value, string keyVal)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            // Only value is checked up front. The key is the UTF-8 bytes of keyVal, and a null
            // keyVal makes GetBytes throw. HMAC-SHA1 output is 20 bytes, which becomes 40 hex
            // characters.
            var algorithmKey = encoding.GetBytes(keyVal);
            var algorithm = new HMACSHA1(algorithmKey);
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// HmacSHA256加密
        /// </summary>
        public static string HmacSha256(this string value, string keyVal)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithmKey = encoding.GetBytes(keyVal);
            // HMAC-SHA256 output is 32 bytes, which becomes 64 uppercase hex characters.
            var algorithm = new HMACSHA256(algorithmKey);
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// HmacSHA384加密
        /// </summary>
        public static string HmacSha384(this string value, string keyVal)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithmKey = encoding.GetBytes(keyVal);
            // HMAC-SHA384 output is 48 bytes, which becomes 96 uppercase hex characters.
            var algorithm = new HMACSHA384(algorithmKey);
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// HmacSHA512加密
        /// </summary>
        public static string HmacSha512(this string value, string keyVal)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithmKey = encoding.GetBytes(keyVal);
            // HMAC-SHA512 output is 64 bytes, which becomes 128 uppercase hex characters.
            var algorithm = new HMACSHA512(algorithmKey);
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// HmacMd5加密
        /// </summary>
        public static string HmacMd5(this string value, string keyVal)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithmKey = encoding.GetBytes(keyVal);
            // HMAC-MD5 output is 16 bytes, which becomes 32 uppercase hex characters.
            var algorithm = new HMACMD5(algorithmKey);
            return HashAlgorithmBase(algorithm, value, encoding);
        }

        /// <summary>
        /// HmacRIPEMD160加密
        /// </summary>
        public static string HmacRipeMd160(this string value, string keyVal)
        {
            if (value == null)
                throw new ArgumentNullException("未将对象引用设置到对象的实例。");
            var encoding = Encoding.UTF8;
            var algorithmKey = encoding.GetBytes(keyVal);
            // HMAC-RIPEMD160 output is 20 bytes, which becomes 40 uppercase hex characters.
            var algorithm = new HMACRIPEMD160(algorithmKey);
            return HashAlgorithmBase(algorithm, value, encoding);
        }


        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AesEncrypt(string str, string key)
        {
            // The UTF-8 key bytes must number 16, 24 or 32, or setting Key throws; for example a
            // 16-character ASCII key selects AES-128.
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

            // A 16-byte zero IV is used here and in AesDecrypt, so ciphertext only decrypts when
            // both sides use this same IV.
            byte[] iv = new byte[16];

            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(str);


            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.IV = iv;
            rDel.Mode = CipherMode.CBC;

            // ISO10126 always adds padding up to the next 16-byte block. A 5-byte input gives 16
            // bytes (24 Base64 characters), and a 16-byte input gives 32 bytes (44 characters).
            rDel.Padding = PaddingMode.ISO10126;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        
        /// <summary>
        /// Reverses AesEncrypt. The input must be the Base64 of a ciphertext made with the same
        /// key, zero IV, CBC mode and ISO10126 padding, and its length must be a multiple of 16
        /// bytes. Otherwise FromBase64String or TransformFinalBlock throws.
        /// </summary>
        public static string AesDecrypt(string str, string key)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

            byte[] iv = new byte[16];

            byte[] toEncryptArray = Convert.FromBase64String(str);


            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;

            rDel.IV = iv;

            rDel.Mode = CipherMode.CBC;

            rDel.Padding = PaddingMode.ISO10126;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            // The recovered bytes are read as UTF-8, matching the encoding AesEncrypt used.
            return UTF8Encoding.UTF8.GetString(resultArray);
        }


        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="pToEncrypt">待加密字符</param>
        /// <param name="sKey">密钥，且必须为8位</param>
        /// <returns>加密后的字符串</returns>
        public static string DES(string pToEncrypt, string sKey)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);

                // The ASCII key bytes must be exactly 8, or setting Key throws. In ECB mode the IV
                // assigned next is not used, and each 8-byte block is encrypted independently.
                des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = new byte[8];

                des.Mode = CipherMode.ECB;
                MemoryStream ms = new MemoryStream();

                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // FlushFinalBlock writes the padded last block. With the default PKCS7
                    // padding, a 5-byte input yields 8 bytes (12 Base64 characters) and an 8-byte
                    // input yields 16 bytes. ToArray still works after the CryptoStream has closed
                    // the MemoryStream.
                    cs.FlushFinalBlock();
                    cs.Close();
                }

                string str = Convert.ToBase64String(ms.ToArray());
                ms.Close();

                return str;
            }
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="pToDecrypt">待解密的字符串</param>
        /// <param name="sKey">密钥，且必须为8位</param>
        /// <returns>解密后的字符串</returns>
        public static string UNDES(string pToDecrypt, string sKey)
        {
            // The input is decoded from Base64 before anything else, so malformed text throws a
            // FormatException. The decoded length must be a multiple of 8, and the key must match
            // the one given to DES.
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = new byte[8];
                des.Mode = CipherMode.ECB;

                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    cs.FlushFinalBlock();
                    cs.Close();
                }
                // Output bytes are read as UTF-8, mirroring DES.
                string str = Encoding.UTF8.GetString(ms.ToArray());
                ms.Close();

                return str;
            }
        }

        /// <summary>
        ///  3DesEncrypt加密
        /// </summary>
        /// <param name="aStrString"></param>
        /// <param name="aStrKey"></param>
        /// <param name="mode">连续密码本模式</param>
        /// <param name="iv">CBC偏移量</param>
        /// <returns></returns>
        public static string Encrypt3Des(string aStrString, string aStrKey,
                System.Security.Cryptography.CipherMode mode = System.Security.Cryptography.CipherMode.ECB, string iv = "12345678")
        {
            try
            {
                // The key is the UTF-8 bytes of aStrKey and must be 16 or 24 bytes long. Padding
                // is left at the provider default, PKCS7, which matches what Decrypt3Des sets
                // explicitly.
                var tdesProv = new TripleDESCryptoServiceProvider
                {
                    Key = Encoding.UTF8.GetBytes(aStrKey),
                    Mode = mode,
                };

                // The IV is set only for CBC, where the UTF-8 bytes of iv must be 8 long; the
                // default string gives exactly 8. Any other mode leaves the IV as the provider set
                // it.
                if (mode == System.Security.Cryptography.CipherMode.CBC) tdesProv.IV = Encoding.UTF8.GetBytes(iv);

                ICryptoTransform transform = tdesProv.CreateEncryptor();
                byte[] getbyte = Encoding.UTF8.GetBytes(aStrString);

                return Convert.ToBase64String(transform.TransformFinalBlock(getbyte, 0, getbyte.Length));
            }
            catch (Exception)
            {
                // Even empty input encrypts to one padded 8-byte block (12 Base64 characters), so
                // an empty return always means some step failed.
                return string.Empty;
            }
        }
        /// <summary>
        /// 3DesDecrypt DES 解密
        /// </summary>
        /// <param name="aStrString"></param>
        /// <param name="aStrKey"></param>
        /// <param name="mode">连续密码本模式</param>
        /// <param name="iv">CBC偏移量</param>
        /// <returns></returns>
        public static string Decrypt3Des(string aStrString, string aStrKey, CipherMode mode = CipherMode.ECB, string iv = "12345678")
        {
            try
            {

                var tdesProv = new TripleDESCryptoServiceProvider
                {
                    Key = Encoding.UTF8.GetBytes(aStrKey),
                    Mode = mode,
                    Padding = PaddingMode.PKCS7
                };

                // Decryption must use the same key, mode and, for CBC, the same 8-byte IV string
                // as Encrypt3Des.
                if (mode == System.Security.Cryptography.CipherMode.CBC) tdesProv.IV = Encoding.UTF8.GetBytes(iv);

                ICryptoTransform transform = tdesProv.CreateDecryptor();
                string source = "";
                byte[] aStrArrayInput = Convert.FromBase64String(aStrString);

                source = Encoding.UTF8.GetString(transform.TransformFinalBlock(aStrArrayInput, 0, aStrArrayInput.Length));

                return source;
            }
            catch (Exception)
            {
                // Here an empty return can mean a failure or a plaintext that really was empty.
                return string.Empty;
            }
        }

    #region RSA 方法

      /// <summary>
      /// rsa密钥
      /// </summary>
      /// <param name="PubKey"></param>
      /// <param name="PriKey"></param>
      public static void RSAKey(out string PubKey,out string PriKey)
        {
            var rsaKeyPairGenerator = new RsaKeyPairGenerator();

            // Public exponent 65537, a 2048-bit modulus, and a certainty of 25 for the prime tests
            // BouncyCastle runs while generating the factors.
            var RsaKeyGenerationParameters = new RsaKeyGenerationParameters(
                            BigInteger.ValueOf(65537), new SecureRandom(), 2048, 25);

            rsaKeyPairGenerator.Init(RsaKeyGenerationParameters);

            AsymmetricCipherKeyPair asymmetricCipherKeyPair = rsaKeyPairGenerator.GenerateKeyPair();

            AsymmetricKeyParameter asymmetricKeyParameter = asymmetricCipherKeyPair.Public;

            AsymmetricKeyParameter asymmetricKeyParameter1 = asymmetricCipherKeyPair.Private;

            // The public key is encoded as a DER SubjectPublicKeyInfo and the private key as a
            // PKCS#8 PrivateKeyInfo, both in Base64. These are the formats RSAPub, UnRSAPub,
            // RSAPri, UnRSAPri, RSASign and RSAVerify parse, so the output can be passed to them
            // directly.
            SubjectPublicKeyInfo subjectPublicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(asymmetricKeyParameter);

            PrivateKeyInfo privateKeyInfo = PrivateKeyInfoFactory.CreatePrivateKeyInfo(asymmetricKeyParameter1);

            Asn1Object asn1ObjectPublic = subjectPublicKeyInfo.ToAsn1Object();

            byte[] publicInfoByte = asn1ObjectPublic.GetEncoded();

            Asn1Object asn1ObjectPrivate = privateKeyInfo.ToAsn1Object();

            byte[] privateInfoByte = asn1ObjectPrivate.GetEncoded();

            PubKey = Convert.ToBase64String(publicInfoByte);

            PriKey = Convert.ToBase64String(privateInfoByte);
        }

        /// <summary>
        /// RSA加密(公钥) 
        /// </summary>
        /// <param name="encryptString"></param>
        /// <param name="PublicKey"></param>
        /// <returns></returns>
        public static string RSAPub(string encryptString, string PublicKey )
        {
            var asn1ObjectPublic = Asn1Object.FromByteArray(Convert.FromBase64String(PublicKey));

            var asymmetricKeyParameter = PublicKeyFactory.CreateKey(SubjectPublicKeyInfo.GetInstance(asn1ObjectPublic));

            // RsaEngine applies the bare RSA operation with no padding. The UTF-8 input must fit
            // in one block, at most 255 bytes for a 2048-bit key, or ProcessBlock throws. The
            // output is padded to the full 256 bytes, which is 344 Base64 characters.
            var asymmeticBlockCipher = new RsaEngine();

            asymmeticBlockCipher.Init(true, asymmetricKeyParameter);

            byte[] DataToEncrypt = Encoding.UTF8.GetBytes(encryptString);

           var outBytes = asymmeticBlockCipher.ProcessBlock(DataToEncrypt, 0, DataToEncrypt.Length);

           return Convert.ToBase64String(outBytes);
        }
        /// <summary>
        /// RSA加密（私钥）
        /// </summary>
        /// <param name="encryptString"></param>
        /// <param name="PrivateKey"></param>
        /// <returns></returns>
        public static string RSAPri(string encryptString, string PrivateKey)
        {
            var asn1ObjectPrivate = Asn1Object.FromByteArray(Convert.FromBase64String(PrivateKey));

            var asymmetricPrivateKeyParameter = PrivateKeyFactory.CreateKey(PrivateKeyInfo.GetInstance(asn1ObjectPrivate));

            var asymmeticBlockCipher = new RsaEngine();

            // Running the engine in encrypt mode with the private key applies the private
            // exponent. The result is meant for UnRSAPub, and the same one-block size limit as
            // RSAPub applies.
            asymmeticBlockCipher.Init(true, asymmetricPrivateKeyParameter);

            byte[] DataToEncrypt = Encoding.UTF8.GetBytes(encryptString);

            var outBytes = asymmeticBlockCipher.ProcessBlock(DataToEncrypt, 0, DataToEncrypt.Length);

            return Convert.ToBase64String(outBytes);
        }

        /// <summary>
        /// RSA解密(私钥)
        /// </summary>
        /// <param name="decryptString"></param>
        /// <param name="PrivateKey"></param>
        /// <returns></returns>
        public static string UnRSAPri(string decryptString,string PrivateKey)
        {
            var asn1ObjectPrivate = Asn1Object.FromByteArray(Convert.FromBase64String(PrivateKey));

            var asymmetricKeyParameter = PrivateKeyFactory.CreateKey(PrivateKeyInfo.GetInstance(asn1ObjectPrivate));

            var asymmetricCipherKeyPair = new RsaEngine();

            // Decrypt mode with the private key reverses RSAPub. The bare engine returns the
            // number's bytes without leading zero bytes, which text from RSAPub does not start
            // with, so the original UTF-8 string comes back.
            asymmetricCipherKeyPair.Init(false, asymmetricKeyParameter);

            byte[] DataToDecrypt = Convert.FromBase64String(decryptString);

            return Encoding.UTF8.GetString(asymmetricCipherKeyPair.ProcessBlock(DataToDecrypt, 0, DataToDecrypt.Length));
        }
        /// <summary>
        /// RSA解密(公钥)
        /// </summary>
        /// <param name="decryptString"></param>
        /// <param name="PublicKey"></param>
        /// <returns></returns>
        public static string UnRSAPub(string decryptString, string PublicKey)
        {
            var asn1ObjectPublic = Asn1Object.FromByteArray(Convert.FromBase64String(PublicKey));

            var asymmetricKeyParameter = PublicKeyFactory.CreateKey(SubjectPublicKeyInfo.GetInstance(asn1ObjectPublic));

            var asymmetricCipherKeyPair = new RsaEngine();

            // Decrypt mode with the public key reverses RSAPri. The input must be at most one
            // modulus-sized block, 256 bytes for the 2048-bit keys from RSAKey.
            asymmetricCipherKeyPair.Init(false, asymmetricKeyParameter);

            byte[] DataToDecrypt = Convert.FromBase64String(decryptString);

            return Encoding.UTF8.GetString(asymmetricCipherKeyPair.ProcessBlock(DataToDecrypt, 0, DataToDecrypt.Length));
        }






        /// <summary>
        /// 计算哈希值
        /// </summary>
        /// <param name="strSource">原始数据字符串</param>
        /// <param name="HashData">哈希数据</param>
        /// <returns>成功返回true 失败返回false</returns>
        public static bool GetHash(string strSource, ref Byte[] HashData)
        {
            //从字符串中取得Hash描述   
            try
            {
                Byte[] Buffer;
                // The local named MD5 actually holds SHA1. The text is encoded as GB2312, and
                // HashData receives the 20-byte digest. The method either returns true or
                // rethrows, so it never returns false.
                HashAlgorithm MD5 = HashAlgorithm.Create("SHA1");
                Buffer = System.Text.Encoding.GetEncoding("GB2312").GetBytes(strSource);
                HashData = MD5.ComputeHash(Buffer);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool GetHash(string strSource, ref string strHashData)
        {
            try
            {
                //从字符串中取得Hash描述
                Byte[] Buffer, HashData;
                HashAlgorithm MD5 = HashAlgorithm.Create("SHA1");
                Buffer = System.Text.Encoding.GetEncoding("GB2312").GetBytes(strSource);
                HashData = MD5.ComputeHash(Buffer);
                // The 20-byte SHA1 digest becomes 28 Base64 characters.
                strHashData = System.Convert.ToBase64String(HashData);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算文件的哈希值
        /// </summary>
        /// <param name="objFile">要计算哈希值的文件</param>
        /// <param name="HashData">哈希值</param>
        /// <returns>返回bool值，成功返回true， 失败返回false</returns>
        public static bool GetHash(FileStream objFile, ref Byte[] HashData)
        {
            try
            {
                HashAlgorithm Hash = HashAlgorithm.Create("SHA1");
                // Hashing reads from the stream's current position to its end. The caller's stream
                // is then closed, so it cannot be reused after this call.
                HashData = Hash.ComputeHash(objFile);
                objFile.Close();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool GetHash(FileStream objFile, ref string strHashData)
        {
            try
            {
                Byte[] HashData;
                HashAlgorithm Hash = HashAlgorithm.Create("SHA1");
                HashData = Hash.ComputeHash(objFile);
                objFile.Close();
                // Same as the byte overload, but the digest is returned as 28 Base64 characters,
                // and the caller's stream is likewise closed.
                strHashData = System.Convert.ToBase64String(HashData);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// SHA1withRSA算法签名
        /// </summary>
        /// <param name="data">待签名字符串</param>
        /// <param name="privateKey">私钥</param>
        /// <param name="hashAlgorithm">签名的哈希算法</param>
        /// <returns>签名后的字符串</returns>
        public static String RSASign(String data, String privateKey, String hashAlgorithm = "SHA1withRSA", String encoding = "UTF-8")
        {
            RsaKeyParameters privateKeyParam = null;
            try
            {
                // The private key must be Base64 of PKCS#8 DER, the format RSAKey produces.
                privateKeyParam = (RsaKeyParameters)PrivateKeyFactory.CreateKey(System.Convert.FromBase64String(privateKey));
            }
            catch (Exception ex)
            {
               string   mess= ex.Message;
            }
            // hashAlgorithm is a BouncyCastle signer name such as "SHA256withRSA", and data is
            // encoded with the named encoding. A 2048-bit key gives a 256-byte signature, which is
            // 344 Base64 characters.
            ISigner sig = SignerUtilities.GetSigner(hashAlgorithm);
            sig.Init(true, privateKeyParam);
            byte[] dataBytes = Encoding.GetEncoding(encoding).GetBytes(data);
            sig.BlockUpdate(dataBytes, 0, dataBytes.Length);
            return System.Convert.ToBase64String(sig.GenerateSignature());
        }

        public static bool RSAVerify(String data, String publicKeyJava, String signature, String hashAlgorithm = "SHA1withRSA", String encoding = "UTF-8")
        {
            // The public key must be Base64 of a DER SubjectPublicKeyInfo. Verification only
            // succeeds when hashAlgorithm and encoding match the ones used by RSASign. A
            // mismatched signature returns false, but malformed Base64 throws.
            RsaKeyParameters publicKey = (RsaKeyParameters)PublicKeyFactory.CreateKey(System.Convert.FromBase64String(publicKeyJava));
            ISigner sig = SignerUtilities.GetSigner(hashAlgorithm);
            sig.Init(false, publicKey);
            byte[] dataBytes = Encoding.GetEncoding(encoding).GetBytes(data);
            sig.BlockUpdate(dataBytes, 0, dataBytes.Length);
            byte[] signBytes = System.Convert.FromBase64String(signature);
            return sig.VerifySignature(signBytes);
        }
        #endregion

        #region Base64

        /// <summary>
        /// Base64加密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Base64(this string value)
        {
            // UTF-8 bytes to Base64; for example "abc" becomes "YWJj".
            byte[] bytes = Encoding.UTF8.GetBytes(value);

            return Convert.ToBase64String(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Base64解密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string UnBase64(this string value)
        {
            // Input that is not valid Base64 throws a FormatException, and the decoded bytes are
            // read as UTF-8.
            byte[] bytes = Convert.FromBase64String(value);

            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// base64文件对象
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string Base64File(string fileName)
        {
            // FileMode.Open throws if the file is missing. The buffer is sized from the file
            // length, so the whole file goes into one array before encoding.
            FileStream files = new FileStream(fileName, FileMode.Open);

            byte[] by = new byte[files.Length];

            files.Read(by, 0, by.Length);

            string str = Convert.ToBase64String(by);

            files.Close();

            return str;
        }

        /// <summary>
        /// 反文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="content"></param>
        public static void UnBase64File(string fileName, string content)
        {
            // FileMode.Create replaces an existing file or makes a new one with the decoded bytes.
            byte[] by = Convert.FromBase64String(content);

            using (FileStream str = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                str.Write(by, 0, by.Length);
                str.Flush();
            }
        }

        public static string Base64Encrypt(string value)
        {
            // This pair uses Encoding.Default rather than UTF-8, so for non-ASCII text the result
            // can differ from Base64 and UnBase64. Text must be decoded with the method from the
            // same pair.
            return Convert.ToBase64String(Encoding.Default.GetBytes(value));
        }
        public static string Base64Decrypt(string ciphervalue)
        {
            return Encoding.Default.GetString(Convert.FromBase64String(ciphervalue));
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 16进制字符串转换为字节数组
        /// </summary>
        /// <param name="source">16进制字符串</param>
        /// <returns>字节数组</returns>
        private static byte[] Str2Bytes(this string source)
        {
            // Spaces are removed first, then each two-character pair is read as one hex byte; for
            // example "0A FF" becomes "0AFF", giving 0x0A and 0xFF. An odd remaining length makes
            // the last Substring throw.
            source = source.Replace(" ", "");
            var buffer = new byte[source.Length / 2];
            for (var i = 0; i < source.Length; i += 2) buffer[i / 2] = Convert.ToByte(source.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// 字节组转16进制字符串
        /// </summary>
        /// <param name="source">字节组</param>
        /// <param name="formatStr">格式</param>
        /// <returns>string</returns>
        private static string Bytes2Str(this IEnumerable<byte> source, string formatStr = "{0:X2}")
        {
            // Each byte is formatted with formatStr; with the default "{0:X2}", byte 10 becomes
            // "0A", so n bytes always give 2n characters.
            var builder = new StringBuilder();
            foreach (var item in source)
            {
                builder.AppendFormat(formatStr, item);
            }
            return builder.ToString();
        }

        /// <summary>
        /// 转换成16字节组
        /// </summary>
        /// <param name="strVal"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        private static byte[] FormatByte(this string strVal, Encoding encoding)
        {
            // Takes the first 16 characters of the UTF-8 Base64 text, uppercases them and encodes
            // them. The input needs at least 10 UTF-8 bytes, since fewer give under 16 Base64
            // characters and Substring throws.
            return encoding.GetBytes(Base64(strVal).Substring(0, 16).ToUpper());
        }

        /// <summary>
        /// HashAlgorithm封装
        /// </summary>
        /// <param name="hashAlgorithmObj">HashAlgorithm对象</param>
        /// <param name="source"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        private static string HashAlgorithmBase(HashAlgorithm hashAlgorithmObj, string source, Encoding encoding)
        {
            // Shared by the string hashes: encode the text, hash it once, and return uppercase
            // hex, so the output length is twice the digest size.
            byte[] bytes = encoding.GetBytes(source);
            byte[] buffer = hashAlgorithmObj.ComputeHash(bytes);
            return Bytes2Str(buffer, "{0:X2}");
        }

        #endregion




        #region DES C++ 解密加密

            // 加密
            public static string Des(string value, string keyVal)
        {
            string Value = "";

            try
            {
                // Calls crc.dll. A null pointer from the native side produces an empty string.
                // Otherwise the text is copied as ANSI up to its first NUL.
                IntPtr p = getEncStrData(value, keyVal);

                if (p != IntPtr.Zero)
                {
                    Value = Marshal.PtrToStringAnsi(p);
                }
            }
            catch (System.Exception ex)
            {
                // Only the message is kept in the new exception, and the original exception type
                // is not passed on.
                throw new Exception(ex.Message);
            }

            return Value;
        }

        // 解密
        public static string UnDes(string value, string keyVal)
        {
            string Value = "";

            try
            {
                IntPtr p = getDecStrData(value, keyVal);

                if (p != IntPtr.Zero)
                {
                    Value = Marshal.PtrToStringAnsi(p);
                }
            }
            catch
            {
                // Any failure of the native call is replaced by this fixed message.
                throw new Exception("C++ DES解密引用错误");
            }

            return Value;
        }


        #endregion



        #region 证书转换

        /// <summary>
        /// Cache shared by Read: empty means nothing has been loaded yet. Once set, it holds the
        /// certificate text from the first successful Read.
        /// </summary>
        static string certFile = string.Empty;

        /// <summary>
        /// 方式加载证书 .pem
        /// </summary>
        /// <param name="cerPath"></param>
        /// <returns></returns>
        public static string GetCertFromCerFile(string cerPath)
        {
            try
            {
                // Any exception, such as a missing file, becomes a null return.
                return Read(cerPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 读取证书.pem文件（将各行拼接成一个字符串）
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string Read(string path)
        {
            // Only the first call reads a file. Every later call returns the cached text whatever
            // path it is given.
            if (string.IsNullOrEmpty(certFile))
            {
                StreamReader sr = new StreamReader(path, Encoding.Default);
                String line = "";
                string data = "";
                while ((line = sr.ReadLine()) != null)
                {
                    // Lines are joined with no separator, so any header, body and footer lines of
                    // the file run together in one string.
                    data += line.ToString();
                }

                // Round-tripping through GBK replaces any character GBK cannot represent with '?'.
                data = System.Text.Encoding.GetEncoding("GBK").GetString(
                    System.Text.Encoding.GetEncoding("GBK").GetBytes(data));

                certFile = data;
            }
            return certFile;
        }

        /// <summary>
        /// 方式加载证书 .pem
        /// </summary>
        /// <param name="cerPath"></param>
        /// <returns></returns>
        public static byte[] GetCertFromCerFileToByte(string cerPath)
        {
            try
            {
                return ReadToByte(cerPath);
            }
            catch (Exception ex)
            {
                // The failure is logged and null is returned instead of throwing.
                CommonFun.Log("生成签名文件失败", ex.ToString());
                return null;
            }
        }


        /// <summary>
        /// 读取证书.pem文件（将各行拼接后转为字节数组）
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadToByte(string path)
        {
            // Unlike Read, this is not cached: the file is read again on every call, and lines are
            // joined without separators.
            StreamReader sr = new StreamReader(path, Encoding.Default);
            String line = "";
            string data = "";
            while ((line = sr.ReadLine()) != null)
            {
                data += line.ToString();
            }

            sr.Close();
            // The joined text is returned as GBK bytes, so the byte count depends on GBK, for
            // example two bytes for most Chinese characters.
            var str = System.Text.Encoding.GetEncoding("GBK").GetBytes(data);

            return str;
        }
        #endregion

    }
}
