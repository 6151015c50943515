using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Utilities {
  public static class CryptoUtils {
    private const string C_CryptPassword = "<CRYPT-PASSWORD>";

    /// <summary>
    /// Returns the hash of any given string in any given mode. (e.g. md5, sha1, sha1 with salt).
    /// </summary>
    /// <param name="sStrToHash">string</param>
    /// <param name="mode">hash mode</param>
    /// <returns>A string with the hash.</returns>
    public static string GetHash(string  sStrToHash, eHashMode mode) {
      if (sStrToHash == null || sStrToHash.Length == 0) {
        return string.Empty;
      }
      // Encoding.Default varies by runtime and system code page, so non-ASCII input can hash
      // differently across machines.
      byte[]  input  = Encoding.Default.GetBytes(sStrToHash);
      byte[]  output = null;

      switch (mode) {
      case eHashMode.MD5:
        using (MD5 md5 = MD5.Create()) {
          output = md5.ComputeHash(input);
        }
        break;
      case eHashMode.SHA1:
        using (SHA1 sha1 = SHA1.Create()) {
          output = sha1.ComputeHash(input);
        }
        break;
      case eHashMode.SHA256:
        using (SHA256 sha256 = SHA256.Create()) {
          output = sha256.ComputeHash(input);
        }
        break;
      case eHashMode.SHA384:
        using (SHA384 sha384 = SHA384.Create()) {
          output = sha384.ComputeHash(input);
        }
        break;
      case eHashMode.SHA512:
        using (SHA512 sha512 = SHA512.Create()) {
          output = sha512.ComputeHash(input);
        }
        break; 
      case eHashMode.RIPEMD160:
        using (RIPEMD160 ripemd160 = RIPEMD160.Create()) {
          output = ripemd160.ComputeHash(input);
        }
        break; 
      }
      // An unlisted mode leaves output null and yields an empty string.
      if (output != null) {
        // Lowercase hex with two chars per byte, so SHA-256 gives 64 chars.
        return output.ByteToHex(false);   // false, weil input-case-Sensitiv
      }
      return string.Empty;
    }

    private static bool VerifyHash(string sInput, string sHash, eHashMode mode) {
      // Hash the input.
      string hashOfInput = GetHash(sInput, mode);

      // Create a StringComparer an compare the hashes.
      if (sInput == string.Empty || sHash == string.Empty) {
        // Empty input or an empty hash never matches, even though empty input hashes to an empty
        // string.
        return false;
      }
      return System.StringComparer.OrdinalIgnoreCase.Compare(hashOfInput, sHash) == 0;     // gross-/Kleinschreibung egal
    }

    // AES-128 Ver-/Entschluesseln mit Passwort
    public static string DecryptString_AES(string s) {
      return AesCipher128.Decrypt(s, CryptoUtils.C_CryptPassword);
    }

    // AES-128 Ver-/Entschluesseln mit Passwort
    public static string EncryptString_AES(string s) {
      // The output opens only with DecryptString_AES, since both use the same fixed password.
      return AesCipher128.Encrypt(s, CryptoUtils.C_CryptPassword);
    }

    /// <summary>
    /// Converts a byte array into a hex string.
    /// </summary>
    /// <param name="bytes">The byte array.</param>
    /// <param name="bUpperCase">Flag for upper or lower case chars.</param>
    /// <returns>A string with the hex digits.</returns>
    public static string ByteToHex(this byte[] bytes, bool bUpperCase) {
      // Two hex digits per byte, so {0x0A, 0xFF} gives "0aff" or "0AFF"; an empty array gives an
      // empty string.
      StringBuilder sb = new StringBuilder(bytes.Length * 2);
      for (int i = 0; i < bytes.Length; i++) {
        sb.Append(bytes[i].ToString(bUpperCase ? "X2" : "x2"));     // X = uppercase, x = lowercase,
      }
      return sb.ToString();
    }
  } // Class CryptoUtils
} // namespace
