/*
 * A WinForms metrics panel for CDMA 1xEV rho results. It shows an Average column and a Peak Hold
 * column for rho, RMS frequency error, pilot offset and three channel powers with their locations,
 * plus ten pass/fail markers. Static captions are designer Labels. Every value is a TextDisplay
 * that is not a control and is drawn by hand in OnPaint at coordinates fixed in
 * InitializeTextDisplay. Callers push values through the public setters, which hand each
 * assignment to ControlsHelper.SafeBeginInvoke. The channel-power displays are instead handed out
 * as TextDisplay objects for callers to fill in directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Summary of Rho results in CDMA1xEV
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevSummaryMetrics : MetricsDisplayBase
    {
        #region Private Members
        /// <summary>
        /// Regular 12 pt font used for every value row and pass/fail marker; it is created in the
        /// constructor after the TextDisplays, so OnPaint relies on it only once the control
        /// exists.
        /// </summary>
        private Font m_AnnotFont;
        private Font m_LargeFont;

        /// <summary>
        /// Drawn with m_LargeFont beside the "Slot Type :" caption; it uses external formatting, so
        /// its text comes only from the SlotType setter.
        /// </summary>
        private TextDisplay m_SlotType;

        private TextDisplay m_AvgPilotRho;
        private TextDisplay m_PeakPilotRho;
        private TextDisplay m_AvgMACRho;
        private TextDisplay m_PeakMACRho;
        private TextDisplay m_AvgDataRho;
        private TextDisplay m_PeakDataRho;
        private TextDisplay m_AvgOverall1Rho;
        private TextDisplay m_PeakOverall1Rho;
        private TextDisplay m_AvgOverall2Rho;
        private TextDisplay m_PeakOverall2Rho;

        private TextDisplay m_AvgRmsFreqError;
        private TextDisplay m_PeakRmsFreqError;
        private TextDisplay m_AvgPilotOffset;
        private TextDisplay m_PeakPilotOffset;

        private TextDisplay m_AvgMaxMACInactCh;
        private TextDisplay m_PeakMaxMACInactCh;
        private TextDisplay m_AvgMaxMACInactChLocation;
        private TextDisplay m_PeakMaxMACInactChLocation;

        private TextDisplay m_AvgMaxDataActCh;
        private TextDisplay m_PeakMaxDataActCh;
        private TextDisplay m_AvgMaxDataActChLocation;
        private TextDisplay m_PeakMaxDataActChLocation;

        private TextDisplay m_AvgMinDataActCh;
        private TextDisplay m_PeakMinDataActCh;
        private TextDisplay m_AvgMinDataActChLocation;
        private TextDisplay m_PeakMinDataActChLocation;


        /// <summary>
        /// Ten pass/fail markers, one per measured row: 0 pilot rho, 1 MAC rho, 2 data rho, 3
        /// overall1, 4 overall2, 5 frequency error, 6 pilot offset, 7 max MAC inactive, 8 max data
        /// active, 9 min data active. The PassFail setter maps its array onto these by index.
        /// </summary>
        private TextDisplay[] m_PassFail;
        #endregion

        #region Designable Members
        private Label labelMeasCh;
        private Label labelPilotRho;
        private Label labelMACRho;
        private Label labelOverall1Rho;
        private Label labelOverall2Rho;
        private Label labelFreqError;
        private Label labelPilotOffset;
        private Label labelMACInactCh;
        private Label labelMaxDataActCh;
        private Label labelMinDataActCh;
        private Label labelAt2;
        private Label labelAt3;
        private Label labelAt4;
        private Label labelDataRho;
        private Label labelAvg;
        private Label labelPkHold;
        private Label label2;
        private Label label3;
        private Label label4;
        #endregion

        private IDataDictionary _data;

        /// <summary>
        /// Instantiate RhoCdma1xSummary
        /// </summary>
        public RhoCdma1xevSummaryMetrics(IDataDictionary data)
        {
            // Stored before the UI is built; no other shown member reads it.
            _data = data;

            InitializeComponent();
            InitializeTextDisplay();


            // All drawing happens in OnPaint, so user painting with double buffering avoids
            // flicker when the hand-drawn text is repainted.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);

            this.m_AnnotFont = new Font("Arial", 12, FontStyle.Regular);
            this.m_LargeFont = new Font("Arial", 14, FontStyle.Bold);
        }

        #region Designable part
        /// <summary>
        /// Designer-generated layout of the static captions. Each caption's Y position matches a
        /// TextDisplay row in InitializeTextDisplay (90, 120, …, 360), so moving a label here means
        /// moving its values there too.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMeasCh = new System.Windows.Forms.Label();
            this.labelPilotRho = new System.Windows.Forms.Label();
            this.labelMACRho = new System.Windows.Forms.Label();
            this.labelOverall1Rho = new System.Windows.Forms.Label();
            this.labelOverall2Rho = new System.Windows.Forms.Label();
            this.labelFreqError = new System.Windows.Forms.Label();
            this.labelPilotOffset = new System.Windows.Forms.Label();
            this.labelMACInactCh = new System.Windows.Forms.Label();
            this.labelMaxDataActCh = new System.Windows.Forms.Label();
            this.labelMinDataActCh = new System.Windows.Forms.Label();
            this.labelAt2 = new System.Windows.Forms.Label();
            this.labelAt3 = new System.Windows.Forms.Label();
            this.labelAt4 = new System.Windows.Forms.Label();
            this.labelDataRho = new System.Windows.Forms.Label();
            this.labelAvg = new System.Windows.Forms.Label();
            this.labelPkHold = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMeasCh
            // 
            this.labelMeasCh.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMeasCh.ForeColor = System.Drawing.Color.White;
            this.labelMeasCh.Location = new System.Drawing.Point(10, 15);
            this.labelMeasCh.Name = "labelMeasCh";
            this.labelMeasCh.Size = new System.Drawing.Size(110, 23);
            this.labelMeasCh.TabIndex = 0;
            this.labelMeasCh.Text = "Slot Type :";
            // 
            // labelPilotRho
            // 
            this.labelPilotRho.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPilotRho.ForeColor = System.Drawing.Color.White;
            this.labelPilotRho.Location = new System.Drawing.Point(10, 90);
            this.labelPilotRho.Name = "labelPilotRho";
            this.labelPilotRho.Size = new System.Drawing.Size(85, 23);
            this.labelPilotRho.TabIndex = 0;
            this.labelPilotRho.Text = "Rho_Pilot :";
            // 
            // labelMACRho
            // 
            this.labelMACRho.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMACRho.ForeColor = System.Drawing.Color.White;
            this.labelMACRho.Location = new System.Drawing.Point(10, 120);
            this.labelMACRho.Name = "labelMACRho";
            this.labelMACRho.Size = new System.Drawing.Size(100, 23);
            this.labelMACRho.TabIndex = 2;
            this.labelMACRho.Text = "Rho_MAC :";
            // 
            // labelOverall1Rho
            // 
            this.labelOverall1Rho.Font = new System.Drawing.Font("Arial", 12F);
            this.labelOverall1Rho.ForeColor = System.Drawing.Color.White;
            this.labelOverall1Rho.Location = new System.Drawing.Point(10, 180);
            this.labelOverall1Rho.Name = "labelOverall1Rho";
            this.labelOverall1Rho.Size = new System.Drawing.Size(121, 23);
            this.labelOverall1Rho.TabIndex = 3;
            this.labelOverall1Rho.Text = "Rho_Overall1 :";
            // 
            // labelOverall2Rho
            // 
            this.labelOverall2Rho.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOverall2Rho.ForeColor = System.Drawing.Color.White;
            this.labelOverall2Rho.Location = new System.Drawing.Point(10, 210);
            this.labelOverall2Rho.Name = "labelOverall2Rho";
            this.labelOverall2Rho.Size = new System.Drawing.Size(121, 20);
            this.labelOverall2Rho.TabIndex = 5;
            this.labelOverall2Rho.Text = "Rho_Overall2 :";
            // 
            // labelFreqError
            // 
            this.labelFreqError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFreqError.ForeColor = System.Drawing.Color.White;
            this.labelFreqError.Location = new System.Drawing.Point(11, 240);
            this.labelFreqError.Name = "labelFreqError";
            this.labelFreqError.Size = new System.Drawing.Size(150, 23);
            this.labelFreqError.TabIndex = 7;
            this.labelFreqError.Text = "Frequency  Error :";
            // 
            // labelPilotOffset
            // 
            this.labelPilotOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPilotOffset.ForeColor = System.Drawing.Color.White;
            this.labelPilotOffset.Location = new System.Drawing.Point(11, 270);
            this.labelPilotOffset.Name = "labelPilotOffset";
            this.labelPilotOffset.Size = new System.Drawing.Size(99, 20);
            this.labelPilotOffset.TabIndex = 13;
            this.labelPilotOffset.Text = "Pilot Offset :";
            // 
            // labelMACInactCh
            // 
            this.labelMACInactCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMACInactCh.ForeColor = System.Drawing.Color.White;
            this.labelMACInactCh.Location = new System.Drawing.Point(11, 300);
            this.labelMACInactCh.Name = "labelMACInactCh";
            this.labelMACInactCh.Size = new System.Drawing.Size(176, 20);
            this.labelMACInactCh.TabIndex = 9;
            this.labelMACInactCh.Text = "Max MAC Inactive Ch :";
            // 
            // labelMaxDataActCh
            // 
            this.labelMaxDataActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxDataActCh.ForeColor = System.Drawing.Color.White;
            this.labelMaxDataActCh.Location = new System.Drawing.Point(11, 330);
            this.labelMaxDataActCh.Name = "labelMaxDataActCh";
            this.labelMaxDataActCh.Size = new System.Drawing.Size(166, 20);
            this.labelMaxDataActCh.TabIndex = 9;
            this.labelMaxDataActCh.Text = "Max Data Active Ch :";
            // 
            // labelMinDataActCh
            // 
            this.labelMinDataActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMinDataActCh.ForeColor = System.Drawing.Color.White;
            this.labelMinDataActCh.Location = new System.Drawing.Point(11, 360);
            this.labelMinDataActCh.Name = "labelMinDataActCh";
            this.labelMinDataActCh.Size = new System.Drawing.Size(166, 20);
            this.labelMinDataActCh.TabIndex = 9;
            this.labelMinDataActCh.Text = "Min Data Active Ch :";
            // 
            // labelAt2
            // 
            this.labelAt2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt2.ForeColor = System.Drawing.Color.White;
            this.labelAt2.Location = new System.Drawing.Point(371, 300);
            this.labelAt2.Name = "labelAt2";
            this.labelAt2.Size = new System.Drawing.Size(26, 22);
            this.labelAt2.TabIndex = 4;
            this.labelAt2.Text = "at";
            // 
            // labelAt3
            // 
            this.labelAt3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt3.ForeColor = System.Drawing.Color.White;
            this.labelAt3.Location = new System.Drawing.Point(371, 330);
            this.labelAt3.Name = "labelAt3";
            this.labelAt3.Size = new System.Drawing.Size(26, 22);
            this.labelAt3.TabIndex = 4;
            this.labelAt3.Text = "at";
            // 
            // labelAt4
            // 
            this.labelAt4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt4.ForeColor = System.Drawing.Color.White;
            this.labelAt4.Location = new System.Drawing.Point(371, 360);
            this.labelAt4.Name = "labelAt4";
            this.labelAt4.Size = new System.Drawing.Size(26, 22);
            this.labelAt4.TabIndex = 4;
            this.labelAt4.Text = "at";
            // 
            // labelDataRho
            // 
            this.labelDataRho.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDataRho.ForeColor = System.Drawing.Color.White;
            this.labelDataRho.Location = new System.Drawing.Point(10, 150);
            this.labelDataRho.Name = "labelDataRho";
            this.labelDataRho.Size = new System.Drawing.Size(100, 23);
            this.labelDataRho.TabIndex = 2;
            this.labelDataRho.Text = "Rho_Data :";
            // 
            // labelAvg
            // 
            this.labelAvg.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAvg.ForeColor = System.Drawing.Color.White;
            this.labelAvg.Location = new System.Drawing.Point(235, 55);
            this.labelAvg.Name = "labelAvg";
            this.labelAvg.Size = new System.Drawing.Size(101, 23);
            this.labelAvg.TabIndex = 0;
            this.labelAvg.Text = "Average";
            // 
            // labelPkHold
            // 
            this.labelPkHold.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPkHold.ForeColor = System.Drawing.Color.White;
            this.labelPkHold.Location = new System.Drawing.Point(560, 55);
            this.labelPkHold.Name = "labelPkHold";
            this.labelPkHold.Size = new System.Drawing.Size(120, 23);
            this.labelPkHold.TabIndex = 0;
            this.labelPkHold.Text = "Peak Hold";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(711, 299);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "at";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(711, 329);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 22);
            this.label3.TabIndex = 4;
            this.label3.Text = "at";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(711, 359);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 22);
            this.label4.TabIndex = 4;
            this.label4.Text = "at";
            // 
            // RhoCdma1xevSummaryMetrics
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.labelPilotOffset);
            this.Controls.Add(this.labelMinDataActCh);
            this.Controls.Add(this.labelMaxDataActCh);
            this.Controls.Add(this.labelMACInactCh);
            this.Controls.Add(this.labelFreqError);
            this.Controls.Add(this.labelOverall2Rho);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelAt4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelAt3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelAt2);
            this.Controls.Add(this.labelOverall1Rho);
            this.Controls.Add(this.labelDataRho);
            this.Controls.Add(this.labelMACRho);
            this.Controls.Add(this.labelPkHold);
            this.Controls.Add(this.labelAvg);
            this.Controls.Add(this.labelMeasCh);
            this.Controls.Add(this.labelPilotRho);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "RhoCdma1xevSummaryMetrics";
            this.Size = new System.Drawing.Size(861, 644);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds every value display and places it on a fixed grid: row Y = w + hInterval * row,
        /// with the column X chosen per value. Displays in one row share a Y, and row is advanced
        /// with a postfix ++ on the last display created for that row. That display is the peak
        /// value for plain rows, the pass/fail marker for the frequency-error row, and the peak
        /// location for the channel rows.
        /// </summary>
        private void InitializeTextDisplay()
        {
            // Despite its name, w is the Y of the first value row, not a width. With hInterval 30,
            // rows land at 90, 120, 150 … 360, matching the label Y positions in
            // InitializeComponent.
            int avgX = 235, peakX = 560, w = 90, hInterval = 30;
            int row = 0, avgLocX = 400, peakLocX = 740;
            int PassFailOffsetX = 100;

            // The size 10 must match the ten rows that get a marker below and the indices the
            // PassFail setter expects.
            this.m_PassFail = new TextDisplay[10];

            // Slot type sits at y = 30 / 2 = 15, level with the "Slot Type :" label at (10, 15).
            this.m_SlotType = new TextDisplay("", "", 170, hInterval / 2, 0, 0);
            this.m_AvgPilotRho = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[0] = new TextDisplay("", "", this.m_AvgPilotRho.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            // row++ here moves to the next row only after this display has taken the current row's
            // Y, so Pilot rho is at 90 and MAC rho at 120.
            this.m_PeakPilotRho = new TextDisplay("", "", peakX, w + hInterval * row++, 0, 0);

            this.m_AvgMACRho = new TextDisplay("", " ", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[1] = new TextDisplay("", "", this.m_AvgMACRho.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakMACRho = new TextDisplay("", "", peakX, w + hInterval * row++, 0, 0);

            this.m_AvgDataRho = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[2] = new TextDisplay("", "", this.m_AvgDataRho.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakDataRho = new TextDisplay("", "", peakX, w + hInterval * row++, 0, 0);

            this.m_AvgOverall1Rho = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[3] = new TextDisplay("", "", this.m_AvgOverall1Rho.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakOverall1Rho = new TextDisplay("", "", peakX, w + hInterval * row++, 0, 0);

            this.m_AvgOverall2Rho = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[4] = new TextDisplay("", "", this.m_AvgOverall2Rho.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakOverall2Rho = new TextDisplay("", "", peakX, w + hInterval * row++, 0, 0);

            // Frequency error differs from the other rows: its pass/fail marker follows the peak
            // column, at 560 + 100 = 660, instead of the average column at 235 + 100 = 335.
            this.m_AvgRmsFreqError = new TextDisplay("", "Hz", avgX, w + hInterval * row, 0, 0);
            this.m_PeakRmsFreqError = new TextDisplay("", "Hz", peakX, w + hInterval * row, 0, 0);
            this.m_PassFail[5] = new TextDisplay("", "", this.m_PeakRmsFreqError.X + PassFailOffsetX, w + hInterval * row++, 0, 0);

            this.m_AvgPilotOffset = new TextDisplay("", "µs", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[6] = new TextDisplay("", "", this.m_AvgPilotOffset.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakPilotOffset = new TextDisplay("", "µs", peakX, w + hInterval * row++, 0, 0);

            // The three channel rows each carry four displays: avg and peak powers at avgX/peakX,
            // and locations at avgLocX 400 and peakLocX 740. These sit just right of the "at"
            // labels at 371 and 711.
            this.m_AvgMaxMACInactCh = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[7] = new TextDisplay("", "", this.m_AvgMaxMACInactCh.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakMaxMACInactCh = new TextDisplay("", "", peakX, w + hInterval * row, 0, 0);

            // The location display takes the row++ so that power and location share one Y before
            // moving to the next row.
            this.m_AvgMaxMACInactChLocation = new TextDisplay("", "", avgLocX, w + hInterval * row, 0, 0);
            this.m_PeakMaxMACInactChLocation = new TextDisplay("", "", peakLocX, w + hInterval * row++, 0, 0);


            this.m_AvgMaxDataActCh = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[8] = new TextDisplay("", "", this.m_AvgMaxDataActCh.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakMaxDataActCh = new TextDisplay("", "", peakX, w + hInterval * row, 0, 0);

            this.m_AvgMaxDataActChLocation = new TextDisplay("", "", avgLocX, w + hInterval * row, 0, 0);
            this.m_PeakMaxDataActChLocation = new TextDisplay("", "", peakLocX, w + hInterval * row++, 0, 0);


            this.m_AvgMinDataActCh = new TextDisplay("", "", avgX, w + hInterval * row, 0, 0);
            this.m_PassFail[9] = new TextDisplay("", "", this.m_AvgMinDataActCh.X + PassFailOffsetX, w + hInterval * row, 0, 0);
            this.m_PeakMinDataActCh = new TextDisplay("", "", peakX, w + hInterval * row, 0, 0);

            this.m_AvgMinDataActChLocation = new TextDisplay("", "", avgLocX, w + hInterval * row, 0, 0);
            this.m_PeakMinDataActChLocation = new TextDisplay("", "", peakLocX, w + hInterval * row++, 0, 0);

            // formatting
            m_SlotType.TextAlign = StringAlignment.Near;
            m_AvgPilotRho.TextAlign = StringAlignment.Near;
            m_PeakPilotRho.TextAlign = StringAlignment.Near;
            m_AvgMACRho.TextAlign = StringAlignment.Near;
            m_PeakMACRho.TextAlign = StringAlignment.Near;
            m_AvgDataRho.TextAlign = StringAlignment.Near;
            m_PeakDataRho.TextAlign = StringAlignment.Near;
            m_AvgOverall1Rho.TextAlign = StringAlignment.Near;
            m_PeakOverall1Rho.TextAlign = StringAlignment.Near;
            m_AvgOverall2Rho.TextAlign = StringAlignment.Near;
            m_PeakOverall2Rho.TextAlign = StringAlignment.Near;
            m_AvgRmsFreqError.TextAlign = StringAlignment.Near;
            m_PeakRmsFreqError.TextAlign = StringAlignment.Near;
            m_AvgPilotOffset.TextAlign = StringAlignment.Near;
            m_PeakPilotOffset.TextAlign = StringAlignment.Near;
            m_AvgMaxMACInactCh.TextAlign = StringAlignment.Near;
            m_PeakMaxMACInactCh.TextAlign = StringAlignment.Near;
            m_AvgMaxMACInactChLocation.TextAlign = StringAlignment.Near;
            m_PeakMaxMACInactChLocation.TextAlign = StringAlignment.Near;
            m_AvgMaxDataActCh.TextAlign = StringAlignment.Near;
            m_PeakMaxDataActCh.TextAlign = StringAlignment.Near;
            m_AvgMaxDataActChLocation.TextAlign = StringAlignment.Near;
            m_PeakMaxDataActChLocation.TextAlign = StringAlignment.Near;
            m_AvgMinDataActCh.TextAlign = StringAlignment.Near;
            m_PeakMinDataActCh.TextAlign = StringAlignment.Near;
            m_AvgMinDataActChLocation.TextAlign = StringAlignment.Near;
            m_PeakMinDataActChLocation.TextAlign = StringAlignment.Near;

            // Slot type and the location displays use external format, so their text is whatever
            // string is assigned. Numeric rows format Value as fixed-point: five decimals for rho,
            // two for the rest.
            m_SlotType.UseExternalFormat = true;
            m_AvgPilotRho.FormatType = "F5";
            m_PeakPilotRho.FormatType = "F5";
            m_AvgMACRho.FormatType = "F5";
            m_PeakMACRho.FormatType = "F5";
            m_AvgDataRho.FormatType = "F5";
            m_PeakDataRho.FormatType = "F5";
            m_AvgOverall1Rho.FormatType = "F5";
            m_PeakOverall1Rho.FormatType = "F5";
            m_AvgOverall2Rho.FormatType = "F5";
            m_PeakOverall2Rho.FormatType = "F5";
            m_AvgRmsFreqError.FormatType = "F2";
            m_PeakRmsFreqError.FormatType = "F2";
            m_AvgPilotOffset.FormatType = "F2";
            m_PeakPilotOffset.FormatType = "F2";
            m_AvgMaxMACInactCh.FormatType = "F2";
            m_PeakMaxMACInactCh.FormatType = "F2";
            // A location string is shown verbatim; no number formatting is applied to it.
            m_AvgMaxMACInactChLocation.UseExternalFormat = true; // use POWER/CHANNEL format
            m_PeakMaxMACInactChLocation.UseExternalFormat = true; // use POWER/CHANNEL format
            m_AvgMaxDataActCh.FormatType = "F2";
            m_PeakMaxDataActCh.FormatType = "F2";
            m_AvgMaxDataActChLocation.UseExternalFormat = true; // use POWER/CHANNEL format
            m_PeakMaxDataActChLocation.UseExternalFormat = true; // use POWER/CHANNEL format
            m_AvgMinDataActCh.FormatType = "F2";
            m_PeakMinDataActCh.FormatType = "F2";
            m_AvgMinDataActChLocation.UseExternalFormat = true; // use POWER/CHANNEL format
            m_PeakMinDataActChLocation.UseExternalFormat = true; // use POWER/CHANNEL format

            // row is reused here as a plain index. Each marker's text is fixed to "F" and only its
            // Visible flag changes afterwards, through the PassFail setter.
            for (row = 0; row < m_PassFail.Length; row++)
            {
                m_PassFail[row].TextAlign = StringAlignment.Near;
                m_PassFail[row].UseExternalFormat = true;
                m_PassFail[row].FormatedString = "F";
            }
        }



        /// <summary>
        /// Draws every TextDisplay on each paint: slot type in the large font, numeric values and
        /// locations in white, and pass/fail markers in red. The dirty marker is drawn last, on
        /// top. Channel powers go through PowerResultsDraw so they can be rescaled to a readable
        /// unit before drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing but the base paint runs until the control's handle has been created.
            if (Created)
            {
                #region Average row
                m_SlotType.DrawString(e.Graphics, m_LargeFont, WhiteBrush, AnnotationOn);

                m_AvgPilotRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakPilotRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                m_AvgMACRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakMACRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                m_AvgDataRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakDataRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                m_AvgOverall1Rho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakOverall1Rho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                m_AvgOverall2Rho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakOverall2Rho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // These six channel powers are the only values routed through PowerResultsDraw;
                // every other display is drawn as is.
                PowerResultsDraw(m_AvgMaxMACInactCh, e.Graphics);
                PowerResultsDraw(m_PeakMaxMACInactCh, e.Graphics);
                m_AvgMaxMACInactChLocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakMaxMACInactChLocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                PowerResultsDraw(m_AvgMaxDataActCh, e.Graphics);
                PowerResultsDraw(m_PeakMaxDataActCh, e.Graphics);
                m_AvgMaxDataActChLocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakMaxDataActChLocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                PowerResultsDraw(m_AvgMinDataActCh, e.Graphics);
                PowerResultsDraw(m_PeakMinDataActCh, e.Graphics);
                m_AvgMinDataActChLocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakMinDataActChLocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                m_AvgPilotOffset.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakPilotOffset.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_AvgRmsFreqError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakRmsFreqError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Markers are drawn every paint; the Visible flag set by PassFail decides whether
                // each one actually appears.
                for (int i = 0; i < m_PassFail.Length; i++)
                {
                    m_PassFail[i].DrawString(e.Graphics, m_AnnotFont, RedBrush, AnnotationOn);
                }
                #endregion

                // The dirty marker is placed at 85% of the width, 10 px from the top. At the
                // designer width of 861 that gives x = 731. A 30 pt Arial font is supplied if none
                // has been set.
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                        m_dirtyMarkerFont = new Font("Arial", 30);
                    m_dirtyMarker.X = (int)(this.Width * 0.85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }

        /// <summary>
        /// Rescales a power display so its mantissa is readable, then draws it. It handles a "mW"
        /// unit and an empty unit the same way, with three thresholds on the absolute value. Any
        /// other unit is drawn unchanged. The new Value and Unit are written back into the
        /// TextDisplay itself, so a later paint finds the new unit and takes the final else branch,
        /// drawing without scaling again.
        /// </summary>
        private void PowerResultsDraw(TextDisplay power, Graphics g)
        {
            // Thresholds in mW: below 1e-6 is scaled by 1e9 to pW, below 1e-3 by 1e6 to nW, and
            // below 1 by 1e3 to µW. For example, 0.0004 mW fails the first test, passes the
            // second, and becomes 400 nW. A zero value takes the first branch and shows as 0 pW.
            if (power.Unit == "mW")
            {
                if (Math.Abs(power.Value) < 0.000001)
                {
                    power.Value *= 1e9;
                    power.Unit = "pW";
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }

                else if (Math.Abs(power.Value) < 0.001)
                {
                    power.Value *= 1e6;
                    power.Unit = "nW";
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }
                else if (Math.Abs(power.Value) < 1)
                {
                    power.Value *= 1e3;
                    power.Unit = "µW";
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }
                else
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
            }
            else if (power.Unit == "")
            {
                // With no unit, the same thresholds apply, but an engineering suffix is appended
                // instead. For example, 0.02 becomes 20 with "E-3", and 5e-8 becomes 50 with
                // "E-9".
                if (Math.Abs(power.Value) < 0.000001)
                {
                    power.Value *= 1e9;
                    power.Unit = "E-9";
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }

                else if (Math.Abs(power.Value) < 0.001)
                {
                    power.Value *= 1e6;
                    power.Unit = "E-6";
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }
                else if (Math.Abs(power.Value) < 1)
                {
                    power.Value *= 1e3;
                    power.Unit = "E-3";
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }
                else
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
            }
            else
                power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
        }

        #region Properties
        /// <summary>
        /// Writes the display's preformatted text inside a delegate passed to
        /// ControlsHelper.SafeBeginInvoke with this control. Neither this helper nor
        /// SetTextDisplayValue calls Invalidate, so the new value appears on the next paint.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                t.FormatedString = d;
            }));
        }

        /// <summary>
        /// Same marshalling as SetTextDisplayString, but it sets the numeric Value that the display
        /// formats with its FormatType.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                t.Value = d;
            }));
        }


        /// <summary>
        /// Write-only; the string is shown verbatim because m_SlotType uses external formatting.
        /// </summary>
        public string SlotType
        {
            set
            {
                SetTextDisplayString(m_SlotType, value);
            }
        }

        /// <summary>
        /// The setter goes through SetTextDisplayValue, while the getter reads Value straight from
        /// the display, so a read right after a write can return whatever the display currently
        /// holds. The other numeric properties follow the same pattern.
        /// </summary>
        public double AvgPilotRho
        {
            set
            {
                SetTextDisplayValue(m_AvgPilotRho, value);
            }
            get
            {
                return m_AvgPilotRho.Value;
            }
        }

        public double PeakPilotRho
        {
            set
            {
                SetTextDisplayValue(m_PeakPilotRho, value);
            }
            get
            {
                return m_PeakPilotRho.Value;
            }
        }

        public double AvgMACRho
        {
            set
            {
                SetTextDisplayValue(m_AvgMACRho, value);
            }
            get
            {
                return m_AvgMACRho.Value;
            }
        }

        public double PeakMACRho
        {
            set
            {
                SetTextDisplayValue(m_PeakMACRho, value);
            }
            get
            {
                return m_PeakMACRho.Value;
            }
        }

        public double AvgDataRho
        {
            set
            {
                SetTextDisplayValue(m_AvgDataRho, value);
            }
            get
            {
                return m_AvgDataRho.Value;
            }
        }

        public double PeakDataRho
        {
            set
            {
                SetTextDisplayValue(m_PeakDataRho, value);
            }
            get
            {
                return m_PeakDataRho.Value;
            }
        }


        public double PeakOverall1Rho
        {
            set
            {
                SetTextDisplayValue(m_PeakOverall1Rho, value);
            }
            get
            {
                return m_PeakOverall1Rho.Value;
            }
        }

        public double AvgOverall1Rho
        {
            set
            {
                SetTextDisplayValue(m_AvgOverall1Rho, value);
            }
            get
            {
                return m_AvgOverall1Rho.Value;
            }
        }

        public double PeakOverall2Rho
        {
            set
            {
                SetTextDisplayValue(m_PeakOverall2Rho, value);
            }
            get
            {
                return m_PeakOverall2Rho.Value;
            }
        }

        public double AvgOverall2Rho
        {
            set
            {
                SetTextDisplayValue(m_AvgOverall2Rho, value);
            }
            get
            {
                return m_AvgOverall2Rho.Value;
            }
        }

        public double AvgRmsFreqError
        {
            set
            {
                SetTextDisplayValue(m_AvgRmsFreqError, value);
            }
            get
            {
                return m_AvgRmsFreqError.Value;
            }
        }

        public double PeakRmsFreqError
        {
            set
            {
                SetTextDisplayValue(m_PeakRmsFreqError, value);
            }
            get
            {
                return m_PeakRmsFreqError.Value;
            }
        }

        public double AvgPilotOffset
        {
            set
            {
                SetTextDisplayValue(m_AvgPilotOffset, value);
            }
            get
            {
                return m_AvgPilotOffset.Value;
            }
        }

        public double PeakPilotOffset
        {
            set
            {
                SetTextDisplayValue(m_PeakPilotOffset, value);
            }
            get
            {
                return m_PeakPilotOffset.Value;
            }
        }


        /// <summary>
        /// Returns the display object itself rather than a value. Callers set its Value and Unit
        /// directly, without the marshalling the other setters use, and PowerResultsDraw rescales
        /// it at paint time. The other five power properties work the same way.
        /// </summary>
        public TextDisplay AvgMaxMACInactiveChPower
        {
            get
            {
                return m_AvgMaxMACInactCh;
            }
        }

        public string AvgMaxMacInactChLocation
        {
            set
            {
                SetTextDisplayString(m_AvgMaxMACInactChLocation, value);
            }
        }

        public TextDisplay PeakMaxMACInactiveChPower
        {
            get
            {
                return m_PeakMaxMACInactCh;
            }
        }

        public string PeakMaxMacInactChLocation
        {
            set
            {
                SetTextDisplayString(m_PeakMaxMACInactChLocation, value);
            }
        }

        public TextDisplay AvgMaxDataActiveChPower
        {
            get
            {
                return m_AvgMaxDataActCh;
            }
        }

        public string AvgMaxDataActChLocation
        {
            set
            {
                SetTextDisplayString(m_AvgMaxDataActChLocation, value);
            }
        }

        public TextDisplay PeakMaxDataActiveChPower
        {
            get
            {
                return m_PeakMaxDataActCh;
            }
        }

        public string PeakMaxDataActChLocation
        {
            set
            {
                SetTextDisplayString(m_PeakMaxDataActChLocation, value);
            }
        }

        public TextDisplay AvgMinDataActiveChPower
        {
            get
            {
                return m_AvgMinDataActCh;
            }
        }

        public string AvgMinDataActChLocation
        {
            set
            {
                SetTextDisplayString(m_AvgMinDataActChLocation, value);
            }
        }

        public TextDisplay PeakMinDataActiveChPower
        {
            get
            {
                return m_PeakMinDataActCh;
            }
        }

        public string PeakMinDataActChLocation
        {
            set
            {
                SetTextDisplayString(m_PeakMinDataActChLocation, value);
            }
        }


        /// <summary>
        /// Shows marker i only when the array has an entry at i and that entry is greater than
        /// zero. Missing entries hide their marker, and entries past index 9 are ignored. For
        /// example, {1, 0, 2} shows markers 0 and 2 and hides 1 and 3–9. Visibility is set
        /// directly, not through SafeBeginInvoke.
        /// </summary>
        public double[] PassFail
        {
            set
            {
                for (int i = 0; i < m_PassFail.Length; i++)
                    if (i < value.Length)
                        if (value[i] > 0)
                            m_PassFail[i].Visible = true;
                        else
                            m_PassFail[i].Visible = false;

                    else
                        m_PassFail[i].Visible = false;
            }
        }

        #endregion
    }
}
