/*
 * Checks how CryptographyManager encodes and decodes passwords under each password format, and how
 * the symmetric provider picks its algorithm, key and IV. Changed settings are tried through
 * Settings.With, which runs the job in a fresh application domain whose config has one value
 * replaced, so each variant reads its own configuration and the default run is left untouched.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using RenneDor.Ezsocio.Core.Security;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Config key whose value selects the password format.
        /// </summary>
        private const string Format = "RenneDor.Ezsocio.PasswordFormat";

        [Fact]
        public void EncryptedFormatRoundTripsThroughTheConfiguredCreator()
        {
            // With App.config unchanged the format is Encrypted and the creator is DES, so the
            // result must equal DESCreator's own output.
            var cypher = CryptographyManager.EncodePassowrd("pa55word密码");
            Assert.NotEqual("pa55word密码", cypher);
            Assert.Equal(new DESCreator().Create().Encrypting("pa55word密码"), cypher);
            Assert.Equal("pa55word密码", CryptographyManager.DecodePassword(cypher));

            // Naming RC2Creator as the algorithm type changes both the cypher and which creator
            // can decrypt it.
            var rc2 = (string)Settings.With("RenneDor.Ezsocio.SymmetricAlgorithmType", "RenneDor.Ezsocio.Core.Security.RC2Creator",
                () => CryptographyManager.EncodePassowrd("pa55word"));
            Assert.NotEqual(cypher, rc2);
            Assert.Equal("pa55word", new RC2Creator().Create().Decrypting(rc2));
            // A different SymmetricKey alone must give a different cypher for the same input.
            Assert.NotEqual(cypher, Settings.With("RenneDor.Ezsocio.SymmetricKey", "87654321", () => CryptographyManager.EncodePassowrd("pa55word密码")));
        }

        [Fact]
        public void PasswordFormatSettingChoosesTheProvider()
        {
            // An unrecognised format value falls back to Clear rather than throwing.
            Assert.Equal(PasswordFormat.Encrypted, Utils.PasswordFormat);
            Assert.Equal(PasswordFormat.Hashed, Settings.With(Format, "Hashed", () => Utils.PasswordFormat));
            Assert.Equal(PasswordFormat.Clear, Settings.With(Format, "Unknown", () => Utils.PasswordFormat));

            var hash = Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("secret")));
            // In Hashed mode the encode-then-decode round trip ends at the Base64 SHA-256 digest
            // of the UTF-8 bytes.
            Assert.Equal(hash, Settings.With(Format, "Hashed", () => CryptographyManager.DecodePassword(CryptographyManager.EncodePassowrd("secret"))));
            // Hashing an empty password is rejected with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Settings.With(Format, "Hashed", () => CryptographyManager.EncodePassowrd("")));
            Assert.Equal("secret", Settings.With(Format, "Clear", () => CryptographyManager.EncodePassowrd("secret")));
            // Clear text is not valid input to DecodePassword, so this call must throw.
            Assert.ThrowsAny<Exception>(() => Settings.With(Format, "Clear", () => CryptographyManager.DecodePassword("secret")));
        }

        [Fact]
        public void SymmetricProviderUsesTheKeysHandedIn()
        {
            var key = Encoding.ASCII.GetBytes("12345678");
            var iv = Encoding.ASCII.GetBytes("abcdefgh");
            // A key and IV given here replace the defaults, so the parameterless provider below
            // produces a different cypher.
            var provider = new SymmetricAlgorithmProvider<DESCryptoServiceProvider>(key, iv);
            var cypher = provider.Encrypting("text");
            Assert.Equal("text", provider.Decrypting(cypher));
            Assert.NotEqual(cypher, new SymmetricAlgorithmProvider<DESCryptoServiceProvider>().Encrypting("text"));
            // The Decrypting overload that takes a key and IV lets a default provider read that
            // cypher.
            Assert.Equal("text", new SymmetricAlgorithmProvider<DESCryptoServiceProvider>().Decrypting(cypher, key, iv));
        }
    }
}
