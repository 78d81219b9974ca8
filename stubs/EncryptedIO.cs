// Stand-in for Welvevio.CryptIO, the maker's own encryption library, which is not available here.
// It holds only what Lunch Picker calls, StringBytes and Decrypt, with AES and a key of its own.
// It has no Encrypt and makes no codes: a registration code can't be produced from this project.
namespace Welvevio.CryptIO
{
	using System;
	using System.Security.Cryptography;
	using System.Text;

	public class EncryptedIO
	{
		private static readonly byte[] KEY =
			{1, 7, 45, 174, 62, 167, 83, 69, 34, 128, 117, 183, 13, 187, 110, 4};
		private static readonly byte[] IV =
			{147, 29, 93, 110, 211, 108, 175, 75, 130, 148, 110, 46, 26, 19, 182, 202};

		private EncryptedIO()
		{
		}

		/// <summary>
		/// Turns the stored Base64 text of a code into its bytes.
		/// </summary>
		public static byte[] StringBytes(string text)
		{
			return Convert.FromBase64String(text.Trim());
		}

		public static string Decrypt(byte[] data)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform decryptor = aes.CreateDecryptor(KEY, IV))
			{
				return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
			}
		}
	}
}
