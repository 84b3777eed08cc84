/*
 * A WinForms control that shows time-domain EVM results as text. Green labels come from the
 * designer code, and the numbers are TextDisplay objects that OnPaint draws at fixed pixel
 * positions beside them. Public properties and the two position setters change the values through
 * ControlsHelper.SafeBeginInvoke, so the assignment is queued for the control's thread and does
 * not happen inline. Getters read the TextDisplay directly, so a getter can return the previous
 * value until the queued assignment has run. Frequency errors are held in Hz and are rescaled only
 * while they are drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Utils;
namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// Result display for MeasTdEvm measurement.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class TdEvmResultDisplay2 : MetricsDisplayBase
	{
		private Agilent.SA.Graph.TextDisplay m_slot;
		private Agilent.SA.Graph.TextDisplay m_rho;
		private Agilent.SA.Graph.TextDisplay m_rmsEvm;
		private Agilent.SA.Graph.TextDisplay m_peakEvm;
		
		private Agilent.SA.Graph.TextDisplay m_peakCde;
		private Agilent.SA.Graph.TextDisplay m_peakCdePos;
		private Agilent.SA.Graph.TextDisplay m_peakActCde;
		private Agilent.SA.Graph.TextDisplay m_peakActCdePos;

		private Agilent.SA.Graph.TextDisplay m_rmsMagError;
		private Agilent.SA.Graph.TextDisplay m_peakMagError;
		
		private Agilent.SA.Graph.TextDisplay m_rmsPhaseError;
		private Agilent.SA.Graph.TextDisplay m_peakPhaseError;

		private Agilent.SA.Graph.TextDisplay m_freqError;
		private Agilent.SA.Graph.TextDisplay m_maxFreqError;

		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.Label m_label2;
		private System.Windows.Forms.Label m_label3;
		private System.Windows.Forms.Label m_label4;
		private System.Windows.Forms.Label m_label5;
		private System.Windows.Forms.Label m_label6;
		private System.Windows.Forms.Label m_label7;
		private System.Windows.Forms.Label m_label8;
		private System.Windows.Forms.Label m_label9;
		private System.Windows.Forms.Label m_label10;
		private System.Windows.Forms.Label m_label11;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TdEvmResultDisplay2() : base()
		{
			InitializeComponent();
			InitializeTextDisplay();	

			// UserPaint makes OnPaint draw the values, and the double-buffer flags draw them
			// off-screen first, which avoids flicker when the text is redrawn.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// OnPaint and FreqErrorDraw draw every value with this font, and Dispose releases it.
			m_smallFont = new Font("Arial", 12, FontStyle.Regular);
		}
        private System.Drawing.Font m_smallFont;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The font is released only on an explicit dispose (disposing true), together with
				// the designer container.
				m_smallFont.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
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
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_label2 = new System.Windows.Forms.Label();
            this.m_label3 = new System.Windows.Forms.Label();
            this.m_label4 = new System.Windows.Forms.Label();
            this.m_label5 = new System.Windows.Forms.Label();
            this.m_label6 = new System.Windows.Forms.Label();
            this.m_label7 = new System.Windows.Forms.Label();
            this.m_label8 = new System.Windows.Forms.Label();
            this.m_label9 = new System.Windows.Forms.Label();
            this.m_label10 = new System.Windows.Forms.Label();
            this.m_label11 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Green;
            this.m_label1.Location = new System.Drawing.Point(16, 16);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(48, 23);
            this.m_label1.TabIndex = 0;
            this.m_label1.Text = "Slot#";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Green;
            this.m_label2.Location = new System.Drawing.Point(16, 56);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(48, 23);
            this.m_label2.TabIndex = 1;
            this.m_label2.Text = "Rho";
            // 
            // m_label3
            // 
            this.m_label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label3.ForeColor = System.Drawing.Color.Green;
            this.m_label3.Location = new System.Drawing.Point(16, 88);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(48, 23);
            this.m_label3.TabIndex = 2;
            this.m_label3.Text = "EVM";
            // 
            // m_label4
            // 
            this.m_label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label4.ForeColor = System.Drawing.Color.Green;
            this.m_label4.Location = new System.Drawing.Point(16, 120);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(72, 23);
            this.m_label4.TabIndex = 3;
            this.m_label4.Text = "Pk CDE";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(16, 152);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(120, 23);
            this.m_label5.TabIndex = 4;
            this.m_label5.Text = "Pk Active CDE";
            // 
            // m_label6
            // 
            this.m_label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label6.ForeColor = System.Drawing.Color.Green;
            this.m_label6.Location = new System.Drawing.Point(16, 184);
            this.m_label6.Name = "m_label6";
            this.m_label6.Size = new System.Drawing.Size(120, 23);
            this.m_label6.TabIndex = 5;
            this.m_label6.Text = "Mag Err";
            // 
            // m_label7
            // 
            this.m_label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label7.ForeColor = System.Drawing.Color.Green;
            this.m_label7.Location = new System.Drawing.Point(16, 216);
            this.m_label7.Name = "m_label7";
            this.m_label7.Size = new System.Drawing.Size(96, 23);
            this.m_label7.TabIndex = 6;
            this.m_label7.Text = "Phase Err";
            // 
            // m_label8
            // 
            this.m_label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label8.ForeColor = System.Drawing.Color.Green;
            this.m_label8.Location = new System.Drawing.Point(16, 248);
            this.m_label8.Name = "m_label8";
            this.m_label8.Size = new System.Drawing.Size(120, 23);
            this.m_label8.TabIndex = 7;
            this.m_label8.Text = "Avg Freq Err";
            // 
            // m_label9
            // 
            this.m_label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label9.ForeColor = System.Drawing.Color.Green;
            this.m_label9.Location = new System.Drawing.Point(300, 120);
            this.m_label9.Name = "m_label9";
            this.m_label9.Size = new System.Drawing.Size(27, 23);
            this.m_label9.TabIndex = 8;
            this.m_label9.Text = "at";
            // 
            // m_label10
            // 
            this.m_label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label10.ForeColor = System.Drawing.Color.Green;
            this.m_label10.Location = new System.Drawing.Point(300, 152);
            this.m_label10.Name = "m_label10";
            this.m_label10.Size = new System.Drawing.Size(27, 23);
            this.m_label10.TabIndex = 9;
            this.m_label10.Text = "at";
            // 
            // m_label11
            // 
            this.m_label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label11.ForeColor = System.Drawing.Color.Green;
            this.m_label11.Location = new System.Drawing.Point(16, 280);
            this.m_label11.Name = "m_label11";
            this.m_label11.Size = new System.Drawing.Size(120, 23);
            this.m_label11.TabIndex = 10;
            this.m_label11.Text = "Peak Freq Err";
            // 
            // TdEvmResultDisplay2
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_label11);
            this.Controls.Add(this.m_label10);
            this.Controls.Add(this.m_label9);
            this.Controls.Add(this.m_label8);
            this.Controls.Add(this.m_label7);
            this.Controls.Add(this.m_label6);
            this.Controls.Add(this.m_label5);
            this.Controls.Add(this.m_label4);
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_label1);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "TdEvmResultDisplay2";
            this.Size = new System.Drawing.Size(400, 320);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each value's x and y match its label row from InitializeComponent: the first column is
		/// at x 180 and peak values at x 295. The CDE positions are at x 327, just after the "at"
		/// labels at x 300. All values start empty.
		/// </summary>
		void InitializeTextDisplay()
		{
			m_slot = new TextDisplay("", "", 180, 16);
			m_rho = new TextDisplay("","", 180, 56);
			m_rmsEvm = new TextDisplay("", "% rms", 180, 88);
			m_peakEvm = new TextDisplay("", "% pk", 295, 88);
			
			m_peakCde = new TextDisplay("", "dB", 180, 120);
			m_peakCdePos = new TextDisplay("", "", 327, 120);

			m_peakActCde = new TextDisplay("", "dB", 180, 152);
			m_peakActCdePos = new TextDisplay("", "", 327, 152);
			
			m_rmsMagError = new TextDisplay("", "% rms", 180, 184);
			m_peakMagError = new TextDisplay("", "% pk", 295, 184);
			
			m_rmsPhaseError = new TextDisplay("", "° rms", 180, 216);
			m_peakPhaseError = new TextDisplay("", "° pk", 295, 216);

			m_freqError = new TextDisplay("", "Hz", 180, 248);
			m_maxFreqError = new TextDisplay("", "Hz", 180, 280);

			m_slot.TextAlign = System.Drawing.StringAlignment.Near;
			m_rho.TextAlign = StringAlignment.Near;
			m_rmsEvm.TextAlign = StringAlignment.Near;
			m_peakEvm.TextAlign = StringAlignment.Near;
			
			m_peakCde.TextAlign = StringAlignment.Near;
			m_peakCdePos.TextAlign = StringAlignment.Near;
			m_peakActCde.TextAlign = StringAlignment.Near;
			m_peakActCdePos.TextAlign = StringAlignment.Near;
			
			m_rmsMagError.TextAlign = StringAlignment.Near;
			m_peakMagError.TextAlign = StringAlignment.Near;
			
			m_rmsPhaseError.TextAlign = StringAlignment.Near;
			m_peakPhaseError.TextAlign = StringAlignment.Near;

			m_freqError.TextAlign = StringAlignment.Near;
			m_maxFreqError.TextAlign = StringAlignment.Near;

			// Rho shows five decimals and the other numeric values show two. Slot and the two
			// position displays get no numeric format.
			m_rho.FormatType = "F5";
			m_rmsEvm.FormatType = "F2";
			m_peakEvm.FormatType = "F2";
			
			m_peakCde.FormatType = "F2";
			m_peakActCde.FormatType = "F2";
			
			m_rmsMagError.FormatType = "F2";
			m_peakMagError.FormatType = "F2";
			
			m_rmsPhaseError.FormatType = "F2";
			m_peakPhaseError.FormatType = "F2";

			m_freqError.FormatType = "F2";
			m_maxFreqError.FormatType = "F2";

			// These three displays only ever receive text through FormatedString, so they show
			// that text as given and do not format Value.
			m_slot.UseExternalFormat = true;
			m_peakCdePos.UseExternalFormat = true;
			m_peakActCdePos.UseExternalFormat = true;
		}


		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);

			// Drawing is skipped until the window handle exists.
			if (Created)
			{			
				m_slot.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_rho.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_rmsEvm.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakEvm.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);

				m_peakCde.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakCdePos.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakActCde.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakActCdePos.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				
				m_rmsMagError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakMagError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);

				m_rmsPhaseError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakPhaseError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);

				// Frequency errors go through FreqErrorDraw so that small values get a smaller
				// unit.
				FreqErrorDraw(m_freqError, e.Graphics);
				FreqErrorDraw(m_maxFreqError, e.Graphics);

                
                if (m_dirtyMarker.Visible)
                {
                    // Make sure there's a dirty marker font specified.
                    if ( m_dirtyMarkerFont == null )
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30);
                    }
                    // The marker sits at 90% of the width, so a 400-pixel-wide control puts it at
                    // x 360, 10 pixels from the top.
                    m_dirtyMarker.X = (int)(Width * 0.9);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(
                        e.Graphics,
                        m_dirtyMarkerFont,
                        true);
                }

			}
		}

		/// <summary>
		/// Picks the unit from the absolute value, so signs are kept. For example, 0.0005 becomes
		/// 500 µHz and -0.25 becomes -250 mHz. Values of 1 Hz or more, and values below 1e-8
		/// (including 0), are shown in Hz. The stored value is put back after drawing, so the
		/// FreqError getters still return Hz.
		/// </summary>
		private void FreqErrorDraw(Agilent.SA.Graph.TextDisplay freqError, Graphics g)
		{
			double value = freqError.Value;
			if (Math.Abs(freqError.Value) < 0.001 && Math.Abs(freqError.Value) >= 0.00000001)
			{
				freqError.Value *= 1000000;
				freqError.Unit = "µHz";
				freqError.DrawString(g, m_smallFont, WhiteBrush, AnnotationOn);
				freqError.Value = value;
			}
			else if (Math.Abs(freqError.Value) < 1 && Math.Abs(freqError.Value) >= 0.001)
			{
				freqError.Value *= 1000;
				freqError.Unit = "mHz";
				freqError.DrawString(g, m_smallFont, WhiteBrush, AnnotationOn);
				freqError.Value = value;
			}
			else
			{
				// The unit must be reset here because an earlier paint may have left it as mHz or
				// µHz.
				freqError.Unit = "Hz";
				freqError.DrawString(g, m_smallFont, WhiteBrush, AnnotationOn);
			}
		}

		private void SetTextDisplayValue(TextDisplay t, double d)
		{
			// The value is assigned later, on the control's thread, so a caller on another thread
			// does not touch the display directly.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate() 
			{ 				
				t.Value = d;
			}));
		}

		private void SetTextDisplayString(TextDisplay t, string d)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
			{
				t.FormatedString = d;
			}));
		}

		/// <summary>
		/// Builds text of the form S&lt;length&gt;(&lt;code&gt;), rounding each number to a whole
		/// number. NegativeInfinity marks a missing value and shows as "---". For example, code 12
		/// and length 64 give "S64(12)", and both missing give "S---(---)". The length is written
		/// first even though code is the first parameter.
		/// </summary>
		public void SetPeakCdePos(double code, double length)
		{
			string position = "S";
			if(length != double.NegativeInfinity)
			{
				position += length.ToString("F0");
			}
			else
				position+="---";
			position+="(";
			if(code != double.NegativeInfinity)
			{
				position+=code.ToString("F0");
				position+=")";
			}
			else
			{
				position+="---";
				position+=")";
			}
			SetTextDisplayString(m_peakCdePos, position);
		}

		/// <summary>
		/// Same format as SetPeakCdePos, written to the active-CDE position display.
		/// </summary>
		public void SetPeakActCdePos(double code, double length)
		{
			string position = "S";
			if(length != double.NegativeInfinity)
			{
				position += length.ToString("F0");
			}
			else
				position+="---";
			position+="(";
			if(code != double.NegativeInfinity)
			{
				position+=code.ToString("F0");
				position+=")";
			}
			else
			{
				position+="---";
				position+=")";
			}
			SetTextDisplayString(m_peakActCdePos, position);
		}

		public string Slot
		{
			get { return m_slot.FormatedString; }
			// A space is put in front of the slot text. The getter returns the text with that
			// space, once the queued assignment has run.
			set { SetTextDisplayString(m_slot, " "+value); }
		}
		/// <summary>
		/// Each numeric property below follows one pattern: the setter queues the value onto the
		/// control's thread, and the getter reads the TextDisplay's current Value.
		/// </summary>
		public double Rho
		{
			get { return m_rho.Value; }
			set { SetTextDisplayValue(m_rho, value); }
		}

		public double RmsEvm
		{
			get { return m_rmsEvm.Value; }
			set { SetTextDisplayValue(m_rmsEvm, value); }
		}
		public double PeakEvm
		{
			get { return m_peakEvm.Value; }
			set { SetTextDisplayValue(m_peakEvm, value); }
		}
		
		public double PeakCde
		{
			get { return m_peakCde.Value; }
			set { SetTextDisplayValue(m_peakCde, value); }
		}
		
		public double PeakActCde
		{
			get { return m_peakActCde.Value; }
			set{SetTextDisplayValue(m_peakActCde, value);}
		}

		public double RmsMagError
		{
			get { return m_rmsMagError.Value; }
			set { SetTextDisplayValue(m_rmsMagError, value); }
		}
		public double PeakMagError
		{
			get { return m_peakMagError.Value; }
			set { SetTextDisplayValue(m_peakMagError, value); }
		}

		public double RmsPhaseError
		{
			get { return m_rmsPhaseError.Value; }
			set { SetTextDisplayValue(m_rmsPhaseError, value); }
		}
		public double PeakPhaseError
		{
			get { return m_peakPhaseError.Value; }
			set { SetTextDisplayValue(m_peakPhaseError, value); }
		}

		/// <summary>
		/// Set this in Hz. Conversion to mHz or µHz happens only while drawing.
		/// </summary>
		public double FreqError
		{
			get { return m_freqError.Value; }
			set{SetTextDisplayValue(m_freqError, value);}
		}
		/// <summary>
		/// Drawn at y 280 beside the "Peak Freq Err" label, using the same unit scaling as
		/// FreqError.
		/// </summary>
		public double MaxFreqError
		{
			get { return m_maxFreqError.Value; }
			set{SetTextDisplayValue(m_maxFreqError, value);}
		}
	}
}
