/*
 * Shows one slot's demodulation and power results on a fixed black panel. Static captions are
 * WinForms Labels built in InitializeComponent, and each value is a TextDisplay created in
 * InitializeTextDisplay at coordinates that line up with its caption's row. Public property
 * setters hand each new number or string to SetTextDisplayValue or SetTextDisplayString, which
 * pass the assignment as a delegate to ControlsHelper.SafeBeginInvoke with this control. OnPaint
 * then draws every TextDisplay with the bold or small font, sending the power readings through
 * PowerResultsDraw for unit scaling, and draws the dirty marker last when it is visible. The
 * TextDisplay fields exist only after the constructor has run InitializeTextDisplay, and every
 * setter and OnPaint dereferences them.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

#endregion Using directives

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")] // Prevent the designer from removing the InitializeComponent method
    public class RhoCdma1xev1SlotMetrics : MetricsDisplayBase
    {
        #region Constructor

        private IDataDictionary _data;

        /// <summary>
        /// Builds the caption labels first, then the value displays, then sets the painting styles
        /// and fonts that OnPaint needs. OnPaint draws nothing until the control is Created, so the
        /// fonts assigned after the two initializers are in place before any paint uses them.
        /// </summary>
        public RhoCdma1xev1SlotMetrics(IDataDictionary data)
        {
            _data = data;

            InitializeComponent();
            InitializeTextDisplay();

            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes the control do all of its
            // drawing in OnPaint into an off-screen buffer, so the many DrawString calls per paint
            // do not flicker.
            this.SetStyle(ControlStyles.UserPaint
                    | ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.DoubleBuffer, true);
            // TimeSlot and MeasCh are drawn with this bold 14-point font, and every other value
            // uses the 12-point m_SmallFont. These sizes match the fonts of the labels beside
            // them.
            m_AnnotFont = new Font("Arial", 14, FontStyle.Bold);
            m_SmallFont = new Font("Arial", 12);
        }

        /// <summary>
        /// Creates the caption labels and places each one at x 10 (or 420 to 440 for the right-hand
        /// column) on the same y as its value display: 70 for the measured channel, 100 for Rho,
        /// and 240 through 390 in steps of 30 for the modulation rows. Changing a label's Location
        /// without moving its TextDisplay in InitializeTextDisplay will misalign the row.
        /// SuspendLayout and ResumeLayout(false) bracket the setup so layout runs once rather than
        /// once per control.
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
            this.labelActCh = new System.Windows.Forms.Label();
            this.labelPNum = new System.Windows.Forms.Label();
            this.labelMNum = new System.Windows.Forms.Label();
            this.labelDNum = new System.Windows.Forms.Label();
            this.labelPilotOffset = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelSlotType = new System.Windows.Forms.Label();
            this.labelPreamLen = new System.Windows.Forms.Label();
            this.labelMACIndex = new System.Windows.Forms.Label();
            this.labelMACInactCh = new System.Windows.Forms.Label();
            this.labelMaxDataActCh = new System.Windows.Forms.Label();
            this.labelMinDataActCh = new System.Windows.Forms.Label();
            this.labelAt2 = new System.Windows.Forms.Label();
            this.labelAt3 = new System.Windows.Forms.Label();
            this.labelAt4 = new System.Windows.Forms.Label();
            this.labelDataFormat = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();

            this.SuspendLayout();
            // 
            // labelMeasCh
            // 
            this.labelMeasCh.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMeasCh.ForeColor = System.Drawing.Color.White;
            this.labelMeasCh.Location = new System.Drawing.Point(10, 70);
            this.labelMeasCh.Name = "labelMeasCh";
            this.labelMeasCh.Size = new System.Drawing.Size(151, 23);
            this.labelMeasCh.TabIndex = 0;
            this.labelMeasCh.Text = "Measured Ch :";
            // 
            // labelRho
            // 
            this.labelRho.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRho.ForeColor = System.Drawing.Color.White;
            this.labelRho.Location = new System.Drawing.Point(10, 100);
            this.labelRho.Name = "labelRho";
            this.labelRho.Size = new System.Drawing.Size(64, 23);
            this.labelRho.TabIndex = 0;
            this.labelRho.Text = "Rho :";
            // 
            // labelEVM
            // 
            this.labelEVM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEVM.ForeColor = System.Drawing.Color.White;
            this.labelEVM.Location = new System.Drawing.Point(10, 130);
            this.labelEVM.Name = "labelEVM";
            this.labelEVM.Size = new System.Drawing.Size(64, 23);
            this.labelEVM.TabIndex = 2;
            this.labelEVM.Text = "EVM :";
            // 
            // labelPkCDE
            // 
            this.labelPkCDE.Font = new System.Drawing.Font("Arial", 12F);
            this.labelPkCDE.ForeColor = System.Drawing.Color.White;
            this.labelPkCDE.Location = new System.Drawing.Point(10, 210);
            this.labelPkCDE.Name = "labelPkCDE";
            this.labelPkCDE.Size = new System.Drawing.Size(111, 23);
            this.labelPkCDE.TabIndex = 3;
            this.labelPkCDE.Text = "Peak CDE :";
            // 
            // labelAt1
            // 
            this.labelAt1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt1.ForeColor = System.Drawing.Color.White;
            this.labelAt1.Location = new System.Drawing.Point(420, 210);
            this.labelAt1.Name = "labelAt1";
            this.labelAt1.Size = new System.Drawing.Size(26, 22);
            this.labelAt1.TabIndex = 4;
            this.labelAt1.Text = "at";
            // 
            // labelMagError
            // 
            this.labelMagError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMagError.ForeColor = System.Drawing.Color.White;
            this.labelMagError.Location = new System.Drawing.Point(10, 240);
            this.labelMagError.Name = "labelMagError";
            this.labelMagError.Size = new System.Drawing.Size(135, 20);
            this.labelMagError.TabIndex = 5;
            this.labelMagError.Text = "Magnitude Error :";
            // 
            // labelPhaseError
            // 
            this.labelPhaseError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPhaseError.ForeColor = System.Drawing.Color.White;
            this.labelPhaseError.Location = new System.Drawing.Point(10, 270);
            this.labelPhaseError.Name = "labelPhaseError";
            this.labelPhaseError.Size = new System.Drawing.Size(120, 21);
            this.labelPhaseError.TabIndex = 6;
            this.labelPhaseError.Text = "Phase Error :";
            // 
            // labelFreqError
            // 
            this.labelFreqError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFreqError.ForeColor = System.Drawing.Color.White;
            this.labelFreqError.Location = new System.Drawing.Point(11, 300);
            this.labelFreqError.Name = "labelFreqError";
            this.labelFreqError.Size = new System.Drawing.Size(150, 23);
            this.labelFreqError.TabIndex = 7;
            this.labelFreqError.Text = "Frequency  Error :";
            // 
            // labelIqOffset
            // 
            this.labelIqOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIqOffset.ForeColor = System.Drawing.Color.White;
            this.labelIqOffset.Location = new System.Drawing.Point(10, 330);
            this.labelIqOffset.Name = "labelIqOffset";
            this.labelIqOffset.Size = new System.Drawing.Size(135, 22);
            this.labelIqOffset.TabIndex = 8;
            this.labelIqOffset.Text = "I/Q Origin Offset :";
            // 
            // labelActCh
            // 
            this.labelActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActCh.ForeColor = System.Drawing.Color.White;
            this.labelActCh.Location = new System.Drawing.Point(10, 390);
            this.labelActCh.Name = "labelActCh";
            this.labelActCh.Size = new System.Drawing.Size(135, 20);
            this.labelActCh.TabIndex = 9;
            this.labelActCh.Text = "Active Channels :";
            // 
            // labelPNum
            // 
            this.labelPNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPNum.ForeColor = System.Drawing.Color.White;
            this.labelPNum.Location = new System.Drawing.Point(202, 390);
            this.labelPNum.Name = "labelPNum";
            this.labelPNum.Size = new System.Drawing.Size(30, 25);
            this.labelPNum.TabIndex = 10;
            this.labelPNum.Text = "P :";
            // 
            // labelMNum
            // 
            this.labelMNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMNum.ForeColor = System.Drawing.Color.White;
            this.labelMNum.Location = new System.Drawing.Point(332, 390);
            this.labelMNum.Name = "labelMNum";
            this.labelMNum.Size = new System.Drawing.Size(32, 25);
            this.labelMNum.TabIndex = 11;
            this.labelMNum.Text = "M :";
            // 
            // labelDNum
            // 
            this.labelDNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDNum.ForeColor = System.Drawing.Color.White;
            this.labelDNum.Location = new System.Drawing.Point(462, 390);
            this.labelDNum.Name = "labelDNum";
            this.labelDNum.Size = new System.Drawing.Size(36, 25);
            this.labelDNum.TabIndex = 12;
            this.labelDNum.Text = "D :";
            // 
            // labelPilotOffset
            // 
            this.labelPilotOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPilotOffset.ForeColor = System.Drawing.Color.White;
            this.labelPilotOffset.Location = new System.Drawing.Point(11, 360);
            this.labelPilotOffset.Name = "labelPilotOffset";
            this.labelPilotOffset.Size = new System.Drawing.Size(121, 20);
            this.labelPilotOffset.TabIndex = 13;
            this.labelPilotOffset.Text = "Pilot Offset :";
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(356, 10);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(179, 23);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Result Metrics";
            // 
            // labelSlotType
            // 
            this.labelSlotType.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSlotType.ForeColor = System.Drawing.Color.White;
            this.labelSlotType.Location = new System.Drawing.Point(440, 70);
            this.labelSlotType.Name = "labelSlotType";
            this.labelSlotType.Size = new System.Drawing.Size(95, 20);
            this.labelSlotType.TabIndex = 5;
            this.labelSlotType.Text = "Slot Type :";
            // 
            // labelPreamLen
            // 
            this.labelPreamLen.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPreamLen.ForeColor = System.Drawing.Color.White;
            this.labelPreamLen.Location = new System.Drawing.Point(10, 470);
            this.labelPreamLen.Name = "labelPreamLen";
            this.labelPreamLen.Size = new System.Drawing.Size(151, 20);
            this.labelPreamLen.TabIndex = 9;
            this.labelPreamLen.Text = "Preamble Length :";
            // 
            // labelMACIndex
            // 
            this.labelMACIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMACIndex.ForeColor = System.Drawing.Color.White;
            this.labelMACIndex.Location = new System.Drawing.Point(420, 470);
            this.labelMACIndex.Name = "labelMACIndex";
            this.labelMACIndex.Size = new System.Drawing.Size(106, 20);
            this.labelMACIndex.TabIndex = 9;
            this.labelMACIndex.Text = "MAC Index :";
            // 
            // labelMACInactCh
            // 
            this.labelMACInactCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMACInactCh.ForeColor = System.Drawing.Color.White;
            this.labelMACInactCh.Location = new System.Drawing.Point(10, 500);
            this.labelMACInactCh.Name = "labelMACInactCh";
            this.labelMACInactCh.Size = new System.Drawing.Size(176, 20);
            this.labelMACInactCh.TabIndex = 9;
            this.labelMACInactCh.Text = "Max MAC Inactive Ch :";
            // 
            // labelMaxDataActCh
            // 
            this.labelMaxDataActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxDataActCh.ForeColor = System.Drawing.Color.White;
            this.labelMaxDataActCh.Location = new System.Drawing.Point(10, 530);
            this.labelMaxDataActCh.Name = "labelMaxDataActCh";
            this.labelMaxDataActCh.Size = new System.Drawing.Size(166, 20);
            this.labelMaxDataActCh.TabIndex = 9;
            this.labelMaxDataActCh.Text = "Max Data Active Ch :";
            // 
            // labelMinDataActCh
            // 
            this.labelMinDataActCh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMinDataActCh.ForeColor = System.Drawing.Color.White;
            this.labelMinDataActCh.Location = new System.Drawing.Point(10, 560);
            this.labelMinDataActCh.Name = "labelMinDataActCh";
            this.labelMinDataActCh.Size = new System.Drawing.Size(166, 20);
            this.labelMinDataActCh.TabIndex = 9;
            this.labelMinDataActCh.Text = "Min Data Active Ch :";
            // 
            // labelAt2
            // 
            this.labelAt2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt2.ForeColor = System.Drawing.Color.White;
            this.labelAt2.Location = new System.Drawing.Point(420, 500);
            this.labelAt2.Name = "labelAt2";
            this.labelAt2.Size = new System.Drawing.Size(26, 22);
            this.labelAt2.TabIndex = 4;
            this.labelAt2.Text = "at";
            // 
            // labelAt3
            // 
            this.labelAt3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt3.ForeColor = System.Drawing.Color.White;
            this.labelAt3.Location = new System.Drawing.Point(420, 530);
            this.labelAt3.Name = "labelAt3";
            this.labelAt3.Size = new System.Drawing.Size(26, 22);
            this.labelAt3.TabIndex = 4;
            this.labelAt3.Text = "at";
            // 
            // labelAt4
            // 
            this.labelAt4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAt4.ForeColor = System.Drawing.Color.White;
            this.labelAt4.Location = new System.Drawing.Point(420, 560);
            this.labelAt4.Name = "labelAt4";
            this.labelAt4.Size = new System.Drawing.Size(26, 22);
            this.labelAt4.TabIndex = 4;
            this.labelAt4.Text = "at";
            // 
            // labelDataFormat
            // 
            this.labelDataFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDataFormat.ForeColor = System.Drawing.Color.White;
            this.labelDataFormat.Location = new System.Drawing.Point(440, 100);
            this.labelDataFormat.Name = "labelDataFormat";
            this.labelDataFormat.Size = new System.Drawing.Size(166, 22);
            this.labelDataFormat.TabIndex = 8;
            this.labelDataFormat.Text = "Data Mod Scheme :";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(10, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Slot # :";
            // 
            // RhoCdma1xev1SlotMetrics
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.labelPilotOffset);
            this.Controls.Add(this.labelDNum);
            this.Controls.Add(this.labelMNum);
            this.Controls.Add(this.labelPNum);
            this.Controls.Add(this.labelMACIndex);
            this.Controls.Add(this.labelMinDataActCh);
            this.Controls.Add(this.labelMaxDataActCh);
            this.Controls.Add(this.labelMACInactCh);
            this.Controls.Add(this.labelPreamLen);
            this.Controls.Add(this.labelActCh);
            this.Controls.Add(this.labelDataFormat);
            this.Controls.Add(this.labelIqOffset);
            this.Controls.Add(this.labelFreqError);
            this.Controls.Add(this.labelPhaseError);
            this.Controls.Add(this.labelSlotType);
            this.Controls.Add(this.labelMagError);
            this.Controls.Add(this.labelAt4);
            this.Controls.Add(this.labelAt3);
            this.Controls.Add(this.labelAt2);
            this.Controls.Add(this.labelAt1);
            this.Controls.Add(this.labelPkCDE);
            this.Controls.Add(this.labelEVM);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelMeasCh);
            this.Controls.Add(this.labelRho);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "RhoCdma1xev1SlotMetrics";
            this.Size = new System.Drawing.Size(861, 644);

            this.ResumeLayout(false);
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Whole-number slot index. The getter casts the stored value to int, so a stored 3.7 reads
        /// back as 3.0.
        /// </summary>
        public double TimeSlot
        {
            get
            {
                int slot = (int)m_TimeSlot.Value;
                return slot;
            }
            set
            {
                // Any negative slot is stored as negative infinity rather than as the number
                // itself. NumChPilot, NumChMac, NumChData, PreambleLength and MACIndex apply the
                // same rule.
                if (value < 0) value = Double.NegativeInfinity;
                SetTextDisplayValue(m_TimeSlot, value);
            }
        }

        /// <summary>
        /// Write-only. The string is shown as given because m_MeasCh has UseExternalFormat set.
        /// SlotType and ModFormat work the same way.
        /// </summary>
        public string MeasChType
        {
            set
            {
                SetTextDisplayString(m_MeasCh, value);
            }
        }

        public string SlotType
        {
            set
            {
                SetTextDisplayString(m_SlotType, value);
            }
        }

        public string ModFormat
        {
            set
            {
                SetTextDisplayString(m_DataFormat, value);
            }
        }

        /// <summary>
        /// Shown with five decimals ("F5"). The getter returns the display's current Value, which
        /// the setter changes only once the queued delegate has run.
        /// </summary>
        public double Rho
        {
            get
            {
                return (m_Rho.Value);
            }
            set
            {
                SetTextDisplayValue(m_Rho, value);
            }
        }

        public double RmsEVM
        {
            get
            {
                return (m_RmsEVM.Value);
            }
            set
            {
                SetTextDisplayValue(m_RmsEVM, value);
            }
        }

        public double PeakEVM
        {
            get
            {
                return (m_PeakEVM.Value);
            }
            set
            {
                SetTextDisplayValue(m_PeakEVM, value);
            }
        }

        /// <summary>
        /// Returns the display object itself rather than a number, so callers set its Value and
        /// Unit directly, without going through SafeBeginInvoke. The Unit they leave on it decides
        /// which branch PowerResultsDraw takes.
        /// </summary>
        public TextDisplay PeakCDE
        {
            get
            {
                return (m_PeakCDE);
            }
        }

        /// <summary>
        /// Text drawn at x 450 after the "at" label on the Peak CDE row. The value is shown as
        /// given, not number-formatted.
        /// </summary>
        public string PeakCDELocation
        {
            set
            {
                SetTextDisplayString(m_PeakCDELocation, value);
            }
        }

        public double RmsMagError
        {
            get
            {
                return (m_RmsMagError.Value);
            }
            set
            {
                SetTextDisplayValue(m_RmsMagError, value);
            }
        }

        public double RmsPhaseError
        {
            get
            {
                return (m_RmsPhaseError.Value);
            }
            set
            {
                SetTextDisplayValue(m_RmsPhaseError, value);
            }
        }

        public double RmsFreqError
        {
            get
            {
                return (m_RmsFreqError.Value);
            }
            set
            {
                SetTextDisplayValue(m_RmsFreqError, value);
            }
        }

        public double RmsIqOffset
        {
            get
            {
                return (m_RmsIqOffset.Value);
            }
            set
            {
                SetTextDisplayValue(m_RmsIqOffset, value);
            }
        }

        public double PilotOffset
        {
            get
            {
                return (m_PilotOffset.Value);
            }
            set
            {
                SetTextDisplayValue(m_PilotOffset, value);
            }
        }

        /// <summary>
        /// Pilot channel count, drawn after the "P :" label. Like NumChMac and NumChData, the
        /// getter truncates the stored value to an int.
        /// </summary>
        public double NumChPilot
        {
            get
            {
                return (int)m_NumChPilot.Value;
            }
            set
            {
                if (value < 0) value = Double.NegativeInfinity;
                SetTextDisplayValue(m_NumChPilot, value);
            }
        }

        public double NumChMac
        {
            get
            {
                return (int)m_NumChMac.Value;
            }
            set
            {
                if (value < 0) value = Double.NegativeInfinity;
                SetTextDisplayValue(m_NumChMac, value);
            }
        }

        public double NumChData
        {
            get
            {
                return (int)m_NumChData.Value;
            }
            set
            {
                if (value < 0) value = Double.NegativeInfinity;
                SetTextDisplayValue(m_NumChData, value);
            }
        }

        /// <summary>
        /// Write-only. Drawn with "F0" on the first detailed-results row at y 470, which it shares
        /// with MACIndex at x 520.
        /// </summary>
        public double PreambleLength
        {
            set
            {
                if (value < 0) value = Double.NegativeInfinity;
                SetTextDisplayValue(m_PreambleLength, value);
            }
        }

        public double MACIndex
        {
            set
            {
                if (value < 0) value = Double.NegativeInfinity;
                SetTextDisplayValue(m_MACIndex, value);
            }
        }

        /// <summary>
        /// Like PeakCDE, exposes the display so the caller can set its value and unit. OnPaint
        /// draws it through PowerResultsDraw.
        /// </summary>
        public TextDisplay MaxMACInactiveChPower
        {
            get
            {
                return (m_MaxMACInactCh);
            }
        }

        public string MaxMACInactChLocation
        {
            set
            {
                SetTextDisplayString(m_MaxMACInactChLocation, value);
            }

        }

        public TextDisplay MaxDataActiveChPower
        {
            get
            {
                return (m_MaxDataActCh);
            }
        }

        public string MaxDataActChLocation
        {
            set
            {
                SetTextDisplayString(m_MaxDataActChLocation, value);
            }
        }

        public TextDisplay MinDataActiveChPower
        {
            get
            {
                return (m_MinDataActCh);
            }
        }

        public string MinDataActChLocation
        {
            set
            {
                SetTextDisplayString(m_MinDataActChLocation, value);
            }
        }

        #endregion Public Properties

        #region Private Fields part 2

        /// <summary>
        /// Created in the constructor after InitializeTextDisplay and used only inside OnPaint and
        /// PowerResultsDraw.
        /// </summary>
        private Font m_AnnotFont;
        private Font m_SmallFont;

        /// <summary>
        /// One display per shown result, each with its own position, unit suffix and format.
        /// Location displays pair with the power displays of the same row.
        /// </summary>
        private TextDisplay m_TimeSlot;
        private TextDisplay m_MeasCh;
        private TextDisplay m_SlotType;
        private TextDisplay m_Rho;
        private TextDisplay m_DataFormat;
        private TextDisplay m_RmsEVM;
        private TextDisplay m_PeakEVM;

        private TextDisplay m_PeakCDE;
        private TextDisplay m_PeakCDELocation;

        private TextDisplay m_RmsMagError;
        private TextDisplay m_RmsPhaseError;
        private TextDisplay m_RmsFreqError;
        private TextDisplay m_RmsIqOffset;

        private TextDisplay m_NumChPilot;
        private TextDisplay m_NumChMac;
        private TextDisplay m_NumChData;

        private TextDisplay m_PilotOffset;

        private TextDisplay m_PreambleLength;
        private TextDisplay m_MACIndex;

        private TextDisplay m_MaxMACInactCh;
        private TextDisplay m_MaxMACInactChLocation;
        private TextDisplay m_MaxDataActCh;
        private TextDisplay m_MaxDataActChLocation;
        private TextDisplay m_MinDataActCh;
        private TextDisplay m_MinDataActChLocation;

        #endregion Private Fields part 2

        #region Private Methods part 2

        /// <summary>
        /// Creates every value display with an empty caption, a unit suffix and a fixed position,
        /// then sets left alignment and either a numeric format or external formatting. The values
        /// start at x 200 (or 230, 360 and 490 for the channel counts) so that they begin to the
        /// right of their captions.
        /// </summary>
        private void InitializeTextDisplay()
        {
            int left = 200;
            m_TimeSlot = new TextDisplay("", "", 100, 40, 0, 0);
            m_MeasCh = new TextDisplay("", "", 200, 70, 0, 0);
            m_SlotType = new TextDisplay("", "", 610, 70, 0, 0);
            m_Rho = new TextDisplay("", "", left, 100, 0, 0);
            m_DataFormat = new TextDisplay("", "", 610, 100, 0, 0);
            // The unit suffix is the second argument; "% rms" and "% pk" put the RMS and peak EVM
            // readings on the rows at y 130 and y 160.
            m_RmsEVM = new TextDisplay("", "% rms", left, 130, 0, 0);
            m_PeakEVM = new TextDisplay("", "% pk", left, 160, 0, 0);

            // Power results
            left = 200;
            m_PeakCDE = new TextDisplay("", "dB", left, 210, 0, 0);
            m_PeakCDELocation = new TextDisplay("", "", 450, 210, 0, 0);

            // Modulation Accuracy Results
            int H1 = 240;	// FirstRow Location
            // Rows are laid out as H1 + H2 * S, and S++ advances the row only on the last display
            // of a row. This traces to 240 magnitude error, 270 phase, 300 frequency, 330 I/Q
            // offset, 360 pilot offset, and 390 for all three channel counts.
            int H2 = 30;	// Row Height
            int S = 0;		// Each Display multiplies the RowHeight by a Serial Number
            m_RmsMagError = new TextDisplay("", "% rms", left, H1 + H2 * S++, 0, 0);
            m_RmsPhaseError = new TextDisplay("", "° rms", left, H1 + H2 * S++, 0, 0);
            m_RmsFreqError = new TextDisplay("", "Hz", left, H1 + H2 * S++, 0, 0);
            m_RmsIqOffset = new TextDisplay("", "dB", left, H1 + H2 * S++, 0, 0);

            m_PilotOffset = new TextDisplay("", "µs", left, H1 + H2 * S++, 0, 0);

            // The three channel counts share row S = 5 (y 390), and only the third one increments
            // S, so they sit side by side after the P, M and D labels.
            m_NumChPilot = new TextDisplay("", "", 230, H1 + H2 * S, 0, 0);
            m_NumChMac = new TextDisplay("", "", 360, H1 + H2 * S, 0, 0);
            m_NumChData = new TextDisplay("", "", 490, H1 + H2 * S++, 0, 0);

            // Detailed Results
            H1 = 470;    // FirstRow Location
            H2 = 30;    // Row Height
            // The detailed block restarts at y 470. The value and location pairs use the same S
            // before incrementing, giving rows at 470, 500, 530 and 560, which match the "at"
            // labels at x 420.
            S = 0;      // Each Display multiplies the RowHeight by a Serial Number
            left = 200;
            m_PreambleLength = new TextDisplay("", "", left, H1 + H2 * S, 0, 0);
            m_MACIndex = new TextDisplay("", "", 520, H1 + H2 * S++, 0, 0);

            m_MaxMACInactCh = new TextDisplay("", "dBm", left, H1 + H2 * S, 0, 0);
            m_MaxMACInactChLocation = new TextDisplay("", "", 450, H1 + H2 * S++, 0, 0);
            m_MaxDataActCh = new TextDisplay("", "dBm", left, H1 + H2 * S, 0, 0);
            m_MaxDataActChLocation = new TextDisplay("", "", 450, H1 + H2 * S++, 0, 0);
            m_MinDataActCh = new TextDisplay("", "dBm", left, H1 + H2 * S, 0, 0);
            m_MinDataActChLocation = new TextDisplay("", "", 450, H1 + H2 * S++, 0, 0);

            //Set alignment of Textdisplay
            m_TimeSlot.TextAlign = System.Drawing.StringAlignment.Near;
            m_MeasCh.TextAlign = System.Drawing.StringAlignment.Near;
            m_SlotType.TextAlign = System.Drawing.StringAlignment.Near;
            m_Rho.TextAlign = System.Drawing.StringAlignment.Near;
            m_DataFormat.TextAlign = System.Drawing.StringAlignment.Near;
            m_RmsEVM.TextAlign = System.Drawing.StringAlignment.Near;
            m_PeakEVM.TextAlign = System.Drawing.StringAlignment.Near;

            m_PeakCDE.TextAlign = System.Drawing.StringAlignment.Near;
            m_PeakCDELocation.TextAlign = System.Drawing.StringAlignment.Near;

            m_RmsMagError.TextAlign = System.Drawing.StringAlignment.Near;
            m_RmsPhaseError.TextAlign = System.Drawing.StringAlignment.Near;
            m_RmsFreqError.TextAlign = System.Drawing.StringAlignment.Near;
            m_RmsIqOffset.TextAlign = System.Drawing.StringAlignment.Near;

            m_NumChPilot.TextAlign = System.Drawing.StringAlignment.Near;
            m_NumChMac.TextAlign = System.Drawing.StringAlignment.Near;
            m_NumChData.TextAlign = System.Drawing.StringAlignment.Near;

            m_PilotOffset.TextAlign = System.Drawing.StringAlignment.Near;

            m_PreambleLength.TextAlign = System.Drawing.StringAlignment.Near;
            m_MACIndex.TextAlign = System.Drawing.StringAlignment.Near;

            m_MaxMACInactCh.TextAlign = System.Drawing.StringAlignment.Near;
            m_MaxMACInactChLocation.TextAlign = System.Drawing.StringAlignment.Near;
            m_MaxDataActCh.TextAlign = System.Drawing.StringAlignment.Near;
            m_MaxDataActChLocation.TextAlign = System.Drawing.StringAlignment.Near;
            m_MinDataActCh.TextAlign = System.Drawing.StringAlignment.Near;
            m_MinDataActChLocation.TextAlign = System.Drawing.StringAlignment.Near;
            

            //Set Formatttype
            m_TimeSlot.FormatType = "F0";
            // UseExternalFormat marks displays whose text arrives as a ready string through
            // SetTextDisplayString. The others format their numeric Value with the FormatType
            // string.
            m_MeasCh.UseExternalFormat = true;
            m_SlotType.UseExternalFormat = true;
            // These are standard .NET fixed-point format strings: "F5" shows five decimals, "F2"
            // two and "F0" none; for example 0.998765 is shown as 0.99877 under "F5".
            m_Rho.FormatType = "F5";
            m_DataFormat.UseExternalFormat = true;
            m_RmsEVM.FormatType = "F2";
            m_PeakEVM.FormatType = "F2";

            m_PeakCDE.FormatType = "F2";
            m_PeakCDELocation.UseExternalFormat = true;

            m_RmsMagError.FormatType = "F2";
            m_RmsPhaseError.FormatType = "F2";
            m_RmsFreqError.FormatType = "F2";
            m_RmsIqOffset.FormatType = "F2";

            m_NumChPilot.FormatType = "F0";
            m_NumChMac.FormatType = "F0";
            m_NumChData.FormatType = "F0";

            m_PilotOffset.FormatType = "F3";

            m_PreambleLength.FormatType = "F0";
            m_MACIndex.FormatType = "F0";

            m_MaxMACInactCh.FormatType = "F2";
            m_MaxMACInactChLocation.UseExternalFormat = true;
            m_MaxDataActCh.FormatType = "F2";
            m_MaxDataActChLocation.UseExternalFormat = true;
            m_MinDataActCh.FormatType = "F2";
            m_MinDataActChLocation.UseExternalFormat = true;
        }

        /// <summary>
        /// Draws every value display on each paint after the base panel content. Power readings go
        /// through PowerResultsDraw, and all other displays are drawn directly with the white brush
        /// and the base AnnotationOn flag.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Until the window handle exists, the paint handler draws only the base content.
            if (this.Created)
            {
                m_TimeSlot.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);
                m_MeasCh.DrawString(e.Graphics, m_AnnotFont, WhiteBrush, AnnotationOn);

                 m_SlotType.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                 m_Rho.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                 m_DataFormat.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                 m_RmsEVM.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                 m_PeakEVM.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                PowerResultsDraw(m_PeakCDE, e.Graphics);
                 m_PeakCDELocation.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                m_RmsMagError.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                m_RmsPhaseError.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                m_RmsIqOffset.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                m_NumChPilot.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                m_NumChMac.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                m_NumChData.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                m_PreambleLength.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                m_MACIndex.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                PowerResultsDraw(m_MaxMACInactCh, e.Graphics);
                 m_MaxMACInactChLocation.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                PowerResultsDraw(m_MaxDataActCh, e.Graphics);
                 m_MaxDataActChLocation.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                PowerResultsDraw(m_MinDataActCh, e.Graphics);
                 m_MinDataActChLocation.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                m_PilotOffset.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                 m_RmsFreqError.DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                // The marker is placed at 85% of the current width and 10 pixels from the top; at
                // the designed width of 861 that is x 731. It is recomputed on each paint so it
                // follows resizing.
                if (m_dirtyMarker.Visible)
                {
                    // The marker font is created here on first use if it is still null.
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30);
                    }
                    m_dirtyMarker.X = (int)(this.Width * .85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }



            }
		}

		/// <summary>
		/// Rescales a power display for drawing based on its current Unit. With "mW", a reading
		/// below 1e-6 is multiplied by 1e9 and relabelled "pW", below 1e-3 by 1e6 to "nW", and
		/// below 1 by 1e3 to "µW". For example, 0.0005 mW becomes 500 nW. With an empty unit the
		/// same thresholds apply, but the suffixes are "E-9", "E-6" and "E-3". Any other unit,
		/// including the "dB" and "dBm" set in InitializeTextDisplay, is drawn unchanged.
		/// </summary>
		private void PowerResultsDraw(TextDisplay power, Graphics g)
		{
            if (power.Unit == "mW")
            {
                if (Math.Abs(power.Value) < .000001)    // 1 nW
                {
                    // The scaled Value and new Unit are written back into the display itself, not
                    // into a copy.
                    power.Value = power.Value * 1e9;
                    power.Unit = "pW";
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
                else if (Math.Abs(power.Value) < .001)  // 1 µW
                {
                    power.Value = power.Value * 1e6;
                    power.Unit = "nW";
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
                else if (Math.Abs(power.Value) < 1)     // 1 mW
                {
                    power.Value = power.Value * 1e3;
                    power.Unit = "µW";
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
                else
                {
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
            }
            else if (power.Unit == "")
            {
                if (Math.Abs(power.Value) < .000001)    // 1 nW
                {
                    power.Value = power.Value * 1e9;
                    power.Unit = "E-9";
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
                else if (Math.Abs(power.Value) < .001)    // 1 µW
                {
                    power.Value = power.Value * 1e6;
                    power.Unit = "E-6";
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
                else if (Math.Abs(power.Value) < 1)     // 1 mW
                {
                    power.Value = power.Value * 1e3;
                    power.Unit = "E-3";
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
                else
                {
                    power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
                }
            }
            else
            {
                power.DrawString(g, m_SmallFont, WhiteBrush, AnnotationOn);
            }
        }

        /// <summary>
        /// Queues the string assignment rather than setting it at once, so the display text changes
        /// only when the delegate runs.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                t.FormatedString = d;
            }));
        }

        /// <summary>
        /// Same queuing as SetTextDisplayString, but it assigns the numeric Value, which the
        /// display then formats with its FormatType.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                t.Value = d;
            }));
        }

        #endregion Private Methods part 2
        /// <summary>
        /// Caption labels created in InitializeComponent. They only hold fixed text; the measured
        /// values are drawn by the TextDisplay fields in OnPaint.
        /// </summary>
        private Label labelMeasCh;
        private Label labelRho;
        private Label labelEVM;
        private Label labelPkCDE;
        private Label labelAt1;
        private Label labelMagError;
        private Label labelPhaseError;
        private Label labelFreqError;
        private Label labelIqOffset;
        private Label labelActCh;
        private Label labelPNum;
        private Label labelMNum;
        private Label labelDNum;
        private Label labelPilotOffset;
        private Label labelTitle;
        private Label labelSlotType;
        private Label labelPreamLen;
        private Label labelMACIndex;
        private Label labelMACInactCh;
        private Label labelMaxDataActCh;
        private Label labelMinDataActCh;
        private Label labelAt2;
        private Label labelAt3;
        private Label labelAt4;
        private Label labelDataFormat;
        private Label label1;

    } // end class RhoCdma1xev1SlotMetrics
} // end namespace Agilent.SA.Measurements.RhoCdma1xev
