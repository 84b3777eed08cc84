/*
 * Draws a scrollable table of per-channel code-domain results. The top holds header values for
 * total power, active channel count and slot, and below them column titles made of WinForms
 * labels. Each channel is one ChannelListResult row of TextDisplay items that OnPaint draws.
 * SetChannelList builds or reuses these rows and scales power and CDE values by the current unit
 * strings. It then recounts the lines and reflows every Y position. Scrolling is a line offset:
 * UpdateY moves every label and TextDisplay up by offset times 24 pixels, and PagingUpdate and
 * OnResize change that offset. Items at or above the top edge are not drawn. MultiChEst must be
 * set before SetChannelList for row 0 to show "Reference".
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Control painted mostly by OnPaint, with static labels for titles; an empty designer category
    /// keeps it out of designer views.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdpResultListDisplay : MetricsDisplayBase
    {
        #region inner enum and class
        /// <summary>
        /// Unscrolled Y origins in pixels of the header line, the column title line and the dotted
        /// separator; UpdateY subtracts the scroll shift from each.
        /// </summary>
        private enum LABEL_ORG_Y
        {
            LABLEFirstLine_ORG_Y = 8,
            LABLETitle_ORG_Y = 50,
            LABLEDottedLine_ORG_Y = 70,
        };
        /// <summary>
        /// One table row of nine TextDisplays that all share Y = starty + 24 * index. A reference
        /// row hides the numeric timing and phase and shows "Reference" texts placed at the same X.
        /// </summary>
        private class ChannelListResult
        {
            /// <summary>
            /// Equal to the outer SCROLL_HEIGHT of 24, so scrolling by one line moves the table by
            /// exactly one row.
            /// </summary>
            public static readonly int LINE_HEIGHT = 24;
            /// <summary>
            /// Column X values match the Location.X of the title labels (I/Q 135, Power 260, CDE
            /// 390, Timing 510, Phase 670); each unit column sits 55 px right of its value.
            /// </summary>
            private static readonly int IQ_X = 135;
            private static readonly int POWER_X = 260;
            private static readonly int POWERUNIT_X = 315;
            private static readonly int CDE_X = 390;
            private static readonly int CDEUNIT_X = 445;
            private static readonly int TIMING_X = 510;
            private static readonly int PHASE_X = 670;

            private TextDisplay m_CodeIQ;
            private TextDisplay m_Power;
            private TextDisplay m_PowerUnit;
            private TextDisplay m_Cde;
            private TextDisplay m_CdeUnit;
            private TextDisplay m_TimingInNs;
            private TextDisplay m_PhaseInRad;
            private TextDisplay m_TimingRef;
            private TextDisplay m_PhaseRef;

            /// <summary>
            /// Row position inputs; Index and StartY rewrite them and move every item.
            /// </summary>
            private int m_index;
            private int m_starty;
            private bool m_isRef;

            public ChannelListResult(int index, int starty, bool isRef)
            {
                m_index = index;
                m_starty = starty;
                m_isRef = isRef;

                // The code text is fully built by SetCode, so it uses an external string instead
                // of numeric formatting.
                m_CodeIQ = new TextDisplay("", "", IQ_X, m_starty + LINE_HEIGHT * m_index);
                    m_CodeIQ.TextAlign = StringAlignment.Near;
                    m_CodeIQ.UseExternalFormat = true;
                    m_CodeIQ.FormatedString = "";
                m_Power = new TextDisplay("", "", POWER_X, m_starty + LINE_HEIGHT * m_index);
                    m_Power.TextAlign = StringAlignment.Near;
                    m_Power.FormatType = "F2";
                m_PowerUnit = new TextDisplay("", "", POWERUNIT_X, m_starty + LINE_HEIGHT * m_index);
                    m_PowerUnit.TextAlign = StringAlignment.Near;
                    m_PowerUnit.UseExternalFormat = true;
                m_Cde = new TextDisplay("", "", CDE_X, m_starty + LINE_HEIGHT * m_index);
                    m_Cde.TextAlign = StringAlignment.Near;
                    m_Cde.FormatType = "F2";
                m_CdeUnit = new TextDisplay("", "", CDEUNIT_X, m_starty + LINE_HEIGHT * m_index);
                    m_CdeUnit.TextAlign = StringAlignment.Near;
                    m_CdeUnit.UseExternalFormat = true;
                m_TimingInNs = new TextDisplay("", "", TIMING_X, m_starty + LINE_HEIGHT * m_index);
                    m_TimingInNs.TextAlign = StringAlignment.Near;
                    m_TimingInNs.FormatType = "F4";
                    // The numeric displays and the "Reference" texts get opposite visibility, so
                    // only one of each pair shows.
                    m_TimingInNs.Visible = !m_isRef;
                m_PhaseInRad = new TextDisplay("", "", PHASE_X, m_starty + LINE_HEIGHT * m_index);
                    m_PhaseInRad.TextAlign = StringAlignment.Near;
                    m_PhaseInRad.FormatType = "F6";
                    m_PhaseInRad.Visible = !m_isRef;
                m_TimingRef = new TextDisplay("", "", TIMING_X, m_starty + LINE_HEIGHT * m_index);
                    m_TimingRef.TextAlign = StringAlignment.Near;
                    m_TimingRef.UseExternalFormat = true;
                    m_TimingRef.FormatedString = "Reference";
                    m_TimingRef.FormatType = "";
                    m_TimingRef.Visible = m_isRef;
                m_PhaseRef = new TextDisplay("", "", PHASE_X, m_starty + LINE_HEIGHT * m_index);
                    m_PhaseRef.TextAlign = StringAlignment.Near;
                    m_PhaseRef.UseExternalFormat = true;
                    m_PhaseRef.FormatedString = "Reference";
                    m_PhaseRef.FormatType = "";
                    m_PhaseRef.Visible = m_isRef;
            }

            public double Power { set { m_Power.Value = value; } }
            public string PowerUnit { set { m_PowerUnit.FormatedString = value; } }
            public double Cde { set { m_Cde.Value = value; } }
            public string CdeUnit { set { m_CdeUnit.FormatedString = value; } }
            public double TimingInNs { set { m_TimingInNs.Value = value; } }
            public double PhaseInRad { set { m_PhaseInRad.Value = value; } }
            /// <summary>
            /// Recomputes Y for all nine items; for example starty 98 and index 3 give Y = 98 + 72
            /// = 170.
            /// </summary>
            public int Index { set { m_index = value; m_CodeIQ.Y = m_starty + LINE_HEIGHT * m_index; m_Power.Y = m_starty + LINE_HEIGHT * m_index; m_PowerUnit.Y = m_starty + LINE_HEIGHT * m_index; m_Cde.Y = m_starty + LINE_HEIGHT * m_index; m_CdeUnit.Y = m_starty + LINE_HEIGHT * m_index; m_TimingInNs.Y = m_starty + LINE_HEIGHT * m_index; m_PhaseInRad.Y = m_starty + LINE_HEIGHT * m_index; m_TimingRef.Y = m_starty + LINE_HEIGHT * m_index; m_PhaseRef.Y = m_starty + LINE_HEIGHT * m_index; } }
            /// <summary>
            /// UpdateY calls this on every row after scrolling; offset 2 gives starty 98 - 48 = 50,
            /// so row 0 lands at 50 and drops out of drawing once it reaches 0 or less.
            /// </summary>
            public int StartY { set { m_starty = value; m_CodeIQ.Y = m_starty + LINE_HEIGHT * m_index; m_Power.Y = m_starty + LINE_HEIGHT * m_index; m_PowerUnit.Y = m_starty + LINE_HEIGHT * m_index; m_Cde.Y = m_starty + LINE_HEIGHT * m_index; m_CdeUnit.Y = m_starty + LINE_HEIGHT * m_index; m_TimingInNs.Y = m_starty + LINE_HEIGHT * m_index; m_PhaseInRad.Y = m_starty + LINE_HEIGHT * m_index; m_TimingRef.Y = m_starty + LINE_HEIGHT * m_index; m_PhaseRef.Y = m_starty + LINE_HEIGHT * m_index; } }
            /// <summary>
            /// Swaps which one of each timing and phase pair is visible, matching the constructor's
            /// rule.
            /// </summary>
            public bool IsRef { set { m_isRef = value; m_TimingInNs.Visible = !m_isRef; m_TimingRef.Visible = m_isRef; m_PhaseInRad.Visible = !m_isRef; m_PhaseRef.Visible = m_isRef; } }

            /// <summary>
            /// Builds "W&lt;length&gt;(&lt;index&gt;): &lt;axis&gt;", with Int32.MinValue marking a
            /// missing part. For example (16, 5, 1) gives "W16(5): I". A missing index gives
            /// "W16(---)" with no colon. Axis 1 is I, -1 is Q, 0 is I/Q, and any other value is
            /// "---".
            /// </summary>
            public void SetCode(int length, int index, int axis)
            {
                string char1 = "W";
                if (length != Int32.MinValue)
                {
                    char1 += length.ToString("F0");
                }
                else
                {
                    char1 += "---";
                }
                char1 += "(";
                if (index != Int32.MinValue)
                {
                    char1 += index.ToString("F0");
                    char1 += "): ";
                }
                else
                {
                    char1 += "---";
                    char1 += ")";
                }
                if (axis == 1)
                {
                    char1 += "I";
                }
                else if (axis == -1)
                {
                    char1 += "Q";
                }
                else if (axis == 0)
                {
                    char1 += "I/Q";
                }
                else
                {
                    char1 += "---";
                }
                m_CodeIQ.FormatedString = char1;
            }

            /// <summary>
            /// Each item is drawn only when its Y is above zero, so rows scrolled to or past the
            /// top edge are skipped.
            /// </summary>
            public void Draw(Graphics g, Font font, Brush brush, bool m_AnnotOn)
            {
                if (m_CodeIQ.Y > 0)
                    m_CodeIQ.DrawString(g, font, brush, m_AnnotOn);

                if (m_Power.Y > 0)
                    m_Power.DrawString(g, font, brush, m_AnnotOn);

                if (m_PowerUnit.Y > 0)
                    m_PowerUnit.DrawString(g, font, brush, m_AnnotOn);

                if (m_Cde.Y > 0)
                    m_Cde.DrawString(g, font, brush, m_AnnotOn);

                if (m_CdeUnit.Y > 0)
                    m_CdeUnit.DrawString(g, font, brush, m_AnnotOn);

                if (m_TimingInNs.Y > 0)
                    m_TimingInNs.DrawString(g, font, brush, m_AnnotOn);

                if (m_PhaseInRad.Y > 0)
                    m_PhaseInRad.DrawString(g, font, brush, m_AnnotOn);

                if (m_TimingRef.Y > 0)
                    m_TimingRef.DrawString(g, font, brush, m_AnnotOn);

                if (m_PhaseRef.Y > 0)
                    m_PhaseRef.DrawString(g, font, brush, m_AnnotOn);
            }
        }
        #endregion

        /// <summary>
        /// Bold is for unit texts beside the column titles; regular is for header values and table
        /// rows.
        /// </summary>
        private Font m_TitleFont;
        private Font m_ResultFont;

        private TextDisplay m_timeSlot;
        private TextDisplay m_totalPower;
        private TextDisplay m_NumberOfActiveChannel;

        private TextDisplay m_cdpUnit;
        private TextDisplay m_cdeUnit;

        /// <summary>
        /// Null until SetChannelList runs and again after ClearList; OnPaint and UpdateY check for
        /// null.
        /// </summary>
        private ChannelListResult[] m_channelListResult;

        /// <summary>
        /// When set, SetChannelList marks row 0 as the reference row.
        /// </summary>
        private bool m_isMCE;

        // scroll data
        private int m_offset;
        /// <summary>
        /// Scrollable line count: 10 plus one per channel row, recomputed by UpdataTotalLineNum.
        /// </summary>
        private int m_total_line_num;
        /// <summary>
        /// Pixels per scroll step, matching the row height, so m_offset counts lines.
        /// </summary>
        private static readonly int SCROLL_HEIGHT = 24;
        /// <summary>
        /// Unscrolled Y of channel row 0, below the dotted line at 70.
        /// </summary>
        private static readonly int CHANNEL_LIST_START_Y = 98;
        /// <summary>
        /// Whole lines that fit in the control's height; PagingUpdate uses it as the page size.
        /// </summary>
        private int page_scroll;

        // parameter labels
        private System.Windows.Forms.Label labelTotalPower;
        private System.Windows.Forms.Label labelActChNum;
        private System.Windows.Forms.Label labelSlot;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.Label labelIQ;
        private System.Windows.Forms.Label labelPower;
        private System.Windows.Forms.Label labelCDE;
        private System.Windows.Forms.Label labelLine;
        private System.Windows.Forms.Label labelTiming;
        private System.Windows.Forms.Label labelPhase;

        private IDataDictionary _data;

        /// <summary>
        /// InitializeComponent must run first, because InitializeTextDisplay places values beside
        /// the labels using their location and size.
        /// </summary>
        public RhoCdpResultListDisplay(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();

            InitializeTextDisplay();

            m_TitleFont = new Font("Arial", 12, FontStyle.Bold);
            m_ResultFont = new Font("Arial", 12, FontStyle.Regular);

            #region label position
            labelTotalPower.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y;
            labelActChNum.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y;
            labelSlot.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y;
            labelCode.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y;
            labelIQ.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y;
            labelPower.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y;
            labelCDE.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y;
            labelLine.Top = (int)LABEL_ORG_Y.LABLEDottedLine_ORG_Y;
            labelTiming.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y;
            labelPhase.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y;
            #endregion

            m_offset = 0;
            m_total_line_num = 10;
            // With the designer size of 842 by 360 this gives 360 / 24 = 15 lines per page.
            page_scroll = (this.Height) / SCROLL_HEIGHT;
        }

        /// <summary>
        /// Each header value starts 5 px right of its label's right edge, for example 8 + 110 + 5 =
        /// 123 for total power. Unit texts sit right against the Power and CDE titles at Y 50. No
        /// rows exist yet, so the closing UpdateY only places labels and header values.
        /// </summary>
        private void InitializeTextDisplay()
        {
            int x_offset = 5;

            m_totalPower = new TextDisplay("", "dBm", labelTotalPower.Location.X + labelTotalPower.Size.Width + x_offset, 8);
                m_totalPower.TextAlign = StringAlignment.Near;
                m_totalPower.FormatType = "F2";
            m_NumberOfActiveChannel = new TextDisplay("", "", labelActChNum.Location.X + labelActChNum.Size.Width + x_offset, 8);
                m_NumberOfActiveChannel.TextAlign = StringAlignment.Near;
                m_NumberOfActiveChannel.FormatType = "F0";
            m_timeSlot = new TextDisplay("", "", labelSlot.Location.X + labelSlot.Size.Width + x_offset, 8);
                m_timeSlot.TextAlign = StringAlignment.Near;
                m_timeSlot.FormatType = "F0";
            m_cdpUnit = new TextDisplay("", "", labelPower.Location.X + labelPower.Size.Width, 50);
                m_cdpUnit.TextAlign = StringAlignment.Near;
                m_cdpUnit.FormatType = "";
                m_cdpUnit.UseExternalFormat = true;
            m_cdeUnit = new TextDisplay("", "", labelCDE.Location.X + labelCDE.Size.Width, 50);
                m_cdeUnit.TextAlign = StringAlignment.Near;
                m_cdeUnit.FormatType = "";
                m_cdeUnit.UseExternalFormat = true;
            UpdateY();
        }

        #region Designer Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTotalPower = new System.Windows.Forms.Label();
            this.labelActChNum = new System.Windows.Forms.Label();
            this.labelSlot = new System.Windows.Forms.Label();
            this.labelCode = new System.Windows.Forms.Label();
            this.labelIQ = new System.Windows.Forms.Label();
            this.labelPower = new System.Windows.Forms.Label();
            this.labelCDE = new System.Windows.Forms.Label();
            this.labelLine = new System.Windows.Forms.Label();
            this.labelTiming = new System.Windows.Forms.Label();
            this.labelPhase = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTotalPower
            // 
            this.labelTotalPower.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotalPower.ForeColor = System.Drawing.Color.Green;
            this.labelTotalPower.Location = new System.Drawing.Point(8, 8);
            this.labelTotalPower.Name = "labelTotalPower";
            this.labelTotalPower.Size = new System.Drawing.Size(110, 23);
            this.labelTotalPower.TabIndex = 0;
            this.labelTotalPower.Text = "Total Power:";
            // 
            // labelActChNum
            // 
            this.labelActChNum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActChNum.ForeColor = System.Drawing.Color.Green;
            this.labelActChNum.Location = new System.Drawing.Point(281, 8);
            this.labelActChNum.Name = "labelActChNum";
            this.labelActChNum.Size = new System.Drawing.Size(150, 23);
            this.labelActChNum.TabIndex = 1;
            this.labelActChNum.Text = "Active Channels:";
            // 
            // labelSlot
            // 
            this.labelSlot.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSlot.ForeColor = System.Drawing.Color.Green;
            this.labelSlot.Location = new System.Drawing.Point(586, 8);
            this.labelSlot.Name = "labelSlot";
            this.labelSlot.Size = new System.Drawing.Size(55, 23);
            this.labelSlot.TabIndex = 2;
            this.labelSlot.Text = "Slot#";
            // 
            // labelCode
            // 
            this.labelCode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCode.ForeColor = System.Drawing.Color.Green;
            this.labelCode.Location = new System.Drawing.Point(8, 50);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new System.Drawing.Size(72, 23);
            this.labelCode.TabIndex = 8;
            this.labelCode.Text = "Code#";
            // 
            // labelIQ
            // 
            this.labelIQ.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIQ.ForeColor = System.Drawing.Color.Green;
            this.labelIQ.Location = new System.Drawing.Point(135, 50);
            this.labelIQ.Name = "labelIQ";
            this.labelIQ.Size = new System.Drawing.Size(43, 23);
            this.labelIQ.TabIndex = 9;
            this.labelIQ.Text = "I/Q";
            // 
            // labelPower
            // 
            this.labelPower.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPower.ForeColor = System.Drawing.Color.Green;
            this.labelPower.Location = new System.Drawing.Point(260, 50);
            this.labelPower.Name = "labelPower";
            this.labelPower.Size = new System.Drawing.Size(58, 23);
            this.labelPower.TabIndex = 10;
            this.labelPower.Text = "Power";
            // 
            // labelCDE
            // 
            this.labelCDE.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCDE.ForeColor = System.Drawing.Color.Green;
            this.labelCDE.Location = new System.Drawing.Point(390, 51);
            this.labelCDE.Name = "labelCDE";
            this.labelCDE.Size = new System.Drawing.Size(45, 23);
            this.labelCDE.TabIndex = 11;
            this.labelCDE.Text = "CDE";
            // 
            // labelLine
            // 
            this.labelLine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLine.ForeColor = System.Drawing.Color.Green;
            this.labelLine.Location = new System.Drawing.Point(8, 74);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(805, 23);
            this.labelLine.TabIndex = 12;
            this.labelLine.Text = "------------------------------------------------------------------------------------------------------------------------------------------------------------------------------";
            // 
            // labelTiming
            // 
            this.labelTiming.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTiming.ForeColor = System.Drawing.Color.Green;
            this.labelTiming.Location = new System.Drawing.Point(510, 51);
            this.labelTiming.Name = "labelTiming";
            this.labelTiming.Size = new System.Drawing.Size(96, 23);
            this.labelTiming.TabIndex = 11;
            this.labelTiming.Text = "Timing (ns)";
            // 
            // labelPhase
            // 
            this.labelPhase.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPhase.ForeColor = System.Drawing.Color.Green;
            this.labelPhase.Location = new System.Drawing.Point(670, 50);
            this.labelPhase.Name = "labelPhase";
            this.labelPhase.Size = new System.Drawing.Size(96, 23);
            this.labelPhase.TabIndex = 11;
            this.labelPhase.Text = "Phase (rad)";
            // 
            // RhoCdpResultListDisplay
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.labelLine);
            this.Controls.Add(this.labelPhase);
            this.Controls.Add(this.labelTiming);
            this.Controls.Add(this.labelCDE);
            this.Controls.Add(this.labelPower);
            this.Controls.Add(this.labelIQ);
            this.Controls.Add(this.labelCode);
            this.Controls.Add(this.labelSlot);
            this.Controls.Add(this.labelActChNum);
            this.Controls.Add(this.labelTotalPower);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "RhoCdpResultListDisplay";
            this.Size = new System.Drawing.Size(842, 360);
            this.ResumeLayout(false);

        }
        #endregion

        #region Graphics Handling
        /// <summary>
        /// Draws only after the control handle exists: header values first, then unit texts, then
        /// rows, then the dirty marker near the top right.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (Created)
            {
                //draw total power
                DrawAvailableText(e.Graphics, m_ResultFont, WhiteBrush, m_timeSlot);
                DrawAvailableText(e.Graphics, m_ResultFont, WhiteBrush, m_totalPower);
                DrawAvailableText(e.Graphics, m_ResultFont, WhiteBrush, m_NumberOfActiveChannel);

                //draw units
                DrawAvailableText(e.Graphics, m_TitleFont, WhiteBrush, m_cdpUnit);
                DrawAvailableText(e.Graphics, m_TitleFont, WhiteBrush, m_cdeUnit);

                //draw channel list result
                if (m_channelListResult != null)
                {
                    for (int index = 0; index < m_channelListResult.Length; index++)
                    {
                        m_channelListResult[index].Draw(e.Graphics, m_ResultFont, WhiteBrush, AnnotationOn);
                    }
                }
                // The marker font is created on first use if none is set; the marker is placed at
                // 90% of the width, for example 757 for a width of 842.
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30f);
                    }

                    m_dirtyMarker.X = (int)(this.Width * 0.90);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }
        /// <summary>
        /// A new height changes how many lines fit, so the view returns to the top and the page
        /// size is recomputed before reflowing.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            m_offset = 0;
            page_scroll = (this.Height) / SCROLL_HEIGHT;

            if (Created)
                UpdateY();
        }
        #endregion

        #region API for Logic
        /// <summary>
        /// Moves the line offset. Its largest value is m_total_line_num - page_scroll + 1. For
        /// example, 15 rows give 25 lines, and with 15 per page LastPage sets 11. NextPage from 0
        /// also sets 11, since 25 &lt;= 30, and PrevPage from 11 returns to 0, since 11 &lt;= 15.
        /// ScrollDown from 9 jumps to 11, because 25 &lt;= 9 + 1 + 15. Every case reflows positions
        /// but does not repaint.
        /// </summary>
        public void PagingUpdate(PagingEventArgs.PagingType pagingType)
        {
            switch (pagingType)
            {
                case PagingEventArgs.PagingType.FirstPage:
                    m_offset = 0;
                    UpdateY();
                    break;
                case PagingEventArgs.PagingType.LastPage:
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else
                        m_offset = m_total_line_num - page_scroll + 1;
                    UpdateY();
                    break;
                case PagingEventArgs.PagingType.NextPage:
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else if (m_total_line_num <= (m_offset + 2 * page_scroll))
                        m_offset = m_total_line_num - page_scroll + 1;
                    else
                        m_offset = m_offset + page_scroll;
                    UpdateY();
                    break;
                case PagingEventArgs.PagingType.PrevPage:
                    if (m_total_line_num <= page_scroll)
                        m_offset = 0;
                    else if (m_offset <= page_scroll)
                        m_offset = 0;
                    else
                        m_offset = m_offset - page_scroll;
                    UpdateY();
                    break;
                case PagingEventArgs.PagingType.ScrollDown:
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else if (m_total_line_num <= (m_offset + 1 + page_scroll))
                        m_offset = m_total_line_num - page_scroll + 1;
                    else
                        m_offset = m_offset + 1;
                    UpdateY();
                    break;
                case PagingEventArgs.PagingType.ScrollUp:
                    if (m_total_line_num <= page_scroll)
                        m_offset = 0;
                    else if (m_offset <= 1)
                        m_offset = 0;
                    else
                        m_offset = m_offset - 1;
                    UpdateY();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Removes the rows only; the line count and offset stay as they are until the next
        /// SetChannelList, and no repaint is requested.
        /// </summary>
        public void ClearList()
        {
            m_channelListResult = null;
        }

        /// <summary>
        /// Row count comes from level.Length, so every other array must be at least that long. An
        /// array of the same length is reused and its rows are re-indexed and re-flagged. A
        /// different length creates a new array, and all rows are rebuilt at the current scroll
        /// offset.
        /// </summary>
        public void SetChannelList(double[] level, double[] index, double[] axis, double[] cdp, double[] cde, double[] timeOffset, double[] phaseOffset)
        {
            int len = level.Length;
            double results, resulte;
            string unitp, unite;
            results = 0; resulte = 0;
            unitp = ""; unite = "";

            if (m_channelListResult == null || m_channelListResult.Length != len)
                m_channelListResult = new ChannelListResult[len];

            for (int i = 0; i < len; i++)
            {
                if (m_channelListResult[i] == null)
                {
                    if (i == 0 && m_isMCE)
                        m_channelListResult[i] = new ChannelListResult(i, CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT, true);
                    else
                        m_channelListResult[i] = new ChannelListResult(i, CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT, false);


                }
                else
                {
                    m_channelListResult[i].Index = i;
                    m_channelListResult[i].StartY = CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT;
                    if (i == 0 && m_isMCE)
                        m_channelListResult[i].IsRef = true;
                    else
                        m_channelListResult[i].IsRef = false;
                }
                // The double inputs are cast to int, so fractional parts are truncated before
                // SetCode.
                m_channelListResult[i].SetCode((int)level[i], (int)index[i], (int)axis[i]);

                // The unit strings currently held by the unit displays decide how CDP and CDE
                // values are scaled.
                PowerResultsDraw(cdp[i], CdpUnit, out results, out unitp);
                m_channelListResult[i].Power = results;
                m_channelListResult[i].PowerUnit = unitp;
                PowerResultsDraw(cde[i], CdeUnit, out resulte, out unite);
                m_channelListResult[i].Cde = resulte;
                m_channelListResult[i].CdeUnit = unite;

                m_channelListResult[i].TimingInNs = timeOffset[i];
                m_channelListResult[i].PhaseInRad = phaseOffset[i];
            }
            // The line count is recomputed and the offset clamped before UpdateY, so the new rows
            // are placed with a valid offset; a repaint must be requested elsewhere.
            UpdataTotalLineNum();
            UpdateY();
        }

        /// <summary>
        /// With unit "(W)" or "" the absolute value picks a band, the value is scaled and a suffix
        /// returned. For example 2.5e-4 becomes 250 with "n" or "E-6", and 0 becomes 0 with "p" or
        /// "E-9". Any other unit passes the value through with an empty suffix.
        /// </summary>
        private void PowerResultsDraw(double power, string unit, out double powerDisp, out string unitDisp)
        {
            if (unit == "(W)")
            {
                if (Math.Abs(power) < 1E-6)
                {
                    powerDisp = power * 1e9;
                    unitDisp = "p";
                }
                else if (Math.Abs(power) < 1E-3)
                {
                    powerDisp = power * 1e6;
                    unitDisp = "n";
                }
                else if (Math.Abs(power) < 1)
                {
                    powerDisp = power * 1e3;
                    unitDisp = "µ";
                }
                else
                {
                    powerDisp = power;
                    unitDisp = "m";
                }
            }
            else if (unit == "")
            {
                if (Math.Abs(power) < 1E-6)
                {
                    powerDisp = power * 1e9;
                    unitDisp = "E-9";
                }
                else if (Math.Abs(power) < 1E-3)
                {
                    powerDisp = power * 1e6;
                    unitDisp = "E-6";
                }
                else if (Math.Abs(power) < 1)
                {
                    powerDisp = power * 1e3;
                    unitDisp = "E-3";
                }
                else
                {
                    powerDisp = power;
                    unitDisp = "";
                }
            }
            else
            {
                powerDisp = power;
                unitDisp = "";
            }
        }
        #endregion

        #region invoke method
        /// <summary>
        /// Assigns through ControlsHelper.SafeBeginInvoke on this control; the lambda captures the
        /// target display and value.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            ControlsHelper.SafeBeginInvoke(this, () => t.Value = d);
        }

        private void SetTextDisplayString(TextDisplay t, string d)
        {
            ControlsHelper.SafeBeginInvoke(this, () => t.FormatedString = d);
        }
        #endregion

        #region private utilities
        /// <summary>
        /// Same rule as the row Draw: skips an item whose Y has been scrolled to or above zero.
        /// </summary>
        private void DrawAvailableText(Graphics graphics, Font font, Brush brush, TextDisplay textDisplay)
        {
            if (textDisplay.Y > 0)
                textDisplay.DrawString(graphics, font, brush, AnnotationOn);
        }
        /// <summary>
        /// Shifts every label, row and header value up by m_offset * 24. For example offset 2 puts
        /// the header line at 8 - 48 = -40, so its values stop drawing, while the labels simply
        /// move off the top.
        /// </summary>
        private void UpdateY()
        {
            labelTotalPower.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - (m_offset * SCROLL_HEIGHT);
            labelActChNum.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - (m_offset * SCROLL_HEIGHT);
            labelSlot.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - (m_offset * SCROLL_HEIGHT);
            labelCode.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelIQ.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelPower.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelCDE.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelLine.Top = (int)LABEL_ORG_Y.LABLEDottedLine_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelTiming.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelPhase.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;

            if (m_channelListResult != null)
            {
                for (int index = 0; index < m_channelListResult.Length; index++)
                {
                    m_channelListResult[index].StartY = CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT;
                }
            }

            m_timeSlot.Y = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_totalPower.Y = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_NumberOfActiveChannel.Y = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - (m_offset * SCROLL_HEIGHT);

            m_cdpUnit.Y = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_cdeUnit.Y = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - (m_offset * SCROLL_HEIGHT);
        }
        /// <summary>
        /// The base of 10 lines is added to the row count. Below one page the offset resets to 0;
        /// otherwise it is clamped to total - page + 1. For example 40 rows give 50 lines, and with
        /// 15 per page the offset is at most 36.
        /// </summary>
        private void UpdataTotalLineNum()
        {
            #region logic

            m_total_line_num = 10;

            if (m_channelListResult != null)
                m_total_line_num += m_channelListResult.Length;

            if (m_total_line_num < page_scroll)
            {
                m_offset = 0;
                return;
            }

            if (m_offset > m_total_line_num - page_scroll + 1)
                m_offset = m_total_line_num - page_scroll + 1;

            #endregion
        }

        #endregion

        #region public properties
        /// <summary>
        /// Negative slot numbers are passed on as NegativeInfinity instead of the number.
        /// </summary>
        public double TimeSlot  //slot
        {
            set
            {
                if (value < 0)
                    value = Double.NegativeInfinity;

                SetTextDisplayValue(m_timeSlot, value);
            }
        }
        /// <summary>
        /// Passed through unchanged, unlike the slot and channel count.
        /// </summary>
        public double TotalPower
        {
            set
            {
                SetTextDisplayValue(m_totalPower, value);
            }
        }
        /// <summary>
        /// Same negative handling as TimeSlot.
        /// </summary>
        public double NumberOfActiveChannel
        {
            set
            {
                if (value < 0)
                    value = Double.NegativeInfinity;

                SetTextDisplayValue(m_NumberOfActiveChannel, value);
            }
        }
        /// <summary>
        /// The getter reads the display's string directly; SetChannelList uses it to choose the
        /// power scaling.
        /// </summary>
        public string CdpUnit
        {
            get
            {
                return m_cdpUnit.FormatedString;
            }
            set
            {
                SetTextDisplayString(m_cdpUnit, value);
            }
        }
        public string CdeUnit
        {
            get
            {
                return m_cdeUnit.FormatedString;
            }
            set
            {
                SetTextDisplayString(m_cdeUnit, value);
            }
        }
        /// <summary>
        /// Only stored; takes effect when SetChannelList next assigns rows.
        /// </summary>
        public bool MultiChEst
        {
            set
            {
                m_isMCE = value;
            }
        }
        #endregion
    }
}
