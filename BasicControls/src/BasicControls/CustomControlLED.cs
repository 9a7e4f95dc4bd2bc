/*
 * A button used as a three-state indicator: each time isSelected is set true, it steps from
 * transparent to light green, then red, then back to transparent, and setting it false resets it.
 * The current state chooses which of two link strings spLink reads and writes, one for green and
 * one for red. Confirm accepts true only once the green link has been set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BasicControls
{
    public class CustomControlLED:Button
    {
        private bool selected;
        private bool userConfirm;
        private int state;
        private string[] linked = { " ", " "};
        public TextBox linkedText;
        private IContainer components;

        public CustomControlLED()
        {
            InitializeComponent();
            this.Text = " ";
        }

        /// <summary>
        /// With value true, state goes from 0 to 1 (green) and from 1 to 2 (red); from 2 it reaches
        /// 3 and is reset to 0 (transparent). On that last step selected still becomes true, even
        /// though no color is shown.
        /// </summary>
        public bool isSelected
        {
            get { return selected;}
            set
            {
                if (value) 
                {
                    state = state + 1;
                    if (state == 1)
                    {
                        this.BackColor = Color.LightGreen;
                    }
                    else if (state == 2)
                    {
                        this.BackColor = Color.Red;
                    }
                    else
                    {
                        state = 0;
                        this.BackColor = Color.Transparent;
                    }
                    selected = value;
                }
                else
                {
                    state = 0;
                    selected = value;
                    this.BackColor = Color.Transparent;
                }
                    
            }
        }

        public string currentColor
        {
            get 
            {
                if (this.state == 1)
                {
                    return "Green";
                }
                else if (this.state == 2)
                {
                    return "Red";
                }
                else
                {
                    return "None";
                }
            }
        }

        /// <summary>
        /// State 1 uses linked[0] and state 2 uses linked[1]; in state 0 the getter returns "None"
        /// and the setter discards the value.
        /// </summary>
        public string spLink
        {
            get
            {
                if (this.state == 1 || this.state == 2)
                {
                    return linked[this.state - 1];
                }
                else
                {
                    return "None";
                }
                
            }

            set
            {
                if (this.state == 1 || this.state == 2)
                {
                    linked[this.state - 1] = value;
                }
            }
        }

        public bool Confirm
        {
            get { return userConfirm; }
            set
            {
                // Both entries start as a single space, so until spLink has been set while green,
                // any Confirm value is stored as false.
                if(this.linked[0] != " ")
                {
                    this.userConfirm = value;
                }
                else
                {
                    this.userConfirm = false; 
                }
                
            }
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
