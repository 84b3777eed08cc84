/*
 * Shows per-slot measurement results as a table of nine rows (TS0, DwPTS, UpPTS, TS1 to TS6) and
 * five value columns, drawn on a black panel. Static column headers and row names are child Label
 * controls built in InitializeComponent. The numbers are TextDisplay cells that OnPaint draws
 * directly. Callers push whole columns through the array-valued properties, and each element is
 * handed to the UI thread with SafeBeginInvoke. The TimeSlot property picks one row to draw in
 * blue, and the time offset column gets a µ or m prefix chosen from each value's magnitude.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdEvm
{
    [DesignerCategory("")] //indentifies this designer for later removal by resource cataloger
    public class TdEvmResultDisplay3 : MetricsDisplayBase
    {
        /// <summary>
        /// Font for every value cell; it is created only after InitializeTextDisplay, so nothing
        /// may paint with it during construction.
        /// </summary>
        private Font m_annotFont;    
        /// <summary>
        /// Each column array holds nine cells, with index n drawn at y = 32 + n*24. Index order
        /// follows the row labels: 0 is TS0, 1 is DwPTS, 2 is UpPTS, and 3 to 8 are TS1 to TS6.
        /// </summary>
        TextDisplay[] m_totalPwr;
        TextDisplay[] m_dataPwrL;
        TextDisplay[] m_midamblePwr;
        TextDisplay[] m_dataPwrR;
        TextDisplay[] m_timeOffset;

        /// <summary>
        /// Row index drawn in blue. short.MinValue means no row, because no loop index from 0 to 8
        /// can equal it.
        /// </summary>
        int m_highLightLine; //Indicates wheter the slot is highlightted. 
        System.Drawing.SolidBrush m_blueBrush;
        
        public TdEvmResultDisplay3()
        {
            InitializeComponent();
            InitializeTextDisplay();
            // User painting with double buffering, with all painting done in WM_PAINT, so the
            // cells drawn in OnPaint redraw without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true); 
            m_annotFont = new Font("Arial", 12, FontStyle.Bold);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private System.Windows.Forms.Label m_label1;
        private System.Windows.Forms.Label m_label3;
        private System.Windows.Forms.Label m_label4;
        private System.Windows.Forms.Label m_label17;
        private System.Windows.Forms.Label m_label18;
        private System.Windows.Forms.Label m_label19;
        private System.Windows.Forms.Label m_label20;
        private System.Windows.Forms.Label m_label21;
        private System.Windows.Forms.Label m_label22;
        private System.Windows.Forms.Label m_label23;
        private System.Windows.Forms.Label m_label24;
        private System.Windows.Forms.Label m_label2;
        private System.Windows.Forms.Label m_label6;
        private System.Windows.Forms.Label m_label7;
        private System.Windows.Forms.Label m_label8;
        private System.Windows.Forms.Label m_label9;
        private System.Windows.Forms.Label m_label10;
        private System.Windows.Forms.Label m_label5;
        private System.Windows.Forms.Label m_label11;
        private System.Windows.Forms.Label m_label12;
        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose is what keeps
        /// disposal from throwing.
        /// </summary>
        private System.ComponentModel.Container components;
        
        /// <summary>
        /// The header x positions (120, 248, 368, 528, 656) match the x coordinates given to the
        /// TextDisplay cells, so each value sits under its header. The row label y positions 32,
        /// 56, 80, 104 and so on match the cell rows.
        /// </summary>
        void InitializeComponent()
        {
            m_label1 = new System.Windows.Forms.Label();
            m_label3 = new System.Windows.Forms.Label();
            m_label4 = new System.Windows.Forms.Label();
            m_label17 = new System.Windows.Forms.Label();
            m_label18 = new System.Windows.Forms.Label();
            m_label19 = new System.Windows.Forms.Label();
            m_label20 = new System.Windows.Forms.Label();
            m_label21 = new System.Windows.Forms.Label();
            m_label22 = new System.Windows.Forms.Label();
            m_label23 = new System.Windows.Forms.Label();
            m_label24 = new System.Windows.Forms.Label();
            m_label2 = new System.Windows.Forms.Label();
            m_label6 = new System.Windows.Forms.Label();
            m_label7 = new System.Windows.Forms.Label();
            m_label8 = new System.Windows.Forms.Label();
            m_label9 = new System.Windows.Forms.Label();
            m_label10 = new System.Windows.Forms.Label();
            m_label5 = new System.Windows.Forms.Label();
            m_label11 = new System.Windows.Forms.Label();
            m_label12 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label1.Location = new System.Drawing.Point(120, 8);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(88, 24);
            this.m_label1.TabIndex = 0;
            this.m_label1.Text = "TotalPwr";
            // 
            // m_label3
            // 
            this.m_label3.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label3.Location = new System.Drawing.Point(192, 16);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(40, 15);
            this.m_label3.TabIndex = 1;
            this.m_label3.Text = "(dBm)";
            // 
            // m_label4
            // 
            this.m_label4.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label4.ForeColor = System.Drawing.Color.Green;
            this.m_label4.Location = new System.Drawing.Point(16, 32);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(46, 23);
            this.m_label4.TabIndex = 0;
            this.m_label4.Text = "TS0";
            // 
            // m_label17
            // 
            this.m_label17.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label17.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label17.Location = new System.Drawing.Point(248, 8);
            this.m_label17.Name = "m_label17";
            this.m_label17.Size = new System.Drawing.Size(96, 24);
            this.m_label17.TabIndex = 2;
            this.m_label17.Text = "DataPwrL";
            // 
            // m_label18
            // 
            this.m_label18.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label18.Location = new System.Drawing.Point(328, 16);
            this.m_label18.Name = "m_label18";
            this.m_label18.Size = new System.Drawing.Size(40, 15);
            this.m_label18.TabIndex = 3;
            this.m_label18.Text = "(dBm)";
            // 
            // m_label19
            // 
            this.m_label19.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label19.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label19.Location = new System.Drawing.Point(368, 8);
            this.m_label19.Name = "m_label19";
            this.m_label19.Size = new System.Drawing.Size(120, 24);
            this.m_label19.TabIndex = 4;
            this.m_label19.Text = "MidamblePwr";
            // 
            // m_label20
            // 
            this.m_label20.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label20.Location = new System.Drawing.Point(472, 16);
            this.m_label20.Name = "m_label20";
            this.m_label20.Size = new System.Drawing.Size(40, 15);
            this.m_label20.TabIndex = 5;
            this.m_label20.Text = "(dBm)";
            // 
            // m_label21
            // 
            this.m_label21.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label21.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label21.Location = new System.Drawing.Point(528, 8);
            this.m_label21.Name = "m_label21";
            this.m_label21.Size = new System.Drawing.Size(104, 24);
            this.m_label21.TabIndex = 6;
            this.m_label21.Text = "DataPwrR";
            // 
            // m_label22
            // 
            this.m_label22.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label22.Location = new System.Drawing.Point(608, 16);
            this.m_label22.Name = "m_label22";
            this.m_label22.Size = new System.Drawing.Size(40, 15);
            this.m_label22.TabIndex = 7;
            this.m_label22.Text = "(dBm)";
            // 
            // m_label23
            // 
            this.m_label23.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label23.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label23.Location = new System.Drawing.Point(656, 8);
            this.m_label23.Name = "m_label23";
            this.m_label23.Size = new System.Drawing.Size(111, 24);
            this.m_label23.TabIndex = 8;
            this.m_label23.Text = "TimeOffset";
            // 
            // m_label24
            // 
            this.m_label24.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label24.Location = new System.Drawing.Point(744, 16);
            this.m_label24.Name = "m_label24";
            this.m_label24.Size = new System.Drawing.Size(40, 15);
            this.m_label24.TabIndex = 9;
            this.m_label24.Text = "(chips)";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Goldenrod;
            this.m_label2.Location = new System.Drawing.Point(16, 8);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(64, 24);
            this.m_label2.TabIndex = 10;
            this.m_label2.Text = "Slot#";
            // 
            // m_label6
            // 
            this.m_label6.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label6.ForeColor = System.Drawing.Color.Green;
            this.m_label6.Location = new System.Drawing.Point(16, 128);
            this.m_label6.Name = "m_label6";
            this.m_label6.Size = new System.Drawing.Size(46, 23);
            this.m_label6.TabIndex = 12;
            this.m_label6.Text = "TS2";
            // 
            // m_label7
            // 
            this.m_label7.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label7.ForeColor = System.Drawing.Color.Green;
            this.m_label7.Location = new System.Drawing.Point(16, 152);
            this.m_label7.Name = "m_label7";
            this.m_label7.Size = new System.Drawing.Size(46, 23);
            this.m_label7.TabIndex = 13;
            this.m_label7.Text = "TS3";
            // 
            // m_label8
            // 
            this.m_label8.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label8.ForeColor = System.Drawing.Color.Green;
            this.m_label8.Location = new System.Drawing.Point(16, 176);
            this.m_label8.Name = "m_label8";
            this.m_label8.Size = new System.Drawing.Size(46, 23);
            this.m_label8.TabIndex = 14;
            this.m_label8.Text = "TS4";
            // 
            // m_label9
            // 
            this.m_label9.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label9.ForeColor = System.Drawing.Color.Green;
            this.m_label9.Location = new System.Drawing.Point(16, 200);
            this.m_label9.Name = "m_label9";
            this.m_label9.Size = new System.Drawing.Size(46, 23);
            this.m_label9.TabIndex = 15;
            this.m_label9.Text = "TS5";
            // 
            // m_label10
            // 
            this.m_label10.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label10.ForeColor = System.Drawing.Color.Green;
            this.m_label10.Location = new System.Drawing.Point(16, 224);
            this.m_label10.Name = "m_label10";
            this.m_label10.Size = new System.Drawing.Size(46, 23);
            this.m_label10.TabIndex = 16;
            this.m_label10.Text = "TS6";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(16, 104);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(46, 23);
            this.m_label5.TabIndex = 11;
            this.m_label5.Text = "TS1";
            // 
            // m_label11
            // 
            this.m_label11.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label11.ForeColor = System.Drawing.Color.Green;
            this.m_label11.Location = new System.Drawing.Point(16, 56);
            this.m_label11.Name = "m_label11";
            this.m_label11.Size = new System.Drawing.Size(80, 23);
            this.m_label11.TabIndex = 17;
            this.m_label11.Text = "DwPTS";
            // 
            // m_label12
            // 
            this.m_label12.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label12.ForeColor = System.Drawing.Color.Green;
            this.m_label12.Location = new System.Drawing.Point(16, 80);
            this.m_label12.Name = "m_label12";
            this.m_label12.Size = new System.Drawing.Size(80, 23);
            this.m_label12.TabIndex = 18;
            this.m_label12.Text = "UpPTS";
            // 
            // TdEvmResultDisplay3
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_label18);
            this.Controls.Add(this.m_label20);
            this.Controls.Add(this.m_label24);
            this.Controls.Add(this.m_label22);
            this.Controls.Add(this.m_label12);
            this.Controls.Add(this.m_label11);
            this.Controls.Add(this.m_label10);
            this.Controls.Add(this.m_label9);
            this.Controls.Add(this.m_label8);
            this.Controls.Add(this.m_label7);
            this.Controls.Add(this.m_label6);
            this.Controls.Add(this.m_label5);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_label23);
            this.Controls.Add(this.m_label21);
            this.Controls.Add(this.m_label19);
            this.Controls.Add(this.m_label17);
            this.Controls.Add(this.m_label1);
            this.Controls.Add(this.m_label4);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "TdEvmResultDisplay3";
            this.Size = new System.Drawing.Size(840, 256);
            this.ResumeLayout(false);

        }
#endregion

        /// <summary>
        /// Must run before any property setter or paint, since those index into these arrays
        /// without checks.
        /// </summary>
        private void InitializeTextDisplay()
        {
            m_highLightLine = short.MinValue;      
            m_blueBrush = new SolidBrush(Color.Blue);      
           
            m_totalPwr = new TextDisplay[9];
            m_dataPwrL = new TextDisplay[9];
            m_midamblePwr = new TextDisplay[9];
            m_dataPwrR = new TextDisplay[9];
            m_timeOffset = new TextDisplay[9];
 
            for (int n=0; n<9; n++)
            {
                // For n = 3 the cell lands at y = 32 + 72 = 104, the same y as the TS1 label.
                m_totalPwr[n] = new TextDisplay("","",120, 32 + n*24, 0,0);  
                m_dataPwrL[n] = new TextDisplay("","",248, 32 + n*24, 0, 0); 
                m_midamblePwr[n] = new TextDisplay("","",368, 32 + n*24, 0,0);  
                m_dataPwrR[n] = new TextDisplay("","",528, 32 + n*24, 0,0);  
                m_timeOffset[n] = new TextDisplay("","",656, 32 + n*24, 0,0);  

                m_totalPwr[n].TextAlign = StringAlignment.Near;
                m_dataPwrL[n].TextAlign = StringAlignment.Near;
                m_midamblePwr[n].TextAlign = StringAlignment.Near;
                m_dataPwrR[n].TextAlign = StringAlignment.Near;
                m_timeOffset[n].TextAlign = StringAlignment.Near;
            
                // F2 shows two decimals, for example -12.3456 becomes -12.35. The time offset uses
                // F3 and is scaled by TimeOffsetDraw before formatting.
                m_totalPwr[n].FormatType = "F2"; // Formating Float numbers into the required format
                m_dataPwrL[n].FormatType = "F2";
                m_midamblePwr[n].FormatType = "F2";
                m_dataPwrR[n].FormatType = "F2";
                m_timeOffset[n].FormatType = "F3";                                    
            }          
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);         
            // Skips drawing until the window handle exists.
            if (Created)
            {               
                for (int n=0; n<9; n++)
                {
                    // m_highLightLine indicates which slot is highlighted, default value is short.MinValue.
                    if (n != m_highLightLine)
                    {
                        m_totalPwr[n].DrawString(e.Graphics,m_annotFont, WhiteBrush, AnnotationOn);
                        m_dataPwrL[n].DrawString(e.Graphics,m_annotFont, WhiteBrush, AnnotationOn);
                        m_midamblePwr[n].DrawString(e.Graphics,m_annotFont, WhiteBrush, AnnotationOn);
                        m_dataPwrR[n].DrawString(e.Graphics,m_annotFont, WhiteBrush, AnnotationOn);
                        
                        // Time offsets go through TimeOffsetDraw so each value can get its own
                        // unit prefix instead of being drawn raw.
                        TimeOffsetDraw(m_timeOffset[n],e.Graphics, WhiteBrush);
                    }
                    else
                    {
                        m_totalPwr[n].DrawString(e.Graphics,m_annotFont, m_blueBrush, AnnotationOn);
                        m_dataPwrL[n].DrawString(e.Graphics,m_annotFont, m_blueBrush, AnnotationOn);
                        m_midamblePwr[n].DrawString(e.Graphics,m_annotFont, m_blueBrush, AnnotationOn);
                        m_dataPwrR[n].DrawString(e.Graphics,m_annotFont, m_blueBrush, AnnotationOn);
                        TimeOffsetDraw(m_timeOffset[n],e.Graphics, m_blueBrush);
                    }                          
                }
                
                if(m_dirtyMarker.Visible)
                {
                    // The dirty marker font is normally set in InitializeComponent; this recreates
                    // it if it has been cleared.
                    if(m_dirtyMarkerFont == null)
                        m_dirtyMarkerFont = new Font("Arial", 30);

                    // The marker is pinned near the top right; at the designed width of 840 it is
                    // drawn at x = 714.
                    m_dirtyMarker.X = (int)(Width * 0.85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString( e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }

        /// <summary>
        /// Draw the time offset according to the value, determ 
        /// whether use "m" or "µ" unit to scale the value
        /// </summary>
        /// <param name="timeOffset"></param>
        private void TimeOffsetDraw(TextDisplay timeOffset, Graphics g, Brush theBrush)
        {
            // The unscaled value is kept so Value can be restored after drawing. Without the
            // restore, every repaint would multiply the stored value again.
            double rawValue = timeOffset.Value;
            // Magnitudes in [1e-9, 1e-3) get the µ prefix. For example 2.5e-5 is drawn as 25.000
            // µ.
            if (Math.Abs(timeOffset.Value) < 1000.0e-6 && Math.Abs(timeOffset.Value) >= 1e-9)
            {
                // Use "µ" unit to scale value 
                timeOffset.Value *= 1e6;
                timeOffset.Unit = "µ";
                timeOffset.DrawString(g, m_annotFont, theBrush, AnnotationOn);
                timeOffset.Value = rawValue;
            }
            else if (Math.Abs(timeOffset.Value) < 1 && Math.Abs(timeOffset.Value) >= 1e-3)
            {
                // Use "m" unit to scale value            
                timeOffset.Value *= 1e03;
                timeOffset.Unit = "m";
                timeOffset.DrawString(g, m_annotFont, theBrush, AnnotationOn);
                timeOffset.Value = rawValue;
            }                        
            else
            {
                // Everything else is drawn unscaled with no prefix, including 0, values below
                // 1e-9, values of 1 or more, and the NegativeInfinity placeholder. Since nothing
                // was scaled, no restore is needed.
                timeOffset.Unit = "";
                timeOffset.DrawString(g, m_annotFont, theBrush, AnnotationOn);
            }                         
        }
        /// <summary>
        /// Set text display value
        /// </summary>
        /// <param name="t"></param>
        /// <param name="d"></param>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            // Queues the assignment on the control's UI thread asynchronously, so the properties
            // can be set from another thread. The lambda captures t and d, so each queued call
            // writes its own value.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() => { t.Value = d; }));
        }
        #region MeasUIControl Display Properties
        /// <summary>
        /// Set display line to flag the slot as interested
        /// </summary>
        public string TimeSlot
        {
            set
            {
                // The value must not be null, because Equals is called on it, and matching is
                // case-sensitive. TS1 maps to row 3 because DwPTS and UpPTS take rows 1 and 2.
                // This setter does not invalidate, so a new highlight appears on the next repaint.
                if (value.Equals("TS0"))
                    m_highLightLine = 0;
                else if (value.Equals("TS1"))
                    m_highLightLine = 3;
                else if (value.Equals("TS2"))
                    m_highLightLine = 4;
                else if (value.Equals("TS3"))
                    m_highLightLine = 5;
                else if (value.Equals("TS4"))
                    m_highLightLine = 6;
                else if (value.Equals("TS5"))
                    m_highLightLine = 7;
                else if (value.Equals("TS6"))
                    m_highLightLine = 8;
                else if (value.Equals("DwPTS"))
                    m_highLightLine = 1;
                else if (value.Equals("UpPTS"))
                    m_highLightLine = 2;
                else
                    // if no slot is flaged, display none
                    m_highLightLine = short.MinValue;
            }
        }

        /// <summary>
        /// Set total power value
        /// </summary>
        public double[] TotalPwr
        {
            set
            {
                // The array must not be null and may have at most nine elements; a tenth would
                // index past the cells and throw.
                double[] dValue = value;

                for(int i=0;i<dValue.Length;i++)
                {
                    SetTextDisplayValue(m_totalPwr[i], dValue[i]);
                }

                // Rows past the supplied data are set to NegativeInfinity. For example, a
                // 7-element array fills rows 0 to 6, and rows 7 and 8 get the placeholder.
                for (int i = dValue.Length; i < 9;i++ )
                {
                    SetTextDisplayValue(m_totalPwr[i], double.NegativeInfinity);
                }
            }
        }

        /// <summary>
        /// Set date power left value
        /// </summary>
        public double[] DataPwrL
        {
            set
            {
                // Same rules as TotalPwr: at most nine elements, filled in row order, with the
                // rest set to NegativeInfinity.
                double[] dValue = value;

                for (int i = 0; i < dValue.Length; i++)
                {
                    SetTextDisplayValue(m_dataPwrL[i], dValue[i]);
                }

                for (int i = dValue.Length; i < 9; i++)
                {
                    SetTextDisplayValue(m_dataPwrL[i], double.NegativeInfinity);
                }
            }
        }

        /// <summary>
        /// Set mid-amble power
        /// </summary>
        public double[] MidamblePwr
        {
            set
            {
                // Same rules as TotalPwr: at most nine elements, filled in row order, with the
                // rest set to NegativeInfinity.
                double[] dValue = value;
                
                for (int i = 0; i < dValue.Length; i++)
                {
                    SetTextDisplayValue(m_midamblePwr[i], dValue[i]);
                }

                for (int i = dValue.Length; i < 9; i++)
                {
                    SetTextDisplayValue(m_midamblePwr[i], double.NegativeInfinity);
                }
            }
        }

        /// <summary>
        /// Set data power right value
        /// </summary>
        public double[] DataPwrR
        {
            set
            {
                // Same rules as TotalPwr: at most nine elements, filled in row order, with the
                // rest set to NegativeInfinity.
                double[] dValue = value;

                for (int i = 0; i < dValue.Length; i++)
                {
                    SetTextDisplayValue(m_dataPwrR[i], dValue[i]);
                }

                for (int i = dValue.Length; i < 9; i++)
                {
                    SetTextDisplayValue(m_dataPwrR[i], double.NegativeInfinity);
                }
            }
        }

        /// <summary>
        /// Set time offset value
        /// </summary>
        public double[] TimeOffset
        {
            set
            {
                // Values are assumed to be raw, unscaled numbers, because TimeOffsetDraw adds the
                // prefix at paint time.
                double[] dValue = value;

                for (int i = 0; i < dValue.Length; i++)
                {
                    SetTextDisplayValue(m_timeOffset[i], dValue[i]);
                }

                for (int i = dValue.Length; i < 9; i++)
                {
                    // A NegativeInfinity placeholder falls into the no-prefix branch of
                    // TimeOffsetDraw.
                    SetTextDisplayValue(m_timeOffset[i], double.NegativeInfinity);
                }
            }
        }
        #endregion MeasUIControl Display Properties
    }
}
