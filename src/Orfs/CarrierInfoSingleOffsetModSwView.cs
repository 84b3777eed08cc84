/*
 * Builds a two-pane measurement view with an RF envelope graph (power versus time) above a carrier
 * information table, both filled from parameters looked up by string key in an IDataDictionary.
 * The data-taking constructor caches those parameters, sets the graph axes from the stored
 * reference and scale values, and subscribes handlers. Later changes to scale, dirty marker, radio
 * device, BTS class, power control level or total power are then pushed into the controls. Each
 * handler passes its work to ControlsHelper.SafeBeginInvoke with this view as the target instead
 * of touching the controls inside the notification. UpdateRfEnvelopeWindow and UpdateMetricsWindow
 * are the public entry points that redraw the graph traces and rebuild the per-carrier tables from
 * the current result arrays.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Xsa.Presentation.DrawEngineBase;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Types;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Splits the inherited dual horizontal layout into a top pane holding the RF envelope graph
    /// and a bottom pane holding the carrier info table. TopResult, BottomResult and CurrentWindow
    /// are set to those two controls so the base view holds them as its top, bottom and current
    /// results.
    /// </summary>
    [DesignerCategory("")]
    public class CarrierInfoSingleOffsetModSwView : DualHorzResultView
    {
        /// <summary>
        /// Creates both result controls and places them in the docking panes, without any data.
        /// Layout of both panes is suspended and the docking manager is held between BeginInit and
        /// EndInit while properties are set, so no layout pass runs on half-set values. The sizes
        /// here (880x188 top, 880x308 bottom, 882x544 overall) are starting values; SetProportion
        /// resizes the top pane later.
        /// </summary>
        public CarrierInfoSingleOffsetModSwView()
        {
            InitializeComponent();

            m_rfEnvelopeGraphControl = new RfEnvelopeGraphControl();
            m_carrierInfoControl = new OrfsCarrierInfoSingleOffsetModSwControl();    

            _topView.SuspendLayout();
            _bottomView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();

            _topView.Controls.Add(m_rfEnvelopeGraphControl);
            this._dockingManager.SetEnableDocking(this._topView, true);
            this._topView.Name = "_topView";
            this._topView.Size = new System.Drawing.Size(880, 188);
            
            this._bottomView.Controls.Add(m_carrierInfoControl);
            this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Name = "_bottomView";
            this._bottomView.Size = new System.Drawing.Size(880, 308);

            // Both panes get the same docking settings: labelled with their field name, icon index
            // -1, not float-only, and neither auto-hidden nor hidden when loaded.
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

            this.m_rfEnvelopeGraphControl.Caption = "";
            // The graph control gets no default metrics and the table control no default graph, so
            // each pane carries only one kind of result.
            this.m_rfEnvelopeGraphControl.DefaultMetrics = null;

            this.m_rfEnvelopeGraphControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_rfEnvelopeGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rfEnvelopeGraphControl.Location = new System.Drawing.Point(0, 0);
            this.m_rfEnvelopeGraphControl.Name = "m_rfEnvelopeGraphControl";
            // NextWindowOrder numbers the graph 1 and the table 2, and TabIndex follows the same
            // order.
            this.m_rfEnvelopeGraphControl.NextWindowOrder = 1;
            this.m_rfEnvelopeGraphControl.ResultName = "OrfsSpectrumGraphControl";
            this.m_rfEnvelopeGraphControl.Size = new System.Drawing.Size(880, 188);
            this.m_rfEnvelopeGraphControl.TabIndex = 0;

            this.m_carrierInfoControl.Caption = "";
            this.m_carrierInfoControl.DefaultGraph = null;

            this.m_carrierInfoControl.DesiredSize = new System.Drawing.Size(880, 308);
            this.m_carrierInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_carrierInfoControl.Location = new System.Drawing.Point(0, 0);
            this.m_carrierInfoControl.Name = "m_carrierInfoControl";
            this.m_carrierInfoControl.NextWindowOrder = 2;
            this.m_carrierInfoControl.ResultName = "OrfsCarrierInfoSingleOffsetModSwControl";
            this.m_carrierInfoControl.Size = new System.Drawing.Size(880, 308);
            this.m_carrierInfoControl.TabIndex = 1;

            this.BottomResult = this.m_carrierInfoControl;           
            this.CurrentWindow = this.m_rfEnvelopeGraphControl;
            this.Name = "CarrierInfoSingleOffsetModSwView";
            this.Size = new System.Drawing.Size(882, 544);
            this.TopResult = this.m_rfEnvelopeGraphControl;

            // ResumeLayout(true) applies the pending layout at once, after all sizes and dock
            // styles are in place.
            _topView.ResumeLayout(true);
            _bottomView.ResumeLayout(true);
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
        }

        /// <summary>
        /// Runs the default constructor first so the controls exist, then binds the parameters. The
        /// order matters because InitializeGraph and InitializeEvent both read the fields that
        /// BindData fills. Top, bottom and current results are assigned again after the data setup.
        /// </summary>
        public CarrierInfoSingleOffsetModSwView(IDataDictionary data)
            : this()
        {
            m_data = data;
            BindData();
            InitializeGraph();
            InitializeEvent();

            TopResult = m_rfEnvelopeGraphControl;
            BottomResult = m_carrierInfoControl;
            CurrentWindow = m_rfEnvelopeGraphControl;
        }

        /// <summary>
        /// Caches a reference to each parameter the view reads, looked up by its literal key. Later
        /// methods read .Value from these fields each time they run, so they see whatever the
        /// parameter holds at that moment.
        /// </summary>
        private void BindData()
        {    
            // Element 0 of the trace array is drawn as the modulation envelope and element 1 as
            // the switching envelope in UpdateRfEnvelopeWindow.
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_totalPower = m_data.SafeGet<IAmplitudeParameter>("Total Power");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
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
            // ModulationSection holds times. Element 0 is the start of the former section, element
            // 1 the start of the latter section, and element 2 the length shared by both, as the
            // section lines use them.
            m_modulationSection = m_data.SafeGet<ITimeParameterArray>("ModulationSection");

            // The RfEnv-suffixed X and Y parameters feed SetXRange and SetYRange.
            m_xRef = m_data.SafeGet<ITimeParameter>("XRefValueRfEnv");
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivRfEnv");
            m_xRefPos = m_data.SafeGet<IEnumParameter>("XRefPosRfEnv");
            m_xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScaleRfEnv");
            m_yRef = m_data.SafeGet<IAmplitudeParameter>("YRefValueRfEnv");
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDivRfEnv");
            m_yRefPos = m_data.SafeGet<IEnumParameter>("YRefPosRfEnv");
        }

        /// <summary>
        /// The three X parameters share one handler and the three Y parameters another, since any
        /// one of them changes the whole axis range. Radio device and BTS class share the
        /// visibility handler, and the PCL value and its autorange flag share the PCL handler.
        /// </summary>
        private void InitializeEvent()
        {
            EventConnectionManager.Add(m_xRef, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xScalePerDiv, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xRefPos, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRef, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRefPos, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevel, PowerControlLevel_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged);
            EventConnectionManager.Add(m_totalPower, TotalPower_ValueChanged);
        }

        /// <summary>
        /// Applies the current axis settings and field visibility once at construction; afterwards
        /// these methods run only from the matching change handlers.
        /// </summary>
        private void InitializeGraph()
        {
            SetXRange();
            SetYRange();
            UpdateTransmitPowerAndPclVisible();
        }

        /// <summary>
        /// Copies the latest envelope traces into cached buffers and redraws the graph for the
        /// current MeasType. BurstSw shows both traces with only the latter section lines. ModSw
        /// shows the modulation trace with the latter lines, plus the former lines when FastAverage
        /// is on. SwModMod shows only the switching trace with no section lines. Any other MeasType
        /// changes nothing.
        /// </summary>
        public void UpdateRfEnvelopeWindow()
        {
            int arraySize;
            double increment;
            double start;

            OrfsRfEnvelopeGraph window = this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow;
            double sweepTime =  m_data.SafeGet<ITimeParameter>("ActualSweepTime").Value;

            switch (m_data.SafeGet<IEnumParameter>("MeasType").Value)
            {
                case (int)MeasType.BurstSw:

                    // The buffer is reallocated only when the trace length changes; otherwise it
                    // is overwritten element by element, so the same array object is passed to the
                    // trace between sweeps of equal length.
                    if (m_modEnvelope == null || m_modEnvelope.Length != m_traceArray[0].Value.Length)
                    {
                        m_modEnvelope = (double[])m_traceArray[0].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_modEnvelope.Length; ii++)
                        {
                           m_modEnvelope[ii] = m_traceArray[0].Value[ii];
                        }
                    }

                    arraySize = m_modEnvelope.Length;
                    // Time runs from 0 to the actual sweep time across the points. For example,
                    // 1001 points over a 4 ms sweep give 4 ms / 1000 = 4 µs per step.
                    increment = sweepTime / (arraySize - 1);
                    start = 0.0;

                    // BurstSw has no former section, so those lines are hidden.
                    window.FormerSectionStartLine.Visible = false; 
                    window.FormerSectionStopLine.Visible = false;  

                    window.LatterSectionStartLine.Visible = true;
                    // The latter section lines mark ModulationSection[1] and ModulationSection[1]
                    // plus [2]; a start of 0.5 ms and a length of 0.3 ms put them at 0.5 and 0.8
                    // ms.
                    window.LatterSectionStartLine.Value = m_modulationSection[1].Value;

                    window.LatterSectionStopLine.Visible = true;
                    window.LatterSectionStopLine.Value = m_modulationSection[1].Value + m_modulationSection[2].Value;

                    // A trace is drawn only when it has more than 1000 points; with exactly 1000
                    // or fewer it is switched off instead.
                    if (arraySize > 1000)
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].On = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].Label.Name = SoftpanelResources.Modulation;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].Label.Visible = true;
                        // The point count is passed for both count arguments of Update.
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].Update<double>(start, increment, m_modEnvelope, arraySize, arraySize);    
                    }
                    else
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].On = false;
                    }

                    // The switching buffer follows the same reuse rule as the modulation buffer
                    // above.
                    if (m_transEnvelope == null || m_transEnvelope.Length != m_traceArray[1].Value.Length)
                    {
                        m_transEnvelope = (double[])m_traceArray[1].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_transEnvelope.Length; ii++)
                        {
                            m_transEnvelope[ii] = m_traceArray[1].Value[ii];
                        }
                    }

                    if (m_transEnvelope.Length > 1000)
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].On = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].Label.Name = SoftpanelResources.Switching;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].Label.Visible = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].Update<double>(start, increment, m_transEnvelope, arraySize, arraySize);                     
                    }
                    else
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].On = false;
                    }

                    // Redraws without erasing, once all traces and lines for this case are set.
                    window.Refresh(DrawEngine.RefreshType.NoErase);
                    break;
                case (int)MeasType.ModSw:

                    if (m_modEnvelope == null || m_modEnvelope.Length != m_traceArray[0].Value.Length)
                    {
                        m_modEnvelope = (double[])m_traceArray[0].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_modEnvelope.Length; ii++)
                        {
                            m_modEnvelope[ii] = m_traceArray[0].Value[ii];
                        }
                    }

                    arraySize = m_modEnvelope.Length;
                    increment = sweepTime / (arraySize - 1);
                    start = 0.0;

                    // FastAverage adds the former section lines from ModulationSection[0] with the
                    // same length as the latter section; without it, only the latter section is
                    // marked.
                    if (m_data.SafeGet<IBooleanParameter>("FastAverage").Value)
                    {
                        window.FormerSectionStartLine.Visible = true; 
                        window.FormerSectionStartLine.Value = m_modulationSection[0].Value;  

                        window.FormerSectionStopLine.Visible = true; 
                        window.FormerSectionStopLine.Value = m_modulationSection[0].Value + m_modulationSection[2].Value;  
                    }
                    else
                    {
                        window.FormerSectionStartLine.Visible = false;
                        window.FormerSectionStopLine.Visible = false;
                    }

                    window.LatterSectionStartLine.Visible = true;   
                    window.LatterSectionStartLine.Value = m_modulationSection[1].Value;

                    window.LatterSectionStopLine.Visible = true;     
                    window.LatterSectionStopLine.Value= m_modulationSection[1].Value + m_modulationSection[2].Value; 

                    if (arraySize > 1000)
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].On = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].Label.Name = SoftpanelResources.Modulation;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].Label.Visible = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].Update<double>(start, increment, m_modEnvelope, arraySize, arraySize);      
                    }
                    else
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].On = false;
                    }

                    // In ModSw the switching trace is turned off whatever its data.
                    window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].On = false;
                    window.Refresh(DrawEngine.RefreshType.NoErase);

                    break;

                // Only trace element 1 is read here, so the modulation buffer keeps its previous
                // contents. All four section lines are hidden.
                case (int)MeasType.SwModMod:

                    if (m_transEnvelope == null || m_transEnvelope.Length != m_traceArray[1].Value.Length)
                    {
                        m_transEnvelope = (double[])m_traceArray[1].Value.ToArray();
                    }
                    else
                    {
                        for (int ii = 0; ii < m_transEnvelope.Length; ii++)
                        {
                            m_transEnvelope[ii] = m_traceArray[1].Value[ii];
                        }
                    }

                    // The time axis for this case comes from the switching trace's own length.
                    arraySize = m_transEnvelope.Length;
                    increment = sweepTime / (arraySize - 1);
                    start = 0.0;
                    
                    window.FormerSectionStartLine.Visible = false;
                    window.FormerSectionStopLine.Visible = false;

                    window.LatterSectionStartLine.Visible = false;
                    window.LatterSectionStopLine.Visible = false;

                    window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Modulation].On = false;

                    if (arraySize > 1000)
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].On = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].Label.Name = SoftpanelResources.Switching;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].Label.Visible = true;
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].Update<double>(start, increment, m_transEnvelope, arraySize, arraySize);                                             
                    }
                    else
                    {
                        window.Traces[(int)GraphTraces.ResultGraphPowerVsTime_Transient].On = false;
                    }

                    window.Refresh(DrawEngine.RefreshType.NoErase);

                    break;
            }
        }

        /// <summary>
        /// Takes the table control's DefaultMetrics as the single-offset display, writes the offset
        /// frequency in kHz (400000 Hz shows as 400), rebuilds the tables through SetResults and
        /// refreshes the control. The cast uses as, so a DefaultMetrics of another type yields null
        /// and the property write throws NullReferenceException.
        /// </summary>
        public void UpdateMetricsWindow()
        {
            OrfsCarrierInfoSingleOffsetModSwDisplay metricsWindow = this.m_carrierInfoControl.DefaultMetrics as OrfsCarrierInfoSingleOffsetModSwDisplay;
            MeasType measType = (MeasType)m_data.SafeGet<IEnumParameter>("MeasType").Value;
            metricsWindow.OffsetFrequencyKhz = m_singleOffsetFreq.Value / 1000.0;
            // Every MeasType, including values not listed, ends in SetResults.
            switch(measType)
            {
                case MeasType.BurstSw:
                case MeasType.ModSw:
                    SetResults();
                    break;
                case MeasType.SwModMod:
                    SetResults();
                    break;
                default:
                    SetResults();
                    break;
            }

            m_carrierInfoControl.Refresh();
        }

        #region Event Handling

        /// <summary>
        /// Raised for both radio device and BTS class changes, since both affect which fields the
        /// table shows.
        /// </summary>
        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => UpdateTransmitPowerAndPclVisible()));
        }

        /// <summary>
        /// The PCL field is shown only for Ms. The BTS class field is shown only for a non-Ms
        /// device when GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed returns true and the BTS
        /// class is not Evo2.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                // Bts shares the default branch, so any device value other than Ms is handled like
                // Bts.
                case RadioDevice.Bts:
                default:
                    MetricsWindow.PowerControlLevelVisible = false;
                    if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                    {
                        MetricsWindow.MCBtsClassVisible = (m_btsClass.Value != (int)GsmBtsClass.Evo2);
                    }
                    else
                    {
                        MetricsWindow.MCBtsClassVisible = false;
                    }

                    break;
                case RadioDevice.Ms:
                    MetricsWindow.PowerControlLevelVisible = true;
                    MetricsWindow.MCBtsClassVisible = false;
                    break;
            }
        }

        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => UpdatePcl()));
        }

        /// <summary>
        /// Writes the PCL number and a state label that shows the AutoRange text while autorange is
        /// on and is empty otherwise.
        /// </summary>
        private void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ? SoftpanelResources.AutoRangePascalCase : "";
        }

        private void TotalPower_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => UpdateTotalPower()));
        }

        private void UpdateTotalPower()
        {
            MetricsWindow.TotalPower = m_totalPower.Value;
        }

        /// <summary>
        /// Shows or hides the dirty marker on both the graph and the table display to match the
        /// flag, then invalidates each one so it repaints. The table display is fetched by cast at
        /// call time, the same way UpdateMetricsWindow fetches it.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
               m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
               m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.Invalidate();
               var metricsWindow = this.m_carrierInfoControl.DefaultMetrics as OrfsCarrierInfoSingleOffsetModSwDisplay;
               metricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
               metricsWindow.Invalidate();
            }));
        }

        private void OnXScaleParams_ValueChanged(object sender, EventArgs e)
        {
            // Any X reference, scale or position change recomputes the whole X range.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { SetXRange(); }));
        }

        private void OnYScaleParams_ValueChanged(object sender, EventArgs e)
        {
            // Any Y reference, scale or position change recomputes the whole Y range.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { SetYRange(); }));
        }

        private delegate void SetActiveDelegate(IMeasurementViewContainer parent);

        /// <summary>
        /// Makes this view the parent's active view, then resizes the top pane, then raises
        /// ViewSwitched with null event args. The resize runs after activation, so it uses the
        /// client size the view has at that point.
        /// </summary>
        private void SetActive(IMeasurementViewContainer parent)
        {   
            parent.ActiveView(this);
            SetProportion();
            // ViewSwitched is a public delegate field rather than an event, so it is checked for
            // null before the call; code outside the class can also assign or invoke it directly.
            if (ViewSwitched != null)
            {
                ViewSwitched(this, null);
            }
        }

        /// <summary>
        /// Public entry for activation; the work goes through SafeBeginInvoke like the change
        /// handlers.
        /// </summary>
        public void SetActiveView(IMeasurementViewContainer parent)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { SetActive(parent); }));
        }

        /// <summary>
        /// Gives the top pane 42% of the client height at full width, using integer math.
        /// Multiplying before dividing keeps the fraction: a height of 500 gives 500 * 420 / 1000 =
        /// 210 pixels, and a height of 301 gives 126.
        /// </summary>
        private void SetProportion()
        {
            this.SuspendLayout();

            int height = ClientRectangle.Height;
            int width = ClientRectangle.Width;

            _dockingManager.SetControlSize(_topView, new Size(width, height * 420 / 1000));

            this.ResumeLayout();
        }

        /// <summary>
        /// Turns the reference time, per-division scale and reference position into the visible
        /// time window. The span is ten divisions, and the reference marks its left edge, middle or
        /// right edge. For example, a 1 ms reference at 0.5 ms/div with Center gives a 5 ms span
        /// starting at -1.5 ms. Unknown positions fall back to Left.
        /// </summary>
        private void SetXRange()
        {
            double start;
            double range;
            double xScalePerDivValue = m_xScalePerDiv.Value * 10.0;

            switch (m_xRefPos.Value)
            {
                case (int)XRefPositionIQ.Left:
                    start = m_xRef.Value;
                    range = xScalePerDivValue;
                    break;
                case (int)XRefPositionIQ.Center:
                    start = m_xRef.Value - xScalePerDivValue / 2.0;
                    range = xScalePerDivValue;
                    break;
                case (int)XRefPositionIQ.Right:
                    start = m_xRef.Value - xScalePerDivValue;
                    range = xScalePerDivValue;
                    break;
                default:
                    start = m_xRef.Value;
                    range = xScalePerDivValue;
                    break;
            }

            this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.XMin = start;
            this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.XRange = range;
            this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.StartX = start;
            // StopX is start plus the span width, so the axis ends one span after StartX.
            this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.StopX = start + range;
        }

        /// <summary>
        /// Computes the top of the Y axis from the reference level and position, then the bottom as
        /// ten divisions below it. Both are passed to the graph with the bottom first. The graph's
        /// YRef keeps the raw reference value whatever the position.
        /// </summary>
        private void SetYRange()
        {
            double divisions = 10.0;

            double stop;
            double start = m_yRef.Value;

            // "start" is the top of the Y axis. Top or unknown puts ref at the top grid line using ref
            // itself, Center adds five divisions, and Bottom adds ten. For example, ref
            // -10 dBm at 10 dB/div with Center gives a top of 40 and a bottom of -60.
            switch (m_yRefPos.Value)
            {
                case (int)YRefPosition.Center:
                    start = m_yRef.Value + m_yScalePerDiv.Value * divisions / 2.0;
                    break;
                case (int)YRefPosition.Top:
                    start = m_yRef.Value;
                    break;
                case (int)YRefPosition.Bottom:
                    start = m_yRef.Value + m_yScalePerDiv.Value * divisions;
                    break;
                default:
                    start = m_yRef.Value;
                    break;
            }

            // With Bottom, ref -10 dBm at 5 dB/div gives a top of 40 and a bottom of 40 - 50 =
            // -10, so the reference lands on the bottom grid line.
            stop = start - m_yScalePerDiv.Value * divisions;

            this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.YRef.Value = m_yRef.Value;
            this.m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.SetUpYRange(stop, start);
        }
        #endregion

        #region Internal members
        /// <summary>
        /// Returns the table control's MetricsWindow. The visibility, PCL, total power and
        /// SetResults writes go through it, while UpdateMetricsWindow and the dirty-marker handler
        /// reach the display through DefaultMetrics.
        /// </summary>
        public OrfsCarrierInfoSingleOffsetModSwDisplay MetricsWindow
        {
            get { return m_carrierInfoControl.MetricsWindow; }
        }

        /// <summary>
        /// Builds two row arrays of equal length and hands both to the display through
        /// AddTwoCarrierInfo. Both arrays share the offsets, frequencies, carrier powers and
        /// presence values; the first uses the modulation reference powers and carrier, and the
        /// second the transient ones. For Evo2 only the first carrier is listed and offsets are
        /// taken from the first frequency; otherwise NumOfCarriers rows are built relative to the
        /// carrier named by RefCarrier.
        /// </summary>
        private void SetResults()
        {
            double centerfreq;
            int arraySize;

            if (m_btsClass.Value == (int)GsmBtsClass.Evo2)
            {
                centerfreq = m_frequencyParameterArray[0].Value;
                arraySize = 1;
            }
            else
            {
                // RefCarrier is 1-based, so a value of 2 reads index 1. The frequency, power and
                // presence arrays must each hold at least NumOfCarriers entries for the loops
                // below.
                centerfreq = m_frequencyParameterArray[m_refCarrier.Value-1].Value;
                arraySize = m_numOfCarriers.Value;
            }
                       
            OrfsCarrierInfoTableMember[] basicCarrierInfoTableMember = new OrfsCarrierInfoTableMember[arraySize];
            OrfsCarrierInfoTableMember[] additionalCarrierInfoTableMember = new OrfsCarrierInfoTableMember[arraySize];

            // The marker text beside the actual reference carrier is RefCarr when the power
            // reference type is RefCarrier, and MaxPwr for any other type.
            string strReferenceMarker = (PowRefCarrierType)m_pwrRefCarrierType.Value ==
                                         PowRefCarrierType.RefCarrier
                                             ? SoftpanelResources.RefCarr
                                             : SoftpanelResources.MaxPwr;

            IAmplitudeParameterArray carrierPowerArray = m_modCarrRefPowerArray;
            IFrequencyParameter singleOffsetRbw = m_modCarrRbwForSingleOffset;
            IFrequencyParameter transSingleOffsetRbw = m_transCarrRbwForSingleOffset;

            // RBW in kHz, rounded half up: 30000 Hz gives floor(30 + 0.5) = 30, and 2500 Hz gives
            // floor(3.0) = 3.
            int resBw = (int)Math.Floor(singleOffsetRbw.Value / 1000.0 + 0.5);
            string strRbw = string.Format(SoftpanelResources.RefPwrRBWFormatString, resBw);
            MetricsWindow.ModRefCarrierPowerLabelText = strRbw;

            resBw = (int)Math.Floor(transSingleOffsetRbw.Value / 1000.0 + 0.5);
            strRbw = string.Format(SoftpanelResources.RefPwrRBWFormatString, resBw);
            MetricsWindow.TransRefCarrierPowerLabelText = strRbw;

            for (int ii = 0; ii < arraySize; ii++)
            {
                string originalString;

                originalString = singleOffsetRbw.FormatString;
                singleOffsetRbw.FormatString = "{0:A3}Hz";
                singleOffsetRbw.FormatString = originalString;


                // m_offsetFreqFromRef serves as a formatter. Its value is set to the offset to get
                // the offset text, then to Center Frequency plus the offset to get the absolute
                // frequency text, and its format string is put back afterwards. It is left holding
                // the last row's absolute frequency. Example: frequencies 0.2 and 0.6 MHz,
                // reference carrier 1 and Center Frequency 900 MHz give a second row showing an
                // offset of 0.4 MHz at 900.4 MHz.
                originalString = m_offsetFreqFromRef.FormatString;
                double offset = m_frequencyParameterArray[ii].Value - centerfreq;
                m_offsetFreqFromRef.Value = offset;
                string strOffset = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.Value = m_centerFrequency.Value + offset;
                string strFreq = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.FormatString = originalString;


                // The presence column shows the enum value's ToString text.
                string strPresent = m_carrierPwrPresentArray[ii].Value.ToString();

                // The index is right-aligned in two characters, so row 1 shows " 1:" and row 10
                // shows "10:".
                basicCarrierInfoTableMember[ii].Index = string.Format("{0, 2}:", ii + 1);
                string strCarrPwrwRBW = m_carrPowerArray[ii].FormattedValue;
                string strCarrRefPwrwRBW = carrierPowerArray[ii].FormattedValue;
                basicCarrierInfoTableMember[ii].CarrierPwr = strCarrPwrwRBW;
                basicCarrierInfoTableMember[ii].RefCarrierPwr = strCarrRefPwrwRBW;
                basicCarrierInfoTableMember[ii].RefCarrierPwr2 = "";
                basicCarrierInfoTableMember[ii].RefCarrierPwr3 = "";
                basicCarrierInfoTableMember[ii].OffsetFreq = strOffset;
                basicCarrierInfoTableMember[ii].CarrierFreq = strFreq;
                basicCarrierInfoTableMember[ii].PwrPresent = strPresent;
                // Only the row matching ActualRefCarrier (1-based) gets the marker, and only while
                // IsActualRefCarrierValid is true; every other row gets an empty string.
                basicCarrierInfoTableMember[ii].CarrierPwrRefType = (m_isActualRefCarrierValid.Value && ii == (m_actualRefCarrier.Value - 1)) ? strReferenceMarker : "";
            }    


            // The second table repeats the offset and frequency calculation of the first; only the
            // reference power column and the marker rule differ.
            for (int ii = 0; ii < arraySize; ii++)
            {
                string originalString;

                originalString = transSingleOffsetRbw.FormatString;
                transSingleOffsetRbw.FormatString = "{0:A3}Hz";
                transSingleOffsetRbw.FormatString = originalString;


                originalString = m_offsetFreqFromRef.FormatString;
                double offset = m_frequencyParameterArray[ii].Value - centerfreq;
                m_offsetFreqFromRef.Value = offset;
                string strOffset = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.Value = m_centerFrequency.Value + offset;
                string strFreq = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.FormatString = originalString;


                string strPresent = m_carrierPwrPresentArray[ii].Value.ToString();

                additionalCarrierInfoTableMember[ii].Index = string.Format("{0, 2}:", ii + 1);
                string strCarrPwrwRBW = m_carrPowerArray[ii].FormattedValue;
                string strCarrRefPwrwRBW = m_transCarrRefPowerArray[ii].FormattedValue;
                additionalCarrierInfoTableMember[ii].CarrierPwr = strCarrPwrwRBW;
                additionalCarrierInfoTableMember[ii].RefCarrierPwr = strCarrRefPwrwRBW;
                additionalCarrierInfoTableMember[ii].RefCarrierPwr2 = "";
                additionalCarrierInfoTableMember[ii].RefCarrierPwr3 = "";
                additionalCarrierInfoTableMember[ii].OffsetFreq = strOffset;
                additionalCarrierInfoTableMember[ii].CarrierFreq = strFreq;
                additionalCarrierInfoTableMember[ii].PwrPresent = strPresent;
                // The transient table uses the same marker text but takes its row and validity
                // from the transient reference carrier parameters.
                additionalCarrierInfoTableMember[ii].CarrierPwrRefType = (m_isActualTransRefCarrierValid.Value && ii == (m_actualTransRefCarrier.Value - 1)) ? strReferenceMarker : "";
            }

            // The offset frequency is looked up again by the same key as m_singleOffsetFreq and
            // shown in kHz.
            IFrequencyParameter temp = m_data.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
            MetricsWindow.OffsetFrequencyKhz = temp.Value / 1000.0;
            MetricsWindow.AddTwoCarrierInfo(basicCarrierInfoTableMember, additionalCarrierInfoTableMember);

            // Selects the reference carrier's row: row 0 for Evo2, otherwise RefCarrier minus one.
            // This is the same row whose frequency set the offsets.
            if (m_btsClass.Value == (int)GsmBtsClass.Evo2)
            {
                MetricsWindow.SelectItemInResultsTable(0);
            }
            else
            {
                MetricsWindow.SelectItemInResultsTable(m_refCarrier.Value - 1);
            }
            MetricsWindow.Invalidate();
        }
        #endregion

        /// <summary>
        /// When disposing, disposes the components container that InitializeComponent creates, then
        /// calls the base Dispose with the same flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the components container that Dispose releases and sets font-based autoscaling;
        /// the default constructor calls it before it builds the panes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #region Parameter Form Class members

        private IEnumParameter m_btsClass;
        private IIntParameter m_numOfCarriers;
        /// <summary>
        /// 1-based index of the reference carrier, used both for the offsets and for the selected
        /// table row.
        /// </summary>
        private IIntParameter m_refCarrier;
        /// <summary>
        /// 1-based, like m_refCarrier; it marks a row only while m_isActualRefCarrierValid is true.
        /// </summary>
        private IIntParameter m_actualRefCarrier;
        private IIntParameter m_actualTransRefCarrier;
        IBooleanParameter m_isActualRefCarrierValid;
        IBooleanParameter m_isActualTransRefCarrierValid;
        private IEnumParameter m_pwrRefCarrierType;
        private IEnumParameterArray m_carrierPwrPresentArray;
        private IAmplitudeParameterArray m_carrPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        private IAmplitudeParameterArray m_transCarrRefPowerArray;
        private IFrequencyParameterArray m_frequencyParameterArray;
        /// <summary>
        /// SetResults overwrites this parameter's Value on every row and saves and restores its
        /// FormatString around the formatting.
        /// </summary>
        private IFrequencyParameter m_offsetFreqFromRef;
        private IFrequencyParameter m_singleOffsetFreq;
        private IFrequencyParameter m_modCarrRbwForSingleOffset;
        private IFrequencyParameter m_transCarrRbwForSingleOffset;
        private IDataDictionary m_data;
        private SAListParameterArray<double> m_traceArray;
        private ITimeParameterArray m_modulationSection;
        private ITimeParameter m_xRef;
        private ITimeParameter m_xScalePerDiv;
        private IEnumParameter m_xRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IAmplitudeParameter m_yRef;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IEnumParameter m_yRefPos;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IFrequencyParameter m_centerFrequency;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IAmplitudeParameter m_totalPower;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;
        
  
        /// <summary>
        /// Buffers reused across UpdateRfEnvelopeWindow calls. Each is null until the first update
        /// that reads its trace and is replaced whenever that trace's length changes.
        /// </summary>
        private double[] m_modEnvelope;
        private double[] m_transEnvelope;

        #endregion
        /// <summary>
        /// Created in the default constructor and assigned nowhere else; the graph window and the
        /// table display are reached through these two fields.
        /// </summary>
        private RfEnvelopeGraphControl m_rfEnvelopeGraphControl;
        private OrfsCarrierInfoSingleOffsetModSwControl m_carrierInfoControl;
        /// <summary>
        /// Invoked by SetActive with this view as sender and null args, after the view is made
        /// active and the top pane resized.
        /// </summary>
        public EventHandler ViewSwitched;
        private System.ComponentModel.IContainer components;
    }
}
