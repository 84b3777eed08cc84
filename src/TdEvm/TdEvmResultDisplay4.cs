/*
 * Shows a black summary panel of averaged and peak measurement results, one row per metric, with
 * fixed labels on the left and value cells drawn in code. The constructor builds the labels first
 * and then one cell per row in the average column (x = 216) and the peak column (x = 416), plus a
 * position string at x = 576 for the two CDE rows. Callers push numbers through write-only
 * properties and the two SetPeak*Pos methods, and each passes the change to
 * ControlsHelper.SafeBeginInvoke along with this control. OnPaint later draws every cell with
 * m_annotFont, rescales the time-offset cells at draw time, and draws the inherited dirty marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Vsa;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.FrameworkCommunication.Interface;
using Agilent.SA.ProcManager;
using Agilent.Vsa.DataLib.Interop;


namespace Agilent.SA.Measurements.TdEvm
{
    /// <summary>
    /// Summary description for TdEvmResultDisplay.
    /// </summary>
    [DesignerCategory("")]
    public class TdEvmResultDisplay4 : MetricsDisplayBase
	{
        /// <summary>
        /// Font for every value cell. The constructor creates it and Dispose releases it, so it is
        /// non-null from construction until disposal.
        /// </summary>
        private Font m_annotFont;

        #region used variables
        /// <summary>
        /// The three arrays are indexed by DisplayColumnIndex and hold COLUMN_INDEX_BUTT (14)
        /// entries. m_average and m_peak are filled at every index. m_additionString is filled only
        /// at PK_CDE and PK_ACT_CDE and stays null elsewhere.
        /// </summary>
        private TextDisplay[]               m_average;
        private TextDisplay[]               m_peak;
        private TextDisplay[]               m_additionString;
		private System.Windows.Forms.Label  m_label1;
		private System.Windows.Forms.Label  m_label3;
		private System.Windows.Forms.Label  m_label2;
		private System.Windows.Forms.Label  m_label4;
		private System.Windows.Forms.Label  m_label5;
		private System.Windows.Forms.Label  m_label6;
		private System.Windows.Forms.Label  m_label7;
		private System.Windows.Forms.Label  m_label8;
		private System.Windows.Forms.Label  m_label9;
		private System.Windows.Forms.Label  m_label10;
		private System.Windows.Forms.Label  m_label11;
		private System.Windows.Forms.Label  m_label12;
		private System.Windows.Forms.Label  m_label13;
		private System.Windows.Forms.Label  m_label14;
		private System.Windows.Forms.Label  m_label15;
		private System.Windows.Forms.Label  m_label16;
		private System.Windows.Forms.Label  m_label17;
		private System.Windows.Forms.Label  m_label18;
		private System.Windows.Forms.Label  m_label19;
        /// <summary>
        /// The row order sets each cell's y position as 80 + index * 30. This puts Rho at 80, Pk
        /// CDE at 170 and Time Offset at 80 + 13 * 30 = 470, which lines up with the designer
        /// labels. A new row must go before COLUMN_INDEX_BUTT and needs its own cells, label and
        /// properties.
        /// </summary>
        enum DisplayColumnIndex: int
        {
			COLUMN_INDEX_RHO = 0,
			COLUMN_INDEX_RMS_EVM,
			COLUMN_INDEX_PK_EVM,	
			COLUMN_INDEX_PK_CDE	,
			COLUMN_INDEX_PK_ACT_CDE,
			COLUMN_INDEX_RMS_MAG_ERR,
			COLUMN_INDEX_PK_MAG_ERR,
			COLUMN_INDEX_RMS_PHS_ERR,
			COLUMN_INDEX_PK_PHS_ERR,
			COLUMN_INDEX_FREQ_ERR,
			COLUMN_INDEX_IQ_OFFSET,
			COLUMN_INDEX_QUAD_ERR,
			COLUMN_INDEX_GAIN_IMB,
			COLUMN_INDEX_TIME_OFFSET,
			/// <summary>
			/// COLUMN_INDEX_BUTT is not a row; its value is the row count, used as the array length
			/// and as the paint loop bound.
			/// </summary>
			COLUMN_INDEX_BUTT		// butt cap the list
		}


        private System.ComponentModel.Container components = null;
        #endregion
        /// <summary>
        /// InitializeTextDisplay must run before any property setter or paint, because the cell
        /// arrays are null until then.
        /// </summary>
        public TdEvmResultDisplay4() : base()
		{
			InitializeComponent();

			// Turn on double-buffering
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
			m_annotFont = new Font("Arial",12,FontStyle.Regular);
			InitializeTextDisplay();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {

            // Managed fonts are released only on an explicit dispose. Each is checked for null
            // before it is disposed.
            if( disposing )
            {
                if (m_annotFont != null)
                    m_annotFont.Dispose();
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates every value cell. Column x positions (216, 416, 576) and the 30-pixel row step
        /// have to match the label layout in InitializeComponent, since labels and cells are
        /// positioned independently.
        /// </summary>
        private void InitializeTextDisplay()
        {
			const int kYIncrement = 30;
		
			m_average	 = new TextDisplay[(int)DisplayColumnIndex.COLUMN_INDEX_BUTT];
			m_peak		 = new TextDisplay[(int)DisplayColumnIndex.COLUMN_INDEX_BUTT];
			m_additionString = new TextDisplay[(int)DisplayColumnIndex.COLUMN_INDEX_BUTT];
						
			int i;
			// Rho has no unit and uses F5, so 0.998761 is shown as 0.99876. Every other row except
			// Time Offset uses F2.
			i = (int)DisplayColumnIndex.COLUMN_INDEX_RHO; ;
			m_average[i]			= new TextDisplay( "", "", 216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F5";
			
			m_peak[i]				= new TextDisplay( "", "",  416, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F5";
		
			i = (int)DisplayColumnIndex.COLUMN_INDEX_RMS_EVM; ;
			m_average[i]			= new TextDisplay( "", "%rms",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
			
			m_peak[i]				= new TextDisplay( "", "%rms",  416, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";
		
			i = (int)DisplayColumnIndex.COLUMN_INDEX_PK_EVM; ;
			m_average[i]			= new TextDisplay( "", "%pk",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
			
			m_peak[i]				= new TextDisplay( "", "%pk",  416, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";


			i = (int)DisplayColumnIndex.COLUMN_INDEX_PK_CDE; ;
			m_average[i]			= new TextDisplay( "", "dB",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
			
			m_peak[i]				= new TextDisplay( "", "dB",  416, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";
		
			// Extra cell to the right of the "at" label (x = 550, y = 170). UseExternalFormat is
			// set because its text comes from the string that SetPeakCdePos assigns to
			// FormatedString, not from Value.
			m_additionString[i]     = new TextDisplay("", "",  576, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_additionString[i]).TextAlign = StringAlignment.Near;
			m_additionString[i].UseExternalFormat   = true;

			i = (int)DisplayColumnIndex.COLUMN_INDEX_PK_ACT_CDE; ;
			m_average[i]			= new TextDisplay( "", "dB",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
			
			m_peak[i]				= new TextDisplay( "", "dB",  416, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";
		
			// Same extra cell for the active-CDE row at y = 200, next to the second "at" label; it
			// is filled by SetPeakActCdePos.
			m_additionString[i]     = new TextDisplay("", "",  576, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_additionString[i]).TextAlign = StringAlignment.Near;
			m_additionString[i].UseExternalFormat   = true;
		
			i = (int)DisplayColumnIndex.COLUMN_INDEX_RMS_MAG_ERR; ;
			m_average[i]			= new TextDisplay( "", "%rms",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "%rms",  416, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";

			i = (int)DisplayColumnIndex.COLUMN_INDEX_PK_MAG_ERR; ;
			m_average[i]			= new TextDisplay( "", "%pk",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "%pk",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";

			i = (int)DisplayColumnIndex.COLUMN_INDEX_RMS_PHS_ERR; ;
			m_average[i]			= new TextDisplay( "", "°rms",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "°rms",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";


			i = (int)DisplayColumnIndex.COLUMN_INDEX_PK_PHS_ERR; ;
			m_average[i]			= new TextDisplay( "", "°pk",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "°pk",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";

			i = (int)DisplayColumnIndex.COLUMN_INDEX_FREQ_ERR; ;
			m_average[i]			= new TextDisplay( "", "Hz",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "Hz",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";


			i = (int)DisplayColumnIndex.COLUMN_INDEX_IQ_OFFSET; ;
			m_average[i]			= new TextDisplay( "", "dB",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "dB",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";


			i = (int)DisplayColumnIndex.COLUMN_INDEX_QUAD_ERR; ;
			m_average[i]			= new TextDisplay( "", "°",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "°",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";


			i = (int)DisplayColumnIndex.COLUMN_INDEX_GAIN_IMB; ;
			m_average[i]			= new TextDisplay( "", "dB",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F2";
		
			m_peak[i]				= new TextDisplay( "", "dB",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F2";


			// Time offset uses F3 with a "chips" unit. TimeOffsetDraw may swap the unit and scale
			// the value on each paint.
			i = (int)DisplayColumnIndex.COLUMN_INDEX_TIME_OFFSET; ;
			m_average[i]			= new TextDisplay( "", "chips",  216, 80+i*kYIncrement , 0, 0);
			((SimpleTextDisplay)m_average[i]).TextAlign = StringAlignment.Near;
			m_average[i].FormatType = "F3";
		
			m_peak[i]				= new TextDisplay( "", "chips",  416, 80+i*kYIncrement, 0, 0);
			((SimpleTextDisplay)m_peak[i]).TextAlign	= StringAlignment.Near;
			m_peak[i].FormatType	= "F3";
        }

        /// <summary>
        /// Cells are drawn only once the control handle exists (Created). base.OnPaint runs first,
        /// so the cells are drawn over what the base class paints.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) 
        {
            base.OnPaint(e);

            if (this.Created)
            {
                for(int ix = 0; ix < (int)DisplayColumnIndex.COLUMN_INDEX_BUTT; ix++)
				{
                    // Every row except Time Offset is drawn as stored. Time Offset goes through
                    // TimeOffsetDraw for unit scaling.
                    if(ix != (int)DisplayColumnIndex.COLUMN_INDEX_TIME_OFFSET)
                    {
						((SimpleTextDisplay)m_average[ix]).DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
						((SimpleTextDisplay)m_peak[ix]).DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
                    }
                    else
                    {
                        TimeOffsetDraw(m_average[ix], e.Graphics);
                        TimeOffsetDraw(m_peak[ix], e.Graphics);
                    }
					
					// Only these two rows have an extra position cell. Drawing m_additionString at
					// any other index would dereference null.
					if( ix == (int)DisplayColumnIndex.COLUMN_INDEX_PK_CDE || 
						ix == (int)DisplayColumnIndex.COLUMN_INDEX_PK_ACT_CDE)
						((SimpleTextDisplay)m_additionString[ix]).DrawString(e.Graphics, m_annotFont, WhiteBrush, AnnotationOn);
				}

                // The dirty marker sits at 85% of the width, e.g. x = 578 for the default width of
                // 680. If no font was set, a 30-point Arial font is created and kept for later
                // paints.
                if (this.m_dirtyMarker.Visible)
                {
                    if (this.m_dirtyMarkerFont == null)
                        // if no device, then create something, the scaling by height doesn't matter
						this.m_dirtyMarkerFont = new Font("Arial", 30);
					m_dirtyMarker.X = (int)(Width*0.85);
					m_dirtyMarker.Y = 10;
					m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
				}
			}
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
            this.m_label12 = new System.Windows.Forms.Label();
            this.m_label13 = new System.Windows.Forms.Label();
            this.m_label14 = new System.Windows.Forms.Label();
            this.m_label15 = new System.Windows.Forms.Label();
            this.m_label16 = new System.Windows.Forms.Label();
            this.m_label17 = new System.Windows.Forms.Label();
            this.m_label18 = new System.Windows.Forms.Label();
            this.m_label19 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Yellow;
            this.m_label1.Location = new System.Drawing.Point(184, 16);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(272, 24);
            this.m_label1.TabIndex = 0;
            this.m_label1.Text = "Numeric Results Summary";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label2.Location = new System.Drawing.Point(216, 48);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(84, 24);
            this.m_label2.TabIndex = 1;
            this.m_label2.Text = "Average";
            // 
            // m_label3
            // 
            this.m_label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label3.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label3.Location = new System.Drawing.Point(422, 48);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(65, 24);
            this.m_label3.TabIndex = 2;
            this.m_label3.Text = "Peak";
            // 
            // m_label4
            // 
            this.m_label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label4.ForeColor = System.Drawing.Color.Green;
            this.m_label4.Location = new System.Drawing.Point(24, 80);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(72, 24);
            this.m_label4.TabIndex = 3;
            this.m_label4.Text = "Rho";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(24, 110);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(88, 24);
            this.m_label5.TabIndex = 4;
            this.m_label5.Text = "RMS EVM";
            // 
            // m_label6
            // 
            this.m_label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label6.ForeColor = System.Drawing.Color.Green;
            this.m_label6.Location = new System.Drawing.Point(24, 140);
            this.m_label6.Name = "m_label6";
            this.m_label6.Size = new System.Drawing.Size(88, 24);
            this.m_label6.TabIndex = 5;
            this.m_label6.Text = "Pk EVM";
            // 
            // m_label7
            // 
            this.m_label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label7.ForeColor = System.Drawing.Color.Green;
            this.m_label7.Location = new System.Drawing.Point(24, 170);
            this.m_label7.Name = "m_label7";
            this.m_label7.Size = new System.Drawing.Size(88, 24);
            this.m_label7.TabIndex = 6;
            this.m_label7.Text = "Pk CDE";
            // 
            // m_label8
            // 
            this.m_label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label8.ForeColor = System.Drawing.Color.Green;
            this.m_label8.Location = new System.Drawing.Point(24, 200);
            this.m_label8.Name = "m_label8";
            this.m_label8.Size = new System.Drawing.Size(120, 24);
            this.m_label8.TabIndex = 7;
            this.m_label8.Text = "Pk Active CDE";
            // 
            // m_label9
            // 
            this.m_label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label9.ForeColor = System.Drawing.Color.Green;
            this.m_label9.Location = new System.Drawing.Point(24, 230);
            this.m_label9.Name = "m_label9";
            this.m_label9.Size = new System.Drawing.Size(120, 24);
            this.m_label9.TabIndex = 8;
            this.m_label9.Text = "RMS Mag Err";
            // 
            // m_label10
            // 
            this.m_label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label10.ForeColor = System.Drawing.Color.Green;
            this.m_label10.Location = new System.Drawing.Point(24, 260);
            this.m_label10.Name = "m_label10";
            this.m_label10.Size = new System.Drawing.Size(120, 24);
            this.m_label10.TabIndex = 9;
            this.m_label10.Text = "Pk Mag Err";
            // 
            // m_label11
            // 
            this.m_label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label11.ForeColor = System.Drawing.Color.Green;
            this.m_label11.Location = new System.Drawing.Point(24, 290);
            this.m_label11.Name = "m_label11";
            this.m_label11.Size = new System.Drawing.Size(136, 24);
            this.m_label11.TabIndex = 10;
            this.m_label11.Text = "RMS Phase Err";
            // 
            // m_label12
            // 
            this.m_label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label12.ForeColor = System.Drawing.Color.Green;
            this.m_label12.Location = new System.Drawing.Point(24, 320);
            this.m_label12.Name = "m_label12";
            this.m_label12.Size = new System.Drawing.Size(136, 24);
            this.m_label12.TabIndex = 11;
            this.m_label12.Text = "Pk Phase Err";
            // 
            // m_label13
            // 
            this.m_label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label13.ForeColor = System.Drawing.Color.Green;
            this.m_label13.Location = new System.Drawing.Point(24, 350);
            this.m_label13.Name = "m_label13";
            this.m_label13.Size = new System.Drawing.Size(136, 24);
            this.m_label13.TabIndex = 12;
            this.m_label13.Text = "Freq Err";
            // 
            // m_label14
            // 
            this.m_label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label14.ForeColor = System.Drawing.Color.Green;
            this.m_label14.Location = new System.Drawing.Point(24, 380);
            this.m_label14.Name = "m_label14";
            this.m_label14.Size = new System.Drawing.Size(136, 24);
            this.m_label14.TabIndex = 13;
            this.m_label14.Text = "IQ Offset";
            // 
            // m_label15
            // 
            this.m_label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label15.ForeColor = System.Drawing.Color.Green;
            this.m_label15.Location = new System.Drawing.Point(24, 410);
            this.m_label15.Name = "m_label15";
            this.m_label15.Size = new System.Drawing.Size(136, 24);
            this.m_label15.TabIndex = 14;
            this.m_label15.Text = "Quad Err";
            // 
            // m_label16
            // 
            this.m_label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label16.ForeColor = System.Drawing.Color.Green;
            this.m_label16.Location = new System.Drawing.Point(24, 440);
            this.m_label16.Name = "m_label16";
            this.m_label16.Size = new System.Drawing.Size(136, 24);
            this.m_label16.TabIndex = 15;
            this.m_label16.Text = "Gain Imb";
            // 
            // m_label17
            // 
            this.m_label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label17.ForeColor = System.Drawing.Color.Green;
            this.m_label17.Location = new System.Drawing.Point(24, 470);
            this.m_label17.Name = "m_label17";
            this.m_label17.Size = new System.Drawing.Size(136, 24);
            this.m_label17.TabIndex = 16;
            this.m_label17.Text = "Time Offset";
            // 
            // m_label18
            // 
            this.m_label18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label18.ForeColor = System.Drawing.Color.Green;
            this.m_label18.Location = new System.Drawing.Point(550, 170);
            this.m_label18.Name = "m_label18";
            this.m_label18.Size = new System.Drawing.Size(26, 23);
            this.m_label18.TabIndex = 17;
            this.m_label18.Text = "at";
            // 
            // m_label19
            // 
            this.m_label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label19.ForeColor = System.Drawing.Color.Green;
            this.m_label19.Location = new System.Drawing.Point(550, 200);
            this.m_label19.Name = "m_label19";
            this.m_label19.Size = new System.Drawing.Size(26, 23);
            this.m_label19.TabIndex = 18;
            this.m_label19.Text = "at";
            // 
            // TdEvmResultDisplay4
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_label19);
            this.Controls.Add(this.m_label18);
            this.Controls.Add(this.m_label17);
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
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_label1);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "TdEvmResultDisplay4";
            this.Size = new System.Drawing.Size(680, 504);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Chooses a display unit from |Value| and draws the cell. A value in [1e-9, 1e-3) is
        /// scaled by 1e6 as µchips, so 0.00025 becomes 250.000 µchips. A value in [1e-3, 1) is
        /// scaled by 1000 as mchips, so 0.0123 becomes 12.300 mchips. Anything else, including 0
        /// and values of 1 or more, is drawn as chips.
        /// </summary>
        private void TimeOffsetDraw(TextDisplay timeOffset, Graphics g)
        {
            // The unscaled value is kept so it can be written back after drawing. Otherwise each
            // repaint would multiply the stored value again.
            double rawValue = timeOffset.Value;
            if (Math.Abs(timeOffset.Value) < 1e-3 && Math.Abs(timeOffset.Value) >= 1e-9)
            {
                timeOffset.Value *= 1e6;
                timeOffset.Unit = "µchips";
                ((SimpleTextDisplay)timeOffset).DrawString(g, m_annotFont, WhiteBrush, AnnotationOn);
                // Value is restored to chips, but Unit keeps the scaled label until the next paint
                // sets it again.
                timeOffset.Value = rawValue;
            }
            else if (Math.Abs(timeOffset.Value) < 1 && Math.Abs(timeOffset.Value) >= 1e-3)
            {
                timeOffset.Value *= 1000;
                timeOffset.Unit = "mchips";
                ((SimpleTextDisplay)timeOffset).DrawString(g, m_annotFont, WhiteBrush, AnnotationOn);
                timeOffset.Value = rawValue;
            }
            else
            {
                // Unit is reset here because an earlier paint may have left it as mchips or
                // µchips.
                timeOffset.Unit = "chips";
                ((SimpleTextDisplay)timeOffset).DrawString(g, m_annotFont, WhiteBrush, AnnotationOn);
            }
        }

        /// <summary>
        /// Hands the text assignment for cell t to ControlsHelper.SafeBeginInvoke with this
        /// control, instead of writing it directly from the calling thread.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { t.FormatedString = d; }));
        }

        /// <summary>
        /// Same as SetTextDisplayString but assigns Value. Every public result property goes
        /// through this method.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, Double d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { t.Value = d; }));
        }

        /// <summary>
        /// Builds "S&lt;length&gt;(&lt;code&gt;)" from whole numbers formatted with F0, so length 3
        /// and code 5 give "S3(5)". A value of NegativeInfinity in either argument becomes "---",
        /// e.g. "S---(---)". Only exact NegativeInfinity is checked.
        /// </summary>
        public void SetPeakCdePos(double code, double length)
        {
            string pck_cde_pos_fmt = "S";

            if (length != double.NegativeInfinity)
            {
                pck_cde_pos_fmt += length.ToString("F0");
            }
            else
            {
                pck_cde_pos_fmt += "---";
            }

            // The parentheses are added on both branches, so the string is always well-formed
            // whichever part is missing.
            pck_cde_pos_fmt += "(";

            if (code != double.NegativeInfinity)
            {
                pck_cde_pos_fmt += code.ToString("F0");
                pck_cde_pos_fmt += ")";
            }
            else
            {
                pck_cde_pos_fmt += "---";
                pck_cde_pos_fmt += ")";
            }
            SetTextDisplayString(m_additionString[(int)DisplayColumnIndex.COLUMN_INDEX_PK_CDE], pck_cde_pos_fmt);
        }


        /// <summary>
        /// Same format as SetPeakCdePos, but writes to the Pk Active CDE row's extra cell.
        /// </summary>
        public void SetPeakActCdePos(double code, double length)
        {
             string pck_act_cde_pos_fmt = "S";

            if (length != double.NegativeInfinity)
            {
                pck_act_cde_pos_fmt += length.ToString("F0");
            }
            else
            {
                pck_act_cde_pos_fmt += "---";
            }

            pck_act_cde_pos_fmt += "(";

            if (code != double.NegativeInfinity)
            {
                pck_act_cde_pos_fmt += code.ToString("F0");
                pck_act_cde_pos_fmt += ")";
            }
            else
            {
                pck_act_cde_pos_fmt += "---";
                pck_act_cde_pos_fmt += ")";
            }
            SetTextDisplayString(m_additionString[(int)DisplayColumnIndex.COLUMN_INDEX_PK_ACT_CDE], pck_act_cde_pos_fmt);


        }


        /// <summary>
        /// The result properties are write-only. Each Avg property writes to the average column and
        /// each Max property writes to the peak column of its row.
        /// </summary>
        public double RhoAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_RHO], value); } }
        public double RhoMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_RHO], value); } }

        public double RmsEvmAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_RMS_EVM], value); } }
        public double RmsEvmMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_RMS_EVM], value); } }
        public double PkEvmAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_PK_EVM], value); } }
        public double PkEvmMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_PK_EVM], value); } }

        /// <summary>
        /// The CDE values fill the dB cells only. The position text beside them comes separately
        /// from SetPeakCdePos and SetPeakActCdePos.
        /// </summary>
        public double PkCdeAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_PK_CDE], value); } }
        public double PkCdeMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_PK_CDE], value); } }
        public double PkActCdeAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_PK_ACT_CDE], value); } }
        public double PkActCdeMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_PK_ACT_CDE], value); } }
        public double RmsMagErrAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_RMS_MAG_ERR], value); } }
        public double RmsMagErrMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_RMS_MAG_ERR], value); } }
        public double PkMagErrAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_PK_MAG_ERR], value); } }
        public double PkMagErrMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_PK_MAG_ERR], value); } }

        public double RmsPhaseErrAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_RMS_PHS_ERR], value); } }
        public double RmsPhaseErrMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_RMS_PHS_ERR], value); } }
        public double PkPhaseErrAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_PK_PHS_ERR], value); } }
        public double PkPhaseErrMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_PK_PHS_ERR], value); } }
        public double FreqErrAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_FREQ_ERR], value); } }
        public double FreqErrMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_FREQ_ERR], value); } }

        public double IQOffsetAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_IQ_OFFSET], value); } }
        public double IQOffsetMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_IQ_OFFSET], value); } }

        public double QuadErrAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_QUAD_ERR], value); } }
        public double QuadErrMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_QUAD_ERR], value); } }

        public double GainImbAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_GAIN_IMB], value); } }
        public double GainImbMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_GAIN_IMB], value); } }

        /// <summary>
        /// Time offset values are stored unscaled in chips. TimeOffsetDraw chooses the shown unit
        /// on each paint.
        /// </summary>
        public double TimeOffsetAvg { set { SetTextDisplayValue(m_average[(int)DisplayColumnIndex.COLUMN_INDEX_TIME_OFFSET], value); } }
        public double TimeOffsetMax { set { SetTextDisplayValue(m_peak[(int)DisplayColumnIndex.COLUMN_INDEX_TIME_OFFSET], value); } }
    }
}
