using System;

namespace BasicControls
{
    public class LED_ButtonControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private LEDControl ledControlGreen;
        private LEDControl ledControlRed;
        private LEDControl ledControlAmber;
        private int m_ColorClicked;
        public int ColorClicked
        {
            get { return m_ColorClicked; }
        }

        public bool LED_Green { 
            get { return ledControlGreen.Value; } 
            set { ledControlGreen.Value = value; } 
        }
        public bool LED_Red { 
            get { return ledControlRed.Value; } 
            set { ledControlRed.Value = value; } 
        }
        public bool LED_Amber { 
            get { return ledControlAmber.Value; } 
            set { ledControlAmber.Value = value; } 
        }

        public void setGreenLedToolTip(System.Windows.Forms.ToolTip toolTip, string caption) 
        {
            toolTip.SetToolTip(ledControlGreen, caption);
        }
        public void setRedLedToolTip(System.Windows.Forms.ToolTip toolTip, string caption)
        {
            toolTip.SetToolTip(ledControlRed, caption);
        }
        public void setAmberLedToolTip(System.Windows.Forms.ToolTip toolTip, string caption)
        {
            toolTip.SetToolTip(ledControlAmber, caption);
        }
        
        public LED_ButtonControl()
        {
            InitializeComponent();

            ledControlGreen.OffColor = System.Drawing.Color.FromArgb(128, 64, 192, 64);
            ledControlGreen.LEDControl_ColorChanged(null, null);
            ledControlRed.OffColor = System.Drawing.Color.FromArgb(128, 192, 64, 64);
            ledControlRed.LEDControl_ColorChanged(null, null);
            ledControlAmber.OffColor = System.Drawing.Color.FromArgb(128, 192, 128, 64);
            ledControlAmber.LEDControl_ColorChanged(null, null);
        }

        private void LED_ButtonControl_Resize(object sender, EventArgs e)
        {
            System.Drawing.Point point;
            if (this.Width < this.Height)
            {
                int LedSize;
                LedSize = this.Height / 3;
                if (this.Width < LedSize) LedSize = this.Width-2;
                ledControlAmber.Height = ledControlRed.Height = ledControlGreen.Height = LedSize - 2;
                ledControlAmber.Width = ledControlRed.Width = ledControlGreen.Width = LedSize - 2;
                int LedX;
                LedX = (this.Width - LedSize) / 2 + 1;
                int LedY;
                LedY = 1;
                point = new System.Drawing.Point(LedX, LedY);
                ledControlGreen.Location = point;
                LedY += LedSize - 1;
                point = new System.Drawing.Point(LedX, LedY);
                ledControlRed.Location = point;
                LedY += LedSize - 1;
                point = new System.Drawing.Point(LedX, LedY);
                ledControlAmber.Location = point;
            }
            else
            {
                int LedSize;
                LedSize = this.Width / 3;
                if (this.Height < LedSize) LedSize = this.Height - 2;
                ledControlAmber.Width = ledControlRed.Width = ledControlGreen.Width = LedSize - 2;
                ledControlAmber.Height = ledControlRed.Height = ledControlGreen.Height = LedSize - 2;
                int LedY;
                LedY = (this.Height - LedSize) / 2 + 1;
                int LedX;
                LedX = 1;
                point = new System.Drawing.Point(LedX, LedY);
                ledControlGreen.Location = point;
                LedX += LedSize - 1;
                point = new System.Drawing.Point(LedX, LedY);
                ledControlRed.Location = point;
                LedX += LedSize - 1;
                point = new System.Drawing.Point(LedX, LedY);
                ledControlAmber.Location = point;
            }
        }

        private void LED_ButtonControl_Load(object sender, EventArgs e)
        {
            ledControlGreen.MouseClick += delegate(object s, System.Windows.Forms.MouseEventArgs evnt) { m_ColorClicked = 1; this.OnMouseClick(evnt); };
            ledControlRed.MouseClick += delegate(object s, System.Windows.Forms.MouseEventArgs evnt) { m_ColorClicked = 2; this.OnMouseClick(evnt); };
            ledControlAmber.MouseClick += delegate(object s, System.Windows.Forms.MouseEventArgs evnt) { m_ColorClicked = 3; this.OnMouseClick(evnt); };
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
            this.components = new System.ComponentModel.Container();
            this.ledControlAmber = new BasicControls.LEDControl(this.components);
            this.ledControlRed = new BasicControls.LEDControl(this.components);
            this.ledControlGreen = new BasicControls.LEDControl(this.components);
            this.SuspendLayout();
            // 
            // ledControlAmber
            // 
            this.ledControlAmber.BackColor = System.Drawing.Color.Black;
            this.ledControlAmber.ForeColor = System.Drawing.Color.Orange;
            this.ledControlAmber.Location = new System.Drawing.Point(26, 0);
            this.ledControlAmber.Name = "ledControlAmber";
            this.ledControlAmber.OffColor = System.Drawing.Color.BurlyWood;
            this.ledControlAmber.Size = new System.Drawing.Size(12, 12);
            this.ledControlAmber.TabIndex = 3;
            this.ledControlAmber.Text = "ledControl1";
            // 
            // ledControlRed
            // 
            this.ledControlRed.BackColor = System.Drawing.Color.Black;
            this.ledControlRed.ForeColor = System.Drawing.Color.Red;
            this.ledControlRed.Location = new System.Drawing.Point(13, 0);
            this.ledControlRed.Name = "ledControlRed";
            this.ledControlRed.OffColor = System.Drawing.Color.RosyBrown;
            this.ledControlRed.Size = new System.Drawing.Size(12, 12);
            this.ledControlRed.TabIndex = 2;
            this.ledControlRed.Text = "ledControl1";
            // 
            // ledControlGreen
            // 
            this.ledControlGreen.BackColor = System.Drawing.Color.Black;
            this.ledControlGreen.ForeColor = System.Drawing.Color.LimeGreen;
            this.ledControlGreen.Location = new System.Drawing.Point(0, 0);
            this.ledControlGreen.Name = "ledControlGreen";
            this.ledControlGreen.OffColor = System.Drawing.Color.DarkOliveGreen;
            this.ledControlGreen.Size = new System.Drawing.Size(12, 12);
            this.ledControlGreen.TabIndex = 1;
            this.ledControlGreen.Text = "ledControl1";
            // 
            // LED_ButtonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ledControlAmber);
            this.Controls.Add(this.ledControlRed);
            this.Controls.Add(this.ledControlGreen);
            this.Name = "LED_ButtonControl";
            this.Size = new System.Drawing.Size(38, 14);
            this.Load += new System.EventHandler(this.LED_ButtonControl_Load);
            this.Resize += new System.EventHandler(this.LED_ButtonControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
