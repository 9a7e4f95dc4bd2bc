/*
 * Packs two 8-bit characters into each 16-bit setpoint word and unpacks them again, working on int
 * arrays or on setpoint chains walked through Next. Each word holds its first character in the
 * high byte, except in the inversed-order reader. Every method catches any exception and then
 * returns null or stops quietly, so a bad index or a short chain never throws to the caller.
 */
using System.Text;
using Setpoint;

namespace Utility
{
	/// <summary>
	/// Class for setpoint utiles
	/// </summary>
	public class CSetpointUtility
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CSetpointUtility()
		{
		}

		public static string ConvertIntArryToString(int[] stringArray,int start, int length)
		{
			try
			{
				StringBuilder Value = new StringBuilder(length*2);
				for (int i = 0; i < length; ++i)
				{
					// Only the low 16 bits of each int are read, so 0x4142 gives "AB".
					Value.Append((char)((stringArray[start + i]>>8)&0xff));
					Value.Append((char)(stringArray[start + i]&0xff));
				}
				return Value.ToString();
			}
			catch
			{
			}

			return null;
		}

		public static string ConvertIntArryToStringByInversedOrder(int[] stringArray,int start, int length)
		{
			try
			{
				StringBuilder Value = new StringBuilder(length*2);
				for (int i = 0; i < length; ++i)
				{
					// The low byte comes first here, so 0x4142 gives "BA".
					Value.Append((char)(stringArray[start + i]&0xff));
					Value.Append((char)((stringArray[start + i]>>8)&0xff));
				}
				return Value.ToString();
			}
			catch
			{
			}

			return null;
		}

		public static string ConvertSetpointsToString(CSetpoint setpoint, int length)
		{
			try
			{
				StringBuilder Value = new StringBuilder(length*2);
				for (int i = 0; i < length; ++i)
				{
					Value.Append((char)((setpoint.Value>>8)&0xff));
					Value.Append((char)(setpoint.Value&0xff));
					// Moves one link per word, so the chain must hold at least length nodes.
					setpoint = setpoint.Next;
				}
				return Value.ToString();
			}
			catch
			{
			}

			return null;
		}

		public static int[] ConvertStringToIntArray(string text, int length)
		{
			try
			{
				if ((text.Length&1) != 0)
				{
					// A trailing space gives the last character of odd-length text a partner.
					text = text + " ";
				}

				int len = text.Length/2;
				int[]  value = new int[length];

				for (int i = 0; i < len&&i < length; ++i)
				{
					// The sbyte casts keep each character's low byte, and the mask below removes
					// the sign extension from the shifted high byte, so "AB" becomes 0x4142.
					value[i] = (((sbyte)text[2*i])<<8)+((sbyte)text[2*i+1] & 0xff);
					value[i] &= 0xffff;
				}

				for (int i = len; i < length; ++i)
				{
					// Words past the text become two spaces, and any text beyond length words is
					// dropped.
					value[i] = 0x2020;
				}
				return  value;
			}
			catch
			{
			}

			return null;
		}

		public static void PutStringIntoSetpoints(CSetpoint setpoint, string text, int length)
		{
			try
			{
				if ((text.Length&1) != 0)
				{
					text = text + " ";
				}

				int len = text.Length/2;

				for (int i = 0; i < len&&i < length; ++i)
				{
					// Words already written stay changed if a later step throws.
					setpoint.Value = ((((sbyte)text[2*i])<<8)+((sbyte)text[2*i+1] & 0xff)) & 0xffff;
					setpoint = setpoint.Next;
				}

				for (int i = len; i < length; ++i)
				{
					setpoint.Value = 0x2020;
					setpoint = setpoint.Next;
				}
			}
			catch
			{
			}
		}

		public static byte[] ConvertIntArrayToByteArray(int[] array, int start, int length)
		{
			try
			{
				byte[] data = new byte[length*2];
				for (int i = 0; i < length; ++i)
				{
					// Bytes are written high byte first, so 0x4142 becomes 0x41, 0x42.
					data[i+i]   = (byte)((array[start + i]>>8)&0xff);
					data[i+i+1] = (byte)(array[start + i]&0xff);
				}
						
				return data;
			}
			catch
			{
			}
 
			return null;
		}

		public static short[] ConvertIntArrayToWordArray(int[] array, int start, int length)
		{
			try
			{
				short[] data = new short[length];
				for (int i = 0; i < length; ++i)
				{
					// The cast keeps only the low 16 bits of each int.
					data[i] = (short)array[start + i];
				}
					
				return data;
			}
			catch
			{
			}

			return null;
		}
	}
}
