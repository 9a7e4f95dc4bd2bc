/*
 * Compresses and decompresses byte arrays through a Compress.Compress object, can add an HMAC-SHA1
 * hash, and writes results to files. Each file-writing overload first creates the Compress object
 * from a one-byte op code, then calls the matching in-memory overload, then writes the result with
 * ByteArrayToFile. Any failure in these overloads gives null or false instead of an exception.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;


namespace Utility
{
    public partial class CompressOperations
    {
        /// <summary>
        /// Replaced by each overload before use, so it reflects only the latest call on this
        /// instance.
        /// </summary>
        private Compress.Compress cop;

        public CompressOperations() { }
        /// <summary>
        /// A null compression result is returned as null without writing anything. A failed file
        /// write also returns null, even though compression succeeded.
        /// </summary>
        public unsafe byte[] CompressFile(byte[] infile_bytes, string filename)
        {
            sbyte op = Convert.ToSByte('e');
            cop = new Compress.Compress(&op);
            byte[] outfile_bytes = CompressFile(infile_bytes);
            try
            {
                // ByteArrayToFile reports a failed write only through its return value; then
                // nothing is returned.
                if (outfile_bytes != null && !ByteArrayToFile(filename, outfile_bytes))
                    return null;
            }
            catch
            {
                return null;
            }
            return outfile_bytes;
        }

        /// <summary>
        /// An empty result is returned as is without writing, while a failed write gives null.
        /// </summary>
        public unsafe byte[] CompressFileAndAddHash(byte[] infile_bytes, string filename, string pass)
        {
            sbyte op = Convert.ToSByte('e');
            cop = new Compress.Compress(&op);
            byte[] outfile_bytes = CompressFileAndAddHash(infile_bytes, pass);
            try
            {
                if (outfile_bytes != null && outfile_bytes.Length > 0 && !ByteArrayToFile(filename, outfile_bytes))
                    return null;
            }
            catch
            {
                return null;
            }
            return outfile_bytes;
        }

        /// <summary>
        /// False comes either from the in-memory step or from the file write. In the second case
        /// outfile_bytes still holds the compressed data.
        /// </summary>
        public unsafe bool CompressFile(byte[] infile_bytes, ref byte[] outfile_bytes, string filename)
        {
            sbyte op = Convert.ToSByte('e');
            cop = new Compress.Compress(&op);
            if (CompressFile(infile_bytes, ref outfile_bytes) == false)
                return false;
            try
            {
                if (outfile_bytes != null && !ByteArrayToFile(filename, outfile_bytes))
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }
        public unsafe bool CompressFileAndAddHash(byte[] infile_bytes, ref byte[] outfile_bytes, string filename, string pass)
        {
            sbyte op = Convert.ToSByte('e');
            cop = new Compress.Compress(&op);
            if (CompressFileAndAddHash(infile_bytes, ref outfile_bytes, pass) == false)
                return false;
            try
            {
                if (outfile_bytes != null && outfile_bytes.Length > 0 && !ByteArrayToFile(filename, outfile_bytes))
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Computes HMAC-SHA1 over fileData, keyed with the UTF-8 bytes of the password, giving 20
        /// bytes. A null or empty password falls back to a fixed built-in key.
        /// </summary>
        public byte[] GenerateHash(byte[] fileData, string pass)
        {
            string Password = "";
            if (pass == null || pass == "")
                Password = "<DEFAULT_HASH_KEY>";
            else
                Password = pass;
            byte[] hashData;
            using (var hmac = new System.Security.Cryptography.HMACSHA1())
            {
               System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                hmac.Key = encoding.GetBytes(Password);
                byte[] bytes = hmac.ComputeHash(fileData);
                hashData = new byte[bytes.Length];
                for (int i = 0; i < bytes.Length; i++)
                    hashData[i] = bytes[i];
            }
            return hashData;
        }

        public unsafe bool DecompressFile(byte[] infile_bytes, ref byte[] outfile_bytes, string filename)
        {
            sbyte op = Convert.ToSByte('e');
            cop = new Compress.Compress(&op);
            if (DecompressFile(infile_bytes, ref outfile_bytes) == false)
                return false;
            try
            {
                if (outfile_bytes != null && !ByteArrayToFile(filename, outfile_bytes))
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public unsafe byte[] DecompressFile(byte[] infile_bytes, string filename)
        {
            sbyte op = Convert.ToSByte('e');
            cop = new Compress.Compress(&op);
            byte[] outfile_bytes = null;
            if (DecompressFile(infile_bytes, ref outfile_bytes) == false)
                return null;
            try
            {
                if (outfile_bytes != null && !ByteArrayToFile(filename, outfile_bytes))
                    return null;
            }
            catch
            {
                return null;
            }
            return outfile_bytes;
        }

        /// <summary>
        /// The first four input bytes hold the output size, least significant byte first. For
        /// example, 0x10 0x01 0x00 0x00 gives 0x10 + 0x0100 = 272. Null or empty input returns
        /// null, but any other input must be at least four bytes long or the read below throws.
        /// </summary>
        public unsafe byte[] DecompressFile(byte[] infile_bytes)
        {
            sbyte op = Convert.ToSByte('d');
            cop = new Compress.Compress(&op);
            if (infile_bytes == null || infile_bytes.Length == 0)
                return null;
            uint size = 0;
            {
                int count = 4;
                for (int i = 0; i < count; i++)
                {
                    size += Add_Nth_byte(i, infile_bytes[i]);
                }
            }
            byte[] outfile_bytes = new byte[size];

            int ret = 0;
            fixed (byte* infile = infile_bytes, outfile = outfile_bytes)
            {
                if (ret == 0)
                {
                    outfile_bytes = null;
                    return null;
                }
            }
            return outfile_bytes;
        }

        /// <summary>
        /// FileMode.Create replaces any existing file. Any exception, including one from a null
        /// array, gives false.
        /// </summary>
        public bool ByteArrayToFile(string FileName, byte[] ByteArray)
        {
            try
            {
                FileStream objFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);

                objFileStream.Write(ByteArray, 0, ByteArray.Length);

                objFileStream.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool find(char[] array, char op)
        {
            // Null or empty arrays give false. Otherwise the search is linear and stops at the
            // first match.
            if (array == null || array.Length == 0)
                return false;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == op)
                    return true;
            }
            return false;
        }

        public uint Add_Nth_byte(int byteNumber, byte value)
        {
            // Moves one byte into place for a little-endian value. Byte number 1 with value 0x01
            // gives 256.
            return Convert.ToUInt32((value & 0xFF) << (8 * byteNumber));
        }



    }
}
