using System;
using System.Linq;
using System.Security.Cryptography;

namespace DeviceDataSet
{
	public partial class CAccessControl
	{
		/// <summary>
		/// Encrypts the 52-byte login block with the device's public key: RSA with a 1024-bit
		/// modulus and PKCS#1 v1.5 padding, so the result is 128 bytes (64 registers). The key as
		/// read from the device (after the word byte swap) is the modulus (128 bytes) followed by the
		/// public exponent (4 bytes), both most significant byte first. Returns null for a bad key.
		/// </summary>
		public byte[] EncryptData(byte[] input, byte[] publicKey)
		{
			try
			{
				using (var rsa = new RSACryptoServiceProvider())
				{
					rsa.ImportParameters(new RSAParameters
					{
						Modulus = publicKey.Take(KEY_LENGTH).ToArray(),
						Exponent = publicKey.Skip(KEY_LENGTH).SkipWhile(b => b == 0).ToArray()
					});
					return rsa.Encrypt(input, false);
				}
			}
			catch (CryptographicException)
			{
				return null;
			}
		}

		/// <summary>Runs the current command (ADD_USER, DELETE_USER) for this name and password; used by FormEditUser.</summary>
		internal bool ExecuteCommandFor(string userName, string password)
		{
			m_usernameByte = GetBytes(userName, USER_NAME_LENGTH);
			m_passwordByte = GetBytes(password, USER_PASSWORD_LENGTH);
			return executeAuthorizationCommand(false);
		}
	}
}
