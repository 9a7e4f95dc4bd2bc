/*
 * Runs a background thread that reads or writes device registers for named tasks and passes the
 * results to their callbacks. A System.Timers.Timer sets an AutoResetEvent each interval unless
 * Lock is set, and the thread waits on that event between passes over the task list. Each task has
 * a countdown, so with a delay of D it acts once every D+1 passes. Lock lets foreground code use
 * the protocol: setting it waits until the current pass ends, and a running pass stops at the next
 * task once it sees the flag. Tasks start disabled and need EnableTask, and the thread starts when
 * the first task is added.
 */
using Setpoint;
using System;
using Communication;
using System.Threading;
using System.Windows.Forms;

namespace DeviceDataSet
{
    public class CCommunicationTask
    {
        /// <summary>
        /// Stored in CTaskItem.m_Type as an int.
        /// </summary>
        private enum CommunicationType {Read = 0, Write, Reset};
        private class CTaskItem 
        {
            public  string					id;
            public Form                     m_Form;
            public  bool					m_Enabled;
            public  int						m_Register;//Modbus Reg. number
            public  int						m_Type;//Task type
            public  int[]					m_DataBuffer; //Value buffer
            public  int						m_DelayCounter;//Counter delay for before enable task.
            public  Delegate_CommunicationTask m_Callback;//Callback method-pointer 
   
            protected int  m_Counter;

            /// <summary>
            /// Both counters start at 5, so a new task skips five passes before its first run.
            /// </summary>
            public CTaskItem() 
            {
                m_DelayCounter		= 5;
                m_Counter			= 5;
            }
            /// <summary>
            /// With a form, Invoke runs the callback on that form's UI thread and blocks the worker
            /// until it returns. Exceptions from the callback are swallowed, so a failing callback
            /// cannot end the thread.
            /// </summary>
            public void CallBack()
            {
                try
                { 
                    if (m_Callback != null)
                    {
                        if (m_Form == null)
                            m_Callback(id, m_DataBuffer);
                        else
                        {
                            Object[] args = new Object[2];
                            args[0] = (object)id;
                            args[1] = (object)m_DataBuffer;
                            m_Form.Invoke(m_Callback, args);
                        }
                    }

                }
                catch {}               
            }
            public int Delay 
            {
                get {return m_DelayCounter;}
                set 
                {
                    m_DelayCounter = value;
                    // Zeroing the counter makes the task run on the next pass, then wait Delay
                    // passes between runs.
                    m_Counter = 0;//Immediately Read
                }
            }

            /// <summary>
            /// Each get advances the countdown. With Delay 2 just set, passes return true, false,
            /// false, true, so the task runs every third pass.
            /// </summary>
            public bool Timeout_Delay
            {
                get 
                {
                    if(m_Counter > 0)
                    {
                        m_Counter--;
                        return false;
                    }
                    m_Counter = m_DelayCounter;
                    return true;
                }
            }

            internal void ResetTimeout()
            {
                m_Counter = 0;
            }
        }

        /// <summary>
        /// Keyed by id for the add and update methods; the worker walks it by index.
        /// </summary>
        private Setpoint.CCollection<CTaskItem>		m_TaskList;
        private Thread						m_Thread;
        private System.Timers.Timer			m_Timer;
        protected AutoResetEvent				m_TaskTriggerEvent;
        /// <summary>
        /// m_Busy is true while a pass runs and lets the Lock setter wait for it; m_AllDisabled
        /// records whether the last pass found no enabled task.
        /// </summary>
        private bool						m_Lock;					
        private bool						m_Busy;
        private volatile  bool				m_Exit;
        private bool						m_AllDisabled;

        protected int                        m_FailEthernetCounter = 0;    

        /// <summary>
        /// The worker dereferences Protocol.Connection, so this must be assigned before the first
        /// task is added.
        /// </summary>
        public CProtocol Protocol;
        
        public CCommunicationTask(int interval) 
        {
            m_TaskList		= new Setpoint.CCollection<CTaskItem>();
            m_Thread		= new Thread(new ThreadStart(ThreadProc));
            m_Timer         = new System.Timers.Timer();
            m_Timer.Interval= interval;//ms
            m_Timer.Elapsed	+= new System.Timers.ElapsedEventHandler( OnTimedEvent );
            // The timer runs from construction; the thread does not start until a task is added.
            m_Timer.Enabled = true;
            m_TaskTriggerEvent = new AutoResetEvent(false);
        }
        /// <summary>
        /// Sets the exit flag, stops the timer and locks so a running pass ends early. It then
        /// signals the event and joins in 500 ms slices, pumping messages in between so a worker
        /// blocked in a form Invoke can finish. If the thread never started, only the exit flag is
        /// set.
        /// </summary>
        public void Close()
        {
            m_Exit = true;
            if(m_Thread.IsAlive)
            {
                m_Timer.Enabled		 = false;
                m_Lock = true;
                while (m_Thread.IsAlive )
                {
                    m_TaskTriggerEvent.Set();
                    if (!m_Thread.Join(500))
                        Application.DoEvents();
                }
            }
        }
        ~CCommunicationTask() 
        {
            // The finalizer stops the thread before closing the event it waits on.
            Close();
            m_TaskTriggerEvent.Close();
        }
        public double Interval
        {
            get{ return m_Timer.Interval; }
            set{ m_Timer.Interval = value; }
        }
        /// <summary>
        /// An existing id is reused: the register and callback are replaced, and the buffer is kept
        /// unless the count differs. Its enabled state and delay are kept as well.
        /// </summary>
        public void AddReadTask(string id, int register, int count, 
            Delegate_CommunicationTask callback,
            Form form)
        {
            CTaskItem task = m_TaskList[id];
            if(task != null)
            {
                task.m_Register = register;
                if( task.m_DataBuffer.Length != count)
                    task.m_DataBuffer = new int[count];
            }
            else
            {
                task = m_TaskList.Add(id, new CTaskItem());
                task.id = id;
                task.m_Register = register;
                task.m_DataBuffer = new int[count];
            }
            task.m_Form = form;
            task.m_Type = (int)CommunicationType.Read;
            task.m_Callback = callback;
            if(!m_Thread.IsAlive) m_Thread.Start();
        }
        public void updateTaskSetpoint(string id, int register)
        {
            CTaskItem task = m_TaskList[id];
            if(task != null)
            {
                task.m_Register = register;
                    
            }
        }
        /// <summary>
        /// Adds to the task's delegate chain; an unknown id is ignored.
        /// </summary>
        public void AddTaskCallback( string id, Delegate_CommunicationTask callback )
        {
            CTaskItem task = m_TaskList[id];
            if(task == null) return;
            if(task.m_Callback == null)
                task.m_Callback = callback;
            else
                task.m_Callback  += callback;
        }
        public void RemoveTaskCallback( string id, Delegate_CommunicationTask callback )
        {
            CTaskItem task = m_TaskList[id];
            if(task == null) return;
            if(task.m_Callback != null)
                task.m_Callback -= callback;
            // Removing the last callback also disables the task.
            if(task.m_Callback == null) 
                task.m_Enabled = false;
        }

        public bool IsTaskExist(string id)
        {
            return m_TaskList[id] != null;
        }

        public bool IsTaskCallbackExist(string id)
        {
            if (m_TaskList[id] == null)
                return false;

            return m_TaskList[id].m_Callback != null;
        }
        /// <summary>
        /// Unlike RemoveTaskCallback, removing the last callback here leaves the task enabled;
        /// CallBack then does nothing.
        /// </summary>
        public void ChangeTaskCallback( string id, Delegate_CommunicationTask callback, bool add )
        {
            CTaskItem task = m_TaskList[id];
            if(task == null) return;
            if(task.m_Callback == null && add)
                task.m_Callback = callback;
            else  if(add)
                task.m_Callback  += callback;
            else
                task.m_Callback  -= callback;
        }
        /// <summary>
        /// The task keeps writing the same value each time its delay expires, for as long as it is
        /// enabled. For an existing id, only element 0 of its current buffer is overwritten, and
        /// the task becomes a write task.
        /// </summary>
        public void AddWriteTask(string id, int register, int value, 
            Delegate_CommunicationTask callback, Form form)
        {
            CTaskItem task = m_TaskList[id];
            if(task != null)
            {
                task.m_Register = register;
            }
            else
            {
                task = m_TaskList.Add(id, new CTaskItem());
                task.id = id;
                task.m_Register = register;
                task.m_DataBuffer = new int[1];
            }
            task.m_Form = form;
            task.m_DataBuffer[0] = value;
            task.m_Type = (int)CommunicationType.Write;
            task.m_Callback = callback;
            if(!m_Thread.IsAlive) m_Thread.Start();
        }

        /// <summary>
        /// Zeroes the buffer and delivers it through the callback on the caller's side, via Invoke
        /// when a form is set.
        /// </summary>
        public void resetTaskData(string id)
        {
            CTaskItem task = m_TaskList[id];
            if (task != null)
            {
                Array.Clear(task.m_DataBuffer, 0, task.m_DataBuffer.Length);
                task.CallBack();
            }
        }

        public void EnableTask(string id, bool enabled)
        {
            CTaskItem task = m_TaskList[id];
            if(task != null)
            {
                task.m_Enabled = enabled;
            }
            if(enabled) m_AllDisabled = false;
        }

        public void SetTaskDelay(string id, int counter)
        {
            CTaskItem task = m_TaskList[id];
            if(task != null)
            {
                task.Delay = counter;
            }
        }

        public bool Lock
        {
            get { return m_Lock; }
            set
            {
                // The wait pumps messages every 10 ms, because a pass may be blocked in a form
                // Invoke that only this UI thread can run.
                if (value)
                {
                    m_Lock = true;
                    while (m_Busy)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
                else m_Lock = false;
            }
        } 


        /// <summary>
        /// Runs on a thread-pool thread; no pass is triggered while locked.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e )
        {
            if( ! m_Lock)
            {   m_TaskTriggerEvent.Set();
            }
                
        }

        private void ThreadProc()
        {
            m_Busy = false;
            m_Lock = false;
            CTaskItem task;
            bool allDisabled = true;

            while( ! m_Exit)
            {
                allDisabled = true;
                m_Busy = true;

                for(int i=0; i<m_TaskList.Count; i++)
                {
                    // Checked before every task, so Lock or a disconnect takes effect after at
                    // most one protocol call.
                    if(m_Lock || ! Protocol.Connection.IsConnected) break;
                    task = m_TaskList[i];
                    string taskKey = m_TaskList.GetKey(i);
                    if(!task.m_Enabled) continue;
                    allDisabled = false;
                    if(task.m_Type == (int)CommunicationType.Read)
                    {
                        if(task.Timeout_Delay )
                        {
                            if( Protocol.ReadData(task.m_Register, task.m_DataBuffer, task.m_DataBuffer.Length ))
                            {
                                task.CallBack();
                            }
                            else
                            {
                                if(!Protocol.Connection.IsConnected)
                                    break;
                                // A failed read repeats the same task on the next pass, with its delay
                                // reset. This continues until success, a disconnect or Lock.
                                task.ResetTimeout();//retry on next pass
                            }
                        }
                    }
                    else if(task.m_Type == (int)CommunicationType.Write)
                    {
                        if(task.Timeout_Delay)
                        {
                            // A failed write is not retried early; it waits for its next delay.
                            if( Protocol.WriteData(task.m_Register, task.m_DataBuffer[0]))
                            {
                                task.CallBack();
                            }
                            else
                                if( ! Protocol.Connection.IsConnected) break;
                        }
                    }
                    else if(task.m_Type == (int)CommunicationType.Reset)
                    {
                        if(task.Timeout_Delay )
                        {
                            if( Protocol.ResetData(task.m_Register))
                                task.CallBack();
                            else
                                if(!Protocol.Connection.IsConnected) break;
                        }
                    }
                }
                m_Busy = false;
                m_AllDisabled = allDisabled;
                if(!m_Exit)
                {
                    // Blocks until the timer or Close signals; a signal set during the pass lets
                    // the next pass start at once.
                    m_TaskTriggerEvent.WaitOne();
                }
            }
        }
     
    }
}
