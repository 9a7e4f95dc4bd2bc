using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace LogicDll
{
    /// <summary>
    /// Compiles a logic equation file into the LUT binary that the device loads. The synthesis
    /// (reading the equations and mapping them to LUTs of up to 5 inputs) is handed to the
    /// berkeley-abc program. This class then writes logic_log in the current folder and the
    /// binary from out.blif, statusbits.txt and elements.xml.
    /// </summary>
    public static class Logic
    {
        private const string AbcProgram = "berkeley-abc";

        private class Lut
        {
            public string[] inputs;
            public string output;
            public uint table;
        }

        /// <summary>
        /// script is an ABC command line, such as -q read "x.eqn"; if -K 5; write_blif "out.blif".
        /// args are out.blif, statusbits.txt, the binary to write and elements.xml. Returns 0 when
        /// the binary was written.
        /// </summary>
        public static int Run(string script, string[] args)
        {
            var log = new StringBuilder();
            int result = 1;
            try
            {
                string[] paths = args.Select(LocalPath).ToArray();
                if (File.Exists(paths[0]))
                    File.Delete(paths[0]);
                log.Append(RunAbc(LocalPath(script)));
                result = WriteBinary(paths[0], paths[1], paths[2], paths[3], log);
            }
            catch (Exception ex)
            {
                log.AppendLine("Error: " + ex.Message);
            }
            File.WriteAllText("logic_log", log.ToString());
            return result;
        }

        /// <summary>
        /// The callers join paths with a backslash; this turns it into the separator of the host.
        /// </summary>
        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The first word of the script is the ABC option, the rest its command string.
        /// </summary>
        private static string RunAbc(string script)
        {
            int split = script.IndexOf(' ');
            var psi = new ProcessStartInfo(AbcProgram,
                script.Substring(0, split) + " \"" + script.Substring(split + 1).Replace("\"", "\\\"") + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process abc = Process.Start(psi))
            {
                string errors = null;
                abc.ErrorDataReceived += (s, e) => { if (e.Data != null) errors += e.Data + Environment.NewLine; };
                abc.BeginErrorReadLine();
                string output = abc.StandardOutput.ReadToEnd();
                abc.WaitForExit();
                return output + errors;
            }
        }

        private static int WriteBinary(string blifFile, string statusBitsFile, string binFile, string elementsFile, StringBuilder log)
        {
            if (!File.Exists(blifFile))
            {
                log.AppendLine("Error: " + Path.GetFileName(blifFile) + " was not written.");
                return 1;
            }
            // Lines are a name and a bit number; # starts a comment line, and names holding NAME
            // (a header) or NOTUSED are skipped, as IPSLogicCmn's CStatusBits reads them.
            var bits = new Dictionary<string, ushort>();
            foreach (string line in File.ReadAllLines(statusBitsFile))
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length >= 2 && !words[0].StartsWith("#") && !words[0].Contains("NAME") && !words[0].Contains("NOTUSED"))
                    bits[words[0]] = ushort.Parse(words[1]);
            }

            var inputs = new List<string>();
            var outputs = new List<string>();
            var luts = new List<Lut>();
            ReadBlif(blifFile, inputs, outputs, luts);

            var missing = inputs.Concat(outputs).Where(name => !bits.ContainsKey(name)).Distinct().ToList();
            if (missing.Count > 0)
            {
                log.AppendLine("Error: not in statusbits.txt: " + string.Join(" ", missing));
                return 1;
            }

            // LUTs are written so that each comes after the LUTs whose results it reads.
            var byOutput = luts.ToDictionary(lut => lut.output);
            var order = new List<Lut>();
            var index = new Dictionary<string, int>();
            while (order.Count < luts.Count)
            {
                var ready = luts.Where(lut => !index.ContainsKey(lut.output) &&
                                              lut.inputs.All(name => !byOutput.ContainsKey(name) || index.ContainsKey(name))).ToList();
                if (ready.Count == 0)
                {
                    log.AppendLine("Error: the LUT network has a loop.");
                    return 1;
                }
                foreach (Lut lut in ready)
                {
                    index[lut.output] = order.Count;
                    order.Add(lut);
                }
            }

            // Each element is its type (1 delay, 2 counter), its slot and three values. They are
            // read before the binary is opened, so a bad value leaves no binary behind.
            var elements = new List<uint[]>();
            var doc = new XmlDocument();
            if (File.Exists(elementsFile))
                doc.Load(elementsFile);
            foreach (XmlElement el in doc.SelectNodes("/Elements/EL"))
            {
                bool delay = el.GetAttribute("type") == "DELAY";
                string[] names = delay ? new[] { "id", "rise_delay", "fall_delay", "" } : new[] { "id", "preset", "compare", "comp_logic" };
                elements.Add(new[] { delay ? 1u : 2u }.Concat(names.Select(name => el.GetAttribute(name) == "" ? 0u : uint.Parse(el.GetAttribute(name)))).ToArray());
            }

            using (var writer = new BinaryWriter(File.Create(binFile)))
            {
                writer.Write((ushort)order.Count);
                writer.Write((ushort)elements.Count);
                foreach (Lut lut in order)
                {
                    byte flags = 0;
                    var refs = new ushort[5];
                    for (int i = 0; i < lut.inputs.Length; i++)
                    {
                        if (index.ContainsKey(lut.inputs[i]))
                        {
                            flags |= (byte)(1 << i);
                            refs[i] = (ushort)index[lut.inputs[i]];
                        }
                        else
                            refs[i] = bits[lut.inputs[i]];
                    }
                    bool isOutput = outputs.Contains(lut.output);
                    if (!isOutput)
                        flags |= 0x80;
                    writer.Write((byte)lut.inputs.Length);
                    writer.Write(flags);
                    writer.Write(isOutput ? bits[lut.output] : (ushort)0);
                    foreach (ushort r in refs)
                        writer.Write(r);
                    writer.Write(lut.table);
                }
                foreach (uint[] el in elements)
                {
                    writer.Write((ushort)el[0]);
                    writer.Write((ushort)el[1]);
                    writer.Write(el[2]);
                    writer.Write(el[3]);
                    writer.Write(el[4]);
                }
            }
            log.AppendLine(string.Format("{0} LUTs and {1} elements written to {2}.", order.Count, elements.Count, Path.GetFileName(binFile)));
            return 0;
        }

        /// <summary>
        /// Reads the .inputs, .outputs and .names of a mapped BLIF network. A line ending in a
        /// backslash goes on in the next line.
        /// </summary>
        private static void ReadBlif(string blifFile, List<string> inputs, List<string> outputs, List<Lut> luts)
        {
            string text = File.ReadAllText(blifFile).Replace("\\\r\n", " ").Replace("\\\n", " ");
            Lut current = null;
            List<string> cubes = null;
            foreach (string rawLine in text.Split('\n').Concat(new[] { ".end" }))
            {
                string line = rawLine.Split('#')[0].Trim();
                if (line == "")
                    continue;
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (line.StartsWith("."))
                {
                    if (current != null)
                    {
                        current.table = TruthTable(current.inputs.Length, cubes);
                        luts.Add(current);
                        current = null;
                    }
                    if (words[0] == ".inputs")
                        inputs.AddRange(words.Skip(1));
                    else if (words[0] == ".outputs")
                        outputs.AddRange(words.Skip(1));
                    else if (words[0] == ".names")
                    {
                        if (words.Length > 7)
                            throw new InvalidDataException("A LUT has more than 5 inputs: " + words.Last());
                        current = new Lut { inputs = words.Skip(1).Take(words.Length - 2).ToArray(), output = words.Last() };
                        cubes = new List<string>();
                    }
                }
                else if (current != null)
                    cubes.Add(line);
            }
        }

        /// <summary>
        /// Bit m of the result is the LUT's value when input i has the value of bit i of m. Each
        /// cube is a pattern of 0, 1 and - per input and the value it gives; a cover of 0 values
        /// lists where the output is 0. No cube at all is the constant 0.
        /// </summary>
        private static uint TruthTable(int numInputs, List<string> cubes)
        {
            uint onSet = 0;
            bool offCover = false;
            foreach (string cube in cubes)
            {
                string pattern = numInputs == 0 ? "" : cube.Substring(0, numInputs);
                offCover = cube.Trim().EndsWith("0");
                for (int m = 0; m < (1 << numInputs); m++)
                {
                    bool match = true;
                    for (int i = 0; i < numInputs; i++)
                    {
                        if (pattern[i] != '-' && (pattern[i] == '1') != ((m >> i & 1) == 1))
                            match = false;
                    }
                    if (match)
                        onSet |= 1u << m;
                }
            }
            uint all = numInputs == 5 ? uint.MaxValue : (1u << (1 << numInputs)) - 1;
            return offCover ? ~onSet & all : onSet;
        }
    }
}
