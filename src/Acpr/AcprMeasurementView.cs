/*
 * Presents an ACP measurement in three panes: a graph on top, a result table below and a gate
 * sub-pane. The caller creates all three panes, and they are bound to the measurement's data
 * dictionary. UpdateResults is the main refresh path. It pushes gate traces, carrier and offset
 * power rows and formatted carrier and PSD strings into those panes, then raises TraceRefreshed.
 * UpdateYAxisUnit reformats the carrier figures through one shared amplitude converter. The
 * GateView parameter decides whether the extra gate window is shown, and Dispose releases the
 * three panes and sets a flag that later calls check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Device.Transform;
using Agilent.SA.Dsp;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SAPTCommon.PropertyTypeConversions.TypeConversions;
using GraphDet = Agilent.SA.GpsaTypes.GraphDetector;

namespace Agilent.SA.Measurements.Acpr
{
    [DesignerCategory("")]
    public class AcprMeasurementView : ExpandedDualHorzResultView
    {
        protected System.ComponentModel.Container components;
        /// <summary>
        /// Set at the very end of Dispose. ReleaseResouces returns early once it is true, and the
        /// queued gate-view delegate throws ObjectDisposedException.
        /// </summary>
        protected bool m_isDisposed;
        protected AcprGraphResult m_acprGraphResult;
        protected AcprResultControl m_acprResultControl;
        protected CommonGateResultControl m_commonGateControl;
        protected AcprMeasurement m_acprMeasurement;
        /// <summary>
        /// Same dictionary that the base constructor receives; parameters are looked up in it by
        /// name.
        /// </summary>
        protected IDataDictionary m_data;
        protected IBooleanParameter m_gateView;
        /// <summary>
        /// One converter is reused for every carrier, total and PSD figure. Each use sets Value and
        /// then reads FormattedValue, so those two steps must stay paired.
        /// </summary>
        protected IAmplitudeUnitConverter m_parameterForUnitConversion;
        /// <summary>
        /// Built once in the constructor over the AcpResults object present at that moment;
        /// UpdateOffsetResults and UpdateAllPowerResults build their rows with it.
        /// </summary>
        private AcpResultFormatter _acpPresentationLogic;

        /// <summary>
        /// Raised by UpdateMarkers at the end of every UpdateResults call, whether or not results
        /// changed.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Puts the caller's graph, table and gate control into the Upper, Lower and Sub slots and
        /// makes the graph the current window. BindData must run before CreateEventHandlers,
        /// because the latter reads m_gateView.
        /// </summary>
        public AcprMeasurementView(IMeasurement theMeas, AcprGraphResult acprGraphResult,
                                        AcprResultControl acprResultControl,
                                        CommonGateResultControl commonGateControl,
                                        EventConnectionManager manager)
            : base(((IDataContainer)theMeas).DataDictionary, 62, 38)
        {
            InitializeComponent();

            // A measurement that is not an AcprMeasurement makes this cast throw
            // InvalidCastException.
            m_acprMeasurement = (AcprMeasurement)theMeas;
            m_data = ((IDataContainer)theMeas).DataDictionary;
            _acpPresentationLogic = new AcpResultFormatter(m_data, m_acprMeasurement.AcpResults);

            m_acprGraphResult = acprGraphResult;
            this.UpperResult = m_acprGraphResult;

            m_acprResultControl = acprResultControl;
            this.LowerResult = m_acprResultControl;

            m_commonGateControl = commonGateControl;
            this.SubResult = m_commonGateControl;

            this.CurrentWindow = m_acprGraphResult;

            BindData();
            CreateEventHandlers();
        }

        private void BindData()
        {
            m_gateView = m_data.SafeGet<IBooleanParameter>("GateView");

	        // UpdateYAxisUnit formats every carrier, total and PSD amplitude through the converter
	        // built on this parameter.
	        var unitConversionParameter = m_data.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
            m_parameterForUnitConversion = new AmplitudeUnitConverter(unitConversionParameter);
        }

        private void CreateEventHandlers()
        {
            if (m_gateView != null)
            {
                EventConnectionManager.Add(m_gateView, OnGateViewChanged);
                // Called once immediately, so the gate window's visibility matches the current
                // GateView value before any change event arrives.
                OnGateViewChanged(this, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls stop here, so the child panes are disposed only once.
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // Although the caller supplied these panes, this view disposes them. Each field is
                // nulled afterwards, and ReleaseResouces relies on the disposed flag to avoid
                // touching them.
                if (m_acprGraphResult != null)
                {
                    m_acprGraphResult.Dispose();
                    m_acprGraphResult = null;
                }
                if (m_acprResultControl != null)
                {
                    m_acprResultControl.Dispose();
                    m_acprResultControl = null;
                }
                if (m_commonGateControl != null)
                {
                    m_commonGateControl.Dispose();
                    m_commonGateControl = null;
                }
            }
            components = null;
            base.Dispose(disposing);

            // Set only after base.Dispose completes.
            m_isDisposed = true;
        }

        #region Public Methods =============================================
        public AcprGraphResult GraphResultWindow
        {
            get { return m_acprGraphResult; }
        }

        public CommonGateResultControl GateResultControl
        {
            get { return m_commonGateControl; }
        }

        /*****************************************
         *          Define Protected Method
         * **************************************/
        protected override void Activate()
        {
            // Each activation reassigns the upper and sub panes and re-applies gate-view
            // visibility; the lower pane is not reassigned here.
            this.UpperResult = m_acprGraphResult;
            this.SubResult = m_commonGateControl;
            OnGateViewChanged(this, EventArgs.Empty);
        }

        public void ReleaseResouces()
        {
            if (m_isDisposed)
                return;
            // The disposed check above matters because Dispose nulls m_acprGraphResult.
            m_acprGraphResult.m_acprGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            _dockingManager.SetEnableDocking(_subView, true);
            _subView.Name = "_subView";
            _subView.Size = new System.Drawing.Size(854, 15);
            _dockingManager.SetEnableDocking(_upperView, true);
            _upperView.Name = "_upperView";
            _upperView.Size = new System.Drawing.Size(854, 341);
            _dockingManager.SetEnableDocking(_lowerView, true);
            _lowerView.Name = "_lowerView";
            _lowerView.Size = new System.Drawing.Size(854, 210);
            _dockingManager.DockToFill = true;
            _dockingManager.SetDockLabel(_subView, "_subView");
            _dockingManager.SetDockLabel(_upperView, "_upperView");
            _dockingManager.SetDockLabel(_lowerView, "_lowerView");
            this.Name = "AcprMeasurementView";
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();

        }
        #endregion

        /// <summary>
        /// Called when we need to change the units based on user selection
        /// </summary>
        internal void UpdateYAxisUnit()
        {
            // Without results nothing is rebuilt, but the graph is still redrawn below.
            if (m_acprMeasurement.AcpResults != null && m_acprMeasurement.AcpResults.CarrierResults != null)
            {
                // One row per carrier result, in the same order; for example, three carrier
                // results give three CarrierPowerValue entries.
                CarrierPowerValue[] carrierPowerValues = new CarrierPowerValue[m_acprMeasurement.AcpResults.CarrierResults.Length];
                for (int i = 0; i < carrierPowerValues.Length; i++)
                {
                    carrierPowerValues[i] = new CarrierPowerValue();
                    string carrierpower = "";
                    // Carriers with an indexed power go through the unit converter. The others
                    // fall back to the four-digit number followed by the result's own ResultUnit.
                    // Both forms end with a space and a slash.
                    if (m_acprMeasurement.IndexedCarrierPwrPresent(i))
                    {
                        m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower;

                        carrierpower = m_parameterForUnitConversion.FormattedValue + " /";
                    }
                    else
                    {
                        carrierpower = string.Format("{0} {1} /",
                            NumericStringFormatter.ToFourDigitsStringWithNanHandling(m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                            m_acprMeasurement.AcpResults.CarrierResults[i].ResultUnit);
                    }
                    
                    carrierPowerValues[i].CarrierPower = carrierpower;

                    // Bandwidth text is the four-digit number plus a frequency unit string, both
                    // taken from IntegBW.
                    carrierPowerValues[i].IntegBW = string.Format("{0} {1}",
                        NumericStringFormatter.ToFourDigitsStringWithNanHandling(m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW, true),
                        NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW));
                    
                    carrierPowerValues[i].Filter = m_acprMeasurement.AcpResults.CarrierResults[i].Filter.ToString();
                }

                //add data to AcprResultDisplay
                IIntParameter acpCarrierResultParameter = m_data.SafeGet<IIntParameter>("AcpCarrierResult");
                m_acprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValues, acpCarrierResultParameter.Value);

                //update Carrier Power string
                
                string totalCarrierPower = "";
                string PSDRefValue = "";
                // The shared converter is set and read for the total power, then set and read
                // again for the PSD reference. Reading FormattedValue between the two assignments
                // keeps each string tied to its own value.
                m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.TotalCarrierPower;
                totalCarrierPower = m_parameterForUnitConversion.FormattedValue + "/";

                m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.PsdReference;
                PSDRefValue = m_parameterForUnitConversion.FormattedValue;
                m_acprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPower;
                m_acprResultControl.m_acprResultDisplay.PsdRefValue = PSDRefValue;

            }
            //Redraw
            if (m_acprGraphResult.m_acprGraph != null)
            {
                // The DrawEngine value is cast to the DrawEngineBase enum by its underlying
                // number, so the result is whichever member shares that number.
                m_acprGraphResult.m_acprGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)DrawEngine.RefreshType.Eraser);
                m_acprGraphResult.m_acprGraph.Invalidate(false);
                m_acprResultControl.m_acprResultDisplay.Invalidate(false);
            }

            return;
        }
        
        // Update Results
        public virtual void UpdateResults(bool resultsUpdated)
        {
            // Gate trace, graph, carrier rows and offset rows are refreshed only when the caller
            // reports new results; the marker event below fires either way.
            if (resultsUpdated)
            {
                UpdateGateTrace();
                m_acprGraphResult.UpdateGraphResultControl();
                UpdateAllPowerResults();
                UpdateOffsetResults();

                if (m_acprMeasurement.AcpResults != null)
                {
                    // A fresh formatter is built here from the current AcpResults and the base
                    // DataDictionary, instead of reusing _acpPresentationLogic, which holds the
                    // results object captured at construction.
                    var presentationLogic = new AcpResultFormatter(DataDictionary, m_acprMeasurement.AcpResults);
                    string totalCarrierPower = presentationLogic.CarrierPow(m_acprMeasurement.AcpResults.TotalCarrierPower);
                    string PSDRefValue = presentationLogic.CarrierPsd();
                    m_acprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPower;
                    m_acprResultControl.m_acprResultDisplay.CarrierPowerHz = presentationLogic.CarrierPowerHz(m_acprMeasurement.AcpResults.TotalCarrierWidth);
                    m_acprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = presentationLogic.CarrierPowerHzUnit(m_acprMeasurement.AcpResults.TotalCarrierWidth);
                    m_acprResultControl.m_acprResultDisplay.PsdRefValue = PSDRefValue;
                    // The PSD reference is made visible only for the NR measurement type.
                    m_acprResultControl.m_acprResultDisplay.PsdRefVisible = ((MeasurementType)m_acprMeasurement.MeasType.Value == MeasurementType.NR) ? true : false;
                }
                if (m_acprGraphResult.m_acprGraph != null)
                    m_acprResultControl.m_acprResultDisplay.Invalidate(false);

                // The gate graph is redrawn only while GateView is on, which is also the only time
                // UpdateGateTrace fills it.
                if (m_gateView.Value)
                {
                    m_commonGateControl.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)DrawEngine.RefreshType.Max);
                    m_commonGateControl.m_gateGraph.Invalidate(false);
                }
            }
            UpdateMarkers();
        }

        protected virtual void UpdateMarkers()
        {
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Updates the presentation with the latest offset results.
        /// </summary>
        private void UpdateOffsetResults()
        {
            try
            {
                // If AcpResults is null this line throws; the catch reports it through DebugAssert
                // and swallows it, so UpdateResults continues.
                IOffsetResultsHolder[] offset = m_acprMeasurement.AcpResults.OffsetResults;

                if (offset != null)
                {
                    OffsetPowerValue[] offsetPowerValues = _acpPresentationLogic.GetOffsetPowerValues(offset);
                    m_acprResultControl.m_acprResultDisplay.AddOffsetPower(offsetPowerValues);

                    IEnumParameter psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    // Any PSD unit other than dBm per hertz is shown as dB per hertz.
                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.DBm_Over_Hertz)
                        m_acprResultControl.m_acprResultDisplay.PsdUnit = AcprResultDisplay.PsdUnitType.DbmOverHz;
                    else
                        m_acprResultControl.m_acprResultDisplay.PsdUnit = AcprResultDisplay.PsdUnitType.DbOverHz;
                }
            }
            catch (Exception Ex)
            {
                AssertUtil.DebugAssert("AcprMeasurementView.UpdateOffsetResults() 4: ", false,
                        "Couldn't update offset result.", Ex.ToString());
            }

        }

        /// <summary>
        /// Updates the presentation with the latest carrier power results.
        /// </summary>
        private void UpdateAllPowerResults()
        {
            try
            {
                // Exceptions here, including one from a null AcpResults, end in the catch below
                // rather than propagating.
                if (m_acprMeasurement.AcpResults.CarrierResults != null)
                {
                    CarrierPowerValue[] carrierPowerValues = _acpPresentationLogic.GetCarrierPowerValues(m_acprMeasurement.AcpResults.CarrierResults);
                    IIntParameter acpCarrierResultParameter = m_data["AcpCarrierResult"] as IIntParameter;
                    // If the parameter is missing or is not an int parameter, no carrier rows are
                    // added.
                    if (acpCarrierResultParameter != null)
                        m_acprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValues,
                                                         acpCarrierResultParameter.Value);
                }
            }
            catch (Exception Ex)
            {
                AssertUtil.DebugAssert("AcprMeasurementView.UpdateAllPowerResults() 3: ", false,
                        "Couldn't update all power results.", Ex.ToString());
            }
        }

        // This method is used to update the gating on/off data.
        protected void UpdateGateTrace()
        {
            //Gating On Data update
            try
            {

                IBooleanParameter GateView = base.DataDictionary.SafeGet<IBooleanParameter>("GateView");
                if (GateView.Value == true)
                {
                    ITimeParameter GateViewSweepTime = base.DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                    // A missing input or a length mismatch leaves the gate graph as it was. These
                    // returns are silent; only exceptions reach the assert.
                    if (GateViewSweepTime == null)
                        return;

                    var ZeroSpanTrace = m_data.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                    if (ZeroSpanTrace == null)
                        return;

                    // The trace buffer length must equal the measurement's DataAmount before
                    // anything is plotted.
                    if (ZeroSpanTrace.Value.Length != m_acprMeasurement.ZeroSpanTrace.DataAmount)
                        return;

                    m_commonGateControl.m_gateGraph.SweepTime = m_acprMeasurement.ZeroSpanTrace.SweepTime;
                    // A single point has no spacing, so it is placed at half the gate sweep time
                    // with step 0. Otherwise points start at GateViewStartTime with a step of
                    // sweep time over (DataAmount - 1). For example, 1 ms over 1001 points gives a
                    // 1 µs step, putting the last point at start plus sweep time.
                    if (m_acprMeasurement.ZeroSpanTrace.DataAmount == 1)
                    {
                        m_commonGateControl.m_gateGraph.SelectedTraceData.Update(GateViewSweepTime.Value / 2, 0.0,
                                            ZeroSpanTrace.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                            m_acprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    }
                    else
                    {
                        m_commonGateControl.m_gateGraph.SelectedTraceData.Update(
                           m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                           GateViewSweepTime.Value / (m_acprMeasurement.ZeroSpanTrace.DataAmount - 1),
                           ZeroSpanTrace.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount,
                           m_acprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    }

                    // Trace 1 of the gate graph holds the sync trace. It is turned off when the
                    // unseen-trace option is off or the ZeroSpanSyncTrace parameter is absent.
                    if (m_acprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
                    {
                        var ZeroSpanSyncTrace = m_data.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                        if (ZeroSpanSyncTrace == null)
                        {
                            m_commonGateControl.m_gateGraph.Traces[1].On = false;
                        }
                        else
                        {
                            m_commonGateControl.m_gateGraph.Traces[1].On = true;
                            if (m_acprMeasurement.ZeroSpanTrace.DataAmount == 1)
                            {
                                // Uses the same time axis as the main trace but passes DataAmount
                                // as the valid-point count instead of NumberOfValidPoints.
                                m_commonGateControl.m_gateGraph.Traces[1].Update(GateViewSweepTime.Value / 2, 0.0,
                                                ZeroSpanSyncTrace.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                                m_acprMeasurement.ZeroSpanTrace.DataAmount);
                            }
                            else
                            {
                                m_commonGateControl.m_gateGraph.Traces[1].Update(
                                    m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                                    GateViewSweepTime.Value / (m_acprMeasurement.ZeroSpanTrace.DataAmount - 1),
                                    ZeroSpanSyncTrace.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                    m_acprMeasurement.ZeroSpanTrace.DataAmount);
                            }


                        }
                    }
                    else
                    {
                        m_commonGateControl.m_gateGraph.Traces[1].On = false;
                    }

                }
            }
            catch (Exception Ex)
            {
                AssertUtil.DebugAssert("AcprMeasurementView.UpdateGateTrace() 0: ", false,
                        "Couldn't update gate traces.", Ex.ToString());
                return;
            }
        }

        /// <summary>
        /// The visibility change is queued through ControlsHelper.SafeBeginInvoke rather than run
        /// inline. The delegate checks the disposed flag when it actually runs, then sets
        /// AdditionalWindowVisible to the GateView value.
        /// </summary>
        private void OnGateViewChanged(object sender, EventArgs e)
        {
            // this will be invoked by the UI thread.
            MethodInvoker doWorkDelegate = delegate
                                               {
                                                   if (m_isDisposed)
                                                       throw new ObjectDisposedException("AcprMeasurementView");

                                                   if (m_gateView.Value)
                                                       AdditionalWindowVisible = true;
                                                   else
                                                       AdditionalWindowVisible = false;
                                                   return;
                                               };
            ControlsHelper.SafeBeginInvoke(this, doWorkDelegate);
        }
    }
}
