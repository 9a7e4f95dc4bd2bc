namespace BasicControls
{
    partial class EditBox_Range
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_textMax;
        private System.Windows.Forms.Label m_textMin;
        private System.Windows.Forms.TextBox m_Edit;
        private System.Windows.Forms.Label m_Caption;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label1;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_textMax = new System.Windows.Forms.Label();
            this.m_textMin = new System.Windows.Forms.Label();
            this.m_Edit = new System.Windows.Forms.TextBox();
            this.m_Caption = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_textMax
            // 
            this.m_textMax.AutoSize = true;
            this.m_textMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.m_textMax.Location = new System.Drawing.Point(245, 4);
            this.m_textMax.Margin = new System.Windows.Forms.Padding(0);
            this.m_textMax.Name = "m_textMax";
            this.m_textMax.Size = new System.Drawing.Size(52, 17);
            this.m_textMax.TabIndex = 10;
            this.m_textMax.Text = "100.00";
            // 
            // m_textMin
            // 
            this.m_textMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.m_textMin.Location = new System.Drawing.Point(178, 4);
            this.m_textMin.Margin = new System.Windows.Forms.Padding(0);
            this.m_textMin.Name = "m_textMin";
            this.m_textMin.Size = new System.Drawing.Size(46,16);
            this.m_textMin.TabIndex = 9;
            this.m_textMin.Text = "0";
            this.m_textMin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_Edit
            // 
            this.m_Edit.ForeColor = System.Drawing.Color.Blue;
            this.m_Edit.Location = new System.Drawing.Point(94,  0);
            this.m_Edit.Margin = new System.Windows.Forms.Padding(4);
            this.m_Edit.MaxLength = 8;
            this.m_Edit.Name = "m_Edit";
            this.m_Edit.Size = new System.Drawing.Size(79, 22);
            this.m_Edit.TabIndex = 7;
            this.m_Edit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_Edit.TextChanged += new System.EventHandler(this.m_Edit_TextChanged);
            this.m_Edit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_KeyPress);
            // 
            // m_Caption
            // 
            this.m_Caption.AutoSize = true;
            this.m_Caption.Location = new System.Drawing.Point(54,  2);
            this.m_Caption.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_Caption.Name = "m_Caption";
            this.m_Caption.Size = new System.Drawing.Size(35, 17);
            this.m_Caption.TabIndex = 6;
            this.m_Caption.Text = "Text";
            this.m_Caption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(229, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "-";
            // 
            // EditBox_Range
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_textMax);
            this.Controls.Add(this.m_textMin);
            this.Controls.Add(this.m_Edit);
            this.Controls.Add(this.m_Caption);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EditBox_Range";
            this.Size = new System.Drawing.Size(355, 26);
            this.Leave += new System.EventHandler(this.EditControl_Leave);
            this.Resize += new System.EventHandler(this.EditControl_Resize);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.EditControl_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
