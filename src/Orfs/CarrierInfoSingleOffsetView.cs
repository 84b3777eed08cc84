/*
 * Builds a two-pane result view for an ORFS measurement: an RF envelope graph on top and a
 * per-carrier info table below. The data constructor uses BindData to fetch named parameters from
 * the data dictionary into fields, sets the graph axes from the scale parameters, and subscribes
 * handlers. Each handler routes its update through ControlsHelper.SafeBeginInvoke. The public
 * UpdateRfEnvelopeWindow and UpdateMetricsWindow copy trace arrays into cached buffers and build
 * carrier rows. Both read the fields BindData fills, so binding must come first. The measurement
 * type chooses which traces, section lines, reference power arrays and titles are shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Measurements.GsmProperties;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;

using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class CarrierInfoSingleOffsetView : DualHorzResultView
    {
        /// <summary>
        /// Read as a MeasType everywhere. It chooses the trace set, the section lines, the
        /// reference power arrays, the table title and the BTS class visibility.
        /// </summary>
        private IEnumParameter m_measType;
        private IEnumParameter m_btsClass;
        /// <summary>
        /// Row count in SetResults, except for BTS Class2, where exactly one row is built.
        /// </summary>
        private IIntParameter m_numOfCarriers;
        /// <summary>
        /// 1-based carrier number; SetResults subtracts one to index the frequency array and to
        /// pick the selected table row.
        /// </summary>
        private IIntParameter m_refCarrier;
        /// <summary>
        /// 1-based carrier that the modulation result used as reference; it only tags a row when
        /// m_isActualRefCarrierValid is true.
        /// </summary>
        private IIntParameter m_actualRefCarrier;
        /// <summary>
        /// 1-based reference carrier for the transient case, gated by
        /// m_isActualTransRefCarrierValid.
        /// </summary>
        private IIntParameter m_actualTransRefCarrier;
        private IBooleanParameter m_isActualRefCarrierValid;
        private IBooleanParameter m_isActualTransRefCarrierValid;
        private IEnumParameter m_pwrRefCarrierType;
        /// <summary>
        /// Per-carrier value shown in the table as its enum ToString text.
        /// </summary>
        private IEnumParameterArray m_carrierPwrPresentArray;
        /// <summary>
        /// This and the two reference power arrays are indexed by the 0-based carrier row in
        /// SetResults.
        /// </summary>
        private IAmplitudeParameterArray m_carrPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        private IAmplitudeParameterArray m_transCarrRefPowerArray;
        /// <summary>
        /// Per-carrier frequencies, indexed 0-based; offsets in the table are each entry minus the
        /// reference carrier's entry.
        /// </summary>
        private IFrequencyParameterArray m_frequencyParameterArray;
        private IFrequencyParameter m_offsetFreqFromRef;
        /// <summary>
        /// Shown in the table header in kHz by UpdateMetricsWindow.
        /// </summary>
        private IFrequencyParameter m_singleOffsetFreq;
        private IFrequencyParameter m_modCarrRbwForSingleOffset;
        private IFrequencyParameter m_transCarrRbwForSingleOffset;

        private RfEnvelopeGraphControl m_rfEnvelopeGraphControl;
        private OrfsCarrierInfoSingleOffsetControl m_carrierInfoControl;
        /// <summary>
        /// Null when only the designer constructor runs, so nothing that reads it may be called on
        /// such an instance.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Indexed by the integer value of MeasType: the Modulation slot feeds the modulation trace
        /// and the Transient slot feeds the switching trace.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Element 0 is the former section start, element 1 the latter section start, and element 2
        /// the section length added to either start.
        /// </summary>
        private ITimeParameterArray m_modulationSection;
        private ITimeParameter m_xRef;
        private ITimeParameter m_xScalePerDiv;
        private IEnumParameter m_xRefPos;
        private IAmplitudeParameter m_yRef;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IEnumParameter m_yRefPos;

        /// <summary>
        /// Mirrors onto the dirty marker of both the graph and the table.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Base for the absolute carrier frequencies in the table, which are center plus each
        /// carrier's offset from the reference.
        /// </summary>
        private IFrequencyParameter m_centerFrequency;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IAmplitudeParameter m_totalPower;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;

        /// <summary>
        /// Cached copies of the traces. They are reallocated only when the incoming length changes;
        /// otherwise they are overwritten in place on each update.
        /// </summary>
        private double[] m_modEnvelope;
        private double[] m_transEnvelope;

        // required designer variable
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// ctor used by designer
        /// </summary>
        public CarrierInfoSingleOffsetView()
        {
            // Builds the layout only; the data constructor chains here and then binds parameters.
            m_rfEnvelopeGraphControl = new RfEnvelopeGraphControl();
            m_carrierInfoControl = new OrfsCarrierInfoSingleOffsetControl();

            // Layout is suspended while both panes are filled and sized, and resumed at the end of
            // the constructor.
            _topView.SuspendLayout();
            _bottomView.SuspendLayout();
            ((ISupportInitialize)_dockingManager).BeginInit();

            // The graph goes into the top pane and the table into the bottom pane, each docked to
            // fill its pane.
            _topView.Controls.Add(m_rfEnvelopeGraphControl);
            _dockingManager.SetEnableDocking(_topView, true);
            _topView.Name = "_topView";
            _topView.Size = new Size(880, 308);

            _bottomView.Controls.Add(m_carrierInfoControl);
            _dockingManager.SetEnableDocking(_bottomView, true);
            _bottomView.Name = "_bottomView";
            _bottomView.Size = new Size(880, 188);

            // Both panes stay dockable, are neither float-only nor hidden on load, and have no
            // icon.
            _dockingManager.SetDockLabel(_topView, "_topView");
            _dockingManager.SetDockIcon(_topView, -1);
            _dockingManager.SetFloatOnly(_topView, false);
            _dockingManager.SetAutoHideOnLoad(_topView, false);
            _dockingManager.SetHiddenOnLoad(_topView, false);

            _dockingManager.SetDockLabel(_bottomView, "_bottomView");
            _dockingManager.SetDockIcon(_bottomView, -1);
            _dockingManager.SetFloatOnly(_bottomView, false);
            _dockingManager.SetAutoHideOnLoad(_bottomView, false);
            _dockingManager.SetHiddenOnLoad(_bottomView, false);

            m_rfEnvelopeGraphControl.Caption = "";
            m_rfEnvelopeGraphControl.DefaultMetrics = null;
            m_rfEnvelopeGraphControl.DesiredSize = new Size(120, 150);
            m_rfEnvelopeGraphControl.Dock = DockStyle.Fill;
            m_rfEnvelopeGraphControl.Location = new Point(0, 0);
            m_rfEnvelopeGraphControl.Name = "m_rfEnvelopeGraphControl";
            // Window order for the graph; the table below uses 2.
            m_rfEnvelopeGraphControl.NextWindowOrder = 1;
            m_rfEnvelopeGraphControl.ResultName = "OrfsSpectrumGraphControl";
            m_rfEnvelopeGraphControl.Size = new Size(880, 308);
            m_rfEnvelopeGraphControl.TabIndex = 0;
            
            m_carrierInfoControl.Caption = "";
            m_carrierInfoControl.DefaultGraph = null;
            m_carrierInfoControl.DesiredSize = new Size(120, 150);
            m_carrierInfoControl.Dock = DockStyle.Fill;
            m_carrierInfoControl.Location = new Point(0, 0);
            m_carrierInfoControl.Name = "m_carrierInfoControl";
            m_carrierInfoControl.NextWindowOrder = 2;
            m_carrierInfoControl.ResultName = "OrfsCarrierInfoSingleOffsetControl";
            m_carrierInfoControl.Size = new Size(880, 188);
            m_carrierInfoControl.TabIndex = 1;
            // Registers which control is the top result, which is the bottom result, and which
            // window is current.
            BottomResult = m_carrierInfoControl;
            CurrentWindow = m_rfEnvelopeGraphControl;
            Name = "CarrierInfoSingleOffsetView";
            Size = new Size(882, 544);
            TopResult = m_rfEnvelopeGraphControl;

            // ResumeLayout(false) re-enables layout without forcing an immediate layout pass.
            _topView.ResumeLayout(false);
            _bottomView.ResumeLayout(false);
            ((ISupportInitialize)_dockingManager).EndInit();
        }

        /// <summary>
        /// ctor used by infrastructure
        /// </summary>
        /// <param name="data"></param>
        public CarrierInfoSingleOffsetView(IDataDictionary data)
            : this()
        {
            ViewName = "CarrierInfoSingleOffsetView"; //principal naming strategy
            // Must be assigned before BindData, which reads every parameter from this dictionary.
            m_data = data;

            //Specifically assign the top and bottom result(s) to this view so
            //we know for sure what's on top which is important for the declaration
            //of commands.
            TopResult = m_rfEnvelopeGraphControl;
            // The top and bottom results and the current window are set again here, so they hold
            // regardless of what the designer constructor left.
            BottomResult = m_carrierInfoControl;
            CurrentWindow = m_rfEnvelopeGraphControl;

            TopResult = m_rfEnvelopeGraphControl;
            BottomResult = m_carrierInfoControl;
            CurrentWindow = m_rfEnvelopeGraphControl;

            // BindData must precede InitializeGraph and the handler registrations below. Both use
            // the bound parameter fields, which are null until this call.
            BindData();
            InitializeGraph();

            // Register event handlers
            EventConnectionManager.Add(m_xRef, OnXScaleParams_ValueChanged);
            // All three X scale parameters share one handler, because any of them changes both the
            // left edge and the span.
            EventConnectionManager.Add(m_xScalePerDiv, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xRefPos, OnXScaleParams_ValueChanged);
            // The Y reference, scale and position likewise share one handler that recomputes both
            // bounds.
            EventConnectionManager.Add(m_yRef, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRefPos, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            // Radio device and BTS class both feed UpdateTransmitPowerAndPclVisible, so either
            // change re-evaluates the visibility.
            EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged);
            // The PCL value and its autorange flag share a handler, since UpdatePcl shows both.
            EventConnectionManager.Add(m_powerControlLevel, PowerControlLevel_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged);

            // Carrier Info specific
            EventConnectionManager.Add(m_measType, MeasType_ValueChanged);
            // Total power only updates the metrics window; the table rows are rebuilt only through
            // UpdateMetricsWindow.
            EventConnectionManager.Add(m_totalPower, TotalPower_ValueChanged);
        }

        /// <summary>
        /// Each key string and type argument must match what the measurement stores in the
        /// dictionary, or the field will not refer to the intended parameter.
        /// </summary>
        private void BindData()
        {
            // One trace per measurement type, indexed by the MeasType value.
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_totalPower = m_data.SafeGet<IAmplitudeParameter>("Total Power");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");

            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");
            m_numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            m_refCarrier = m_data.SafeGet<IIntParameter>("RefCarrier");
            m_actualRefCarrier = m_data.SafeGet<IIntParameter>("ActualRefCarrier");
            m_actualTransRefCarrier = m_data.SafeGet<IIntParameter>("ActualTransRefCarrier");
            m_isActualRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualRefCarrierValid");
            m_isActualTransRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualTransRefCarrierValid");
            m_pwrRefCarrierType = m_data.SafeGet<IEnumParameter>("PowRefCarrierType");
            m_carrierPwrPresentArray = m_data.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            m_singleOffsetFreq = m_data.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
            m_modCarrRbwForSingleOffset = m_data.SafeGet<IFrequencyParameter>("ModCarrRbwForSingleOffset");
            m_transCarrRbwForSingleOffset = m_data.SafeGet<IFrequencyParameter>("TransCarrRbwForSingleOffset");
            m_frequencyParameterArray = m_data.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            m_carrPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("CarrPowerArray");
            m_modCarrRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerArray");
            m_transCarrRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("TransCarrRefPowerArray");
            m_offsetFreqFromRef = m_data.SafeGet<IFrequencyParameter>("OffsetFreqFromRef");
            m_modulationSection = m_data.SafeGet<ITimeParameterArray>("ModulationSection");

            // The RfEnv keys hold the envelope graph's own scale settings.
            m_xRef = m_data.SafeGet<ITimeParameter>("XRefValueRfEnv");
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivRfEnv");
            m_xRefPos = m_data.SafeGet<IEnumParameter>("XRefPosRfEnv");

            m_yRef = m_data.SafeGet<IAmplitudeParameter>("YRefValueRfEnv");
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDivRfEnv");
            m_yRefPos = m_data.SafeGet<IEnumParameter>("YRefPosRfEnv");
        }

        /// <summary>
        /// Sets axis ranges and metrics visibility only; trace data is drawn later by
        /// UpdateRfEnvelopeWindow.
        /// </summary>
        private void InitializeGraph()
        {
            SetXRange();
            SetYRange();

            UpdateTransmitPowerAndPclVisible();
        }

        /// <summary>
        /// Draws the envelope for the current measurement type. Sweep time is read fresh on each
        /// call. The time step is sweepTime / (n - 1), so the last point lands exactly at
        /// sweepTime. For example, a 0.001 sweep with 1001 points gives a step of 0.000001.
        /// Traces[0] carries the modulation envelope and Traces[1] the switching envelope. Each is
        /// drawn only when it is longer than a per-mode point count and turned off otherwise.
        /// </summary>
        public void UpdateRfEnvelopeWindow()
        {
            int waveformLength;
            double dt, timeBinLeftEdgeOffset, sweepTime;
            OrfsRfEnvelopeGraph rfEnvelopeGraphWindow = m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow;
            sweepTime = m_data.SafeGet<ITimeParameter>("ActualSweepTime").Value;

            MeasType measType = (MeasType)m_measType.Value;
            switch (measType)
            {
                case MeasType.Modulation:
                    // A fresh array is taken only when the length differs; otherwise values are
                    // copied into the existing buffer.
                    if (m_modEnvelope == null || m_modEnvelope.Length != m_traceArray[(int)MeasType.Modulation].Value.Length)
                    {
                        m_modEnvelope = (double[])m_traceArray[(int)MeasType.Modulation].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_modEnvelope.Length; ++ii)
                        {
                            m_modEnvelope[ii] = (double)m_traceArray[(int)MeasType.Modulation].Value[ii];
                        }
                    }
                    waveformLength = m_modEnvelope.Length;
                    dt = sweepTime / (waveformLength - 1);
                    timeBinLeftEdgeOffset = 0;
                    // In modulation mode, only the latter section lines show. Start is section[1]
                    // and stop is section[1] + section[2]. For example, 0.0003 and 0.0004 put the
                    // stop at 0.0007.
                    rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = false;
                    rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = false;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Value = m_modulationSection[1].Value;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Value = m_modulationSection[1].Value + m_modulationSection[2].Value;

                    // More than 1000 points are needed to draw; otherwise the trace is switched
                    // off so older data is not left on screen.
                    if (waveformLength > 1000)
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = true;
                        rfEnvelopeGraphWindow.Traces[0].Label.Name = SoftpanelResources.Modulation;
                        rfEnvelopeGraphWindow.Traces[0].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[0].Update(timeBinLeftEdgeOffset, dt, m_modEnvelope, waveformLength, waveformLength);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = false;
                    }

                    // Modulation mode also overlays the switching trace, refreshed from the
                    // Transient slot.
                    if (m_transEnvelope == null || m_transEnvelope.Length != m_traceArray[(int)MeasType.Transient].Value.Length)
                    {
                        m_transEnvelope = (double[])m_traceArray[(int)MeasType.Transient].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_transEnvelope.Length; ++ii)
                        {
                            m_transEnvelope[ii] = (double)m_traceArray[(int)MeasType.Transient].Value[ii];
                        }
                    }

                    // The switching trace has its own length test, and it is drawn with the time
                    // step and length of its own envelope.
                    if (m_transEnvelope.Length > 1000)
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = true;
                        rfEnvelopeGraphWindow.Traces[1].Label.Name = SoftpanelResources.Switching;
                        rfEnvelopeGraphWindow.Traces[1].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[1].Update(timeBinLeftEdgeOffset, sweepTime / (m_transEnvelope.Length - 1), m_transEnvelope, m_transEnvelope.Length, m_transEnvelope.Length);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = false;
                    }
                    // One data-only refresh after both traces are set.
                    rfEnvelopeGraphWindow.Refresh(RefreshType.DataOnly);
                    break;
                // Power-vs-time uses only the modulation envelope, with a lower threshold of 800
                // points.
                case MeasType.PowerTime:
                    if (m_modEnvelope == null || m_modEnvelope.Length != m_traceArray[(int)MeasType.Modulation].Value.Length)
                    {
                        m_modEnvelope = (double[])m_traceArray[(int)MeasType.Modulation].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_modEnvelope.Length; ++ii)
                        {
                            m_modEnvelope[ii] = (double)m_traceArray[(int)MeasType.Modulation].Value[ii];
                        }
                    }
                    waveformLength = m_modEnvelope.Length;
                    dt = sweepTime / (waveformLength - 1);
                    timeBinLeftEdgeOffset = 0;
                    // FastAverage is read from the dictionary on each call. When it is true, the
                    // former section is also marked, starting at section[0] with the same length
                    // section[2].
                    if (m_data.SafeGet<IBooleanParameter>("FastAverage").Value)
                    {
                        rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = true;
                        rfEnvelopeGraphWindow.FormerSectionStartLine.Value = m_modulationSection[0].Value;
                        rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = true;
                        rfEnvelopeGraphWindow.FormerSectionStopLine.Value = m_modulationSection[0].Value + m_modulationSection[2].Value;
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = false;
                        rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = false;
                    }
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Value = m_modulationSection[1].Value;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Value = m_modulationSection[1].Value + m_modulationSection[2].Value;

                    if (waveformLength > 800)
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = true;
                        rfEnvelopeGraphWindow.Traces[0].Label.Name = SoftpanelResources.Modulation;
                        rfEnvelopeGraphWindow.Traces[0].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[0].Update(timeBinLeftEdgeOffset, dt, m_modEnvelope, waveformLength, waveformLength);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = false;
                    }
                    // The switching trace is always off in this mode.
                    rfEnvelopeGraphWindow.Traces[1].On = false;
                    rfEnvelopeGraphWindow.Refresh(RefreshType.DataOnly);
                    break;
                // Transient mode hides all four section lines and draws only the switching trace,
                // on Traces[1].
                case MeasType.Transient:
                    if (m_transEnvelope == null || m_transEnvelope.Length != m_traceArray[(int)MeasType.Transient].Value.Length)
                    {
                        m_transEnvelope = (double[])m_traceArray[(int)MeasType.Transient].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_transEnvelope.Length; ++ii)
                        {
                            m_transEnvelope[ii] = (double)m_traceArray[(int)MeasType.Transient].Value[ii];
                        }
                    }
                    waveformLength = m_transEnvelope.Length;
                    dt = sweepTime / (waveformLength - 1);
                    timeBinLeftEdgeOffset = 0;
                    rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = false;
                    rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = false;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Visible = false;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Visible = false;

                    rfEnvelopeGraphWindow.Traces[0].On = false;
                    if (waveformLength > 1000)
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = true;
                        rfEnvelopeGraphWindow.Traces[1].Label.Name = SoftpanelResources.Switching;
                        rfEnvelopeGraphWindow.Traces[1].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[1].Update(timeBinLeftEdgeOffset, dt, m_transEnvelope, waveformLength, waveformLength);

                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = false;
                    }
                    rfEnvelopeGraphWindow.Refresh(RefreshType.DataOnly);
                    break;

                // Any other type leaves the graph unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the carrier table. The offset frequency is converted from Hz to kHz, so 400000
        /// shows as 400. Every measurement type, including the default case, ends up in SetResults,
        /// followed by a refresh of the table control.
        /// </summary>
        public void UpdateMetricsWindow()
        {
            OrfsCarrierInfoSingleOffsetDisplay display = m_carrierInfoControl.DefaultMetrics as OrfsCarrierInfoSingleOffsetDisplay;
            MeasType measType = (MeasType)m_measType.Value;
            display.OffsetFrequencyKhz = m_singleOffsetFreq.Value / 1000.0;
            switch (measType)
            {
                case MeasType.Modulation:
                case MeasType.PowerTime:
                default:
                    SetResults();
                    break;
                case MeasType.Transient:
                    SetResults();
                    break;
            }
            m_carrierInfoControl.Refresh();
        }

        /// <summary>
        /// Parameter events are routed through ControlsHelper.SafeBeginInvoke, so the UI work
        /// happens in a delegate queued on this control rather than directly in the event callback.
        /// </summary>
        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }

        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }

        /// <summary>
        /// For UE, the PCL is shown and the MC BTS class is hidden. For BTS or any other device,
        /// the PCL is hidden. The MC BTS class then shows only when the license check passes, the
        /// class is not Class2, and the type is not Transient.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.UE:
                    MetricsWindow.PowerControlLevelVisible = true;
                    MetricsWindow.MCBtsClassVisible = false;
                    break;
                case RadioDevice.BTS:
                default:
                    MetricsWindow.PowerControlLevelVisible = false;

                    if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                    {
                        if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.Class2 || (MeasType)m_measType.Value == MeasType.Transient)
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
            }
        }

        /// <summary>
        /// Routes both the PCL value and its autorange flag to UpdatePcl.
        /// </summary>
        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdatePcl();
            });
        }

        private void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = m_powerControlLevel.Value;
            // The autorange text appears only while the flag is true; otherwise the state text is
            // cleared to an empty string.
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ? SoftpanelResources.AutoRangePascalCase : "";
        }

        private void TotalPower_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTotalPower();
            });
        }

        private void UpdateTotalPower()
        {
            MetricsWindow.TotalPower = m_totalPower.Value;
        }

        /// <summary>
        /// Shows or hides the dirty marker on both panes. Invalidate(false) repaints each control
        /// without its children.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.Invalidate(false);

                var metrics = m_carrierInfoControl.DefaultMetrics as OrfsCarrierInfoSingleOffsetDisplay;
                metrics.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                metrics.Invalidate(false);
            });
        }

        // Respond to X scale parameter changes
        private void OnXScaleParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetXRange();
            });
        }
        //Respond to Y scale parameter changes
        private void OnYScaleParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetYRange();
            });
        }

        /// <summary>
        /// The X span is ten divisions. The reference value marks the left edge for XIntercept or
        /// any unlisted position, the middle for Center, and the right edge for Right. For example,
        /// 0.0001 per division centered on 0 gives a span of 0.001, from -0.0005 to 0.0005.
        /// </summary>
        private void SetXRange()
        {
            double range = m_xScalePerDiv.Value * 10.0;
            double min;
            switch ((XRefPositionIQ)m_xRefPos.Value)
            {
                case XRefPositionIQ.XIntercept:
                default:
                    min = m_xRef.Value;
                    break;
                case XRefPositionIQ.Center:
                    min = m_xRef.Value - range / 2.0;
                    break;
                case XRefPositionIQ.Right:
                    min = m_xRef.Value - range;
                    break;
            }
            // XMin and StartX both take the left edge, and StopX is left edge plus span.
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.XMin = min;
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.XRange = range;
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.StartX = min;
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.StopX = min + range;
        }

        /// <summary>
        /// The Y grid is ten divisions. The reference is the top line for Upper or any unlisted
        /// position, the middle for Center, and the bottom for Lower. For example, a reference of 0
        /// at 10 per division with Center gives a max of 50 and a min of -50.
        /// </summary>
        private void SetYRange()
        {
            int gridSpaceNum = 10;
            double max = m_yRef.Value;

            switch ((YRefPosition)m_yRefPos.Value)
            {
                case YRefPosition.Center:
                    max = m_yRef.Value + m_yScalePerDiv.Value * (gridSpaceNum / 2.0);
                    break;
                case YRefPosition.Lower:
                    max = m_yRef.Value + m_yScalePerDiv.Value * gridSpaceNum;
                    break;
                case YRefPosition.Upper:
                default:
                    break;
            }
            double min = max - m_yScalePerDiv.Value * gridSpaceNum;

            ((TextDisplay)m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.YRef).Value = m_yRef.Value;

            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.SetUpYRange(min, max);
        }

        /// <summary>
        /// Exposes the table display owned by the bottom control; the visibility, PCL and result
        /// methods write through it.
        /// </summary>
        public OrfsCarrierInfoSingleOffsetDisplay MetricsWindow
        {
            get
            {
                return m_carrierInfoControl.MetricsWindow;
            }
        }

        /// <summary>
        /// Fills one table row per carrier. For Class2, a single row uses frequency[0] as
        /// reference. Otherwise, the reference frequency is entry refCarrier - 1. For example,
        /// refCarrier 2 over frequencies f0, f1, f2 gives offsets f0 - f1, 0 and f2 - f1.
        /// </summary>
        private void SetResults()
        {
            double refCarrFreq;
            int numOfCarriers;
            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.Class2)
            {
                refCarrFreq = m_frequencyParameterArray[0].Value;
                numOfCarriers = 1;
            }
            else
            {
                refCarrFreq = m_frequencyParameterArray[m_refCarrier.Value - 1].Value;
                numOfCarriers = m_numOfCarriers.Value;
            }
            OrfsCarrierInfoTableMember[] carrierInfo = new OrfsCarrierInfoTableMember[numOfCarriers];

            // The reference-type label reads RefCarr when the power reference is Auto and MaxPwr
            // otherwise. It is placed only on the row of the actual reference carrier.
            string powerReferenceType = ((PowRefCarrierType)m_pwrRefCarrierType.Value == PowRefCarrierType.Auto) ? SoftpanelResources.RefCarr : SoftpanelResources.MaxPwr;
            IAmplitudeParameterArray refCarrPowerArray;
            IFrequencyParameter refCarrRbwForSingleOffset;
            // Transient uses the switching reference powers, switching RBW and switching title;
            // every other type uses the modulation set.
            switch ((MeasType)m_measType.Value)
            {
                case MeasType.Modulation:
                case MeasType.PowerTime:
                default:
                    refCarrPowerArray = m_modCarrRefPowerArray;
                    refCarrRbwForSingleOffset = m_modCarrRbwForSingleOffset;
                    MetricsWindow.TitleLabelText = SoftpanelResources.ModulationCarrierInfo;
                    break;
                case MeasType.Transient:
                    refCarrPowerArray = m_transCarrRefPowerArray;
                    refCarrRbwForSingleOffset = m_transCarrRbwForSingleOffset;
                    MetricsWindow.TitleLabelText = SoftpanelResources.SwitchingCarrierInfo;
                    break;
            }
            // Rounds the RBW to the nearest kHz by adding 0.5 and flooring. For example, 29500 Hz
            // becomes 30 and 29400 Hz becomes 29.
            int refPwrRbwForSingleOffsetKhz = (int)Math.Floor(refCarrRbwForSingleOffset.Value / 1000.0 + 0.5);
            string refCarrierPowerLabelText = string.Format(SoftpanelResources.RefPwrRBWFormatString, refPwrRbwForSingleOffsetKhz);
            MetricsWindow.RefCarrierPowerLabelText = refCarrierPowerLabelText;
            for (int ii = 0; ii < numOfCarriers; ++ii)
            {

                string currentFormatString = refCarrRbwForSingleOffset.FormatString;
                refCarrRbwForSingleOffset.FormatString = "{0:A3}Hz";
                refCarrRbwForSingleOffset.FormatString = currentFormatString;

                // The format string is saved here and restored after both values are formatted
                // through the shared parameter.
                currentFormatString = m_offsetFreqFromRef.FormatString;
                double offsetFreq = m_frequencyParameterArray[ii].Value - refCarrFreq;
                m_offsetFreqFromRef.Value = offsetFreq;
                string offsetFreqFormattedString = m_offsetFreqFromRef.FormattedValue;
                // The absolute frequency is center plus offset. For example, a center of 935200000
                // and an offset of -400000 give 934800000.
                m_offsetFreqFromRef.Value = m_centerFrequency.Value + offsetFreq;
                string carrierFreqFormattedString = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.FormatString = currentFormatString;

                string isPowPresent = m_carrierPwrPresentArray[ii].Value.ToString();
                // The 1-based index is right-aligned in a width of two: " 1:" or "12:".
                carrierInfo[ii].Index = string.Format("{0, 2}:", ii + 1);
                string carrPowerString = m_carrPowerArray[ii].FormattedValue;
                string refCarrierPowerString = refCarrPowerArray[ii].FormattedValue;
                carrierInfo[ii].CarrierPwr = carrPowerString;
                carrierInfo[ii].RefCarrierPwr = refCarrierPowerString;
                // The second and third reference power columns are always blank in this
                // single-offset view.
                carrierInfo[ii].RefCarrierPwr2 = "";
                carrierInfo[ii].RefCarrierPwr3 = "";
                carrierInfo[ii].OffsetFreq = offsetFreqFormattedString;
                carrierInfo[ii].CarrierFreq = carrierFreqFormattedString;
                carrierInfo[ii].PwrPresent = isPowPresent;
                if ((MeasType)m_measType.Value == MeasType.Transient)
                {
                    // Only the row whose 0-based index equals the 1-based actual reference minus
                    // one, and only when its flag is valid, gets the label. For example, actual
                    // reference 3 tags row index 2.
                    carrierInfo[ii].CarrierPwrRefType = m_isActualTransRefCarrierValid.Value && ii == m_actualTransRefCarrier.Value - 1 ? powerReferenceType : "";
                }
                else
                {
                    carrierInfo[ii].CarrierPwrRefType = m_isActualRefCarrierValid.Value && ii == m_actualRefCarrier.Value - 1 ? powerReferenceType : "";
                }
            }

            MetricsWindow.AddCarrierInfo(carrierInfo);

            // The selected row follows the same rule as the reference frequency: row 0 for Class2,
            // otherwise refCarrier - 1.
            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.Class2)
            {
                MetricsWindow.SelectItemInResultsTable(0);
            }
            else
            {
                MetricsWindow.SelectItemInResultsTable(m_refCarrier.Value - 1);
            }
            MetricsWindow.Invalidate(false);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when it exists and disposal comes from Dispose rather
            // than the finalizer.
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
