/*
 * Supplies the cryptography the bootstrapper uses: hybrid RSA plus Rijndael encryption for a
 * public key held in resources, signature checks against a second resource key, SHA-256 hashing, a
 * password-derived Rijndael object, and Windows DPAPI protection of settings values. EncryptFile
 * and EncryptString funnel into EncryptBytes, which draws a fresh symmetric key and IV on every
 * call and wraps them with RSA. The DPAPI pair shares entropy built once in the constructor from
 * the assembly's GUID attribute. Values protected by EncryptIniValue therefore unprotect only for
 * the same Windows user and the same assembly GUID. One shared instance is handed out through
 * Instance.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Web;
using GaldaLor.Synergy.BootStrap.Properties;

namespace GaldaLor.Synergy.BootStrap
{
    public class Crypto
    {
        private Crypto()
        {
            Assembly assembly = GetType().Assembly;
            string guid = AssemblyUtil.Instance.GetAssemblyGUID(assembly);
            // The GUID string's UTF-16 bytes become the entropy passed to every Protect and
            // Unprotect call below.
            byte[] rgbKey = System.Text.Encoding.Unicode.GetBytes(guid);

            bytes = rgbKey;
        }

        private static Crypto instance = null;
        private static System.Object objLock = new System.Object();

        public static Crypto Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new Crypto();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Both keys are RSA key XML read from the assembly resources, and each method parses them
        /// again with FromXmlString.
        /// </summary>
        public string XmlPublicKeyMCL
        {
            get { return Resources.MCL_PUBLIC_KEY_XML; }
        }

        public string XmlPublicKeyCCL
        {
            get { return Resources.CCL_PUBLIC_KEY_XML; }
        }

        public string EncryptFileForMCL(string fileName)
        {
            return EncryptFile(fileName, XmlPublicKeyMCL);
        }

        public string EncryptFile(string fileName, string xmlKey)
        {
            // Reads the whole file as text; closing the reader also closes the stream.
            // EncryptString then re-encodes the text as UTF-8.
            System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            string strData = sr.ReadToEnd();
            sr.Close();

            return EncryptString(strData, xmlKey);
        }

        public string EncryptStringForMCL(string data)
        {
            return EncryptString(data, XmlPublicKeyMCL);
        }

        public string EncryptString(string data, string xmlKey)
        {
            byte[] byteData = System.Text.Encoding.UTF8.GetBytes(data);

            return EncryptBytes(byteData, xmlKey);
        }

        /// <summary>
        /// The output is three Base64 blocks: the RSA-wrapped IV, a CRLF, the RSA-wrapped key, a
        /// CRLF, then the Rijndael ciphertext with no trailing newline. A reader splits on CRLF,
        /// RSA-decrypts the first two blocks with the private key and uses them to decrypt the
        /// third.
        /// </summary>
        public string EncryptBytes(Byte[] byteData, string xmlKey)
        {
            string salvage = "";

            RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create();
            rsa.FromXmlString(xmlKey);

            SymmetricAlgorithm sa = Rijndael.Create();
            sa.GenerateIV();
            sa.GenerateKey();

            // Passing false selects PKCS#1 v1.5 padding rather than OAEP, and the decrypting side
            // must make the same choice.
            Byte[] encryptedIV = rsa.Encrypt(sa.IV, false);
            Byte[] encryptedKey = rsa.Encrypt(sa.Key, false);

            //save encrypted IV and Key
            salvage += Convert.ToBase64String(encryptedIV) + "\r\n";
            salvage += Convert.ToBase64String(encryptedKey) + "\r\n";

            ICryptoTransform ict = sa.CreateEncryptor();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);

            cs.Write(byteData, 0, byteData.Length);
            // FlushFinalBlock writes the padded last block; reading the MemoryStream before this
            // would lose the tail of the ciphertext.
            cs.FlushFinalBlock();

            Byte[] bytesDone = ms.ToArray();

            ms.Close();
            cs.Close();

            salvage += Convert.ToBase64String(bytesDone);

            return salvage;
        }

        public bool ValidateHashFromCCL(string data, Byte[] byteSignedHash)
        {
            RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create();
            SHA1CryptoServiceProvider hasher = new SHA1CryptoServiceProvider();

            // data arrives URL-encoded and is decoded to bytes before SHA-1 hashing, so the
            // signature must cover those decoded bytes.
            Byte[] byteData = HttpUtility.UrlDecodeToBytes(data);

            bool passed = false;

            rsa.FromXmlString(XmlPublicKeyCCL);

            try
            {
                Byte[] hash = hasher.ComputeHash(byteData);
                passed = rsa.VerifyHash(hash, null, byteSignedHash);
            }
            catch
            {
                // Any exception during hashing or verification counts as a failed check.
                passed = false;
            }

            return passed;
        }

        /// <summary>
        /// Performs only the RSA step, with PKCS#1 v1.5 padding; xmlKey must include the private
        /// parameters. Any failure, such as a wrong key or damaged input, returns null instead of
        /// throwing.
        /// </summary>
        public Byte[] DecryptBytes(Byte[] encryptByteData, string xmlKey)
        {
            RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create();
            rsa.FromXmlString(xmlKey);

            Byte[] sa = null;

            try
            {
                sa = rsa.Decrypt(encryptByteData, false);
            }
            catch
            {
                sa = null;	// decrypt failure
            }

            return sa;
        }


        public Byte[] ComputeHash(string strData)
        {
            // Text is hashed as its UTF-8 bytes.
            Byte[] byteData = System.Text.Encoding.UTF8.GetBytes(strData);
            return ComputeHash(byteData);
        }

        /// <summary>
        /// SHA-256 yields 32 bytes; null input gives null instead of a hash.
        /// </summary>
        public Byte[] ComputeHash(Byte[] byteData)
        {
            Byte[] hash = null;

            if (byteData != null)
            {
                SHA256Managed mySHA256 = (SHA256Managed)SHA256.Create();
                hash = mySHA256.ComputeHash(byteData);
            }

            return hash;
        }

        public string ComputeHashString(string data)
        {
            // The 32 hash bytes become a 44-character Base64 string.
            Byte[] hash = ComputeHash(data);

            string hashString = Convert.ToBase64String(hash);
            return hashString;
        }

        /// <summary>
        /// A null or empty password gives a random key and IV. Otherwise the same password always
        /// yields the same key and IV, so data encrypted with it can be decrypted later by calling
        /// this again.
        /// </summary>
        public SymmetricAlgorithm CreateSymmetricCrypto(string password)
        {
            SymmetricAlgorithm symmetricCrypto = Rijndael.Create();

            if (string.IsNullOrEmpty(password))
            {
                symmetricCrypto.GenerateIV();
                symmetricCrypto.GenerateKey();
            }
            else
            {
                char[] charPassword = password.ToCharArray();
                var ub1 = charPassword.GetUpperBound(0);

                byte[] baPassword = new byte[ub1 + 1];
                int icntr;
                for (icntr = 0; icntr <= ub1; ++icntr)
                {
                    // Each char is narrowed to its low 8 bits, so 'A' (U+0041) becomes 0x41, and
                    // characters above U+00FF lose their high byte.
                    baPassword[icntr] = (byte)charPassword[icntr];
                }

                SHA512Managed mySHA512 = (SHA512Managed)SHA512.Create();
                // SHA-512 gives 64 bytes, enough for the 32-byte key and 16-byte IV below with 16
                // left unused. A 32-byte key selects 256-bit Rijndael, and a 16-byte IV matches
                // its default 128-bit block.
                Byte[] hash = mySHA512.ComputeHash(baPassword);

                // The first 32 bytes are used for the key
                Byte[] baKey = new Byte[32];
                // The next 16 bytes are used for the IV
                Byte[] baIV = new Byte[16];

                for (int i = 0; i <= 31; ++i)
                {
                    baKey[i] = hash[i];
                }

                for (int i = 0; i <= 15; ++i)
                {
                    baIV[i] = hash[i + 32];
                }

                symmetricCrypto.Key = baKey;
                symmetricCrypto.IV = baIV;
            }

            return symmetricCrypto;
        }


        private byte[] bytes;
        /// <summary>
        /// Converts the value to UTF-16 bytes, protects them with DPAPI for the current user plus
        /// the shared entropy, and returns Base64. Null or empty input, or any failure along the
        /// way, returns null instead of throwing.
        /// </summary>
        public string EncryptIniValue(string value)
        {
            string result = null;

            if (!String.IsNullOrEmpty(value))
            {
                Byte[] arrayValue = null;

                try
                {
                    arrayValue = System.Text.Encoding.Unicode.GetBytes(value);
                }
                catch
                {
                    arrayValue = null;
                }

                if (arrayValue != null && arrayValue.Length > 0)
                {
                    Byte[] encryptedArrayValue = null;

                    try
                    {
                        encryptedArrayValue = ProtectedData.Protect(arrayValue, bytes, DataProtectionScope.CurrentUser);
                    }
                    catch
                    {
                        encryptedArrayValue = null;
                    }

					if (encryptedArrayValue != null && encryptedArrayValue.Length > 0)
					{
						result = Convert.ToBase64String(encryptedArrayValue);
					}
                }
            }

            return result;
        }

        /// <summary>
        /// Reverses EncryptIniValue: Base64 decode, DPAPI unprotect with the same entropy, then
        /// UTF-16 decode. Bad Base64, data protected by another user or with other entropy, and an
        /// empty result all give null.
        /// </summary>
        public string DecryptIniValue(string encryptedValue)
        {
            string result = null;

            if (!String.IsNullOrEmpty(encryptedValue) && encryptedValue.Length > 0)
            {
                Byte[] encrypytedArray = null;

                try
                {
                    encrypytedArray = Convert.FromBase64String(encryptedValue);
                }
                catch
                {
                    encrypytedArray = null;
                }

                if (encrypytedArray != null && encrypytedArray.Length > 0)
                {
                    Byte[] decryptedArray = null;

                    try
                    {
                        decryptedArray = ProtectedData.Unprotect(encrypytedArray, bytes, DataProtectionScope.CurrentUser);
                    }
                    catch
                    {
                        decryptedArray = null;
                    }

                    if (decryptedArray != null && decryptedArray.Length > 0)
                    {
                        try
                        {
                            result = System.Text.Encoding.Unicode.GetString(decryptedArray);
                        }
                        catch
                        {
                            result = null;
                        }
                    }

                }

            }

            return result;
        }
    }
}
