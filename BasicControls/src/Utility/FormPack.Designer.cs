namespace Utility
{
    partial class FormPack
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.double_Reg = new System.Windows.Forms.CheckBox();
            this._num_Hex = new System.Windows.Forms.NumericUpDown();
            this._num_Dec = new BasicControls.ExUpDown();
            this.button_WriteDec = new System.Windows.Forms.Button();
            this._num_Count = new BasicControls.ExUpDown();
            this._num_Register = new BasicControls.ExUpDown();
            this.Button_WriteHex = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Read = new System.Windows.Forms.Button();
            this.m_List = new Common.ExListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._num_Hex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._num_Dec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._num_Count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._num_Register)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.double_Reg);
            this.groupBox1.Controls.Add(this._num_Hex);
            this.groupBox1.Controls.Add(this.button_WriteDec);
            this.groupBox1.Controls.Add(this._num_Dec);
            this.groupBox1.Controls.Add(this.Button_WriteHex);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._num_Count);
            this.groupBox1.Controls.Add(this._num_Register);
            this.groupBox1.Controls.Add(this.button_Read);
            this.groupBox1.Location = new System.Drawing.Point(269, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 301);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Pack";
            // 
            // double_Reg
            // 
            this.double_Reg.AutoSize = true;
            this.double_Reg.Location = new System.Drawing.Point(6, 247);
            this.double_Reg.Name = "double_Reg";
            this.double_Reg.Size = new System.Drawing.Size(160, 17);
            this.double_Reg.TabIndex = 13;
            this.double_Reg.Text = "Write Double Register Value";
            this.double_Reg.UseVisualStyleBackColor = true;
            // 
            // _num_Hex
            // 
            this._num_Hex.ForeColor = System.Drawing.Color.Blue;
            this._num_Hex.Hexadecimal = true;
            this._num_Hex.Location = new System.Drawing.Point(66, 130);
            this._num_Hex.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._num_Hex.Name = "_num_Hex";
            this._num_Hex.Size = new System.Drawing.Size(84, 20);
            this._num_Hex.TabIndex = 12;
            // 
            // _num_Dec
            // 
            this._num_Dec.ForeColor = System.Drawing.Color.Blue;
            this._num_Dec.Location = new System.Drawing.Point(66, 184);
            this._num_Dec.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._num_Dec.Name = "_num_Dec";
            this._num_Dec.Size = new System.Drawing.Size(83, 20);
            this._num_Dec.TabIndex = 10;
            // 
            // button_WriteDec
            // 
            this.button_WriteDec.Location = new System.Drawing.Point(67, 210);
            this.button_WriteDec.Name = "button_WriteDec";
            this.button_WriteDec.Size = new System.Drawing.Size(83, 22);
            this.button_WriteDec.TabIndex = 11;
            this.button_WriteDec.Text = "Write Dec";
            this.button_WriteDec.Click += new System.EventHandler(this.button_WriteDec_Click);
            // 
            // _num_Count
            // 
            this._num_Count.ForeColor = System.Drawing.Color.Blue;
            this._num_Count.Location = new System.Drawing.Point(66, 49);
            this._num_Count.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this._num_Count.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._num_Count.Name = "_num_Count";
            this._num_Count.Size = new System.Drawing.Size(83, 20);
            this._num_Count.TabIndex = 3;
            this._num_Count.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // _num_Register
            // 
            this._num_Register.ForeColor = System.Drawing.Color.Blue;
            this._num_Register.Location = new System.Drawing.Point(66, 19);
            this._num_Register.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._num_Register.Name = "_num_Register";
            this._num_Register.Size = new System.Drawing.Size(83, 20);
            this._num_Register.TabIndex = 2;
            // 
            // Button_WriteHex
            // 
            this.Button_WriteHex.Location = new System.Drawing.Point(66, 156);
            this.Button_WriteHex.Name = "Button_WriteHex";
            this.Button_WriteHex.Size = new System.Drawing.Size(83, 22);
            this.Button_WriteHex.TabIndex = 9;
            this.Button_WriteHex.Text = "Write Hex";
            this.Button_WriteHex.Click += new System.EventHandler(this.Button_WriteHex_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 191);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Dec: ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Hex: ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Count: ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Register: ";
            // 
            // button_Read
            // 
            this.button_Read.Location = new System.Drawing.Point(66, 75);
            this.button_Read.Name = "button_Read";
            this.button_Read.Size = new System.Drawing.Size(83, 22);
            this.button_Read.TabIndex = 1;
            this.button_Read.Text = "Read";
            this.button_Read.Click += new System.EventHandler(this.button_Read_Click);
            // 
            // m_List
            // 
            this.m_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_List.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader2});
            this.m_List.FullRowSelect = true;
            this.m_List.GridLines = true;
            this.m_List.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_List.Location = new System.Drawing.Point(10, 10);
            this.m_List.Name = "m_List";
            this.m_List.Size = new System.Drawing.Size(251, 295);
            this.m_List.TabIndex = 11;
            this.m_List.UseCompatibleStateImageBehavior = false;
            this.m_List.View = System.Windows.Forms.View.Details;
            this.m_List.SelectedIndexChanged += new System.EventHandler(this.m_List_SelectedIndexChanged);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "No.";
            this.columnHeader5.Width = 35;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Register";
            this.columnHeader6.Width = 56;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Hex";
            this.columnHeader7.Width = 43;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Dec";
            this.columnHeader8.Width = 45;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Signed";
            this.columnHeader2.Width = 47;
            // 
            // FormPack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(443, 311);
            this.Controls.Add(this.m_List);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPack";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Pack";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormPack_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._num_Hex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._num_Dec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._num_Count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._num_Register)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_Read;
        private Common.ExListView m_List;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Label label1;
        private BasicControls.ExUpDown _num_Count;
        private BasicControls.ExUpDown _num_Register;
        private System.Windows.Forms.Button button_WriteDec;
        private BasicControls.ExUpDown _num_Dec;
        private System.Windows.Forms.Button Button_WriteHex;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown _num_Hex;
        private System.Windows.Forms.CheckBox double_Reg;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
