/*
 * Draws a black panel of modulation-quality results, each with an average column and a peak-hold
 * column, plus location text and red pass/fail markers. InitializeComponent places the fixed
 * caption labels. InitializeTextDisplay then creates the TextDisplay value cells on the same
 * 30-pixel row grid that starts at y 90, and fixes each cell's unit and number format. Callers
 * push results through the public properties, whose setters pass each write to SafeBeginInvoke;
 * the power cells are exposed as whole TextDisplay objects instead. OnPaint draws every cell with
 * the shared fonts and brushes, sends power cells through PowerResultsDraw to rescale small
 * values, and then draws the pass/fail markers and the dirty marker.
 */
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [DesignerCategoryAttribute("")]
    public class RhoCdma1xevChannelMetrics : MetricsDisplayBase
    {

        private IDataDictionary _data;

        /// <summary>
        /// Annotation font (Arial 12 regular) used for every value cell; the large font (Arial 14
        /// bold) is used only for the measured-channel text, matching the bold caption beside it.
        /// </summary>
        private Font m_AnnotFont;
        private Font m_LargeFont;

        /// <summary>
        /// Value cells. Each Avg field is drawn in the column under the "Average" header at x 235,
        /// and each Peak field in the column under "Peak Hold" at x 560. The Location fields are
        /// drawn after the "at" captions, at x 400 and x 740.
        /// </summary>
        private TextDisplay m_MeasCh;
        private TextDisplay m_AvgRho;
        private TextDisplay m_PeakRho;
        private TextDisplay m_AvgRmsEVM;
        private TextDisplay m_PeakRmsEVM;
        private TextDisplay m_AvgPeakEVM;
        private TextDisplay m_PeakPeakEVM;
        private TextDisplay m_AvgPeakCDE;
        private TextDisplay m_PeakPeakCDE;
        private TextDisplay m_AvgPeakCDELocation;
        private TextDisplay m_PeakPeakCDELocation;
        private TextDisplay m_AvgRmsMagError;
        private TextDisplay m_PeakRmsMagError;
        private TextDisplay m_AvgRmsPhaseError;
        private TextDisplay m_PeakRmsPhaseError;
        private TextDisplay m_AvgRmsFreqError;
        private TextDisplay m_PeakRmsFreqError;
        private TextDisplay m_AvgRmsIqOffset;
        private TextDisplay m_PeakRmsIqOffset;
        private TextDisplay m_AvgPilotOffset;
        private TextDisplay m_PeakPilotOffset;
        private TextDisplay m_AvgMaxTimeError;
        private TextDisplay m_PeakMaxTimeError;
        private TextDisplay m_AvgMaxPhaseError;
        private TextDisplay m_PeakMaxPhaseError;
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
        /// Ten pass/fail markers, one per checked result, drawn in red to the right of their value.
        /// Index order: 0 rho, 1 RMS EVM, 2 peak EVM (peak column), 3 frequency error (peak
        /// column), 4 pilot offset, 5 timing error, 6 max phase error, 7 MAC inactive, 8 max data
        /// active, 9 min data active. The CDE, magnitude, RMS phase and I/Q rows have no marker.
        /// </summary>
        private TextDisplay[] m_PassFail;

        /// <summary>
        /// Static captions created and positioned in InitializeComponent; their y positions must
        /// stay in step with the row grid in InitializeTextDisplay, or captions and values drift
        /// apart.
        /// </summary>
        private System.Windows.Forms.Label labelMeasCh;
        private System.Windows.Forms.Label labelRho;
        private System.Windows.Forms.Label labelEVM;
        private System.Windows.Forms.Label labelPkCDE;
        private Label labelAt1;
        private System.Windows.Forms.Label labelMagError;
        private System.Windows.Forms.Label labelPhaseError;
        private System.Windows.Forms.Label labelFreqError;
        private Label labelIqOffset;
        private Label labelTimeError;
        private Label labelPilotOffset;
        private System.Windows.Forms.Label labelMACInactCh;
        private System.Windows.Forms.Label labelMaxDataActCh;
        private System.Windows.Forms.Label labelMinDataActCh;
        private System.Windows.Forms.Label labelAt2;
        private System.Windows.Forms.Label labelAt3;
        private System.Windows.Forms.Label labelAt4;
        private System.Windows.Forms.Label labelPkEVM;
        private System.Windows.Forms.Label labelAvg;
        private System.Windows.Forms.Label labelPkHold;
        private Label labelMaxPhaseError;
        /// <summary>
        /// label1 to label4 are the "at" captions for the peak-hold column, sitting at x 710 or 711
        /// beside the peak location text at x 740.
        /// </summary>
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;

        /// <summary>
        /// Builds the captions first and then the value cells. The fonts are assigned last, but
        /// OnPaint draws nothing until the control is Created, so the cells are not drawn before
        /// the fonts exist.
        /// </summary>
        public RhoCdma1xevChannelMetrics(IDataDictionary data)
        {
            _data = data;

            InitializeComponent();
            InitializeTextDisplay();
            // User painting with double buffering, so all the text drawn in OnPaint goes to the
            // screen in one pass without flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            
            m_AnnotFont = new Font("Arial", 12, FontStyle.Regular);
            m_LargeFont = new Font("Arial", 14, FontStyle.Bold);

        }

        /// <summary>
        /// Creates and places every static caption, sets the black background, the dirty-marker
        /// font and the 861 by 644 size. SuspendLayout and ResumeLayout(false) wrap the work so the
        /// captions are added without a layout pass for each one.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMeasCh = new System.Windows.Forms.Label();
            this.labelRho = new System.Windows.Forms.Label();
            this.labelEVM = new System.Windows.Forms.Label();
            this.labelPkCDE = new System.Windows.Forms.Label();
            this.labelAt1 = new System.Windows.Forms.Label();
            this.labelMagError = new System.Windows.Forms.Label();
            this.labelPhaseError = new System.Windows.Forms.Label();
            this.labelFreqError = new System.Windows.Forms.Label();
            this.labelIqOffset = new System.Windows.Forms.Label();
            this.labelTimeError = new System.Windows.Forms.Label();
            this.labelPilotOffset = new System.Windows.Forms.Label();
            this.labelMACInactCh = new System.Windows.Forms.Label();
            this.labelMaxDataActCh = new System.Windows.Forms.Label();
            this.labelMinDataActCh = new System.Windows.Forms.Label();
            this.labelAt2 = new System.Windows.Forms.Label();
            this.labelAt3 = new System.Windows.Forms.Label();
            this.labelAt4 = new System.Windows.Forms.Label();
            this.labelPkEVM = new System.Windows.Forms.Label();
            this.labelAvg = new System.Windows.Forms.Label();
            this.labelPkHold = new System.Windows.Forms.Label();
            this.labelMaxPhaseError = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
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
            this.labelMeasCh.Size = new System.Drawing.Size(151, 23);
            this.labelMeasCh.TabIndex = 0;
            this.labelMeasCh.Text = "Measured Ch :";
            // 
            // labelRho
            // 
            this.labelRho.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRho.ForeColor = System.Drawing.Color.White;
            this.labelRho.Location = new System.Drawing.Point(10, 90);
            this.labelRho.Name = "labelRho";
            this.labelRho.Size = new System.Drawing.Size(64, 23);
            this.labelRho.TabIndex = 0;
            this.labelRho.Text = "Rho :";
            // 
            // labelEVM
            // 
            this.labelEVM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEVM.ForeColor = System.Drawing.Color.White;
            this.labelEVM.Location = new System.Drawing.Point(10, 120);
            this.labelEVM.Name = "labelEVM";
            this.labelEVM.Size = new System.Drawing.Size(100, 23);
            this.labelEVM.TabIndex = 2;
            this.labelEVM.Text = "RMS EVM :";
            // 
            // labelPkCDE
            // 
            this.labelPkCDE.Font = new System.Drawing.Font("Arial", 12F);
            this.labelPkCDE.ForeColor = System.Drawing.Color.White;
            this.labelPkCDE.Location = new System.Drawing.Point(10, 180);
            this.labelPkCDE.Name = "labelPkCDE";
            this.labelPkCDE.Size = new System.Drawing.Size(100, 23);
            this.labelPkCDE.TabIndex = 3;
            this.labelPkCDE.Text = "Peak CDE :";
            // 
            // labelAt1
            // 
            this.labelAt1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt1.ForeColor = System.Drawing.Color.White;
            this.labelAt1.Location = new System.Drawing.Point(370, 180);
            this.labelAt1.Name = "labelAt1";
            this.labelAt1.Size = new System.Drawing.Size(26, 22);
            this.labelAt1.TabIndex = 4;
            this.labelAt1.Text = "at";
            // 
            // labelMagError
            // 
            this.labelMagError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMagError.ForeColor = System.Drawing.Color.White;
            this.labelMagError.Location = new System.Drawing.Point(10, 210);
            this.labelMagError.Name = "labelMagError";
            this.labelMagError.Size = new System.Drawing.Size(176, 20);
            this.labelMagError.TabIndex = 5;
            this.labelMagError.Text = "RMS Magnitude Error :";
            // 
            // labelPhaseError
            // 
            this.labelPhaseError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPhaseError.ForeColor = System.Drawing.Color.White;
            this.labelPhaseError.Location = new System.Drawing.Point(10, 240);
            this.labelPhaseError.Name = "labelPhaseError";
            this.labelPhaseError.Size = new System.Drawing.Size(151, 21);
            this.labelPhaseError.TabIndex = 6;
            this.labelPhaseError.Text = "RMS Phase Error :";
            // 
            // labelFreqError
            // 
            this.labelFreqError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFreqError.ForeColor = System.Drawing.Color.White;
            this.labelFreqError.Location = new System.Drawing.Point(11, 270);
            this.labelFreqError.Name = "labelFreqError";
            this.labelFreqError.Size = new System.Drawing.Size(150, 23);
            this.labelFreqError.TabIndex = 7;
            this.labelFreqError.Text = "Frequency  Error :";
            // 
            // labelIqOffset
            // 
            this.labelIqOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIqOffset.ForeColor = System.Drawing.Color.White;
            this.labelIqOffset.Location = new System.Drawing.Point(10, 300);
            this.labelIqOffset.Name = "labelIqOffset";
            this.labelIqOffset.Size = new System.Drawing.Size(135, 22);
            this.labelIqOffset.TabIndex = 8;
            this.labelIqOffset.Text = "I/Q Origin Offset :";
            // 
            // labelTimeError
            // 
            this.labelTimeError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTimeError.ForeColor = System.Drawing.Color.White;
            this.labelTimeError.Location = new System.Drawing.Point(10, 360);
            this.labelTimeError.Name = "labelTimeError";
            this.labelTimeError.Size = new System.Drawing.Size(135, 20);
            this.labelTimeError.TabIndex = 9;
            this.labelTimeError.Text = "Max Timing Error :";
            // 
            // labelPilotOffset
            // 
            this.labelPilotOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPilotOffset.ForeColor = System.Drawing.Color.White;
            this.labelPilotOffset.Location = new System.Drawing.Point(11, 330);
            this.labelPilotOffset.Name = "labelPilotOffset";
            this.labelPilotOffset.Size = new System.Drawing.Size(99, 20);
            this.labelPilotOffset.TabIndex = 13;
            this.labelPilotOffset.Text = "Pilot Offset :";
            // 
            // labelMACInactCh
            // 
            this.labelMACInactCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMACInactCh.ForeColor = System.Drawing.Color.White;
            this.labelMACInactCh.Location = new System.Drawing.Point(11, 420);
            this.labelMACInactCh.Name = "labelMACInactCh";
            this.labelMACInactCh.Size = new System.Drawing.Size(176, 20);
            this.labelMACInactCh.TabIndex = 9;
            this.labelMACInactCh.Text = "Max MAC Inactive Ch :";
            // 
            // labelMaxDataActCh
            // 
            this.labelMaxDataActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxDataActCh.ForeColor = System.Drawing.Color.White;
            this.labelMaxDataActCh.Location = new System.Drawing.Point(11, 450);
            this.labelMaxDataActCh.Name = "labelMaxDataActCh";
            this.labelMaxDataActCh.Size = new System.Drawing.Size(166, 20);
            this.labelMaxDataActCh.TabIndex = 9;
            this.labelMaxDataActCh.Text = "Max Data Active Ch :";
            // 
            // labelMinDataActCh
            // 
            this.labelMinDataActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMinDataActCh.ForeColor = System.Drawing.Color.White;
            this.labelMinDataActCh.Location = new System.Drawing.Point(11, 480);
            this.labelMinDataActCh.Name = "labelMinDataActCh";
            this.labelMinDataActCh.Size = new System.Drawing.Size(166, 20);
            this.labelMinDataActCh.TabIndex = 9;
            this.labelMinDataActCh.Text = "Min Data Active Ch :";
            // 
            // labelAt2
            // 
            this.labelAt2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt2.ForeColor = System.Drawing.Color.White;
            this.labelAt2.Location = new System.Drawing.Point(371, 420);
            this.labelAt2.Name = "labelAt2";
            this.labelAt2.Size = new System.Drawing.Size(26, 22);
            this.labelAt2.TabIndex = 4;
            this.labelAt2.Text = "at";
            // 
            // labelAt3
            // 
            this.labelAt3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt3.ForeColor = System.Drawing.Color.White;
            this.labelAt3.Location = new System.Drawing.Point(371, 450);
            this.labelAt3.Name = "labelAt3";
            this.labelAt3.Size = new System.Drawing.Size(26, 22);
            this.labelAt3.TabIndex = 4;
            this.labelAt3.Text = "at";
            // 
            // labelAt4
            // 
            this.labelAt4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt4.ForeColor = System.Drawing.Color.White;
            this.labelAt4.Location = new System.Drawing.Point(371, 480);
            this.labelAt4.Name = "labelAt4";
            this.labelAt4.Size = new System.Drawing.Size(26, 22);
            this.labelAt4.TabIndex = 4;
            this.labelAt4.Text = "at";
            // 
            // labelPkEVM
            // 
            this.labelPkEVM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPkEVM.ForeColor = System.Drawing.Color.White;
            this.labelPkEVM.Location = new System.Drawing.Point(10, 150);
            this.labelPkEVM.Name = "labelPkEVM";
            this.labelPkEVM.Size = new System.Drawing.Size(100, 23);
            this.labelPkEVM.TabIndex = 2;
            this.labelPkEVM.Text = "Peak EVM :";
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
            // labelMaxPhaseError
            // 
            this.labelMaxPhaseError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxPhaseError.ForeColor = System.Drawing.Color.White;
            this.labelMaxPhaseError.Location = new System.Drawing.Point(10, 390);
            this.labelMaxPhaseError.Name = "labelMaxPhaseError";
            this.labelMaxPhaseError.Size = new System.Drawing.Size(135, 20);
            this.labelMaxPhaseError.TabIndex = 9;
            this.labelMaxPhaseError.Text = "Max Phase Error :";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(710, 179);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 22);
            this.label1.TabIndex = 4;
            this.label1.Text = "at";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(711, 419);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "at";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(711, 449);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 22);
            this.label3.TabIndex = 4;
            this.label3.Text = "at";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(711, 479);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 22);
            this.label4.TabIndex = 4;
            this.label4.Text = "at";
            // 
            // RhoCdma1xevChannelMetrics
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.labelPilotOffset);
            this.Controls.Add(this.labelMinDataActCh);
            this.Controls.Add(this.labelMaxDataActCh);
            this.Controls.Add(this.labelMACInactCh);
            this.Controls.Add(this.labelMaxPhaseError);
            this.Controls.Add(this.labelTimeError);
            this.Controls.Add(this.labelIqOffset);
            this.Controls.Add(this.labelFreqError);
            this.Controls.Add(this.labelPhaseError);
            this.Controls.Add(this.labelMagError);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelAt4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelAt3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelAt2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelAt1);
            this.Controls.Add(this.labelPkCDE);
            this.Controls.Add(this.labelPkEVM);
            this.Controls.Add(this.labelEVM);
            this.Controls.Add(this.labelPkHold);
            this.Controls.Add(this.labelAvg);
            this.Controls.Add(this.labelMeasCh);
            this.Controls.Add(this.labelRho);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "RhoCdma1xevChannelMetrics";
            this.Size = new System.Drawing.Size(861, 644);
            this.ResumeLayout(false);
        }

        //setup text displays
        private void InitializeTextDisplay()
        {
            // Layout grid for the value cells. Row n sits at y = colAvgOffset + rowOffset * n, so
            // row 0 is at y 90 beside the "Rho :" caption and row 13 is at y 480 beside "Min Data
            // Active Ch :".
            int colOffset = 235;
            int colAvgOffset = 90;
            int col2Offset = 560;
            int rowOffset = 30;
            int row = 0;
            // x positions of the location text in the average and peak columns, just past the "at"
            // captions at 370 and 710.
            int resultOffset = 400;
            int resultOffset2 = 740;
            // Horizontal gap from a value cell to its pass/fail marker: 235 + 100 puts
            // average-column markers at x 335, and 560 + 100 puts peak-column markers at x 660.
            int textOffsetWithoutValue = 100;

            // The length 10 must cover indices 0 to 9 used below; both the pass/fail loop here and
            // the PassFail setter iterate over this length.
            m_PassFail = new TextDisplay[10];

            // MeasCh text
            m_MeasCh = new TextDisplay("", "", 170, 15);

            // Avg Rho text 
            m_AvgRho = new TextDisplay("", "", colOffset, colAvgOffset + rowOffset * row, 0);
            // Row 0, so y = 90 + 30 * 0 = 90. The marker is placed relative to the average cell's
            // X, 100 pixels to its right.
            m_PassFail[0] = new TextDisplay("", "", m_AvgRho.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Rho text 
            m_PeakRho = new TextDisplay("", "", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg RMS EVM text  
            m_AvgRmsEVM = new TextDisplay("", "% rms", colOffset, colAvgOffset + rowOffset * row);
            m_PassFail[1] = new TextDisplay("", "", m_AvgRmsEVM.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak RMS EVM text 
            m_PeakRmsEVM = new TextDisplay("", "% rms", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg Peak EVM text
            m_AvgPeakEVM = new TextDisplay("", "% pk", colOffset, colAvgOffset + rowOffset * row);

            // Peak Peak EVM text 
            m_PeakPeakEVM = new TextDisplay("", "% pk", col2Offset, colAvgOffset + rowOffset * row);
            // row++ is a post-increment here, so the peak cell and its marker both use row 2 (y
            // 150) before row moves to 3 for the CDE line. The average peak-EVM cell has no
            // marker; this one sits in the peak column.
            m_PassFail[2] = new TextDisplay("", "", m_PeakPeakEVM.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row++);

            // Avg Peak CDE text  
            m_AvgPeakCDE = new TextDisplay("", "dB", colOffset, colAvgOffset + rowOffset * row);
            // The CDE cells start with unit "dB", so PowerResultsDraw takes its final branch and
            // draws them unscaled.
            m_PeakPeakCDE = new TextDisplay("", "dB", col2Offset, colAvgOffset + rowOffset * row);

            // Row 3 gives y 180, the same line as the "Peak CDE :" caption and its "at" labels.
            m_AvgPeakCDELocation = new TextDisplay("", "", resultOffset, colAvgOffset + rowOffset * row);
            m_PeakPeakCDELocation = new TextDisplay("", "", resultOffset2, colAvgOffset + rowOffset * row++);

            // Avg RMS Magnitude Error text
            m_AvgRmsMagError = new TextDisplay("", "% rms", colOffset, colAvgOffset + rowOffset * row);

            // Peak RMS Magnitude Error text 
            m_PeakRmsMagError = new TextDisplay("", "% rms", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg RMS Phase Error text 
            m_AvgRmsPhaseError = new TextDisplay("", "° rms", colOffset, colAvgOffset + rowOffset * row);

            // Peak RMS Phase Error text 
            m_PeakRmsPhaseError = new TextDisplay("", "° rms", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg RMS Freq Error text 
            m_AvgRmsFreqError = new TextDisplay("", "Hz", colOffset, colAvgOffset + rowOffset * row);

            // Peak RMS Freq Error text 
            m_PeakRmsFreqError = new TextDisplay("", "Hz", col2Offset, colAvgOffset + rowOffset * row);
            // Frequency-error marker sits in the peak column at row 6, y 270, and row then
            // advances to the I/Q line.
            m_PassFail[3] = new TextDisplay("", "", m_PeakRmsFreqError.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row++);

            // Avg RMS I/Q Offset
            m_AvgRmsIqOffset = new TextDisplay("", "dB", colOffset, colAvgOffset + rowOffset * row);

            // Peak RMS I/Q Offset
            m_PeakRmsIqOffset = new TextDisplay("", "dB", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg Pilot Offset
            m_AvgPilotOffset = new TextDisplay("", "µs", colOffset, colAvgOffset + rowOffset * row);
            // Pilot-offset marker at row 8, y 330, to the right of the average cell.
            m_PassFail[4] = new TextDisplay("", "", m_AvgPilotOffset.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Pilot Offset
            m_PeakPilotOffset = new TextDisplay("", "µs", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg Max Time Error 
            m_AvgMaxTimeError = new TextDisplay("", "ns", colOffset, colAvgOffset + rowOffset * row);
            m_PassFail[5] = new TextDisplay("", "", m_AvgMaxTimeError.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Max Time Error 
            m_PeakMaxTimeError = new TextDisplay("", "ns", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg Max Phase Error text 
            m_AvgMaxPhaseError = new TextDisplay("", "rad", colOffset, colAvgOffset + rowOffset * row);
            m_PassFail[6] = new TextDisplay("", "", m_AvgMaxPhaseError.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Max Phase Error text 
            m_PeakMaxPhaseError = new TextDisplay("", "rad", col2Offset, colAvgOffset + rowOffset * row++);

            // Avg Max MAC Inactive Channel Power
            m_AvgMaxMACInactCh = new TextDisplay("", "", colOffset, colAvgOffset + rowOffset * row);
            // The MAC inactive and data active power cells start with an empty unit, so
            // PowerResultsDraw gives them E-9, E-6 or E-3 suffixes unless a caller sets Unit to
            // "mW" first.
            m_PassFail[7] = new TextDisplay("", "", m_AvgMaxMACInactCh.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Max MAC Inactive Channel Power
            m_PeakMaxMACInactCh = new TextDisplay("", "", col2Offset, colAvgOffset + rowOffset * row);

            // Avg Location Max MAC Inactive Channel Power
            m_AvgMaxMACInactChLocation = new TextDisplay("", "", resultOffset, colAvgOffset + rowOffset * row);

            // Peak Location Max MAC Inactive Channel Power
            m_PeakMaxMACInactChLocation = new TextDisplay("", "", resultOffset2, colAvgOffset + rowOffset * row++);

            // Avg Max Data Active Channel Power
            m_AvgMaxDataActCh = new TextDisplay("", "", colOffset, colAvgOffset + rowOffset * row);
            m_PassFail[8] = new TextDisplay("", "", m_AvgMaxDataActCh.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Max Data Active Channel Power
            m_PeakMaxDataActCh = new TextDisplay("", "", col2Offset, colAvgOffset + rowOffset * row);

            // Avg Location Max Data Active Channel Power
            m_AvgMaxDataActChLocation = new TextDisplay("", "", resultOffset, colAvgOffset + rowOffset * row);

            // Peak Location Max Data Active Channel Power
            m_PeakMaxDataActChLocation = new TextDisplay("", "", resultOffset2, colAvgOffset + rowOffset * row++);

            // Avg Min Data Active Channel Power
            m_AvgMinDataActCh = new TextDisplay("", "", colOffset, colAvgOffset + rowOffset * row);
            m_PassFail[9] = new TextDisplay("", "", m_AvgMinDataActCh.X + textOffsetWithoutValue, colAvgOffset + rowOffset * row);

            // Peak Min Data Active Channel Power
            m_PeakMinDataActCh = new TextDisplay("", "", col2Offset, colAvgOffset + rowOffset * row);

            // Avg Location Min Data Active Channel Power
            m_AvgMinDataActChLocation = new TextDisplay("", "", resultOffset, colAvgOffset + rowOffset * row);

            // Peak Location Min Data Active Channel Power
            m_PeakMinDataActChLocation = new TextDisplay("", "", resultOffset2, colAvgOffset + rowOffset * row++);

            // Near alignment makes each cell's text start at its X rather than center on it, which
            // the fixed column positions above rely on.
            m_MeasCh.TextAlign = StringAlignment.Near;
            m_AvgRho.TextAlign = StringAlignment.Near;
            m_PeakRho.TextAlign = StringAlignment.Near;
            m_AvgRmsEVM.TextAlign = StringAlignment.Near;
            m_PeakRmsEVM.TextAlign = StringAlignment.Near;
            m_AvgPeakEVM.TextAlign = StringAlignment.Near;
            m_PeakPeakEVM.TextAlign = StringAlignment.Near;
            m_AvgPeakCDE.TextAlign = StringAlignment.Near;
            m_PeakPeakCDE.TextAlign = StringAlignment.Near;
            m_AvgPeakCDELocation.TextAlign = StringAlignment.Near;
            m_PeakPeakCDELocation.TextAlign = StringAlignment.Near;
            m_AvgRmsMagError.TextAlign = StringAlignment.Near;
            m_PeakRmsMagError.TextAlign = StringAlignment.Near;
            m_AvgRmsPhaseError.TextAlign = StringAlignment.Near;
            m_PeakRmsPhaseError.TextAlign = StringAlignment.Near;
            m_AvgRmsFreqError.TextAlign = StringAlignment.Near;
            m_PeakRmsFreqError.TextAlign = StringAlignment.Near;
            m_AvgRmsIqOffset.TextAlign = StringAlignment.Near;
            m_PeakRmsIqOffset.TextAlign = StringAlignment.Near;
            m_AvgPilotOffset.TextAlign = StringAlignment.Near;
            m_PeakPilotOffset.TextAlign = StringAlignment.Near;
            m_AvgMaxTimeError.TextAlign = StringAlignment.Near;
            m_PeakMaxTimeError.TextAlign = StringAlignment.Near;
            m_AvgMaxPhaseError.TextAlign = StringAlignment.Near;
            m_PeakMaxPhaseError.TextAlign = StringAlignment.Near;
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


            // The measured-channel text is shown from FormatedString, set through MeasChType,
            // instead of from a formatted numeric Value.
            m_MeasCh.UseExternalFormat = true;


            // Format strings per result: rho shows five decimals, max phase error six, and every
            // other numeric cell two.
            m_AvgRho.FormatType = "F5";
            m_PeakRho.FormatType = "F5";
            m_AvgRmsEVM.FormatType = "F2";
            m_PeakRmsEVM.FormatType = "F2";
            m_AvgPeakEVM.FormatType = "F2";
            m_PeakPeakEVM.FormatType = "F2";
            m_AvgPeakCDE.FormatType = "F2";
            m_PeakPeakCDE.FormatType = "F2";
            // Location cells also take their text through FormatedString, set by the string
            // location properties.
            m_AvgPeakCDELocation.UseExternalFormat = true;
            m_PeakPeakCDELocation.UseExternalFormat = true;
            m_AvgRmsMagError.FormatType = "F2";
            m_PeakRmsMagError.FormatType = "F2";
            m_AvgRmsPhaseError.FormatType = "F2";
            m_PeakRmsPhaseError.FormatType = "F2";
            m_AvgRmsFreqError.FormatType = "F2";
            m_PeakRmsFreqError.FormatType = "F2";
            m_AvgRmsIqOffset.FormatType = "F2";
            m_PeakRmsIqOffset.FormatType = "F2";
            m_AvgPilotOffset.FormatType = "F2";
            m_PeakPilotOffset.FormatType = "F2";
            m_AvgMaxTimeError.FormatType = "F2";
            m_PeakMaxTimeError.FormatType = "F2";
            m_AvgMaxPhaseError.FormatType = "F6";
            m_PeakMaxPhaseError.FormatType = "F6";
            m_AvgMaxMACInactCh.FormatType = "F2";
            m_PeakMaxMACInactCh.FormatType = "F2";
            m_AvgMaxMACInactChLocation.UseExternalFormat = true;
            m_PeakMaxMACInactChLocation.UseExternalFormat = true;
            m_AvgMaxDataActCh.FormatType = "F2";
            m_PeakMaxDataActCh.FormatType = "F2";
            m_AvgMaxDataActChLocation.UseExternalFormat = true;
            m_PeakMaxDataActChLocation.UseExternalFormat = true;
            m_AvgMinDataActCh.FormatType = "F2";
            m_PeakMinDataActCh.FormatType = "F2";
            m_AvgMinDataActChLocation.UseExternalFormat = true;
            m_PeakMinDataActChLocation.UseExternalFormat = true;

            // Reuses row as the loop index, since the layout pass above is finished. Every marker
            // shows the fixed text "F" through the external-format path; whether it appears is
            // decided by its Visible flag, which the PassFail setter writes.
            for (row = 0; row < m_PassFail.Length; row++)
            {
                m_PassFail[row].TextAlign = StringAlignment.Near;
                m_PassFail[row].UseExternalFormat = true;
                m_PassFail[row].FormatedString = "F";
            }
        }

        /// <summary>
        /// Paints the values over the caption labels. The order only matters where output overlaps:
        /// the pass/fail markers and the dirty marker come last, so they are drawn on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Skips drawing until the window handle exists.
            if (Created)
            {
                m_MeasCh.DrawString(e.Graphics, m_LargeFont, WhiteBrush, AnnotationOn);

                // Avg Rho text  
                m_AvgRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakRho.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg RMS EVM text  
                m_AvgRmsEVM.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakRmsEVM.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg Peak EVM text  
                m_AvgPeakEVM.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakPeakEVM.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // CDE cells go through PowerResultsDraw, but with their "dB" unit they are drawn
                // unchanged.
                PowerResultsDraw(m_AvgPeakCDE, e.Graphics);
                PowerResultsDraw(m_PeakPeakCDE, e.Graphics);
                m_AvgPeakCDELocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_PeakPeakCDELocation.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg Rms Magnitude Error
                m_AvgRmsMagError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                // Peak Rms Magnitude Error
                m_PeakRmsMagError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg Rms Phase Error
                m_AvgRmsPhaseError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                // Peak Rms Phase Error
                m_PeakRmsPhaseError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg Rms I/Q Offset
                m_AvgRmsIqOffset.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                // Peak Rms I/Q Offset
                m_PeakRmsIqOffset.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg Pilot Offset
                m_AvgPilotOffset.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                // Peak Pilot Offset
                m_PeakPilotOffset.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Avg Max Time Error 
                m_AvgMaxTimeError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                // Peak Max Time Error 
                m_PeakMaxTimeError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                //Avg Max Phase Error
                m_AvgMaxPhaseError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                //Peak Max Phase Error
                m_PeakMaxPhaseError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Power cells are drawn through PowerResultsDraw, which can rewrite their Value
                // and Unit before drawing.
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


                // Avg RMS Freq Error 
                m_AvgRmsFreqError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Peak RMS Freq Error 
                m_PeakRmsFreqError.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                // Markers use RedBrush, while every value uses WhiteBrush.
                for (int i = 0; i < m_PassFail.Length; i++)
                {
                    m_PassFail[i].DrawString(e.Graphics, m_AnnotFont, RedBrush, AnnotationOn);
                }

                // The dirty-marker font is created on first use if none is set. The marker is
                // placed at 85% of the width: for the designed width of 861, (int)(861 * 0.85) =
                // 731.
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                        m_dirtyMarkerFont = new Font("Arial", 30);


                    m_dirtyMarker.X = (int)(Width * 0.85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }

        /// <summary>
        /// Rescales a small power value into a readable unit before drawing, changing the cell's
        /// Value and Unit in place. Because Unit changes from "mW" or "" to the scaled unit, later
        /// paints take the final branch and do not scale again; a caller must set Value and Unit
        /// afresh for a new result to be rescaled.
        /// </summary>
        private void PowerResultsDraw(TextDisplay power, Graphics g)
        {
            // For "mW" input the thresholds compare the absolute value, so negative values scale
            // the same way. Example: 0.0005 mW is below 0.001, so it becomes 500 nW.
            if (power.Unit == "mW")
            {
                // Zero also lands here: 0 times 1e9 is still 0, shown with unit "pW".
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
                {
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }
            }
            else if (power.Unit == "")
            {
                // Same thresholds, but the unit becomes an exponent suffix. Example: 0.0042 is at
                // least 0.001 and below 1, so it becomes 4.2 with "E-3".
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
                {
                    power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
                }
            }
            else
                power.DrawString(g, m_AnnotFont, WhiteBrush, AnnotationOn);
        }

        /// <summary>
        /// Writes the cell's display text through SafeBeginInvoke rather than setting it directly.
        /// The captured cell and string are used when the delegate runs.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                t.FormatedString = d;
            });
        }

        /// <summary>
        /// Numeric counterpart of SetTextDisplayString. The getters read Value directly, without
        /// SafeBeginInvoke.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                t.Value = d;
            });
        }

        /// <summary>
        /// Set-only: the measured-channel text has no getter.
        /// </summary>
        public string MeasChType
        {
            set { SetTextDisplayString(m_MeasCh, value); }
        }

        /// <summary>
        /// Numeric results follow one pattern: the getter reads the cell's current Value, and the
        /// setter sends the new value through SetTextDisplayValue.
        /// </summary>
        public double AvgRho
        {
            get { return m_AvgRho.Value; }
            set { SetTextDisplayValue(m_AvgRho, value); }
        }

        public double PeakRho
        {
            get { return m_PeakRho.Value; }
            set { SetTextDisplayValue(m_PeakRho, value); }
        }

        public double AvgRmsEVM
        {
            get { return m_AvgRmsEVM.Value; }
            set { SetTextDisplayValue(m_AvgRmsEVM, value); }
        }

        public double PeakRmsEVM
        {
            get { return m_PeakRmsEVM.Value; }
            set { SetTextDisplayValue(m_PeakRmsEVM, value); }
        }

        public double AvgPeakEVM
        {
            get { return m_AvgPeakEVM.Value; }
            set { SetTextDisplayValue(m_AvgPeakEVM, value); }
        }

        public double PeakPeakEVM
        {
            get { return m_PeakPeakEVM.Value; }
            set { SetTextDisplayValue(m_PeakPeakEVM, value); }
        }

        /// <summary>
        /// Returns the cell itself, so the caller sets both Value and Unit; PowerResultsDraw reads
        /// Unit to choose how the value is drawn.
        /// </summary>
        public TextDisplay AvgPeakCDE
        {
            get { return m_AvgPeakCDE; }
        }

        public TextDisplay PeakPeakCDE
        {
            get { return m_PeakPeakCDE; }
        }

        /// <summary>
        /// Location text is set as a ready-made string, shown through the external-format path.
        /// </summary>
        public string AvgPeakCDELocation
        {
            set { SetTextDisplayString(m_AvgPeakCDELocation, value); }
        }

        public string PeakPeakCDELocation
        {
            set { SetTextDisplayString(m_PeakPeakCDELocation, value); }
        }

        public double AvgRmsMagError
        {
            get { return m_AvgRmsMagError.Value; }
            set { SetTextDisplayValue(m_AvgRmsMagError, value); }
        }

        public double PeakRmsMagError
        {
            get { return m_PeakRmsMagError.Value; }
            set { SetTextDisplayValue(m_PeakRmsMagError, value); }
        }

        public double AvgRmsPhaseError
        {
            get { return m_AvgRmsPhaseError.Value; }
            set { SetTextDisplayValue(m_AvgRmsPhaseError, value); }
        }

        public double PeakRmsPhaseError
        {
            get { return m_PeakRmsPhaseError.Value; }
            set { SetTextDisplayValue(m_PeakRmsPhaseError, value); }
        }

        public double AvgRmsFreqError
        {
            get { return m_AvgRmsFreqError.Value; }
            set { SetTextDisplayValue(m_AvgRmsFreqError, value); }
        }

        public double PeakRmsFreqError
        {
            get { return m_PeakRmsFreqError.Value; }
            set { SetTextDisplayValue(m_PeakRmsFreqError, value); }
        }

        public double AvgRmsIqOffset
        {
            get { return m_AvgRmsIqOffset.Value; }
            set { SetTextDisplayValue(m_AvgRmsIqOffset, value); }
        }

        public double PeakRmsIqOffset
        {
            get { return m_PeakRmsIqOffset.Value; }
            set { SetTextDisplayValue(m_PeakRmsIqOffset, value); }
        }

        public double AvgPilotOffset
        {
            get { return m_AvgPilotOffset.Value; }
            set { SetTextDisplayValue(m_AvgPilotOffset, value); }
        }

        public double PeakPilotOffset
        {
            get { return m_PeakPilotOffset.Value; }
            set { SetTextDisplayValue(m_PeakPilotOffset, value); }
        }

        /// <summary>
        /// The timing and max-phase results are set-only; there is no getter to read them back.
        /// </summary>
        public double AvgMaxTimeError
        {
            set { SetTextDisplayValue(m_AvgMaxTimeError, value); }
        }

        public double PeakMaxTimeError
        {
            set { SetTextDisplayValue(m_PeakMaxTimeError, value); }
        }

        public double AvgMaxPhaseError
        {
            set { SetTextDisplayValue(m_AvgMaxPhaseError, value); }
        }

        public double PeakMaxPhaseError
        {
            set { SetTextDisplayValue(m_PeakMaxPhaseError, value); }
        }

        /// <summary>
        /// Power cells are exposed whole, like the CDE cells, so a caller can set the unit that
        /// PowerResultsDraw scales from.
        /// </summary>
        public TextDisplay AvgMaxMACInactiveChPower
        {
            get { return m_AvgMaxMACInactCh; }
        }

        public string AvgMaxMacInactChLocation
        {
            set { SetTextDisplayString(m_AvgMaxMACInactChLocation, value); }
        }

        public TextDisplay PeakMaxMACInactiveChPower
        {
            get { return m_PeakMaxMACInactCh; }
        }

        public string PeakMaxMacInactChLocation
        {
            set { SetTextDisplayString(m_PeakMaxMACInactChLocation, value); }
        }

        public TextDisplay AvgMaxDataActiveChPower
        {
            get { return m_AvgMaxDataActCh; }
        }
        public string AvgMaxDataActChLocation
        {
            set { SetTextDisplayString(m_AvgMaxDataActChLocation, value); }
        }

        public TextDisplay PeakMaxDataActiveChPower
        {
            get { return m_PeakMaxDataActCh; }
        }

        public string PeakMaxDataActChLocation
        {
            set { SetTextDisplayString(m_PeakMaxDataActChLocation, value); }
        }

        public TextDisplay AvgMinDataActiveChPower
        {
            get { return m_AvgMinDataActCh; }
        }

        public string AvgMinDataActChLocation
        {
            set { SetTextDisplayString(m_AvgMinDataActChLocation, value); }
        }

        public TextDisplay PeakMinDataActiveChPower
        {
            get { return m_PeakMinDataActCh; }
        }

        public string PeakMinDataActChLocation
        {
            set { SetTextDisplayString(m_PeakMinDataActChLocation, value); }
        }

        /// <summary>
        /// Shows marker i when value[i] is greater than 0, and hides it otherwise. Markers with no
        /// matching entry are hidden, so {1, 0} shows only the rho marker and hides the other nine.
        /// The array must not be null, since value.Length is read on the first pass. Entries past
        /// index 9 are ignored.
        /// </summary>
        public double[] PassFail
        {
            set
            {
                for (int i = 0; i < m_PassFail.Length; i++)
                {
                    if (i < value.Length)
                    {
                        if (value[i] > 0)
                        {
                            m_PassFail[i].Visible = true;
                        }
                        else
                            m_PassFail[i].Visible = false;
                    }
                    else
                        m_PassFail[i].Visible = false;
                }
            }
        }
    }
}
