namespace Agilent.SA.Measurements.DemodDig
{
	partial class frmSyncPattern
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSyncPattern));
			this.lstPredefinedPatterns = new System.Windows.Forms.ListBox();
			this.lblPredefinedPatterns = new System.Windows.Forms.Label();
			this.txtHex = new System.Windows.Forms.TextBox();
			this.lblHex = new System.Windows.Forms.Label();
			this.lblBinary = new System.Windows.Forms.Label();
			this.txtBinary = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblBitsPerSym = new System.Windows.Forms.Label();
			this.txtBitsPerSym = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chkSplitSymbols = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lstPredefinedPatterns
			// 
			this.lstPredefinedPatterns.FormattingEnabled = true;
			resources.ApplyResources(this.lstPredefinedPatterns, "lstPredefinedPatterns");
			this.lstPredefinedPatterns.Name = "lstPredefinedPatterns";
			this.lstPredefinedPatterns.Sorted = true;
			this.lstPredefinedPatterns.SelectedIndexChanged += new System.EventHandler(this.lstPredefinedPatterns_SelectedIndexChanged);
			// 
			// lblPredefinedPatterns
			// 
			resources.ApplyResources(this.lblPredefinedPatterns, "lblPredefinedPatterns");
			this.lblPredefinedPatterns.Name = "lblPredefinedPatterns";
			// 
			// txtHex
			// 
			resources.ApplyResources(this.txtHex, "txtHex");
			this.txtHex.Name = "txtHex";
			this.txtHex.TextChanged += new System.EventHandler(this.txtHex_TextChanged);
			// 
			// lblHex
			// 
			resources.ApplyResources(this.lblHex, "lblHex");
			this.lblHex.Name = "lblHex";
			// 
			// lblBinary
			// 
			resources.ApplyResources(this.lblBinary, "lblBinary");
			this.lblBinary.Name = "lblBinary";
			// 
			// txtBinary
			// 
			resources.ApplyResources(this.txtBinary, "txtBinary");
			this.txtBinary.Name = "txtBinary";
			this.txtBinary.TextChanged += new System.EventHandler(this.txtBinary_TextChanged);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblBitsPerSym
			// 
			resources.ApplyResources(this.lblBitsPerSym, "lblBitsPerSym");
			this.lblBitsPerSym.Name = "lblBitsPerSym";
			// 
			// txtBitsPerSym
			// 
			resources.ApplyResources(this.txtBitsPerSym, "txtBitsPerSym");
			this.txtBitsPerSym.Name = "txtBitsPerSym";
			this.txtBitsPerSym.ReadOnly = true;
			this.txtBitsPerSym.TabStop = false;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// chkSplitSymbols
			// 
			resources.ApplyResources(this.chkSplitSymbols, "chkSplitSymbols");
			this.chkSplitSymbols.Checked = true;
			this.chkSplitSymbols.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSplitSymbols.Name = "chkSplitSymbols";
			this.chkSplitSymbols.UseVisualStyleBackColor = true;
			this.chkSplitSymbols.CheckedChanged += new System.EventHandler(this.chkSplitSymbols_CheckedChanged);
			// 
			// frmSyncPattern
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.chkSplitSymbols);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtBitsPerSym);
			this.Controls.Add(this.lblBitsPerSym);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblBinary);
			this.Controls.Add(this.txtBinary);
			this.Controls.Add(this.lblHex);
			this.Controls.Add(this.txtHex);
			this.Controls.Add(this.lblPredefinedPatterns);
			this.Controls.Add(this.lstPredefinedPatterns);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.KeyPreview = true;
			this.Name = "frmSyncPattern";
			this.Activated += new System.EventHandler(this.frmSyncPattern_Activated);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmSyncPattern_KeyPress);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSyncPattern_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSyncPattern_KeyDown);
			this.Load += new System.EventHandler(this.frmSyncPattern_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.ListBox lstPredefinedPatterns;
		private System.Windows.Forms.Label lblPredefinedPatterns;
		private System.Windows.Forms.TextBox txtHex;
		private System.Windows.Forms.Label lblHex;
		private System.Windows.Forms.Label lblBinary;
		private System.Windows.Forms.TextBox txtBinary;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblBitsPerSym;
		private System.Windows.Forms.TextBox txtBitsPerSym;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox chkSplitSymbols;
	}
}
