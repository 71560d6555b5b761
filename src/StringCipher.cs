public static class StringCipher
{
	public static string Encrypt(string plainText, string passPhrase) { throw new System.NotImplementedException(); }
	public static string Decrypt(string cipherText, string passPhrase) { throw new System.NotImplementedException(); }
}
