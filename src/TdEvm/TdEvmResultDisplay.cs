/*
 * A black Windows Forms panel that shows one set of time-domain EVM results. Fixed caption labels
 * are built by the designer code, and value slots (TextDisplay objects at fixed pixel positions)
 * are drawn by hand in OnPaint. Public setters do not write the slots directly: they hand the
 * assignment to ControlsHelper.SafeBeginInvoke, and later paints draw whatever the slots hold.
 * Frequency error and time offset are rescaled into smaller units at draw time only. Five red "F"
 * markers beside chosen rows are shown or hidden through PassFail.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Agilent.SA.Graph;
using Agilent.SA.Utils;



namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// EVM result display
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TdEvmResultDisplay : MetricsDisplayBase
    {
        /// <summary>
        /// Both fonts are created in the constructor and released in Dispose. The bold one draws
        /// the upper rows and the pass/fail markers; the regular one draws the rows from Pk Active
        /// CDE down, matching the caption fonts.
        /// </summary>
        private Font m_annotFont = null;
        private Font m_boldFont = null;


		/// <summary>
		/// Value slots for the rows whose captions come from the labels below. Each is drawn at the
		/// coordinates given in InitializeTextDisplay.
		/// </summary>
		private TextDisplay m_slot;
        private TextDisplay m_rho;
        private TextDisplay m_rmsEvm;
        private TextDisplay m_peakEvm;
        private TextDisplay m_peakCde;
        private TextDisplay m_peakCdePos;
        private TextDisplay m_peakActCde;
        private TextDisplay m_peakActCdePos;
        private TextDisplay m_rmsMagError;
        private TextDisplay m_rmsPhaseError;
        private TextDisplay m_freqError;
        private TextDisplay m_iqOffset;
        private TextDisplay m_timeOffset;
        /// <summary>
        /// Five markers, indexed in the order they are filled in InitializeTextDisplay; that order
        /// is also the index order of PassFail.
        /// </summary>
        private TextDisplay[] m_passFail;

		/// <summary>
		/// Constructor
		/// </summary>
        public TdEvmResultDisplay()
            : base()
        {
            // Captions, value slots and fonts are all in place before the constructor returns, so
            // OnPaint can rely on every field it draws.
            InitializeComponent();
			InitializeTextDisplay();

            // OnPaint redraws every value on each paint, so all painting is done in WM_PAINT into
            // a back buffer to avoid flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            m_annotFont = new Font("Arial", 12.0f, FontStyle.Regular);
            m_boldFont = new Font("Arial", 12.0f, FontStyle.Bold);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
                if (m_annotFont != null)
                {
                    m_annotFont.Dispose();
                }
                if (m_boldFont != null)
                {
                    m_boldFont.Dispose();
                }
                if (  this.components != null  ) 	{   this.components.Dispose();  }

			}


			base.Dispose( disposing );
		}

        /// <summary>
        /// Captions sit at x 8 (the two "at" labels at x 84). For Slot, Rho and EVM the value
        /// shares the caption's row. From Pk CDE down, each value is drawn 24 px below its caption.
        /// </summary>
        private System.Windows.Forms.Label m_label1;
        private System.Windows.Forms.Label m_label4;
        private System.Windows.Forms.Label m_label7;
        private System.Windows.Forms.Label m_label5;
        private System.Windows.Forms.Label m_label6;
        private System.Windows.Forms.Label m_label8;
        private System.Windows.Forms.Label m_label2;
        private System.Windows.Forms.Label m_label3;
        private System.Windows.Forms.Label m_label9;
        private System.Windows.Forms.Label m_label10;
        private System.Windows.Forms.Label m_label11;
        private System.Windows.Forms.Label m_label12;
        private System.ComponentModel.Container components;
        // NOTE: The following procedure is required by the Windows Form Designer.
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.m_label1 = new System.Windows.Forms.Label();
            this.m_label4 = new System.Windows.Forms.Label();
            this.m_label7 = new System.Windows.Forms.Label();
            this.m_label5 = new System.Windows.Forms.Label();
            this.m_label6 = new System.Windows.Forms.Label();
            this.m_label8 = new System.Windows.Forms.Label();
            this.m_label2 = new System.Windows.Forms.Label();
            this.m_label3 = new System.Windows.Forms.Label();
            this.m_label9 = new System.Windows.Forms.Label();
            this.m_label10 = new System.Windows.Forms.Label();
            this.m_label11 = new System.Windows.Forms.Label();
            this.m_label12 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Green;
            this.m_label1.Location = new System.Drawing.Point(8, 32);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(56, 18);
            this.m_label1.TabIndex = 0;
            this.m_label1.Text = "Rho:";
            // 
            // m_label4
            // 
            this.m_label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label4.ForeColor = System.Drawing.Color.Green;
            this.m_label4.Location = new System.Drawing.Point(8, 56);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(64, 16);
            this.m_label4.TabIndex = 0;
            this.m_label4.Text = "EVM:";
            // 
            // m_label7
            // 
            this.m_label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label7.ForeColor = System.Drawing.Color.Green;
            this.m_label7.Location = new System.Drawing.Point(8, 104);
            this.m_label7.Name = "m_label7";
            this.m_label7.Size = new System.Drawing.Size(80, 23);
            this.m_label7.TabIndex = 0;
            this.m_label7.Text = "Pk CDE:";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(8, 176);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(131, 23);
            this.m_label5.TabIndex = 4;
            this.m_label5.Text = "Pk Active CDE:";
            // 
            // m_label6
            // 
            this.m_label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label6.ForeColor = System.Drawing.Color.Green;
            this.m_label6.Location = new System.Drawing.Point(8, 248);
            this.m_label6.Name = "m_label6";
            this.m_label6.Size = new System.Drawing.Size(120, 23);
            this.m_label6.TabIndex = 5;
            this.m_label6.Text = "Mag Err:";
            // 
            // m_label8
            // 
            this.m_label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label8.ForeColor = System.Drawing.Color.Green;
            this.m_label8.Location = new System.Drawing.Point(8, 296);
            this.m_label8.Name = "m_label8";
            this.m_label8.Size = new System.Drawing.Size(120, 23);
            this.m_label8.TabIndex = 6;
            this.m_label8.Text = "Phase Err:";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Green;
            this.m_label2.Location = new System.Drawing.Point(8, 344);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(120, 23);
            this.m_label2.TabIndex = 7;
            this.m_label2.Text = "Freq Err:";
            // 
            // m_label3
            // 
            this.m_label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label3.ForeColor = System.Drawing.Color.Green;
            this.m_label3.Location = new System.Drawing.Point(8, 392);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(120, 23);
            this.m_label3.TabIndex = 8;
            this.m_label3.Text = "IQ Offset:";
            // 
            // m_label9
            // 
            this.m_label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label9.ForeColor = System.Drawing.Color.Green;
            this.m_label9.Location = new System.Drawing.Point(8, 440);
            this.m_label9.Name = "m_label9";
            this.m_label9.Size = new System.Drawing.Size(120, 23);
            this.m_label9.TabIndex = 9;
            this.m_label9.Text = "Time Offset:";
            // 
            // m_label10
            // 
            this.m_label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label10.ForeColor = System.Drawing.Color.Green;
            this.m_label10.Location = new System.Drawing.Point(84, 152);
            this.m_label10.Name = "m_label10";
            this.m_label10.Size = new System.Drawing.Size(26, 23);
            this.m_label10.TabIndex = 10;
            this.m_label10.Text = "at";
            // 
            // m_label11
            // 
            this.m_label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label11.ForeColor = System.Drawing.Color.Green;
            this.m_label11.Location = new System.Drawing.Point(84, 224);
            this.m_label11.Name = "m_label11";
            this.m_label11.Size = new System.Drawing.Size(26, 23);
            this.m_label11.TabIndex = 11;
            this.m_label11.Text = "at";
            // 
            // m_label12
            // 
            this.m_label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label12.ForeColor = System.Drawing.Color.Green;
            this.m_label12.Location = new System.Drawing.Point(8, 8);
            this.m_label12.Name = "m_label12";
            this.m_label12.Size = new System.Drawing.Size(64, 18);
            this.m_label12.TabIndex = 12;
            this.m_label12.Text = "Slot#";
            // 
            // TdEvmResultDisplay
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_label12);
            this.Controls.Add(this.m_label11);
            this.Controls.Add(this.m_label10);
            this.Controls.Add(this.m_label9);
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_label8);
            this.Controls.Add(this.m_label6);
            this.Controls.Add(this.m_label5);
            this.Controls.Add(this.m_label1);
            this.Controls.Add(this.m_label4);
            this.Controls.Add(this.m_label7);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "TdEvmResultDisplay";
            this.Size = new System.Drawing.Size(248, 500);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Value slots share the caption grid. For example, "Pk CDE:" is at y 104 and its value at
        /// 84,128. Peak EVM at y 80 has no caption of its own and sits under the rms EVM row.
        /// </summary>
        private void InitializeTextDisplay()
        {
            // Walks m_passFail in fill order, so each added line takes the next index.
            int index = 0;

            m_slot = new TextDisplay("", "", 84, 8);
            m_rho = new TextDisplay("", "", 84, 32);
            m_rmsEvm = new TextDisplay("", "% rms", 84, 56);
            m_peakEvm = new TextDisplay("", "% pk", 84, 80);
            m_peakCde = new TextDisplay("", "dB", 84, 128);
            // Position strings start at x 110, just right of the "at" labels at x 84 on rows 152
            // and 224.
            m_peakCdePos = new TextDisplay("", "", 110, 152);
            m_peakActCde = new TextDisplay("", "dB", 84, 200);
            m_peakActCdePos = new TextDisplay("", "", 110, 224);
            m_rmsMagError = new TextDisplay("", "% rms", 84, 272);
            m_rmsPhaseError = new TextDisplay("", "° rms", 84, 320);
            m_freqError = new TextDisplay("", "Hz", 84, 368);
            m_iqOffset = new TextDisplay("", "dB", 84, 416);
            m_timeOffset = new TextDisplay("", "chips", 84, 464);


            // Each marker copies the Y of its row, so these rows must be created first. Index map:
            // 0 rms EVM, 1 peak EVM, 2 rho, 3 peak CDE, 4 freq error.
            m_passFail = new TextDisplay[5];
            m_passFail[index++] = new TextDisplay("", "", 180, m_rmsEvm.Y);
            m_passFail[index++] = new TextDisplay("", "", 180, m_peakEvm.Y);
            m_passFail[index++] = new TextDisplay("", "", 180, m_rho.Y);
            m_passFail[index++] = new TextDisplay("", "", 180, m_peakCde.Y);
            m_passFail[index++] = new TextDisplay("", "", 180, m_freqError.Y);

            m_slot.TextAlign = StringAlignment.Near;
            m_rho.TextAlign = StringAlignment.Near;
            m_rmsEvm.TextAlign = StringAlignment.Near;
            m_peakEvm.TextAlign = StringAlignment.Near;
            m_peakCde.TextAlign = StringAlignment.Near;
            m_peakCdePos.TextAlign = StringAlignment.Near;
            m_peakActCde.TextAlign = StringAlignment.Near;
            m_peakActCdePos.TextAlign = StringAlignment.Near;
            m_rmsMagError.TextAlign = StringAlignment.Near;
            m_rmsPhaseError.TextAlign = StringAlignment.Near;
            m_freqError.TextAlign = StringAlignment.Near;
            m_iqOffset.TextAlign = StringAlignment.Near;
            m_timeOffset.TextAlign = StringAlignment.Near;

            // .NET fixed-point format strings: F5 for rho, F3 for time offset, F2 for the other
            // numeric rows. Slot and the two position rows get none.
            m_rho.FormatType = "F5";
            m_rmsEvm.FormatType = "F2";
            m_peakEvm.FormatType = "F2";
            m_peakCde.FormatType = "F2";
            m_peakActCde.FormatType = "F2";
            m_rmsMagError.FormatType = "F2";
            m_rmsPhaseError.FormatType = "F2";
            m_freqError.FormatType = "F2";
            m_iqOffset.FormatType = "F2";
            m_timeOffset.FormatType = "F3";

            // These three rows show preformatted text instead of a number. They are exactly the
            // slots written through SetTextDisplayString.
            m_slot.UseExternalFormat = true;
            m_peakCdePos.UseExternalFormat = true;
            m_peakActCdePos.UseExternalFormat = true;


            // Every marker shows the fixed text "F"; only its visibility changes afterwards,
            // through PassFail.
            for (index = 0; index < m_passFail.Length; index++)
            {
                m_passFail[index].TextAlign = StringAlignment.Near;
                m_passFail[index].UseExternalFormat = true;
                m_passFail[index].FormatedString = "F";
            }


        }

        /// <summary>
        /// Override the OnPaint method to draw the Result Display
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn until the control has been created.
            if (Created)
            {
                int i = 0;

                m_slot.DrawString(e.Graphics, m_boldFont, WhiteBrush, AnnotationOn);
                m_rho.DrawString(e.Graphics, m_boldFont, WhiteBrush, AnnotationOn);
                m_rmsEvm.DrawString(e.Graphics, m_boldFont, WhiteBrush, AnnotationOn);
                m_peakEvm.DrawString(e.Graphics, m_boldFont, WhiteBrush, AnnotationOn);
                m_peakCde.DrawString(e.Graphics, m_boldFont, WhiteBrush, AnnotationOn);
                m_peakCdePos.DrawString(e.Graphics, m_boldFont, WhiteBrush, AnnotationOn);
                m_peakActCde.DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
                m_peakActCdePos.DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
                m_rmsMagError.DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
                m_rmsPhaseError.DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
                // These two rows go through helpers that choose the unit from the value's size,
                // instead of keeping the fixed unit set at construction.
                FreqErrorDraw(m_freqError, e.Graphics);
                m_iqOffset.DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
                TimeOffsetDraw(m_timeOffset, e.Graphics);

                for (i = 0; i < m_passFail.Length; i++)
                {
                    m_passFail[i].DrawString(e.Graphics, m_boldFont, RedBrush, AnnotationOn);
                }

                // The dirty marker is placed at 85% of the width and 10 px from the top. At the
                // designer width of 248 that is x = (int)210.8 = 210. If no marker font is set, a
                // 30-point Arial one is made.
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                        m_dirtyMarkerFont = new Font("Arial", 30.0f);
                    m_dirtyMarker.X = (int)(this.Width * .85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }

        /// <summary>
        /// Draws the frequency error with a unit chosen by magnitude, for the value currently
        /// stored in the slot.
        /// </summary>
        private void FreqErrorDraw( TextDisplay freqError, Graphics g)
        {

            // Rescales the value for drawing and sets the unit together, then restores the stored
            // value, so the figure and its unit always stay matched. Example: 0.0005 Hz becomes
            // 500 µHz, and 0.25 Hz becomes 250 mHz.
            // Magnitudes below 1e-8, including zero, and magnitudes of 1 or more fall through to
            // plain Hz.
            double storedValue = freqError.Value;
            if (Math.Abs(freqError.Value) < 0.001 && Math.Abs(freqError.Value) >= 0.00000001)
            {
                freqError.Value = freqError.Value * 1000000;
                freqError.Unit = "µHz";
                freqError.DrawString(g, m_annotFont, this.WhiteBrush, AnnotationOn);
                // Restores the Hz value so the FreqError getter and the next paint see unscaled
                // data. Without this, each repaint would multiply the value again.
                freqError.Value = storedValue;
            }
            else if (Math.Abs(freqError.Value) < 1 && Math.Abs(freqError.Value) >= 0.001)
            {
                freqError.Value = freqError.Value * 1000;
                freqError.Unit = "mHz";
                freqError.DrawString(g, m_annotFont, this.WhiteBrush, AnnotationOn);
                freqError.Value = storedValue;
            }
            else
            {
                // No rescale happens here, so there is nothing to restore. Unit is still reset,
                // because an earlier paint may have left µHz or mHz in it.
                freqError.Unit = "Hz";
                freqError.DrawString(g, m_annotFont, this.WhiteBrush, AnnotationOn);
            }
        }

        /// <summary>
        /// Uses the same scheme as FreqErrorDraw with a lower cutoff of 1e-9 instead of 1e-8. For
        /// example, 0.0002 chips draws as 200 µchips, 0.5 as 500 mchips, and 0 or 2.5 as plain
        /// chips.
        /// </summary>
        private void TimeOffsetDraw(TextDisplay timeOffset, Graphics g)
        {

            double storedValue = timeOffset.Value;
            if (Math.Abs(timeOffset.Value) < 0.001 && Math.Abs(timeOffset.Value) >= 0.000000001)
            {
                timeOffset.Value = timeOffset.Value * 1000000;
                timeOffset.Unit = "µchips";
                timeOffset.DrawString(g, m_annotFont, this.WhiteBrush, AnnotationOn);
                // Puts the unscaled chip value back so the TimeOffset getter and later paints are
                // unaffected.
                timeOffset.Value = storedValue;
            }
            else if (Math.Abs(timeOffset.Value) < 1 && Math.Abs(timeOffset.Value) >= 0.001)
            {
                timeOffset.Value = timeOffset.Value * 1000;
                timeOffset.Unit = "mchips";
                timeOffset.DrawString(g, m_annotFont, this.WhiteBrush, AnnotationOn);
                timeOffset.Value = storedValue;
            }
            else
            {
                timeOffset.Unit = "chips";
                timeOffset.DrawString(g, m_annotFont, this.WhiteBrush, AnnotationOn);
            }
        }


        /// <summary>
        /// Safely change the  Text
        /// </summary>
        /// <param name="t">Input data</param>
        /// <param name="d">Input data</param>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            // The assignment is wrapped in a delegate and given to ControlsHelper.SafeBeginInvoke
            // with this control rather than run inline. The lambda captures t and d.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => t.FormatedString = d));
        }

        /// <summary>
        /// Safely change the  Text
        /// </summary>
        /// <param name="t">Input data</param>
        /// <param name="d">Input data</param>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            // The numeric counterpart of SetTextDisplayString, dispatched the same way. The
            // property getters read the slot directly and do not wait for this.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => t.Value = d));
        }



        /// <summary>
        /// Safely change the Peak Code Position Text
        /// </summary>
        /// <param name="code">Input data</param>
        /// <param name="length">Input data</param>
        public void SetPeakCdePos(double code, double length)
        {
            // Builds "S<length>(<code>)" with both parts rounded to whole numbers by F0. For
            // example, length 3 and code 12.4 give "S3(12)". A part equal to negative infinity
            // prints as "---", so an unknown length gives "S---(12)".
            string pos = "S";
            if (length != double.NegativeInfinity)
            {
                pos += length.ToString("F0");
            }
            else
            {
                pos += "---";
            }
            pos += "(";
            if (code != double.NegativeInfinity)
            {
                pos += code.ToString("F0");
                pos += ")";
            }
            else
            {
                pos += "---";
                pos += ")";
            }
            SetTextDisplayString(m_peakCdePos, pos);
        }

        /// <summary>
        /// Safely change the Peak Active Code Position Text
        /// </summary>
        /// <param name="code">Input data</param>
        /// <param name="length">Input data</param>
        public void SetPeakActCdePos(double code, double length)
        {
            // Same format and negative-infinity handling as SetPeakCdePos, written to the
            // active-channel position row.
            string pos = "S";
            if (length != double.NegativeInfinity)
            {
                pos += length.ToString("F0");
            }
            else
            {
                pos += "---";
            }
            pos += "(";
            if (code != double.NegativeInfinity)
            {
                pos += code.ToString("F0");
                pos += ")";
            }
            else
            {
                pos += "---";
                pos += ")";
            }
            SetTextDisplayString(m_peakActCdePos, pos);
        }





		#region Properties

        /// <summary>
        /// Slot index
        /// </summary>
        public string Slot
		{
			set 
			{
                // A leading space is added. The getter returns the stored string, including that
                // space, once the dispatched write has run.
                SetTextDisplayString(m_slot, " " + value);			
			}

            get
            {
                return m_slot.FormatedString;
            }
		
		}

        /// <summary>
        /// Rho bar
        /// </summary>
        public double Rho
		{
			// This setter and the numeric ones after it queue the write through
			// SetTextDisplayValue. The getters return whatever the slot holds at the time of the
			// call.
			set{ SetTextDisplayValue(m_rho, value);}
            get { return m_rho.Value; }
		}

        /// <summary>
        /// RMS Error Vector Magnitude
        /// </summary>
        public double RmsEvm
		{
			set{ SetTextDisplayValue(m_rmsEvm, value);}
            get { return m_rmsEvm.Value; }
		}

        /// <summary>
        /// Peak Error Vector Magnitude
        /// </summary>
        public double PeakEvm
		{
			set{ SetTextDisplayValue(m_peakEvm, value);}
            get { return m_peakEvm.Value; }
		}

        /// <summary>
        /// Peak Code Domain Error
        /// </summary>
        public double PeakCde
		{
			set{ SetTextDisplayValue(m_peakCde, value);}
            get { return m_peakCde.Value; }
		}

        /// <summary>
        ///  Peak Code Domain Error in Active channels
        /// </summary>
        public double PeakActCde
		{
			set{ SetTextDisplayValue(m_peakActCde, value);}
            get { return m_peakActCde.Value; }
		}

        /// <summary>
        /// Magnitude Error
        /// </summary>
        public double RmsMagError
		{
			set{ SetTextDisplayValue(m_rmsMagError, value);}
            get { return m_rmsMagError.Value; }
		}

        /// <summary>
        /// Phase Error
        /// </summary>
        public double RmsPhaseError
		{
			set{ SetTextDisplayValue(m_rmsPhaseError, value);}
            get { return m_rmsPhaseError.Value; }
		}

        /// <summary>
        /// FreqError
        /// </summary>
        public double FreqError
		{
			set{ SetTextDisplayValue(m_freqError, value);}
            get { return m_freqError.Value; }
		}
		

        /// <summary>
        /// IQ Offset
        /// </summary>
        public double IqOffset
		{
			set{ SetTextDisplayValue(m_iqOffset, value);}
            get { return m_iqOffset.Value; }
		}

        /// <summary>
        /// Time Offset
        /// </summary>
        public double TimeOffset
		{
			set{ SetTextDisplayValue(m_timeOffset, value);}
            get { return m_timeOffset.Value; }
		}
        /// <summary>
        /// PassFail
        /// </summary>
        public double[] PassFail
		{
			// There is only a setter, and it changes visibility directly instead of through the
			// dispatcher. Marker i is shown when value[i] > 0. Entries at or below zero, or
			// missing because the array is shorter, hide it. For example, {1, 0} shows the rms EVM
			// marker and hides the other four.
			set{ 
                for (int i = 0; i < m_passFail.Length; i++)
                {
                    if (i < value.Length)
                    {
                        if (value[i] > 0.0)
                            m_passFail[i].Visible = true;
                        else
                            m_passFail[i].Visible = false;
                    }
                    else
                        m_passFail[i].Visible = false;
                }
            }
		}



		#endregion		//	Properties

	}
}
