/*
 * Renders a scrollable text page of measurement results on a black control. The page has three
 * parts: summary values at the top, a table with one row per channel, and a five-column grid of
 * midamble shift values. The public setters store values into TextDisplay objects; the scalar
 * setters do this on the UI thread through SafeBeginInvoke. Scrolling is a single line offset,
 * m_offset. PagingUpdate changes it, and UpdateY moves every label and display up by m_offset
 * times 24 pixels from its unscrolled position. OnPaint then draws only the items whose Y is still
 * above zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.MeasCore;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// Green labels are fixed child controls for titles, colons and column headers. Values are
    /// drawn in white by OnPaint, so the labels and the painted text must be moved together
    /// whenever the scroll offset changes.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TdCdpResultDisplay5 : MetricsDisplayBase
    {

        #region||Constants
        /// <summary>
        /// Pixel size of one scroll step; m_offset counts in these units. It equals LINE_HEIGHT, so
        /// one step moves the page by exactly one text row.
        /// </summary>
        private static readonly int SCROLL_HEIGHT = 24; 
        private static readonly int LINE_HEIGHT = 24;
        /// <summary>
        /// Vertical gap between the last channel row and the midamble block.
        /// </summary>
        private static readonly int LINE_GAP = LINE_HEIGHT;
        private static readonly string MID_SHIFT_NUM_TITLE = "Number of Midamble Shift";
        private static readonly string MID_SHIFT_TITLE = "Midamble Shift (k) List";
        /// <summary>
        /// Y of the first channel row, one row below the dashed rule at 144 (144 + 24 = 168,
        /// rounded to 176).
        /// </summary>
        private static readonly int CHANNEL_LIST_START_Y = 176;
        #endregion

        #region||member
        /// <summary>
        /// Unscrolled Top of each label. Values repeat because labels on the same row share a Y,
        /// for example the title and its colon.
        /// </summary>
        private enum LABEL_ORG_Y
        {
            LABLE1_ORG_Y = 8, //Label1.Y Total Data Power on
            LABLE2_ORG_Y = 32, //Label2.Y Number of Active Channels
            LABLE3_ORG_Y = 56, //Label3.Y Peak CDE
            LABLE4_ORG_Y = 80, //Label4.Y Peak Active CDE
            LABLE5_ORG_Y = 8, //Label5.Y :
            LABLE6_ORG_Y = 32, //Label6.Y :
            LABLE7_ORG_Y = 56, //Label7.Y :
            LABLE8_ORG_Y = 80, //Label8.Y :
            LABLE9_ORG_Y = 120, //Label9.Y Code#
            LABLE10_ORG_Y = 120, //Label10.Y Abs CDP(dBm)
            LABLE11_ORG_Y = 120, //Label11.Y Rel CDP(dB)
            LABLE12_ORG_Y = 120, //Label12.Y CDE(dB)
            LABLE13_ORG_Y = 144, //Label13.Y ------
            LABLE14_ORG_Y = 80, //Label14.Y at
            LABLE15_ORG_Y = 56,                 //Label15.Y at
        }
        /// <summary>
        /// Unscrolled Y of each top-section value display; each matches the row of its title label.
        /// </summary>
        private enum TEXT_ORG_Y
        {
            TIMESLOT_ORG_Y = 8, //TiemSlot.Y
            TOTAL_POWER_ORG_Y = 8, //TotalPower.Y
            NUMBER_OF_ACT_CHAN_ORG_Y = 32, //NumberofActCHan.Y
            PEAK_CDE_ORG_Y = 56, //PeakCDE.Y
            PEAK_ACT_CDE_ORG_Y = 80, //PeakActCDE.Y
            PEAK_CDE_POS_ORG_Y = 56, //PeakCDEPOS
            PEAK_ACT_CDE_POS_ORG_Y = 80, //PeakACTCDEPOS
        }
        #endregion


        /// <summary>
        /// Both fonts belong to this control and are released in Dispose.
        /// </summary>
        private readonly Font m_titleFont;
        private readonly Font m_resultFont;
       
        private TextDisplay m_timeSlot;
        private TextDisplay m_totalPower;
        private TextDisplay m_numberOfActiveChannel;
        private TextDisplay m_peakCde;
        private TextDisplay m_peakActCde;
        private TextDisplay m_peakCdePos;
        private TextDisplay m_peakActCdePos;
        /// <summary>
        /// Null until the first SetChannelList; afterwards holds one row object per channel, in
        /// index order.
        /// </summary>
        private ChannelListResult[] m_channelListResult;
        private TextDisplay m_numberOfMidShiftTitle;
        private TextDisplay m_numberOfMidShift;
        private TextDisplay m_numberOfMidShiftColon;
        private TextDisplay m_midShiftTitle;
        private TextDisplay m_midShiftTitleColon;
        /// <summary>
        /// Null until MidShift is first set; one cell per midamble shift value.
        /// </summary>
        private MidShiftResult[] m_midShift;
        /// <summary>
        /// Y of the first midamble value row, kept current by UpdateY. The MidShift setter reads it
        /// when it creates or moves cells.
        /// </summary>
        private int m_midStartY;

        /// <summary>
        /// Number of rows the page is scrolled up; 0 shows the top. UpdataTotalLineNum and
        /// PagingUpdate keep it between 0 and m_totalLineNum - m_pageScroll + 1.
        /// </summary>
        private int m_offset;
        /// <summary>
        /// Content height in rows. It is 10 fixed rows plus the channel rows and the extra midamble
        /// rows; see UpdataTotalLineNum.
        /// </summary>
        private int m_totalLineNum;
        /// <summary>
        /// Number of rows that fit in the control, e.g. 360 / 24 = 15.
        /// </summary>
        private int m_pageScroll;

        private System.Windows.Forms.Label m_label1;
        private Label m_label2;
        private Label m_label3;
        private Label m_label4;
        private Label m_label5;
        private Label m_label6;
        private Label m_label7;
        private Label m_label8;
        private Label m_label9;
        private Label m_label10;
        private Label m_label11;
        private Label m_label12;
        private Label m_label13;
        private Label m_label15;
        private Label m_label14;
        private Label m_label16;
        private System.ComponentModel.Container components;

        /// <summary>
        /// InitializeComponent must run first, because InitializeTextDisplay ends with UpdateY,
        /// which moves the labels it creates.
        /// </summary>
        public TdCdpResultDisplay5()
        {
            InitializeComponent();
            InitializeTextDisplay();
            m_titleFont = new Font("Arial", 12.0f, FontStyle.Bold);
            m_resultFont = new Font("Arial", 12.0f, FontStyle.Regular);
            // Painting is done entirely in OnPaint with double buffering, which avoids flicker
            // when scrolling redraws the page.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // With m_offset still 0, these Tops are the unscrolled positions that UpdateY later
            // offsets.
            m_label1.Top = (int)LABEL_ORG_Y.LABLE1_ORG_Y;
            m_label2.Top = (int)LABEL_ORG_Y.LABLE2_ORG_Y;
            m_label3.Top = (int)LABEL_ORG_Y.LABLE3_ORG_Y;
            m_label4.Top = (int)LABEL_ORG_Y.LABLE4_ORG_Y;
            m_label5.Top = (int)LABEL_ORG_Y.LABLE5_ORG_Y;
            m_label6.Top = (int)LABEL_ORG_Y.LABLE6_ORG_Y;
            m_label7.Top = (int)LABEL_ORG_Y.LABLE7_ORG_Y;
            m_label8.Top = (int)LABEL_ORG_Y.LABLE8_ORG_Y;
            m_label9.Top = (int)LABEL_ORG_Y.LABLE9_ORG_Y;
            m_label10.Top = (int)LABEL_ORG_Y.LABLE10_ORG_Y;
            m_label11.Top = (int)LABEL_ORG_Y.LABLE11_ORG_Y;
            m_label12.Top = (int)LABEL_ORG_Y.LABLE12_ORG_Y;
            m_label13.Top = (int)LABEL_ORG_Y.LABLE13_ORG_Y;
            m_label14.Top = (int)LABEL_ORG_Y.LABLE14_ORG_Y;
            m_label15.Top = (int)LABEL_ORG_Y.LABLE15_ORG_Y;
            m_offset = 0;
            // Matches the fixed base count used by UpdataTotalLineNum before any data arrives.
            m_totalLineNum = 10;
            // Height here comes from the 702x360 size set in InitializeComponent, giving 15 rows.
            m_pageScroll = this.Height / SCROLL_HEIGHT;
        }

        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal are the owned fonts and designer components freed; the
            // base class is always called last.
            if (disposing)
            {
                m_titleFont.Dispose();
                m_resultFont.Dispose();
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the white value displays. X positions line up with the label columns, and Y
        /// values are unscrolled positions that UpdateY adjusts.
        /// </summary>
        private void InitializeTextDisplay()
        {
            //Display's x and y are initial absolute position.
            m_timeSlot = new TextDisplay("", "", 180, (int)TEXT_ORG_Y.TIMESLOT_ORG_Y);
            m_timeSlot.TextAlign = StringAlignment.Near;
            m_timeSlot.UseExternalFormat = true;
            m_timeSlot.FormatedString ="";

            // X 300 places the summary values to the right of the colon labels at 240.
            m_totalPower = new TextDisplay("", "dBm", 300, (int)TEXT_ORG_Y.TOTAL_POWER_ORG_Y);
            m_totalPower.TextAlign = StringAlignment.Near;
            m_totalPower.FormatType = "F2";
            m_numberOfActiveChannel = new TextDisplay("", "", 300, (int)TEXT_ORG_Y.NUMBER_OF_ACT_CHAN_ORG_Y);
            m_numberOfActiveChannel.TextAlign = StringAlignment.Near;
            m_numberOfActiveChannel.FormatType = "F0";
            m_peakCde = new TextDisplay("", "dB", 300, (int)TEXT_ORG_Y.PEAK_CDE_ORG_Y);
            m_peakCde.TextAlign = StringAlignment.Near;
            m_peakCde.FormatType = "F2";
            m_peakActCde = new TextDisplay("", "dB", 300, (int)TEXT_ORG_Y.PEAK_ACT_CDE_ORG_Y);
            m_peakActCde.TextAlign = StringAlignment.Near;
            m_peakActCde.FormatType = "F2";
            // X 436 starts right after the "at" labels (410 + 26 wide).
            m_peakCdePos = new TextDisplay("", "", 436, (int)TEXT_ORG_Y.PEAK_CDE_POS_ORG_Y);
            m_peakCdePos.TextAlign = StringAlignment.Near;
            m_peakCdePos.UseExternalFormat = true;
            m_peakCdePos.FormatedString = "";
            m_peakActCdePos = new TextDisplay("", "", 436, (int)TEXT_ORG_Y.PEAK_ACT_CDE_POS_ORG_Y);
            m_peakActCdePos.TextAlign = StringAlignment.Near;
            m_peakActCdePos.UseExternalFormat = true;
            m_peakActCdePos.FormatedString = "";
            
            // Initial Y assumes an empty channel list (176 + 24 = 200). UpdateY moves it below the
            // real list.
            m_numberOfMidShiftTitle = new TextDisplay("", "", 8, CHANNEL_LIST_START_Y + LINE_GAP);
            m_numberOfMidShiftTitle.TextAlign = StringAlignment.Near;
            m_numberOfMidShiftTitle.UseExternalFormat = true;
            m_numberOfMidShiftTitle.FormatedString = MID_SHIFT_NUM_TITLE;
            m_numberOfMidShift = new TextDisplay("", "", MidShiftResult.START_X, CHANNEL_LIST_START_Y + LINE_GAP);
            m_numberOfMidShift.TextAlign = StringAlignment.Near;
            m_numberOfMidShift.FormatType = "F0";
            // X 230 places the colon just left of MidShiftResult.START_X (240), where the count
            // and the grid values begin.
            m_numberOfMidShiftColon = new TextDisplay("", "", 570 - 340, CHANNEL_LIST_START_Y + LINE_GAP);
            m_numberOfMidShiftColon.TextAlign = StringAlignment.Near;
            m_numberOfMidShiftColon.UseExternalFormat = true;
            m_numberOfMidShiftColon.FormatedString = ":";
            m_midShiftTitle = new TextDisplay("", "", 8, CHANNEL_LIST_START_Y + LINE_GAP + LINE_HEIGHT);
            m_midShiftTitle.TextAlign = StringAlignment.Near;
            m_midShiftTitle.UseExternalFormat = true;
            m_midShiftTitle.FormatedString =  MID_SHIFT_TITLE;
            m_midShiftTitleColon = new TextDisplay("", "", 570 - 340, CHANNEL_LIST_START_Y + LINE_GAP + LINE_HEIGHT);
            m_midShiftTitleColon.TextAlign = StringAlignment.Near;
            m_midShiftTitleColon.UseExternalFormat = true;
            m_midShiftTitleColon.FormatedString = ":";
            // Applies the current offset so every display starts in a consistent position.
            UpdateY();
        }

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
            this.m_label15 = new System.Windows.Forms.Label();
            this.m_label14 = new System.Windows.Forms.Label();
            this.m_label16 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Green;
            this.m_label1.Location = new System.Drawing.Point(8, 8);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(168, 23);
            this.m_label1.TabIndex = 0;
            this.m_label1.Text = "Total Data Power on";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Green;
            this.m_label2.Location = new System.Drawing.Point(8, 32);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(226, 23);
            this.m_label2.TabIndex = 1;
            this.m_label2.Text = "Number of Active Channels";
            // 
            // m_label3
            // 
            this.m_label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label3.ForeColor = System.Drawing.Color.Green;
            this.m_label3.Location = new System.Drawing.Point(8, 56);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(184, 23);
            this.m_label3.TabIndex = 2;
            this.m_label3.Text = "Peak CDE";
            // 
            // m_label4
            // 
            this.m_label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label4.ForeColor = System.Drawing.Color.Green;
            this.m_label4.Location = new System.Drawing.Point(8, 80);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(184, 23);
            this.m_label4.TabIndex = 3;
            this.m_label4.Text = "Peak Active CDE";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(240, 8);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(16, 23);
            this.m_label5.TabIndex = 4;
            this.m_label5.Text = ":";
            // 
            // m_label6
            // 
            this.m_label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label6.ForeColor = System.Drawing.Color.Green;
            this.m_label6.Location = new System.Drawing.Point(240, 32);
            this.m_label6.Name = "m_label6";
            this.m_label6.Size = new System.Drawing.Size(16, 23);
            this.m_label6.TabIndex = 5;
            this.m_label6.Text = ":";
            // 
            // m_label7
            // 
            this.m_label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label7.ForeColor = System.Drawing.Color.Green;
            this.m_label7.Location = new System.Drawing.Point(240, 56);
            this.m_label7.Name = "m_label7";
            this.m_label7.Size = new System.Drawing.Size(16, 23);
            this.m_label7.TabIndex = 6;
            this.m_label7.Text = ":";
            // 
            // m_label8
            // 
            this.m_label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label8.ForeColor = System.Drawing.Color.Green;
            this.m_label8.Location = new System.Drawing.Point(240, 80);
            this.m_label8.Name = "m_label8";
            this.m_label8.Size = new System.Drawing.Size(16, 23);
            this.m_label8.TabIndex = 7;
            this.m_label8.Text = ":";
            // 
            // m_label9
            // 
            this.m_label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label9.ForeColor = System.Drawing.Color.Green;
            this.m_label9.Location = new System.Drawing.Point(8, 120);
            this.m_label9.Name = "m_label9";
            this.m_label9.Size = new System.Drawing.Size(72, 23);
            this.m_label9.TabIndex = 8;
            this.m_label9.Text = "Code#";
            // 
            // m_label10
            // 
            this.m_label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label10.ForeColor = System.Drawing.Color.Green;
            this.m_label10.Location = new System.Drawing.Point(128, 120);
            this.m_label10.Name = "m_label10";
            this.m_label10.Size = new System.Drawing.Size(128, 23);
            this.m_label10.TabIndex = 9;
            this.m_label10.Text = "Abs CDP(dBm)";
            // 
            // m_label11
            // 
            this.m_label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label11.ForeColor = System.Drawing.Color.Green;
            this.m_label11.Location = new System.Drawing.Point(304, 120);
            this.m_label11.Name = "m_label11";
            this.m_label11.Size = new System.Drawing.Size(112, 23);
            this.m_label11.TabIndex = 10;
            this.m_label11.Text = "Rel CDP(dB)";
            // 
            // m_label12
            // 
            this.m_label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label12.ForeColor = System.Drawing.Color.Green;
            this.m_label12.Location = new System.Drawing.Point(472, 120);
            this.m_label12.Name = "m_label12";
            this.m_label12.Size = new System.Drawing.Size(88, 23);
            this.m_label12.TabIndex = 11;
            this.m_label12.Text = "CDE(dB)";
            // 
            // m_label13
            // 
            this.m_label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label13.ForeColor = System.Drawing.Color.Green;
            this.m_label13.Location = new System.Drawing.Point(8, 144);
            this.m_label13.Name = "m_label13";
            this.m_label13.Size = new System.Drawing.Size(680, 23);
            this.m_label13.TabIndex = 12;
            this.m_label13.Text = "------------------------------------------------------------------------------------------------------------------------------------";
            // 
            // m_label15
            // 
            this.m_label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label15.ForeColor = System.Drawing.Color.Green;
            this.m_label15.Location = new System.Drawing.Point(410, 56);
            this.m_label15.Name = "m_label15";
            this.m_label15.Size = new System.Drawing.Size(26, 23);
            this.m_label15.TabIndex = 16;
            this.m_label15.Text = "at";
            // 
            // m_label14
            // 
            this.m_label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label14.ForeColor = System.Drawing.Color.Green;
            this.m_label14.Location = new System.Drawing.Point(410, 80);
            this.m_label14.Name = "m_label14";
            this.m_label14.Size = new System.Drawing.Size(26, 23);
            this.m_label14.TabIndex = 15;
            this.m_label14.Text = "at";
            // 
            // m_label16
            // 
            this.m_label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label16.ForeColor = System.Drawing.Color.Green;
            this.m_label16.Location = new System.Drawing.Point(597, 120);
            this.m_label16.Name = "m_label16";
            this.m_label16.Size = new System.Drawing.Size(91, 23);
            this.m_label16.TabIndex = 17;
            this.m_label16.Text = "Phase(°)";
            // 
            // TdCdpResultDisplay5
            // 
            this.BackColor = System.Drawing.Color.Black;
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
            this.Name = "TdCdpResultDisplay5";
            this.Size = new System.Drawing.Size(702, 360);
            this.ResumeLayout(false);

        }

        #region||OnPaint
        
        /// <summary>
        /// Draw order: summary values, channel rows, midamble titles and count, then the midamble
        /// grid. The dirty marker is drawn last, so it sits on top.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // Before the handle exists nothing is drawn, even though the base paint still runs.
            if (Created)
            {
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_timeSlot);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_totalPower);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_numberOfActiveChannel);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakCde);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakActCde);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakCdePos);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakActCdePos);
                // Skips the table until SetChannelList has supplied data.
                if (m_channelListResult != null)
                {
                    for (int i = 0; i < m_channelListResult.Length; i++)
                    {
                        m_channelListResult[i].Draw(e.Graphics, m_resultFont, WhiteBrush,AnnotationOn);
                    }
                }
                // Titles and colons use the bold font; the count uses the regular result font.
                this.DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_numberOfMidShiftTitle);
                this.DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_numberOfMidShiftColon);
                this.DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_numberOfMidShift);
                this.DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_midShiftTitle);
                this.DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_midShiftTitleColon);
                if (m_midShift != null)
                {
                    for (int i = 0; i < m_midShift.Length; i++)
                    {
                        m_midShift[i].Draw(e.Graphics, m_resultFont, WhiteBrush,AnnotationOn);
                    }
                }
                // The dirty marker and its font come from the base class. The font is created
                // lazily if it is still missing at paint time.
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new System.Drawing.Font("Arial", 30.0f); 
                    }
                    // Pinned near the right edge, e.g. 702 * 0.9 = 631, and 10 pixels down,
                    // regardless of the scroll offset.
                    m_dirtyMarker.X = (int)(this.Width * 0.9);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }
        #endregion
        #region||OnResize
        /// <summary>
        /// A resize jumps back to the top and recomputes how many rows fit. Positions are only
        /// updated once the control is created.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_offset = 0;
            m_pageScroll = this.Height / SCROLL_HEIGHT;
            if (Created)
            {
                this.UpdateY();
            }
        }
        #endregion
        #region||Paging
        /// <summary>
        /// Moves m_offset for a paging command and then repositions everything through UpdateY. The
        /// last reachable offset is m_totalLineNum - m_pageScroll + 1. Example with 30 rows and a
        /// 15-row page: Next from 0 gives 30 &lt;= 0 + 30, so it jumps to 16; Previous from 16
        /// gives 16 - 15 = 1.
        /// </summary>
        public void PagingUpdate(TdscdmaPagingEventArgs.PagingType pagingType)
        {
            switch (pagingType)
            {
                case TdscdmaPagingEventArgs.PagingType.Next:
                    // When all content fits on one page, no scrolling happens.
                    if (m_totalLineNum < m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_totalLineNum <= m_offset + 2 * m_pageScroll)
                    {
                        m_offset = m_totalLineNum - m_pageScroll + 1;
                    }
                    else
                    {
                        m_offset += m_pageScroll;
                    }
                    UpdateY();
                    break;
                case TdscdmaPagingEventArgs.PagingType.Previous:
                    if (m_totalLineNum <= m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_offset <= m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset -= m_pageScroll;
                    }
                    UpdateY();
                    break;
                case TdscdmaPagingEventArgs.PagingType.Scroll_Down:
                    if (m_totalLineNum < m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_totalLineNum <= m_offset + 1 + m_pageScroll)
                    {
                        m_offset = m_totalLineNum - m_pageScroll + 1;
                    }
                    else
                    {
                        m_offset++;
                    }
                    UpdateY();
                    break;
                case TdscdmaPagingEventArgs.PagingType.Scroll_Up:
                    if (m_totalLineNum <= m_pageScroll)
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
                case TdscdmaPagingEventArgs.PagingType.Home:
                    m_offset = 0;
                    UpdateY();
                    break;
                // Same end position as the clamped Next and Scroll_Down cases.
                case TdscdmaPagingEventArgs.PagingType.End:
                    if (m_totalLineNum < m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset = m_totalLineNum - m_pageScroll + 1;
                    }
                    UpdateY();
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region||SetTextDisplayvalue for window loadable measurement
        /// <summary>
        /// The scalar setters below queue their update to the UI thread, so a value may appear only
        /// after the posted call runs.
        /// </summary>
        public string TimeSlot
        {
            set
            {
                SetTextDisplayString(m_timeSlot, value);
            }
        }

        public double TotalPower
        {
            set
            {
                SetTextDisplayValue(m_totalPower, value);
            }
        }

        public double NumberOfActiveChannel
        {
            set
            {
                SetTextDisplayValue(m_numberOfActiveChannel, value);
            }
        }
        public double PeakCDE
        {
            set
            {
                SetTextDisplayValue(m_peakCde, value);
            }
        }
        public double PeakActCDE
        {
            set
            {
                SetTextDisplayValue(m_peakActCde, value);
            }
        }

        /// <summary>
        /// Builds text such as "S16(3)" from length 16 and code 3. A negative-infinity input shows
        /// as "---", e.g. "S---(---)". F0 rounds to whole numbers.
        /// </summary>
        public void SetPeakCdePos(double code, double length)
        {
            string peakCdePos = "S";
            if (length != double.NegativeInfinity)
            {
                peakCdePos += length.ToString("F0");
            }
            else
            {
                peakCdePos += "---";
            }
            peakCdePos += "(";
            if (code != double.NegativeInfinity)
            {
                peakCdePos += code.ToString("F0");
                peakCdePos += ")";
            }
            else
            {
                peakCdePos += "---";
                peakCdePos += ")";
            }
            SetTextDisplayString(m_peakCdePos, peakCdePos);
        }
        /// <summary>
        /// Same format as SetPeakCdePos, but written to the peak active CDE display.
        /// </summary>
        public void SetPeakActCdePos(double code, double length)
        {
            string peakCdePos = "S";
            if (length != double.NegativeInfinity)
            {
                peakCdePos += length.ToString("F0");
            }
            else
            {
                peakCdePos += "---";
            }
            peakCdePos += "(";
            if (code != double.NegativeInfinity)
            {
                peakCdePos += code.ToString("F0");
                peakCdePos += ")";
            }
            else
            {
                peakCdePos += "---";
                peakCdePos += ")";
            }
            SetTextDisplayString(m_peakActCdePos, peakCdePos);
        }
        /// <summary>
        /// The arrays are parallel. The row count comes from level, so every other array, including
        /// phaseShift when phase is enabled, must be at least that long. Rows are reused when the
        /// count is unchanged and all rebuilt when it changes. Unlike the scalar setters, this
        /// writes to the rows directly rather than through SafeBeginInvoke.
        /// </summary>
        public void SetChannelList(double[] level, double[] index
                                 , double[] cdpInDbm, double[] cdpInDb
                                 , double[] cdeInDb, double[]phaseShift, bool phaseDisable)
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
                    // A row's cells end up at StartY + 24 * i, so StartY already includes the
                    // scroll shift.
                    m_channelListResult[i]
                        = new ChannelListResult(i, CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT);
                }
                else
                {
                    m_channelListResult[i].Index = i;
                    m_channelListResult[i].StartY = CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT;
                }
                // level and index are truncated to int before being formatted as
                // "S<level>(<index>)".
                m_channelListResult[i].SetCode((int)level[i], (int)index[i]);
                m_channelListResult[i].CdpInDbm = cdpInDbm[i];
                m_channelListResult[i].CdpInDb = cdpInDb[i];
                m_channelListResult[i].CdeInDb = cdeInDb[i];
                // When phase is disabled, NaN is stored in place of the phase value for every row.
                if (phaseDisable)
                {
                    m_channelListResult[i].Phase = double.NaN;
                }
                else
                {
                    m_channelListResult[i].Phase = phaseShift[i];
                }
                
            }
            // The line count is updated first because it may clamp m_offset. UpdateY then uses the
            // clamped offset and moves the midamble block below the new list length.
            UpdataTotalLineNum();
            UpdateY();
        }
        public double NumOfMidShift
        {
            set
            {
                SetTextDisplayValue(m_numberOfMidShift, value);
            }
        }
        /// <summary>
        /// New cells take their StartY from m_midStartY, which reflects the channel list length as
        /// of the last UpdateY. Cells are rebuilt whenever the value count changes.
        /// </summary>
        public double[] MidShift
        {
            set
            {
                int length = value.Length;
                if (m_midShift == null || m_midShift.Length != length)
                {
                    m_midShift = new MidShiftResult[length];
                }
                for (int i = 0; i < length; i++)
                {
                    if (m_midShift[i] == null)
                    {
                        m_midShift[i]
                            = new MidShiftResult(i, m_midStartY, value[i]);
                    }
                    else
                    {
                        m_midShift[i].Index = i;
                        m_midShift[i].StartY = m_midStartY;
                        m_midShift[i].MidShift = value[i];
                    }
                }
                // Recounts the rows so that paging limits include the midamble grid height.
                this.UpdataTotalLineNum();
            }
        }
        #endregion
        #region||helper
        /// <summary>
        /// Wrapper for marshalling Value or FormattedString call to UI thread
        /// </summary>
        /// <param name="t">TextDisplay object</param>
        /// <param name="d">Value to set t's Value accessor to</param>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            // The delegate captures t and d and runs later on the UI thread, so the caller returns
            // before Value changes.
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                t.Value = d;
            }));
        }
        /// <summary>
        /// Same queued pattern as SetTextDisplayValue, but sets the preformatted text instead of a
        /// numeric value.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                t.FormatedString = d;
            }));
        }
        /// <summary>
        /// Items scrolled to Y &lt;= 0 are skipped, so a partly hidden top row is not drawn. Items
        /// below the bottom are still drawn, and the control clips them.
        /// </summary>
        private void DrawAvailableText (Graphics graphics, Font font,
                                        Brush brush, TextDisplay textDisplay)
        {
            if (textDisplay.Y >0)
            {
        textDisplay.DrawString(graphics, font, brush, AnnotationOn);
            }
        }
        /// <summary>
        /// Every position is its unscrolled Y minus m_offset * 24. For example, with offset 2,
        /// label 1 goes from 8 to 8 - 48 = -40 and is hidden. The midamble block also shifts down
        /// by 24 pixels per channel row.
        /// </summary>
        private void UpdateY()
        {
            int channelListLength=0;
                #region||top information
            //Main UpdateMethod-----------------------------------------------------lable
            m_label1.Top = (int)LABEL_ORG_Y.LABLE1_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label2.Top = (int)LABEL_ORG_Y.LABLE2_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label3.Top = (int)LABEL_ORG_Y.LABLE3_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label4.Top = (int)LABEL_ORG_Y.LABLE4_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label5.Top = (int)LABEL_ORG_Y.LABLE5_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label6.Top = (int)LABEL_ORG_Y.LABLE6_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label7.Top = (int)LABEL_ORG_Y.LABLE7_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label8.Top = (int)LABEL_ORG_Y.LABLE8_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label9.Top = (int)LABEL_ORG_Y.LABLE9_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label10.Top = (int)LABEL_ORG_Y.LABLE10_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label11.Top = (int)LABEL_ORG_Y.LABLE11_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label12.Top = (int)LABEL_ORG_Y.LABLE12_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label13.Top = (int)LABEL_ORG_Y.LABLE13_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label14.Top = (int)LABEL_ORG_Y.LABLE14_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_label15.Top = (int)LABEL_ORG_Y.LABLE15_ORG_Y - m_offset * SCROLL_HEIGHT;
            // Label 16 is the Phase header, so it shares the header row value (120) with the CDE
            // header.
            m_label16.Top = (int)LABEL_ORG_Y.LABLE12_ORG_Y - m_offset * SCROLL_HEIGHT;
            if (m_channelListResult != null)
            {
                channelListLength = m_channelListResult.Length;
                for (int i = 0; i < m_channelListResult.Length; i++)
                {
                    // Each row adds its own index * 24 to this start.
                    m_channelListResult[i].StartY = CHANNEL_LIST_START_Y - m_offset * SCROLL_HEIGHT;
                }
            }
            #endregion
            #region||TextDisplay to calc.UpdateYvalue and m_lable to UpdateY
            //TextDisplay part------------------------------------------------display
            m_timeSlot.Y = (int)TEXT_ORG_Y.TIMESLOT_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_totalPower.Y = (int)TEXT_ORG_Y.TOTAL_POWER_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_numberOfActiveChannel.Y = (int)TEXT_ORG_Y.NUMBER_OF_ACT_CHAN_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_peakCde.Y = (int)TEXT_ORG_Y.PEAK_CDE_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_peakActCde.Y = (int)TEXT_ORG_Y.PEAK_ACT_CDE_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_peakCdePos.Y = (int)TEXT_ORG_Y.PEAK_CDE_POS_ORG_Y - m_offset * SCROLL_HEIGHT;
            m_peakActCdePos.Y = (int)TEXT_ORG_Y.PEAK_ACT_CDE_POS_ORG_Y - m_offset * SCROLL_HEIGHT;

            // Example with 4 channels and offset 0: 176 + 24 * 4 + 24 = 296 for the count row.
            m_numberOfMidShiftTitle.Y = CHANNEL_LIST_START_Y + ChannelListResult.LINE_HEIGHT * channelListLength
                                        + LINE_GAP - m_offset * SCROLL_HEIGHT;
            m_numberOfMidShift.Y = CHANNEL_LIST_START_Y + ChannelListResult.LINE_HEIGHT * channelListLength
                                   + LINE_GAP - m_offset * SCROLL_HEIGHT;
            m_numberOfMidShiftColon.Y = CHANNEL_LIST_START_Y + ChannelListResult.LINE_HEIGHT * channelListLength
                                        + LINE_GAP - m_offset * SCROLL_HEIGHT;
            // One row below the count row, e.g. 320 in the same example.
            m_midShiftTitle.Y = CHANNEL_LIST_START_Y + ChannelListResult.LINE_HEIGHT * channelListLength
                                + LINE_GAP + LINE_HEIGHT - m_offset * SCROLL_HEIGHT;
            m_midShiftTitleColon.Y = CHANNEL_LIST_START_Y + ChannelListResult.LINE_HEIGHT * channelListLength
                                     + LINE_GAP + LINE_HEIGHT - m_offset * SCROLL_HEIGHT;
            // The first grid row shares the Y of the "Midamble Shift (k) List" title, so values
            // start on the title line at X 240.
            m_midStartY = CHANNEL_LIST_START_Y + ChannelListResult.LINE_HEIGHT * channelListLength
                          + LINE_GAP + LINE_HEIGHT - m_offset * SCROLL_HEIGHT;
            if (m_midShift != null)
            {
                for (int i = 0; i < m_midShift.Length; i++)
                {
                    m_midShift[i].StartY = m_midStartY;
                }
            }
            #endregion
        }
        /// <summary>
        /// Computes total content rows and then clamps m_offset so that it never passes the new end
        /// position.
        /// </summary>
        private void UpdataTotalLineNum()
        {
            m_totalLineNum = 10;
            if (m_channelListResult != null)
            {
                m_totalLineNum += m_channelListResult.Length;
            }
            if (m_midShift != null)
            {
                //if tails is exist,then -1 
                //MidShiftList's line num is (midshiftnum-1)/column +1 +1
                //so  devide 5,then ceil(converted to int)
                m_totalLineNum += (m_midShift.Length - 1) / MidShiftResult.COLUMN_NUM;
            }
            // If everything now fits on one page, the view returns to the top.
            if (m_totalLineNum < m_pageScroll)
            {
                m_offset = 0;
            }
            else if (m_offset > m_totalLineNum-m_pageScroll + 1)
            {
                m_offset = m_totalLineNum-m_pageScroll + 1;
            }
        }
        #endregion
        #region||member class
        /// <summary>
        /// One row of the channel table: five displays on a shared Y of starty + 24 * index, with X
        /// positions matching the green header labels.
        /// </summary>
        private class ChannelListResult
        {
            /// <summary>
            /// Public because UpdateY uses it to work out how tall the whole table is.
            /// </summary>
            public static readonly int LINE_HEIGHT = 24;
            private static readonly int CODE_X = 8;
            /// <summary>
            /// Column X values equal the header label Left positions (128, 304, 472, 597).
            /// </summary>
            private static readonly int CDPDBM_X = 128;
            private static readonly int CDPDB_X = 304;
            private static readonly int CDEDB_X = 472; 
            private static readonly int PHASE_X = 597;

            private readonly TextDisplay m_code;
            private readonly TextDisplay m_cdpInDbm;
            private readonly TextDisplay m_cdpInDb;
            private readonly TextDisplay m_cdeInDb;
            private readonly TextDisplay m_phaseShift;

            private int m_index;
            private int m_starty;
            public ChannelListResult(int index, int starty)
            {
                m_index = index;
                m_starty = starty;

                // The code column uses preformatted text from SetCode; the numeric columns use F2
                // formatting.
                m_code = new TextDisplay("", "", CODE_X, m_starty + LINE_HEIGHT * m_index);
                m_code.TextAlign = StringAlignment.Near;
                m_code.UseExternalFormat = true;
                m_code.FormatedString = "";
                m_cdpInDbm = new TextDisplay("", "", CDPDBM_X, m_starty + LINE_HEIGHT * m_index);
                m_cdpInDbm.TextAlign = StringAlignment.Near;
                m_cdpInDbm.FormatType = "F2";
                m_cdpInDb = new TextDisplay("", "", CDPDB_X, m_starty + LINE_HEIGHT * m_index);
                m_cdpInDb.TextAlign = StringAlignment.Near;
                m_cdpInDb.FormatType = "F2";
                m_cdeInDb = new TextDisplay("", "", CDEDB_X, m_starty + LINE_HEIGHT * m_index);
                m_cdeInDb.TextAlign = StringAlignment.Near;
                m_cdeInDb.FormatType = "F2";
                m_phaseShift = new TextDisplay("", "", PHASE_X, m_starty + LINE_HEIGHT * m_index);
                m_phaseShift.TextAlign = StringAlignment.Near;
                m_phaseShift.FormatType = "F2";
            }

            /// <summary>
            /// Example: level 16 and index 3 give "S16(3)".
            /// </summary>
            public void SetCode(int level,int index)
            {
                string tmpCode = "S";
                tmpCode += level;
                tmpCode += "(";
                tmpCode += index;
                tmpCode += ")";
                m_code.FormatedString = tmpCode;
            }
            /// <summary>
            /// Each cell is checked on its own against Y &gt; 0, which matches the outer
            /// DrawAvailableText rule.
            /// </summary>
            public void Draw(Graphics g, Font font, Brush brush,bool m_AnnotOn)
            {
                if (m_code.Y > 0)
                {
                    m_code.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_cdpInDbm.Y > 0)
                {
                    m_cdpInDbm.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_cdpInDb.Y > 0)
                {
                    m_cdpInDb.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_cdeInDb.Y > 0)
                {
                    m_cdeInDb.DrawString(g, font, brush, m_AnnotOn);
                }
                if (m_phaseShift.Y > 0)
                {
                    m_phaseShift.DrawString(g, font, brush, m_AnnotOn);
                }
            }

            public double CdpInDbm
            {
                set
                {
                    m_cdpInDbm.Value = value;
                }
            }
            public double CdpInDb
            {
                set
                {
                    m_cdpInDb.Value = value;
                }
            }
            public double CdeInDb
            {
                set
                {
                    m_cdeInDb.Value = value;
                }
            }
            public double Phase
            {
                set
                {
                    m_phaseShift.Value = value;
                }
            }
            /// <summary>
            /// Changing the row position recomputes Y for all five cells with the current start.
            /// </summary>
            public int Index
            {
                set
                {
                    m_index = value;
                    m_code.Y = m_starty + LINE_HEIGHT * m_index;
                    m_cdpInDbm.Y = m_starty + LINE_HEIGHT * m_index;
                    m_cdpInDb.Y = m_starty + LINE_HEIGHT * m_index;
                    m_cdeInDb.Y = m_starty + LINE_HEIGHT * m_index;
                    m_phaseShift.Y = m_starty + LINE_HEIGHT * m_index;
                }
            }
            /// <summary>
            /// Called by UpdateY on every scroll; keeps the stored index and moves all five cells.
            /// </summary>
            public int StartY
            {
                set
                {
                    m_starty = value;
                    m_code.Y = m_starty + LINE_HEIGHT * m_index;
                    m_cdpInDbm.Y = m_starty + LINE_HEIGHT * m_index;
                    m_cdpInDb.Y = m_starty + LINE_HEIGHT * m_index;
                    m_cdeInDb.Y = m_starty + LINE_HEIGHT * m_index;
                    m_phaseShift.Y = m_starty + LINE_HEIGHT * m_index;
                }
            }
        }
        /// <summary>
        /// One cell of the midamble grid, arranged five across. X = 240 + (index % 5) * 70 and Y =
        /// startY + (index / 5) * 24; for index 7 that is X 380 on the second row.
        /// </summary>
        private class MidShiftResult
        {
            public static readonly int COLUMN_NUM = 5;
            public static readonly int LINE_HEIGHT = 24;
            /// <summary>
            /// 10 pixels to the right of the colon display at X 230.
            /// </summary>
            public static readonly int START_X = 230+10;
            private static readonly int SPAN_WIDTH = 70;
            private static readonly int DIGITS_NUM = 5;

            private readonly TextDisplay m_midShiftResult;

            private int m_index;
            private int m_startY;
            private double m_value;

            /// <summary>
            /// The fields must be set before CalculateX and CalculateY run, since both read m_index
            /// and m_startY.
            /// </summary>
            public MidShiftResult(int index, int starty, double shift)
            {
                m_index = index;
                m_startY = starty;
                m_value = shift;
                m_midShiftResult = new TextDisplay("", "", CalculateX(), CalculateY());
                m_midShiftResult.TextAlign = StringAlignment.Near;
                m_midShiftResult.UseExternalFormat = true;
                CreateString();
            }

            private int CalculateX()
            {
                int seat = m_index % COLUMN_NUM;
                int x = START_X + seat * SPAN_WIDTH;
                return x;
            }
            private int CalculateY()
            {
                int level = m_index / COLUMN_NUM;
                int y = m_startY + level * LINE_HEIGHT;
                return y;
            }
            /// <summary>
            /// Pads each value to a five-character field after an "m" prefix and a leading space.
            /// Value 3 has 1 digit and becomes " m3   "; 12 becomes " m12  ". Values of 10000 or
            /// more become " *****". Values below 1 count as one digit and are truncated by the int
            /// cast, so 0.5 shows as "m0".
            /// </summary>
            private void CreateString()
            {
                int digits;
                string str = "";
                if (m_value < 1)
                {
                    digits = 1;
                }
                else
                {
                    // Digit count from log10, e.g. floor(log10(250)) + 1 = 3.
                    digits = (int)Math.Floor(Math.Log10(m_value)) + 1;
                }
                if (digits >= DIGITS_NUM)
                {
                    for (int j = 0; j < DIGITS_NUM; j++)
                    {
                        str += "*";
                    }
                }
                else
                {
                    str += "m";
                    str += (int)m_value;
                    // Adds DIGITS_NUM - digits - 1 spaces, so the text before the leading space is
                    // always five characters long.
                    for (int j = 0; j < DIGITS_NUM - digits - 1; j++)
                    {
                        str += " ";
                    }
                }
                m_midShiftResult.FormatedString = " " + str;
            }
            public void Draw(Graphics g, Font font, Brush brush, bool m_AnnotOn)
            {

                // Same Y > 0 visibility rule as the other painted text.
                if (m_midShiftResult.Y > 0)
                {
                    m_midShiftResult.DrawString(g, font, brush, m_AnnotOn);
                }
            }

            /// <summary>
            /// The index decides both column and row, so X and Y are both recomputed.
            /// </summary>
            public int Index
            {
                set
                {
                    m_index = value;
                    m_midShiftResult.X = CalculateX();
                    m_midShiftResult.Y = CalculateY();
                }
            }
            /// <summary>
            /// The start row only affects Y; the column is unchanged.
            /// </summary>
            public int StartY
            {
                set
                {
                    m_startY = value;
                    m_midShiftResult.Y = CalculateY();
                }
            }
            /// <summary>
            /// Rebuilds the padded display text immediately from the new value.
            /// </summary>
            public double MidShift
            {
                set
                {
                    m_value = value;
                    CreateString();
                }
            }
        }
        #endregion
    }
}
