/*
 * Fixes the shared Rijndael wrapper at a 128-bit key and block; each call builds a new instance
 * and hashes the password again.
 */
using System.Security.Cryptography;

namespace Utilities {
  public static class AesCipher128 {
    private const int C_KeySize = 128;
    
    public static string Encrypt(string sText, string sPW) {
      AesCipher ct = new AesCipher(C_KeySize, sPW);
      return ct.EncryptString(sText);
    }

    public static string Decrypt(string sCipherText, string sPW) {
      AesCipher ct = new AesCipher(C_KeySize, sPW);
      return ct.DecryptString(sCipherText);
    }
  }
} // namespace
