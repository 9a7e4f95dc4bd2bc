using System;

namespace Gates
{
    /// <summary>
    /// Base of every gate model: holds the input and output states and recomputes the outputs
    /// whenever an input changes or a gate asks for it (the edge gates do so from their timer).
    /// </summary>
    public abstract class AbstractGate
    {
        private readonly bool[] m_inputs;
        private bool[] m_outputs;

        /// <summary>
        /// Raised after a recompute that changed an output, on the thread that ran it (the edge
        /// gates' timer thread too) and before any other recompute, so handlers see each state.
        /// </summary>
        public event EventHandler StateChanged;

        protected AbstractGate(int numInputs, int numOutputs)
        {
            m_inputs = new bool[numInputs];
            m_outputs = new bool[numOutputs];
            // The outputs start as computed from all-low inputs, so a negative edge starts high.
            RunCompute();
        }

        public abstract string Name { get; }
        public abstract string _Tooltip { get; }

        /// <summary>
        /// Input state; setting a new value recomputes the outputs.
        /// </summary>
        public bool this[int input]
        {
            get { return m_inputs[input]; }
            set
            {
                if (m_inputs[input] == value) return;
                m_inputs[input] = value;
                RunCompute();
            }
        }

        public bool Output(int output)
        {
            lock (this) return m_outputs[output];
        }

        protected abstract bool[] Compute(bool[] inp);

        public void RunCompute()
        {
            lock (this)
            {
                bool[] outputs = Compute((bool[])m_inputs.Clone());
                bool changed = false;
                for (int i = 0; i < outputs.Length; i++)
                    changed |= outputs[i] != m_outputs[i];
                m_outputs = outputs;
                if (changed) StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
