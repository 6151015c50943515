/*
 * Encrypts and decrypts UTF-8 text with a Rijndael key derived from a password, in CBC mode with
 * PKCS7 padding, and passes ciphertext as Base64. The constructor hashes the password once with
 * SHA-256. Each call then builds a fresh transform from that hash through GetCryptoTransform, so a
 * text only decrypts with the same key size and password that encrypted it.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Utilities {
  internal class AesCipher {
    private int      _iKeySize = 256;
    private string   _sPW      = "";
    private eHashMode _hashMode = eHashMode.SHA256;

    /// <summary>
    /// Any key size other than 128 or 256 is ignored, and the default of 256 stays.
    /// </summary>
    public AesCipher(int iKeySize, string sPW) {
      if ((iKeySize == 128)||(iKeySize == 256)) {
        this._iKeySize = iKeySize;
      }
      this._sPW = CryptoUtils.GetHash(sPW, _hashMode);
    }

    public string EncryptString(string sText) {
      string result = sText;
      using (MemoryStream ms = new MemoryStream()) {
        using (ICryptoTransform encryptor = GetCryptoTransform(this._sPW, null)) {
          using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write)) {
            byte[] byteText = Encoding.UTF8.GetBytes(sText);
            cs.Write(byteText, 0, byteText.Length);
            // Writes the final padded block before the buffer is read; without it the last block
            // would be missing from the Base64 result.
            cs.FlushFinalBlock();
            result = Convert.ToBase64String(ms.ToArray());   // Default
          }
        }
      }
      return result;
    }

    public string DecryptString(string sCipherText) {
      byte[] cipherTextBytes = Convert.FromBase64String(sCipherText);
      using (MemoryStream ms = new MemoryStream(cipherTextBytes)) {
        using (ICryptoTransform decryptor = GetCryptoTransform(this._sPW, cipherTextBytes)) {
          using (CryptoStream cs = new CryptoStream(ms,decryptor,CryptoStreamMode.Read)) {
            // The padded ciphertext is never shorter than the plaintext, so this buffer can hold
            // the result; the count returned by Read limits the decoded string.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            int decryptedCount = cs.Read(plainTextBytes, 0, plainTextBytes.Length);
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedCount);
          }
        }
      }
    }

    private ICryptoTransform GetCryptoTransform(string sPW, byte[] byteCipherTxt) {
      // Bytes per key, e.g. 256 / 8 = 32; the same count sizes the IV, which has to match the
      // block size set below.
      int iKeySize = this._iKeySize / 8;
      string sIV = "";
      for (int i=1;i<=iKeySize;i++) { sIV += "a"; }
      byte[]  byteIV      = System.Text.Encoding.UTF8.GetBytes(sIV);  
      byte[]  byteKeySalt = new PasswordDeriveBytes(sPW, null).GetBytes(this._iKeySize / 8);
      RijndaelManaged rijndaelManaged = new RijndaelManaged();
      rijndaelManaged.Mode      = CipherMode.CBC;
      rijndaelManaged.Padding   = PaddingMode.PKCS7;
      // The block size follows the key size, so a 128-bit setting gives 16-byte blocks and IV, and
      // 256 gives 32.
      rijndaelManaged.BlockSize = this._iKeySize;
      // The ciphertext argument only selects the direction; its bytes are not read here.
      if (byteCipherTxt == null) {      // encrypt
        return rijndaelManaged.CreateEncryptor(byteKeySalt, byteIV);
      } else {                          // decrypt
        return rijndaelManaged.CreateDecryptor(byteKeySalt, byteIV);
      }
    }
  }
} // namespace
