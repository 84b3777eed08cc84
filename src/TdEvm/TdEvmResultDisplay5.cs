/*
 * Shows TD-EVM results as a scrollable panel. Green WinForms labels carry the titles and column
 * headers, and OnPaint draws the values from TextDisplay objects. Callers push data through the
 * write-only properties, SetPeakCdePos, SetPeakActCdePos, SetChannelList and MidShift. Single
 * values and strings are handed to ControlsHelper.SafeBeginInvoke as delegates rather than written
 * inline. Scrolling is one shared line count, m_offset, which UpdateY subtracts in 24-pixel steps
 * from every label and text position; PagingUpdate moves it, and UpdataTotalLineNum clamps it to
 * the content length. Channel rows start at CHANNEL_LIST_START_Y, and the midamble shift block
 * sits just below the last channel row, five values per line.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Misc;
#endregion

namespace Agilent.SA.Measurements.TdEvm
{
    /// <summary>
    /// Display for X-Series TD-EVM Display
    /// </summary>
    [DesignerCategory("")]
    public class TdEvmResultDisplay5 : MetricsDisplayBase
    {
        #region '列挙体'

        /// <summary>
        /// ラベルのY座標
        /// </summary>
        private enum LABEL_ORG_Y : int
        {
            /// <summary> Total Data Power on </summary>
            LABLE1_ORG_Y = 8,
            /// <summary> Nunber of Active Channels </summary>
            LABLE2_ORG_Y = 32,
            /// <summary> Peak CDE </summary>
            LABLE3_ORG_Y = 56, 
            /// <summary> Peak Active CDE </summary>
            LABLE4_ORG_Y = 80,
            /// <summary> : </summary>
            LABLE5_ORG_Y = 8, 
            /// <summary> : </summary>
            LABLE6_ORG_Y = 32,
            /// <summary> : </summary>
            LABLE7_ORG_Y = 56,
            /// <summary> : </summary>
            LABLE8_ORG_Y = 80,
            /// <summary> Code# </summary>
            LABLE9_ORG_Y = 120,
            /// <summary> Abs CDP(dBm) </summary>
            LABLE10_ORG_Y = 120, 
            /// <summary> Rel CDP(dB) </summary>
            LABLE11_ORG_Y = 120, 
            /// <summary> CDE(dB) </summary>
            LABLE12_ORG_Y = 120,
            /// <summary> ----------- </summary>
            LABLE13_ORG_Y = 144,
            /// <summary> at </summary>
            LABLE14_ORG_Y = 80,
            /// <summary> at </summary>
            LABLE15_ORG_Y = 56,
        }

        /// <summary>
        /// テキストのY座標
        /// </summary>
        private enum TEXT_ORG_Y : int
        {
            /// <summary> Time Slot </summary>
            TIMESLOT_ORG_Y = 8,
            /// <summary> Total Power(dBm) </summary>
            TOTAL_POWER_ORG_Y = 8,
            /// <summary> Number of Active Channg </summary>
            NUMBER_OF_ACT_CHAN_ORG_Y = 32,
            /// <summary> Peak CDE </summary>
            PEAK_CDE_ORG_Y = 56,
            /// Peak Active CDE 
            PEAK_ACT_CDE_ORG_Y = 80,
            /// Peak CDE pos 
            PEAK_CDE_POS_ORG_Y = 56,
            /// Peak Active CDE pos 
            PEAK_ACT_CDE_POS_ORG_Y = 80,
        }

        #endregion

        #region '定数'
        /// <summary> 縦スクロール幅 </summary>
        private static readonly int SCROLL_HEIGHT = 24;
        /// <summary> ページスクロール量(文字数) </summary>
        private static readonly int PAGE_SCROLL = 13;
        /// <summary> ページスクロール幅 </summary>
        private static readonly int PAGE_HEIGHT = SCROLL_HEIGHT * PAGE_SCROLL;

        /// <summary> 文字列の高さ </summary>
        private static readonly int LINE_HEIGHT = 24;
        /// <summary> NumberOfMidamble テキストとリストの行間隔 </summary>
        private static readonly int LINE_GAP = LINE_HEIGHT;

        /// <summary>Number of Midamble Shift Title</summary>
        private static readonly string MID_SHIFT_NUM_TITLE = "Number of Midamble Shift";
        /// <summary>Midamble Shift(k) List Title</summary>
        private static readonly string MID_SHIFT_TITLE = "Midamble Shift (k) List";
        /// <summary> チャンネルリスト開始Y座標 </summary>
        private static readonly int CHANNEL_LIST_START_Y = 176;
        #endregion


        #region '変数'
        /// <summary>
        /// Bold font for the midamble titles and colons, and regular font for every value; both are
        /// passed to the draw calls in OnPaint.
        /// </summary>
        private System.Drawing.Font m_titleFont;
        private System.Drawing.Font m_resultFont;

        /// <summary>
        /// Free-form time slot text, drawn at X 180 on the first line. It is fed a ready string,
        /// not a number.
        /// </summary>
        private TextDisplay m_timeSlot;
        private TextDisplay m_totalPower;
        private TextDisplay m_numberOfActiveChannel;
        private TextDisplay m_peakCde;
        private TextDisplay m_peakActCde;
        /// <summary>
        /// The two position strings sit at X 436, right after the "at" labels, on the Peak CDE and
        /// Peak Active CDE lines.
        /// </summary>
        private TextDisplay m_peakCdePos;
        private TextDisplay m_peakActCdePos;
        /// <summary>
        /// One entry per channel row. It stays null until SetChannelList runs, and it is rebuilt
        /// only when the row count changes.
        /// </summary>
        private ChannelListResult[] m_channelListResult = null;

        /// <summary>
        /// Midamble header items. UpdateY moves them so that they always sit one gap below the last
        /// channel row.
        /// </summary>
        private TextDisplay m_numberOfMidShiftTitle;
        private TextDisplay m_numberOfMidShift;
        private TextDisplay m_numberOfMidShiftColon;
        private TextDisplay m_midShiftTitle;
        private TextDisplay m_midShiftTitleColon;
        /// <summary>
        /// One entry per midamble shift value. It stays null until the MidShift setter runs.
        /// </summary>
        private MidShiftResult[] m_midShift = null;
        /// <summary>
        /// Y of the first line of midamble values, as last computed by UpdateY. The MidShift setter
        /// uses it to place new or reused entries.
        /// </summary>
        private int m_midStartY;
        #endregion

        #region '表示制御用'
        /// <summary>
        /// Number of 24-pixel lines the whole panel is scrolled up. Zero shows the top.
        /// </summary>
        private int m_offset;
        /// <summary>
        /// Content length in lines: 10 for the fixed area, plus channel rows, plus extra midamble
        /// lines. PagingUpdate and UpdataTotalLineNum compare it with m_pageScroll.
        /// </summary>
        private int m_totalLineNum;
        /// <summary>
        /// Number of whole 24-pixel lines that fit in the current height. The constructor and
        /// OnResize recompute it.
        /// </summary>
        private int m_pageScroll;
        #endregion

        #region コントロール
        /// <summary>
        /// Fixed-text labels for titles, colons, "at" and column headers. Their Top values are
        /// rewritten by UpdateY so that they scroll with the drawn values.
        /// </summary>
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
        private System.Windows.Forms.Label m_label12;
        private System.Windows.Forms.Label m_label13;
        private System.Windows.Forms.Label m_label14;
        private System.Windows.Forms.Label m_label15;
        private System.Windows.Forms.Label m_label16;
        private System.ComponentModel.Container components;
        #endregion
        /// <summary>
        /// InitializeComponent must run first, because InitializeTextDisplay ends with UpdateY,
        /// which writes the Top of every label.
        /// </summary>
        public TdEvmResultDisplay5()
        {
            InitializeComponent();

            InitializeTextDisplay();

            // Painting is done by this control's OnPaint into an off-screen buffer, with no
            // separate background erase, so repeated value updates do not flicker.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            m_titleFont = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            m_resultFont = new System.Drawing.Font("Arial", 12, FontStyle.Regular);

            // Puts the labels at their unscrolled positions from LABEL_ORG_Y. These are the same
            // bases UpdateY subtracts the offset from.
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

            // Starts at the top with only the fixed area counted. With the 360-pixel height set in
            // InitializeComponent, m_pageScroll becomes 360 / 24 = 15 lines.
            m_offset = 0;
            m_totalLineNum = 10;                            // TD EVM のElement 数は10 から。
            m_pageScroll = this.Height / SCROLL_HEIGHT;
        }

        /// <summary>
        /// Disposes the component container when there is one, then lets the base class release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region '初期化処理'

        /// <summary>
        /// テキストの初期化
        /// </summary>
        private void InitializeTextDisplay()
        {
            // The third and fourth arguments are the X and Y of the text. Items with
            // UseExternalFormat are fed ready strings through FormatedString, while the rest are
            // fed numbers through Value and formatted by FormatType.
            m_timeSlot = new TextDisplay("", "",		180, (int)TEXT_ORG_Y.TIMESLOT_ORG_Y, 0, 0);
            m_timeSlot.TextAlign = StringAlignment.Near;
            m_timeSlot.UseExternalFormat = true;
            m_timeSlot.FormatedString = "";

            m_totalPower = new TextDisplay("", "dBm",		300, (int)TEXT_ORG_Y.TOTAL_POWER_ORG_Y, 0, 0);
            m_totalPower.TextAlign = StringAlignment.Near;
            m_totalPower.FormatType = "F2";

            m_numberOfActiveChannel	= new TextDisplay("", "",		300, (int)TEXT_ORG_Y.NUMBER_OF_ACT_CHAN_ORG_Y, 0, 0);
            m_numberOfActiveChannel.TextAlign = StringAlignment.Near;
            m_numberOfActiveChannel.FormatType = "F0";

            m_peakCde = new TextDisplay("", "dB",		300, (int)TEXT_ORG_Y.PEAK_CDE_ORG_Y, 0, 0);
            m_peakCde.TextAlign = StringAlignment.Near;
            m_peakCde.FormatType = "F2";

            m_peakActCde = new TextDisplay("", "dB",		300, (int)TEXT_ORG_Y.PEAK_ACT_CDE_ORG_Y, 0, 0);
            m_peakActCde.TextAlign = StringAlignment.Near;
            m_peakActCde.FormatType = "F2";

            m_peakCdePos = new TextDisplay("", "",			436, (int)TEXT_ORG_Y.PEAK_CDE_POS_ORG_Y, 0, 0);
            m_peakCdePos.TextAlign = StringAlignment.Near;
            m_peakCdePos.UseExternalFormat = true;
            m_peakCdePos.FormatedString = "";

            m_peakActCdePos = new TextDisplay("", "",			436, (int)TEXT_ORG_Y.PEAK_ACT_CDE_POS_ORG_Y, 0, 0);
            m_peakActCdePos.TextAlign = StringAlignment.Near;
            m_peakActCdePos.UseExternalFormat = true;
            m_peakActCdePos.FormatedString = "";

            // These Y values assume an empty channel list (176 + 24 = 200). UpdateY recomputes
            // them from the real row count.
            m_numberOfMidShiftTitle = new TextDisplay("", "",		8, CHANNEL_LIST_START_Y + LINE_GAP, 0, 0);
            m_numberOfMidShiftTitle.TextAlign = StringAlignment.Near;
            m_numberOfMidShiftTitle.UseExternalFormat = true;
            m_numberOfMidShiftTitle.FormatedString = MID_SHIFT_NUM_TITLE;

            // The count is placed at MidShiftResult.START_X, so it lines up with the first column
            // of the midamble value grid below it.
            m_numberOfMidShift = new TextDisplay("", "",		MidShiftResult.START_X, CHANNEL_LIST_START_Y + LINE_GAP, 0, 0);
            m_numberOfMidShift.TextAlign = StringAlignment.Near;
            m_numberOfMidShift.FormatType = "F0";

            m_numberOfMidShiftColon = new TextDisplay("", "",		230, CHANNEL_LIST_START_Y + LINE_GAP, 0, 0);
            m_numberOfMidShiftColon.TextAlign = StringAlignment.Near;
            m_numberOfMidShiftColon.UseExternalFormat = true;
            m_numberOfMidShiftColon.FormatedString = ":";

            m_midShiftTitle = new TextDisplay("", "",		8, CHANNEL_LIST_START_Y + LINE_GAP + LINE_HEIGHT, 0, 0);
            m_midShiftTitle.TextAlign = StringAlignment.Near;
            m_midShiftTitle.UseExternalFormat = true;
            m_midShiftTitle.FormatedString = MID_SHIFT_TITLE;

            m_midShiftTitleColon = new TextDisplay("", "",		230, CHANNEL_LIST_START_Y + LINE_GAP + LINE_HEIGHT, 0, 0);
            m_midShiftTitleColon.TextAlign = StringAlignment.Near;
            m_midShiftTitleColon.UseExternalFormat = true;
            m_midShiftTitleColon.FormatedString = ":";
            // Applies the current offset, which is zero here, and sets m_midStartY. With no
            // channels the midamble list starts at 176 + 24 + 24 = 224.
            UpdateY();
        }

        /// <summary>
        /// 部品の初期化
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
            this.m_label13.Size = new System.Drawing.Size(694, 23);
            this.m_label13.TabIndex = 12;
            this.m_label13.Text = "------------------------------------------------------------------------------------------------------------------------------------";
            // 
            // m_label14
            // 
            this.m_label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label14.ForeColor = System.Drawing.Color.Green;
            this.m_label14.Location = new System.Drawing.Point(410, 80);
            this.m_label14.Name = "m_label14";
            this.m_label14.Size = new System.Drawing.Size(26, 23);
            this.m_label14.TabIndex = 13;
            this.m_label14.Text = "at";
            // 
            // m_label15
            // 
            this.m_label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label15.ForeColor = System.Drawing.Color.Green;
            this.m_label15.Location = new System.Drawing.Point(410, 56);
            this.m_label15.Name = "m_label15";
            this.m_label15.Size = new System.Drawing.Size(26, 23);
            this.m_label15.TabIndex = 14;
            this.m_label15.Text = "at";
            // 
            // m_label16
            // 
            this.m_label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label16.ForeColor = System.Drawing.Color.Green;
            this.m_label16.Location = new System.Drawing.Point(597, 120);
            this.m_label16.Name = "m_label16";
            this.m_label16.Size = new System.Drawing.Size(91, 23);
            this.m_label16.TabIndex = 15;
            this.m_label16.Text = "Phase(°)";
            // 
            // TdEvmResultDisplay5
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
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30f);
            this.Name = "TdEvmResultDisplay5";
            this.Size = new System.Drawing.Size(728, 360);
            this.ResumeLayout(false);

        }
        #endregion

        #region '描画処理'
        /// <summary>
        /// OnPaintイベントをオーバーライド
        /// </summary>
        /// <param name="e">
        /// PaintEventArgs 値
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Values are only drawn once the control exists. Labels paint themselves as child
            // controls, so only TextDisplay items and list rows are drawn here.
            base.OnPaint( e );
	        // Ensure we only draw after initial creation
	        if (Created)
	        {
                // Each item goes through DrawAvailableText, so anything scrolled to Y 0 or above
                // is skipped instead of overlapping the top edge.
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_timeSlot);
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_totalPower);
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_numberOfActiveChannel);
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakCde);
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakActCde);

                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakCdePos);
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_peakActCdePos);
                // Each channel row checks its own column positions before drawing. A null list
                // draws nothing.
                if (m_channelListResult != null)
                {
                    for (int i = 0; i < m_channelListResult.Length; i++)
                    {
                        m_channelListResult[i].Draw(e.Graphics, m_resultFont, WhiteBrush, AnnotationOn);
                    }
                }

                // Titles and colons use the bold font, and the shift count between them uses the
                // regular result font.
                DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_numberOfMidShiftTitle);
                DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_numberOfMidShiftColon);
                DrawAvailableText(e.Graphics, m_resultFont, WhiteBrush, m_numberOfMidShift);
                DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_midShiftTitle);
                DrawAvailableText(e.Graphics, m_titleFont, WhiteBrush, m_midShiftTitleColon);

                // Midamble entries draw themselves at the grid positions computed from their index
                // and m_midStartY.
                if (m_midShift != null)
                {
                    for (int i = 0; i < m_midShift.Length; i++)
                    {
                        m_midShift[i].Draw(e.Graphics, m_resultFont, WhiteBrush, AnnotationOn);
                    }
                }

                //   Draw Dirty Marker
                if (m_dirtyMarker.Visible == true)
                {
                    // The marker font is created on demand if none has been set.
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new System.Drawing.Font("Arial", 30);
                    }
                    // The marker is anchored to the control, not to the scrolled content. With a
                    // width of 728 it is drawn at X 655, Y 10, whatever m_offset is.
                    m_dirtyMarker.X = (int)(this.Width * 0.9);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }
        #endregion

        #region '表示制御'
        /// <summary>
        /// リサイズ時の処理
        /// </summary>
        /// <param name="e">
        /// EventArgs 値
        /// </param>
        protected override void OnResize(EventArgs e)
        {			
	        // A new size means a new page length, so scrolling restarts from the top. For example,
	        // a 480-pixel height gives 20 lines.
	        base.OnResize(e);
            m_offset = 0;
            m_pageScroll = this.Height / SCROLL_HEIGHT;
	        // Ensure it has been created first
	        if (Created)
	        {
		        // Update	the scaling	of all the measurement	elements
		        UpdateY();							
	        }        
        }

        /// <summary>
        /// ページング情報更新
        /// </summary>
        /// <param name="pagingType"></param>
        public void PagingUpdate(TdscdmaPagingEventArgs.PagingType pagingType)
        {
            // Every branch sets m_offset within the range 0 to m_totalLineNum - m_pageScroll + 1,
            // then calls UpdateY to move every label and text by offset × 24 pixels.
            switch (pagingType)
            {
                // Returns to offset 0, which shows the top of the panel.
                case TdscdmaPagingEventArgs.PagingType.Btm:
                {
                    m_offset = 0;
                    UpdateY();
                    break;
                }
                // Jumps to the largest offset. With 26 lines and a 15-line page, the offset
                // becomes 12 and everything moves up 288 pixels. Content shorter than a page stays
                // at 0.
                case TdscdmaPagingEventArgs.PagingType.End:
                {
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
                }
                // Moves down one page unless that would pass the end. With 40 lines and 15 per
                // page, offset 0 becomes 15, and the next press lands on 26 because 40 ≤ 15 + 30.
                case TdscdmaPagingEventArgs.PagingType.PageDown:
                {
                    if (m_totalLineNum < m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_totalLineNum <= (m_offset + (m_pageScroll*2)))
                    {
                        m_offset = m_totalLineNum - m_pageScroll + 1;
                    }
                    else
                    {
                        m_offset = m_offset + m_pageScroll;
                    }
                    UpdateY();
                    break;
                }
                // Moves up one page, stopping at 0. From offset 26 with 15 per page it goes to 11,
                // then to 0.
                case TdscdmaPagingEventArgs.PagingType.PageUp:
                {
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
                        m_offset = m_offset - m_pageScroll;
                    }
                    UpdateY();
                    break;
                }
                // Moves down one line, stopping at m_totalLineNum - m_pageScroll + 1. With 26
                // lines and 15 per page, offset 11 steps to 12 and stays there.
                case TdscdmaPagingEventArgs.PagingType.DrumDown:
                {
                    if (m_totalLineNum < m_pageScroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_totalLineNum <= (m_offset + 1 + m_pageScroll))
                    {
                        m_offset = m_totalLineNum - m_pageScroll + 1;
                    }
                    else
                    {
                        m_offset = m_offset + 1;
                    }
                    UpdateY();
                    break;
                }
                // Moves up one line, stopping at 0. Offset 1 goes straight to 0.
                case TdscdmaPagingEventArgs.PagingType.DrumUp:
                {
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
                        m_offset = m_offset - 1;
                    }
                    UpdateY();
                    break;
                }
            }
        }
        #endregion

        #region '表示設定'
        /// <summary>
        /// Peak CDE PosのSetメソッド
        /// </summary>
        /// <param name="code"></param>
        /// <param name="length"></param>
        public void SetPeakCdePos(double code, double length)
        {
            // Builds "S<length>(<code>)", with both numbers rounded to whole numbers.
            // NegativeInfinity in either argument is shown as "---". For example, length 3 and
            // code 12 give "S3(12)", and a missing code gives "S3(---)".
            string tempstr = "S";

            if (length != double.NegativeInfinity)
            {
                tempstr += length.ToString("F0");
            }
            else
            {
                tempstr += "---";
            }

            tempstr += "(";

            if (code != double.NegativeInfinity)
            {
                tempstr += code.ToString("F0");
                tempstr += ")";
            }
            else
            {
                tempstr += "---";
                tempstr += ")";
            }

            // The finished string reaches the display through SetTextDisplayString, not by direct
            // assignment.
            SetTextDisplayString(m_peakCdePos, tempstr);
        }

        /// <summary>
        /// Peak Active CDE PosのSetメソッド
        /// </summary>
        /// <param name="code"></param>
        /// <param name="length"></param>
        public void SetPeakActCdePos(double code, double length)
        {
            // Same format as SetPeakCdePos, written to the Peak Active CDE position instead.
            string tempstr = "S";

            if (length != double.NegativeInfinity)
            {
                tempstr += length.ToString("F0");
            }
            else
            {
                tempstr += "---";
            }

            tempstr += "(";

            if (code != double.NegativeInfinity)
            {
                tempstr += code.ToString("F0");
                tempstr += ")";
            }
            else
            {
                tempstr += "---";
                tempstr += ")";
            }

            SetTextDisplayString(m_peakActCdePos, tempstr);
        }

        /// <summary>
        /// Channel ListのSetメソッド
        /// </summary>
        /// <param name="level"></param>
        /// <param name="index"></param>
        /// <param name="cdpInDbm"></param>
        /// <param name="cdpInDb"></param>
        /// <param name="cdeInDb"></param>
        /// <param name="phaseShift"></param>
        public void SetChannelList(double[] level, double[] index, double[] cdpInDbm, double[] cdpInDb,
                                   double[] cdeInDb, double[] phaseShift, bool phaseDisable)
        {
            // level sets the row count. Every other array must be at least as long, or the
            // indexing below throws.
            int resArrayLength = level.Length;
            int i;

            // A changed row count replaces the whole array, dropping the old rows. An unchanged
            // count keeps the rows and only updates them.
            if ((m_channelListResult == null) || (m_channelListResult.Length != resArrayLength))
            {
                m_channelListResult = new ChannelListResult[resArrayLength];
            }
            for (i = 0; i < resArrayLength; i++)
            {
                if (m_channelListResult[i] == null)
                {
                    // New rows start at CHANNEL_LIST_START_Y minus the current scroll, so they
                    // line up with the existing content.
                    m_channelListResult[i] = new ChannelListResult(i, CHANNEL_LIST_START_Y - (m_offset * SCROLL_HEIGHT));
                }
                else
                {
                    // Index is set before StartY. The StartY setter then recomputes each column's
                    // Y from both values.
                    m_channelListResult[i].Index = i;
                    m_channelListResult[i].StartY = CHANNEL_LIST_START_Y - (m_offset * SCROLL_HEIGHT);
                }
                // The level and index values are cast to int, so fractional parts are cut off
                // before the code string is built.
                m_channelListResult[i].SetCode((int)level[i], (int)index[i]);
                m_channelListResult[i].CdpInDbm = cdpInDbm[i];
                m_channelListResult[i].CdpInDb = cdpInDb[i];
                m_channelListResult[i].CdeInDb = cdeInDb[i];
                // When phase is disabled, NaN is stored instead of reading phaseShift, so
                // phaseShift is not indexed.
                if (phaseDisable == true)
                {
                    m_channelListResult[i].Phase = double.NaN;
                }
                else
                {
                    m_channelListResult[i].Phase = phaseShift[i];
                }
            }

            // The line total is recomputed first, because it may clamp m_offset. UpdateY then
            // places every item using the clamped offset and the new row count.
            UpdataTotalLineNum();
            UpdateY();
        }

    
        #endregion

        /// <summary>
        /// Annotationを表示するか否か
        /// </summary>
        /// <param name="graphics">Graphics ｵﾌﾞｼﾞｪｸﾄ</param>
        /// <param name="brush">Brush ｵﾌﾞｼﾞｪｸﾄ</param>
        /// <param name="textDisplay">Annotation ｵﾌﾞｼﾞｪｸﾄ</param>
        /// <param name="font">Font ｵﾌﾞｼﾞｪｸﾄ</param>
        private void DrawAvailableText(System.Drawing.Graphics graphics, System.Drawing.Font font, Brush brush, TextDisplay textDisplay)
        {
            // Text at Y 0 or above the top edge is skipped. Items below the bottom edge are still
            // drawn and fall outside the visible area.
            if (textDisplay.Y > 0)
            {
                textDisplay.DrawString(graphics, font, brush, AnnotationOn);
            }
        }

        #region "認証結果更新用"

        /// <summary>
        /// 文字列Setメソッド
        /// </summary>
        /// <param name="t"></param>
        /// <param name="d"></param>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            // The assignment goes to ControlsHelper.SafeBeginInvoke as a MethodInvoker bound to
            // this control, instead of running inline. The delegate writes the value captured at
            // call time.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                t.Value = d;
            }));
        }

        /// <summary>
        /// 文字列Setメソッド
        /// </summary>
        /// <param name="t"></param>
        /// <param name="d"></param>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            // Same handoff as SetTextDisplayValue, for items that show a ready-made string.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                t.FormatedString = d;
            }));
        }

        #endregion

        /// <summary>
        /// Y座標再設定メソッド
        /// </summary>
        private void UpdateY()
        {
            // Holds the channel row count, which stays 0 while the list is null. It sets how far
            // down the midamble block goes.
            int value = 0;

            // Each label moves up from its base by offset × 24. At offset 2, Total Data Power on
            // moves from 8 to -40.
            m_label1.Top = (int)LABEL_ORG_Y.LABLE1_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label2.Top = (int)LABEL_ORG_Y.LABLE2_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label3.Top = (int)LABEL_ORG_Y.LABLE3_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label4.Top = (int)LABEL_ORG_Y.LABLE4_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label5.Top = (int)LABEL_ORG_Y.LABLE5_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label6.Top = (int)LABEL_ORG_Y.LABLE6_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label7.Top = (int)LABEL_ORG_Y.LABLE7_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label8.Top = (int)LABEL_ORG_Y.LABLE8_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label9.Top = (int)LABEL_ORG_Y.LABLE9_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label10.Top = (int)LABEL_ORG_Y.LABLE10_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label11.Top = (int)LABEL_ORG_Y.LABLE11_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label12.Top = (int)LABEL_ORG_Y.LABLE12_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label13.Top = (int)LABEL_ORG_Y.LABLE13_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label14.Top = (int)LABEL_ORG_Y.LABLE14_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_label15.Top = (int)LABEL_ORG_Y.LABLE15_ORG_Y - (m_offset * SCROLL_HEIGHT);
            // The Phase header has no LABEL_ORG_Y entry and shares the header row with CDE(dB).
            m_label16.Top = m_label12.Top;

            if (m_channelListResult != null)
            {
                value = m_channelListResult.Length;
                // Every row gets the same start Y, and each row adds its own index × 24.
                for (int count = 0; count < m_channelListResult.Length; count++)
                {
                    m_channelListResult[count].StartY = CHANNEL_LIST_START_Y - (m_offset * SCROLL_HEIGHT);
                }
            }

            m_timeSlot.Y = (int)TEXT_ORG_Y.TIMESLOT_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_totalPower.Y = (int)TEXT_ORG_Y.TOTAL_POWER_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_numberOfActiveChannel.Y = (int)TEXT_ORG_Y.NUMBER_OF_ACT_CHAN_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_peakCde.Y = (int)TEXT_ORG_Y.PEAK_CDE_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_peakActCde.Y = (int)TEXT_ORG_Y.PEAK_ACT_CDE_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_peakCdePos.Y = (int)TEXT_ORG_Y.PEAK_CDE_POS_ORG_Y - (m_offset * SCROLL_HEIGHT);
            m_peakActCdePos.Y = (int)TEXT_ORG_Y.PEAK_ACT_CDE_POS_ORG_Y - (m_offset * SCROLL_HEIGHT);

            // The midamble block starts one line gap after the last channel row. With 4 rows and
            // offset 0, the count line is at 176 + 96 + 24 = 296 and the list title is at 320.
            m_numberOfMidShiftTitle.Y = CHANNEL_LIST_START_Y + (ChannelListResult.LINE_HEIGHT * value) + LINE_GAP - (m_offset * SCROLL_HEIGHT);
            m_numberOfMidShift.Y = CHANNEL_LIST_START_Y + (ChannelListResult.LINE_HEIGHT * value) + LINE_GAP - (m_offset * SCROLL_HEIGHT);
            m_numberOfMidShiftColon.Y = CHANNEL_LIST_START_Y + (ChannelListResult.LINE_HEIGHT * value) + LINE_GAP - (m_offset * SCROLL_HEIGHT);
            m_midShiftTitle.Y = CHANNEL_LIST_START_Y + (ChannelListResult.LINE_HEIGHT * value) + LINE_GAP + LINE_HEIGHT - (m_offset * SCROLL_HEIGHT);
            m_midShiftTitleColon.Y = CHANNEL_LIST_START_Y + (ChannelListResult.LINE_HEIGHT * value) + LINE_GAP + LINE_HEIGHT - (m_offset * SCROLL_HEIGHT);
            // Saved so that the MidShift setter can place entries it creates later on the current
            // first value line.
            m_midStartY = CHANNEL_LIST_START_Y + (ChannelListResult.LINE_HEIGHT * value) + LINE_GAP + LINE_HEIGHT - (m_offset * SCROLL_HEIGHT);
            if (m_midShift != null)
            {
                for (int count = 0; count < m_midShift.Length; count++)
                {
                    m_midShift[count].StartY = m_midStartY;
                }
            }
        }

        /// <summary>
        /// Element 数の合計を更新するメソッド
        /// </summary>
        private void UpdataTotalLineNum()
        {
            // Recomputed from scratch on each call, so calling it twice does not add the rows
            // twice.
            m_totalLineNum = 10;                            // TD EVM のElement 数は10 から。
            if (m_channelListResult != null)
            {
                m_totalLineNum += m_channelListResult.Length;
            }

            // Extra midamble lines beyond the first: 12 values give (12 - 1) / 5 = 2 more lines.
            // An empty array gives (0 - 1) / 5 = 0, because integer division truncates toward
            // zero.
            if (m_midShift != null)
            {
                m_totalLineNum += (m_midShift.Length - 1) / MidShiftResult.COLUMN_NUM;
            }

            // Keeps the offset within the same range PagingUpdate uses. If the content shrinks,
            // the view snaps back to the new end or to the top.
            if (m_totalLineNum < m_pageScroll)
            {
                m_offset = 0;
            }
            else if (m_offset > (m_totalLineNum - m_pageScroll + 1))
            {
                m_offset = m_totalLineNum - m_pageScroll + 1;
            }
        }


        #region 'GUI更新表示系'

        /// <summary>
        /// Write-only. The text is handed over through SetTextDisplayString.
        /// </summary>
        public string TimeSlot
        {
            set
            {
                SetTextDisplayString(m_timeSlot, value);
            }
        }

        /// <summary>
        /// Write-only numeric setters. Each value is handed over through SetTextDisplayValue, and
        /// the TextDisplay formats it with its own FormatType.
        /// </summary>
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
        /// The count is formatted F0, so it shows as a whole number.
        /// </summary>
        public double NumOfMidShift
        {
            set
            {
                SetTextDisplayValue(m_numberOfMidShift, value);
            }
        }

        /// <summary>
        /// Reuses entries when the length is unchanged, and otherwise replaces the array. Positions
        /// come from m_midStartY as of the last UpdateY. A clamp of m_offset made by
        /// UpdataTotalLineNum here reaches the display on the next UpdateY call, from a resize,
        /// paging or SetChannelList.
        /// </summary>
        public double[] MidShift
        {
            set
            {
                // A null array throws here. An empty array leaves an empty entry list that draws
                // nothing.
                int resArrayLength = value.Length;
                int i;

                if ((m_midShift == null) || (m_midShift.Length != resArrayLength))
                {
                    m_midShift = new MidShiftResult[resArrayLength];
                }
                for (i = 0; i < resArrayLength; i++)
                {
                    if (m_midShift[i] == null)
                    {
                        m_midShift[i] = new MidShiftResult(i, m_midStartY, value[i]);
                    }
                    else
                    {
                        m_midShift[i].Index = i;
                        m_midShift[i].StartY = m_midStartY;
                        m_midShift[i].MidShift = value[i];
                    }
                }
                UpdataTotalLineNum();
            }
        }

        #endregion

        #region '内部クラス'

        /// <summary>
        /// チャンネルリスト用ストラクチャー
        /// </summary>
        private class ChannelListResult
        {
            #region '定数'
            /// <summary> 行間隔 </summary>
            public static readonly int LINE_HEIGHT = 24;
            /// <summary> データコード列のX位置 </summary>
            private static readonly int CODE_X = 8;
            /// <summary> 絶対CDP列のX位置 </summary>
            private static readonly int CDPDBM_X = 128;
            /// <summary> 相対CDP列のX位置 </summary>
            private static readonly int CDPDB_X = 304;
            /// <summary> 相対CDE列のX位置 </summary>
            private static readonly int CDEDB_X = 472;
            /// <summary> Phase Shift列のX位置 </summary>
            private static readonly int PHASE_X = 597;
            #endregion

            #region '変数'
            /// <summary> 表示切り替え用の何列目 </summary>
            private int m_index;
            /// <summary> 表示開始Y座標 </summary>
            private int m_starty;
            /// <summary> データコード文字列 </summary>
            private TextDisplay m_code;

            /// <summary> 絶対CDPのテキストビュー </summary>
            private TextDisplay m_cdpInDbm;
            /// <summary> 相対CDPのテキストビュー </summary>
            private TextDisplay m_cdpInDb;
            /// <summary> 相対CDEのテキストビュー </summary>
            private TextDisplay m_cdeInDb;
            /// <summary> Phase Shiftのテキストビュー </summary>
            private TextDisplay m_phaseShift;
            #endregion

            /// <summary>
            /// 初期化
            /// </summary>
            public ChannelListResult(int index, int starty)
            {
                // m_index and m_starty are set before the columns are built, because every
                // column's Y is starty + 24 × index.
                m_index = index;
                m_starty = starty;
                // Row 3 with start Y 176 sits at 176 + 72 = 248. All five columns share that Y and
                // differ only in X.
                m_code = new TextDisplay("", "", CODE_X, m_starty + (LINE_HEIGHT * m_index), 0, 0);
                m_code.TextAlign = StringAlignment.Near;
                m_code.UseExternalFormat = true;
                m_code.FormatedString = "";

                m_cdpInDbm = new TextDisplay("", "", CDPDBM_X, m_starty + (LINE_HEIGHT * m_index), 0, 0);
                m_cdpInDbm.TextAlign = StringAlignment.Near;
                m_cdpInDbm.FormatType = "F2";
                m_cdpInDb = new TextDisplay("", "", CDPDB_X, m_starty + (LINE_HEIGHT * m_index), 0, 0);
                m_cdpInDb.TextAlign = StringAlignment.Near;
                m_cdpInDb.FormatType = "F2";
                m_cdeInDb = new TextDisplay("", "", CDEDB_X, m_starty + (LINE_HEIGHT * m_index), 0, 0);
                m_cdeInDb.TextAlign = StringAlignment.Near;
                m_cdeInDb.FormatType = "F2";
                m_phaseShift = new TextDisplay("", "", PHASE_X, m_starty + (LINE_HEIGHT * m_index), 0, 0);
                m_phaseShift.TextAlign = StringAlignment.Near;
                m_phaseShift.FormatType = "F2";
            }

            /// <summary>
            /// Dataコードの設定
            /// </summary>
            /// <param name="level"></param>
            /// <param name="index"></param>
            public void SetCode(int level, int index)
            {
                // Builds "S<level>(<index>)". For example, level 16 and index 3 give "S16(3)".
                string tempStr = "S"
                                 + level
                                 + "("
                                 + index
                                 + ")";
                m_code.FormatedString = tempStr;
            }

            /// <summary>
            /// 描画処理
            /// </summary>
            /// <param name="g"></param>
            /// <param name="font"></param>
            /// <param name="brush"></param>
            public void Draw(System.Drawing.Graphics g, System.Drawing.Font font, Brush brush, bool annotOn)
            {
                // Each column checks its own Y. In practice all five columns share one Y, so a row
                // is either drawn whole or not at all.
                if (this.m_code.Y > 0)
                {
                    m_code.DrawString(g, font, brush, annotOn);
                }

                if (this.m_cdpInDbm.Y > 0)
                {
                    m_cdpInDbm.DrawString(g, font, brush, annotOn);
                }

                if (this.m_cdpInDb.Y > 0)
                {
                    m_cdpInDb.DrawString(g, font, brush, annotOn);
                }

                if (this.m_cdeInDb.Y > 0)
                {
                    m_cdeInDb.DrawString(g, font, brush, annotOn);
                }

                if (this.m_phaseShift.Y > 0)
                {
                    m_phaseShift.DrawString(g, font, brush, annotOn);
                }
            }

            /// <summary>
            /// Write-only value setters. The numbers are shown through each column's F2 format.
            /// </summary>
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
            /// Changing the row number moves all five columns to starty + 24 × index.
            /// </summary>
            public int Index
            {
                set
                {
                    m_index = value;
                    this.m_code.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_cdpInDbm.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_cdpInDb.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_cdeInDb.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_phaseShift.Y = m_starty + (LINE_HEIGHT * m_index);
                }
            }

            /// <summary>
            /// Used by UpdateY and SetChannelList to apply the scroll. The row's own index is kept.
            /// </summary>
            public int StartY
            {
                set
                {
                    m_starty = value;
                    this.m_code.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_cdpInDbm.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_cdpInDb.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_cdeInDb.Y = m_starty + (LINE_HEIGHT * m_index);
                    this.m_phaseShift.Y = m_starty + (LINE_HEIGHT * m_index);
                }
            }
        }

        /// <summary>
        /// Midshiftの表示用ストラクチャー
        /// </summary>
        private class MidShiftResult
        {
            #region '定数'
            /// <summary>１行に何ケース表示するか</summary>
            public static readonly int COLUMN_NUM = 5;
            /// <summary> 行間隔 </summary>
            public static readonly int LINE_HEIGHT = 24;
            /// <summary> Midshiftリストの１列目の開始X座標 </summary>
            public static readonly int START_X = 240;
            /// <summary> 値の間隔 </summary>
            private static readonly int SPAN_WIDTH = 70;
            #endregion

            #region '変数'
            /// <summary> ９～５の表示桁数 </summary>
            private static readonly int DIGITS_NUM = 5;
            /// <summary> ９～５の表示 </summary>
            private TextDisplay m_midShiftResult = null;
            /// <summary> 表示切り替え用の何列目 </summary>
            private int m_index;
            /// <summary> 表示開始Y座標 </summary>
            private int m_startY;
            /// <summary>
            /// Raw shift value. CreateString rebuilds the display text from it.
            /// </summary>
            private double m_value;
            #endregion

            /// <summary>
            /// 初期化
            /// </summary>
            public MidShiftResult(int index, int starty, double shift)
            {
                // Index, start Y and value are stored before the TextDisplay is built and the
                // string is created, because CalculateX, CalculateY and CreateString all read
                // them.
                m_index = index;
                m_startY = starty;
                m_value = shift;
                m_midShiftResult = new TextDisplay("", "", CalculateX(), CalculateY(), 0, 0);
                m_midShiftResult.TextAlign = StringAlignment.Near;
                m_midShiftResult.UseExternalFormat = true;
                CreateString();
            }

            /// <summary>
            /// X座標絶対値計算
            /// </summary>
            /// <returns>X座標絶対値</returns>
            private int CalculateX()
            {
                // The column is index mod 5. Index 7 gives column 2, so X = 240 + 2 × 70 = 380.
                int remaind = m_index % COLUMN_NUM;
                int x = START_X + (remaind * SPAN_WIDTH);
                return x;
            }

            /// <summary>
            /// Y座標絶対値計算
            /// </summary>
            /// <returns>Y座標絶対値</returns>
            private int CalculateY()
            {
                int quotient = m_index / COLUMN_NUM;
                int y = m_startY + (quotient * LINE_HEIGHT);
                return y;
            }

            /// <summary>
            /// 文字列作成メソッド
            /// </summary>
            private void CreateString()
            {
                // intpart is the number of digits before the decimal point. Values below 1,
                // including negatives, count as one digit.
                int intpart;
                string tempStr = "";
                if (m_value < 1)
                {
                    intpart = 1;
                }
                else
                {
                    // For 12.0, Floor(Log10(12)) + 1 = 2 digits. For 9999.9 it is 4, and for 10000
                    // it is 5.
                    intpart = (int)Math.Floor(Math.Log10(m_value)) + 1;
                }
                // Five or more integer digits do not fit, so the value is shown as five asterisks.
                if (intpart >= DIGITS_NUM)
                {
                    for (int j = 0; j < DIGITS_NUM; j++)
                    {
                        tempStr += "*";
                    }
                }
                else
                {
                    // The value is cut to an integer after "m". Then spaces are added to a total
                    // of DIGITS_NUM - 1 - intpart. For 12 this gives "m12" plus 2 spaces, so every
                    // entry uses five characters.
                    tempStr += "m";
                    tempStr += (int)m_value;
                    // Midamble Shit 表示の整合性を取るために、数値表示とダッシュ表示の文字列長を合せる
                    for (int i = 0; i < (DIGITS_NUM - intpart - 1); i++)
                    {
                        tempStr += " ";
                    }
                }
                // A leading space is added to every entry, so " m12  " is what gets drawn.
                m_midShiftResult.FormatedString = " "
                                                  + tempStr;

            }

            /// <summary>
            /// Entries at Y 0 or above the top are skipped, in the same way as the panel's other
            /// texts.
            /// </summary>
            public void Draw(System.Drawing.Graphics g, System.Drawing.Font font, Brush brush, bool m_AnnotOn)
            {
                if (this.m_midShiftResult.Y > 0)
                {
                    m_midShiftResult.DrawString(g, font, brush, m_AnnotOn);
                }
            }

            /// <summary>
            /// A new index can change both the column and the line, so X and Y are both recomputed.
            /// </summary>
            public int Index
            {
                set
                {
                    m_index = value;
                    this.m_midShiftResult.X = CalculateX();
                    this.m_midShiftResult.Y = CalculateY();
                }
            }

            /// <summary>
            /// Only the line position depends on the start, so only Y is recomputed.
            /// </summary>
            public int StartY
            {
                set
                {
                    m_startY = value;
                    this.m_midShiftResult.Y = CalculateY();
                }
            }

            /// <summary>
            /// Storing a new value rebuilds the text right away. The position is left unchanged.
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
