/*
 * Shows ACPR results through three result controls: a graph in the upper slot, an inner/outer
 * offset table in the lower slot, and a gate trace control in the sub slot that is visible only
 * while the GateView boolean parameter is on. The full constructor installs the three controls,
 * then BindData fetches the gate and unit parameters before CreateEventHandlers subscribes to gate
 * changes, so that order must hold. UpdateResults is the main refresh path: it redraws the gate
 * trace, then the graph, then the table from the measurement's AcpResults, and always ends by
 * raising TraceRefreshed. Gate visibility changes are queued through SafeBeginInvoke, and
 * DoDispose tears down the child controls before setting the flag that makes queued work throw and
 * ReleaseResouces return early.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using SAData = Keysight.SA.Data;
using OuterInner = Agilent.SA.Graph.AcprInnerOuterResultDisplay.OuterInner;

namespace Agilent.SA.Measurements.Acpr
{
	[DesignerCategory("")]
	public class  AcprInnerOuterResultView : ExpandedDualHorzResultView
	{
        /// <summary>
        /// Set only at the end of DoDispose; queued visibility delegates and ReleaseResouces check
        /// it so they do not touch torn-down controls.
        /// </summary>
        protected bool m_isDisposed = false;
        /// <summary>
        /// Designer container created in InitializeComponent and disposed on the disposing path.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>Occurs when trace is refreshed.</summary> 
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Notifies listeners that the trace was refreshed.
        /// </summary>
        protected virtual void UpdateMarkers()
        {
            // Raising is skipped when no handler is attached, since invoking a null event delegate
            // would throw NullReferenceException.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        #region ctors
        /// <summary>
        /// This constructor binds no measurement and applies the docking layout from
        /// DoInitializeComponent, so the result control fields stay null.
        /// </summary>
        public AcprInnerOuterResultView()
        {
            InitializeComponent();
			DoInitializeComponent();
        }
        /// <summary>
        /// Takes ownership of the three result controls, which DoDispose later disposes. theMeas
        /// must be an AcprMeasurement that also implements IDataContainer, or the casts throw
        /// InvalidCastException.
        /// </summary>
        public AcprInnerOuterResultView(
            IMeasurement theMeas,
            AcprGraphResult acprGraphResult,
            AcprInnerOuterTableResultControl tableResultControl,
            CommonGateResultControl commonGateControl,
            EventConnectionManager manager)
            : base(((IDataContainer)theMeas).DataDictionary, 62, 38)
        {
            InitializeComponent();

            this._acprMeasurement = (AcprMeasurement)theMeas;
            this._data = ((IDataContainer)theMeas).DataDictionary;
            this._acprGraphResult = acprGraphResult;
            // Each control is kept in a field and also placed in the base slot it fills; Activate
            // later reassigns the upper and sub slots from these fields.
            this.UpperResult = _acprGraphResult;

            this._tableResultControl = tableResultControl;
            this.LowerResult = _tableResultControl;

            this._commonGateControl = commonGateControl;
            this.SubResult = _commonGateControl;
            // The graph starts as the current window.
            this.CurrentWindow = this._acprGraphResult;
            // BindData must run first, because CreateEventHandlers reads the _gateView that
            // BindData sets.
            BindData();
            CreateEventHandlers();
        }

        private void BindData()
        {
            // SafeGet may give null here. CreateEventHandlers and UpdateResults cope with that, and
            // OnGateViewChanged, which reads _gateView.Value, is attached only when it is there.
            _gateView = _data.SafeGet<SAData.IBooleanParameter>("GateView");
            SAData.IAmplitudeParameter yAxisUnitParam = _data.SafeGet<SAData.IAmplitudeParameter>("UnitConversionForYAxisUnit");
            // The converter is shared state: UpdateYAxisUnit and UpdateResults write a raw power
            // into its Value and read FormattedValue back, so each write must be followed by its
            // read before another value is written.
            this.m_parameterForUnitConversion = new AmplitudeUnitConverter(yAxisUnitParam);
        }

        #endregion

        #region Trace Gate

        /// <summary>Parameter used to flag GateViewEnable state.</summary>
        protected SAData.IBooleanParameter _gateView;
        /// <summary>Unit converter.</summary>
        protected IAmplitudeUnitConverter m_parameterForUnitConversion;

        private void CreateEventHandlers()
        {
            if (_gateView != null)
            {
                this.EventConnectionManager.Add(this._gateView, OnGateViewChanged);
                // Calling the handler once right after subscribing makes the gate pane match the
                // parameter's current value instead of waiting for the first change.
                OnGateViewChanged(this, null);
            }
        }


        /// <summary>Function called when the gateview state is changed.</summary>
        private void OnGateViewChanged(object sender, EventArgs e)
        {
            // The work is wrapped in a delegate and queued through SafeBeginInvoke rather than run
            // directly on the caller's thread.
            MethodInvoker func = delegate
            {
                // A delegate that runs after DoDispose throws ObjectDisposedException instead of
                // changing a disposed view.
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("AcprMeasurementView");
                }
                // AdditionalWindowVisible simply mirrors _gateView.Value: true shows the
                // additional window, false hides it.
                if(_gateView.Value)
                {
                    AdditionalWindowVisible = true;
                }
                else
                {
                    AdditionalWindowVisible = false;
                }

            };
            this.SafeBeginInvoke(func);
        }

        #endregion

        #region Dispose and Build
        /// <summary>
        /// The dispose member function. If parameter is true, it will dispose of all windows.
        /// </summary>
        /// <param name="disposing">Boolean value to control if results windows should be disposed as well.</param>
        protected void DoDispose(bool disposing)
        {
            // Repeat calls return here, so each child control is disposed at most once.
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // Each child field is set to null after disposal, so a second pass through this
                // block skips it.
                if (_acprGraphResult != null)
                {
                    _acprGraphResult.Dispose();
                    _acprGraphResult = null;
                }

                if (_tableResultControl != null)
                {
                    _tableResultControl.Dispose();
                    _tableResultControl = null;
                }

                if (_commonGateControl != null)
                {
                    _commonGateControl.Dispose();
                    _commonGateControl = null;
                }
            }
            // components is dropped whether or not disposing is true.
            components = null;

            base.Dispose(disposing);
            // The flag is set last, after the base view has been disposed.
            m_isDisposed = true;
        }

        /// <summary>
        /// This is called then a view (windows) becomes into view (presented to user)
        /// </summary>
        protected override  void Activate()
        {
            // Each time the view is shown, the graph and gate controls are put back into the upper
            // and sub slots and the gate visibility is reapplied from the parameter's current
            // value.
            UpperResult = _acprGraphResult;
            SubResult = this._commonGateControl;
            OnGateViewChanged(this, EventArgs.Empty);
        }

        /// <summary>Release traces resources.</summary>
        public void ReleaseResouces()
        {
            // After DoDispose _acprGraphResult is null, so this early return also keeps the next
            // line from dereferencing it.
            if (m_isDisposed)          // have to check here too (in multi-threading)
                return;

            // Only the graph's trace resources are released; the table and gate controls are left
            // alone.
            this._acprGraphResult.m_acprGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Layout setup run only by the parameterless constructor. The docking manager changes sit
        /// between BeginInit and EndInit so the manager can defer processing them until EndInit.
        /// </summary>
        private void DoInitializeComponent()
        {
            this.ViewName = typeof(AcprInnerOuterResultView).Name;
            // 
            // _DockingManager
            // 
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _subView
            // 
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 15);
            // 
            // _upperView
            // 
            this._dockingManager.SetEnableDocking(this._upperView, true);
            this._upperView.Name = "_upperView";
            this._upperView.Size = new System.Drawing.Size(854, 341);
            // 
            // _lowerView
            // 
            this._dockingManager.SetEnableDocking(this._lowerView, true);
            this._lowerView.Name = "_lowerView";
            this._lowerView.Size = new System.Drawing.Size(854, 210);
            // 
            // DockingManager
            // 
            this._dockingManager.DockToFill = true;
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockLabel(this._upperView, "_upperView");
            this._dockingManager.SetDockLabel(this._lowerView, "_lowerView");
            this.Name = "AcprMeasurementView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        /// <summary>Graph results.</summary>
        protected AcprGraphResult _acprGraphResult;
        /// <summary>Tabular results.</summary>
        protected AcprInnerOuterTableResultControl _tableResultControl;
        /// <summary>Trace gate result control.</summary>
        protected CommonGateResultControl _commonGateControl;
        /// <summary>The measurement.</summary>
        protected AcprMeasurement _acprMeasurement;
        /// <summary>Data dictionary.</summary>
        protected IDataDictionary _data;
		
        #endregion

        #region Y Axis Unit
        /// <summary>
        /// Builds per-carrier power, bandwidth and filter strings from the current results, then
        /// fully redraws the graph.
        /// </summary>
        internal void UpdateYAxisUnit()
        {
            // With no results or no carrier results the string building is skipped and only the
            // redraw runs.
            if (_acprMeasurement.AcpResults != null && _acprMeasurement.AcpResults.CarrierResults != null)
            {
                CarrierPowerValue[] carrierPwrArray = new CarrierPowerValue[_acprMeasurement.AcpResults.CarrierResults.Length];

                for (int i = 0; i < carrierPwrArray.Length; i++)
                {
                    carrierPwrArray[i] = new CarrierPowerValue();
                    string strPower = "";
                    // Carriers whose power the measurement marks as present go through the shared
                    // unit converter and so follow the Y-axis unit; others are formatted as a
                    // four-digit number plus the carrier's own ResultUnit. Both forms end in " /".
                    if (_acprMeasurement.IndexedCarrierPwrPresent(i))
                    {
                        m_parameterForUnitConversion.Value = _acprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                        strPower = m_parameterForUnitConversion.FormattedValue + " /";
                    }
                    else
                    {
                        strPower = NumericStringFormatter.ToFourDigitsStringWithNanHandling(_acprMeasurement.AcpResults.CarrierResults[i].ResultPower, false)
                        + " " + _acprMeasurement.AcpResults.CarrierResults[i].ResultUnit.ToString() + " /";
                    }
                    carrierPwrArray[i].CarrierPower = strPower;

                    // The bandwidth number and its frequency unit string are both derived from the
                    // same IntegBW value.
                    carrierPwrArray[i].IntegBW = NumericStringFormatter.ToFourDigitsStringWithNanHandling(
                        _acprMeasurement.AcpResults.CarrierResults[i].IntegBW, true)
                        + " " + NumericStringFormatter.FreqUnitString(_acprMeasurement.AcpResults.CarrierResults[i].IntegBW);

                    carrierPwrArray[i].Filter = _acprMeasurement.AcpResults.CarrierResults[i].Filter;
                }
            }

            // RefreshType.All rebuilds the whole graph; Invalidate(false) then asks for a repaint
            // without invalidating child controls.
            if (_acprGraphResult.m_acprGraph != null)
            {
                _acprGraphResult.m_acprGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);
                _acprGraphResult.m_acprGraph.Invalidate(false);
            }
        }
        #endregion

        #region UpdateResults

        /// <summary>Update results.</summary>
        /// <param name="resultsUpdated"></param>
        public virtual void UpdateResults(bool resultsUpdated)
        {
	        // When resultsUpdated is false nothing is redrawn, but TraceRefreshed is still raised
	        // at the end.
	        if(resultsUpdated)
            {
                // Gate trace first, then graph, then table; each reads the measurement's current
                // results.
                UpdateGateTrace();
                _acprGraphResult.UpdateGraphResultControl();
                var acpResults = _acprMeasurement.AcpResults;
                if (acpResults != null)
                {
                    string totalCarrierPowerStr = "", psdPowerRefStr = "";
                    // With a "Y Axis Unit" entry in the dictionary the totals go through the
                    // shared converter; without it they are formatted as four-digit numbers with a
                    // fixed " dBm" suffix.
                    if (_data.Contains("Y Axis Unit"))
                    {
                        m_parameterForUnitConversion.Value = acpResults.TotalCarrierPower;
                        totalCarrierPowerStr = m_parameterForUnitConversion.FormattedValue + "/";
                        m_parameterForUnitConversion.Value = acpResults.PsdReference;
                        psdPowerRefStr = m_parameterForUnitConversion.FormattedValue;
                    }
                    else
                    {
                        totalCarrierPowerStr = NumericStringFormatter.ToFourDigitsStringWithNanHandling(acpResults.TotalCarrierPower, false) + " dBm/";
                        psdPowerRefStr = NumericStringFormatter.ToFourDigitsStringWithNanHandling(acpResults.PsdReference, false) + " dBm";
                    }

                    // The measurement type decides isPsd, which selects the table's PSD reference
                    // type through CalcPsdType and is passed along with every row.
                    MeasurementType measType = (MeasurementType)this.DataDictionary.SafeGet<SAData.IEnumParameter>(
                        "AcpMeasurementType").Value;
                    bool isPsd = measType == MeasurementType.Psd;

                    // Capacity 6 is only the initial size; the list grows to one row per outer
                    // offset plus one per inner offset.
                    List<AcprInnerOuterResultDisplay.ScalarResults> listTableScalarResults =
                           new List<AcprInnerOuterResultDisplay.ScalarResults>(6);
                    IOffsetResultsHolder[] outerOffsetResults = acpResults.OffsetResults;
                    // Outer offsets are added before inner ones, so all outer rows come first in
                    // the list. A null offset array adds no rows.
                    SetOffsetsResults(listTableScalarResults, outerOffsetResults, isPsd, AcprInnerOuterResultDisplay.OuterInner.Outer);
                    IOffsetResultsHolder[] innerOffsetResults = acpResults.InnerOffsetResults;
                    SetOffsetsResults(listTableScalarResults, innerOffsetResults, isPsd, Agilent.SA.Graph.AcprInnerOuterResultDisplay.OuterInner.Inner);
                    AcprInnerOuterResultDisplay innerOuterResultDisplay = _tableResultControl.InnerOuterResultDisplay;
                    innerOuterResultDisplay.PsdType = CalcPsdType(isPsd);
                    // PsdType is set before the rows are handed over in a single AddScalarResults
                    // call.
                    innerOuterResultDisplay.AddScalarResults(listTableScalarResults);
                    innerOuterResultDisplay.TotalCarrierPowerDBm = acpResults.TotalCarrierPower;
                    innerOuterResultDisplay.TotalCarrierPowerBW = NumericStringFormatter.ToFrequencyFourDigitsString(acpResults.TotalCarrierWidth, true);
                }

                // The gate graph is redrawn only while the gate is on; a missing GateView
                // parameter counts as off.
                if (_gateView != null && _gateView.Value)
                {
                    _commonGateControl.m_gateGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllWaveformUpdate);
                    _commonGateControl.m_gateGraph.Invalidate(false);
                }
            }
            // Listeners are notified on every call, whether or not results were updated.
            UpdateMarkers();
        }

        /// <summary>
        /// Maps the measurement mode to the table's PSD reference: NoPsd outside PSD mode; in PSD
        /// mode Hz when the "PSD Unit" parameter is PerHz and MHz for any other unit.
        /// </summary>
        private AcprInnerOuterResultDisplay.PsdRefType CalcPsdType(bool isPsd)
        {
            var powerSpectralDensity = AcprInnerOuterResultDisplay.PsdRefType.NoPsd;
            if (isPsd)
            {
                var powerSpectralDensityUnit = (PowerSpectralDensityUnit)this.DataDictionary.SafeGet<SAData.IEnumParameter>("PSD Unit").Value;
                if (powerSpectralDensityUnit == PowerSpectralDensityUnit.PerHz)
                {
                    powerSpectralDensity = AcprInnerOuterResultDisplay.PsdRefType.Hz;
                }
                else
                {
                    powerSpectralDensity = AcprInnerOuterResultDisplay.PsdRefType.MHz;
                }
            }
            return powerSpectralDensity;
        }

        /// <summary>
        /// Appends one ScalarResults row per holder, in array order, each tagged with outerInner; a
        /// null array leaves results unchanged.
        /// </summary>
        private static void SetOffsetsResults(List<AcprInnerOuterResultDisplay.ScalarResults> results, IOffsetResultsHolder[] offsetResults, bool isPsd, OuterInner outerInner)
        {
            if (offsetResults != null)
            {
                foreach (IOffsetResultsHolder offsetResultsHolder in offsetResults)
                {
                    AcprInnerOuterResultDisplay.ScalarResults tableScalarResults = new AcprInnerOuterResultDisplay.ScalarResults();
                    SetOffsetResults(offsetResultsHolder, tableScalarResults, outerInner, isPsd);
                    results.Add(tableScalarResults);
                }
            }
        }

        /// <summary>
        /// Fills one table row from one offset holder: name and frequencies become display strings,
        /// while lower and upper power, PSD, reference-carrier and pass/fail values are copied as
        /// they are.
        /// </summary>
        private static void SetOffsetResults(IOffsetResultsHolder offsetResultsHolder, AcprInnerOuterResultDisplay.ScalarResults tableScalarResults, OuterInner outerInner, bool isPsd)
        {
            tableScalarResults.OuterInner = outerInner;
            tableScalarResults.OffsetName = EnumUtils.GetGuiName(offsetResultsHolder.Offset);
            tableScalarResults.OffsetFreq = NumericStringFormatter.ToFrequencyFourDigitsString(offsetResultsHolder.OffsetFrequency, true);
            tableScalarResults.IntegBW = NumericStringFormatter.ToFrequencyFourDigitsString(offsetResultsHolder.IntegBw, true);

            tableScalarResults.LowerRelPowerInDBc = offsetResultsHolder.LowerDBc;
            tableScalarResults.LowerAbsPowerInDBm = offsetResultsHolder.LowerDBm;
            tableScalarResults.LowerRelPsdInDB = offsetResultsHolder.LowerRelPsdInDB;
            tableScalarResults.LowerAbsPsdInDBmPerHz = offsetResultsHolder.LowerPsdInDBmPerHz;
            tableScalarResults.LowerAbsPsdInDBmPerMHz = offsetResultsHolder.LowerPsdInDBmPerMHz;
            // ToArray gives the row its own array of reference carrier indices.
            tableScalarResults.LowerRefCarrIndex = offsetResultsHolder.LowerReferenceCarrierIndices.ToArray();
            tableScalarResults.LowerAcpPassFail = offsetResultsHolder.LowerTestPass;
            tableScalarResults.LowerRefCarrAbsPowerInDBm = offsetResultsHolder.LowerRefPowerDBm;
            tableScalarResults.LowerRefCarrAbsPsdInDBmPerHz = offsetResultsHolder.LowerRefPsdDBmPerHz;
            tableScalarResults.LowerRefCarrAbsPsdInDBmPerMHz = offsetResultsHolder.LowerRefPsdDBmPerMHz;
            tableScalarResults.UpperRelPowerInDBc = offsetResultsHolder.UpperDBc;
            tableScalarResults.UpperAbsPowerInDBm = offsetResultsHolder.UpperDBm;
            tableScalarResults.UpperRelPsdInDB = offsetResultsHolder.UpperRelPsdInDB;
            tableScalarResults.UpperAbsPsdInDBmPerHz = offsetResultsHolder.UpperPsdInDBmPerHz;
            tableScalarResults.UpperAbsPsdInDBmPerMHz = offsetResultsHolder.UpperPsdInDBmPerMHz;
            tableScalarResults.UpperRefCarrIndex = offsetResultsHolder.UpperReferenceCarrierIndices.ToArray();
            tableScalarResults.UpperAcpPassFail = offsetResultsHolder.UpperTestPass;
            tableScalarResults.UpperRefCarrAbsPowerInDBm = offsetResultsHolder.UpperRefPowerDBm;
            tableScalarResults.UpperRefCarrAbsPsdInDBmPerHz = offsetResultsHolder.UpperRefPsdDBmPerHz;
            tableScalarResults.UpperRefCarrAbsPsdInDBmPerMHz = offsetResultsHolder.UpperRefPsdDBmPerMHz;
            // Only OffsetPowerRefType.Total maps to the Total carrier type; every other reference
            // type shows as Adjacent.
            tableScalarResults.CarrierType = offsetResultsHolder.PowerRefType == OffsetPowerRefType.Total ? AcprInnerOuterResultDisplay.CarrierType.Total : AcprInnerOuterResultDisplay.CarrierType.Adjacent;
            // Filter is compared after ToUpper, so "on", "On" and "ON" all give true and any other
            // text gives false.
            tableScalarResults.FilterOnOff = offsetResultsHolder.Filter.ToUpper() == "ON";
        }
        #endregion

        #region GateView

        /// <summary>Update the gate display</summary>
        protected void UpdateGateTrace()
        {
            // Any exception here is caught and reported through a debug assertion, so
            // UpdateResults still goes on to the graph and table.
            try
            {
                // GateView is read again from the dictionary here rather than taken from
                // _gateView.
                var gateView = this.DataDictionary.SafeGet<SAData.IBooleanParameter>("GateView");
                if (gateView.Value)
                {
                    var sweepTimeParam = this.DataDictionary.SafeGet("GateViewSweepTime") as SAData.ITimeParameter;
                    // Without the sweep time or zero-span trace parameter the gate graph keeps its
                    // previous data.
                    if (sweepTimeParam == null)
                        return;
                    var zeroSpanTraceParam = this._data.SafeGet("ZeroSpanTrace") as SAData.SAListParameter<float>;
                    if (zeroSpanTraceParam == null)
                        return;
                    // The trace array length must equal the measurement's DataAmount; on a
                    // mismatch the whole gate update is skipped.
                    if (zeroSpanTraceParam.Value.Length != this._acprMeasurement.ZeroSpanTrace.DataAmount)
                        return;
                    _commonGateControl.m_gateGraph.SweepTime = this._acprMeasurement.ZeroSpanTrace.SweepTime;

                    // A single point is placed at half the sweep time with a spacing of 0; this
                    // branch also keeps DataAmount - 1 below from being a zero divisor.
                    if (this._acprMeasurement.ZeroSpanTrace.DataAmount == 1)
                    {
                        _commonGateControl.m_gateGraph.SelectedTraceData.Update(
                        sweepTimeParam.Value / 2, 0,
                        zeroSpanTraceParam.Value,
                        this._acprMeasurement.ZeroSpanTrace.DataAmount,
                        this._acprMeasurement.ZeroSpanTrace.NumberOfValidPoints
                        );
                    }
                    else
                    {
                        // The spacing is sweep time / (N - 1), e.g. a 10 ms sweep over 1001 points
                        // gives 10 µs, so the N points span exactly one sweep time from
                        // GateViewStartTime.
                        _commonGateControl.m_gateGraph.SelectedTraceData.Update(
                            this._data.SafeGet<SAData.ITimeParameter>("GateViewStartTime").Value,
                            sweepTimeParam.Value / (this._acprMeasurement.ZeroSpanTrace.DataAmount - 1),
                            zeroSpanTraceParam.Value,
                            this._acprMeasurement.ZeroSpanTrace.DataAmount,
                            this._acprMeasurement.ZeroSpanTrace.NumberOfValidPoints
                            );

                    }
                    // Trace index 1 is shown only when the measurement enables the unseen trace
                    // and the "ZeroSpanSyncTrace" parameter exists; otherwise it is switched off.
                    if (this._acprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
                    {
                        var unseenTraceParam = this._data.SafeGet("ZeroSpanSyncTrace") as SAData.SAListParameter<float>;
                        if (unseenTraceParam == null)
                        {
                            _commonGateControl.m_gateGraph.Traces[1].On = false;
                        }
                        else
                        {
                            _commonGateControl.m_gateGraph.Traces[1].On = true;

                            if (this._acprMeasurement.ZeroSpanTrace.DataAmount == 1)
                            {
                                // Same placement as the main trace, but the valid-point count
                                // passed here is DataAmount rather than NumberOfValidPoints.
                                _commonGateControl.m_gateGraph.Traces[1].Update(
                                sweepTimeParam.Value / 2, 0,
                                unseenTraceParam.Value,
                                this._acprMeasurement.ZeroSpanTrace.DataAmount,
                                this._acprMeasurement.ZeroSpanTrace.DataAmount
                                );
                            }
                            else
                            {
                                _commonGateControl.m_gateGraph.Traces[1].Update(
                                    this._data.SafeGet<SAData.ITimeParameter>("GateViewStartTime").Value,
                                    sweepTimeParam.Value / (this._acprMeasurement.ZeroSpanTrace.DataAmount - 1),
                                    unseenTraceParam.Value,
                                    this._acprMeasurement.ZeroSpanTrace.DataAmount,
                                    this._acprMeasurement.ZeroSpanTrace.DataAmount
                                    );
                            }

                        }
                    }
                    else
                    {
                        _commonGateControl.m_gateGraph.Traces[1].On = false;
                    }
                }
            }
            catch (Exception e)
            {
                AssertUtil.DebugAssert("AcprMeasurementView.UpdateGateTrace() 0: ", false, "Couldn't update gate traces.", e.Message, null);
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void  Dispose(bool disposing)
        {
            // Disposes the designer container, then DoDispose tears down the child result controls
            // and sets m_isDisposed.
            if(disposing && components != null)
                components.Dispose();
            DoDispose(disposing);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the designer container and sets the control to scale with its font.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
