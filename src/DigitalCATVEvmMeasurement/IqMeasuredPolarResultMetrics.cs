/*
 * Fills a polar-view metrics panel with EVM, MER, magnitude, phase, frequency, clock and I/Q
 * impairment results, each read by string key from the parent measurement's data dictionary. The
 * constructor builds the child metrics control, takes the dictionary from the parent and caches
 * the result parameters. DrawResults then recolours the labels, picks the EVM reference caption
 * and writes each formatted value as text. Frequency and clock errors are scaled to Hz, kHz, MHz
 * or GHz by their magnitude. ControlActivate and ControlInactivate attach and detach a DirtyMarker
 * listener that shows or hides a marker on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.DataLib;
using Agilent.SA.Graph;
using Agilent.SA.GraphCore;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.VSA;
using Agilent.SA.Application;
using Agilent.SAPresentation;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// Left-hand result panel that hosts one DigitalCATVIqPolarViewResultMetrics child, whose
    /// labels are rewritten on every DrawResults call.
    /// </summary>
    [DesignerCategory("")]
    public class IqMeasuredPolarResultMetrics : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Child control that owns every result label. It is created in InitializeComponent and
        /// also handed to the base class as DefaultMetrics.
        /// </summary>
        private DigitalCATVIqPolarViewResultMetrics m_IqMeasuredPolarResultMetrics;
        private IMeasurement m_ParentMeas;     //"Parent" measurement - from VsaApp presentation layer
        /// <summary>
        /// Data dictionary of the parent measurement. Every result, the EVM reference type,
        /// NumSymbols and DirtyMarker are looked up in it by key.
        /// </summary>
        private IDataDictionary m_data;

        //evm
        private IDoubleParameter m_rmsEvm;
        private IDoubleParameter m_peakEvm;
        /// <summary>
        /// Peak positions are integer parameters, unlike the double-valued rms and peak results
        /// beside them.
        /// </summary>
        private IIntParameter m_peakEvmPosition;

        //mer
        private IDoubleParameter m_rmsMer;
        private IDoubleParameter m_peakMer;
        private IIntParameter m_peakMerPosition;

        //Mag error
        private IDoubleParameter m_rmsMagErr;
        private IDoubleParameter m_peakMagErr;
        private IIntParameter m_peakMagErrPosition;

        //Phase error
        private IDoubleParameter m_rmsPhaseErr;
        private IDoubleParameter m_peakPhaseErr;
        private IIntParameter m_peakPhaseErrPosition;

        //Freq error
        private IDoubleParameter m_rmsFreqErr;

        //Iq ofset
        private IDoubleParameter m_iqOffset;

        //Quad error
        private IDoubleParameter m_quadErr;

        //gain imb
        private IDoubleParameter m_gainImb;

        //snr
        private IDoubleParameter m_snr;

        //clk error
        private IDoubleParameter m_rmsClkErr;

        /// <summary>
        /// The parent must implement IDataContainer, or the cast below throws InvalidCastException
        /// before any results are cached.
        /// </summary>
        public IqMeasuredPolarResultMetrics(IMeasurement parent)
        {
            // Must run first, because it creates the child control that DefaultMetrics receives at
            // the end of the constructor.
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            // Depends on m_data being assigned just above, since every lookup in Initialize goes
            // through it.
            Initialize();

            DefaultMetrics = m_IqMeasuredPolarResultMetrics;


        }

        /// <summary>
        /// The designer container is disposed only on the explicit Dispose path, not from the
        /// finalizer. The child metrics control sits in Controls, so the base Control.Dispose takes
        /// care of it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child control with a 30-point Arial font for the dirty marker. It is placed
        /// at child index 0, the front of the z-order, so it draws above any sibling controls the
        /// base class adds.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_IqMeasuredPolarResultMetrics = new DigitalCATVIqPolarViewResultMetrics();
            this.m_IqMeasuredPolarResultMetrics.DirtyMarkerFont = new Font("Arial", 30F);

            // 
            // PolarResultControl
            // 
            this.Controls.Add(this.m_IqMeasuredPolarResultMetrics);
            this.Controls.SetChildIndex(this.m_IqMeasuredPolarResultMetrics, 0);
        }

        /// <summary>
        /// Fetches each result parameter once by key. These fields are only assigned here.
        /// </summary>
        private void Initialize()
        {
            // obtain the results

            //EVM, Peak EVM and PK EVM position
            m_rmsEvm = m_data.SafeGet<IDoubleParameter>("ResEvmRms");
            m_peakEvm = m_data.SafeGet<IDoubleParameter>("ResEvmPk");
            m_peakEvmPosition = m_data.SafeGet<IIntParameter>("ResEvmPkPos");

            //MER, Peak MER and PK MER position
            m_rmsMer = m_data.SafeGet<IDoubleParameter>("ResMerRms");
            m_peakMer = m_data.SafeGet<IDoubleParameter>("ResMerPk");
            m_peakMerPosition = m_data.SafeGet<IIntParameter>("ResMerPkPos");

            //Mag Error, Peak Mag Error and PK Mag Error position
            m_rmsMagErr = m_data.SafeGet<IDoubleParameter>("ResMagErrRms");
            m_peakMagErr = m_data.SafeGet<IDoubleParameter>("ResMagErrPk");
            m_peakMagErrPosition = m_data.SafeGet<IIntParameter>("ResMagErrPkPos");

            //Phase Error, Peak Phase Error and PK Phase Error position
            m_rmsPhaseErr = m_data.SafeGet<IDoubleParameter>("ResPhaseErrRms");
            m_peakPhaseErr = m_data.SafeGet<IDoubleParameter>("ResPhaseErrPk");
            m_peakPhaseErrPosition = m_data.SafeGet<IIntParameter>("ResPhaseErrPkPos");

            m_rmsFreqErr = m_data.SafeGet<IDoubleParameter>("ResFreqErr");

            //I/q offset
            m_iqOffset = m_data.SafeGet<IDoubleParameter>("ResIqOffset");

            //quad Error
            m_quadErr = m_data.SafeGet<IDoubleParameter>("ResQuadErr");

            //Gain Imb
            m_gainImb = m_data.SafeGet<IDoubleParameter>("ResGainImb");

            //Snr
            m_snr = m_data.SafeGet<IDoubleParameter>("ResMerRms");

            m_rmsClkErr = m_data.SafeGet<IDoubleParameter>("ResClkErr");

        }

        /// <summary>
        /// Subscribes to DirtyMarker changes, then calls the handler once directly so the marker
        /// matches the current value without waiting for the next change. Each call adds another
        /// subscription, so it must be paired with ControlInactivate, or one change will run the
        /// handler several times.
        /// </summary>
        public void ControlActivate()
        {

            //Watch for DirtyMarker changes
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

        }

        public void ControlInactivate()
        {

            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removing the handler is a no-op if it was never added, so calling this without a
            // prior ControlActivate is harmless.
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Redraws all metrics from the values currently in the dictionary. It reads each value
        /// again by key, through Utilities.GetFormattedValue or SafeGet, so the text reflects the
        /// latest measurement.
        /// </summary>
        public void DrawResults()
        {
            // Runs before any text is set so that the label colours follow the child's current
            // MetricsTextColor and MetricsBackColor.
            UpdateColors();

            // The boxed enum is compared with Equals, so the match is by value. Only
            // enumEVMRef.Rms yields "(/Srms)", and every other reference type falls to "(/Smax)".
            if (((Keysight.SA.Data.IDataObject)m_data.SafeGet<IEnumParameter>("EvmReferenceType")).Value.Equals(enumEVMRef.Rms))
                m_IqMeasuredPolarResultMetrics.EVMRef.Text = "(/Srms)";
            else
                m_IqMeasuredPolarResultMetrics.EVMRef.Text = "(/Smax)";


            // Evm, Peak Evm and position
            m_IqMeasuredPolarResultMetrics._RmsEvm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResEvmRms"));
            // A string argument ignores the {0:S} specifier, so the label gets the formatted text
            // unchanged. The later labels assign that text directly with the same result.
            m_IqMeasuredPolarResultMetrics._PeakEvm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResEvmPk"));
            m_IqMeasuredPolarResultMetrics._PeakEvmPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResEvmPkPos"));

            // Mer, Peak Mer and Position
            m_IqMeasuredPolarResultMetrics._RmsMer.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMerRms"));
            m_IqMeasuredPolarResultMetrics._PeakMer.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMerPk"));
            m_IqMeasuredPolarResultMetrics._PeakMerPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMerPkPos"));

            // Mag Err, Peak Mag Err and Position
            m_IqMeasuredPolarResultMetrics._RmsMagErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMagErrRms"));
            m_IqMeasuredPolarResultMetrics._PeakMagErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMagErrPk"));
            m_IqMeasuredPolarResultMetrics._PeakMagErrPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResMagErrPkPos"));

            // Phase Err, Peak Phase Err and Position
            m_IqMeasuredPolarResultMetrics._RmsPhaseErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResPhaseErrRms"));
            m_IqMeasuredPolarResultMetrics._PeakPhaseErr.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResPhaseErrPk"));
            m_IqMeasuredPolarResultMetrics._PeakPhaseErrPosition.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ResPhaseErrPkPos"));
            
            //Frequency error
            this.ShowFreqError();

            // Iq offset
            m_IqMeasuredPolarResultMetrics._IQOffset.Text = Utilities.GetFormattedValue(m_data, "ResIqOffset");

            // Quad Error
            m_IqMeasuredPolarResultMetrics._QuadErr.Text = Utilities.GetFormattedValue(m_data, "ResQuadErr");

            // Gain Imbalance
            m_IqMeasuredPolarResultMetrics._GainImb.Text = Utilities.GetFormattedValue(m_data, "ResGainImb");

            // Snr
            m_IqMeasuredPolarResultMetrics._Snr.Text = Utilities.GetFormattedValue(m_data, "ResSNR");

            // Clk Error
            ShowClkError();

            // Channel Power
            m_IqMeasuredPolarResultMetrics._TxPower.Text = Utilities.GetFormattedValue(m_data, "ResChannelPower");

      
            // Draw
            this.Invalidate();
        }

        /// <summary>
        /// Chooses the unit from the absolute value but divides the signed value, so the sign
        /// survives. For example, -2500 has magnitude 2500, lands in the kHz range and shows
        /// "-2.50" with "kHz". F2 rounds to two decimals in the current culture, so 999.996 stays
        /// in the Hz branch and shows "1000.00" Hz. If the value is NaN, every comparison is false,
        /// no branch runs and both labels keep their previous text.
        /// </summary>
        private void ShowFreqError()
        {
                IDoubleParameter rfErr = m_data.SafeGet<IDoubleParameter>("ResFreqErr");
                double freqErrValue = Math.Abs(rfErr.Value);

                if( freqErrValue < 1000)
                {
                    double rfFreqErr = rfErr.Value;

                    // This branch covers magnitudes below 1000, including zero, which shows "0.00"
                    // Hz.
                    this.m_IqMeasuredPolarResultMetrics._RmsFreqErr.Text = rfFreqErr.ToString("F2");
                    this.m_IqMeasuredPolarResultMetrics._RmsFreqErrUnit.Text = "Hz";
                }
                else if( freqErrValue >= 1000 && freqErrValue < 1000000 )
                {
                    double rfFreqErr = rfErr.Value / 1000.0;
                    this.m_IqMeasuredPolarResultMetrics._RmsFreqErr.Text = rfFreqErr.ToString("F2");
                    this.m_IqMeasuredPolarResultMetrics._RmsFreqErrUnit.Text = "kHz";
                }
                else if( freqErrValue >= 1000000 && freqErrValue < 1000000000 )
                {
                    double rfFreqErr = rfErr.Value / 1000000.0;
                    this.m_IqMeasuredPolarResultMetrics._RmsFreqErr.Text = rfFreqErr.ToString("F2");
                    this.m_IqMeasuredPolarResultMetrics._RmsFreqErrUnit.Text = "MHz";
                } else
                if( freqErrValue >= 1000000000)
                {
                double rfFreqErr = rfErr.Value/ 1000000000.0;
                this.m_IqMeasuredPolarResultMetrics._RmsFreqErr.Text = rfFreqErr.ToString("F2");
                this.m_IqMeasuredPolarResultMetrics._RmsFreqErrUnit.Text = "GHz";
                }
        }

        /// <summary>
        /// Uses the same unit scaling as ShowFreqError, applied to ResClkErr. For example,
        /// 1,500,000 with 4000 symbols falls in the MHz range and shows "1.50" MHz.
        /// </summary>
        private void ShowClkError()
        {
            IDoubleParameter clkErr = m_data.SafeGet<IDoubleParameter>("ResClkErr");
            // NumSymbols is read on each call, so the threshold check follows the current setting
            // rather than a cached one.
            IIntParameter numSymbols = m_data.SafeGet<IIntParameter>("NumSymbols");
            // Strictly greater than 2000, so exactly 2000 symbols still gets the placeholder
            // branch.
            if (numSymbols.Value > 2000)
            {
            double clkErrValue = Math.Abs(clkErr.Value);

            if( clkErrValue < 1000)
            {
                double rfFreqErr = clkErr.Value;

                this.m_IqMeasuredPolarResultMetrics._ClkError.Text = rfFreqErr.ToString("F2");
                this.m_IqMeasuredPolarResultMetrics._ClkErrUnit.Text = "Hz";
            }
            else if( clkErrValue >= 1000 && clkErrValue < 1000000 )
            {
                double rfFreqErr = clkErr.Value / 1000.0;
                this.m_IqMeasuredPolarResultMetrics._ClkError.Text = rfFreqErr.ToString("F2");
                this.m_IqMeasuredPolarResultMetrics._ClkErrUnit.Text = "kHz";
            }
            else if( clkErrValue >= 1000000 && clkErrValue < 1000000000 )
            {
                double rfFreqErr = clkErr.Value / 1000000.0;
                this.m_IqMeasuredPolarResultMetrics._ClkError.Text = rfFreqErr.ToString("F2");
                this.m_IqMeasuredPolarResultMetrics._ClkErrUnit.Text = "MHz";
            } else
            if( clkErrValue >= 1000000000)
            {
                double rfFreqErr = clkErr.Value/ 1000000000.0;
                this.m_IqMeasuredPolarResultMetrics._ClkError.Text = rfFreqErr.ToString("F2");
                this.m_IqMeasuredPolarResultMetrics._ClkErrUnit.Text = "GHz";
                }
            }
            else
            {
                // Placeholder text when too few symbols are measured. The unit is reset to Hz so
                // that a stale kHz, MHz or GHz from an earlier draw is not left showing.
                this.m_IqMeasuredPolarResultMetrics._ClkError.Text = "---";
                this.m_IqMeasuredPolarResultMetrics._ClkErrUnit.Text = "Hz";
            }
        }

        #region Dirty marker management

        /// <summary>
        /// SafeBeginInvoke queues the delegate onto the control's UI thread and returns without
        /// waiting. DirtyMarker is therefore read when the delegate runs, which may be after
        /// further changes, and the marker shows the value current at that moment rather than the
        /// one that raised the event.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // This gets called by a measurement thread, make sure we do non-thread violating stuff
            ControlsHelper.SafeBeginInvoke(this,
                                           new MethodInvoker(delegate
                                           {
                                               // set dirty marker visibility
                                               var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                                               // Passing false to Invalidate repaints only the
                                               // child metrics control itself, not the controls
                                               // inside it.
                                               m_IqMeasuredPolarResultMetrics.DirtyMarker.Visible = dirtyMarker.Value;

                                               // invalidate so the dirty marker will get drawn (or not)
                                               m_IqMeasuredPolarResultMetrics.Invalidate(false);
                                           }));
        }
        #endregion


        /// <summary>
        /// Copies the child's MetricsTextColor onto the listed value labels and its
        /// MetricsBackColor onto this control. Because DrawResults calls it each time, a colour
        /// change in the child takes effect on the next redraw.
        /// </summary>
        private void UpdateColors()
        {
            m_IqMeasuredPolarResultMetrics._RmsEvm.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakEvm.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakEvmPosition.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._RmsMer.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakMer.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakMerPosition.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._RmsMagErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakMagErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakMagErrPosition.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._RmsPhaseErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakPhaseErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics._PeakPhaseErrPosition.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._RmsFreqErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._QuadErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._IQOffset.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._GainImb.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics._Snr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            // FYI the metrics control color is not bound, so we must do it here
            BackColor = m_IqMeasuredPolarResultMetrics.MetricsBackColor;
        }
    }
}
