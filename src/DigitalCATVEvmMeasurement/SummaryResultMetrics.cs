/*
 * Fills a DigitalCATVResultMetricsSummary panel with formatted EVM results read by name from the
 * measurement's data dictionary. DrawResults is the main path: it sets border visibility from the
 * annotation flags, resets label colors, writes each metric label, scales the frequency and clock
 * errors into Hz, kHz, MHz or GHz, maps the interleaver control word to text and invalidates the
 * control. Separately, ControlActivate subscribes to the DirtyMarker parameter and
 * ControlInactivate removes that subscription, and each change toggles the panel's dirty marker.
 * The data dictionary is cached once in the constructor and shared by every method.
 */
using Agilent.SA.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Metrics;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;


namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class SummaryResultMetrics : ResultControl
    {   
        private IContainer components = null;
        Agilent.SA.Application.IMeasurement m_ParentMeas;
        private Agilent.SA.Graph.DigitalCATVResultMetricsSummary m_ResultMetricsSummary;
        /// <summary>
        /// Cached from the parent measurement in the constructor; every result and setting read in
        /// this class goes through it by parameter name.
        /// </summary>
        private IDataDictionary m_data;
        

        public SummaryResultMetrics(Agilent.SA.Application.IMeasurement parent)
        {   
            // Runs first so that m_ResultMetricsSummary exists before it is assigned to
            // DefaultMetrics below.
            InitializeComponent();
            m_ParentMeas = parent;
            // Requires a non-null parent; the dictionary is taken once here and reused for the
            // control's lifetime.
            m_data = m_ParentMeas.DataDictionary;
            DefaultMetrics = this.m_ResultMetricsSummary;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and styles the summary panel and hides SNR_label and SNRrms. The two
        /// SetChildIndex calls at the end leave _border at index 0, in front of the panel in the
        /// z-order, with the panel just behind it.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ResultMetricsSummary = new Agilent.SA.Graph.DigitalCATVResultMetricsSummary();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_ResultMetricsSummary
            // 
            this.m_ResultMetricsSummary.AnnotationOn = true;
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_ResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.Size = new System.Drawing.Size(840, 616);
            this.m_ResultMetricsSummary.TabIndex = 1;
            this.m_ResultMetricsSummary.Theme = Types.Themes.Dark;
            this.m_ResultMetricsSummary.SNR_label.Visible = false;
            this.m_ResultMetricsSummary.SNRrms.Visible = false;            
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "DigitalCATVEvmSummaryResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_ResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #region Control Activation/Inactivation methods
        public void ControlActivate()
        {
            // Each call adds another handler, so a second activation without ControlInactivate in
            // between would run the handler twice per change.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            // Runs the handler once now so the dirty marker matches the parameter's current value
            // instead of waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removal works with a new delegate because delegates to the same method on the same
            // instance compare equal.
            dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }        
        #endregion Control Activation/Inactivation methods

        #region Result Drawing methods
        public void DrawResults()
        {
            // The border shows only when both ScreenAnnotState and SystemAnnotations are true;
            // either one being false hides it.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                //Screen Annotations are ON              
                this.m_ResultMetricsSummary.m_Border1.Visible = true;
            }
            else
            {
                //Screen Annotations are OFF                
                this.m_ResultMetricsSummary.m_Border1.Visible = false;
            }
            // Colors are reset before the texts are written. After that, any EVM reference type
            // other than RMS is labeled Smax, and only RMS gets Srms.
            UpdateColors();

            //EVM Limit Reference
            if (!((enumEVMRef)m_data.SafeGet<IEnumParameter>("EvmReferenceType").Value).Equals(enumEVMRef.RMS))
                m_ResultMetricsSummary.SepEVMRef.Text = @"(/Smax)";
            else
                m_ResultMetricsSummary.SepEVMRef.Text = @"(/Srms)";
            //Summary metrics
            m_ResultMetricsSummary.EVMrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResEvmRms"));
            m_ResultMetricsSummary.MERrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMerRms"));
            m_ResultMetricsSummary.MErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMagErrRms"));
            m_ResultMetricsSummary.PErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResPhaseErrRms"));
            m_ResultMetricsSummary.EVMpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResEvmPk"));
            m_ResultMetricsSummary.MERpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMerPk"));
            m_ResultMetricsSummary.MEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMagErrPk"));
            m_ResultMetricsSummary.PEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResPhaseErrPk"));
            // ShowFreqError returns text already scaled and suffixed with its unit, while the
            // labels above take the formatted text as it comes.
            m_ResultMetricsSummary.FErms.Text = ShowFreqError();
            //Peak Position Metrics
            m_ResultMetricsSummary.EVMpk_Position.Text = string.Format("at symbol {0:S}", Utilities.GetFormattedValue(m_data, "ResEvmPkPos"));
            m_ResultMetricsSummary.MERpk_Position.Text = string.Format("at symbol {0:S}", Utilities.GetFormattedValue(m_data, "ResMerPkPos"));
            m_ResultMetricsSummary.MEpk_Position.Text = string.Format("at symbol {0:S}", Utilities.GetFormattedValue(m_data, "ResMagErrPkPos"));
            m_ResultMetricsSummary.PEpk_Position.Text = string.Format("at symbol {0:S}", Utilities.GetFormattedValue(m_data, "ResPhaseErrPkPos"));

            // SNRrms is still written on every draw although InitializeComponent hides it and its
            // label.
            m_ResultMetricsSummary.SNRrms.Text = Utilities.GetFormattedValue(m_data, "ResSNR") + " dB";
            m_ResultMetricsSummary.IQOffsetrms.Text = Utilities.GetFormattedValue(m_data, "ResIqOffset")+" dB";
            m_ResultMetricsSummary.QErms.Text = Utilities.GetFormattedValue(m_data, "ResQuadErr") + " deg";
            m_ResultMetricsSummary.GIrms.Text = Utilities.GetFormattedValue(m_data, "ResGainImb") + " dB";
            // ShowClkError returns dashes instead of a number when the symbol count is too small.
            m_ResultMetricsSummary.ClockError.Text = ShowClkError();
            m_ResultMetricsSummary.channelPower.Text = Utilities.GetFormattedValue(m_data, "ResChannelPower");
            // Maps the interleaver control word to the text shown in IJValueText: -1 shows dashes,
            // and 0 and 1 share the same text. A value with no case, such as 11 or 13, leaves the
            // label's previous text in place.
            IIntParameter ictrlword = m_data.SafeGet<IIntParameter>("ResInterleaverControlWord");
            switch(ictrlword.Value)
            {
                case -1: m_ResultMetricsSummary.IJValueText.Text = "---/---";
                    break;
                case 0:
                case 1:
                    m_ResultMetricsSummary.IJValueText.Text = "128/1";
                    break;
                case 2:
                    m_ResultMetricsSummary.IJValueText.Text = "128/2";;
                    break;
                case 3:
                    m_ResultMetricsSummary.IJValueText.Text = "64/2";
                    break;
                case 4:
                    m_ResultMetricsSummary.IJValueText.Text = "128/3";
                    break;
                case 5:
                     m_ResultMetricsSummary.IJValueText.Text = "32/4";
                    break;
                case 6:
                    m_ResultMetricsSummary.IJValueText.Text = "128/4";
                    break;
                case 7:
                    m_ResultMetricsSummary.IJValueText.Text = "16/8";
                    break;
                case 8:
                    m_ResultMetricsSummary.IJValueText.Text = "128/5";
                    break;
                case 9:
                    m_ResultMetricsSummary.IJValueText.Text = "8/16";
                    break;
                case 10:
                    m_ResultMetricsSummary.IJValueText.Text = "128/6";
                    break;
                case 12:  
                    m_ResultMetricsSummary.IJValueText.Text = "128/7";
                    break;
                case 14:  
                    m_ResultMetricsSummary.IJValueText.Text = "128/8";
                    break;
            }          
            // Requests a repaint of this control so that the new texts appear.
            Invalidate();
        }
        /// <summary>
        /// Scale the Freq Error result to a unit of Hz, kHz, MHz or GHz
        /// </summary>
        /// <returns></returns>
        private string ShowFreqError()
        {
            // Stays empty only if the value falls in none of the ranges below, which happens for
            // NaN, since every comparison with NaN is false.
            string String_Out = string.Empty;
            IDoubleParameter freqErrMetrics = m_data.SafeGet<IDoubleParameter>("ResFreqErr");

            // The range is chosen by magnitude, but the sign is kept in the output because the
            // original value is divided; for example -2500 gives 2500, picks the kHz branch and
            // prints -2.50 kHz.
            double tempVal = Math.Abs(freqErrMetrics.Value);
            if (tempVal < 1000)
            {
                String_Out = freqErrMetrics.Value.ToString("F2") + " Hz";
            }
            else if (tempVal >= 1000 && tempVal < 1000000)
            {
                String_Out = (freqErrMetrics.Value / 1000).ToString("F2") + " kHz";
            }
            else if (tempVal >= 1000000 && tempVal < 1000000000)
            {
                String_Out = (freqErrMetrics.Value / 1000000).ToString("F2") + " MHz";
            }
            else if (tempVal >= 1000000000)
            {
                String_Out = (freqErrMetrics.Value / 1000000000).ToString("F2") + " GHz";
            }

            return String_Out;
        }
        /// <summary>
        /// CLK Error display "---" when symbol number is at most 2000.
        /// Scale the CLK Error result to a unit of Hz,kHz,MHz or GHz
        /// </summary>
        /// <returns></returns>
        private string ShowClkError()
        {
            string String_Out = string.Empty;
            IDoubleParameter ResClkErr = m_data.SafeGet<IDoubleParameter>("ResClkErr");
            IIntParameter numSymbolsQAM = m_data.SafeGet<IIntParameter>("NumSymbols");
            // A count of 2000 or less returns "--- Hz" without using the clock error; 2000 prints
            // dashes, while 2001 prints the scaled value.
            if (numSymbolsQAM.Value <= 2000)
            {
                String_Out = "--- Hz";
                return String_Out;
            }
            // Uses the same scaling as ShowFreqError. For example, 1500000 is at least 1000000 and
            // below 1000000000, so it prints 1.50 MHz, with two decimals from the F2 format.
            double tempVal = Math.Abs(ResClkErr.Value);
            if (tempVal < 1000)
            {
                String_Out = ResClkErr.Value.ToString("F2") + " Hz";
            }
            else if (tempVal >= 1000 && tempVal < 1000000)
            {
                String_Out = (ResClkErr.Value / 1000).ToString("F2") + " kHz";
            }
            else if (tempVal >= 1000000 && tempVal < 1000000000)
            {
                String_Out = (ResClkErr.Value / 1000000).ToString("F2") + " MHz";
            }
            else if (tempVal >= 1000000000)
            {
                String_Out = (ResClkErr.Value / 1000000000).ToString("F2") + " GHz";
            }
            return String_Out;    
        }

        /// <summary>
        /// Sets the metric labels to MetricsTextColor and this control's background to
        /// MetricsBackColor; FErms, ClockError, channelPower and IJValueText are not recolored
        /// here.
        /// </summary>
        private void UpdateColors()
        {
            m_ResultMetricsSummary.EVMrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MERrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.PErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.EVMpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MERpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MEpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.PEpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.EVMpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MERpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MEpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.PEpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.SNRrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.IQOffsetrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.QErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.GIrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            this.BackColor = m_ResultMetricsSummary.MetricsBackColor;
        }

        #endregion Result Drawing methods

        #region Event Handlers
        private void dirtyMarker_ValueChanged(Object sender, EventArgs e)
        {
            // The lambda reads DirtyMarker again when it runs rather than taking a value from the
            // event, so it shows the state at that moment.
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_ResultMetricsSummary.DirtyMarker.Visible = dirtyMarker.Value;
                // Passing false repaints only the summary panel itself, not its child controls.
                m_ResultMetricsSummary.Invalidate(false);
            });
        }
        #endregion Event Handlers

    }
}
