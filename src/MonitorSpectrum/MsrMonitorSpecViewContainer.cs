/*
 * Displays the MSR monitor spectrum measurement and chooses among four screen layouts from two
 * inputs: whether the gate view is on, and the view selection parameter (gate view or carrier
 * info). It also sizes the spectrum graph, the gate graph and the carrier-info table inside the
 * chosen layout. Parameter changes arrive through handlers registered with the
 * EventConnectionManager and are queued onto the UI thread. A view-selection change rebuilds the
 * layout and then refreshes traces, while the carrier and sub-block attribute parameters toggle
 * annotation visibility. DrawResults refreshes the carrier and sub-block annotations under the
 * measurement's SyncRoot lock, then either defers to base drawing or updates trace, table and
 * markers for the carrier-info view.
 */
namespace Agilent.SA.Measurements.MonitorSpectrum
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Msr;
    using Agilent.SA.Utils;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA;
    using Agilent.SA.Measurements.Msr;
    using Agilent.SA.Spectrum;

    using Xsa.Presentation.DrawEngineBase;
    using Keysight.SA.Data;
    public class MsrMonitorSpecViewContainer : MonitorSpecViewContainer
    {
        #region private constants
        /// <summary>
        /// Prefix of carrier number labels; the carrier at index 0 is labeled "Carrier1".
        /// </summary>
        internal const string CARRIER_STRING = "Carrier";
        internal const double NONE_BW = 5e6;
        internal const double WCDMA_BW = 5e6;
        internal const double GSM_BW = 600000d;
        #endregion
        #region private variables

        /// <summary>
        /// One activation object serves both as the default panel and as the target of the
        /// frequency key.
        /// </summary>
        private Agilent.SA.Application.SoftPanelActivationInfo FreqPanelActiveInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The layout chosen by the latest UpdateLayout call; SetSize switches on it. While it is
        /// null or unmatched, SetSize sizes nothing and only calls SizeLayout.
        /// </summary>
        private string _currentLayoutName;

        #endregion
        public MsrMonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView) // constructor
                : base(theMeas, parentView)
        {
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo), true);
            // The frequency panel opens by default for this view.
            DefaultPanel = FreqPanelActiveInfo;


            // set up Callbacks
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("MsrMonitorSpecViewSelection"), this.ViewSelection_ValueChanged);

            // Event to set the bool value of Control visble when the attribute is changed.
            EventConnectionManager.Add(m_data.SafeGet<IBooleanParameter>("MsrMonitorSpecCarrierAttribute"), this.CarrierAttribute_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IBooleanParameter>("MsrMonitorSpecSubBlockAttribute"), this.SubBlockAttribute_ValueChanged);
            // Visibility is read once here so annotations match both parameters before any change
            // event fires.
            SpectrumResultControl.SpectralGraph.CarrierInfos.Visible = m_data.SafeGet<IBooleanParameter>("MsrMonitorSpecCarrierAttribute").Value;
            SpectrumResultControl.SpectralGraph.SubBlockInfoCollection.Visible = m_data.SafeGet<IBooleanParameter>("MsrMonitorSpecSubBlockAttribute").Value;
           

            // Pushes the current traces into whichever view the selection parameter names at
            // construction time.
            UpdateActiveView();
            
        }
        protected override void CreateMeasurementBar()
        {
            m_measBar = new CommonMeasBar(Measurement, false, true, false);
            Controls.Add(m_measBar);
            // Wires the measurement bar's value-changed events through this view's connection
            // manager, after the bar has been added to the controls.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }

        protected override void AddDisplays()
        {
            base.AddDisplays();
            // The base displays are created first; the carrier table is added afterwards and is
            // used only by the two carrier-info layouts.
            CarrierInfoTable = new MsrMonitorSpecCarrierInfoResultControl(this.m_data);
            // The name and the result name are set to the same string.
            CarrierInfoTable.Name = CarrierInfoTable.ResultName=  "CarrierInfoTable";
        }

        protected override void UpdateLayout()
        {

            // Q: does this window have gates?
            //   If so, tile the gated spectrum and the gated result
            //  If not, just the spectrum
            var layoutContents = new List<Control>();
            
            IEnumParameter viewSelection = m_data.SafeGet<IEnumParameter>("MsrMonitorSpecViewSelection");

            // When gate view is on, both layouts include the gate graph; otherwise the spectrum
            // appears alone or with the table.
            if (GateView.Value == true) // Gated/Un-gated trace view
            {
                switch ((ViewSelection)viewSelection.Value)
                {
                    case ViewSelection.GateView:
                        _currentLayoutName = "MonGateLayout";
                        // Layouts are cached by name: controls are gathered and the layout is
                        // added only the first time, and later calls just activate it.
                        if (FindLayout(_currentLayoutName) == false)
                        {
                            layoutContents.Add(GateResultControl);
                            layoutContents.Add(SpectrumResultControl);
                            AddLayout(_currentLayoutName, LayoutType.Vertical, layoutContents);
                        }
                        ActiveLayout(_currentLayoutName, 2);
                        break;
                    case ViewSelection.CarrierInfo:
                        // Gate, spectrum and carrier table are stacked in a three-part pyramid
                        // layout.
                        _currentLayoutName = "MonMsrCarrierInfoGateLayout";
                        if (FindLayout(_currentLayoutName) == false)
                        {
                            layoutContents.Add(GateResultControl);
                            layoutContents.Add(SpectrumResultControl);
                            layoutContents.Add(CarrierInfoTable);
                            AddLayout(_currentLayoutName, LayoutType.Pyramid, layoutContents);
                        }
                        ActiveLayout(_currentLayoutName, 2);
                        break;
                }
            }
            else
            {
                // If the selection matches neither case, _currentLayoutName keeps its previous
                // value and SetSize reuses that layout's proportions.
                switch ((ViewSelection)viewSelection.Value)
                {
                    case ViewSelection.GateView:
                        _currentLayoutName = "MonNoGateLayout";

                        if (FindLayout(_currentLayoutName) == false)
                        {
                            layoutContents.Add(SpectrumResultControl);
                            AddLayout(_currentLayoutName, LayoutType.SingleResult, layoutContents);
                        }
                        ActiveLayout(_currentLayoutName);
                        break;
                    case ViewSelection.CarrierInfo:
                        // Without gate view, the carrier-info layout stacks the spectrum above the
                        // table.
                        _currentLayoutName = "MonMsrCarrierInfoNoGateLayout";
                        if (FindLayout(_currentLayoutName) == false)
                        {
                            layoutContents.Add(SpectrumResultControl);
                            layoutContents.Add(CarrierInfoTable);
                            AddLayout(_currentLayoutName, LayoutType.Vertical, layoutContents);
                        }
                        ActiveLayout(_currentLayoutName, 1);
                        break;
                }
            }
            // Sizes are applied after activation so the newly active layout receives its
            // proportions.
            SetSize();
        }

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
                    // The spectrum gets 62% of the height and the gate graph the rest; with height
                    // 500, x is 310 and the gate graph gets 190.
                    int x = (int)(height * 0.62);
                    if (GateResultControl != null) GateResultControl.DesiredSize = new Size(width, height - x);
                    if (SpectrumResultControl != null) SpectrumResultControl.DesiredSize = new Size(width, x);
                    break;

                case "MonMsrCarrierInfoNoGateLayout":
                    // Same 62% split, with the table below taking the remainder.
                    x = (int)(height * 0.62);
                    if (SpectrumResultControl != null)
                        SpectrumResultControl.DesiredSize = new Size(width, x);
                    if (CarrierInfoTable != null)
                        CarrierInfoTable.DesiredSize = new Size(width, height - x);
                    break;

                case "MonMsrCarrierInfoGateLayout":
                    // With height 500, the gate graph gets 150, the spectrum gets (int)(350 ×
                    // 0.62) = 217, and the table gets 500 − 150 − 217 = 133. Taking remainders
                    // keeps the total equal to the height despite truncation.
                    int y = (int)(height * 0.3);
                    x = (int)((height - y) * 0.62);
                    if (GateResultControl != null)
                        GateResultControl.DesiredSize = new Size(width, y);
                    if (SpectrumResultControl != null)
                        SpectrumResultControl.DesiredSize = new Size(width, x);
                    if (CarrierInfoTable != null)
                        CarrierInfoTable.DesiredSize = new Size(width, height - y - x);
                    break;
            }
            // Called for every layout name, including unmatched ones.
            SizeLayout(); //This method invokes resizing and repainting the Control.
        }

        #region Key Panel Methods
        protected override void ProcessFrequencyKey()
        {
            // Reuses the stored activation object instead of creating a new one on each key press.
            PanelBase.SetContext(this.FreqPanelActiveInfo);
        }

        protected override void ProcessTriggerKey()
        {
            // A fresh trigger panel activation is built on each key press.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrMonitorSpecViewSoftPanelInfo), this));
        }

        protected override void ProcessSpanKey()
        {
            // The cast throws InvalidCastException if the measurement is not an
            // MsrMonitorSpectrum.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrMonitorSpecSpanPanelInfo), 
                DataDictionary, (MsrMonitorSpectrum)Measurement));
        }
        #endregion
        #region Instrument Data Update Event Handlers
        private void ViewSelection_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The layout is rebuilt before traces are refreshed, so the controls of the newly
                // active layout receive the update.
                UpdateLayout();
                UpdateActiveView();

            });
        }

        /// <summary>
        /// Gate view uses the base update; carrier info also copies gate traces, then updates the
        /// spectrum.
        /// </summary>
        private void UpdateActiveView()
        {
            IEnumParameter viewSelection = m_data.SafeGet<IEnumParameter>("MsrMonitorSpecViewSelection");
            switch ((ViewSelection)viewSelection.Value)
            {
                case ViewSelection.GateView:
                    UpdateView();
                    break;
                case ViewSelection.CarrierInfo:
                    UpdateTraceForCarrierInfoView();
                    break;
            }
        }

        private void CarrierAttribute_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The cast relies on this handler being registered only on boolean parameters, as
                // in the constructor.
                IBooleanParameter parameter = (IBooleanParameter)sender;
                SpectrumResultControl.SpectralGraph.CarrierInfos.Visible = parameter.Value;
            });
        }

        private void SubBlockAttribute_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter parameter = (IBooleanParameter)sender;
                SpectrumResultControl.SpectralGraph.SubBlockInfoCollection.Visible = parameter.Value;
            });
          
        }
        #endregion
        protected override void DrawResults()
        {
            // read measurement results
            lock (m_monitorSpecMeas.SyncRoot)
            {
                // refresh the carrier information annotation.
                var numOfCarrriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
                // These parameters are read inside the lock so annotations are built from one
                // consistent set of values.
                var carrierRefFreq = m_data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
                var carrierFreqOffset = m_data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");

                CarrierInfoCollection carrierInfoCol = SpectrumResultControl.SpectralGraph.CarrierInfos;

                // release redundant carrierInfos
                if (carrierInfoCol.Count > numOfCarrriers.Value)
                {
                    // Trims surplus annotations; with 3 carriers and 5 annotations, RemoveRange(3,
                    // 2) drops indices 3 and 4.
                    carrierInfoCol.RemoveRange(numOfCarrriers.Value, carrierInfoCol.Count - numOfCarrriers.Value);
                }

                // carrierInfos stays constant, but carrierInfoCol determines the number of annotations to be visible.
                for (int i = 0; i < numOfCarrriers.Value; i++)
                {
                    // Carrier names use 1-based numbering.
                    string msrCarrierAnnotName = MsrUtils.GetFormatName(i+1, this.m_data);
                    // The carrier list and the offset array must each hold at least NumOfCarriers
                    // entries, because both are indexed by i.
                    double bw = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChannelSpacing;
                    string paramSetName = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ParamSetName;
                    
                    // allocated memory for carrierInfoAnnot
                    if(carrierInfoCol.Count <= i)
                    {
                        // After trimming, and because i rises in order, Count equals i here, so
                        // the new annotation lands at index i.
                        carrierInfoCol.Add(new CarrierInfoAnnotation(
                            carrierRefFreq.Value, carrierFreqOffset[i].Value, 
                            bw, CARRIER_STRING + (i+1), msrCarrierAnnotName, paramSetName
                            ));
                    }
                    else  // If the CarrierInfoAnnotation is already pre-allocated, update the value of current array member.
                    {
                        // Existing annotation objects are updated in place rather than replaced.
                        carrierInfoCol[i].CarrierRefFreq = carrierRefFreq.Value;
                        carrierInfoCol[i].CarrierOffset = carrierFreqOffset[i].Value;
                        carrierInfoCol[i].CarrierBW = bw;
                        carrierInfoCol[i].CarrierNumAnnnot = CARRIER_STRING + (i+1);
                        carrierInfoCol[i].CarrierNameAnnot = msrCarrierAnnotName;
                        carrierInfoCol[i].ParamSetAnnot = paramSetName;
                    }
                }

                // SubBlock information
                var subBlockInfoCol = SpectrumResultControl.SpectralGraph.SubBlockInfoCollection;
                // Exactly two sub-blocks are always annotated, queried with 1-based indices 1 and
                // 2.
                const int subBlockAmount = 2;
                for (int i = 0; i < subBlockAmount; i++)
                {
                    double centerFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(i + 1);
                    double subBlockBw = MsrEntireCarrierInfo.SubBlockBw(i + 1);

                    // allocated memory
                    if (subBlockInfoCol.Count <= i)
                    {
                        // Sub-block labels are formatted with the invariant culture, giving
                        // "Sub-block 1" and "Sub-block 2".
                        subBlockInfoCol.Add(new Agilent.SA.Spectrum.SubBlockAnnotation(
                            centerFreq, subBlockBw,
                            "Sub-block " + (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture)
                            ));
                    }
                    else
                    {
                        subBlockInfoCol[i].SubBlockCenterFreq = centerFreq;
                        subBlockInfoCol[i].SubBlockBW = subBlockBw;
                        subBlockInfoCol[i].SubBlockNameAnnot = "Sub-block " + (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }


            // The view selection is read after the lock is released; the gate-view path then draws
            // through the base class outside this lock.
            ViewSelection currentViewSelectionValue = (ViewSelection)m_data.SafeGet<IEnumParameter>("MsrMonitorSpecViewSelection").Value;
            switch (currentViewSelectionValue)
            {
                case ViewSelection.GateView:
                    // get base to handle spectrum/gate traces and markers
                    base.DrawResults();
                    break;
                case ViewSelection.CarrierInfo:
                    // The carrier-info path takes the lock again while it reads results.
                    lock (m_monitorSpecMeas.SyncRoot) 
                    {
                        // handle spectrum graph
                        if (m_monitorSpecMeas.ResultsUpdated)
                        {
                            UpdateTraceForCarrierInfoView();
                            // The flag is cleared after copying, so the trace is redrawn only when
                            // new results arrive, while the table and markers update on every
                            // call.
                            m_monitorSpecMeas.ResultsUpdated = false;
                        }

                        // handle table
                        UpdateTableForCarrierInfoView();
                        UpdateMarkerHandlers();
                    }
                    break;
            }

            return;
        }

        #region UpdateView
        public void UpdateTraceForCarrierInfoView()
        {
            // Gate traces are copied only when gate view is on and a zero-span trace exists.
            if (GateView.Value == true   && m_monitorSpecMeas.ZeroSpanTraceHolder.Trace != null)
            {
                GateResultControl.m_gateGraph.SweepTime = m_monitorSpecMeas.ZeroSpanTraceHolder.SweepTime;
                GateResultControl.m_gateGraph.SelectedTraceData.Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
                    m_monitorSpecMeas.ZeroSpanTraceHolder.Trace, m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount,
                    m_monitorSpecMeas.ZeroSpanTraceHolder.NumberOfValidPoints);


                // Trace 1 of the gate graph shows the unseen trace and is switched off when that
                // trace is disabled; both count arguments pass DataAmount.
                if (m_monitorSpecMeas.ZeroSpanTraceHolder.EnableUnseenTrace == true)
                {
                    GateResultControl.m_gateGraph.Traces[1].On = true;
                    GateResultControl.m_gateGraph.Traces[1].Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
                        m_monitorSpecMeas.ZeroSpanTraceHolder.UnseenTrace, m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount,
                        m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount);
                }
                else
                {
                    GateResultControl.m_gateGraph.Traces[1].On = false;
                }
            }
            // The spectrum is updated whether or not gate view is on.
            SpectrumResultControl.UpdateView();

            if (GateView.Value == true)
            {
                // A refresh that skips graph data is followed by an invalidate, so the gate graph
                // repaints after the new data is loaded.
                GateResultControl.m_gateGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.SkipGraphData);
                GateResultControl.m_gateGraph.Invalidate(false);
            }
        }

        public void UpdateTableForCarrierInfoView()
        {
            CarrierInfoTable.UpdateTable();
        }
        #endregion UpdateView

        /// <summary>
        /// Assigned in AddDisplays and null before that, which is why SetSize checks it before use.
        /// </summary>
        public MsrMonitorSpecCarrierInfoResultControl CarrierInfoTable { get; private set; }
    }
}
