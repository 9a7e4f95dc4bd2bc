namespace EquationMaker
{
    partial class FormEquationMaker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEquationMaker));
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.btnSelectIPSLogic = new System.Windows.Forms.Button();
            this.buttonGenerateLUTs = new System.Windows.Forms.Button();
            this.textBoxLUTs = new System.Windows.Forms.TextBox();
            this.textBoxOutBlif = new System.Windows.Forms.TextBox();
            this.textBoxProgrammed = new System.Windows.Forms.TextBox();
            this.buttonDeleteFile = new System.Windows.Forms.Button();
            this.textBoxInputeqn = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(147, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(136, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Process IPSLogic";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(13, 36);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(415, 208);
            this.textBox1.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(434, 36);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox2.Size = new System.Drawing.Size(280, 208);
            this.textBox2.TabIndex = 2;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(978, 7);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnSelectIPSLogic
            // 
            this.btnSelectIPSLogic.Location = new System.Drawing.Point(13, 7);
            this.btnSelectIPSLogic.Name = "btnSelectIPSLogic";
            this.btnSelectIPSLogic.Size = new System.Drawing.Size(128, 23);
            this.btnSelectIPSLogic.TabIndex = 4;
            this.btnSelectIPSLogic.Text = "Select IPSLogic";
            this.btnSelectIPSLogic.UseVisualStyleBackColor = true;
            this.btnSelectIPSLogic.Visible = false;
            this.btnSelectIPSLogic.Click += new System.EventHandler(this.btnSelectIPSLogic_Click);
            // 
            // buttonGenerateLUTs
            // 
            this.buttonGenerateLUTs.Location = new System.Drawing.Point(289, 7);
            this.buttonGenerateLUTs.Name = "buttonGenerateLUTs";
            this.buttonGenerateLUTs.Size = new System.Drawing.Size(165, 23);
            this.buttonGenerateLUTs.TabIndex = 5;
            this.buttonGenerateLUTs.Text = "Generate LUTs";
            this.buttonGenerateLUTs.UseVisualStyleBackColor = true;
            this.buttonGenerateLUTs.Visible = false;
            this.buttonGenerateLUTs.Click += new System.EventHandler(this.button3_Click);
            // 
            // textBoxLUTs
            // 
            this.textBoxLUTs.Location = new System.Drawing.Point(13, 250);
            this.textBoxLUTs.Multiline = true;
            this.textBoxLUTs.Name = "textBoxLUTs";
            this.textBoxLUTs.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLUTs.Size = new System.Drawing.Size(563, 299);
            this.textBoxLUTs.TabIndex = 6;
            // 
            // textBoxOutBlif
            // 
            this.textBoxOutBlif.Location = new System.Drawing.Point(587, 250);
            this.textBoxOutBlif.Multiline = true;
            this.textBoxOutBlif.Name = "textBoxOutBlif";
            this.textBoxOutBlif.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxOutBlif.Size = new System.Drawing.Size(563, 299);
            this.textBoxOutBlif.TabIndex = 7;
            // 
            // textBoxProgrammed
            // 
            this.textBoxProgrammed.Location = new System.Drawing.Point(1042, 36);
            this.textBoxProgrammed.Multiline = true;
            this.textBoxProgrammed.Name = "textBoxProgrammed";
            this.textBoxProgrammed.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxProgrammed.Size = new System.Drawing.Size(108, 208);
            this.textBoxProgrammed.TabIndex = 8;
            // 
            // buttonDeleteFile
            // 
            this.buttonDeleteFile.Location = new System.Drawing.Point(521, 7);
            this.buttonDeleteFile.Name = "buttonDeleteFile";
            this.buttonDeleteFile.Size = new System.Drawing.Size(130, 23);
            this.buttonDeleteFile.TabIndex = 9;
            this.buttonDeleteFile.Text = "Test Delete File";
            this.buttonDeleteFile.UseVisualStyleBackColor = true;
            this.buttonDeleteFile.Visible = false;
            this.buttonDeleteFile.Click += new System.EventHandler(this.buttonDeleteFile_Click);
            // 
            // textBoxInputeqn
            // 
            this.textBoxInputeqn.Location = new System.Drawing.Point(720, 36);
            this.textBoxInputeqn.Multiline = true;
            this.textBoxInputeqn.Name = "textBoxInputeqn";
            this.textBoxInputeqn.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxInputeqn.Size = new System.Drawing.Size(316, 208);
            this.textBoxInputeqn.TabIndex = 10;
            // 
            // FormEquationMaker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1162, 561);
            this.Controls.Add(this.textBoxInputeqn);
            this.Controls.Add(this.buttonDeleteFile);
            this.Controls.Add(this.textBoxProgrammed);
            this.Controls.Add(this.textBoxOutBlif);
            this.Controls.Add(this.textBoxLUTs);
            this.Controls.Add(this.buttonGenerateLUTs);
            this.Controls.Add(this.btnSelectIPSLogic);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormEquationMaker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IPSLogic";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnSelectIPSLogic;
        private System.Windows.Forms.Button buttonGenerateLUTs;
        private System.Windows.Forms.TextBox textBoxLUTs;
        private System.Windows.Forms.TextBox textBoxOutBlif;
        private System.Windows.Forms.TextBox textBoxProgrammed;
        private System.Windows.Forms.Button buttonDeleteFile;
        private System.Windows.Forms.TextBox textBoxInputeqn;
    }
}
