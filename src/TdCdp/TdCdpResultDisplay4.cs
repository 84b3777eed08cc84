/*
 * Shows one set of measurement results on a black panel: slot number, code number, status, EVM,
 * magnitude and phase error, code phase error, modulation type and three CDP/CDE values. The green
 * captions are designer Labels. The values are TextDisplay objects painted by OnPaint at fixed
 * pixel positions beside them. Public write-only setters send each new value or string through
 * ControlsHelper.SafeBeginInvoke, and the next paint draws it. The constructor must run
 * InitializeTextDisplay before any paint, because OnPaint uses every TextDisplay field without a
 * null check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Graph;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdCdp
{
	[DesignerCategory("")]
	public class TdCdpResultDisplay4: MetricsDisplayBase
	{
		/// <summary>
		/// Created in the constructor and disposed in Dispose; the same font draws every value
		/// text.
		/// </summary>
		readonly System.Drawing.Font m_annotFont;
		/// <summary>
		/// The TextDisplay fields are not child controls. They are drawn by hand in OnPaint, each
		/// on the same row as its caption label (Code No label at y=32, m_codeNo at y=32).
		/// </summary>
		TextDisplay	m_codeNo;
		private Label m_label4;
		TextDisplay	m_timeSlot;
		private Label m_label5;
		TextDisplay	m_status;
		private Label m_label6;
		TextDisplay	m_rmsEvm;
		private Label m_label7;
		TextDisplay	m_peakEvm;
		TextDisplay	m_posEvm;
		TextDisplay	m_rmsMagErr;
		TextDisplay	m_peakMagErr;
		TextDisplay	m_posMagErr;
		TextDisplay	m_rmsPhaseErr;
		TextDisplay	m_peakPhaseErr;
		TextDisplay	m_posPhaseErr;
		TextDisplay	m_codePhaseErr;
		TextDisplay	m_mode;
		TextDisplay	m_absCdp;
		TextDisplay	m_relCdp;
		TextDisplay	m_relCde;
		private Label m_label8;
		private Label m_label9;
		private Label m_label10;
		private Label m_label11;
		private Label m_label12;
		private Label m_label13;
		private Label m_label14;
		private Label m_label15;
		private Label m_label16;
		private Label m_label1;
		private System.ComponentModel.Container components = null;

		public TdCdpResultDisplay4()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();


			// Set styles in which the object will be drawn.
			// This avoids extra paint events.
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);

			// The TextDisplay objects are built after InitializeComponent, so the labels exist
			// first and the value fields are never null by the time OnPaint runs.
			m_annotFont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular);
			this.InitializeTextDisplay();
		}

		/// <summary>
		/// The annotation font and the container are released only on an explicit dispose
		/// (disposing true); components is disposed only when it is not null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				m_annotFont.Dispose();

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The third and fourth arguments are pixel x and y. Values start at x=200, peak values at
		/// x=380, and symbol positions at x=560, just right of the "at" labels at x=528. The second
		/// argument is the unit text shown with the value.
		/// </summary>
		void InitializeTextDisplay()
		{
			m_codeNo         = new TextDisplay	(@"",	   "",       200, 32, 0, 0);
			m_timeSlot      = new TextDisplay	(@"",	   "",       200,  8, 0, 0);
			m_status        = new TextDisplay	(@"",	   "",       200, 56, 0, 0);
			m_rmsEvm        = new TextDisplay	(@"",	   "% rms",  200, 104, 0, 0);
			m_peakEvm       = new TextDisplay	(@"",	   "% pk",   380, 104, 0, 0);
			m_posEvm        = new TextDisplay	(@"",	   "symbol", 560, 104, 0, 0);
			m_rmsMagErr     = new TextDisplay	(@"",	   "% rms",  200, 128, 0, 0);
			m_peakMagErr    = new TextDisplay	(@"",	   "% pk",   380, 128, 0, 0);
			m_posMagErr     = new TextDisplay	(@"",	   "symbol", 560, 128, 0, 0);
			m_rmsPhaseErr   = new TextDisplay	(@"",	   "° rms", 200, 152, 0, 0);
			m_peakPhaseErr  = new TextDisplay	(@"",	   "° pk",   380, 152, 0, 0);
			m_posPhaseErr   = new TextDisplay	(@"",	   "symbol", 560, 152, 0, 0);
			m_codePhaseErr  = new TextDisplay	(@"",	   "°",      200, 176, 0, 0);
			m_mode          = new TextDisplay	(@"",	   "",       200, 200, 0, 0);
			m_absCdp        = new TextDisplay	(@"",	   "dBm",    200, 248, 0, 0);
			m_relCdp        = new TextDisplay	(@"",	   "dB",     200, 272, 0, 0);
			m_relCde        = new TextDisplay	(@"",	   "dB",     200, 296, 0, 0);

			m_codeNo.TextAlign      = StringAlignment.Near;
			m_timeSlot.TextAlign    = StringAlignment.Near;
			m_status.TextAlign      = StringAlignment.Near;
			m_rmsEvm.TextAlign      = StringAlignment.Near;
			m_peakEvm.TextAlign     = StringAlignment.Near;
			m_posEvm.TextAlign      = StringAlignment.Near;
			m_rmsMagErr.TextAlign   = StringAlignment.Near;
			m_peakMagErr.TextAlign  = StringAlignment.Near;
			m_posMagErr.TextAlign   = StringAlignment.Near;
			m_rmsPhaseErr.TextAlign = StringAlignment.Near;
			m_peakPhaseErr.TextAlign= StringAlignment.Near;
			m_posPhaseErr.TextAlign = StringAlignment.Near;
			m_codePhaseErr.TextAlign= StringAlignment.Near;
			m_mode.TextAlign        = StringAlignment.Near;
			m_absCdp.TextAlign      = StringAlignment.Near;
			m_relCdp.TextAlign      = StringAlignment.Near;
			m_relCde.TextAlign      = StringAlignment.Near;

			// These are standard numeric format strings: "F2" shows 1.234 as "1.23", and "F0"
			// shows symbol positions as whole numbers, 12.0 as "12".
			m_rmsEvm.FormatType     = "F2";
			m_peakEvm.FormatType    = "F2";
			m_posEvm.FormatType     = "F0";
			m_rmsMagErr.FormatType  = "F2";
			m_peakMagErr.FormatType = "F2";
			m_posMagErr.FormatType  = "F0";
			m_rmsPhaseErr.FormatType= "F2";
			m_peakPhaseErr.FormatType="F2";
			m_posPhaseErr.FormatType= "F0";
			m_codePhaseErr.FormatType="F2";
			m_absCdp.FormatType     = "F2";
			m_relCdp.FormatType     = "F2";
			m_relCde.FormatType     = "F2";

			// These four are exactly the displays filled through SetTextDisplayString. All the
			// others get a numeric Value and a FormatType.
			m_codeNo.UseExternalFormat    = true;
			m_timeSlot.UseExternalFormat  = true;
			m_status.UseExternalFormat    = true;
			m_mode.UseExternalFormat      = true;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_label4 = new System.Windows.Forms.Label();
			this.m_label5 = new System.Windows.Forms.Label();
			this.m_label6 = new System.Windows.Forms.Label();
			this.m_label7 = new System.Windows.Forms.Label();
			this.m_label8 = new System.Windows.Forms.Label();
			this.m_label9 = new System.Windows.Forms.Label();
			this.m_label10 = new System.Windows.Forms.Label();
			this.m_label11 = new System.Windows.Forms.Label();
			this.m_label12 = new System.Windows.Forms.Label();
			this.m_label13 = new System.Windows.Forms.Label();
			this.m_label14 = new System.Windows.Forms.Label();
			this.m_label15 = new System.Windows.Forms.Label();
			this.m_label16 = new System.Windows.Forms.Label();
			this.m_label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_label4
			// 
			this.m_label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label4.ForeColor = System.Drawing.Color.Green;
			this.m_label4.Location = new System.Drawing.Point(8, 32);
			this.m_label4.Name = "m_label4";
			this.m_label4.Size = new System.Drawing.Size(88, 24);
			this.m_label4.TabIndex = 3;
			this.m_label4.Text = "Code No:";
			// 
			// m_label5
			// 
			this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label5.ForeColor = System.Drawing.Color.Green;
			this.m_label5.Location = new System.Drawing.Point(8, 8);
			this.m_label5.Name = "m_label5";
			this.m_label5.Size = new System.Drawing.Size(56, 24);
			this.m_label5.TabIndex = 4;
			this.m_label5.Text = "Slot#";
			// 
			// m_label6
			// 
			this.m_label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label6.ForeColor = System.Drawing.Color.Green;
			this.m_label6.Location = new System.Drawing.Point(8, 104);
			this.m_label6.Name = "m_label6";
			this.m_label6.Size = new System.Drawing.Size(88, 24);
			this.m_label6.TabIndex = 5;
			this.m_label6.Text = "EVM";
			// 
			// m_label7
			// 
			this.m_label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label7.ForeColor = System.Drawing.Color.Green;
			this.m_label7.Location = new System.Drawing.Point(8, 128);
			this.m_label7.Name = "m_label7";
			this.m_label7.Size = new System.Drawing.Size(88, 24);
			this.m_label7.TabIndex = 6;
			this.m_label7.Text = "Mag Err";
			// 
			// m_label8
			// 
			this.m_label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label8.ForeColor = System.Drawing.Color.Green;
			this.m_label8.Location = new System.Drawing.Point(8, 152);
			this.m_label8.Name = "m_label8";
			this.m_label8.Size = new System.Drawing.Size(120, 24);
			this.m_label8.TabIndex = 7;
			this.m_label8.Text = "Phase Err";
			// 
			// m_label9
			// 
			this.m_label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label9.ForeColor = System.Drawing.Color.Green;
			this.m_label9.Location = new System.Drawing.Point(8, 176);
			this.m_label9.Name = "m_label9";
			this.m_label9.Size = new System.Drawing.Size(152, 24);
			this.m_label9.TabIndex = 8;
			this.m_label9.Text = "Code Phase Error";
			// 
			// m_label10
			// 
			this.m_label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label10.ForeColor = System.Drawing.Color.Green;
			this.m_label10.Location = new System.Drawing.Point(8, 200);
			this.m_label10.Name = "m_label10";
			this.m_label10.Size = new System.Drawing.Size(100, 24);
			this.m_label10.TabIndex = 9;
			this.m_label10.Text = "Modulation";
			// 
			// m_label11
			// 
			this.m_label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label11.ForeColor = System.Drawing.Color.Green;
			this.m_label11.Location = new System.Drawing.Point(8, 248);
			this.m_label11.Name = "m_label11";
			this.m_label11.Size = new System.Drawing.Size(136, 24);
			this.m_label11.TabIndex = 10;
			this.m_label11.Text = "Abs CDP:";
			// 
			// m_label12
			// 
			this.m_label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label12.ForeColor = System.Drawing.Color.Green;
			this.m_label12.Location = new System.Drawing.Point(8, 272);
			this.m_label12.Name = "m_label12";
			this.m_label12.Size = new System.Drawing.Size(136, 24);
			this.m_label12.TabIndex = 11;
			this.m_label12.Text = "Rel CDP:";
			// 
			// m_label13
			// 
			this.m_label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label13.ForeColor = System.Drawing.Color.Green;
			this.m_label13.Location = new System.Drawing.Point(8, 296);
			this.m_label13.Name = "m_label13";
			this.m_label13.Size = new System.Drawing.Size(136, 24);
			this.m_label13.TabIndex = 12;
			this.m_label13.Text = "Rel CDE:";
			// 
			// m_label14
			// 
			this.m_label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label14.ForeColor = System.Drawing.Color.Green;
			this.m_label14.Location = new System.Drawing.Point(528, 104);
			this.m_label14.Name = "m_label14";
			this.m_label14.Size = new System.Drawing.Size(24, 24);
			this.m_label14.TabIndex = 13;
			this.m_label14.Text = "at";
			// 
			// m_label15
			// 
			this.m_label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label15.ForeColor = System.Drawing.Color.Green;
			this.m_label15.Location = new System.Drawing.Point(528, 128);
			this.m_label15.Name = "m_label15";
			this.m_label15.Size = new System.Drawing.Size(40, 24);
			this.m_label15.TabIndex = 14;
			this.m_label15.Text = "at";
			// 
			// m_label16
			// 
			this.m_label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label16.ForeColor = System.Drawing.Color.Green;
			this.m_label16.Location = new System.Drawing.Point(528, 152);
			this.m_label16.Name = "m_label16";
			this.m_label16.Size = new System.Drawing.Size(32, 24);
			this.m_label16.TabIndex = 15;
			this.m_label16.Text = "at";
			// 
			// m_label1
			// 
			this.m_label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label1.ForeColor = System.Drawing.Color.Green;
			this.m_label1.Location = new System.Drawing.Point(8, 56);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(67, 24);
			this.m_label1.TabIndex = 16;
			this.m_label1.Text = "Status:";
			// 
			// TdCdpResultDisplay4
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_label1);
			this.Controls.Add(this.m_label16);
			this.Controls.Add(this.m_label15);
			this.Controls.Add(this.m_label14);
			this.Controls.Add(this.m_label13);
			this.Controls.Add(this.m_label12);
			this.Controls.Add(this.m_label11);
			this.Controls.Add(this.m_label10);
			this.Controls.Add(this.m_label9);
			this.Controls.Add(this.m_label8);
			this.Controls.Add(this.m_label7);
			this.Controls.Add(this.m_label6);
			this.Controls.Add(this.m_label5);
			this.Controls.Add(this.m_label4);
			this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.Name = "TdCdpResultDisplay4";
			this.Size = new System.Drawing.Size(680, 504);
			this.ResumeLayout(false);

		}
		#endregion
		#region my code

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Nothing is drawn until the window handle has been created.
			if(!this.Created) return;

			m_codeNo.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_timeSlot.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);

			// The check is case-sensitive, so " Active" draws white while " Inactive" (ending in
			// "active") draws red. The initial empty string also draws red.
			if(m_status.FormatedString.EndsWith("Active"))  m_status.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			else                                            m_status.DrawString(e.Graphics, this.m_annotFont, this.RedBrush, AnnotationOn);

			m_rmsEvm.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_peakEvm.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_posEvm.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);

			m_rmsMagErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_peakMagErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_posMagErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);

			m_rmsPhaseErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_peakPhaseErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_posPhaseErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);

			m_codePhaseErr.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_mode.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_absCdp.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_relCdp.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);
			m_relCde.DrawString(e.Graphics, this.m_annotFont, this.WhiteBrush, AnnotationOn);

			// The dirty marker font is created lazily if the base left it null. The marker sits at
			// 85% of the width, so a 680-pixel-wide panel puts it at x=578, y=10.
			if(m_dirtyMarker.Visible)
			{
				if(m_dirtyMarkerFont == null) {m_dirtyMarkerFont = new System.Drawing.Font("Arial", 30); }
				m_dirtyMarker.X = (int)(this.Width * 0.85);
				m_dirtyMarker.Y = 10;
				m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
			}
		}

		/// <summary>
		/// The assignment runs inside a delegate passed to ControlsHelper.SafeBeginInvoke for this
		/// control, not directly in the caller. The delegate captures t and d, so each call carries
		/// its own value.
		/// </summary>
		void SetTextDisplayValue(TextDisplay t, double d)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { t.Value = d; }));
		}

		/// <summary>
		/// Same route as SetTextDisplayValue, but it sets the preformatted text, which OnPaint
		/// reads for the status colour check.
		/// </summary>
		void SetTextDisplayString(TextDisplay t, string d)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { t.FormatedString = d; }));
		}

		public void SetChannelNo(int spreadCodeLen, int codeNo)
		{
			// For spreadCodeLen 16 and codeNo 5, the text is " S16(5)". The leading space matches
			// the other string fields.
			string c = " S" + spreadCodeLen + "(" + codeNo + ")";
			SetTextDisplayString(m_codeNo, c);
		}

		/// <summary>
		/// Every metric property is write-only. Each setter forwards to the TextDisplay whose
		/// FormatType decides how many decimals are shown.
		/// </summary>
		public double RmsEvm
		{
			set
			{
				SetTextDisplayValue(m_rmsEvm, value);
			}
		}

		public double PeakEvm
		{
			set
			{
				SetTextDisplayValue(m_peakEvm, value);
			}
		}

		public double PosEvm
		{
			set
			{
				SetTextDisplayValue(m_posEvm, value);
			}
		}


		public double RmsMagErr
		{
			set
			{
				SetTextDisplayValue(m_rmsMagErr, value);
			}
		}

		public double PeakMagErr
		{
			set
			{
				SetTextDisplayValue(m_peakMagErr, value);
			}
		}

		public double PosMagErr
		{
			set
			{
				SetTextDisplayValue(m_posMagErr, value);
			}
		}


		public double RmsPhaseErr
		{
			set
			{
				SetTextDisplayValue(m_rmsPhaseErr, value);
			}
		}

		public double PeakPhaseErr
		{
			set
			{
				SetTextDisplayValue(m_peakPhaseErr, value);
			}
		}

		public double PosPhaseErr
		{
			set
			{
				SetTextDisplayValue(m_posPhaseErr, value);
			}
		}

		/// <summary>
		/// Writes the code phase error display, formatted "F2" with a degree unit.
		/// </summary>
		public double CodePhaeError
		{
			set
			{
				SetTextDisplayValue(m_codePhaseErr, value);
			}
		}

		public double AbsCdp
		{
			set
			{
				SetTextDisplayValue(m_absCdp, value);
			}
		}

		public double RelCdp
		{
			set
			{
				SetTextDisplayValue(m_relCdp, value);
			}
		}

		public double RelCde
		{
			set
			{
				SetTextDisplayValue(m_relCde, value);
			}
		}

		public double Mode
		{
			set
			{
				// The double is compared exactly: 0 to 3 choose QPSK, 8PSK, 16QAM or 64QAM. Any
				// other value, such as 1.5 or 4, shows " ---".
				if(value == 0) SetTextDisplayString(m_mode, " QPSK");
				else if(value == 1) SetTextDisplayString(m_mode, " 8PSK");
				else if(value == 2) SetTextDisplayString(m_mode, " 16QAM");
				else if(value == 3) SetTextDisplayString(m_mode, " 64QAM");
				else SetTextDisplayString(m_mode, " ---");
			}
		}

		public bool Status
		{
			set
			{
				// Both strings start with a space. OnPaint's EndsWith("Active") test picks the
				// brush from this text.
				if(value) SetTextDisplayString(m_status, " Active");
				else      SetTextDisplayString(m_status, " Inactive");
			}
		}

		public string TimeSlot
		{
			set
			{
				// A null value gives " ", because concatenating null in C# adds nothing.
				SetTextDisplayString(m_timeSlot, " "+ value);
			}
		}
		#endregion
	}
}
