/*
 * Shows the results of a GSM output RF spectrum measurement as two stacked panes: a spectrum graph
 * on top and a swept metrics panel underneath. The measurement-aware constructor looks up the
 * named parameters it needs in the measurement's data dictionary, sets up the graph from them, and
 * then subscribes handlers to their change events. Those handlers pass the work to
 * ControlsHelper.SafeBeginInvoke, which recomputes the axis ranges and the visibility of panel
 * items. The owning measurement calls the public Update methods to copy new trace data, worst-case
 * results and pass/fail status into the two controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Display;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Graph.SAScreenLayout;
using Agilent.SA.Graph.Spectrogram;
using Agilent.SA.Graph.Spectrogram.Waterfall;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SinkAnalyzer.MeasAppLib;
using Agilent.SinkAnalyzer.MeasAppLib.ResultsDisplay;
using ResourceUtilities = Agilent.SA.Application.ResourceCatalog.ResourceUtilities;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Platform.Graph;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.MAC.Signal;
using Agilent.SA.MAC.Gsm;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Orfs
{
	/// <summary>
	/// Summary description for SpectrumView.
	/// </summary>
	[DesignerCategory("")]
    public class SpectrumView : DualHorzResultView
	{
        /// <summary>
        /// Scales a frequency to k, M or G by its magnitude and returns the scaled value and prefix
        /// through the ref parameters. Each band is closed at its lower bound and open at its upper
        /// bound, and negative values are handled the same way. For example, 2.5e6 gives 2.5 with "
        /// M", or " MHz" when suffixNeeded is true. Magnitudes below 1e3 or at least 1e12 are
        /// returned unscaled with a single space as the prefix.
        /// </summary>
        private void AddUnit(double inputValue, ref double outputValue, ref string unit, bool suffixNeeded)
        {
            if ((inputValue < 1e6 && inputValue >= 1e3) || (inputValue > -1e6 && inputValue <= -1e3))
            {
                outputValue = inputValue / 1e3;
                unit = " k";
            }
            else if ((inputValue < 1e9 && inputValue >= 1e6) || (inputValue > -1e9 && inputValue <= -1e6))
            {
                outputValue = inputValue / 1e6;
                unit = " M";
            }
            else if ((inputValue < 1e12 && inputValue >= 1e9) || (inputValue > -1e12 && inputValue <= -1e9))
            {
                outputValue = inputValue / 1e9;
                unit = " G";
            }
            else
            {
                outputValue = inputValue;
                unit = " ";
            }
            // The suffix is appended after the prefix, so an unscaled value ends in " Hz".
            if (suffixNeeded)
            {
                unit += "Hz";
            }
        }

	    /// <summary>
	    /// The two child controls are created in InitializeComponent and become the top and bottom
	    /// panes. Dispose releases them explicitly.
	    /// </summary>
	    private SpectrumGraphControl m_spectrumGraphControl;
        private SweptMetricsControl m_sweptMetricsControl;

        /// <summary>
        /// The measurement and its shared data dictionary. Every parameter field below is fetched
        /// from m_data by a string key in BindData.
        /// </summary>
        private OrfsMeasurement m_orfsMeas;
        private IDataDictionary m_data;

        /// <summary>
        /// Raised at the end of UpdateMetricsResults, with this view as the sender and
        /// EventArgs.Empty as the arguments, after the metrics panel has been invalidated.
        /// </summary>
        public EventHandler TraceRefreshed;

        /// <summary>
        /// Measurement setup parameters. They decide single- versus multi-carrier handling, which
        /// reference values are shown, and which items are visible on the metrics panel.
        /// </summary>
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_measType;
        private IAmplitudeParameter m_referencePower;
        private IFrequencyParameter m_modCloseRbw;
        private IFrequencyParameter m_modFarRbw;
        private IIntParameter m_numOfCarriers;
        private IEnumParameter m_btsClass;
        private IIntParameter m_actualRefCarrier;
        private IIntParameter m_actualTransRefCarrier;
        private IFrequencyParameter m_actualRefCarrFrequency;
        private IFrequencyParameter m_actualTransRefCarrFrequency;
        private IFrequencyParameter m_modCarrierRbw;
        private IBooleanParameter m_modCarrierRbwAuto;
        private IAmplitudeParameter m_modRefPower;
        private IBooleanParameter m_modRefPowerAuto;
        private IBooleanParameter m_widebandNoise;

        /// <summary>
        /// Parameters that fix the spectrum graph's horizontal range and RBW annotation. Any change
        /// to one of them leads to SetSpectrumXRange.
        /// </summary>
        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_span;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_centerFrequencyOffset;
        private IFrequencyParameter m_xRefValue;
        private IFrequencyParameter m_xScalePerDiv;
        private IEnumParameter m_xRefPos;

        /// <summary>
        /// Vertical scaling parameters used by SetSpectrumYRange.
        /// </summary>
        private IAmplitudeParameter m_yRefValue;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IEnumParameter m_yRefPos;

        /// <summary>
        /// Result trace list. Entry 2 holds the measured spectrum and entry 3 the limit line.
        /// Changes to the dirty-marker flag toggle the marker indicator on both panes.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Result and context values that UpdateMetricsResults and UpdatePcl copy into the metrics
        /// panel.
        /// </summary>
        private IFrequencyParameter m_transCarrierRbw;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;
        private IFrequencyParameter m_worstFrequency;
        private IFrequencyParameter m_worstOffsetFrequency;
        private IAmplitudeParameter m_worstPower;
        private IRelativeAmplitudeParameter m_worstPowerRelativeToLimit;
        private IRelativeAmplitudeParameter m_worstPowerRelativeToReference;
        private IFrequencyParameter m_carrRbwForWorst;
        private IAmplitudeParameter m_carrPwrForWorst;
        /// <summary>
        /// Limit-exception settings. Together with the BTS class, carrier count and wideband-noise
        /// flag, they decide whether the exception count is displayed.
        /// </summary>
        private IBooleanParameter m_multiCarrierLimitException;
        private IEnumParameter m_testLimitExceptionType;
        private IIntParameter m_numOfExceptionPointsForAdaptive;

        /// <summary>
        /// Buffers kept between updates so that a trace of unchanged length is overwritten in place
        /// instead of being allocated again. ReleaseResources sets them to null.
        /// </summary>
        private double[] m_spectrumTrace;
        private double[] m_limitTrace;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Designer constructor. It builds the controls and applies the graph defaults without
        /// binding any measurement data.
        /// </summary>
        public SpectrumView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			InitializeGraphs();
		}

		/// <summary>
		/// The runtime constructor. The order of its steps matters: m_data must be set before
		/// BindData, and BindData must run before InitializeGraphs, because InitializeGraphs reads
		/// the bound parameters. Handlers are attached only after the initial state has been drawn.
		/// </summary>
		public SpectrumView(IMeasurement theMeas)
		{
            m_orfsMeas = theMeas as OrfsMeasurement;
            // The measurement must also implement IDataContainer, because its dictionary is read
            // immediately after the cast.
            IDataContainer da = theMeas as IDataContainer;
            m_data = da.DataDictionary;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            BindData();
            InitializeGraphs();
            // A change to the BTS class or to the radio device changes which power-control and
            // multi-carrier items are visible.
            EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            // The level and its autorange state both feed the PCL text, so both are routed to
            // UpdatePcl.
            EventConnectionManager.Add(m_powerControlLevel, PowerControlLevel_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged);

            // metrics update when Annot params changed            
            EventConnectionManager.Add(m_centerFrequency, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_span, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_rbw, OnAnnotParams_ValueChanged);
            EventConnectionManager.Add(m_centerFrequencyOffset, OnAnnotParams_ValueChanged);

            // metrics update when XScaling Params changed
            EventConnectionManager.Add(m_xRefValue, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xScalePerDiv, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xRefPos, OnXScaleParams_ValueChanged);

            // metrics update when YScaling Params changed
            EventConnectionManager.Add(m_yRefValue, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRefPos, OnYScaleParams_ValueChanged);

            // add handler for limit exception
            EventConnectionManager.Add(m_multiCarrierLimitException, OnLimitExcepStateAndType_ValueChanged);
            EventConnectionManager.Add(m_testLimitExceptionType, OnLimitExcepStateAndType_ValueChanged);
            EventConnectionManager.Add(m_numOfExceptionPointsForAdaptive, OnLimitExcepStateAndType_ValueChanged);
            // This subscribes by event name to the "ValueChanged" event of the object currently
            // held as the BTS class value, rather than to the parameter itself.
            EventConnectionManager.Add((object)m_btsClass.Value, OnLimitExcepStateAndType_ValueChanged, "ValueChanged");
            EventConnectionManager.Add(m_numOfCarriers, OnLimitExcepStateAndType_ValueChanged);
            EventConnectionManager.Add(m_widebandNoise, OnLimitExcepStateAndType_ValueChanged);
            // Measurement type affects multi-carrier BTS class visibility, so it shares the
            // visibility update with the radio device.
            EventConnectionManager.Add(m_measType, MeasType_ValueChanged);

            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
		}

        /// <summary>
        /// The child controls are disposed on every call, whatever the value of disposing. The
        /// designer container is disposed only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_spectrumGraphControl.Dispose();
            m_sweptMetricsControl.Dispose();
            if (disposing && (components != null))
			{
                components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpectrumView));

            this.m_spectrumGraphControl = new Agilent.SA.Measurements.Orfs.SpectrumGraphControl();
            this.m_sweptMetricsControl = new Agilent.SA.Measurements.Orfs.SweptMetricsControl();

            // 
            // m_spectrumGraphControl
            // 
            this.m_spectrumGraphControl.Caption = "";
            this.m_spectrumGraphControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_spectrumGraphControl.Location = new System.Drawing.Point(0, 0);
            this.m_spectrumGraphControl.Name = "m_spectrumGraphControl";
            this.m_spectrumGraphControl.NextWindowOrder = 1;
            this.m_spectrumGraphControl.ResultName = "m_spectrumGraphControl";
            this.m_spectrumGraphControl.Size = new System.Drawing.Size(750, 302);
            this.m_spectrumGraphControl.TabIndex = 0;

            // 
            // m_sweptMetricsControl
            // 
            this.m_sweptMetricsControl.Caption = "";
            this.m_sweptMetricsControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_sweptMetricsControl.Location = new System.Drawing.Point(0, 0);
            this.m_sweptMetricsControl.Name = "m_sweptMetricsControl";
            this.m_sweptMetricsControl.NextWindowOrder = 2;
            this.m_sweptMetricsControl.ResultName = "m_sweptMetricsControl";
            this.m_sweptMetricsControl.Size = new System.Drawing.Size(750, 302);
            this.m_sweptMetricsControl.TabIndex = 1;

            this.BottomResult = this.m_sweptMetricsControl;
            this.Name = "SpectrumView";
            this.Size = new System.Drawing.Size(882, 440);
            this.TopResult = this.m_spectrumGraphControl;
            this.BottomResult = this.m_sweptMetricsControl;
            this.CurrentWindow = m_spectrumGraphControl;
        }
        #endregion
        
        /// <summary>
        /// Fills every parameter field from the data dictionary using fixed key strings. Each key
        /// must match the name the measurement registered. Some keys contain spaces, such as "Radio
        /// Device" and "Resolution Band Width".
        /// </summary>
        private void BindData()
        {
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");
            m_numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");
            m_actualRefCarrier = m_data.SafeGet<IIntParameter>("ActualRefCarrier");
            m_actualTransRefCarrier = m_data.SafeGet<IIntParameter>("ActualTransRefCarrier");
            m_actualRefCarrFrequency = m_data.SafeGet<IFrequencyParameter>("ActualRefCarrFrequency");
            m_actualTransRefCarrFrequency = m_data.SafeGet<IFrequencyParameter>("ActualTransRefCarrFrequency");
            m_modCarrierRbw = m_data.SafeGet<IFrequencyParameter>("ModCarrierRbw");
            m_modCarrierRbwAuto = m_data.SafeGet<IBooleanParameter>("ModCarrierRbwAuto");
            m_modRefPower = m_data.SafeGet<IAmplitudeParameter>("ModRefPower");
            m_modRefPowerAuto = m_data.SafeGet<IBooleanParameter>("ModRefPowerAuto");
            m_widebandNoise = m_data.SafeGet<IBooleanParameter>("WidebandNoise");

            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_centerFrequencyOffset = m_data.SafeGet<IFrequencyParameter>("CenterFrequencyOffset");
            // The X scaling keys carry a "Spectrum" suffix, while the Y scaling keys below do not.
            m_xRefValue = m_data.SafeGet<IFrequencyParameter>("XRefValueSpectrum");
            m_xScalePerDiv = m_data.SafeGet<IFrequencyParameter>("XScalePerDivSpectrum");
            m_xRefPos = m_data.SafeGet<IEnumParameter>("XRefPosSpectrum");

            m_yRefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_yRefPos = m_data.SafeGet<IEnumParameter>("YRefPosition");

            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_referencePower = m_data.SafeGet<IAmplitudeParameter>("SweptReferencePower");
            m_modCloseRbw = m_data.SafeGet<IFrequencyParameter>("ModCloseOffsetRbw");
            m_modFarRbw = m_data.SafeGet<IFrequencyParameter>("ModFarOffsetRbw");
            m_transCarrierRbw = m_data.SafeGet<IFrequencyParameter>("TransCarrierRbw");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");

            m_worstFrequency = m_data.SafeGet<IFrequencyParameter>("WorstFrequency");
            m_worstOffsetFrequency = m_data.SafeGet<IFrequencyParameter>("WorstOffsetFrequency");
            m_worstPower = m_data.SafeGet<IAmplitudeParameter>("WorstPower");
            m_worstPowerRelativeToLimit = m_data.SafeGet<IRelativeAmplitudeParameter>("WorstPowerRelativeToLimit");
            m_worstPowerRelativeToReference = m_data.SafeGet<IRelativeAmplitudeParameter>("WorstPowerRelativeToReference");
            m_carrRbwForWorst = m_data.SafeGet<IFrequencyParameter>("CarrRbwForWorst");
            m_carrPwrForWorst = m_data.SafeGet<IAmplitudeParameter>("CarrPwrForWorst");

            m_multiCarrierLimitException = m_data.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            m_testLimitExceptionType = m_data.SafeGet<IEnumParameter>("TestLimitExceptionType");
            m_numOfExceptionPointsForAdaptive = m_data.SafeGet<IIntParameter>("NumOfExceptionPointsForAdaptive");
        }

        /// <summary>
        /// Applies the fixed graph setup: only the RBW annotation is shown on the X axis, trace 3
        /// is selected, and the graph has 1001 points. It then brings the metrics visibility and
        /// both axis ranges in line with the current parameter values, so the first paint is
        /// correct before any change event fires.
        /// </summary>
        private void InitializeGraphs()
        {
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.Vbw.Visible = false;
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.Rbw.Visible = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.SweepTime.Visible = false;
            m_spectrumGraphControl.m_spectrumGraphWindow.Annotation.XAxis.FreqOffset.Visible = false;

            m_spectrumGraphControl.m_spectrumGraphWindow.SelectedTrace = 3;
            m_spectrumGraphControl.m_spectrumGraphWindow.NumPoints = 1001;
            m_spectrumGraphControl.m_spectrumGraphWindow.Title = "Spectrum";
            m_spectrumGraphControl.m_spectrumGraphWindow.TitleTextVisible = true;

            // Handler for parameters that affect the spectrum window
            UpdateTransmitPowerAndPclVisible();
            UpdateNumOfExceptions();
            SetSpectrumXRange();
            SetSpectrumYRange();
        }

		/// <summary>
		/// This is called by the measurement when it is on-screen.
		/// </summary>
		protected override void Activate()
		{
		}

		/// <summary>
		/// This is called by the measurement when it is off-screen.
		/// </summary>
		protected override void InActivate()
		{
		}

        /// <summary>
        /// Drops the cached trace buffers and the graph's trace storage. The next
        /// UpdateSpectrumWindow then allocates new arrays with ToArray instead of copying into old
        /// ones.
        /// </summary>
        public void ReleaseResources()
        {
            m_spectrumTrace = null;
            m_limitTrace = null;

            m_spectrumGraphControl.m_spectrumGraphWindow.Traces.ReleaseResources();
        }

        /// <summary>
        /// Update spectrum window
        /// </summary>
        public void UpdateSpectrumWindow()
        {
            //Update spectrum trace
            if (m_spectrumTrace == null || m_spectrumTrace.Length != m_traceArray[2].Value.Length)
            {
                m_spectrumTrace = (double[])m_traceArray[2].Value.ToArray();
            }
            else
            {
                for (int i = 0; i < m_spectrumTrace.Length; i++)
                {
                    m_spectrumTrace[i] = (double)m_traceArray[2].Value[i];
                }
            }
            int numPoints = m_spectrumTrace.Length;
            // Points are spread evenly across the span, starting at the swept start frequency. For
            // example, a 1.8 MHz span over 1001 points gives a step of 1.8e6 / 1000 = 1800 Hz.
            double xDelta = m_span.Value / (numPoints - 1);
            // The start frequency is looked up by key on each call instead of being held in a
            // bound field.
            double xRef = (m_data.SafeGet<IFrequencyParameter>("SweptStartFrequency")).Value;
		
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].On = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].Label.Name = SoftpanelResources.Spectrum;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].Label.Visible = true;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[0].Update<double>(xRef, xDelta, m_spectrumTrace, numPoints, numPoints);
            
            //Update spectrum limit line
            if (m_limitTrace == null || m_limitTrace.Length != m_traceArray[3].Value.Length)
            {
                m_limitTrace = (double[])m_traceArray[3].Value.ToArray();
            }
            else
            {
                for (int i = 0; i < m_limitTrace.Length; i++)
                {
                    m_limitTrace[i] = (double)m_traceArray[3].Value[i];
                }
            }
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[1].Label.Name = SoftpanelResources.Limit;
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[1].Label.Visible = true;
            // The limit line uses the same start, step and point count as the spectrum trace, so
            // both lines share one frequency axis.
            m_spectrumGraphControl.m_spectrumGraphWindow.Traces[1].Update<double>(xRef, xDelta, m_limitTrace, numPoints, numPoints);

            m_spectrumGraphControl.m_spectrumGraphWindow.Refresh();
        }

        /// <summary>
        /// Update max/registered results window 
        /// </summary>
        public void UpdateMetricsResults()
        {
            // If single-carrier, make the MCS stuff invisible
            var btsClass = (GsmBtsClass)m_btsClass.Value;
            var measType = (MeasType)m_measType.Value;
            var numberOfCarriers = m_numOfCarriers.Value;
            if (GsmDefs.IsSingleCarrier(btsClass, numberOfCarriers))
            {
                MetricsWindow.IsMcsEnabled = false;
                MetricsWindow.ResReferencePower = m_referencePower.Value;
                // The reference RBW shown here is fixed by measurement type: 300 for transient and
                // 30 otherwise.
                MetricsWindow.ReferencePowerResBw = measType == MeasType.Transient ? 300d : 30d;
            }
            else
            {
                MetricsWindow.IsMcsEnabled = true;
                if (measType == MeasType.Transient)
                {
                    MetricsWindow.ReferencePowerForMcs = m_referencePower.Value;
                    MetricsWindow.ReferencePowerResBwForMcs = 300d;
                    MetricsWindow.RefCarrier = m_actualTransRefCarrier.Value;
                    // The value is divided by 1e6 so the panel receives the frequency in MHz. For
                    // example, 935.2e6 Hz becomes 935.2.
                    MetricsWindow.ReferenceFreqForMcs = m_actualTransRefCarrFrequency.Value / 1e6; // freq in MHz
                }
                else // Modulation rules
                {
                    if (m_modRefPowerAuto.Value)
                    {
                        MetricsWindow.ReferencePowerForMcs = m_carrPwrForWorst.Value;
                        MetricsWindow.IsRefPowerAuto = true;
                        // The carrier RBW is divided by 1000 to match the scale of the fixed 300
                        // and 30 values above. For example, 30000 becomes 30.
                        MetricsWindow.ReferencePowerResBwForMcs = m_carrRbwForWorst.Value / 1000d;
                        MetricsWindow.RefCarrier = m_actualRefCarrier.Value;
                        MetricsWindow.ReferenceFreqForMcs = m_actualRefCarrFrequency.Value / 1e6; // freq in MHz
                    }
                    else
                    {
                        // for manual mode, we don't display the result line
                        MetricsWindow.IsRefPowerAuto = false;
                        // In manual mode only the user-entered reference power is passed. The
                        // carrier number and frequency are left as they were.
                        MetricsWindow.ReferencePowerForMcs = m_modRefPower.Value;
                    }
                }
            }

            //Update measurement results (needs to be given in different units)
            MetricsWindow.ResWorstFrequencyMhz = m_worstFrequency.Value / 1e6;
            MetricsWindow.ResOffsetFrequencyKhz = m_worstOffsetFrequency.Value / 1e3;
            MetricsWindow.ResAbsolutePowerDbm = m_worstPower.Value;
            MetricsWindow.ResDeltaFromLimitDb = m_worstPowerRelativeToLimit.Value;
            MetricsWindow.ResDeltaFromReferenceDb = m_worstPowerRelativeToReference.Value;

            //Update title
            MetricsWindow.TitleLabelText = measType == MeasType.Transient ? SoftpanelResources.Switching : SoftpanelResources.Modulation;

            MetricsWindow.Invalidate(false);
            // The handler is checked for null so the event is raised only when a listener is
            // attached.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Update Pass/Fail in PassFailMetricsWindow
        /// </summary>
        public void UpdatePassFail()
        {
            MetricsWindow.ResultFailed = !m_data.SafeGet<IBooleanParameterArray>("PassFailStatusMode")[0].Value;
            m_sweptMetricsControl.Refresh();
        }

        // Method to support marker UI visibility in resultsView
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate 
            {
                // The same flag drives the marker indicator on both panes, and each pane is
                // invalidated so the change is painted.
                m_spectrumGraphControl.m_spectrumGraphWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_spectrumGraphControl.m_spectrumGraphWindow.Invalidate(false);
                MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                MetricsWindow.Invalidate(false);
            }); 
        }
        /// <summary>
        /// Center frequency, span, RBW and offset changes all lead to a full X-range recalculation.
        /// That recalculation reads the X scaling values and the RBW, not center or span directly.
        /// </summary>
        private void OnAnnotParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                    // update spectrum window
                    SetSpectrumXRange();
            });
        }

        // handler for X Scaling Params
        private void OnXScaleParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                    SetSpectrumXRange();
            });
        }

        // handler for Y Scaling Params
        private void OnYScaleParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                    SetSpectrumYRange();
            });
        }

        // handler for LimitExcepStateChanged
        private void OnLimitExcepStateAndType_ValueChanged(object sender, EventArgs e)
        {
            // Any input to the visibility rule can change the outcome, so all of them recompute
            // both the visibility and the count together.
            ControlsHelper.SafeBeginInvoke(this, UpdateNumOfExceptions);
        }

        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateTransmitPowerAndPclVisible);
        }

        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateTransmitPowerAndPclVisible);
        }

        /// <summary>
        /// Shows the power control level only for the MS device. For BTS, and for any other device
        /// value, the multi-carrier BTS class is shown only when the EDGE Evo and enhanced licence
        /// check passes and the setup is neither the enhanced BTS class nor a transient
        /// measurement.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.BTS:
                default:
                    MetricsWindow.PowerControlLevelVisible = false;
                    if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                    {
                        if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.BTSEnhanced || 
                            (MeasType)m_measType.Value == MeasType.Transient) // Enhanced LPQTS always has single-carrier
                        {
                            MetricsWindow.MCBtsClassVisible = false;
                        }
                        else
                        {
                            MetricsWindow.MCBtsClassVisible = true;
                        }
                    }
                    else
                    {
                        MetricsWindow.MCBtsClassVisible = false;
                    }
                    break;      
                case RadioDevice.MS:
                    MetricsWindow.PowerControlLevelVisible = true;                    
                    MetricsWindow.MCBtsClassVisible = false;
                    break;
            }
        }

        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdatePcl);
        }

        /// <summary>
        /// When autorange is off, the state text is cleared so only the level number remains.
        /// </summary>
        private void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value
                ? SoftpanelResources.AutoRangePascalCase
                : "";
        }

        /// <summary>
        /// The count is copied even while it is hidden, so it is already current when it becomes
        /// visible.
        /// </summary>
        private void UpdateNumOfExceptions()
        {
            MetricsWindow.IsNumOfExceptionsVisible = IsNumOfExceptionsVisible();
            MetricsWindow.NumOfExceptions = m_numOfExceptionPointsForAdaptive.Value;
        }

        /// <summary>
        /// The exception count is shown only when all four conditions hold: a multi-carrier setup,
        /// the limit exception enabled, the adaptive exception type, and wideband noise on.
        /// </summary>
        private bool IsNumOfExceptionsVisible()
        {
            bool bMultiCarriers = GsmDefs.IsMultiCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);

            bool bCarrier1 = m_multiCarrierLimitException.Value;
            bool bAdaptive = ((TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Adaptive);
            bool bWideBand = m_widebandNoise.Value; // WidebandNoise

            return bMultiCarriers && bCarrier1 && bAdaptive && bWideBand;
        }

        /// <summary>
        /// Builds a window ten divisions wide around the X reference, placed according to the
        /// reference position. For example, 100 kHz per division gives a 1 MHz window. With a
        /// reference of 900 MHz in the centered position, that window runs from 899.5 to 900.5 MHz.
        /// Unknown positions are treated as centered.
        /// </summary>
        private void SetSpectrumXRange()
        {
            double windowSpanInFreq = m_xScalePerDiv.Value * 10.0;
            double xMin = 0.0;
            double xMax = 0.0;
            
            switch ((XRefPositionIQ)m_xRefPos.Value)
            {
                case XRefPositionIQ.XRefPositionIQ_BOTTOM:
                    xMin = m_xRefValue.Value;
                    xMax = m_xRefValue.Value + windowSpanInFreq;
                    break;
                case XRefPositionIQ.XRefPositionIQ_CENTER:
                default:
                    xMin = m_xRefValue.Value - windowSpanInFreq / 2.0;
                    xMax = m_xRefValue.Value + windowSpanInFreq / 2.0;
                    break;
                case XRefPositionIQ.XRefPositionIQ_TOP:
                    xMin = m_xRefValue.Value - windowSpanInFreq;
                    xMax = m_xRefValue.Value;
                    break;
            }
            // The same bounds also set the start and stop annotation, so the drawn axis and its
            // labels stay in step.
            m_spectrumGraphControl.m_spectrumGraphWindow.SetUpXRange(xMin, xMax);
            m_spectrumGraphControl.m_spectrumGraphWindow.StartFreq = xMin;
            m_spectrumGraphControl.m_spectrumGraphWindow.StopFreq = xMax;
            m_spectrumGraphControl.m_spectrumGraphWindow.Rbw = m_rbw.Value;
        }

        /// <summary>
        /// Computes the top and bottom edges of a ten-division window, then hands them to the graph
        /// as bottom and top.
        /// </summary>
        private void SetSpectrumYRange()
        {
            // The y window covers 10 divisions, and yRef becomes the top edge. For example, with a
            // reference of -10 dBm and 10 dB per division centered, the top is 40 and the bottom
            // is -60. For the bottom position, the reference is the bottom edge. Any other position
            // leaves yRef unchanged.
            const double numOfYDivision = 10.0;
            double yRef = m_yRefValue.Value;
            switch ((YRefPosition)m_yRefPos.Value)
            {
                case YRefPosition.YRefPosition_CENTER:
                    yRef += m_yScalePerDiv.Value * numOfYDivision / 2.0;
                    break;
                case YRefPosition.YRefPosition_BOTTOM:
                    yRef += m_yScalePerDiv.Value * numOfYDivision;
                    break;
                case YRefPosition.YRefPosition_TOP:
                    yRef = m_yRefValue.Value;
                    break;
            }
            double yBottom = yRef - m_yScalePerDiv.Value * numOfYDivision;
           	// The graph's reference annotation receives the raw reference value, not the computed
           	// top edge.
           	m_spectrumGraphControl.m_spectrumGraphWindow.YRef.Value = m_yRefValue.Value;
            m_spectrumGraphControl.m_spectrumGraphWindow.SetUpYRange(yBottom, yRef);
        }

        /// <summary>
        /// Exposes the graph inside the top control so callers can reach it without knowing the
        /// control's internals.
        /// </summary>
        public SemGraph SpectrumGraphWindow
        {
            get { return m_spectrumGraphControl.m_spectrumGraphWindow; }
        }

        /// <summary>
        /// The panel inside the bottom control. All of the metrics updates above write to it
        /// through this property.
        /// </summary>
        public OrfsSweptDisplay MetricsWindow
        {
            get { return m_sweptMetricsControl.MetricsWindow; }
        }

        private delegate void MeasDataUpdate(EventArgs e);
    }
}
