/*
 * Computes SHA-256 digests as raw bytes or as lowercase hex with no separators. DigestLocator
 * hashes twice: the serialized locator's hex digest is prefixed with the channel name, and that
 * UTF-8 text is hashed again.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BELBEDOR.Core
{
	public static class Digester
	{
		public static string Digest(byte[] payload)
		{
			var alg = SHA256.Create();
			return AsString(alg.ComputeHash(payload));
		}

		public static byte[] DigestAsBytes(byte[] payload)
		{
			var alg = SHA256.Create();
			return alg.ComputeHash(payload);
		}

		public static string AsString(byte[] payload)
		{
			// BitConverter yields text like "AB-CD"; lowering it and stripping dashes gives
			// "abcd".
			return BitConverter.ToString(payload).ToLower().Replace("-", string.Empty);
		}

		public static byte[] DigestLocator(byte[] serializedLocator, string channelName)
		{
			var identifierHash = channelName + Digest(serializedLocator);
			return DigestAsBytes(Encoding.UTF8.GetBytes(identifierHash));
		}
	}
}
