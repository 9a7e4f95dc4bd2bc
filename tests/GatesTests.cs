/*
 * Checks single-input gates from the Gates library and the status-bits file reader. Edge attaches
 * a StateChanged handler, sets the inputs in order and collects each output the gate reports,
 * waiting until a timed pulse ends. The status-bits test parses a temporary file with
 * ClassStatusBitsConversion.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Gates;
using Gates.BasicGates;
using GatesWpf;
using IPSLogicCmn;
using Xunit;

namespace Tests
{
    public class GatesTests
    {
        [Fact]
        public void BufferCopiesItsInput()
        {
            var gate = new Gates.BasicGates.Buffer();
            gate[0] = true;
            Assert.True(gate.Output(0));
            gate[0] = false;
            Assert.False(gate.Output(0));
        }

        // Records every output change; the pulse's end comes from the timer's RunCompute.
        private static List<bool> Edge(AbstractGate gate, params bool[] inputs)
        {
            var seen = new List<bool>();
            var twoChanges = new ManualResetEventSlim();
            // The second reported change releases the wait.
            gate.StateChanged += (s, e) => { seen.Add(gate.Output(0)); if (seen.Count == 2) twoChanges.Set(); };
            foreach (bool input in inputs)
                gate[0] = input;
            // Waits up to 5 s for two changes, then 50 ms more so a third change would be caught.
            twoChanges.Wait(5000);
            Thread.Sleep(50);
            return seen;
        }

        [Fact]
        public void PositiveEdgeGivesOneShotPulse()
        {
            Assert.Equal(new[] { true, false }, Edge(new BufferPEdge(), true));
        }

        [Fact]
        public void NegativeEdgeDropsOutputOnce()
        {
            var gate = new BufferNEdge();
            // A negative-edge buffer starts with its output true.
            Assert.True(gate.Output(0));
            Assert.Equal(new[] { false, true }, Edge(gate, true, false));
        }

        [Fact]
        public void StatusBitsListAndDescriptions()
        {
            string file = Path.GetTempFileName();
            // Tabs and spaces both separate fields; the # line and the NOTUSED entry are left out
            // of the list.
            File.WriteAllText(file, "# NAME BIT\nTRIP_A\t\t3\nHOTLINE 7 Hot_Line_Tag\nNOTUSED 8\n");
            var sbc = new ClassStatusBitsConversion(file, IPSLogic.LogicType.IPS);
            Assert.Equal(new[] { "TRIP_A:3", "HOTLINE:7" }, sbc.getStatusBitsList().Select(b => b.nameSB + ":" + b.bitNum));
            Assert.Equal("Hot_Line_Tag", sbc.GetDescriptionFromFunction("HOTLINE"));
            // Without a description the name itself is returned.
            Assert.Equal("TRIP_A", sbc.GetDescriptionFromFunction("TRIP_A"));
            File.Delete(file);
        }
    }
}
