/*
 * Builds and switches the screen layouts of the multi-carrier monitor spectrum view: a spectrum
 * graph, an optional gate (zero-span) graph and an optional carrier info table, chosen by the
 * GateView flag and the McMonitorSpecViewSelection parameter. Parameter change events are
 * marshalled onto the UI thread through SafeBeginInvoke, where they rebuild the layout or show and
 * hide the carrier and sub-block annotations. On each draw, DrawResults first brings the graph's
 * carrier and sub-block annotations in line with the common parameters adapter under the
 * measurement's SyncRoot lock. It then draws through the base class, or in carrier info view
 * through the gate graph, spectrum control and table. Front-panel keys open the matching soft
 * panels, among them McMonitorSpecSpanPanelInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.CustomizableTraceRenderers;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.Measurements.Resources.Properties;
using Agilent.SA.Measurements.SpectrumPresentation;
using Agilent.SA.Measurements.SpectrumPresentation.Gates;
using Agilent.SA.Spectrum;
using Agilent.SA.UI.Data.EventArgs;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Logging.Portable;
using keysight_ccl_debug_message_register;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class McMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        /// <summary>
        /// Source of carrier count, reference frequency, offsets, bandwidths, annotation text and
        /// sub-block values read in DrawResults; fetched once here in the constructor.
        /// </summary>
        private ICommonParametersAdapter _paramsAdapter;
        /// <summary>
        /// Name of the layout last chosen by UpdateLayout; SetSize switches on this string, so the
        /// names in both methods must match exactly.
        /// </summary>
        private string _currentLayoutName;
        /// <summary>
        /// Frequency panel context from the caller, used as DefaultPanel and again each time the
        /// frequency key is pressed.
        /// </summary>
        private SoftPanelActivationInfo _freqPanelActiveInfo { get; set; }

        /// <summary>
        /// This class contains the Monitor Spectrum measuremnt media
        /// </summary>
        /// <param name="theMeas">the measurement</param>
        /// <param name="parentView">the view</param>
        /// <param name="freqPanelActiveInfo">Default panel</param>
        public McMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView)
        {
            _paramsAdapter = (ICommonParametersAdapter)m_data.SafeGet("CommonParametersAdapterRef", true);
            _freqPanelActiveInfo = freqPanelActiveInfo;
            this.DefaultPanel = _freqPanelActiveInfo;

            // The view-selection handler rebuilds the layout; the two attribute handlers only
            // toggle annotation visibility on the spectrum graph.
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("McMonitorSpecViewSelection"), ViewSelection_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IBooleanParameter>("McMonitorSpecCarrierAttribute"), CarrierAttribute_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IBooleanParameter>("McMonitorSpecSubBlockAttribute"), SubBlockAttribute_ValueChanged);
            // Initial visibility is copied from the parameters here, since the handlers above
            // react only to later changes.
            SpectrumResultControl.SpectralGraph.CarrierInfos.Visible = m_data.SafeGet<IBooleanParameter>("McMonitorSpecCarrierAttribute").Value;
            SpectrumResultControl.SpectralGraph.SubBlockInfoCollection.Visible = m_data.SafeGet<IBooleanParameter>("McMonitorSpecSubBlockAttribute").Value;

            // Draws the currently selected view once at construction.
            UpdateActiveView();
        }

        protected override void AddDisplays()
        {
            base.AddDisplays();
            // The table is created for every container but is placed on screen only by
            // UpdateLayout in CarrierInfo view.
            CarrierInfoTable = new McMonitorSpecCarrierInfoResultControl(m_data)
            {
                Name = "CarrierInfoTable",
                ResultName = "CarrierInfoTable"
            };
        }

        /// <summary>
        /// Picks one of four named layouts from GateView and the view selection. It creates each
        /// layout only when FindLayout does not find its name, then activates it and resizes. A
        /// selection value matching neither case leaves _currentLayoutName at its previous value.
        /// </summary>
        protected override void UpdateLayout()
        {
            // Filled only when a layout is created; an existing layout keeps the controls it was
            // registered with.
            var controls = new List<Control>();
            IEnumParameter viewSelectionParam = m_data.SafeGet<IEnumParameter>("McMonitorSpecViewSelection");
            if (GateView.Value) //With Gate
            {
                switch ((McViewSelection)viewSelectionParam.Value)
                {
                    case McViewSelection.ResultTrace:
                        _currentLayoutName = "MonGateLayout";

                        if (!FindLayout(_currentLayoutName))
                        {
                            // List order is gate graph, then spectrum.
                            controls.Add(GateResultControl);
                            controls.Add(SpectrumResultControl);
                            AddLayout(_currentLayoutName, LayoutType.VerticalFill, controls);
                        }

                        ActiveLayout(_currentLayoutName, 2);
                        break;
                    case McViewSelection.CarrierInfo:
                        _currentLayoutName = "MonCarrierInfoGateLayout";

                        if (!FindLayout(_currentLayoutName))
                        {
                            // Three stacked controls: gate graph, spectrum, carrier table.
                            controls.Add(GateResultControl);
                            controls.Add(SpectrumResultControl);
                            controls.Add(CarrierInfoTable);
                            AddLayout(_currentLayoutName, LayoutType.ThreeVertical, controls);
                        }

                        ActiveLayout(_currentLayoutName, 2);
                        break;
                }
                
            }
            else
            {
                switch ((McViewSelection)viewSelectionParam.Value)
                {
                    case McViewSelection.ResultTrace:
                        _currentLayoutName = "MonNoGateLayout";

                        if (!FindLayout(_currentLayoutName))
                        {
                            controls.Add(SpectrumResultControl);
                            AddLayout(_currentLayoutName, LayoutType.NoLayout, controls);
                        }

                        ActiveLayout(_currentLayoutName);
                        break;
                    case McViewSelection.CarrierInfo:
                        _currentLayoutName = "MonCarrierInfoNoGateLayout";

                        if (!FindLayout(_currentLayoutName))
                        {
                            controls.Add(SpectrumResultControl);
                            controls.Add(CarrierInfoTable);
                            AddLayout(_currentLayoutName, LayoutType.VerticalFill, controls);
                        }

                        ActiveLayout(_currentLayoutName, 1);
                        break;
                }
                
            }

            // Sizing runs after activation and uses the layout name just set.
            SetSize();
        }

        /// <summary>
        /// Splits the client height between the controls of the active layout; width is always the
        /// full client width. Each control is null-checked before it is sized.
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;
            
            switch (_currentLayoutName)
            {
                case "MonNoGateLayout":
                    if (SpectrumResultControl != null)
                    {
                        SpectrumResultControl.DesiredSize = new Size(width, height);
                    }
                    
                    break;
                case "MonGateLayout":
                    // The spectrum gets 62% of the height and the gate graph the rest; for
                    // example, height 500 gives spectrum 310 and gate 190.
                    int viewHeight = (int)(height * 0.62);

                    if (GateResultControl != null)
                    {
                        GateResultControl.DesiredSize = new Size(width, height - viewHeight);
                    }
                    
                    if (SpectrumResultControl != null)
                    {
                        SpectrumResultControl.DesiredSize = new Size(width, viewHeight);
                    }
                    
                    break;
                case "MonCarrierInfoNoGateLayout":
                    // The same 62% split, with the table taking the remainder below the spectrum.
                    viewHeight = (int)(height * 0.62);

                    if (SpectrumResultControl != null)
                    {
                        SpectrumResultControl.DesiredSize = new Size(width, viewHeight);
                    }
                    
                    if (CarrierInfoTable != null)
                    {
                        CarrierInfoTable.DesiredSize = new Size(width, height - viewHeight); 
                    }

                    break;
                case "MonCarrierInfoGateLayout":
                    // The gate graph takes 30% first, the spectrum 62% of what is left, and the
                    // table the rest, so truncation leftovers land in the table. For example,
                    // height 500 gives gate 150, spectrum (int)(350 × 0.62) = 217 and table 133.
                    int gateViewHeight = (int)(height * 0.3);
                    viewHeight = (int)((height - gateViewHeight) * 0.62);

                    if (GateResultControl != null)
                    {
                        GateResultControl.DesiredSize = new Size(width, gateViewHeight);
                    }
                    
                    if (SpectrumResultControl != null)
                    {
                        SpectrumResultControl.DesiredSize = new Size(width, viewHeight);
                    }

                    if (CarrierInfoTable != null)
                    {
                        CarrierInfoTable.DesiredSize = new Size(width, height - gateViewHeight - viewHeight);
                    }

                    break;
            }

            // Applies the desired sizes even when no case matched.
            SizeLayout();
        }

        protected override void CreateMeasurementBar()
        {
            this.m_measBar = new CommonMeasBar(this.Measurement, false, true, false);
            this.Controls.Add(m_measBar);
            // Hooks the bar's value-change events into this container's EventConnectionManager.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }

        protected override void ProcessFrequencyKey()
        {
            this.PanelBase.SetContext(_freqPanelActiveInfo);
        }

        protected override void ProcessTriggerKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        protected override void ProcessViewDisplayKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McMonitorSpecViewSoftPanelInfo), this));
        }

        protected override void ProcessSpanKey()
        {
            // Supplies the data dictionary and measurement as arguments for
            // McMonitorSpecSpanPanelInfo; the cast throws InvalidCastException if the measurement
            // is not a McMonitorSpectrum.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McMonitorSpecSpanPanelInfo), this.DataDictionary, (McMonitorSpectrum)this.Measurement));
        }

        private void ViewSelection_ValueChanged(object sender, EventArgs args)
        {
            // use BeginInvoke, to avoid app hang
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                // The layout is rebuilt first, then the newly selected view is redrawn into it.
                UpdateLayout();
                UpdateActiveView();
            }));
        }

        /// <summary>
        /// ResultTrace refreshes through the base UpdateView; CarrierInfo refreshes the gate graph
        /// and spectrum. Any other value does nothing.
        /// </summary>
        private void UpdateActiveView()
        {
            IEnumParameter viewSelectionParam = m_data.SafeGet<IEnumParameter>("McMonitorSpecViewSelection");
            switch ((McViewSelection)viewSelectionParam.Value)
            {
                case McViewSelection.ResultTrace:
                    UpdateView();
                    break;
                case McViewSelection.CarrierInfo:
                    UpdateTraceForMcMonitorSpecCarrierInfoView();
                    break;
            }
        }

        private void CarrierAttribute_ValueChanged(object sender, EventArgs args)
        {
            // use BeginInvoke, to avoid app hang
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                // The sender is cast directly, because these handlers are registered only on
                // boolean parameters.
                IBooleanParameter booleanParam = (IBooleanParameter)sender;
                SpectrumResultControl.SpectralGraph.CarrierInfos.Visible = booleanParam.Value;
            }));
        }

        private void SubBlockAttribute_ValueChanged(object sender, EventArgs args)
        {
            // use BeginInvoke, to avoid app hang
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter booleanParam = (IBooleanParameter)sender;
                SpectrumResultControl.SpectralGraph.SubBlockInfoCollection.Visible = booleanParam.Value;
            }));
        }
        
        /// <summary>
        /// Annotation sync and the CarrierInfo drawing each take m_monitorSpecMeas.SyncRoot
        /// separately. The ResultTrace path calls base.DrawResults outside these locks.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_monitorSpecMeas.SyncRoot)
            {
                //Update CarrierInfoAnnotations
                IIntParameter numOfCarriersParam = _paramsAdapter.NumOfCarriers;
                IFrequencyParameter refFreqParam = _paramsAdapter.CarrierRefFreq;
                IFrequencyParameterArray carrierFreqOffsetParamArray = _paramsAdapter.CarrierFreqOffsetArray;
                CarrierInfoCollection carrierInfo = SpectrumResultControl.SpectralGraph.CarrierInfos;

                // Trims surplus annotations when the carrier count drops; for example, 4
                // annotations and 2 carriers removes the items at indexes 2 and 3.
                if (carrierInfo.Count > numOfCarriersParam.Value)
                {
                    carrierInfo.RemoveRange(numOfCarriersParam.Value, carrierInfo.Count - numOfCarriersParam.Value);
                }

                // Indexes below the current count are updated in place and higher ones appended,
                // so Count equals NumOfCarriers afterwards. Every index i must exist in
                // CarrierFreqOffsetArray.
                for (int i = 0; i < numOfCarriersParam.Value; i++)
                {
                    if (carrierInfo.Count <= i)
                    {
                        carrierInfo.Add(new CarrierInfoAnnotation(refFreqParam.Value,
                            carrierFreqOffsetParamArray[i].Value,
                            _paramsAdapter.CarrierBW(i),
                            _paramsAdapter.CarrierAttributeAnnotation(i),
                            _paramsAdapter.CarrierRadioFormat(i),
                            _paramsAdapter.CarrierParamSetName(i)));
                    }
                    else
                    {
                        carrierInfo[i].CarrierRefFreq = refFreqParam.Value;
                        carrierInfo[i].CarrierOffset = carrierFreqOffsetParamArray[i].Value;
                        carrierInfo[i].CarrierBW = _paramsAdapter.CarrierBW(i);
                        // The update path sets the number annotation from CarrierAttributeAnnotation,
                        // as the create path does.
                        carrierInfo[i].CarrierNumAnnnot = _paramsAdapter.CarrierAttributeAnnotation(i);
                        carrierInfo[i].CarrierNameAnnot = _paramsAdapter.CarrierRadioFormat(i);
                        carrierInfo[i].ParamSetAnnot = _paramsAdapter.CarrierParamSetName(i);
                    }
                }

                //Update SubBlockAnnotations
                SubBlockInfoCollection subBlockInfo = SpectrumResultControl.SpectralGraph.SubBlockInfoCollection;
                // The adapter's sub-block methods take one-based indexes, so annotation 0 reads
                // sub-block 1 and is labelled "Sub-block 1".
                const int numOfSubblockChannel = 2; // sub-block layout should be in 2 channel order
                for (int i = 0; i < numOfSubblockChannel; i++)
                {
                    double centerFreq = _paramsAdapter.SubblockCenterFreq(i + 1); // index start from 1
                    double carrierBw = _paramsAdapter.SubblockBw(i + 1);
                    // Unlike the carrier collection, the sub-block collection is only grown or
                    // updated here, never trimmed.
                    if (subBlockInfo.Count <= i)
                    {
                        subBlockInfo.Add(new SubBlockAnnotation(centerFreq,
                                                                carrierBw,
                                                                "Sub-block " + (i + 1).ToString(CultureInfo.InvariantCulture))); // channel index starts from 1
                    }
                    else
                    {
                        subBlockInfo[i].SubBlockCenterFreq = centerFreq;
                        subBlockInfo[i].SubBlockBW = carrierBw;
                        subBlockInfo[i].SubBlockNameAnnot = "Sub-block " + (i + 1).ToString(CultureInfo.InvariantCulture); // channel index starts from 1
                    }
                }
            }

            //Draw Trace
            IEnumParameter viewSelectionParam = m_data.SafeGet<IEnumParameter>("McMonitorSpecViewSelection");
            McViewSelection viewSelection = (McViewSelection)viewSelectionParam.Value;
            switch (viewSelection)
            {
                case McViewSelection.ResultTrace:
                    base.DrawResults();
                    break;
                case McViewSelection.CarrierInfo:
                    lock (m_monitorSpecMeas.SyncRoot)
                    {
                        // ResultsUpdated is cleared after drawing, so the traces are copied once
                        // per new result set. The table and marker handlers still refresh on every
                        // call.
                        if (m_monitorSpecMeas.ResultsUpdated)
                        {
                            UpdateTraceForMcMonitorSpecCarrierInfoView();
                            m_monitorSpecMeas.ResultsUpdated = false;
                        }

                        // Update Carrier Info Table
                        UpdateTable();

                        UpdateMarkerHandlers();
                    }
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// When gating is on and a zero-span trace exists, copies it into the gate graph and shows
        /// or hides the second gate trace for unseen data. It then refreshes the spectrum and
        /// forces a gate grid-and-data redraw.
        /// </summary>
        public void UpdateTraceForMcMonitorSpecCarrierInfoView()
        {
            if (GateView.Value)
            {
                //Update Gate View
                if (m_monitorSpecMeas.ZeroSpanTraceHolder.Trace != null)
                {
                    GateResultControl.m_gateGraph.SweepTime = m_monitorSpecMeas.ZeroSpanTraceHolder.SweepTime;
                    // The selected trace uses NumberOfValidPoints as its valid count; the unseen
                    // trace below passes DataAmount for both counts.
                    GateResultControl.m_gateGraph.SelectedTraceData.Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex, m_monitorSpecMeas.ZeroSpanTraceHolder.Trace, m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount, m_monitorSpecMeas.ZeroSpanTraceHolder.NumberOfValidPoints);
                    if (m_monitorSpecMeas.ZeroSpanTraceHolder.EnableUnseenTrace)
                    {
                        GateResultControl.m_gateGraph.Traces[1].On = true;
                        GateResultControl.m_gateGraph.Traces[1].Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex, m_monitorSpecMeas.ZeroSpanTraceHolder.UnseenTrace, m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount, m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount);
                    }
                    else
                    {
                        GateResultControl.m_gateGraph.Traces[1].On = false;
                    }
                }
            }

            SpectrumResultControl.UpdateView();
            // Runs even when no zero-span trace was available, redrawing whatever the gate graph
            // already holds.
            if (GateView.Value)
            {
                GateResultControl.m_gateGraph.Refresh(RefreshType.ForceGridAndDataProcessed);
                GateResultControl.m_gateGraph.Invalidate(false);
            }
        }

        public void UpdateTable()
        {
            CarrierInfoTable.UpdateTable();
        }

        /// <summary>
        /// Assigned only in AddDisplays.
        /// </summary>
        public McMonitorSpecCarrierInfoResultControl CarrierInfoTable
        {
            get;
            private set;
        }
    }
}
