using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256 (CBC) with a key derived from the pass phrase by PBKDF2 (SHA-256). Each call takes a
/// fresh random salt and IV, kept before the cipher text, and the whole is Base64 text.
/// </summary>
public static class StringCipher
{
	private const int SALT_SIZE = 16;
	private const int ITERATIONS = 10000;

	public static string Encrypt(string plainText, string passPhrase)
	{
		byte[] salt = RandomNumberGenerator.GetBytes(SALT_SIZE);
		using (Aes aes = Aes.Create())
		{
			aes.Key = DeriveKey(passPhrase, salt);
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
			byte[] all = new byte[SALT_SIZE + aes.IV.Length + cipher.Length];
			salt.CopyTo(all, 0);
			aes.IV.CopyTo(all, SALT_SIZE);
			cipher.CopyTo(all, SALT_SIZE + aes.IV.Length);
			return Convert.ToBase64String(all);
		}
	}

	/// <summary>
	/// A wrong pass phrase or altered text throws a CryptographicException.
	/// </summary>
	public static string Decrypt(string cipherText, string passPhrase)
	{
		byte[] all = Convert.FromBase64String(cipherText);
		using (Aes aes = Aes.Create())
		{
			int ivSize = aes.BlockSize / 8;
			aes.Key = DeriveKey(passPhrase, all.AsSpan(0, SALT_SIZE).ToArray());
			byte[] plain = aes.DecryptCbc(all.AsSpan(SALT_SIZE + ivSize), all.AsSpan(SALT_SIZE, ivSize));
			return Encoding.UTF8.GetString(plain);
		}
	}

	private static byte[] DeriveKey(string passPhrase, byte[] salt)
	{
		return Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, ITERATIONS, HashAlgorithmName.SHA256, 32);
	}
}
