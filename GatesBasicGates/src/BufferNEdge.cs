/*
 * Outputs true on every evaluation except when the input is false while the previous output was
 * true, in which case it outputs false and starts a one-shot 1 ms timer. When the timer elapses,
 * its handler calls the inherited RunCompute and logs the time the event was raised.
 */
using System;
using System.Timers; 

namespace Gates.BasicGates
{
    public class BufferNEdge : AbstractGate
    {
        private bool m_lastState = false;
        private static System.Timers.Timer bTimer;
        public override string Name => "NEDGE";

        public override string _Tooltip => "NEDGE";
        protected override bool[] Compute(bool[] inp) {
            // m_lastState holds the previous output, not the previous input: with previous output
            // true and input false this returns false, and a following call with input still false
            // returns true.
            if (inp[0] == false && m_lastState == true)
            {
                m_lastState = false;
                SetTimer();
            }
            else
            {
                m_lastState = true;
            }
            
            return new bool[] { m_lastState };
        }

        private void SetTimer()
        {
            bTimer = new System.Timers.Timer(1);
            bTimer.Elapsed += OnTimedEvent;
            bTimer.AutoReset = false;
            bTimer.Enabled = true;

        }
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            RunCompute();
            Console.WriteLine("The Elapsed event was raised at {0:HH:mm:ss.fff}",
                              e.SignalTime);
        }

        public BufferNEdge() : base(1, 1) {
        }
    }
}
