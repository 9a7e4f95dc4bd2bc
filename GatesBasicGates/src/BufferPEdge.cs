/*
 * Outputs false on every evaluation except when the input is true while the previous output was
 * false, in which case it outputs true and starts a one-shot 1 ms timer. When the timer elapses,
 * its handler calls the inherited RunCompute and logs the time the event was raised.
 */
using System;
using System.Threading;
using System.Timers; 
    

namespace Gates.BasicGates
{
    public class BufferPEdge : AbstractGate
    {
        private bool m_lastState = false;
        /// <summary>
        /// The field is static, so every instance shares it, and it holds whichever timer was
        /// started most recently.
        /// </summary>
        private static System.Timers.Timer aTimer;
        public override string Name => "PEDGE";
        public override string _Tooltip => "PEDGE";
        protected override bool[] Compute(bool[] inp) {
            if(inp[0] == true && m_lastState == false) {
                m_lastState = true;
                SetTimer();
            }                
            else {
                m_lastState = false;
            }

            return new bool[] { m_lastState };
        }
        public BufferPEdge() : base(1, 1) {
        }

        private void SetTimer()
        {
            aTimer = new System.Timers.Timer(1);
            aTimer.Elapsed += OnTimedEvent;
            aTimer.AutoReset = false;
            aTimer.Enabled = true;
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            RunCompute();
            Console.WriteLine("The Elapsed event was raised at {0:HH:mm:ss.fff}",
                              e.SignalTime);
        }
    }
}
