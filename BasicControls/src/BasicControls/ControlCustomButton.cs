/*
 * Button that carries a link string, where a single space means unlinked, and shows its state by
 * colour: red while selected, otherwise yellow when linked and transparent when not. While Init is
 * false, an assignment to spLink is stored silently and marks the button initialised. After that,
 * changes that would replace or clear an existing link ask the user for confirmation, and accepted
 * changes are copied into linkedText when one is attached.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BasicControls
{
    public class ControlCustomButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// The single space is the unlinked marker that isSelected, spLink and Confirm all compare
        /// against.
        /// </summary>
        string linked = " ";
        bool selected;
        bool initialized;
        bool userConfirm;
        string m_nodetag = "";
        public TextBox linkedText;

        private System.ComponentModel.IContainer components = null;
        public ControlCustomButton()
        {
            InitializeComponent();
            this.Text = " ";
        }
        public bool Init
        {//1 - init done
            get { return initialized; }
            set { initialized = value; }    
        }
        public bool isSelected
        {
            get { return selected; }
            set 
            {
                if (value)
                {
                    this.BackColor = Color.Red;
                    selected = value;
                }
                else
                {
                    selected = value;
                    // The unselected colour depends on the link held at the moment of deselection.
                    if (linked == " ")
                        this.BackColor = Color.Transparent;
                    else
                        this.BackColor = Color.Yellow;
                }
            }
        }

        public string Nodetag
        {
            get { return m_nodetag; }
            set { m_nodetag = value; }
        }
        public string spLink
        {
            get { return linked; }
            set 
            {
                // Until Init is true, the value is stored without a prompt and without updating
                // linkedText, and Init becomes true.
                if (!initialized)
                {
                    linked = value;
                    initialized = true;
                }

                else if ((linked == " ") || (linked == value))
                {
                    linked = value;
                    if ((linkedText != null))
                        linkedText.Text = value;
                }

                else
                {
                    // An existing, different link is being replaced: a space means clearing, any
                    // other text means reassigning, and answering No keeps the old link.
                    switch (value)
                    {
                        case " ":
                            {
                                DialogResult clearbutton = MessageBox.Show("Are you sure you want to clear the button?", " ", MessageBoxButtons.YesNo);
                                if (clearbutton == DialogResult.Yes)
                                {
                                    linked = value;
                                    if (linkedText != null)
                                        linkedText.Text = value;
                                }
                                break;
                            }
                        default:
                            {
                                DialogResult reassignbutton = MessageBox.Show("Are you sure you want to reassign the button?", " ", MessageBoxButtons.YesNo);
                                if (reassignbutton == DialogResult.Yes)
                                {
                                    linked = value;
                                    if (linkedText != null)
                                        linkedText.Text = value;
                                }
                                break;
                            }
                    }
                }
            }
        }
        public bool Confirm
        {
            get { return userConfirm; }
            set
            {
                // Confirm cannot be true while the button is unlinked; the check uses the link
                // held at the time Confirm is assigned.
                if (linked == " ")
                    userConfirm = false;
                else
                    userConfirm = value;
            }
        }
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Text = " ";
        }
    }
}
