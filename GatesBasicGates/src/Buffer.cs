/*
 * Copies the single input to the single output unchanged, as a one-input, one-output gate.
 */
using System;

namespace Gates.BasicGates
{
    public class Buffer : AbstractGate
    {
        public override string Name => "Buffer";
        public override string _Tooltip => "Buffer";
        protected override bool[] Compute(bool[] inp) =>
            new bool[] { inp[0] };
        public Buffer() : base(1, 1) {}

    }
}
