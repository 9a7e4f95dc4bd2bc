/*
 * Tool window for reading and writing device registers directly through the communication data
 * flow. The user enters one-based register numbers, which GetRegister converts to zero-based
 * addresses for the protocol. Read fills the list with up to 256 consecutive values shown as hex,
 * unsigned and signed 16-bit, and selecting a row copies its register and value back into the edit
 * boxes. Write Hex and Write Dec send the value to one register or, with the double-register box
 * checked, split it across two. Each protocol call runs with m_Comm.Lock set, and the lock is
 * cleared afterwards.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;


using DeviceDataSet;
namespace Utility
{
    public partial class FormPack : Form
    {
        private CCommDataFlow m_Comm;

        public FormPack()
        {
            InitializeComponent();
        }

        private void FormPack_Load(object sender, EventArgs e)
        {
            // Without a CCommDataFlow there is no protocol to talk to, so the form closes; the
            // statements after Close still run.
            m_Comm = CDataSet.DataSet.DataFlow as CCommDataFlow;

            if (m_Comm == null)
            {
                Close();
            }

            // Raised from the designer's 65535 so that a double-register value up to
            // Int32.MaxValue can be entered.
            _num_Hex.Maximum = Int32.MaxValue;
            _num_Dec.Maximum = Int32.MaxValue;
        }

        private int GetRegister()
        {
            // Register 1 maps to address 0; an entry of 0 gives -1, which each caller rejects.
            return (int)_num_Register.Value - 1;
        }

        // Read
        private void button_Read_Click(object sender, EventArgs e)
        {
            try
            {
                int count = (int)_num_Count.Value;
                int startReg = GetRegister();

                if (startReg < 0)
                {
                    MessageBox.Show("Enter a register number greater than 0");
                    return;
                }

                int[] data = new int[count];
                m_Comm.Lock = true;
                if (!m_Comm.Protocol.ReadData(startReg, data, count))
                {
                    m_Comm.Protocol.ShowLastErrorMessage();
                    m_Comm.Lock = false;
                    return;
                }
                m_Comm.Lock = false;

                m_List.BeginUpdate();
                m_List.Items.Clear();
                for (int i = 0; i < count; i ++)
                {
                    ListViewItem item = new ListViewItem((i + 1).ToString("d"));
                    item.UseItemStyleForSubItems = false;
                    // Shows the one-based register number zero-padded to four digits, so register
                    // 12 appears as "0012".
                    item.SubItems.Add(((int)_num_Register.Value + i).ToString("d04"));
                    item.SubItems.Add((data[i]).ToString("X04"));
                    item.SubItems.Add((data[i]).ToString("d"));
                    // Casting to short reinterprets the low 16 bits as signed: a raw 0xFFFF shows
                    // as FFFF, 65535 and -1.
                    item.SubItems.Add(((short)data[i]).ToString("d"));

                    // Colors
                    item.SubItems[1].ForeColor = Color.Blue;
                    item.SubItems[2].ForeColor = Color.Purple;
                    item.SubItems[3].ForeColor = Color.Teal;
                    item.SubItems[4].ForeColor = Color.DarkGreen;

                    m_List.Items.Add(item);
                }
                m_List.EndUpdate();
            }
            catch
            { }
        }


        private void m_List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_List.SelectedItems.Count == 1)
            {
                // Parses the decimal column and the padded register column, so "0012" puts
                // register 12 back into the up-down.
                int val = Int32.Parse(m_List.SelectedItems[0].SubItems[3].Text);
                _num_Register.Value = Int32.Parse(m_List.SelectedItems[0].SubItems[1].Text);
                _num_Hex.Value = val;
                _num_Dec.Value = val;
            }
        }

        private void Button_WriteHex_Click(object sender, EventArgs e)
        {
            int startReg = GetRegister();

            if (startReg < 0)
            {
                MessageBox.Show("Enter a register number greater than 0");
                return;
            }

            if (double_Reg.Checked == false && _num_Hex.Value > ushort.MaxValue)
            {
                MessageBox.Show("Enter a value no greater than 65535 for a single register");
                return;
            }

            m_Comm.Lock = true;

            if (double_Reg.Checked == false)
            {
                if (!m_Comm.Protocol.WriteData(startReg, (ushort)_num_Hex.Value))
                {
                    m_Comm.Protocol.ShowLastErrorMessage();
                }
            }
            else
            {
                int val = (int)_num_Hex.Value;
                int[] data = new int[2];
                // The low word goes to the first register and the high word to the second:
                // 0x00012345 becomes data[0] = 0x2345 and data[1] = 0x0001.
                data[0] = val & 0xFFFF;
                data[1] = (int)((val & 0xFFFF0000) >> 16);
                if (!m_Comm.Protocol.WriteData(startReg, data, 2))
                {
                    m_Comm.Protocol.ShowLastErrorMessage();
                }
               
            }

            m_Comm.Lock = false;
        }

        private void button_WriteDec_Click(object sender, EventArgs e)
        {
            int startReg = GetRegister();
            
            if (startReg < 0)
            {
                MessageBox.Show("Enter a register number greater than 0");
                return;
            }

            int val = (int)_num_Dec.Value;
            m_Comm.Lock = true;

            if (double_Reg.Checked == false)
            {
                // Unlike Write Hex, no 65535 check is made here, and the int overload of WriteData
                // receives the value.
                if (!m_Comm.Protocol.WriteData(startReg, val))
                {
                    m_Comm.Protocol.ShowLastErrorMessage();
                }
                
            }
            else
            {
                int[] data = new int[2];               
                data[0] = val & 0xFFFF;
                data[1] = (int)((val & 0xFFFF0000) >> 16);
                if (!m_Comm.Protocol.WriteData(startReg, data, 2))
                {
                    m_Comm.Protocol.ShowLastErrorMessage();
                }
            }
            m_Comm.Lock = false;
        }
     


    }
}
