using System;

namespace BasicControls
{
    public class LED_LabelControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label;
        private System.DateTime m_blinkStatTime;
        private LEDControl ledControl;
        private System.Windows.Forms.Timer blinkTimer;

        public LED_LabelControl()
        {
            InitializeComponent();
            ledControl.OffColor = System.Drawing.Color.FromArgb(128, 192, 64, 64);
            ledControl.LEDControl_ColorChanged(null, null);
        }
        public override string Text { get { return label.Text; } set { label.Text = value; } }
        public bool Value { get { return blinkTimer.Enabled; } set { if (value) { m_blinkStatTime = DateTime.Now; blinkTimer.Enabled = true; blinkTimer.Start(); } } }

        public override System.Drawing.Color ForeColor { get { return label.ForeColor; } set { label.ForeColor = value; } }
        private void OnBlinkTimerEvent(object sender, EventArgs e)
        {
            ledControl.Value = !ledControl.Value;
            if ((DateTime.Now - m_blinkStatTime).TotalSeconds >= 3.0)
            {
                blinkTimer.Enabled = false;
                ledControl.Value = false;
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.blinkTimer = new System.Windows.Forms.Timer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ledControl = new BasicControls.LEDControl();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoEllipsis = true;
            this.label.AutoSize = true;
            this.label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label.ForeColor = System.Drawing.Color.Red;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Margin = new System.Windows.Forms.Padding(0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(69, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Write Activity";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // blinkTimer
            // 
            this.blinkTimer.Tick += new System.EventHandler(this.OnBlinkTimerEvent);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.label);
            this.panel1.Controls.Add(this.ledControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(84, 13);
            this.panel1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(88, 17);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // ledControl
            // 
            this.ledControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.ledControl.ForeColor = System.Drawing.Color.Red;
            this.ledControl.Location = new System.Drawing.Point(69, 0);
            this.ledControl.Margin = new System.Windows.Forms.Padding(0);
            this.ledControl.MaximumSize = new System.Drawing.Size(15, 15);
            this.ledControl.MinimumSize = new System.Drawing.Size(15, 15);
            this.ledControl.Name = "ledControl";
            this.ledControl.OffColor = System.Drawing.Color.Gray;
            this.ledControl.Size = new System.Drawing.Size(15, 15);
            this.ledControl.TabIndex = 1;
            this.ledControl.Text = "ledControl";
            // 
            // LED_LabelControl
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LED_LabelControl";
            this.Size = new System.Drawing.Size(88, 17);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }


}
