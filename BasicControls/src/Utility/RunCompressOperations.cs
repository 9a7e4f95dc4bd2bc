/*
 * Runs CompressOperations methods indirectly. Each public wrapper makes a fresh
 * CompressOperations, wraps one of its overloads in a typed delegate and calls it through
 * DynamicInvoke, so results come back boxed as object. An exception from the target reaches the
 * caller wrapped in TargetInvocationException. The RunDecompressOperation methods call
 * CompressOperations directly and return its bool.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Utility
{
    public class RunCompressOperations
    {
        /// <summary>
        /// Writes a set of sample encoded files into the current directory: plain and hashed
        /// variants, from both the full input and a copy one byte shorter, so even and odd lengths
        /// are both covered. The hashed variants use an empty password. The input file must not be
        /// empty, or the shortened copy gets a negative length and throws.
        /// </summary>
        private void runEncodeTests(string infile)
        {
            byte[] infile_bytes = System.IO.File.ReadAllBytes(infile);
            byte[] outfile_bytes;
            string outfile = "encodded0.ppf";
            char c;
            CompressOperations co = new CompressOperations();
            co.CompressFile(infile, outfile);
            co = new CompressOperations();
            outfile = "encodded1.ppf";
            c = 'e';
            co.RunCompressOperation(c, infile, outfile);

            co = new CompressOperations();
            outfile = "encoddedWithHashOdd.ppf";
            outfile_bytes = new byte[infile_bytes.Length - 1];
            for (int i = 0; i < outfile_bytes.Length; i++)
                outfile_bytes[i] = infile_bytes[i];
            co.CompressFileAndAddHash(outfile_bytes, outfile, "");

            co = new CompressOperations();
            outfile = "encoddedWithHashEven.ppf";
            co.CompressFileAndAddHash(infile_bytes, outfile, "");
            
            co = new CompressOperations();
            outfile = "encoddedWithNOHashEven.ppf";
            co.CompressFile(infile_bytes, outfile);
            
            co = new CompressOperations();
            outfile = "encoddedWithNOHashOdd.ppf";
            outfile_bytes = new byte[infile_bytes.Length - 1];
            for (int i = 0; i < outfile_bytes.Length; i++)
                outfile_bytes[i] = infile_bytes[i];
            co.CompressFile(outfile_bytes, outfile);
        }

        private static object InvokeMethod(Delegate method, params object[] args)
        {
            // DynamicInvoke binds the arguments at run time, so a mismatch with the delegate's
            // parameter types shows up as an exception instead of a compile error.
            return method.DynamicInvoke(args);
        }

         public object CompressFile(string infile, string outfile)
        {
            var encDecOp = new CompressOperations();
            return InvokeMethod(new Func<string, string, bool>(encDecOp.CompressFile), infile, outfile);
        }

        public object CompressFile(char op, string infile, string outfile)
        {
            var encDecOp = new CompressOperations();
            // The op argument is overwritten, so this overload always runs the 'e' operation
            // whatever the caller passes.
            op = 'e';
            return InvokeMethod(new Func<char, string, string, bool>(encDecOp.RunCompressOperation), op, infile, outfile);
        }
        /// <summary>
        /// addhash selects the hashed overload, which also uses the password. Either path writes to
        /// outfile and returns the byte array or null.
        /// </summary>
        public object CompressFile( byte[] infile_bytes, string outfile, bool addhash, string password)
        {
            var encDecOp = new CompressOperations();
            if (addhash == true)
                return InvokeMethod(new Func<byte[], string, string, byte[]>(encDecOp.CompressFileAndAddHash), infile_bytes, outfile, password);
            else
                return InvokeMethod(new Func<byte[], string, byte[]>(encDecOp.CompressFile), infile_bytes, outfile);
        }
        /// <summary>
        /// Same choice as above, but nothing is written to a file.
        /// </summary>
        public object CompressFile(byte[] infile_bytes, bool addhash, string password)
        {
            var encDecOp = new CompressOperations();
            if (addhash == true)
                return InvokeMethod(new Func<byte[], string, byte[]>(encDecOp.CompressFileAndAddHash), infile_bytes, password);
            else
                return InvokeMethod(new Func<byte[], byte[]>(encDecOp.CompressFile), infile_bytes);
        }

        public object DecompressFile(string infile, string outfile)
        {
            var encDecOp = new CompressOperations();
            return InvokeMethod(new Func<string, string, bool>(encDecOp.DecompressFile), infile, outfile);
        }

        public object DecompressFile(char op, string infile, string outfile)
        {
            var encDecOp = new CompressOperations();
            // The op argument is overwritten with 'd', so this overload always runs that
            // operation.
            op = 'd';
            return InvokeMethod(new Func<char, string, string, bool>(encDecOp.RunCompressOperation), op, infile, outfile);
        }

        public object DecompressFile(byte[] infile_bytes, string outfile)
        {
            var encDecOp = new CompressOperations();
            return InvokeMethod(new Func<byte[], string, byte[]>(encDecOp.DecompressFile), infile_bytes, outfile);
        }
        public object DecompressFile(byte[] infile_bytes)
        {
            var encDecOp = new CompressOperations();
            return InvokeMethod(new Func<byte[], byte[]>(encDecOp.DecompressFile), infile_bytes);
        }

        public bool RunDecompressOperation(string inf, string outf)
        {
            var encDecOp = new CompressOperations();
            return encDecOp.DecompressFile(inf, outf);
        }
        public bool RunDecompressOperation(byte[] infile_bytes, ref byte[] outfile_bytes, string outf)
        {
            var encDecOp = new CompressOperations();
            return encDecOp.DecompressFile(infile_bytes, ref outfile_bytes, outf);
        }



    }
}
