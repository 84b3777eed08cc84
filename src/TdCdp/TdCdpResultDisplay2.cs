/*
 * Shows one set of code-domain results as a black panel: slot, code number, status, EVM, magnitude
 * and phase error, CDP, CDE and modulation. InitializeComponent builds the green caption labels on
 * the left, and InitializeTextDisplay builds matching TextDisplay value fields, which OnPaint
 * draws with a 12 pt font. Public setters do not touch the fields directly but pass the change
 * through SafeBeginInvoke. Getters read the fields as they are.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdCdp
{
	[System.ComponentModel.DesignerCategory("")]
	public class TdCdpResultDisplay2 : MetricsDisplayBase
	{
		/// <summary>
		/// Owned by this control: created in the constructor, used for every value field in
		/// OnPaint, and disposed in Dispose.
		/// </summary>
		private readonly Font m_smallFont;
		private TextDisplay m_codeNo;
		private TextDisplay m_timeSlot;
		private TextDisplay m_rmsEvm;
		private TextDisplay m_peakEvm;
		private TextDisplay m_rmsMagError;
		private TextDisplay m_peakMagError;
		private TextDisplay m_rmsPhaseError;
		private TextDisplay m_peakPhaseError;
		private TextDisplay m_cdp;
		private TextDisplay m_cde;
		private TextDisplay m_mode;
		private TextDisplay m_status;
		private Label m_label1;
		private Label m_label2;
		private Label m_label3;
		private Label m_label4;
		private Label m_label6;
		private Label m_label7;
		private Label m_label8;
		private Label m_label5;
		private Label m_label9;
		private System.ComponentModel.Container components = null;

		public TdCdpResultDisplay2()
		{
			InitializeComponent();
			InitializeTextDisplay(); 
			// Double buffering together with UserPaint and AllPaintingInWmPaint makes the control
			// draw to an off-screen buffer first, which cuts flicker when values repaint.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            m_smallFont = new Font("Arial", 12);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{				
				// The font is disposed only on the disposing path, alongside the container.
				m_smallFont.Dispose();				
				if (components != null) 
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
            this.m_label6 = new System.Windows.Forms.Label();
            this.m_label7 = new System.Windows.Forms.Label();
            this.m_label8 = new System.Windows.Forms.Label();
            this.m_label5 = new System.Windows.Forms.Label();
            this.m_label9 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Green;
            this.m_label1.Location = new System.Drawing.Point(16, 40);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(88, 23);
            this.m_label1.TabIndex = 0;
            this.m_label1.Text = "Code No.";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Green;
            this.m_label2.Location = new System.Drawing.Point(16, 104);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(48, 23);
            this.m_label2.TabIndex = 1;
            this.m_label2.Text = "EVM";
            // 
            // m_label3
            // 
            this.m_label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label3.ForeColor = System.Drawing.Color.Green;
            this.m_label3.Location = new System.Drawing.Point(16, 136);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(88, 23);
            this.m_label3.TabIndex = 2;
            this.m_label3.Text = "Mag Err";
            // 
            // m_label4
            // 
            this.m_label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label4.ForeColor = System.Drawing.Color.Green;
            this.m_label4.Location = new System.Drawing.Point(16, 168);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(104, 23);
            this.m_label4.TabIndex = 3;
            this.m_label4.Text = "Phase Err";
            // 
            // m_label6
            // 
            this.m_label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label6.ForeColor = System.Drawing.Color.Green;
            this.m_label6.Location = new System.Drawing.Point(16, 200);
            this.m_label6.Name = "m_label6";
            this.m_label6.Size = new System.Drawing.Size(120, 23);
            this.m_label6.TabIndex = 5;
            this.m_label6.Text = "CDP";
            // 
            // m_label7
            // 
            this.m_label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label7.ForeColor = System.Drawing.Color.Green;
            this.m_label7.Location = new System.Drawing.Point(16, 232);
            this.m_label7.Name = "m_label7";
            this.m_label7.Size = new System.Drawing.Size(96, 23);
            this.m_label7.TabIndex = 6;
            this.m_label7.Text = "CDE";
            // 
            // m_label8
            // 
            this.m_label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label8.ForeColor = System.Drawing.Color.Green;
            this.m_label8.Location = new System.Drawing.Point(16, 264);
            this.m_label8.Name = "m_label8";
            this.m_label8.Size = new System.Drawing.Size(104, 23);
            this.m_label8.TabIndex = 7;
            this.m_label8.Text = "Modulation";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(16, 72);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(67, 23);
            this.m_label5.TabIndex = 8;
            this.m_label5.Text = "Status";
            // 
            // m_label9
            // 
            this.m_label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label9.ForeColor = System.Drawing.Color.Green;
            this.m_label9.Location = new System.Drawing.Point(16, 8);
            this.m_label9.Name = "m_label9";
            this.m_label9.Size = new System.Drawing.Size(77, 23);
            this.m_label9.TabIndex = 9;
            this.m_label9.Text = "Slot#";
            // 
            // TdCdpResultDisplay2
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_label9);
            this.Controls.Add(this.m_label5);
            this.Controls.Add(this.m_label8);
            this.Controls.Add(this.m_label7);
            this.Controls.Add(this.m_label6);
            this.Controls.Add(this.m_label4);
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_label1);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "TdCdpResultDisplay2";
            this.Size = new System.Drawing.Size(400, 320);
            this.ResumeLayout(false);

		}
		#endregion
		
		private void InitializeTextDisplay()
		{
			// Each field's fourth argument equals the Location.Y of its caption label: 40 for
			// "Code No.", 8 for "Slot#", 104 for "EVM". Text and value stay on the same row. Keep
			// them in step if a label moves.
			m_codeNo = new TextDisplay("","", 170, 40, 0, 0);
            m_timeSlot = new TextDisplay("", "", 170, 8, 0, 0);
			m_rmsEvm = new TextDisplay("","% rms", 170, 104, 0, 0);
			// Peak values sit in a second column at 295, to the right of the rms values at 170 on
			// the same rows.
			m_peakEvm = new TextDisplay("","% pk", 295, 104, 0, 0);
			m_rmsMagError = new TextDisplay("","% rms", 170, 136, 0, 0);
			m_peakMagError = new TextDisplay("","% pk",295, 136, 0, 0);
			m_rmsPhaseError = new TextDisplay("","° rms", 170, 168, 0, 0);
			m_peakPhaseError = new TextDisplay("","° pk", 295, 168, 0, 0);
			m_cdp = new TextDisplay("","dB", 170, 200, 0, 0);
			m_cde = new TextDisplay("","dB", 170, 232, 0, 0);
			m_mode = new TextDisplay("","", 170, 264, 0, 0);
			m_status = new TextDisplay("", "", 170, 72, 0, 0);			

			m_codeNo.TextAlign = StringAlignment.Near;
            m_timeSlot.TextAlign = StringAlignment.Near;
			m_rmsEvm.TextAlign = StringAlignment.Near;
			m_peakEvm.TextAlign = StringAlignment.Near;
			m_rmsMagError.TextAlign = StringAlignment.Near;
			m_peakMagError.TextAlign = StringAlignment.Near;
			m_rmsPhaseError.TextAlign = StringAlignment.Near;
			m_peakPhaseError.TextAlign = StringAlignment.Near;
			m_cdp.TextAlign = StringAlignment.Near;
			m_cde.TextAlign = StringAlignment.Near;
			m_mode.TextAlign = StringAlignment.Near;
			m_status.TextAlign = StringAlignment.Near;
			

			// "F2" is the fixed-point numeric format with two decimal places.
			m_rmsEvm.FormatType ="F2";
			m_peakEvm.FormatType = "F2";
			m_rmsMagError.FormatType = "F2";
			m_peakMagError.FormatType = "F2";
			m_rmsPhaseError.FormatType = "F2";
			m_peakPhaseError.FormatType = "F2";
			m_cdp.FormatType = "F2";
			m_cde.FormatType = "F2";
			// These four fields get their text through SetTextDisplayString as ready-made strings,
			// unlike the numeric fields, which get values.
			m_codeNo.UseExternalFormat = true;
            m_timeSlot.UseExternalFormat = true; 
			m_mode.UseExternalFormat = true;
			m_status.UseExternalFormat = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{			
			base.OnPaint( e );
			// Drawing is skipped until the control's window has been created.
			if( Created )
			{
                m_codeNo.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
                m_timeSlot.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_rmsEvm.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakEvm.DrawString(e.Graphics, m_smallFont,  WhiteBrush, AnnotationOn);
				m_rmsMagError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakMagError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_rmsPhaseError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_peakPhaseError.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_cdp.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_cde.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				m_mode.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				// Status is white only when the text ends with "Active". The comparison is
				// case-sensitive, so " Inactive" (ending in "active") and the empty text before
				// Status is first set both draw in red.
				if(m_status.FormatedString.EndsWith("Active"))
					m_status.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
				else
					m_status.DrawString(e.Graphics, m_smallFont, RedBrush, AnnotationOn);

                if (m_dirtyMarker.Visible)
                {
                    // create the font if needed.
                    if (m_dirtyMarkerFont == null)
                        m_dirtyMarkerFont = new Font("Arial", 30);

                    // The marker sits at 90% of the width, so a 400-pixel-wide control puts it at
                    // X = 360.
                    m_dirtyMarker.X = (int)(Width * 0.9);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
			}
		}
		
		private delegate void DelegateSetTextDisplayValue(TextDisplay t, double d);
		private delegate void DelegateSetTextDisplayString(TextDisplay t, string d);

		/// <summary>
		/// The assignment happens inside the delegate given to SafeBeginInvoke, with t and d
		/// captured. A getter called right after a setter can see the old value until that delegate
		/// runs.
		/// </summary>
		private void SetTextDisplayValue(TextDisplay t, double d)
		{
		    this.SafeBeginInvoke((MethodInvoker) delegate ()
		    {
		        t.Value = d;
		    });
        }
		
		private void SetTextDisplayString(TextDisplay t, string d)
		{
		    this.SafeBeginInvoke((MethodInvoker)delegate()
		    {
		        t.FormatedString = d;
		    });
        }

        public void SetChannelNo(int spreadCodeLen, int codeNo)
        {
            // Builds the label from both numbers, so spreadCodeLen 16 and codeNo 3 give " S16(3)".
            // The leading space matches the other string fields.
            string strCodeNo = " S" + spreadCodeLen + "(" + codeNo + ")";
            SetTextDisplayString(m_codeNo, strCodeNo);
        }

		public string TimeSlot
		{
			get
			{
				return m_timeSlot.FormatedString;
			}
			set
			{
                // The stored text gets a leading space, so after setting "2" the getter returns "
                // 2" once the update has been applied.
                SetTextDisplayString(m_timeSlot, " " + value);
			}
		}

        public double RmsEvm
		{
			get
			{
				return m_rmsEvm.Value;
			}
			set
			{
				SetTextDisplayValue(m_rmsEvm, value);	
			}
		}

		public double PeakEvm
		{
			get
			{
				return m_peakEvm.Value;
			}
			set
			{
				SetTextDisplayValue(m_peakEvm, value);	
			}
		}

		public double RmsMagError
		{
			get
			{
				return m_rmsMagError.Value;
			}
			set
			{
				SetTextDisplayValue(m_rmsMagError, value);	
			}
		}

		public double PeakMagError
		{
			get
			{
				return m_peakMagError.Value;
			}
			set
			{
				SetTextDisplayValue(m_peakMagError, value);	
			}
		}

		public double RmsPhaseError
		{
			get
			{
				return m_rmsPhaseError.Value;
			}
			set
			{
				SetTextDisplayValue(m_rmsPhaseError, value);	
			}
		}

		public double PeakPhaseError
		{
			get
			{
				return m_peakPhaseError.Value;
			}
			set
			{
				SetTextDisplayValue(m_peakPhaseError, value);	
			}
		}

		public double CDP
		{
			get
			{
				return m_cdp.Value;
			}set
			{
				SetTextDisplayValue(m_cdp, value);	
			}
		}

		public double CDE
		{
			get
			{
				return m_cde.Value;
			}set
			{
				SetTextDisplayValue(m_cde, value);	
			}
		}

		public double Mode 
		{
			set
			{
				// Only exact values 0 to 3 map to a modulation name. Anything else, including a
				// fractional value such as 0.5, shows " ---".
				if(value == 0)
				{
					SetTextDisplayString(m_mode, " QPSK");
				}else if(value == 1)
				{
					SetTextDisplayString(m_mode, " 8PSK");
				}else if(value == 2)
				{
					SetTextDisplayString(m_mode, " 16QAM");
				}else if(value == 3)
				{
					SetTextDisplayString(m_mode, " 64QAM");
				}else
				{
					SetTextDisplayString(m_mode, " ---");
				}
			}
		}

		/// <summary>
		/// Write-only. The chosen text also decides the colour OnPaint uses for the status field.
		/// </summary>
		public bool Status
		{
			set
			{
				if(value)
				{
					SetTextDisplayString(m_status, " Active");
				}
				else
					SetTextDisplayString(m_status, " Inactive");
			}
		}		
	}
}
