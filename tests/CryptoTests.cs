/*
 * Checks that the AES helpers round-trip text under a password, that the hash helper gives hex
 * digests, that wrong input to decryption throws, and that GD_Password_Utils encodes passwords
 * only when PASSWORDENCODED=1 is set.
 */
using System;
using System.Security.Cryptography;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Encryption and hashes, password encoding.
    /// </summary>
    public class CryptoTests : TestEnv
    {
        [Fact]
        public void AesRoundTripsAndHashesGiveTheKnownDigests()
        {
            string s128 = AesCipher128.Encrypt("Geheimnis ä", "pw");
            string s256 = AesCipher256.Encrypt("Geheimnis ä", "pw");
            // The 128-bit and 256-bit ciphers give different output for the same text and
            // password.
            Assert.NotEqual(s128, s256);
            Assert.Equal("Geheimnis ä", AesCipher128.Decrypt(s128, "pw"));
            Assert.Equal("Geheimnis ä", AesCipher256.Decrypt(s256, "pw"));
            Assert.Equal("Text", CryptoUtils.DecryptString_AES(CryptoUtils.EncryptString_AES("Text")));
            string sHex = LicenceUtils.GetEncryptedString("Text");
            // The licence encryption gives uppercase hex, which GetDecryptedString reverses.
            Assert.Matches("^[0-9A-F]+$", sHex);
            Assert.Equal("Text", LicenceUtils.GetDecryptedString(sHex));

            // Digests are lowercase hex, two characters per byte.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CryptoUtils.GetHash("abc", eHashMode.MD5));
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", CryptoUtils.GetHash("abc", eHashMode.SHA1));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", CryptoUtils.GetHash("abc", eHashMode.SHA256));
            Assert.Equal("8eb208f7e05d987a9b044a8e98c6b087f15a0bfc", CryptoUtils.GetHash("abc", eHashMode.RIPEMD160));
            // SHA-384 gives 48 bytes, so 96 hex characters; SHA-512 gives 64 bytes, so 128.
            Assert.Equal(96, CryptoUtils.GetHash("abc", eHashMode.SHA384).Length);
            Assert.Equal(128, CryptoUtils.GetHash("abc", eHashMode.SHA512).Length);
            // Empty or null input yields an empty string, not a digest or ciphertext.
            Assert.Equal("", CryptoUtils.GetHash("", eHashMode.SHA1));
            Assert.Equal("", LicenceUtils.GetEncryptedString(null));
        }

        [Fact]
        public void AWrongPasswordOrCiphertextIsNotDecrypted()
        {
            string s = AesCipher128.Encrypt("Geheimnis", "pw");
            // A wrong password throws instead of returning wrong text.
            Assert.Throws<CryptographicException>(() => AesCipher128.Decrypt(s, "other"));
            Assert.Throws<FormatException>(() => AesCipher256.Decrypt("not base64!", "pw"));
            // Text that is not hex throws FormatException, while null decrypts to an empty string.
            Assert.Throws<FormatException>(() => LicenceUtils.GetDecryptedString("zz"));
            Assert.Equal("", LicenceUtils.GetDecryptedString(null));
        }

        [Fact]
        public void PasswordsAreEncodedOnlyWhenTheConfigurationSaysSo()
        {
            MyConfigFile plain = new MyConfigFile(NewFile("plain.ini"));
            // Without PASSWORDENCODED the password passes through both ways unchanged.
            Assert.Equal("secret", GD_Password_Utils.EncodePassword("secret", plain));
            Assert.Equal("secret", GD_Password_Utils.DecodePassword("secret", plain));

            MyConfigFile encoded = new MyConfigFile(WriteIni("encoded.ini", "[GLOBALSETTINGS]", "PASSWORDENCODED=1"));
            string sEnc = GD_Password_Utils.EncodePassword("secret pass", encoded);
            // The encoded form uses only the digits 0 to 5 and the letters A to J.
            Assert.Matches("^[0-5A-J]+$", sEnc);
            Assert.Equal("secret pass", GD_Password_Utils.DecodePassword(sEnc, encoded));
            // GetDecodedString decodes without looking at any configuration.
            Assert.Equal("secret pass", GD_Password_Utils.GetDecodedString(sEnc));
            // a stored password that was never encoded comes back as it is
            Assert.Equal("abc", GD_Password_Utils.DecodePassword("abc", encoded));
        }
    }
}
