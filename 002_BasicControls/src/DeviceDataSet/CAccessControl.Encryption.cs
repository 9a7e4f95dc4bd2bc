using System;

namespace DeviceDataSet
{
	public partial class CAccessControl
	{
		/// <summary>Encrypts the login block with the device's public key.</summary>
		public byte[] EncryptData(byte[] input, byte[] publicKey) { throw new NotImplementedException(); }
	}
}
