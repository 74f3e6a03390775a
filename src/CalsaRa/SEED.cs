using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace CalsaRa {
	/// <summary>
	/// The protocol's encoding: SEED (128-bit key, ECB, PKCS7 padding) over UTF-8 text, Base64 on the wire.
	/// </summary>
	public static class SEED {
		public static string Encrypt(string text, byte[] key) {
			byte[] data = Run(true, Encoding.UTF8.GetBytes(text), key);
			return Convert.ToBase64String(data);
		}

		public static string Decrypt(string text, byte[] key) {
			byte[] data = Run(false, Convert.FromBase64String(text), key);
			return Encoding.UTF8.GetString(data);
		}

		static byte[] Run(bool encrypt, byte[] input, byte[] key) {
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new SeedEngine(), new Pkcs7Padding());
			cipher.Init(encrypt, new KeyParameter(key));
			return cipher.DoFinal(input);
		}
	}
}
