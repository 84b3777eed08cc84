using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MonitorSpectrum;
using Agilent.SA.Measurements.Rtsa;
using Agilent.SA.Measurements.StripChart;
using Agilent.SA.Types;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The real-time analyzer's trace save and recall menus, opened on the RTSA
    /// measurement's dictionary through the application's panel manager, as the RTSA screen opens
    /// them (the screen itself holds a WPF editor, which does not load under Mono).
    /// </summary>
    public class EmiMonitoringTests {
        private static ApplicationView OpenPanel(System.Type panel, IDataDictionary data) {
            var view = new ApplicationView();
            view.PanelBase.SetContext(new SoftPanelActivationInfo(panel, data));
            return view;
        }

        private static bool Press(ApplicationView view, string label) {
            ISoftKeyInfo key = view.PanelBase.CurrentContextInfo.VisibleKeys.FirstOrDefault(k => k.Label == label);
            if (key == null)
                return false;
            key.Press();
            return true;
        }

        [Fact]
        public void SavingAllTracesMarksTheSaveForEveryTrace() {
            IDataDictionary data = new RtsaMeasurement().DataDictionary;
            ApplicationView view = OpenPanel(typeof(RtsaSaveTracePanelInfo), data);

            Assert.True(Press(view, "Trace"));
            Assert.IsType<RtsaFromTracePanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "All"));
            // The choice returns to the save panel, whose Save key marks the traces to save.
            Assert.IsType<RtsaSaveTracePanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "Save"));

            Assert.Equal(TraceWAll.All, ((IEnumParameter)data["TraceSave"]).Value);
        }

        // A trace key writes the save and recall choices; All, which recall lacks, leaves recall as it was.
        [Theory]
        [InlineData("Trace 3", 3, 3)]
        [InlineData("All", 7, 1)]
        public void FromTraceKeyWritesTheSaveAndRecallTrace(string label, int save, int recall) {
            IDataDictionary data = new RtsaMeasurement().DataDictionary;
            ApplicationView view = OpenPanel(typeof(RtsaSaveTracePanelInfo), data);
            Press(view, "Trace");

            Assert.True(Press(view, label));

            Assert.Equal(save, ((IIntParameter)data["RtsaSaveTrace"]).Value);
            Assert.Equal(recall, ((IIntParameter)data["RtsaRecallTrace"]).Value);
        }

        [Fact]
        public void RecallingIntoATraceMarksThatTrace() {
            IDataDictionary data = new RtsaMeasurement().DataDictionary;
            ApplicationView view = OpenPanel(typeof(RtsaRecallTracePanelInfo), data);

            Assert.True(Press(view, "To Trace"));
            Assert.True(Press(view, "Trace 2"));
            Assert.True(Press(view, "Recall"));

            Assert.Equal(TraceWOAll.Trace2, ((IEnumParameter)data["TraceRecall"]).Value);
        }

        // The monitor spectrum screen: the trace panel binds its keys to the selected trace's type.
        [Theory]
        [InlineData("Trace 1", 0)]
        [InlineData("Trace 3", 2)]
        public void MonitorSpectrumTraceKeyWritesTheSelectedTracesType(string trace, int index) {
            var session = new Session("MonitorSpecViewContainer");
            Assert.NotNull(((MonitorSpecViewContainer)session.Container).SpectrumResultControl);
            session.PressHardKey("Trace");
            Assert.True(session.PressSoftKey("Select Trace"));
            Assert.True(session.PressSoftKey(trace));
            Assert.True(session.PressSoftKey("Min Hold"));

            var types = (IEnumParameterArray)session.Measurement.DataDictionary["TraceType"];
            for (int i = 0; i < 3; i++)
                Assert.Equal(i == index ? TraceType.MinHold : TraceType.ClearWrite, types[i].Value);
        }

        [Fact]
        public void MonitorSpectrumMarkerTraceKeyWritesTheSelectedMarkersTrace() {
            var session = new Session("MonitorSpecViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("Trace 3"));

            var traces = (IEnumParameterArray)session.Measurement.DataDictionary["MarkerTraceEnum"];
            Assert.Equal(MarkerTraceEnum.TRACE_3, traces[0].Value);
            Assert.Equal(MarkerTraceEnum.TRACE_1, traces[1].Value);
        }

        // Band Interval Density is one of the monitor's band functions: the redraw draws the
        // marker's band over its span instead of stopping at an unknown function.
        [Fact]
        public void MonitorSpectrumBandDensityDrawsTheMarkersBand() {
            var session = new Session("MonitorSpecViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("MarkerFunction");
            Assert.True(session.PressSoftKey("Band Interval Density"));
            session.Container.Redraw();

            var marker = ((MonitorSpecViewContainer)session.Container).SpectrumResultControl.SpectralGraph.Markers[0];
            Assert.True(marker.WidthVisible);
            Assert.Equal(((IFrequencyParameterArray)session.Measurement.DataDictionary[Agilent.SA.Measurements.MonitorSpectrum.NameStrings.MarkerBandSpan])[0].Value, marker.Width);
        }

        // The function keys follow the marker chosen on the open panel, not the one selected when it was built.
        [Fact]
        public void MonitorSpectrumMarkerFunctionKeySetsTheNewlySelectedMarker() {
            var session = new Session("MonitorSpecViewContainer");
            session.PressHardKey("MarkerFunction");
            Assert.True(session.PressSoftKey("Select Marker"));
            Assert.True(session.PressSoftKey("Marker 2"));
            Assert.True(session.PressSoftKey("Band Interval Power"));

            var functions = (IEnumParameterArray)session.Measurement.DataDictionary[Agilent.SA.Measurements.MonitorSpectrum.NameStrings.MarkerFunctionType];
            Assert.Equal(MarkerFunctionType.BandPower, functions[1].Value);
            Assert.Equal(MarkerFunctionType.Off, functions[0].Value);
        }

        // The strip chart: the X scale panel sets the time axis; a span past the maximum duration
        // is held at the oldest point and the reference moves to its end.
        [Theory]
        [InlineData("0 s", "2 s", -20, 0, 0)]
        [InlineData("-30 s", "5 s", -60, -10, -10)]
        public void StripChartXScaleSetsTheTimeAxisWithinTheMaxDuration(string reference, string perDiv, double start, double stop, double newReference) {
            var session = new Session("StripChartViewContainer");
            session.PressHardKey("Span");
            Assert.True(session.PressSoftKey("Ref Value"));
            Assert.True(session.Enter(reference));
            Assert.True(session.PressSoftKey("Scale Per Div"));
            Assert.True(session.Enter(perDiv));

            Agilent.SA.Graph.StripChartGraph graph = ((StripChartViewContainer)session.Container).StripChartResultView.StripChartGraph;
            Assert.Equal(start, graph.XStart, 6);
            Assert.Equal(stop, graph.XStop, 6);
            Assert.Equal(newReference, ((ITimeParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.StripChart.NameStrings.XRefLevel]).Value, 6);
        }

        // The strip chart's Marker Zoom turns itself off at the finest scale; Zoom Out back to a
        // coarser scale offers it again.
        [Fact]
        public void StripChartZoomOutFromTheFinestScaleOffersMarkerZoomAgain() {
            var session = new Session("StripChartViewContainer");
            ((ITimeParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.StripChart.NameStrings.XScalePerDiv]).Value = 10;
            session.PressHardKey("MarkerFunction");
            Assert.True(session.PressSoftKey("Marker Zoom"));
            Assert.True(session.PressSoftKey("Marker Zoom"));
            ISoftKeyInfo zoom = session.Panel.VisibleKeys.Single(k => k.Label == "Marker Zoom");
            Assert.False(zoom.Enabled);

            Assert.True(session.PressSoftKey("Zoom Out"));
            Assert.True(zoom.Enabled);
        }

        // The digital video monitor screens: their DVB frequency panel tunes the monitor.
        [Theory]
        [InlineData("CMMBMonitorSpecViewContainer")]
        [InlineData("DTMBMonitorSpecViewContainer")]
        [InlineData("DigitalCATVMonitorSpecViewContainer")]
        [InlineData("DigitalVideoMonitorSpecViewContainer")]
        public void DigitalVideoMonitorFrequencyPanelTunesTheCenterFrequency(string container) {
            var session = new Session(container);
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            Assert.True(session.Enter("600 MHz"));

            Assert.Equal(600e6, ((IFrequencyParameter)session.Measurement.DataDictionary["Center Frequency"]).Value, 0);
        }

        // The Bluetooth monitor: a centre frequency entered sets the channel on the channel plan,
        // and a centre between channels shows the nearest channel with the side it lies on.
        [Theory]
        [InlineData("2412 MHz", 10.0, "10")]
        [InlineData("2412.6 MHz", 10.6, "< 11")]
        [InlineData("2412.4 MHz", 10.4, "> 10")]
        [InlineData("2400 MHz", -2.0, "< 0")]
        public void BluetoothMonitorCenterFrequencySetsTheChannel(string center, double channel, string shown) {
            var session = new Session("BTMonitorSpecViewContainer");
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            Assert.True(session.Enter(center));

            Assert.Equal(channel, ((IDoubleParameter)session.Measurement.DataDictionary["ChannelNum"]).Value, 6);
            var key = (IActiveFunctionSoftKeyInfo)session.Panel.VisibleKeys.First(k => k.Label == "Channel");
            Assert.Equal(shown, key.SoftKey.DataText);
        }

        [Fact]
        public void BluetoothMonitorMidChannelTunesTheMiddleOfTheBand() {
            var session = new Session("BTMonitorSpecViewContainer");
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("LMH Channel"));
            Assert.True(session.PressSoftKey("Mid"));

            Assert.Equal(2.441e9, ((IFrequencyParameter)session.Measurement.DataDictionary["Center Frequency"]).Value, 0);
        }

        // The ISDB-T, phase noise, TD-SCDMA, WLAN and multi-carrier (LTE-Advanced) monitors: their
        // frequency panel tunes the monitor.
        [Theory]
        [InlineData("ISDBTMonitorSpecViewContainer", "Center Freq")]
        [InlineData("PhaseNoiseMonitorSpecViewContainer", "Carrier Freq")]
        [InlineData("TdscdmaMonitoSpecViewContainer", "Center Freq")]
        [InlineData("WlanMonitorSpecViewContainer", "Center Freq")]
        [InlineData("LteAdvMonitorSpecViewContainer", "Center Freq")]
        [InlineData("TddLteAdvMonitorSpecViewContainer", "Center Freq")]
        [InlineData("McMonitorSpecViewContainer", "Center Freq")]
        [InlineData("WimaxMonitorSpecViewContainer", "Center Freq")]
        public void ModeMonitorFrequencyPanelTunesTheCenterFrequency(string container, string key) {
            var session = new Session(container);
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey(key));
            Assert.True(session.Enter("900 MHz"));

            Assert.Equal(900e6, ((IFrequencyParameter)session.Measurement.DataDictionary["Center Frequency"]).Value, 0);
        }
   
        // The WiMAX monitor's bar shows the nominal bandwidth of the profile of the standard chosen.
        [Fact]
        public void WimaxMonitorBarShowsTheProfileBandwidthOfTheStandard() {
            var session = new Session("WimaxMonitorSpecViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IEnumParameter)d["WimaxOfdmaPredefY05"]).Value = Agilent.SA.Measurements.WimaxOfdmaPredefBW05.PredefBW05_5;
            Assert.EndsWith("5 MHz", session.Container.MeasurementBar.CellF2);
            ((IEnumParameter)d["WimaxOfdmaRadioStd"]).Value = Agilent.SA.Measurements.WimaxOfdmaRadioStandard.WiBro;
            Assert.EndsWith("8.75 MHz", session.Container.MeasurementBar.CellF2);
        }

        // The TDD multi-carrier monitor's bar follows the analysis slot.
        [Fact]
        public void TddMultiCarrierMonitorBarShowsTheAnalysisSlot() {
            var session = new Session("TddLteAdvMonitorSpecViewContainer");
            ((IEnumParameter)session.Measurement.DataDictionary["AnalysisSlot"]).Value = Agilent.SA.Measurements.TddLteAnalysisSlotSelection.TS4;
            Assert.Contains("TS4", session.Container.MeasurementBar.CellE2);
        }
   
        // The MSR monitor's View/Display panel: Carrier Info selects the carrier table view and
        // opens the carrier frequency menu, whose keys set how carrier frequencies are shown.
        [Fact]
        public void MsrMonitorCarrierInfoKeySelectsTheTableAndItsFrequencyDisplay() {
            var meas = new MsrMonitorSpectrum();
            ApplicationView view = OpenPanel(typeof(MsrMonitorSpecViewSoftPanelInfo), meas.DataDictionary);
            view.PanelBase.DataDictionary = meas.DataDictionary;    // the measurement's, as the host's panels get
            Assert.True(Press(view, "Carrier Info"));
            Assert.Equal(ViewSelection.CarrierInfo, ((IEnumParameter)meas.DataDictionary["MsrMonitorSpecViewSelection"]).Value);
            Assert.IsType<Agilent.SA.Measurements.MsrCarrierInfoSoftPanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "Carrier Freq"));
            Assert.Equal(Agilent.SA.Measurements.Msr.CarrierFreqType.Absolute, ((IEnumParameter)meas.DataDictionary["MsrCarrierFreqType"]).Value);
        }

        // The MSR monitor's span panel fits the span to the carriers: from the lowest to the
        // highest carrier edge, centred between them.
        [Fact]
        public void MsrMonitorAdjustSpanFitsTheCarriers() {
            var meas = new MsrMonitorSpectrum();
            IDataDictionary d = meas.DataDictionary;
            ((IIntParameter)d["NumOfCarriers"]).Value = 3;    // offsets 0, 20 and 40 MHz, 20 MHz wide
            var view = new ApplicationView();
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrMonitorSpecSpanPanelInfo), d, meas));
            Assert.True(Press(view, "Adjust Span to Carrier Config"));
            Assert.Equal(60e6, ((IFrequencyParameter)d["Span"]).Value, 0);
            Assert.Equal(((IFrequencyParameter)d["CarrierRefFreq"]).Value + 20e6, ((IFrequencyParameter)d["Center Frequency"]).Value, 0);
        }
   
        // The frequency scan's range presets write the band they name into range 1 of the scan
        // table and turn the other ranges off; range 1's auto step and scan points follow.
        [Theory]
        [InlineData("CISPR Band B", 150e3, 30e6, 9e3)]
        [InlineData("CISPR Band E", 1e9, 18e9, 1e6)]
        public void FrequencyScanRangePresetWritesTheBandIntoTheScanTable(string key, double start, double stop, double rbw) {
            var meas = new Agilent.SA.Measurements.FrequencyScan.FreqScanMeasurement();
            IDataDictionary d = meas.DataDictionary;
            ((IBooleanParameterArray)d["RangeState"])[1].Value = true;
            ApplicationView view = OpenPanel(typeof(Agilent.SA.Measurements.FrequencyScan.RangePresetPanelInfo), d);
            Assert.True(Press(view, key));
            Assert.Equal(start, ((IFrequencyParameterArray)d["RangeStartFreq"])[0].Value, 0);
            Assert.Equal(stop, ((IFrequencyParameterArray)d["RangeStopFreq"])[0].Value, 0);
            Assert.Equal(rbw, ((IFrequencyParameterArray)d["RangeRBW"])[0].Value, 0);
            Assert.Equal(rbw / 2, ((IFrequencyParameterArray)d["RangeStep"])[0].Value, 0);
            Assert.Equal((int)((stop - start) / (rbw / 2)) + 1, ((IIntParameterArray)d["RangeScanPoints"])[0].Value);
            Assert.False(((IBooleanParameterArray)d["RangeState"])[1].Value);
            Assert.Equal(1, ((IIntParameter)d["RangeNumberStateOn"]).Value);
        }

        // While a scan over several ranges runs, the presets are off and leave the table alone.
        [Fact]
        public void FrequencyScanRangePresetsWaitForAMultiRangeScan() {
            var meas = new Agilent.SA.Measurements.FrequencyScan.FreqScanMeasurement();
            IDataDictionary d = meas.DataDictionary;
            ((IBooleanParameterArray)d["RangeState"])[1].Value = true;
            ApplicationView view = OpenPanel(typeof(Agilent.SA.Measurements.FrequencyScan.RangePresetPanelInfo), d);
            ((IBooleanParameter)d["IsScanStopped"]).Value = false;
            Press(view, "CISPR Band B");
            Assert.Equal(30e6, ((IFrequencyParameterArray)d["RangeStartFreq"])[0].Value, 0);
            Assert.True(((IBooleanParameterArray)d["RangeState"])[1].Value);
        }

        // The frequency scan's Delete Signals menu: with the scan stopped, Delete Marked takes the
        // marked signals out of the list that the signal list table shows; while a scan runs, the
        // delete keys are off and the list stays.
        [Theory]
        [InlineData(true, new[] { 30e6, 70e6 })]
        [InlineData(false, new[] { 30e6, 50e6, 70e6 })]
        public void FrequencyScanDeleteMarkedRemovesTheMarkedSignalsOnlyWhenTheScanIsStopped(bool stopped, double[] left) {
            var meas = new Agilent.SA.Measurements.FrequencyScan.FreqScanMeasurement();
            IDataDictionary d = meas.DataDictionary;
            var table = new Agilent.SA.Measurements.SignalListTableControl(d, meas.SignalListDataHandler);
            meas.SignalListDataHandler.AddSignal(30e6, -40);
            meas.SignalListDataHandler.AddSignal(50e6, -30);
            meas.SignalListDataHandler.AddSignal(70e6, -50);
            meas.SignalListDataHandler.ToggleSignalMarkingAtIndex(1);
            ((IBooleanParameter)d["IsScanStopped"]).Value = stopped;
            var view = new ApplicationView();
            view.PanelBase.SetContext(new SoftPanelActivationInfo(
                new Agilent.SA.Measurements.FrequencyScan.FreqScanSignalListDeletePanelInfo(d, new object[] { table })));
            Press(view, "Delete Marked");
            Assert.Equal(left, ((SAListParameter<double>)d["Signal List NFrequency"]).Value.ToArray());
            Assert.Equal(left.Length, ((IIntParameter)d["Signal List Number Of Signal"]).Value);
        }

        // The scan table editor of the frequency scan screen: a range turned on and given a start
        // frequency in it goes into the measurement's scan table, and the range's auto scan points follow.
        [Fact]
        public void FrequencyScanScanTableEditorWritesARangeIntoTheScanTable() {
            var session = new Session("FreqScanViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Scan Table"));
            session.PressSoftKey("Select");
            Assert.True(session.PressSoftKey("Range 2"));

            Assert.True(session.PressSoftKey("Range"));
            Assert.True(session.PressSoftKey("Start Freq"));
            Assert.True(session.Enter("150 MHz"));

            Assert.True(((IBooleanParameterArray)d["RangeState"])[1].Value);
            Assert.Equal(150e6, ((IFrequencyParameterArray)d["RangeStartFreq"])[1].Value);
            Assert.Equal(2, ((IIntParameter)d["RangeNumberStateOn"]).Value);
            Assert.Equal(14167, ((IIntParameterArray)d["RangeScanPoints"])[1].Value);
        }

        // The frequency scan's bar shows the limit test of its traces: nothing while no line is on,
        // PASS while trace 1 stays under the line, FAIL once it crosses it.
        [Theory]
        [InlineData(false, 0f, "")]
        [InlineData(true, 0f, "PASS")]
        [InlineData(true, -150f, "FAIL")]
        public void FrequencyScanBarShowsTheLimitTestOfTheScanTrace(bool on, float level, string shown) {
            var session = new Session("FreqScanViewContainer");
            var meas = (Agilent.SA.Measurements.FrequencyScan.FreqScanMeasurement)session.Measurement;
            Agilent.SA.Measurements.FrequencyScan.FreqScanLimit limit = meas.LimitHandler[0];
            limit.X = new[] { 30e6f, 1e9f };
            limit.Y = new System.Collections.Generic.List<float> { level, level };
            limit.On = on;

            session.Container.Redraw();

            MeasurementBar bar = session.Container.Controls.OfType<MeasurementBar>().Single();
            Assert.Equal(shown, bar.CellAB);
        }

        // The log plot: a start offset entered on the X scale panel sets the graph's axis, and the
        // decade table then lists one row a decade from it, each trace's level at that offset.
        [Fact]
        public void LogPlotDecadeTableListsEachDecadeFromTheStartOffset() {
            var session = new Session("LogPlotViewContainer");
            session.PressHardKey("Span");
            Assert.True(session.PressSoftKey("Start Offset"));
            Assert.True(session.Enter("1 kHz"));
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Decade Table"));

            var container = (Agilent.SA.Measurements.LogPlot.LogPlotViewContainer)session.Container;
            Assert.Equal(1e3, container.LogPlotResultControl.LogPlotGraph.XStart);
            System.Data.DataTable table = container.DecadeTableResultCtrl.DecadeTable.DataTable;
            Assert.Equal(5, table.Rows.Count);
            Assert.EndsWith("dBc/Hz", (string)table.Rows[4][1]);
            Assert.Equal("---", table.Rows[0][3]);
        }

        // The IF monitor: a centre frequency entered on its Frequency panel goes into the signal
        // list with CF to List.
        [Fact]
        public void IFMonitorCfToListAppendsTheCenterFrequencyToTheSignalList() {
            var session = new Session("MonitorSpectrumViewContainer");
            session.PressHardKey("Frequency");
            Assert.True(session.Enter("200 MHz"));
            Assert.True(session.PressSoftKey("CF to List"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(1, ((IIntParameter)d["Signal List Number Of Signal"]).Value);
            Assert.Equal(200e6, ((SAListParameter<double>)d["Signal List NFrequency"]).Value[0]);
        }

        // The IF monitor's three meters stand right of the spectrum's plot area and within its window, wider when expanded.
        [Fact]
        public void IFMonitorMetersStandBesideTheSpectrumWithinTheWindow() {
            var session = new Session("MonitorSpectrumViewContainer", true);
            session.View.Size = new System.Drawing.Size(920, 600); // about the start's results area
            var control = (Agilent.SA.Measurements.IFMonitorSpectrum.IFSpectrumResultControl)session.Container.Controls.Find("IFSpectrumGraphControl", true).Single();
            int narrow = 0;
            foreach (bool expand in new[] { false, true }) {
                if (expand) {
                    session.PressHardKey("ViewDisplay");
                    Assert.True(session.PressSoftKey("Expand Meters"));
                }
                System.Windows.Forms.Application.DoEvents();
                session.Container.Redraw();
                Assert.True(control.m_meterBar.Visible);
                Assert.True(control.m_meterBar.Left > control.m_graph.Graticule.DrawArea.Right);
                Assert.True(control.m_meterBar.Right <= control.ClientSize.Width);
                Assert.True(control.m_meterBar.Width > narrow);
                narrow = control.m_meterBar.Width;
            }
        }

        // The disturbance analyzer's Marker To panel: Marker Delta To Span acts only while the
        // selected marker is a delta marker, and then spans the time axis from it to its reference.
        [Fact]
        public void DisturbanceAnalyzerDeltaToSpanFollowsTheSelectedMarker() {
            var meas = new Agilent.SA.Measurements.DisturbanceAnalyzer.DanMeasurement();
            IDataDictionary d = meas.DataDictionary;
            var types = (IEnumParameterArray)d["MarkerTypeEnum"];
            var x = (IDoubleParameterArray)d["MarkerXValue"];
            types[0].Value = Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Normal;
            types[1].Value = Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Ref;
            x[0].Value = 2;
            x[1].Value = 12;
            var view = new ApplicationView();
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Graph.DanGraph).Assembly.GetType("Agilent.SA.Measurements.DisturbanceAnalyzer.MarkerToPanelInfo"), d, new object[] { meas }));
            ISoftKeyInfo key = view.PanelBase.CurrentContextInfo.VisibleKeys.First(k => k.Label == "Marker Delta To Span");
            Assert.False(key.Enabled);

            ((IIntParameter)d["SelectedMarker"]).Value = 2;
            Assert.True(key.Enabled);
            key.Press();

            Assert.Equal(2, ((ITimeParameter)d["XRefLevel"]).Value);
            Assert.Equal(1, ((ITimeParameter)d["XScalePerDiv"]).Value);
        }

        // The disturbance analyzer's Marker Function panel: Marker Zoom stops and pauses the run,
        // zooms the time axis to the selected marker and offers Zoom Out, which restores it.
        [Fact]
        public void DisturbanceAnalyzerMarkerZoomPausesAndZoomOutRestores() {
            var meas = new Agilent.SA.Measurements.DisturbanceAnalyzer.DanMeasurement();
            IDataDictionary d = meas.DataDictionary;
            ((IDoubleParameterArray)d["MarkerXValue"])[0].Value = 20;
            ((IBooleanParameter)d["m_isStart"]).Value = true;
            var view = new ApplicationView();
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Graph.DanGraph).Assembly.GetType("Agilent.SA.Measurements.DisturbanceAnalyzer.MarkerFunctionPanelInfo"), d, new object[] { meas }));
            ISoftKeyInfo zoomOut = view.PanelBase.CurrentContextInfo.VisibleKeys.First(k => k.Label == "Zoom Out");
            Assert.False(zoomOut.Enabled);

            Assert.True(Press(view, "Marker Zoom"));
            Assert.False(((IBooleanParameter)d["m_isStart"]).Value);
            Assert.True(((IBooleanParameter)d["m_isPausing"]).Value);
            Assert.Equal(0.1, ((ITimeParameter)d["XScalePerDiv"]).Value, 9);
            Assert.Equal(19.5, ((ITimeParameter)d["XRefLevel"]).Value, 9);
            Assert.True(zoomOut.Enabled);

            zoomOut.Press();
            Assert.Equal(1, ((ITimeParameter)d["XScalePerDiv"]).Value);
            Assert.Equal(0, ((ITimeParameter)d["XRefLevel"]).Value);
        }

        // The disturbance analyzer's View/Display > Meas puts the click analysis results in the top pane; Normal the graph.
        [Fact]
        public void DisturbanceAnalyzerMeasKeyShowsTheAnalysisResults() {
            var session = new Session("DanViewContainer");
            var view = ((Agilent.SA.Measurements.DisturbanceAnalyzer.DanViewContainer)session.Container).DanResultView;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Meas"));
            System.Windows.Forms.Application.DoEvents();
            Assert.Same(view.DanAnalysisResultControl, view.TopResult);

            Assert.True(session.PressSoftKey("Normal"));
            System.Windows.Forms.Application.DoEvents();
            Assert.Same(view.DanResultControl, view.TopResult);
        }

        // The disturbance analyzer's screen: with the limit set below the receiver noise, a run finds
        // one disturbance as long as the run (a continuous disturbance, not a click), lists it, and
        // Start Analysis gives the run's verdict, FAIL, on the measurement bar.
        [Fact]
        public void DisturbanceAnalyzerRunAboveTheLimitListsAContinuousDisturbanceAndFails() {
            var session = new Session("DanViewContainer");
            var meas = (Agilent.SA.Measurements.DisturbanceAnalyzer.DanMeasurement)session.Measurement;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Setup Table"));
            Assert.True(session.PressSoftKey("Limit"));
            Assert.True(session.Enter("-150 dBm"));
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Start"));
            for (int i = 0; i < 3; i++)
                meas.Acquire();
            Assert.True(session.PressSoftKey("Stop"));
            Assert.True(session.PressSoftKey("Start Analysis"));
            session.Container.Redraw();

            Assert.Equal(1, meas.DistListDataHandler.Count);
            Assert.Equal("Continuous", meas.DistListDataHandler.GetDistType(1));
            Assert.Equal(0.3, meas.DistListDataHandler.GetDistDuration(1), 6);
            Assert.Equal("FAIL", session.Container.MeasurementBar.CellAB);
        }

        // The disturbance analyzer's Import Data: back from its Amplitude Correction menu, the key shows the directory
        // and the correction chosen there.
        [Fact]
        public void DisturbanceAnalyzerImportAmplitudeCorrectionKeyShowsTheCorrectionChosenInItsMenu() {
            var session = new Session("DanViewContainer");
            session.PressHardKey("File");
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Amplitude Correction"));
            Assert.True(session.PressSoftKey("Preloaded Corrections"));
            Assert.True(session.PressSoftKey("Select Correction"));
            Assert.True(session.PressSoftKey("Correction 3"));
            session.View.PanelBase.Previous();

            Assert.Equal("[" + Agilent.SA.AppCommon.DefaultDirectory.Preloaded + "," + (int)Agilent.SA.Measurements.DisturbanceAnalyzer.DANAmptdCorr.DANAmptdCorr3 + "]",
                session.Panel.VisibleKeys.Single(k => k.Label == "Amplitude Correction").SupplementalText);
        }

        // Import and Export Data: back from the menu a key opens, the key shows the correction or trace chosen there.
        [Theory]
        [InlineData("DanViewContainer", "Export Data", "Amplitude Correction", "Correction 3", "3")]
        [InlineData("FreqScanViewContainer", "Import Data", "Trace", "Trace 2", "2")]
        [InlineData("FreqScanViewContainer", "Export Data", "Trace", "Trace 2", "2")]
        [InlineData("StripChartViewContainer", "Import Data", "Trace", "Trace 2", "2")]
        [InlineData("StripChartViewContainer", "Export Data", "Amplitude Correction", "Correction 3", "3")]
        [InlineData("ApdViewContainer", "Import Data", "Trace", "Measured2", "Measured2")]
        [InlineData("ApdViewContainer", "Export Data", "Amplitude Correction", "Correction 3", "3")]
        public void DataMenuKeyShowsTheChoiceMadeInItsMenu(string container, string menu, string key, string choice, string shown) {
            var session = new Session(container);
            session.PressHardKey("File");
            Assert.True(session.PressSoftKey(menu));
            Assert.True(session.PressSoftKey(key));
            Assert.True(session.PressSoftKey(choice));

            Assert.Equal(shown, session.Panel.VisibleKeys.Single(k => k.Label == key).SupplementalText);
        }

        // The disturbance analyzer's and strip chart's marker Properties: a marker picked with its Select Marker key
        // gets the trace then chosen under Marker Trace, and the marker selected before keeps its own.
        [Theory]
        [InlineData("DanViewContainer", "Quasi Peak", MarkerTraceEnum.QPeak, MarkerTraceEnum.Peak)]
        [InlineData("StripChartViewContainer", "Trace 2", MarkerTraceEnum.General2, MarkerTraceEnum.General)]
        public void MarkerPropertiesSetTheMarkerSelectedThere(string container, string trace, MarkerTraceEnum chosen, MarkerTraceEnum kept) {
            var session = new Session(container);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Select Marker"));
            Assert.True(session.PressSoftKey("Marker 2"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey(trace));

            var traces = (IEnumParameterArray)session.Measurement.DataDictionary["MarkerTraceEnum"];
            Assert.Equal(chosen, (MarkerTraceEnum)traces[1].Value);
            Assert.Equal(kept, (MarkerTraceEnum)traces[0].Value);
        }

        // IF monitor and frequency scan: Marker > Normal, then Peak Search, draws marker 1 on its trace's highest point,
        // at the X the marker's setting holds and the level of the trace there.
        [Theory]
        [InlineData("MonitorSpectrumViewContainer")]
        [InlineData("FreqScanViewContainer")]
        public void EmiMarkerPeakSearchDrawsMarkerOneOnTheHighestPoint(string container) {
            Session session = new Session(container);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            Agilent.SA.Graph.DisplayBase graph = session.Container is Agilent.SA.Measurements.IFMonitorSpectrum.MonitorSpectrumViewContainer monitor
                ? (Agilent.SA.Graph.DisplayBase)monitor.IFSpecResultControl.SpectrumGraph
                : ((Agilent.SA.Measurements.FrequencyScan.FreqScanViewContainer)session.Container).FSGraphView.FreqScanGraph;
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, marker.Mode);
            Assert.Equal(((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerXValue"])[0].Value, marker.X);
            Assert.Equal(marker.TraceData.Data.Where(v => !double.IsNaN(v)).Max(), marker.Y, 3);
        }

        // The strip chart: with points on the chart (the run the screen starts with, then Sweep > Stop), Marker > Normal,
        // then Peak Search, puts marker 1 on the highest point of its trace, and the readout reads its time and level.
        [Fact]
        public void StripChartMarkerPeakSearchReadsTheHighestPointsTimeAndLevel() {
            var session = new Session("StripChartViewContainer");
            var meas = (StripChartMeasurement)session.Measurement;
            for (int i = 0; i < 30; i++)
                meas.Acquire();
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Stop"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            Agilent.SA.Graph.StripChartGraph graph = ((StripChartViewContainer)session.Container).StripChartResultView.StripChartGraph;
            using (var bitmap = new System.Drawing.Bitmap(graph.Width, graph.Height))
                graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));

            float[] trace = ((SAListParameterArray<float>)session.Measurement.DataDictionary[Agilent.SA.Measurements.StripChart.NameStrings.DataTrace])[0].Value.ToArray();
            double x = -(trace.Length - 1 - System.Array.IndexOf(trace, trace.Max())) * ((ITimeParameter)session.Measurement.DataDictionary[Agilent.SA.Names.MeasTime]).Value;
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, marker.Mode);
            Assert.Equal(x, marker.X, 6);
            Assert.Equal(trace.Max(), marker.Y, 3);
            Assert.Equal(x.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " s", graph.MarkerReadOut.FirstLineText.Text);
            string level = graph.MarkerReadOut.SecondLineText.FormatedString;
            Assert.EndsWith("dBm", level);
            Assert.Equal(trace.Max(), double.Parse(level.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture), 2);
        }

        // IF monitor: Peak Search puts marker 1 on the carrier at the centre frequency; Marker Delta, then Next Peak, moves it
        // to a lower peak on its trace, and the readout reads its frequency and level from its reference left on the carrier.
        [Fact]
        public void IFMonitorNextPeakAfterDeltaReadsFromTheReferenceOnTheCarrier() {
            Session session = new Session("MonitorSpectrumViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Assert.Equal(100e6, ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerXValue"])[0].Value, 0);
            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();

            var graph = ((Agilent.SA.Measurements.IFMonitorSpectrum.MonitorSpectrumViewContainer)session.Container).IFSpecResultControl.SpectrumGraph;
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0], reference = graph.Markers[1];
            Assert.Equal(100e6, reference.X, 0);
            Assert.Equal(marker.TraceData.Data.Max(), reference.Y, 3);
            Assert.NotEqual(reference.X, marker.X);
            Assert.True(marker.Y < reference.Y);
            Assert.EndsWith((marker.Y - reference.Y).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB", graph.MarkerReadoutText);
            Assert.StartsWith("Mkr1 Δ2 ", graph.MarkerReadoutText);
        }

        // The strip chart: after Peak Search, Marker > Delta leaves marker 2 (its reference) on the peak, and Next Peak
        // moves marker 1 to a lower peak of the chart; the readout reads its time and level from marker 2.
        [Fact]
        public void StripChartDeltaNextPeakReadsFromTheReference() {
            var session = new Session("StripChartViewContainer");
            var meas = (StripChartMeasurement)session.Measurement;
            for (int i = 0; i < 30; i++)
                meas.Acquire();
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Stop"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();
            Agilent.SA.Graph.StripChartGraph graph = ((StripChartViewContainer)session.Container).StripChartResultView.StripChartGraph;
            using (var bitmap = new System.Drawing.Bitmap(graph.Width, graph.Height))
                graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));

            float[] trace = ((SAListParameterArray<float>)session.Measurement.DataDictionary[Agilent.SA.Measurements.StripChart.NameStrings.DataTrace])[0].Value.ToArray();
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0], reference = graph.Markers[1];
            Assert.Equal(trace.Max(), reference.Y, 3);
            Assert.True(marker.Y < reference.Y);
            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            Assert.Equal((marker.X - reference.X).ToString("F2", invariant) + " s", graph.MarkerReadOut.FirstLineText.Text);
            Assert.Equal((marker.Y - reference.Y).ToString("F2", invariant) + " dB", graph.MarkerReadOut.SecondLineText.Text);
        }

        // The monitor spectrum: after Peak Search, Marker > Delta leaves marker 2 (its reference) on the peak, and a
        // frequency entered for marker 1 is its offset from marker 2; the readout reads that offset and the level
        // difference, each with its unit once.
        [Fact]
        public void MonitorSpectrumDeltaReadsItsOffsetFromTheReference() {
            var session = new Session("MonitorSpecViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.Enter("1 GHz"));
            session.Container.Redraw();

            var graph = ((MonitorSpecViewContainer)session.Container).SpectrumResultControl.SpectralGraph;
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0], reference = graph.Markers[1];
            Assert.Equal(graph.Traces[0].Data.Max(), reference.Y, 3);
            Assert.Equal(1e9, marker.X - reference.X, 0);
            Assert.Equal(1e9, graph.MarkerReadOut.FirstLineText.Value, 0);
            Assert.Equal((marker.Y - reference.Y).ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // The disturbance analyzer: during a run, Peak Search puts marker 1 on the click and the readout reads its time;
        // after Marker > Delta (marker 2 left on the click) a time entered for marker 1 reads from marker 2, in s and dB.
        [Fact]
        public void DisturbanceAnalyzerDeltaReadsFromTheReferenceOnTheClick() {
            var session = new Session("DanViewContainer");
            var meas = (Agilent.SA.Measurements.DisturbanceAnalyzer.DanMeasurement)session.Measurement;
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Start"));
            for (int i = 0; i < 30; i++)
                meas.Acquire();
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.Enter("0.5 s"));
            session.Container.Redraw();
            Agilent.SA.Graph.DanGraph graph = ((Agilent.SA.Measurements.DisturbanceAnalyzer.DanViewContainer)session.Container).DanResultView.DanGraph;
            using (var bitmap = new System.Drawing.Bitmap(graph.Width, graph.Height))
                graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));

            float[] trace = ((SAListParameterArray<float>)meas.DataDictionary[Agilent.SA.Measurements.DisturbanceAnalyzer.NameStrings.DataTrace])[0].Value.ToArray();
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0], reference = graph.Markers[1];
            Assert.Equal(trace.Max(), reference.Y, 3);
            Assert.Equal(0.5, marker.X, 6);
            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            Assert.Equal((marker.X - reference.X).ToString("F2", invariant) + " s", graph.MarkerReadOut.FirstLineText.Text);
            Assert.Equal((marker.Y - reference.Y).ToString("F2", invariant) + " dB", graph.MarkerReadOut.SecondLineText.Text);
        }

        // The Bluetooth in-band emission screen: Peak Search reads the level of the spectrum's highest point; Marker Delta
        // leaves marker 2 there and Next Peak moves marker 1 to a lower peak, its readout the level difference in dB.
        [Fact]
        public void InBandEmissionDeltaNextPeakReadsFromTheReference() {
            var session = new Session("IbemMeasViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            var graph = ((Agilent.SA.Measurements.IbemMeasurement.IbemMeasViewContainer)session.Container).RfSpectrumControl.Graph;
            session.Container.Redraw();
            Assert.Equal(graph.Markers[0].Y, ((IDoubleParameterArray)d["MarkerYValue"])[0].Value, 3);
            Assert.Equal(((SAListParameter<float>)d["SpectrumTrace"]).Value.ToArray().Max(), graph.Markers[0].Y, 3);

            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0], reference = graph.Markers[1];
            Assert.True(marker.Y < reference.Y);
            Assert.Equal(marker.Y - reference.Y, ((IDoubleParameterArray)d["MarkerYValue"])[0].Value, 3);
            Assert.EndsWith("dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // The frequency scan: Peak Search puts marker 1 on the carrier at the meters' frequency; after Marker > Delta,
        // Next Peak moves it to a lower peak of the scan, its readout from marker 2 left on the carrier.
        [Fact]
        public void FrequencyScanDeltaNextPeakReadsFromTheCarrier() {
            var session = new Session("FreqScanViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Assert.InRange(((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerXValue"])[0].Value, 99e6, 101e6);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();

            var graph = ((Agilent.SA.Measurements.FrequencyScan.FreqScanViewContainer)session.Container).FSGraphView.FreqScanGraph;
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0], reference = graph.Markers[1];
            Assert.Equal(marker.TraceData.Data.Where(v => !double.IsNaN(v)).Max(), reference.Y, 3);
            Assert.True(marker.Y < reference.Y - 20);
            Assert.EndsWith((marker.Y - reference.Y).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB", graph.MarkerReadoutText);
        }

        // The frequency scan's Meas Setup: the Detectors key, disabled while a scan runs, opens again once it stops.
        [Fact]
        public void FrequencyScanDetectorsKeyOpensOnceTheScanStops() {
            var session = new Session("FreqScanViewContainer");
            var scanStopped = (IBooleanParameter)session.Measurement.DataDictionary["IsScanStopped"];
            session.PressHardKey("MeasSetup");
            scanStopped.Value = false;
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Detectors").Enabled);

            scanStopped.Value = true;

            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "Detectors").Enabled);
        }

        // The frequency scan's Sweep Control: while the search part of the sequence still runs, the key reads Stop.
        [Fact]
        public void FrequencyScanStartStopReadsStopWhileTheSearchRuns() {
            var session = new Session("FreqScanViewContainer");
            session.PressHardKey("Sweep");

            ((IBooleanParameter)session.Measurement.DataDictionary["IsSearchStopped"]).Value = false;

            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Stop");
        }

        // The frequency scan's trace detector menu: a detector chosen after another trace is selected goes to that trace.
        [Fact]
        public void FrequencyScanDetectorGoesToTheTraceSelectedSinceTheMenuOpened() {
            var session = new Session("FreqScanViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            var detector = (IEnumParameterArray)d["Detector"];
            object first = detector[0].Value;
            session.PressHardKey("Trace");
            Assert.True(session.PressSoftKey("Detector"));

            ((IIntParameter)d["SelectedTrace"]).Value = 2;
            Assert.True(session.PressSoftKey("Quasi Peak"));

            Assert.Equal(Agilent.SA.Types.Detector.QuasiPeak, detector[1].Value);
            Assert.Equal(first, detector[0].Value);
        }

        // The log plot: after Peak Search, Marker > Delta turns marker 2 on at the peak, and an offset entered for marker 1
        // puts it that far from marker 2, its value the level difference from it.
        [Fact]
        public void LogPlotDeltaReadsFromTheReferenceAtThePeak() {
            var session = new Session("LogPlotViewContainer");
            var meas = (Agilent.SA.Measurements.LogPlot.LogPlotMeasurement)session.Measurement;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            double peak = meas.MarkerDataHandler.GetMarkerAbsXPosition(0);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.Enter("1 kHz"));

            Agilent.SA.Measurements.LogPlot.LogPlotMarkerDataHandler markers = meas.MarkerDataHandler;
            Assert.True(markers.MarkerStateDataArray[1].Value);
            Assert.Equal(peak, markers.GetMarkerAbsXPosition(1));
            Assert.Equal(peak + 1e3, markers.GetMarkerAbsXPosition(0), 6);
            Assert.Equal(markers.GetMarkerAbsYPosition(0) - markers.GetMarkerAbsYPosition(1), ((IDoubleParameterArray)meas.DataDictionary["MarkerYValue"])[0].Value, 6);
        }

        // The multi-carrier monitor's sweep holds the carrier table's carriers: Peak Search puts marker 1 within them.
        [Fact]
        public void MultiCarrierMonitorPeakSearchFindsTheCarriers() {
            var session = new Session("McMonitorSpecViewContainer");
            var meas = (McMonitorSpectrum)session.Measurement;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");

            double x = meas.MarkerDataHandler.GetMarkerAbsXPosition(0), step = meas.ResultTraceHolders[0].Span / 1000;
            Assert.InRange(x, meas.CarrierFreq(0) - meas.CarrierBW(0) / 2 - step, meas.CarrierFreq(1) + meas.CarrierBW(1) / 2 + step);
        }
    }
}
