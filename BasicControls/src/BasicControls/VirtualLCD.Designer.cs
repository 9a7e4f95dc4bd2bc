namespace BasicControls
{
    public class VirtualLCD : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_LCDText;
        public string LCDText { 
            get { return m_LCDText.Text; } 
            set { m_LCDText.Text = value; }
        }
        private Utility.ClassStringRegEditor m_csre = new Utility.ClassStringRegEditor(20);

        public VirtualLCD()
        {
            InitializeComponent();
        }

        public void SetText(int[] buffer)
        {
            LCDText = m_csre.intDataToStr(buffer, 0, false);
        }

        public void SetStringText(string buffer)
        {
            LCDText = buffer;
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
            this.m_LCDText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_LCDText
            // 
            this.m_LCDText.Font = new System.Drawing.Font("Courier New", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LCDText.Location = new System.Drawing.Point(0, -3);
            this.m_LCDText.Name = "m_LCDText";
            this.m_LCDText.Size = new System.Drawing.Size(297, 35);
            this.m_LCDText.TabIndex = 0;
            this.m_LCDText.Text = "label1";
            this.m_LCDText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VirtualLCD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Olive;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.m_LCDText);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "VirtualLCD";
            this.Size = new System.Drawing.Size(296, 31);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
