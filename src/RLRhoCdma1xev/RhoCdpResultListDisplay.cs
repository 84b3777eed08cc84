/*
 * Displays a scrollable text table of code-domain results: a header with total power, active
 * channel count and slot, fixed column titles, and one row per channel built by the nested
 * ChannelListResult. Callers push header values through the property setters, which hand each
 * assignment to ControlsHelper.SafeBeginInvoke, and push rows through SetChannelList, which reuses
 * or rebuilds the row objects and then recomputes the line count and positions. Scrolling is one
 * shared line offset, m_offset, moved by PagingUpdate and reset by OnResize. UpdateY subtracts
 * m_offset times 24 pixels from every label and text position, and OnPaint then draws only items
 * whose Y is greater than zero, so content scrolled past the top edge is not drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// description of RhoResultListDisplay.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdpResultListDisplay : MetricsDisplayBase
    {
        /// <summary>
        /// Pixels per scroll line. It equals ChannelListResult.LINE_HEIGHT, so one offset step
        /// moves the view by exactly one channel row, and page_scroll is the control height divided
        /// by it.
        /// </summary>
        private static readonly int SCROLL_HEIGHT = 24;
        /// <summary>
        /// Y of the first channel row at zero offset, just below the dotted separator at 70; before
        /// scrolling, row i sits at 98 + 24 * i.
        /// </summary>
        private static readonly int CHANNEL_LIST_START_Y = 98;
        /// <summary>
        /// OnPaint draws the slot and the two unit strings with the bold title font, and draws
        /// total power, the channel count and every row with the regular result font.
        /// </summary>
        private Font m_TitleFont;
        private Font m_ResultFont;
        // single value text displays
        private TextDisplay m_timeSlot;
        private TextDisplay m_totalPower;
        private TextDisplay m_NumberOfActiveChannel;
        /// <summary>
        /// Unit strings drawn right after the Power and CDE column titles, on the title row at Y
        /// 50.
        /// </summary>
        private TextDisplay m_cdpUnit;
        private TextDisplay m_cdeUnit;

        /// <summary>
        /// One entry per channel row. SetChannelList rebuilds the array only when the row count
        /// changes; null means no rows are drawn and UpdateY skips them.
        /// </summary>
        private ChannelListResult[] m_channelListResult;
        /// <summary>
        /// Set through MultiChEst. When true, SetChannelList marks row 0 as the reference row, so
        /// it has to be set before the list is pushed.
        /// </summary>
        private bool m_isMCE;

        /// <summary>
        /// Number of 24-pixel lines scrolled off the top, where 0 shows the header. Every Y in the
        /// control is its baseline minus m_offset * SCROLL_HEIGHT.
        /// </summary>
        private int m_offset;
        /// <summary>
        /// Scrollable length in lines: a fixed base of 10 plus one per channel row, as kept by
        /// UpdataTotalLineNum.
        /// </summary>
        private int m_total_line_num;
        /// <summary>
        /// Lines that fit in the control, Height / SCROLL_HEIGHT in integer division.
        /// </summary>
        private int page_scroll;

        /// <summary>
        /// Caption labels whose Top is recomputed by UpdateY on every scroll; their X and width
        /// stay as InitializeComponent sets them.
        /// </summary>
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

        // Service data dictionary reference
        private IDataDictionary _data = null;

        /// <summary>
        /// Unscrolled Y baselines of the three label rows: header values, column titles and the
        /// dotted separator. The single-value text displays use the same 8 and 50 as literals in
        /// UpdateY.
        /// </summary>
        private enum LABEL_ORG_Y
        {
            // y value that Lable were created
            LABLEFirstLine_ORG_Y = 8,
            LABLETitle_ORG_Y = 50,
            LABLEDottedLine_ORG_Y = 70,
        }

        public RhoCdpResultListDisplay(IDataDictionary data)
        {
            _data = data;
            // InitializeComponent has to run before InitializeTextDisplay, because each value
            // display is placed from its label's Location and Size.
            InitializeComponent();

            InitializeTextDisplay();
            m_TitleFont = new Font("Arial", 12.0f, FontStyle.Bold);
            m_ResultFont = new Font("Arial", 12.0f, FontStyle.Regular);

            // Snaps every label to the baselines UpdateY uses (InitializeComponent puts some at 51
            // and 74), so the zero-offset layout matches the scrolled one.
            labelTotalPower.Top = 8;
            labelActChNum.Top = 8;
            labelSlot.Top = 8;
            labelCode.Top = 50;
            labelIQ.Top = 50;
            labelPower.Top = 50;
            labelCDE.Top = 50;
            labelLine.Top = 70;
            labelTiming.Top = 50;
            labelPhase.Top = 50;
         
           
            m_offset = 0;
            m_total_line_num = 10;
            // Uses the size from InitializeComponent, so until the first resize the page holds 360
            // / 24 = 15 lines.
            page_scroll = this.Height / SCROLL_HEIGHT;
        }

        /// <summary>
        /// Each value sits interText pixels to the right of its caption label: total power at 8 +
        /// 110 + 5 = 123, the channel count at 281 + 150 + 5 = 436 and the slot at 586 + 55 + 5 =
        /// 646. The unit displays get no gap, so the CDP unit starts at 260 + 58 = 318.
        /// </summary>
        private void InitializeTextDisplay()
        {
            int interText = 5;  // interval for title and value
            // set for total power text display
            m_totalPower = new TextDisplay("", "dBm", labelTotalPower.Location.X + labelTotalPower.Size.Width + interText, 8, 0, 0);
            m_totalPower.TextAlign = StringAlignment.Near;
            m_totalPower.FormatType = "F2";

            // set for number of active channel text display
            m_NumberOfActiveChannel = new TextDisplay("", "", labelActChNum.Location.X + labelActChNum.Size.Width + interText, 8, 0, 0);
            m_NumberOfActiveChannel.TextAlign = StringAlignment.Near;
            m_NumberOfActiveChannel.FormatType = "F0";

            // set for time slot text display
            m_timeSlot = new TextDisplay("", "", labelSlot.Location.X + labelSlot.Size.Width + interText, 8, 0, 0);
            m_timeSlot.TextAlign = StringAlignment.Near;
            // The slot is shown as the preformatted string set through TimeSlot, not as a
            // formatted number.
            m_timeSlot.UseExternalFormat = true;

            // set for cdp unit
            m_cdpUnit = new TextDisplay("", "", labelPower.Location.X + labelPower.Size.Width, 50, 0, 0);
            m_cdpUnit.TextAlign = StringAlignment.Near;
            m_cdpUnit.FormatType = "";
            m_cdpUnit.UseExternalFormat = true;

            // set for cde unit
            m_cdeUnit = new TextDisplay("", "", labelCDE.Location.X + labelCDE.Size.Width, 50, 0, 0);
            m_cdeUnit.TextAlign = StringAlignment.Near;
            m_cdeUnit.FormatType = "";
            m_cdeUnit.UseExternalFormat = true;
            // Aligns every Y with m_offset, which is still 0 here. m_channelListResult is still
            // null, so no rows are touched.
            UpdateY();
        }

        /// <summary>
        /// Creates the ten caption labels in bold green Arial 12 on a black 842 by 360 control.
        /// Their X positions also line up with the column constants in ChannelListResult.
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

        /// <summary>
        /// Nothing is drawn until the control handle exists. Header values and unit strings go
        /// through DrawAvailableText, and each row goes through ChannelListResult.Draw, and both
        /// apply the same Y &gt; 0 test.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.Created)
            {
                DrawAvailableText(e.Graphics, m_TitleFont, WhiteBrush, this.m_timeSlot);
                DrawAvailableText(e.Graphics, m_ResultFont, WhiteBrush, this.m_totalPower);
                DrawAvailableText(e.Graphics, m_ResultFont, WhiteBrush, this.m_NumberOfActiveChannel);				
                DrawAvailableText(e.Graphics, m_TitleFont, WhiteBrush, m_cdpUnit);
                DrawAvailableText(e.Graphics, m_TitleFont, WhiteBrush, m_cdeUnit);
                if (m_channelListResult != null)
                {
                    for (int i = 0; i < m_channelListResult.Length; i++)
                    {
                        m_channelListResult[i].Draw(e.Graphics, m_ResultFont, WhiteBrush, AnnotationOn);
                    }
                }

                // overlays -----------------------------------
                if (m_dirtyMarker.Visible)
                {
                    // Creates a 30-point Arial font if none is set, so the marker has a font to
                    // draw with.
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30);
                    }
                    // The marker is pinned near the right edge and does not scroll; on an
                    // 842-pixel-wide control X is (int)(842 * 0.90) = 757.
                    m_dirtyMarker.X = (int)(Width * 0.90);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }

        /// <summary>
        /// A new height changes how many lines fit, so the offset returns to the top and
        /// page_scroll is recomputed; a 240-pixel height gives 10 lines. UpdateY is skipped before
        /// the handle exists, because the constructor has already run it once.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_offset = 0;
            page_scroll = this.Height / SCROLL_HEIGHT;
            if (this.Created)
            {
                UpdateY();
            }
        }

        /// <summary>
        /// Moves m_offset for one paging command, then repositions everything through UpdateY. The
        /// bottom-most offset is m_total_line_num - page_scroll + 1. With 18 lines and 15 per page,
        /// LastPage gives 4, which shifts content up 96 pixels so the header leaves the drawn area.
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
                    // Content shorter than a page does not scroll.
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset = m_total_line_num - page_scroll + 1;
                    }
                    UpdateY();
                    break;

                // Jumps a full page unless that would go past the end, in which case it lands on
                // the last-page offset. With 40 lines and 15 per page, offset 0 becomes 15 (40 >
                // 30), then 15 becomes 26 (40 <= 45).
                case PagingEventArgs.PagingType.NextPage:
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_total_line_num <= m_offset + 2 * page_scroll)
                    {
                        m_offset = m_total_line_num - page_scroll + 1;
                    }
                    else
                    {
                        m_offset += page_scroll;
                    }
                    UpdateY();
                    break;

                // Steps back a full page, or goes to 0 when no more than a page lies above; offset
                // 26 becomes 11, then 11 becomes 0.
                case PagingEventArgs.PagingType.PrevPage:
                    if (m_total_line_num <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_offset <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset -= page_scroll;
                    }
                    UpdateY();
                    break;

                // Moves down one line, clamped to the last-page offset; with 18 lines and 15 per
                // page, offset 0 becomes 1 because 18 > 0 + 1 + 15.
                case PagingEventArgs.PagingType.ScrollDown:
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_total_line_num <= m_offset + 1 + page_scroll)
                    {
                        m_offset = m_total_line_num - page_scroll + 1;
                    }
                    else
                    {
                        m_offset++;
                    }
                    UpdateY();
                    break;

                // Moves up one line; an offset of 1 or 0 goes straight to 0.
                case PagingEventArgs.PagingType.ScrollUp:
                    if (m_total_line_num <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_offset <= 1)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset--;
                    }
                    UpdateY();
                    break;
            }
        }

        /// <summary>
        /// Drops the rows so that OnPaint and UpdateY skip them, and the next SetChannelList
        /// allocates a fresh array. m_total_line_num and m_offset stay as they are until then.
        /// </summary>
        public void ClearList()
        {
            m_channelListResult = null;
        }

        /// <summary>
        /// The row count comes from level.Length, and every other array is read at the same
        /// indices, so each must be at least that long. Row objects are reused when the count is
        /// unchanged; otherwise all rows are recreated. After the values are copied in, the line
        /// count is recomputed and the offset clamped before UpdateY runs.
        /// </summary>
        public void SetChannelList(double[] level, double[] index, double[] axis, double[] cdp,
            double[] cde, double[] timeOffset, double[] phaseOffset, double[] chanType)
        {
            int length = level.Length;

            if (m_channelListResult == null || m_channelListResult.Length != length)
            {
                m_channelListResult = new ChannelListResult[length];
            }

            for (int i = 0; i < length; i++)
            {
                if (m_channelListResult[i] == null)
                {
                    if (i == 0 && m_isMCE)
                    {
                        // Row 0 is the only row that can be the reference row, and only when
                        // m_isMCE is true. A reference row shows Reference in place of timing and
                        // phase.
                        m_channelListResult[i] = new ChannelListResult(i, CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT, true);
                    }
                    else
                    {
                        m_channelListResult[i] = new ChannelListResult(i, CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT, false);
                    }
                }
                else
                {
                    // Index is set before StartY because the Index setter leaves the two Reference
                    // cells where they are. The StartY assignment then moves all eight, so each
                    // cell ends at 98 - 24 * m_offset + 24 * i.
                    m_channelListResult[i].Index = i;
                    m_channelListResult[i].StartY = CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT;
                    if (i == 0 && m_isMCE)
                    {
                        m_channelListResult[i].IsRef = true;
                    }
                    else
                    {
                        m_channelListResult[i].IsRef = false;
                    }
                }

                // The doubles are truncated to int: chanType 4.0 selects DRC, and level 4, index
                // 2, axis 1 produce W4(2): I.
                m_channelListResult[i].SetChanTitle((int)chanType[i]);
                m_channelListResult[i].SetCode((int)level[i], (int)index[i], (int)axis[i]);
                m_channelListResult[i].Power = cdp[i];
                m_channelListResult[i].Cde = cde[i];
                m_channelListResult[i].TimingInNs = timeOffset[i];
                m_channelListResult[i].PhaseInRad = phaseOffset[i];
            }
            // Must run before UpdateY, so that positions are computed from the clamped offset.
            UpdataTotalLineNum();
            UpdateY();
        }

        /// <summary>
        /// The header value is passed as a delegate to ControlsHelper.SafeBeginInvoke with this
        /// control, rather than assigned in place, so it may be applied after the setter returns.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                t.Value = d;
            });
        }

        /// <summary>
        /// Same hand-off as SetTextDisplayValue, but it sets the preformatted string that displays
        /// with UseExternalFormat show.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                t.FormatedString = d;
            });
        }

        /// <summary>
        /// Draw TextDisplay items that have non negative Y value 
        /// </summary>
        /// <param name="graphics">ref Graphics</param>
        /// <param name="font">ref Font</param>
        /// <param name="brush">ref Brush</param>
        /// <param name="textDisplay">ref TextDispaly</param>
        private void DrawAvailableText(Graphics graphics, Font font, Brush brush, TextDisplay textDisplay)
        {
            // The test is strictly greater than 0, so an item at exactly Y 0 is skipped along with
            // those scrolled above the top.
            if (textDisplay.Y > 0)
            {
                textDisplay.DrawString(graphics, font, brush, this.AnnotationOn);
            }
        }

        /// <summary>
        /// Recomputes every Y as its baseline minus m_offset * 24. With offset 2 the header values
        /// move from 8 to -40 and stop being drawn, and the first row moves from 98 to 50. Labels
        /// are child controls, so a negative Top places them partly or wholly above the visible
        /// area.
        /// </summary>
        private void UpdateY()
        {
            int m_Count = 0;

            // update y of labelText

            labelTotalPower.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelActChNum.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelSlot.Top = (int)LABEL_ORG_Y.LABLEFirstLine_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelCode.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelIQ.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelPower.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelCDE.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelLine.Top = (int)LABEL_ORG_Y.LABLEDottedLine_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelTiming.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;
            labelPhase.Top = (int)LABEL_ORG_Y.LABLETitle_ORG_Y - m_offset * SCROLL_HEIGHT;

            if (m_channelListResult != null)
            {
                m_Count = m_channelListResult.Length;

                for (int i = 0; i < m_channelListResult.Length; i++)
                {
                    // Every row gets the same start, and each row adds 24 times its own index.
                    m_channelListResult[i].StartY = CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT;
                }
            }

            // update y of single value textDispaly
            m_timeSlot.Y = 8 - m_offset * SCROLL_HEIGHT;
            m_totalPower.Y = 8 - m_offset * SCROLL_HEIGHT;
            m_NumberOfActiveChannel.Y = 8 - m_offset * SCROLL_HEIGHT;
            m_cdpUnit.Y = 50 - m_offset * SCROLL_HEIGHT;
            m_cdeUnit.Y = 50 - m_offset * SCROLL_HEIGHT;
        }

        /// <summary>
        /// With 8 rows the total is 18 lines. At 15 per page, an offset of 6 left over from a
        /// longer list is clamped to 18 - 15 + 1 = 4, and a total shorter than a page resets the
        /// offset to 0.
        /// </summary>
        private void UpdataTotalLineNum()
        {
            m_total_line_num = 10;
            if (m_channelListResult != null)
            {
                m_total_line_num += m_channelListResult.Length;
            }

            if (m_total_line_num < page_scroll)
            {
                m_offset = 0;
            }
            else if (m_offset > m_total_line_num - page_scroll + 1)
            {
                m_offset = m_total_line_num - page_scroll + 1;
            }
        }


        /// <summary>
        /// time slot
        /// </summary>
        public string TimeSlot
        {
            set { SetTextDisplayString(m_timeSlot, value); }
        }

        /// <summary>
        /// Total Power
        /// </summary>
        public double TotalPower
        {
            set { SetTextDisplayValue(m_totalPower, value); }
        }

        /// <summary>
        /// Number of Active Channel
        /// </summary>
        public double NumberOfActiveChannel
        {
            set
            {
                // Any negative count is replaced by negative infinity before it is queued for
                // display. NaN fails the comparison and is passed through unchanged.
                if (value < 0)
                {
                    value = Double.NegativeInfinity;
                }
                SetTextDisplayValue(m_NumberOfActiveChannel, value);
            }
        }

        /// <summary>
        /// Cdp unit
        /// </summary>
        public string CdpUnit
        {
            set { SetTextDisplayString(m_cdpUnit, value); }
        }

        /// <summary>
        /// Cde unit
        /// </summary>
        public string CdeUnit
        {
            set { SetTextDisplayString(m_cdeUnit, value); }
        }

        /// <summary>
        /// MultiChEst
        /// </summary>
        public bool MultiChEst
        {
            // Only stored; it affects rows the next time SetChannelList runs.
            set { m_isMCE = value; }
        }


        /// <summary>
        /// One table row of eight TextDisplay cells whose Y is starty + 24 * index. The timing and
        /// phase columns each have a numeric cell and a fixed Reference cell at the same X, and the
        /// reference flag makes exactly one cell of each pair visible.
        /// </summary>
        private class ChannelListResult
        {
            public static readonly int LINE_HEIGHT = 24;
            /// <summary>
            /// Column X positions. All except CHAN_X match the X of the caption label above their
            /// column: 135, 260, 390, 510 and 670.
            /// </summary>
            private static readonly int CHAN_X = 15;
            private static readonly int IQ_X = 135;
            private static readonly int POWER_X = 260;
            private static readonly int CDE_X = 390;
            private static readonly int TIMING_X = 510;
            private static readonly int PHASE_X = 670;

            private TextDisplay m_ChanTitle;
            private TextDisplay m_CodeIQ;
            private TextDisplay m_Power;
            private TextDisplay m_Cde;
            private TextDisplay m_TimingInNs;
            private TextDisplay m_PhaseInRad;
            private TextDisplay m_TimingRef;
            private TextDisplay m_PhaseRef;
            private int m_index;
            private int m_starty;
            private bool m_isRef;

            /// <summary>
            /// channel list result with index
            /// </summary>
            /// <param name="index">index number</param>
            /// <param name="starty">start y coordinator</param>
            /// <param name="isRef">if it is reference</param>
            public ChannelListResult(int index, int starty, bool isRef)
            {
                // Every cell starts at the same Y. For the reference row the numeric timing and
                // phase cells are hidden; for every other row the Reference cells are hidden.
                m_index = index;
                m_starty = starty;
                m_isRef = isRef;

                // set for chan title
                m_ChanTitle = new TextDisplay("", "", CHAN_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_ChanTitle.TextAlign = StringAlignment.Near;
                m_ChanTitle.UseExternalFormat = true;
                m_ChanTitle.FormatedString = "";

                // set for I/Q
                m_CodeIQ = new TextDisplay("", "", IQ_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_CodeIQ.TextAlign = StringAlignment.Near;
                m_CodeIQ.UseExternalFormat = true;
                m_CodeIQ.FormatedString = "";

                // set for power
                m_Power = new TextDisplay("", "", POWER_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_Power.TextAlign = StringAlignment.Near;
                m_Power.FormatType = "F2";

                // set for cde
                m_Cde = new TextDisplay("", "", CDE_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_Cde.TextAlign = StringAlignment.Near;
                m_Cde.FormatType = "F2";

                // set for timing
                m_TimingInNs = new TextDisplay("", "", TIMING_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_TimingInNs.TextAlign = StringAlignment.Near;
                m_TimingInNs.FormatType = "F4";
                m_TimingInNs.Visible = !m_isRef;

                // set for phase
                m_PhaseInRad = new TextDisplay("", "", PHASE_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_PhaseInRad.TextAlign = StringAlignment.Near;
                m_PhaseInRad.FormatType = "F6";
                m_PhaseInRad.Visible = !m_isRef;

                // set for timing
                m_TimingRef = new TextDisplay("", "", TIMING_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_TimingRef.TextAlign = StringAlignment.Near;
                m_TimingRef.UseExternalFormat = true;
                m_TimingRef.FormatedString = "Reference";
                m_TimingRef.FormatType = "";
                m_TimingRef.Visible = m_isRef;

                // set for phase
                m_PhaseRef = new TextDisplay("", "", PHASE_X, m_starty + LINE_HEIGHT * m_index, 0, 0);
                m_PhaseRef.TextAlign = StringAlignment.Near;
                m_PhaseRef.UseExternalFormat = true;
                m_PhaseRef.FormatedString = "Reference";
                m_PhaseRef.FormatType = "";
                m_PhaseRef.Visible = m_isRef;
            }

            /// <summary>
            /// power
            /// </summary>
            public double Power
            {
                set { m_Power.Value = value; }
            }

            /// <summary>
            /// cde
            /// </summary>
            public double Cde
            {
                set { m_Cde.Value = value; }
            }

            /// <summary>
            /// timing in nanoseconds
            /// </summary>
            public double TimingInNs
            {
                set { m_TimingInNs.Value = value; }
            }

            /// <summary>
            /// phase in radians
            /// </summary>
            public double PhaseInRad
            {
                set { m_PhaseInRad.Value = value; }
            }

            /// <summary>
            /// Index
            /// </summary>
            public int Index
            {
                // Moves six cells only; the two Reference cells keep their old Y until StartY is
                // set.
                set
                {
                    m_index = value;
                    m_ChanTitle.Y = m_starty + LINE_HEIGHT * m_index;
                    m_CodeIQ.Y = m_starty + LINE_HEIGHT * m_index;
                    m_Power.Y = m_starty + LINE_HEIGHT * m_index;
                    m_Cde.Y = m_starty + LINE_HEIGHT * m_index;
                    m_TimingInNs.Y = m_starty + LINE_HEIGHT * m_index;
                    m_PhaseInRad.Y = m_starty + LINE_HEIGHT * m_index;
                }
            }

            /// <summary>
            /// StartY
            /// </summary>
            public int StartY
            {
                // Repositions all eight cells. A start of 98 - 24 * 2 = 50 puts row 3 at 50 + 72 =
                // 122.
                set
                {
                    m_starty = value;
                    m_TimingRef.Y = m_starty + LINE_HEIGHT * m_index;
                    m_PhaseRef.Y = m_starty + LINE_HEIGHT * m_index;
                    m_ChanTitle.Y = m_starty + LINE_HEIGHT * m_index;
                    m_CodeIQ.Y = m_starty + LINE_HEIGHT * m_index;
                    m_Power.Y = m_starty + LINE_HEIGHT * m_index;
                    m_Cde.Y = m_starty + LINE_HEIGHT * m_index;
                    m_TimingInNs.Y = m_starty + LINE_HEIGHT * m_index;
                    m_PhaseInRad.Y = m_starty + LINE_HEIGHT * m_index;
                }
            }

            /// <summary>
            /// IsRef
            /// </summary>
            public bool IsRef
            {
                // Keeps each pair complementary, so timing and phase show either the measured
                // values or Reference, never both.
                set
                {
                    m_isRef = value;
                    m_TimingInNs.Visible = !m_isRef;
                    m_TimingRef.Visible = m_isRef;
                    m_PhaseInRad.Visible = !m_isRef;
                    m_PhaseRef.Visible = m_isRef;
                }
            }

            #region set code string
            /// <summary>
            /// Set channel code string
            /// </summary>
            /// <param name="length">length</param>
            /// <param name="index">index</param>
            /// <param name="axis">ax</param>
            public void SetCode(int length, int index, int axis)
            {
                string code = "W";

                if (length != int.MinValue)
                {
                    code += length.ToString("F0");
                }
                else
                {
                    code += "---";
                }

                code += "(";

                if (index != int.MinValue)
                {
                    code += index.ToString("F0");
                    code += "): ";
                }
                else
                {
                    code += "---";
                    code += ")";
                }

                // Axis 1 is I, -1 is Q and 0 is I/Q; any other value shows ---.
                if (axis == 1)
                {
                    code += "I";
                }
                else if (axis == -1)
                {
                    code += "Q";
                }
                else if (axis == 0)
                {
                    code += "I/Q";
                }
                else
                {
                    code += "---";
                }

                m_CodeIQ.FormatedString = code;
            }
            #endregion

            #region set channel title string
            /// <summary>
            /// Set channel title string
            /// </summary>
            /// <param name="Index">channel type</param>
            public void SetChanTitle(int Index)
            {
                // Channel types 0 to 6 map to fixed names; 7 and every other value, negatives
                // included, show UnKnow.
                switch (Index)
                {
                    case 0:
                        m_ChanTitle.FormatedString = "Pilot";
                        break;
                    case 1:
                        m_ChanTitle.FormatedString = "RRI";
                        break;
                    case 2:
                        m_ChanTitle.FormatedString = "ACK/DSC";
                        break;
                    case 3:
                        m_ChanTitle.FormatedString = "ACK";
                        break;
                    case 4:
                        m_ChanTitle.FormatedString = "DRC";
                        break;
                    case 5:
                        m_ChanTitle.FormatedString = "Aux Pilot";
                        break;
                    case 6:
                        m_ChanTitle.FormatedString = "Data";
                        break;
                    case 7:
                        m_ChanTitle.FormatedString = "UnKnow";
                        break;
                    default:
                        m_ChanTitle.FormatedString = "UnKnow";
                        break;
                }
            }
            #endregion

            /// <summary>
            /// Draw the channel list result
            /// </summary>
            /// <param name="g">The graph</param>
            /// <param name="font">The font</param>
            /// <param name="brush">The brush</param>        
            public void Draw(Graphics g, Font font, Brush brush, bool m_AnnotOn)
            {
                // Uses the same strictly positive Y test as DrawAvailableText, cell by cell, so a
                // row scrolled to or above the top edge is skipped.
                if (m_ChanTitle.Y > 0)
                {
                    m_ChanTitle.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_CodeIQ.Y > 0)
                {
                    m_CodeIQ.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_Power.Y > 0)
                {
                    m_Power.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_Cde.Y > 0)
                {
                    m_Cde.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_TimingInNs.Y > 0)
                {
                    m_TimingInNs.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_PhaseInRad.Y > 0)
                {
                    m_PhaseInRad.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_TimingRef.Y > 0)
                {
                    m_TimingRef.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_PhaseRef.Y > 0)
                {
                    m_PhaseRef.DrawString(g, font, brush, m_AnnotOn);
                }
            }
        }

    }
}
