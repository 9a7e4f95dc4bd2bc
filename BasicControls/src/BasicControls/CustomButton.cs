/*
 * A Windows Forms button that holds a CSetpoints collection, a name and an integer offset, all set
 * by Bind and read back through read-only properties. The button itself never reads or changes the
 * setpoints.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Setpoint;

namespace BasicControls
{
    public class CustomButton: Button
    {
        private CSetpoints setpoints;
        private string setpointsName;
        private int offset;
        private IContainer components;
        public CustomButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All three values are replaced together and none is checked, so a null collection or any
        /// offset is stored as given.
        /// </summary>
        public void Bind(CSetpoints setpoint1,string name, int offset1 )
        {
            this.setpoints = setpoint1;
            this.setpointsName = name;
            this.offset = offset1;
        }

        public CSetpoints Setpoints
        {
            get { return setpoints; }
        }

        public string setName
        {
            get { return setpointsName; }
        }

        public int Offset
        {
            get { return offset; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }

}
