/*
 * Builds DES streams over byte buffers and files, so data is encrypted as it is written and
 * decrypted as it is read. The password's ASCII bytes serve as both key and IV, with ECB mode and
 * zero padding. Each stream factory checks the password length first. Below that threshold it
 * falls back to a plain stream, a plain file reader or null, depending on the method. The caller
 * owns the returned reader or writer. Disposing it closes the CryptoStream, which writes the final
 * block. getEmptyEncryptedComments runs CreateEncryptReader with CommPwd to produce a fixed
 * encrypted filler.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    public class CEncryptHelper
    {
        /// <summary>
        /// Shared password used by getEmptyEncryptedComments; like every password here, it is
        /// applied only if it has at least five characters, and its ASCII bytes must form a valid
        /// 8-byte DES key.
        /// </summary>
        public const string CommPwd = "KEY_HERE";

        /// <summary>
        /// Returns a stream that yields the encrypted form of buff as it is read: the encryptor
        /// sits on the read side, so copying from it produces ciphertext. A null or
        /// shorter-than-five password returns the buffer unencrypted.
        /// </summary>
        public static Stream CreateEncryptReader(byte[] buff, string passWord)
        {
            MemoryStream bufferStream = new MemoryStream(buff);
            if (passWord == null || passWord.Length < 5)
            {
                return bufferStream;
            }
            DESCryptoServiceProvider cryptoServiceProvider
                      = new DESCryptoServiceProvider();
            cryptoServiceProvider.Mode = System.Security.Cryptography.CipherMode.ECB;
            cryptoServiceProvider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
            // DES takes only an 8-byte key, so the Key and IV setters throw for a password whose
            // ASCII form has any other length. ECB does not use the IV, but it must still be one
            // full block.
            cryptoServiceProvider.Key = System.Text.Encoding.ASCII.GetBytes(passWord);
            cryptoServiceProvider.IV = System.Text.Encoding.ASCII.GetBytes(passWord);
            return new CryptoStream(bufferStream, cryptoServiceProvider.CreateEncryptor(), CryptoStreamMode.Read);
        }
        /// <summary>
        /// Opens a new file for binary writes through DES. FileMode.CreateNew makes this throw if
        /// the file already exists. A short or null password returns null instead of a writer, so
        /// callers must check the result. buffSize sets the FileStream buffer.
        /// </summary>
        public static BinaryWriter CreateEncryptWriter_new(string fileName, string passWord, int buffSize)
        {
            try
            {
                BinaryWriter writer;
                if ((passWord != null) && (passWord.Length >= 5))
                {
                    FileStream fStrm = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.None, buffSize);
                    DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                    provider.Mode = System.Security.Cryptography.CipherMode.ECB;
                    provider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                    provider.Key = System.Text.Encoding.ASCII.GetBytes(passWord);
                    provider.IV = System.Text.Encoding.ASCII.GetBytes(passWord);
                    writer = new BinaryWriter(new CryptoStream(fStrm, provider.CreateEncryptor(), CryptoStreamMode.Write), new System.Text.UTF8Encoding(false));
                }
                else
                {
                    writer = null;
                }
                return writer;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Text counterpart of CreateEncryptWriter_new: append selects FileMode.Append, and
        /// FileMode.Create otherwise, which truncates an existing file. A usable password encrypts
        /// the text; otherwise the same path is written as plain UTF-8.
        /// </summary>
        public static StreamWriter CreateEncryptWriter(string fileName, string passWord, bool append)
        {
            try
            {
                StreamWriter writer;
                if ((passWord != null) && (passWord.Length >= 5))
                {
                    FileStream fStrm = new FileStream(fileName, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
                    DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                    provider.Mode = System.Security.Cryptography.CipherMode.ECB;
                    provider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                    provider.Key = System.Text.Encoding.ASCII.GetBytes(passWord);
                    provider.IV = System.Text.Encoding.ASCII.GetBytes(passWord);
                    // UTF8Encoding(false) keeps a byte-order mark out of the stream, so the first
                    // encrypted block holds text only.
                    writer = new StreamWriter(new CryptoStream(fStrm, provider.CreateEncryptor(), CryptoStreamMode.Write), new System.Text.UTF8Encoding(false));
                }
                else
                {
                    writer = new StreamWriter(fileName, append, new System.Text.UTF8Encoding(false));
                }
                return writer;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Opens a file for text reading and pairs with CreateEncryptWriter for the same password.
        /// It decrypts through DES when the password has at least four characters and reads plain
        /// text otherwise. Zero padding is not stripped on decryption, so the decoded text may end
        /// with NUL characters from the last block.
        /// </summary>
        public static StreamReader CreateDecryptReader(string fileName, string passWord)
        {
            try
            {
                if ((passWord != null) && (passWord.Length >= 4))
                {
                    FileStream fStrm = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                    provider.BlockSize = 8 * 8; // 64 bit - necessary for proper encrypt-decrypt
                    provider.Mode = System.Security.Cryptography.CipherMode.ECB;
                    provider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                    provider.Key = System.Text.Encoding.ASCII.GetBytes(passWord);
                    provider.IV = System.Text.Encoding.ASCII.GetBytes(passWord);
                    return new StreamReader(new CryptoStream(fStrm, provider.CreateDecryptor(), CryptoStreamMode.Read));
                }
                else
                {
                    return new StreamReader(fileName);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same decryption as CreateDecryptReader, but over a MemoryStream on Buff. When the
        /// password is null or shorter than four characters, Buff is not used and the file named by
        /// fileName is read as plain text instead.
        /// </summary>
        public static StreamReader CreateDecryptReader_BUffer(byte[] Buff, string fileName, string passWord)
        {
            try
            {
                if ((passWord != null) && (passWord.Length >= 4))
                {
                    MemoryStream fStrm = new MemoryStream(Buff);
                    DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                    provider.BlockSize = 8 * 8; // 64 bit - necessary for proper encrypt-decrypt
                    provider.Mode = System.Security.Cryptography.CipherMode.ECB;
                    provider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                    provider.Key = System.Text.Encoding.ASCII.GetBytes(passWord);
                    provider.IV = System.Text.Encoding.ASCII.GetBytes(passWord);
                    return new StreamReader(new CryptoStream(fStrm, provider.CreateDecryptor(), CryptoStreamMode.Read));
                }
                else
                {
                    return new StreamReader(fileName);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the UTF-8 bytes of str without a byte-order mark; a null str throws
        /// ArgumentNullException.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(str);
        }
        /// <summary>
        /// Writes bytes at the end of path, creating the file when it does not exist.
        /// </summary>
        public static void AppendAllBytes(string path, byte[] bytes)
        {
            using (var stream = new FileStream(path, FileMode.Append))
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                stream.Close();
            }
        }

        /// <summary>
        /// Encrypts eight spaces with CommPwd and returns the ciphertext. Eight ASCII bytes fill
        /// exactly one 64-bit DES block, so zero padding adds nothing and the result is a single
        /// 8-byte block.
        /// </summary>
        public static byte[] getEmptyEncryptedComments()
        {
            var inputBuffer = System.Text.Encoding.UTF8.GetBytes("        ");
            var encryptedStream = CEncryptHelper.CreateEncryptReader(inputBuffer, CommPwd);

            byte[] bytesReaded;
            using (MemoryStream ms = new MemoryStream())
            {
                // Reading the CryptoStream to its end drives the encryptor and flushes its final
                // block into ms.
                encryptedStream.CopyTo(ms);
                bytesReaded = ms.ToArray();
            }

            return bytesReaded;
        }
    }
}
