/*
 * Runs the EquationMaker form in this process for each of its modes and checks the files it leaves
 * behind. Gate, Wire, Circuit and Map build the XML logic map as strings. Run writes
 * statusbits.txt and the input files into a fresh working folder, points XDG_DATA_HOME at its root
 * and blocks in Application.Run until the form closes. The tests then read equations, element
 * lists, ROM binaries and log.txt from that folder. GENERATE turns circuits into equations,
 * BINFILE compiles existing equations into a binary, CLEAN deletes binaries, CHECKIPS writes a
 * result for a named map, and a profile pair copies logics between profiles.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EquationMaker;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs EquationMaker's modes as the program does, in a working folder under a temporary
    /// XDG_DATA_HOME (the program's LocalApplicationData\IPSCOM\M-7679).
    /// </summary>
    public class EquationMakerTests
    {
        /// <summary>
        /// Each line is a name and its status bit number after a header line; tests append lines
        /// when a circuit needs more names.
        /// </summary>
        private const string StatusBits = "# name bit\r\nIN1 1\r\nIN2 2\r\nF81_1_T 3\r\nF81_2_T 4\r\nIPS1 101\r\nIPS2 102\r\nIPS3 103\r\nIPS9 109\r\n" +
                                          "DLYIN0 200\r\nDLYIN1 201\r\nDLYOUT0 300\r\nDLYOUT1 301\r\n";

        /// <summary>
        /// extra is inserted verbatim after Name, so it must already be valid attribute text.
        /// </summary>
        private static string Gate(int id, string type, string name, string extra = "")
        {
            return string.Format("<Gate Type=\"{0}\" ID=\"{1}\" Name=\"{2}\" {3}/>", type, id, name, extra);
        }

        /// <summary>
        /// A wire runs from the output of gate from into input port of gate to; ports count from 0.
        /// </summary>
        private static string Wire(int from, int to, int port)
        {
            return string.Format("<Wire><From ID=\"{0}\" /><To ID=\"{1}\" Port=\"{2}\" /></Wire>", from, to, port);
        }

        private static string Circuit(string name, string gates, string wires)
        {
            return string.Format("<Circuit Name=\"{0}\"><Gates>{1}</Gates><Wires>{2}</Wires></Circuit>", name, gates, wires);
        }

        /// <summary>IN1 AND IN2 into a delay (100/5 ms) into the output.</summary>
        private static string AndDelay(string output)
        {
            return Gate(1, "UserInput", "IN1") + Gate(2, "UserInput", "IN2") + Gate(3, "And", "And", "NumInputs=\"2\"") +
                   Gate(4, "Delay", "Delay", "MillisecondsRD=\"100\" MillisecondsFD=\"5\"") + Gate(5, "UserOutput", output);
        }

        /// <summary>
        /// IN1 and IN2 feed And ports 0 and 1, the And feeds the Delay and the Delay feeds the
        /// output; these IDs must match those AndDelay assigns.
        /// </summary>
        private static readonly string AndDelayWires = Wire(1, 3, 0) + Wire(2, 3, 1) + Wire(3, 4, 0) + Wire(4, 5, 0);

        /// <summary>
        /// Profiles are named by position from 1: Map(a, b) gives Profile1 holding a and Profile2
        /// holding b.
        /// </summary>
        private static string Map(params string[] profiles)
        {
            return "<CircuitGroup Version=\"1.2\">" +
                   string.Concat(profiles.Select((p, i) => string.Format("<Profile Name=\"Profile{0}\">{1}</Profile>", i + 1, p))) + "</CircuitGroup>";
        }

        /// <summary>
        /// Writes statusbits.txt (when given) and the files, runs the program with args, and
        /// returns the working folder.
        /// </summary>
        private static string Run(string statusBits, string[] files, params string[] args)
        {
            string root = Path.Combine(Path.GetTempPath(), "em" + Guid.NewGuid().ToString("N"));
            string wd = Path.Combine(root, "IPSCOM", "M-7679");
            // The files go into the subfolder under the root that the program uses as its data
            // folder.
            Directory.CreateDirectory(wd);
            if (statusBits != null)
                File.WriteAllText(Path.Combine(wd, "statusbits.txt"), statusBits);
            // files holds name and content pairs, so its length must be even.
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(wd, files[i]), files[i + 1]);
            // XDG_DATA_HOME is process-wide and each Run replaces it, so LocalApplicationData
            // resolves to this run's root.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            // Application.Run returns only once the form closes, so the mode must finish and close
            // its window before the files are checked.
            Application.Run(new FormEquationMaker(args));
            return wd;
        }

        private static string Read(string wd, string file)
        {
            return File.ReadAllText(Path.Combine(wd, file));
        }

        [Fact]
        public void IpsGenerate_WritesEquationsAndElements()
        {
            string wd = Run(StatusBits, new[] { "logicmap.ips", Map(Circuit("IPSLogic1", AndDelay("IPS1"), AndDelayWires)) }, "IPS", "GENERATE");
            string eqn = Read(wd, "ipslogic.eqn");
            // The delay's input is listed as an output too, after IPS1.
            Assert.Contains("OUTORDER = IPS1 DLYIN0;", eqn);
            // The delay splits the logic: IPS1 takes DLYOUT0 and DLYIN0 takes the AND. Delays are
            // numbered from 0.
            Assert.Contains("IPS1 = DLYOUT0;\r\nDLYIN0 = ((IN1 * IN2));", eqn);
            // The rise and fall delays come from MillisecondsRD and MillisecondsFD.
            Assert.Contains("<EL type=\"DELAY\" id=\"0\" rise_delay=\"100\" fall_delay=\"5\"></EL>", Read(wd, "elements.xml"));
        }

        [Fact]
        public void IpsGenerate_EmptyMapWritesTwoZeroBytes()
        {
            string wd = Run(StatusBits, new[] { "logicmap.ips", Map("") }, "IPS", "GENERATE");
            // An empty profile still yields ipsrom.bin, two zero bytes long.
            Assert.Equal(new byte[] { 0, 0 }, File.ReadAllBytes(Path.Combine(wd, "ipsrom.bin")));
        }

        [Fact]
        public void IpsClean_RemovesOldBinaries()
        {
            // The contents are placeholders; CLEAN must remove both files.
            string wd = Run(StatusBits, new[] { "ipsrom.bin", "x", "lutrom.bin", "x" }, "IPS", "CLEAN");
            Assert.False(File.Exists(Path.Combine(wd, "ipsrom.bin")) || File.Exists(Path.Combine(wd, "lutrom.bin")));
        }

        [Fact]
        public void MissingStatusBits_WritesLog()
        {
            // Without statusbits.txt the log names the missing file and no equations are written.
            string wd = Run(null, new string[0], "IPS", "GENERATE");
            Assert.Contains("statusbits.txt", Read(wd, "log.txt"));
            Assert.False(File.Exists(Path.Combine(wd, "ipslogic.eqn")));
        }

        [Fact]
        public void LedGenerate_WritesBigLed()
        {
            string gates = Gate(1, "UserInput", "IN1") + Gate(2, "UserInput", "IN2") + Gate(3, "Or", "Or", "NumInputs=\"2\"") + Gate(4, "UserOutput", "IPS1");
            // LED maps name their profile by colour, so Profile1 becomes Color_Red.
            string map = Map(Circuit("LED1", gates, Wire(1, 3, 0) + Wire(2, 3, 1) + Wire(3, 4, 0))).Replace("Profile1", "Color_Red");
            string wd = Run(StatusBits, new[] { "logicmap.led", map }, "LED", "GENERATE");
            // The Or gate becomes + between its inputs.
            Assert.Contains("OUTORDER = IPS1;\r\nIPS1 = (IN1 + IN2);", Read(wd, "bigled.eqn"));
        }

        [Fact]
        public void CheckIps_CircuitWithoutInputsWritesOneByte()
        {
            string noInputs = Map(Circuit("IPSLogic1", Gate(1, "UserOutput", "IPS1"), ""));
            string withInputs = Map(Circuit("IPSLogic1", AndDelay("IPS1"), AndDelayWires));
            // The last argument names the map to check and the file to write. logicmap.ips has no
            // inputs in both runs, so a.ips alone decides: without inputs b.bin holds one zero
            // byte, with inputs there is no b.bin.
            string wd = Run(StatusBits, new[] { "logicmap.ips", noInputs, "a.ips", noInputs }, "IPSLOGIC", "CHECKIPS", "M-7679", "a.ips,b.bin");
            Assert.Equal(new byte[] { 0 }, File.ReadAllBytes(Path.Combine(wd, "b.bin")));
            wd = Run(StatusBits, new[] { "logicmap.ips", noInputs, "a.ips", withInputs }, "IPSLOGIC", "CHECKIPS", "M-7679", "a.ips,b.bin");
            Assert.False(File.Exists(Path.Combine(wd, "b.bin")));
        }

        [Fact]
        public void ProfileCopy_CopiesLogicsAndCompiles()
        {
            // Copy mode rewrites all eight logics of both profiles, so the map holds each of them.
            Func<int, string> profile = p => string.Concat(Enumerable.Range(1, 8).Select(i =>
                p == 1 && i == 1 ? Circuit("IPSLogic1", AndDelay("IPS1"), AndDelayWires)
                                 : Circuit("IPSLogic" + i, Gate(1, "UserOutput", "IPS" + ((p - 1) * 8 + i)), "")));
            // Profile1 and Copy2 copy profile 1 into profile 2, then compile.
            string wd = Run(StatusBits, new[] { "logicmap.ips", Map(profile(1), profile(2)) }, "Profile1", "Copy2");
            // The copied AND-delay drives IPS9, the first output of profile 2 ((2 - 1) * 8 + 1),
            // and uses delay 1 because profile 1 keeps delay 0.
            Assert.Contains("IPS9 = DLYOUT1;\r\nDLYIN1 = ((IN1 * IN2));", Read(wd, "ipslogic.eqn"));
            // Index 1 of the split is the text after the first Profile2, so the rewritten profile
            // 2 holds a Delay gate.
            Assert.Contains("Delay", Read(wd, "logicmap.ips").Split(new[] { "Profile2" }, StringSplitOptions.None)[1]);
            // The compile step also ran: the log reports lutrom.bin and ipsrom.bin exists.
            Assert.Contains("written to lutrom.bin", Read(wd, "log.txt"));
            Assert.True(File.Exists(Path.Combine(wd, "ipsrom.bin")));
        }

        /// <summary>
        /// BINFILE compiles the existing ipslogic.eqn through LogicDll. The binary holds one LUT
        /// whose inputs are status bit numbers and whose truth table gives IN1 AND NOT IN2, then
        /// the counter from elements.xml. The header line and NOTUSED lines of statusbits.txt are skipped.
        /// </summary>
        [Fact]
        public void BinFile_CompilesEquationsToLutBinary()
        {
            string wd = Run("NAME BIT DESCRIPTION\r\nNOTUSED 5\r\n" + StatusBits, new[] { "ipslogic.eqn", "INORDER = IN1 IN2;\r\nOUTORDER = IPS1;\r\nIPS1 = IN1 * !IN2;\r\n",
                                                "elements.xml", "<Elements><EL type=\"COUNTER\" id=\"3\" preset=\"5\" compare=\"7\" comp_logic=\"1\"></EL></Elements>" }, "BINFILE", "x");
            // The run rewrites statusbits.txt, adding a _LOGIC_TRUE entry.
            Assert.Contains("_LOGIC_TRUE", Read(wd, "statusbits.txt"));
            using (var reader = new BinaryReader(File.OpenRead(Path.Combine(wd, "ipsrom.bin"))))
            {
                // The binary opens with two UInt16 fields, both 1 for this file.
                Assert.Equal(1, reader.ReadUInt16());
                Assert.Equal(1, reader.ReadUInt16());
                // Next come the input count as a byte, a zero byte and the output's bit number,
                // 101 for IPS1.
                int inputs = reader.ReadByte();
                Assert.Equal(0, reader.ReadByte());
                Assert.Equal(101, reader.ReadUInt16());
                // Five input slots follow whatever the count; only the first two are used here.
                ushort[] refs = Enumerable.Range(0, 5).Select(i => reader.ReadUInt16()).ToArray();
                // The truth table is a 32-bit mask whose bit m is the output for input combination
                // m.
                uint table = reader.ReadUInt32();
                Assert.Equal(2, inputs);
                for (int in1 = 0; in1 < 2; in1++)
                    for (int in2 = 0; in2 < 2; in2++)
                    {
                        // Input i contributes its value at bit i, and refs[i] says which status
                        // bit it reads. With refs {1, 2}, IN1 = 1 and IN2 = 0 give m = 1; with
                        // refs {2, 1} they give m = 2. Either order must set only that
                        // combination's bit.
                        int m = Enumerable.Range(0, inputs).Sum(i => (refs[i] == 1 ? in1 : in2) << i);
                        Assert.Equal(in1 == 1 && in2 == 0, (table >> m & 1) == 1);
                    }
                // The counter record follows: UInt16 2, id 3 as UInt16, then preset 5, compare 7
                // and comp_logic 1 as UInt32.
                Assert.Equal(new uint[] { 2, 3, 5, 7, 1 }, new uint[] { reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadUInt32() });
            }
        }

        [Fact]
        public void BinFile_NameMissingFromStatusBitsWritesNoBinary()
        {
            // IN7 is missing from StatusBits, so the log names it and no binary is written.
            string wd = Run(StatusBits, new[] { "ipslogic.eqn", "INORDER = IN1 IN7;\r\nOUTORDER = IPS1;\r\nIPS1 = IN1 * IN7;\r\n" }, "BINFILE", "x");
            Assert.Contains("not in statusbits.txt: IN7", Read(wd, "log.txt"));
            Assert.False(File.Exists(Path.Combine(wd, "ipsrom.bin")));
        }

        /// <summary>
        /// Xor expands to a sum of products, Nand to a negated product, and a group name to its
        /// members from statusbits.txt in INORDER.
        /// </summary>
        [Fact]
        public void IpsGenerate_GateAndGroupRules()
        {
            string xor = Gate(1, "UserInput", "IN1") + Gate(2, "UserInput", "IN2") + Gate(3, "Xor", "Xor", "NumInputs=\"2\"") + Gate(4, "UserOutput", "IPS1");
            // Replace renames both the gate type and its name to Nand and moves the output to
            // IPS2; the IDs are unchanged, so wires still fits.
            string nand = xor.Replace("Xor", "Nand").Replace("IPS1", "IPS2");
            // ANY_F81_T has no bit of its own; it expands to the two F81 names in StatusBits.
            string group = Gate(1, "UserInput", "ANY_F81_T") + Gate(2, "UserOutput", "IPS3");
            string wires = Wire(1, 3, 0) + Wire(2, 3, 1) + Wire(3, 4, 0);
            string phases = Gate(1, "UserInput", "F27_1_3PH_T") + Gate(2, "UserOutput", "IPS9");
            // The three phase bits are appended so F27_1_3PH_T can be expanded.
            string wd = Run(StatusBits + "F27_1A_T 11\r\nF27_1B_T 12\r\nF27_1C_T 13\r\n", new[] { "logicmap.ips", Map(Circuit("IPSLogic1", xor, wires) + Circuit("IPSLogic2", nand, wires) +
                Circuit("IPSLogic3", group, Wire(1, 2, 0)) + Circuit("IPSLogic4", phases, Wire(1, 2, 0))) }, "IPS", "GENERATE");
            string eqn = Read(wd, "ipslogic.eqn");
            Assert.Contains("IPS1 = (!(IN1) * (IN2)) + ((IN1) * !(IN2));", eqn);
            Assert.Contains("IPS2 = !(IN1 * IN2);", eqn);
            Assert.Contains("ANY_F81_T = F81_1_T + F81_2_T;", eqn);
            // The first line of the file lists the inputs, so the group members appear there.
            Assert.Contains("F81_1_T F81_2_T", eqn.Split('\r')[0]);
            // A three-phase input is the AND of its phases, each one an input of its own.
            Assert.Contains("F27_1_3PH_T = F27_1A_T * F27_1B_T * F27_1C_T;", eqn);
            Assert.Contains("F27_1A_T F27_1B_T F27_1C_T", eqn.Split('\r')[0]);
        }

        /// <summary>
        /// Seventeen delays pass the limit of 16 that holds before release 22; an unconnected
        /// input left in an LED circuit whose other output resolves makes it incomplete.
        /// </summary>
        [Fact]
        public void IpsGenerate_LimitAndIncompleteErrors()
        {
            // Gates 2 through 18 are 17 delays between IN1 (ID 1) and IPS1 (ID 99).
            string chain = Gate(1, "UserInput", "IN1") + Gate(99, "UserOutput", "IPS1") +
                           string.Concat(Enumerable.Range(2, 17).Select(i => Gate(i, "Delay", "Delay", "MillisecondsRD=\"1\" MillisecondsFD=\"1\"")));
            // Wires 1→2 through 17→18 chain the delays, then 18→99 feeds the output.
            string wires = string.Concat(Enumerable.Range(1, 17).Select(i => Wire(i, i + 1, 0))) + Wire(18, 99, 0);
            string wd = Run(StatusBits, new[] { "logicmap.ips", Map(Circuit("IPSLogic1", chain, wires)) }, "IPS", "GENERATE");
            // The whole log is this single message.
            Assert.Equal("Message:Deley gates: the limit of 16 is exceeded.\r\n", Read(wd, "log.txt"));
            Assert.False(File.Exists(Path.Combine(wd, "ipslogic.eqn")));

            // One output resolves and the other has an open And input.
            string open = Gate(1, "UserInput", "IN1") + Gate(3, "And", "And", "NumInputs=\"2\"") + Gate(4, "UserOutput", "IPS1") + Gate(5, "UserOutput", "IPS2");
            // IN1 feeds And port 0 and IPS2 directly; the And feeds IPS1 while its port 1 stays
            // open.
            string led = Map(Circuit("LED1", open, Wire(1, 3, 0) + Wire(3, 4, 0) + Wire(1, 5, 0))).Replace("Profile1", "Color_Red");
            wd = Run(StatusBits, new[] { "logicmap.led", led }, "LED", "GENERATE");
            Assert.StartsWith("Message:Incomplete circuit", Read(wd, "log.txt"));
        }
    }
}
