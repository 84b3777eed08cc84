/*
 * Draws a black panel of modulation metrics, such as rho, EVM, peak code-domain error and its
 * code, and frequency, I/Q and time offsets, as text items placed beside fixed labels. Labels come
 * from InitializeComponent and value items from InitializeTextDisplay, both in the constructor,
 * and OnPaint draws every item on each repaint. Initialize must run before the radio device, radio
 * config or trigger parameters are read: it stores them, applies the current "---" states and
 * subscribes change handlers that redo those states. Numeric setters post the new value through
 * ControlsHelper.SafeBeginInvoke. The code-info setters instead rebuild their text at once from
 * the three stored code fields and IsBase.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    [DesignerCategory("")]
    public class RhoCdma2kPolarMetricsGraph : MetricsDisplayBase
    {
        public const int X_LOC_OFFSET_FAIL_IND = 110;
        /// <summary>
        /// Selects the time offset unit text; TimeOffsetDraw reapplies µs while it is true.
        /// </summary>
        private bool m_IsTimeUnitSecond = true;

        /// <summary>
        /// Chooses the code-info format in SetPeakCdeCodeInfo; true ignores the radio config
        /// entirely.
        /// </summary>
        private bool m_IsBase = true;

        /// <summary>
        /// Bold is used for the primary metrics and fail marks, regular for the secondary metrics,
        /// matching the two label fonts.
        /// </summary>
        private Font m_BoldAnnotFont;
        private Font m_NormalAnnotFont;

        private TextDisplay m_Rho;
        private TextDisplay m_RmsEvm;
        private TextDisplay m_PeakEvm;

        private TextDisplay m_PeakCde;
        private TextDisplay m_PeakCdeCodeInfo;
        /// <summary>
        /// The three peak CDE code parts are kept so that a change to any one can rebuild the whole
        /// code-info string.
        /// </summary>
        private int m_PeakCdeCodeLevel;
        private int m_PeakCdeCodeIndex;
        private string m_PeakCdeCodeIq = "";

        private TextDisplay m_MagError;
        private TextDisplay m_PhaseError;
        private TextDisplay m_FreqError;
        private TextDisplay m_IqOffset;
        private TextDisplay m_TimeOffset;

        private TextDisplay m_ActiveChannelsValue;

        private Label m_RhoLabel;
        private Label m_EvmLabel;
        private Label m_PkCdeLabel;
        private Label m_MagErrorLabel;
        private Label m_PhaseErrorLabel;
        private Label m_FreqErrorLabel;
        private Label m_TimeOffsetLabel;
        private Label m_IqOffsetLabel;
        private Label m_ActiveChannelLabel;

        /// <summary>
        /// Fail marks sit at x=185 on the rows of the metrics they flag and are drawn in red;
        /// callers reach them through the FailInd properties.
        /// </summary>
        private TextDisplay m_failIndRho;
        private TextDisplay m_failIndEvmRms;
        private TextDisplay m_failIndEvmPeak;
        private TextDisplay m_failIndPeakCde;

        private IDataDictionary m_data;
        /// <summary>
        /// Null until Initialize; the Switch methods and the reverse check in SetPeakCdeCodeInfo
        /// dereference these.
        /// </summary>
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IEnumParameter m_RadioConfig;
        private IEnumParameter m_TriggerSource;

        
        private System.ComponentModel.Container components = null;

        public RhoCdma2kPolarMetricsGraph()
                 : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must follow InitializeComponent and precede Initialize, because the Switch methods
            // called there change these displays.
            InitializeTextDisplay();
            // Every item is drawn in OnPaint, and double buffering keeps those repaints from
            // flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            m_BoldAnnotFont = new Font("Arial", 14, FontStyle.Bold);
            m_NormalAnnotFont = new Font("Arial", 12, FontStyle.Regular);

        }

        /// <summary>
        /// Clean up any resources being used.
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
            base.Dispose(disposing);
        }

        public void Initialize(IDataDictionary data,EventConnectionManager eventConnectionMgr)
        {
            m_data = data;
            m_RadioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_RadioConfig = m_data.SafeGet<IEnumParameter>("Radio Config");
            m_TriggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");

            // Apply the current parameter state first, so the panel is right before any change
            // event arrives.
            this.SwitchTimeOffsetLabel();
            this.SwitchActiveChannelLabel();
            this.SwitchPeakCDELabel();

            // Device and config share one handler because both decide the same three displays; the
            // trigger source only affects the time offset.
            eventConnectionMgr.Add(m_RadioDevice, SelectionModeBts_ValueChanged);
            eventConnectionMgr.Add(m_RadioConfig, SelectionModeBts_ValueChanged);
            eventConnectionMgr.Add(m_TriggerSource, SelectionTrigger_ValueChanged);
            
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RhoLabel = new System.Windows.Forms.Label();
            this.m_EvmLabel = new System.Windows.Forms.Label();
            this.m_PkCdeLabel = new System.Windows.Forms.Label();
            this.m_MagErrorLabel = new System.Windows.Forms.Label();
            this.m_PhaseErrorLabel = new System.Windows.Forms.Label();
            this.m_FreqErrorLabel = new System.Windows.Forms.Label();
            this.m_TimeOffsetLabel = new System.Windows.Forms.Label();
            this.m_IqOffsetLabel = new System.Windows.Forms.Label();
            this.m_ActiveChannelLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_RhoLabel
            // 
            this.m_RhoLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RhoLabel.ForeColor = System.Drawing.Color.White;
            this.m_RhoLabel.Location = new System.Drawing.Point(10, 8);
            this.m_RhoLabel.Name = "m_RhoLabel";
            this.m_RhoLabel.Size = new System.Drawing.Size(55, 24);
            this.m_RhoLabel.TabIndex = 0;
            this.m_RhoLabel.Text = "Rho:";
            // 
            // m_EvmLabel
            // 
            this.m_EvmLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_EvmLabel.ForeColor = System.Drawing.Color.White;
            this.m_EvmLabel.Location = new System.Drawing.Point(10, 40);
            this.m_EvmLabel.Name = "m_EvmLabel";
            this.m_EvmLabel.Size = new System.Drawing.Size(62, 25);
            this.m_EvmLabel.TabIndex = 0;
            this.m_EvmLabel.Text = "EVM:";
            // 
            // m_PkCdeLabel
            // 
            this.m_PkCdeLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PkCdeLabel.ForeColor = System.Drawing.Color.White;
            this.m_PkCdeLabel.Location = new System.Drawing.Point(8, 120);
            this.m_PkCdeLabel.Name = "m_PkCdeLabel";
            this.m_PkCdeLabel.Size = new System.Drawing.Size(111, 23);
            this.m_PkCdeLabel.TabIndex = 0;
            this.m_PkCdeLabel.Text = "Pk CDE:";
            // 
            // m_MagErrorLabel
            // 
            this.m_MagErrorLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_MagErrorLabel.ForeColor = System.Drawing.Color.White;
            this.m_MagErrorLabel.Location = new System.Drawing.Point(8, 213);
            this.m_MagErrorLabel.Name = "m_MagErrorLabel";
            this.m_MagErrorLabel.Size = new System.Drawing.Size(136, 22);
            this.m_MagErrorLabel.TabIndex = 1;
            this.m_MagErrorLabel.Text = "Magnitude Error:";
            // 
            // m_PhaseErrorLabel
            // 
            this.m_PhaseErrorLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PhaseErrorLabel.ForeColor = System.Drawing.Color.White;
            this.m_PhaseErrorLabel.Location = new System.Drawing.Point(8, 274);
            this.m_PhaseErrorLabel.Name = "m_PhaseErrorLabel";
            this.m_PhaseErrorLabel.Size = new System.Drawing.Size(136, 22);
            this.m_PhaseErrorLabel.TabIndex = 1;
            this.m_PhaseErrorLabel.Text = "Phase Error:";
            // 
            // m_FreqErrorLabel
            // 
            this.m_FreqErrorLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_FreqErrorLabel.ForeColor = System.Drawing.Color.White;
            this.m_FreqErrorLabel.Location = new System.Drawing.Point(8, 340);
            this.m_FreqErrorLabel.Name = "m_FreqErrorLabel";
            this.m_FreqErrorLabel.Size = new System.Drawing.Size(136, 22);
            this.m_FreqErrorLabel.TabIndex = 1;
            this.m_FreqErrorLabel.Text = "Frequency Error:";
            // 
            // m_TimeOffsetLabel
            // 
            this.m_TimeOffsetLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TimeOffsetLabel.ForeColor = System.Drawing.Color.White;
            this.m_TimeOffsetLabel.Location = new System.Drawing.Point(8, 528);
            this.m_TimeOffsetLabel.Name = "m_TimeOffsetLabel";
            this.m_TimeOffsetLabel.Size = new System.Drawing.Size(136, 22);
            this.m_TimeOffsetLabel.TabIndex = 1;
            this.m_TimeOffsetLabel.Text = "Time Offset:";
            // 
            // m_IqOffsetLabel
            // 
            this.m_IqOffsetLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IqOffsetLabel.ForeColor = System.Drawing.Color.White;
            this.m_IqOffsetLabel.Location = new System.Drawing.Point(8, 404);
            this.m_IqOffsetLabel.Name = "m_IqOffsetLabel";
            this.m_IqOffsetLabel.Size = new System.Drawing.Size(136, 22);
            this.m_IqOffsetLabel.TabIndex = 1;
            this.m_IqOffsetLabel.Text = "I/Q Origin Offset:";
            // 
            // m_ActiveChannelLabel
            // 
            this.m_ActiveChannelLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ActiveChannelLabel.ForeColor = System.Drawing.Color.White;
            this.m_ActiveChannelLabel.Location = new System.Drawing.Point(8, 468);
            this.m_ActiveChannelLabel.Name = "m_ActiveChannelLabel";
            this.m_ActiveChannelLabel.Size = new System.Drawing.Size(136, 22);
            this.m_ActiveChannelLabel.TabIndex = 1;
            this.m_ActiveChannelLabel.Text = "Active Channels:";
            // 
            // RhoCdma2kPolarMetricsGraph
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoLabel);
            this.Controls.Add(this.m_EvmLabel);
            this.Controls.Add(this.m_PkCdeLabel);
            this.Controls.Add(this.m_MagErrorLabel);
            this.Controls.Add(this.m_PhaseErrorLabel);
            this.Controls.Add(this.m_FreqErrorLabel);
            this.Controls.Add(this.m_TimeOffsetLabel);
            this.Controls.Add(this.m_ActiveChannelLabel);
            this.Controls.Add(this.m_IqOffsetLabel);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "RhoCdma2kResultMetricsPolar";
            this.Size = new System.Drawing.Size(248, 576);
            this.ResumeLayout(false);

        }

        private void InitializeTextDisplay()
        {
            // Each item's y matches its label's row, so Rho at y=8 lines up with the Rho label; F5
            // gives fixed-point output with five decimals, such as 0.99987.
            m_Rho = new TextDisplay("", "", 75, 8, 0, 0);
            m_Rho.FormatType = "F5";

            m_RmsEvm = new TextDisplay("", "% rms", 75, 40, 0, 0);
            m_RmsEvm.FormatType = "F2";

            m_PeakEvm = new TextDisplay("", "% Pk", 75, 80, 0, 0);
            m_PeakEvm.FormatType = "F2";

            m_PeakCde = new TextDisplay("", "dB", 75, 144, 0, 0);
            m_PeakCde.FormatType = "F2";

            //PeakCdeCodeInfo
            m_PeakCdeCodeInfo = new TextDisplay("", "", 75, 168, 0, 0);
            // With UseExternalFormat set, FormatedString is shown in place of the value; the
            // IsBase and code setters fill this one.
            m_PeakCdeCodeInfo.UseExternalFormat = true;

            m_MagError = new TextDisplay("", "% rms", 75, 236, 0, 0);
            m_MagError.FormatType = "F2";

            m_PhaseError = new TextDisplay("", "° rms", 75, 295, 0, 0);
            m_PhaseError.FormatType = "F2";

            m_FreqError = new TextDisplay("", "Hz", 75, 364, 0, 0);
            m_FreqError.FormatType = "F2";

            m_IqOffset = new TextDisplay("", "dB", 75, 430, 0, 0);
            m_IqOffset.FormatType="F2";

            // No FormatType is set here, so the channel count uses the display's default format.
            m_ActiveChannelsValue = new TextDisplay("", "", 75, 495, 0, 0);

            m_TimeOffset = new TextDisplay("", "µs", 75, 562, 0, 0);
            m_TimeOffset.FormatType = "F2";
                        
            // Fail Indicate Text
            m_failIndRho = new TextDisplay("", "", 185, 8, 0, 0);
            // Each fail mark shows only the fixed text F.
            m_failIndRho.UseExternalFormat = true;
            m_failIndRho.FormatedString = "F";

            m_failIndEvmRms = new TextDisplay("", "", 185, 40, 0, 0);
            m_failIndEvmRms.UseExternalFormat = true;
            m_failIndEvmRms.FormatedString = "F";

            m_failIndEvmPeak = new TextDisplay("", "", 185, 80, 0, 0);
            m_failIndEvmPeak.UseExternalFormat = true;
            m_failIndEvmPeak.FormatedString = "F";

            m_failIndPeakCde = new TextDisplay("", "", 185, 120, 0, 0);
            m_failIndPeakCde.UseExternalFormat = true;
            m_failIndPeakCde.FormatedString = "F";

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Primary metrics are drawn bold, secondary ones regular, then the time offset again
            // through TimeOffsetDraw, then the red fail marks, and the dirty marker last so it
            // sits on top.
            base.OnPaint(e);
            // Nothing is painted until the control has been created
            if (Created == false)
                return;
            ((SimpleTextDisplay)m_Rho).DrawString(e.Graphics, m_BoldAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_RmsEvm).DrawString(e.Graphics, m_BoldAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_PeakEvm).DrawString(e.Graphics, m_BoldAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_PeakCde).DrawString(e.Graphics, m_BoldAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_PeakCdeCodeInfo).DrawString(e.Graphics, m_BoldAnnotFont, WhiteBrush, AnnotationOn);
            
            ((SimpleTextDisplay)m_ActiveChannelsValue).DrawString(e.Graphics, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_MagError).DrawString(e.Graphics, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_PhaseError).DrawString(e.Graphics, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_FreqError).DrawString(e.Graphics, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_IqOffset).DrawString(e.Graphics, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            ((SimpleTextDisplay)m_TimeOffset).DrawString(e.Graphics, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            // Redraws the time offset after TimeOffsetDraw has reasserted µs when seconds are
            // selected.
            this.TimeOffsetDraw(m_TimeOffset, e.Graphics);

                        
            // Fail indicate
            ((SimpleTextDisplay)m_failIndRho).DrawString(e.Graphics, m_BoldAnnotFont, RedBrush, AnnotationOn);
            ((SimpleTextDisplay)m_failIndEvmRms).DrawString(e.Graphics, m_BoldAnnotFont, RedBrush, AnnotationOn);
            ((SimpleTextDisplay)m_failIndEvmPeak).DrawString(e.Graphics, m_BoldAnnotFont, RedBrush, AnnotationOn);
            ((SimpleTextDisplay)m_failIndPeakCde).DrawString(e.Graphics, m_BoldAnnotFont, RedBrush, AnnotationOn);

            if (m_dirtyMarker.Visible)
            {
                // The marker font is created here only if none was set, and the marker is placed
                // at 85% of the width, so x=210 for the designed width of 248.
                if (m_dirtyMarkerFont == null)
                    m_dirtyMarkerFont = new Font("Arial", 30);
                m_dirtyMarker.X = (int)(Width * .85);
                m_dirtyMarker.Y = 10;
                m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
            }
        }

        /// <summary>
        /// Rescales the value in place before drawing: below 0.001 in magnitude it is multiplied by
        /// 1e6 as µHz, so 0.0005 becomes 500; below 1 it is multiplied by 1000 as mHz; otherwise it
        /// stays in Hz.
        /// </summary>
        private void FreqErrorDraw(TextDisplay freqError,Graphics g)
        {
            if (Math.Abs(freqError.Value) < 0.001)
            {
                freqError.Value *= 1e6;
                freqError.Unit = "µHz";
                freqError.DrawString(g, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            }
            else if (Math.Abs(freqError.Value) < 1)
            {
                freqError.Value *= 1000;
                freqError.Unit = "mHz";
                freqError.DrawString(g, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            }
            else
            {
                freqError.Unit = "Hz";
                freqError.DrawString(g, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            }
        }

        private void TimeOffsetDraw(TextDisplay timeOffset, Graphics g)
        {
            // In seconds mode the unit is forced back to µs; otherwise the chips unit set by
            // IsTimeUnitSecond is kept.
            if (m_IsTimeUnitSecond)
            {
                timeOffset.Unit = "µs";
                timeOffset.DrawString(g, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            }
            else
            {
                timeOffset.DrawString(g, m_NormalAnnotFont, WhiteBrush, AnnotationOn);
            }
        }

        private void SwitchActiveChannelLabel()
        {
            // A BTS device with reverse radio config has no active channel count to show, so "---"
            // replaces the number; any other combination shows the value again.
            if ((m_RadioDevice.Value == RadioDevice.BTS) && (RadioConfig)m_RadioConfig.Value == Agilent.SA.Measurements.Cdma2kRho.RadioConfig.Reverse)
            {
                this.m_ActiveChannelsValue.UseExternalFormat = true;
                this.m_ActiveChannelsValue.FormatedString = "---";
            }
            else
            {
                this.m_ActiveChannelsValue.UseExternalFormat = false;
            }
        }

        private void SwitchTimeOffsetLabel()
        {
            // The time offset shows "---" when the trigger is free-run, or for the same
            // BTS-with-reverse case as the other Switch methods.
            if ((TriggerSource)m_TriggerSource.Value == TriggerSource.Freerun || ((m_RadioDevice.Value == RadioDevice.BTS) && (RadioConfig)m_RadioConfig.Value == Agilent.SA.Measurements.Cdma2kRho.RadioConfig.Reverse))
            {
                this.m_TimeOffset.UseExternalFormat = true;
                this.m_TimeOffset.FormatedString = "---";
            }
            else
            {
                this.m_TimeOffset.UseExternalFormat = false;
            }
        }

        private void SwitchPeakCDELabel()
        {
            // Same BTS-with-reverse test as SwitchActiveChannelLabel, applied to the peak CDE
            // value.
            if ((m_RadioDevice.Value == RadioDevice.BTS) && (RadioConfig)m_RadioConfig.Value == Agilent.SA.Measurements.Cdma2kRho.RadioConfig.Reverse)
            {
                this.m_PeakCde.UseExternalFormat = true;
                this.m_PeakCde.FormatedString = "---";
            }
            else
            {
                this.m_PeakCde.UseExternalFormat = false;
            }
        }

        private void SelectionModeBts_ValueChanged(object sender, EventArgs e)
        {
            // The updates are posted through ControlsHelper.SafeBeginInvoke on this control, not
            // run inline in the parameter event.
            ControlsHelper.SafeBeginInvoke(this, delegate ()
        {
            this.SwitchActiveChannelLabel();
            this.SwitchTimeOffsetLabel();
            this.SwitchPeakCDELabel();
        });
        }

        private void SelectionTrigger_ValueChanged(object sender, EventArgs e)
        {
            // Only the time offset depends on the trigger source.
            ControlsHelper.SafeBeginInvoke(this, delegate ()
            {
                this.SwitchTimeOffsetLabel();
            });
        }
        #region properties

        private void SetTextDisplayValue(TextDisplay t, double d)
        {
            // The assignment happens when the posted delegate runs, so a getter read right after a
            // setter may still return the earlier value.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                t.Value = d;
            });
        }

        private void SetTextDisplayIValue(TextDisplay t, int intValue)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Values of -999 and above are shown as numbers, such as -5; lower values such as
                // -1000 are replaced by "---".
                if (intValue >= -999)
                {
                    t.UseExternalFormat = false;
                    t.Value = intValue;
                }
                else
                {
                    t.UseExternalFormat = true;
                    t.FormatedString = "---";
                }
            });
            
        }
        public bool IsBase
        {
            get { return this.m_IsBase; }
            set
            {
                this.m_IsBase = value;
                // Rebuilds the code text from the stored level, index and IQ, because the format
                // depends on this flag.
                this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(m_PeakCdeCodeLevel, m_PeakCdeCodeIndex, m_PeakCdeCodeIq);
                        
            }
  
        }

        public int ActiveChannelsValue
        {
            // Shares its display with ActiveChannel, and the getter truncates the stored double to
            // int.
            get { return (int)this.m_ActiveChannelsValue.Value; }
            set { SetTextDisplayValue(m_ActiveChannelsValue,value); }
        }

        public double Rho
        {
            get { return m_Rho.Value; }
            set { SetTextDisplayValue(m_Rho, value); }
        }

        public double RmsEvm
        {
            get { return m_RmsEvm.Value; }
            set { SetTextDisplayValue(m_RmsEvm, value); }
        }

        public double PeakEvm
        {
            get { return m_PeakEvm.Value; }
            set { SetTextDisplayValue(m_PeakEvm, value); }
        }
        
        public double PeakCde
        {
            get { return m_PeakCde.Value; }
            set { SetTextDisplayValue(m_PeakCde, value); }
        }
        
        public int PeakCdeCodeLevel
        {
            get { return m_PeakCdeCodeLevel; }
            set 
            { 
                // Unlike the numeric setters, the code setters update the text directly rather
                // than through SafeBeginInvoke.
                m_PeakCdeCodeLevel = value;
                this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(m_PeakCdeCodeLevel, m_PeakCdeCodeIndex, m_PeakCdeCodeIq);
        
            }
        }
        
        public int PeakCdeCodeIndex
        {
            get { return m_PeakCdeCodeIndex; }
            set 
            { 
                m_PeakCdeCodeIndex = value;
                this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(m_PeakCdeCodeLevel, m_PeakCdeCodeIndex, m_PeakCdeCodeIq);
            }
        }
        
        public string PeakCdeCodeIq
        {
            get { return m_PeakCdeCodeIq; }
            set 
            { 
                m_PeakCdeCodeIq = value;
                this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(m_PeakCdeCodeLevel, m_PeakCdeCodeIndex, m_PeakCdeCodeIq);
            }
        }

        private string SetPeakCdeCodeInfo(int codeLevel, int codeIndex, string codeIq)
        {
            string codeInfo;
            // For level 4 and index 3, base mode gives "at W4(3)" and non-base forward with IQ "I"
            // gives "at W4(3):I". Non-base reverse gives fixed dashes whatever the inputs.
            if (m_IsBase)
            {
                codeInfo = String.Format("at W{0:D}({1:D})", codeLevel, codeIndex);
            }
            else if ((RadioConfig) m_RadioConfig.Value == Agilent.SA.Measurements.Cdma2kRho.RadioConfig.Reverse)
            {
                codeInfo = "at W-- (--) ";
            }
            else
            {
                codeInfo = String.Format("at W{0:D}({1:D}):{2:S}", codeLevel, codeIndex, codeIq);
            }
            return codeInfo;
        }
        
        public double MagError
        {
            get { return m_MagError.Value; }
            set { SetTextDisplayValue(m_MagError, value); }
        }
        public double PhaseError
        {
            get { return m_PhaseError.Value; }
            set { SetTextDisplayValue(m_PhaseError, value); }
        }
        public double FreqError
        {
            get { return m_FreqError.Value; }
            set { SetTextDisplayValue(m_FreqError, value); }
        }
        /// <summary>
        /// IQ Offset 
        /// </summary>
        public double IqOffset
        {
            get { return m_IqOffset.Value; }
            set { SetTextDisplayValue(m_IqOffset, value); }
        }
        
        /// <summary>
        /// Same display as ActiveChannelsValue, so setting either one changes both getters.
        /// </summary>
        public int ActiveChannel
        {
            get { return (int)m_ActiveChannelsValue.Value; }
            set { SetTextDisplayValue(m_ActiveChannelsValue, value); }
        }
        public double TimeOffset
        {
            get { return m_TimeOffset.Value; }
            set 
            { 
                SetTextDisplayValue(m_TimeOffset, value);
            }

        }

        /// <summary>
        /// Only getters exist, and callers act on the fail-mark display objects themselves.
        /// </summary>
        public TextDisplay FailIndRho
        {
            get { return m_failIndRho; }
        }
        public TextDisplay FailIndEvmRms
        {
            get { return m_failIndEvmRms; }
        }
        public TextDisplay FailIndEvmPeak
        {
            get { return m_failIndEvmPeak; }
        }
        public TextDisplay FailIndPeakCde
        {
            get { return m_failIndPeakCde; }
        }

        public bool IsTimeUnitSecond
        {
            get { return m_IsTimeUnitSecond; }
            set 
            { 
                // Only the unit text changes, not the stored value, so the caller must supply a
                // time offset already in the chosen unit.
                m_IsTimeUnitSecond  = value;
                if (m_IsTimeUnitSecond )
                {
                    m_TimeOffset.Unit = "µs";
                }
                else
                {
                    m_TimeOffset.Unit = "chips";
                }
            }
        }

        #endregion
    }
}
