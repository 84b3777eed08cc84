using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.Wimax;
using Agilent.SA.Measurements.WlanDsss;
using Agilent.SA.Measurements.WlanOfdm;
using System.Linq;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The WLAN OFDM, WLAN DSSS and WiMAX demodulation screens and their menus, opened and
    /// driven the way the start (host/) opens and drives them.
    /// </summary>
    public class WlanWimaxTests {
        private static object Value(Session session, string name) {
            return ((IDataObject)session.Measurement.DataDictionary[name]).Value;
        }

        private static string TraceData(Session session, int trace) {
            return ((IStringParameter)session.Measurement.DataDictionary[TraceStateFactory.KeyTrc(NameStringTrace.DataName, trace, "")]).Value;
        }

        [Fact]
        public void WlanOfdmPresetToStandardKeySetsTheStandard() {
            Session session = new Session("WlanOfdmMeasViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Preset Std"));
            Assert.True(session.PressSoftKey("Hiperlan"));

            Assert.Equal(OfdmStandards.Hiperlan, Value(session, NameStringWlanOfdm.PresetToStandard));
            Assert.Equal(OfdmStandards.Hiperlan, Value(session, NameStringWlanOfdm.Standard));
        }

        [Fact]
        public void WlanEvmCenterFreqEntrySetsTheMeasurementsCenterFrequency() {
            Session session = new Session("Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer");
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("2.437 GHz");

            Assert.Equal(2.437e9, (double)Value(session, "Center Frequency"), 0);
        }

        [Fact]
        public void WlanEvmMimoCenterFreqEntrySetsTheMeasurementsCenterFrequency() {
            Session session = new Session("WLANEvmMimoViewContainer");
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("5.2 GHz");

            Assert.Equal(5.2e9, (double)Value(session, "Center Frequency"), 0);
        }

        [Fact]
        public void WlanEvmMimoTraceStreamEntrySetsTheSelectedTracesStream() {
            Session session = new Session("WLANEvmMimoViewContainer");
            ((IEnumParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect]).Value = Agilent.SA.Measurements.WlanEvm.ViewSelect.EVM;
            session.PressHardKey("Trace");
            Assert.True(session.PressSoftKey("Stream"));
            session.Enter("2");

            Assert.Equal(2, ((IIntParameterArray)session.Measurement.DataDictionary["WLAN_EVM_Mimo_CurrViewStrmArray"])[0].Value);
        }

        [Fact]
        public void CombinedWlanRfEnvelopeKeyShowsTheEnvelopeView() {
            Session session = new Session("CWlanViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));

            Assert.Equal(Agilent.SA.Measurements.CombinedWlan.ViewSelect.RfEnvelope, Value(session, "View Selection"));
            Assert.IsType<Agilent.SA.Measurements.CombinedWlan.CWlanRfEnvelopeView>(session.Container.CurrentView);
        }

        [Fact]
        public void CombinedFixedWimaxParamListEntrySetsTheSelectedRowsSetting() {
            Session session = new Session("CFWimaxViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Param List"));
            session.Enter("3");

            Assert.Equal(3, Value(session, "BurstCount"));
        }

        [Fact]
        public void WlanFlexibleCaptureParameterListEntrySetsTheSelectedRowsSetting() {
            Session session = new Session("FlexibleCaptureWlanMeasViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Parameter List"));
            session.Enter("-5 dBm");

            Assert.Equal(-5.0, (double)Value(session, "Power Upper Limit"), 6);
        }

        [Fact]
        public void WlanDsssSearchLengthEntrySetsTheMeasurementsSearchLength() {
            Session session = new Session("WlanDsssMeasViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Time"));
            Assert.True(session.PressSoftKey("Search Len"));
            session.Enter("1 ms");

            Assert.Equal(1e-3, (double)Value(session, NameStringWlanDsss.SearchLen), 9);
        }

        [Fact]
        public void WimaxPilotsKeySelectsThePilotsAndTheSetupKeyShowsThem() {
            Session session = new Session("WimaxMeasViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Subcarriers"));
            Assert.True(session.PressSoftKey("Pilots"));

            Assert.Equal(WimaxSubCarrierSet.Pilots, Value(session, NameStringDemodWMAN.SubCarrierSet));
            session.PressHardKey("MeasSetup");
            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Subcarriers" && k.StateText == "Pilots");
        }

        [Fact]
        public void WlanPvTFilterTypeMenuSetsTheFilterType() {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer");
            session.PressHardKey("BW");
            Assert.True(session.PressSoftKey("Filter Type"));
            Assert.True(session.PressSoftKey("Flattop"));

            Assert.Equal("Flattop", Value(session, "PVT_IFFilterType").ToString());
            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Filter Type" && k.StateText == "Flattop");
        }

        // With max hold on, the marker trace menu puts the selected marker on the max hold trace.
        [Fact]
        public void WlanPvTMarkerTraceMenuPutsTheMarkerOnTheMaxHoldTrace() {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer");
            ((IBooleanParameter)session.Measurement.DataDictionary["PVT_MaxHoldState"]).Value = true;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("Max Hold RF Envelope"));

            Assert.Equal(Agilent.SA.Measurements.MarkerTraceType.MaxHold, ((IEnumParameterArray)session.Measurement.DataDictionary["MarkerTraceEnum"])[0].Value);
        }

        // The WLAN measurement bar names the radio standard the measurement follows, and follows its changes.
        [Fact]
        public void WlanMeasBarShowsTheRadioStandard() {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer");
            string before = session.Container.MeasurementBar.CellE2;
            ((IEnumParameter)session.Measurement.DataDictionary["WLANRadioStd"]).Value = Agilent.SA.Types.WLANRadioStandard.Ofdm11ac80MHz;

            Assert.StartsWith("Radio: IEEE", before);
            Assert.StartsWith("Radio: Ofdm", session.Container.MeasurementBar.CellE2);
        }

        // The X scale keys follow the view shown: the burst view's time axis, or the rise and fall one's.
        [Theory]
        [InlineData("Burst", "25 us")]
        [InlineData("Rise && Fall", "1 us")]
        public void WlanPvTXScaleKeysFollowTheViewShown(string view, string scalePerDiv) {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey(view));
            session.PressHardKey("Span");

            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Scale Per Div" && k.StateText == scalePerDiv);
        }

        // The preset-view parameter's members are read as the screen's own view presets, so each
        // value chosen on the parameter lays out that preset's results.
        [Theory]
        [InlineData("WlanOfdmMeasViewContainer", NameStringWlanOfdm.PresetView, 2, "Spectrum1", "CCDF1")]
        [InlineData("WlanOfdmMeasViewContainer", NameStringWlanOfdm.PresetView, 3, "Error Vector Spectrum1", "Common Pilot Error1")]
        [InlineData("WlanDsssMeasViewContainer", NameStringWlanDsss.PresetView, 3, "Error Vector Time1", "IQ Phase Error1")]
        [InlineData("WimaxMeasViewContainer", NameStringDemodWMAN.PresetView, 1, "Error Vector Spectrum1", "No Data")]
        public void PresetViewValueLaysOutThatPresetsResults(string container, string presetView, int preset, string first, string fourth) {
            Session session = new Session(container);
            ((IEnumParameter)session.Measurement.DataDictionary[presetView]).Value = preset;

            Assert.Equal(first, TraceData(session, 1));
            Assert.Equal(fourth, TraceData(session, 4));
        }

        private static float[] Bits(params (int start, int length, int value)[] fields) {
            float[] bits = new float[72];
            foreach (var f in fields)
                for (int b = 0; b < f.length; b++)
                    bits[f.start + b] = (f.value >> b) & 1;
            return bits;
        }

        // The VHT signal field view shows what the decoder reads from the demodulated bits: a group ID
        // other than 0 and 63 is a multi-user packet, whose SIG-B carries a length and an MCS.
        [Theory]
        [InlineData(0, "3", "9", "---")]
        [InlineData(5, "2", "9", "4")]
        public void VhtSignalFieldsDecodeFromTheDemodulatedBits(int groupId, string nsts, string sigAMcs, string sigBMcs) {
            float[] bits = Bits((4, 6, groupId), (10, 3, 2), (28, 4, 9), (48 + 16, 4, 4));
            var sigA = Agilent.SA.Measurements.WlanEvm.Utilities.DecodeVhtSigA(bits, null);
            var sigB = Agilent.SA.Measurements.WlanEvm.Utilities.DecodeVhtSigB(bits, sigA.IsMu, null);

            Assert.Equal(groupId != 0, sigA.IsMu);
            Assert.Equal(groupId.ToString(), sigA.GroupId);
            Assert.Equal(nsts, sigA.Nsts);
            Assert.Equal(sigAMcs, sigA.Mcs);
            Assert.Equal(sigBMcs, sigB.Mcs);
        }

        [Fact]
        public void SignalFieldsPastTheDemodulatedBitsStayUndecoded() {
            var sigA = Agilent.SA.Measurements.WlanEvm.Utilities.DecodeHESuAndExtendedRangeSuSigA(new float[20], null);

            Assert.Equal("0", sigA.Mcs);
            Assert.Equal("---", sigA.Crc);
            Assert.Equal("---", sigA.Tail);
        }

        [Theory]
        [InlineData(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.BurstMapSelection.CustomMap, "Manual")]
        [InlineData(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.BurstMapSelection.AutoDetection, "")]
        public void WimaxBurstMapSettingsFollowTheMapSelection(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.BurstMapSelection selection, string prefix) {
            DataDictionary d = new DataDictionary("WimaxOfdma");
            d["SetupBurstMapSelect"] = new EnumParameter("SetupBurstMapSelect", typeof(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.BurstMapSelection), selection);
            Assert.Equal(prefix, Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.Utilities.GetAutoManPrefix(d));
        }

        // The flexible capture screen opens on the result table; View/Display's RF Envelope shows the
        // envelope view, where the Marker key turns the selected marker on.
        [Fact]
        public void FlexCapRfEnvelopeKeySwitchesTheViewAndMarkerKeyTurnsTheMarkerOn() {
            Session session = new Session("FlexibleCaptureMeasViewContainer");
            var container = (Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexibleCaptureMeasViewContainer)session.Container;
            Assert.Same(container.ResultTableView, container.CurrentView);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));
            Assert.Same(container.RFEnvelopeView, container.CurrentView);
            session.PressHardKey("Marker");
            Assert.True(((IBooleanParameterArray)session.Measurement.DataDictionary["MarkerState"])[0].Value);
        }

        // On the RF envelope, a marker turned off and on again as a normal marker is drawn again, as a normal marker.
        [Fact]
        public void FlexCapMarkerTurnedOffAndOnAgainIsDrawnAsANormalMarker() {
            Session session = new Session("FlexibleCaptureMeasViewContainer");
            var container = (Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexibleCaptureMeasViewContainer)session.Container;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Off"));
            session.Container.Redraw();
            Assert.True(session.PressSoftKey("Normal"));
            session.Container.Redraw();

            Assert.Equal(Agilent.SA.Graph.MarkerMode.Normal, container.RFEnvelopeView.RFEnvelopeControl.RFEnvelopeGraph.Markers[0].Mode);
        }

        // With the sequencer's cooperation at None the analysis step keys unlock, but a single step can't be deleted.
        [Fact]
        public void FlexCapAnalysisStepSetupKeepsTheLastStepUndeletable() {
            Session session = new Session("FlexibleCaptureMeasViewContainer");
            ((IEnumParameter)session.Measurement.DataDictionary["List Seq Active Cooperation type"]).Value = Agilent.SA.Types.ListSequencerCooperationType.None;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Acquisition Setup"));
            Assert.True(session.PressSoftKey("Analysis Step Setup"));

            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "Insert Before Analysis Step").Enabled);
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Delete Analysis Step").Enabled);
        }

        // The analysis step's Measurement Bit Map menu: MIMO EVM opens a page of its own, after the page of QPSK EVM.
        [Fact]
        public void FlexCapMeasurementBitMapPutsMimoEvmOnItsOwnPage() {
            Session session = new Session("FlexibleCaptureMeasViewContainer");
            ((IEnumParameter)session.Measurement.DataDictionary["List Seq Active Cooperation type"]).Value = Agilent.SA.Types.ListSequencerCooperationType.None;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Acquisition Setup"));
            Assert.True(session.PressSoftKey("Analysis Step Setup"));
            Assert.True(session.PressSoftKey("Measurement Bit Map"));

            Assert.Contains(session.Panel.PageInfoList(3).Keys, k => k.Label == "Qpsk Evm");
            Assert.DoesNotContain(session.Panel.PageInfoList(3).Keys, k => k.Label == "Mimo Evm");
            Assert.Contains(session.Panel.PageInfoList(4).Keys, k => k.Label == "Mimo Evm");
        }

        // The in-band spurious screen opens as the start opens it (the application's view on screen), its bar made
        // before the gate cell it writes; the Sweep menu's Gate key turns the gate on and the bar shows it.
        [Fact]
        public void WlanIbspGateKeyShowsTheGateInTheBar() {
            Session session = new Session("Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasViewContainer", true);
            System.Windows.Forms.Application.DoEvents();
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Gate"));
            Assert.True(session.PressSoftKey("Gate"));
            System.Windows.Forms.Application.DoEvents();

            Assert.True((bool)Value(session, "GateState"));
            Assert.Equal("Gate: LO", session.Container.MeasurementBar.CellA1);
        }

        // The WiMAX OFDMA modulation analysis screen's Zone Map view draws the map detected from the settings:
        // Meas Setup's Subchannel Group Bitmask turning group 2 off takes its subchannels (10 to 15 of 1024
        // points' 30) out of the zone's bursts, and the data burst list keeps a row a burst.
        [Fact]
        public void WimaxOfdmaSubchannelGroupTurnedOffLeavesTheZoneMapsBursts() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            var container = (Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisViewContainer)session.Container;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Zone && Data Burst Info"));
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Subchannel Group Bitmask"));
            Assert.Contains(10, ((IListParameter)session.Measurement.DataDictionary["MapBurstSubchannelList"]).Value.ToArray<int>());
            Assert.True(session.PressSoftKey("Group 2"));
            Assert.DoesNotContain(10, ((IListParameter)session.Measurement.DataDictionary["MapBurstSubchannelList"]).Value.ToArray<int>());
            container.Redraw();
            Assert.Equal(3, container.ZoneBurstMapView.DataBurstListControl.DataBurstGridDisplay.DataBurstGridView.Rows.Count);
        }

        // The WiMAX OFDMA modulation analysis screen opens as the start opens it, measuring a signal with a -40 dB
        // modulation error; 60 dB attenuation raises the receiver noise over it (RCE about -25 dB): the RMS RCE rises and the differential flatness limit test fails,
        // which the bar shows.
        [Fact]
        public void WimaxOfdmaAttenuationRaisesTheRceAndFailsTheFlatnessLimit() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            double quiet = (double)Value(session, "ResRmsRceAvg");
            session.Container.Redraw();
            Assert.Equal("PASS", session.Container.MeasurementBar.CellAB);

            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Attenuation"));
            Assert.True(session.PressSoftKey("Single Attenuation"));
            session.Enter("60");
            session.Container.Redraw();

            Assert.True((double)Value(session, "ResRmsRceAvg") > quiet + 10);
            Assert.Equal(Agilent.SA.Types.LimitTestResult.Fail, Value(session, "LimitTestSpecFlatDiffMax"));
            Assert.Equal("FAIL", session.Container.MeasurementBar.CellAB);
        }

        // The WiMAX OFDMA screen's Amplitude key binds the scale of the view shown: on the spectral flatness view a
        // scale entered is the absolute flatness graph's, and the reference position key steps to the centre, five
        // divisions from the top (the number the graphs read).
        [Fact]
        public void WimaxOfdmaFlatnessAmplitudeKeysSetTheFlatnessGraphsScale() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Spectral Flatness"));
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Scale Per Div"));
            session.Enter("3");
            Assert.True(session.PressSoftKey("Reference Position"));

            Assert.Equal(3.0, (double)Value(session, "YScaleDivAbsoluteFlatness"), 6);
            Assert.Equal(5, (int)Value(session, "YRefPositionAbsoluteFlatness"));
            // Closed, so that its draw timer does not draw on the next tests' message loops.
            session.Container.Dispose();
        }

        // The WiMAX OFDMA power vs time graph, set up with the reference at the bottom of the screen, runs ten divisions
        // up from the reference level; at the top, ten divisions down from it.
        [Theory]
        [InlineData(Agilent.SA.Measurements.YRefPosition.bottomOfScreen, 0.0)]
        [InlineData(Agilent.SA.Measurements.YRefPosition.topOfScreen, -10.0)]
        public void WimaxOfdmaPowerVsTimeGraphPutsTheReferenceAtTheChosenEdge(Agilent.SA.Measurements.YRefPosition position, double bottomInDivisions) {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            var control = ((Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisViewContainer)session.Container).OfdmaSpectrumResultView.WaveformResultControl;
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IEnumParameterArray)d["YRefPositionAbsolutePowerVsTimeSpectrum"])[0].Value = position;
            control.ParentMeas = session.Measurement;

            double reference = ((IAmplitudeParameterArray)d["YRefValueAbsolutePowerVsTimeSpectrum"])[0].Value;
            double perDiv = ((IRelativeAmplitudeParameterArray)d["YScaleDivAbsolutePowerVsTimeSpectrum"])[0].Value;
            Assert.Equal(reference + bottomInDivisions * perDiv, control.TimeDomainGraph.YBottom, 6);
            Assert.Equal(reference + (bottomInDivisions + 10) * perDiv, control.TimeDomainGraph.YTop, 6);
            session.Container.Dispose();
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control) {
            foreach (System.Windows.Forms.Control child in control.Controls) {
                yield return child;
                foreach (System.Windows.Forms.Control inner in Descendants(child)) yield return inner;
            }
        }

        // Each View/Display key of the WLAN EVM screen shows its container's view, drawn from the
        // measurement (OFDM EVM: EVM by subcarrier, one point a subcarrier).
        [Fact]
        public void WlanEvmViewKeysShowTheirViews() {
            Session session = new Session("Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer");
            foreach (var key in new[] { System.Tuple.Create("Numeric Results", typeof(Agilent.SA.Measurements.WlanEvm.WlanNumericResultView)),
                System.Tuple.Create("Preamble Freq Error", typeof(Agilent.SA.Measurements.WlanEvm.OfdmPreFreqErrView)),
                System.Tuple.Create("Demod Bits", typeof(Agilent.SA.Measurements.WlanEvm.WlanDemodBitsView)),
                System.Tuple.Create("OFDM EVM", typeof(Agilent.SA.Measurements.WlanEvm.WlanOFDMQuadView)) }) {
                session.PressHardKey("ViewDisplay");
                Assert.True(session.PressSoftKey(key.Item1));
                session.Container.Redraw();
                System.Windows.Forms.Application.DoEvents();
                Assert.IsType(key.Item2, session.Container.CurrentView);
            }
            var quad = (Agilent.SA.Measurements.WlanEvm.WlanOFDMQuadView)session.Container.CurrentView;
            Assert.Equal((int)Value(session, "TotalSubCarrierNum"), quad.CarrierEVMGraph.ErrorVsCarrGraph.Traces[0].Data.Length);
        }

        // A view chosen while the WLAN EVM X or Y scale menu is shown (the screen switches views in a queued
        // call) binds the menu to that view's focused window, and its later focus changes rebind it (metric: no keys).
        [Theory]
        [InlineData("Span")]
        [InlineData("Amplitude")]
        public void WlanEvmScaleMenuFollowsTheFocusedWindowOfANewlyChosenView(string hardKey) {
            Session session = new Session("Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer", true);
            session.PressHardKey(hardKey);
            ((IEnumParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect]).Value = Agilent.SA.Measurements.WlanEvm.ViewSelect.UnusedTone;
            System.Windows.Forms.Application.DoEvents();
            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Ref Value");

            session.Container.CurrentView.SelectedWindow = 2;
            Assert.DoesNotContain(session.Panel.VisibleKeys, k => k.Label == "Ref Value");
        }

        // The WLAN EVM Meas Setup menu holds one 11ax Specific Setup key in 11ax; leaving 11ax for DSSS takes
        // it out and gives the Filter key back.
        [Fact]
        public void WlanEvmMeasSetupShowsThe11axKeyOnlyIn11ax() {
            Session session = new Session("Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer");
            IEnumParameter standard = (IEnumParameter)session.Measurement.DataDictionary["WLANRadioStd"];
            standard.Value = Agilent.SA.Types.WLANRadioStandard.A11ax_HE20MHz;
            session.PressHardKey("MeasSetup");
            Assert.Single(session.Panel.VisibleKeys, k => k.Label == "11ax Specific Setup");

            standard.Value = Agilent.SA.Types.WLANRadioStandard.DSSS1ChipHalfBPSK;
            Assert.DoesNotContain(session.Panel.VisibleKeys, k => k.Label == "11ax Specific Setup");
            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Filter");
        }

        // Each trace view key of the WLAN MIMO screen (SEM Summary once FFT SEM is on) shows its
        // layout, each window drawing its stream's or channel's trace.
        [Fact]
        public void WlanEvmMimoTraceViewKeysShowTheirLayouts() {
            Session session = new Session("WLANEvmMimoViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Advanced"));
            Assert.True(session.PressSoftKey("FFT SEM Enable"));
            foreach (var key in new[] { System.Tuple.Create("Frequency Response", "WlanFreqRespLayout"),
                System.Tuple.Create("Stream EVM Vs Carrier", "WlanMimo2x2EvmVsCarrierLayout"), System.Tuple.Create("EVM Vs Symbol", "WlanMimo2x2EvmVsSymbolLayout"),
                System.Tuple.Create("Equalizer Impulse Response", "WlanEqImpRespLayout"), System.Tuple.Create("Spectral Flatness", "WlanMimo2x2FlatnessLayout"),
                System.Tuple.Create("SEM Summary", "WlanMimo2x2FftSemLayout") }) {
                session.PressHardKey("ViewDisplay");
                Assert.True(session.PressSoftKey(key.Item1));
                session.Container.Redraw();
                System.Windows.Forms.Application.DoEvents();
                Assert.Equal(key.Item2, session.Container.ActiveLayoutName);
                var windows = Descendants(session.Container.CurrentView).OfType<Agilent.SA.Measurements.WlanEvmMimo.WlanMimoTraceStrmXChXGraph>().ToArray();
                Assert.Equal(key.Item2.Contains("2x2") ? 2 : 4, windows.Length);
                foreach (var window in windows)
                    Assert.True(window.TraceStrmXChXGraph.Traces[0].Data.Length > 1, key.Item1);
            }
        }

        // Rise && Fall draws the burst's ramp up and ramp down within each graph's axes, from the
        // floor to the burst's power.
        [Fact]
        public void WlanPvTRiseAndFallGraphsDrawTheRampsWithinTheirAxes() {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise && Fall"));
            System.Windows.Forms.Application.DoEvents();
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            var view = ((Agilent.SA.Measurements.WlanPvT.PvTViewContainer)session.Container).RiseAndFallView;
            double on = (double)Value(session, "PVT_PowerOnStopLevel");
            foreach (Agilent.SA.Graph.DisplayBase graph in new Agilent.SA.Graph.DisplayBase[] { view.RiseGraph, view.FallGraph }) {
                var trace = graph.Traces[0];
                var shown = trace.Data.Where((y, i) => trace.StartX + i * trace.StepX >= graph.XStart && trace.StartX + i * trace.StepX <= graph.XStop).ToArray();
                Assert.Contains(on, shown.Select(y => System.Math.Round(y, 6)));
                Assert.InRange(on, graph.YBottom, graph.YTop);
                Assert.Contains(shown, y => y > graph.YBottom && y < on - 10);
            }
            session.Container.Dispose();
        }

        // On WLAN power vs time, Marker > Normal then Peak Search puts marker 1 on the burst's top.
        [Fact]
        public void WlanPvTPeakSearchPutsTheMarkerOnTheBurst() {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            var markers = ((Agilent.SA.Measurements.WlanPvT.WlanPvTMeasurement)session.Measurement).MarkerDataHandler;

            Assert.InRange(markers.GetMarkerAbsXPosition(0), (double)Value(session, "PVT_RampUpStop"), (double)Value(session, "PVT_RampDownStart"));
            Assert.Equal((double)Value(session, "PVT_PowerOnStopLevel"), markers.GetMarkerAbsYPosition(0), 6);
        }

        // The burst view draws the envelope at the acquisition's sample interval from the start, not with a
        // zero time step until the interval changes.
        [Fact]
        public void WlanPvTEnvelopeIsDrawnAtTheSampleIntervalFromTheStart() {
            Session session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer", true);
            System.Windows.Forms.Application.DoEvents();
            session.Container.Redraw();
            var trace = ((Agilent.SA.Measurements.WlanPvT.PvTViewContainer)session.Container).RfEnvelopeView.RfEnvelopeGraph.Traces[0];

            Assert.Equal((double)Value(session, "PVT_ActualSampleInterval"), trace.StepX, 12);
            session.Container.Dispose();
        }

        // A WLAN in-band spurious marker moved onto the spectrum stands at its stored point's frequency, a
        // span per trace point from the start (not a span per RBW).
        [Fact]
        public void WlanIbspMarkerMovedToTheSpectrumStandsAtItsPoint() {
            Session session = new Session("Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IDoubleParameterArray)d["MarkerAbsX"])[0].Value = 500;
            var traces = (IEnumParameterArray)d["MarkerTraceEnum"];
            traces[0].Value = Agilent.SA.Measurements.WlanIbspMeasurement.MarkerTrace.RfEnvelope;
            traces[0].Value = Agilent.SA.Measurements.WlanIbspMeasurement.MarkerTrace.RfSpectrum;
            double start = (double)Value(session, "StartFrequency"), span = (double)Value(session, "StopFrequency") - start;

            Assert.Equal(start + span / ((SAListParameter<float>)d["SpectrumTrace"]).Value.Length * 500, ((IDoubleParameterArray)d["MarkerXValue"])[0].Value, 0);
        }

        // The MIMO stream results summary shows each stream's RMS EVM as measured (the error its traces show), not 0.
        [Fact]
        public void WlanEvmMimoStreamSummaryShowsEachStreamsMeasuredEvm() {
            Session session = new Session("WLANEvmMimoViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Stream Results Summary"));
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            var grid = Descendants(session.Container.CurrentView).OfType<Agilent.SA.Graph.EvmMaxAvgResultsMimo>().Single();
            var rms = (IParameterArray)session.Measurement.DataDictionary["RmsEvmAvgArray"];

            Assert.InRange((double)rms[0].Value, 0.01, 100);
            Assert.Equal(rms[0].FormattedValue, grid[0, 0, false].Text);
        }

        // On WLAN EVM, Marker > Normal then Peak Search puts marker 1 on the measured symbol farthest out on the
        // constellation, drawn there and read out with its I and Q.
        [Fact]
        public void WlanEvmPeakSearchPutsTheMarkerOnTheHighestMeasuredSymbol() {
            Session session = new Session("Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            float[] i = (float[])((SAListParameter<float>)session.Measurement.DataDictionary["IPolarV"]).Value;
            float[] q = (float[])((SAListParameter<float>)session.Measurement.DataDictionary["QPolarV"]).Value;
            int peak = Enumerable.Range(0, i.Length).OrderByDescending(k => i[k] * i[k] + q[k] * q[k]).First();
            var graph = ((Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer)session.Container).WlanPolarView.PolarGraphResultControl.PolarGraph;

            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[0].Mode);
            Assert.Equal(i[peak], graph.Markers[0].X, 5);
            Assert.Equal(q[peak], graph.Markers[0].Y, 5);
            Assert.Equal("I: " + ((double)i[peak]).ToString("F5"), graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // On WiMAX OFDMA modulation analysis, Marker > Normal then Peak Search puts marker 1 on the measured
        // symbol farthest out on the I/Q polar view, drawn there and read out with its symbol, I and Q.
        [Fact]
        public void WimaxOfdmaPeakSearchPutsTheMarkerOnTheHighestMeasuredSymbol() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            float[] iq = (float[])((SAListParameter<float>)session.Measurement.DataDictionary["ResIqMeas"]).Value;
            int peak = Enumerable.Range(0, iq.Length / 2).OrderByDescending(k => iq[2 * k] * iq[2 * k] + iq[2 * k + 1] * iq[2 * k + 1]).First();
            var graph = ((Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisViewContainer)session.Container).IqMeasuredPolarView.PolarResultControl.PolarGraph;

            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[0].Mode);
            Assert.Equal(iq[2 * peak], graph.Markers[0].X, 5);
            Assert.Equal(iq[2 * peak + 1], graph.Markers[0].Y, 5);
            Assert.Equal("Mkr1 " + peak.ToString("F5"), graph.MarkerReadOut.FirstLineText.FormatedString);
        }

        // The WiMAX OFDMA Marker Trace menu shows every trace of its group: Symbol Power Vector Symbol puts marker 1
        // on the symbol power trace.
        [Fact]
        public void WimaxOfdmaMarkerTraceMenuPutsTheMarkerOnTheSymbolPowerTrace() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("Symbol Power Vector Symbol"));

            Assert.Equal(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.MarkerTrace.PowerVsSymbol,
                ((IEnumParameterArray)session.Measurement.DataDictionary["MarkerTraceEnum"])[0].Value);
        }

        // A 64-QAM burst of the WiMAX OFDMA map is drawn on the burst map as 64-QAM.
        [Fact]
        public void WimaxOfdmaBurstMapShowsA64QamBurstAs64Qam() {
            Assert.Equal(Agilent.SA.Graph.WiMaxOfdmaEnums.DataModFmt.Qam64,
                Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.OfdmaBurstMapViewHelpers.PutDataModFmt(Agilent.SA.Measurements.VsaOFDMADataToneModFmt.Qam64));
        }

        // The WLAN in-band spurious screen: Marker > Normal, then Peak Search, draws marker 1 on the spectrum's highest
        // point; Marker Delta puts marker 2 there, and Next Peak moves marker 1 to the next lower peak, read against it.
        [Fact]
        public void WlanIbspPeakSearchDrawsMarkerOneOnTheSpectrumPeakAndDeltaReadsAgainstIt() {
            Session session = new Session("Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            var graph = ((Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasViewContainer)session.Container).RfSpectrumControl.Graph;
            using (var bitmap = new System.Drawing.Bitmap(graph.Width, graph.Height))
                graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
            float[] trace = ((SAListParameter<float>)session.Measurement.DataDictionary["SpectrumTrace"]).Value;
            double start = (double)Value(session, "StartFrequency"), stop = (double)Value(session, "StopFrequency");
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Normal, marker.Mode);
            Assert.Equal(start + (stop - start) * System.Array.IndexOf(trace, trace.Max()) / (trace.Length - 1), marker.X, 0);
            Assert.Equal(trace.Max(), marker.Y, 3);

            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();
            var y = (IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"];
            Assert.Equal(trace.Max(), graph.Markers[1].Y, 3);
            Assert.InRange(graph.Markers[0].Y, trace.Min(), trace.Max() - 1e-4);
            Assert.Equal(graph.Markers[0].Y - trace.Max(), y[0].Value, 3);
        }

        // On the MIMO EVM vs symbol view, Marker > Normal and Peak Search draw marker 1 (on Trace 1) on the
        // first stream's graph at the highest symbol, with that symbol and value in its readout.
        [Fact]
        public void WlanEvmMimoPeakSearchDrawsMarkerOneOnTheStreamsHighestSymbol() {
            Session session = new Session("WLANEvmMimoViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("EVM Vs Symbol"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            float[] trace = ((SAListParameterArray<float>)session.Measurement.DataDictionary["TraceStrmChListArray_EvmSymbol"])[0].Value;
            int peak = System.Array.IndexOf(trace, trace.Max());
            var graph = ((Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer)session.Container).EvmVsSymbolGraphResult[0].TraceStrmXChXGraph;
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[0].Mode);
            Assert.Equal(peak, graph.Markers[0].X);
            Assert.Equal(trace.Max(), graph.Markers[0].Y, 5);
            Assert.Equal("Mkr1 " + peak + " Symb Strm1", graph.MarkerReadOut.FirstLineText.FormatedString);
        }

        // On the MIMO EVM vs carrier view (2x2), a marker on Trace 2 is drawn on the second stream's graph,
        // at that stream's highest subcarrier.
        [Fact]
        public void WlanEvmMimoMarkerOnTraceTwoIsDrawnOnTheSecondStreamsGraph() {
            Session session = new Session("WLANEvmMimoViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Stream EVM Vs Carrier"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("Trace 2"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            float[] trace = ((SAListParameterArray<float>)session.Measurement.DataDictionary["TraceStrmChListArray_EvmCarrier"])[1].Value;
            var graphs = ((Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer)session.Container).EvmVsCarrierGraphResultStrm;
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Off, graphs[0].TraceStrmXChXGraph.Markers[0].Mode);
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graphs[1].TraceStrmXChXGraph.Markers[0].Mode);
            Assert.Equal(trace.Max(), graphs[1].TraceStrmXChXGraph.Markers[0].Y, 5);
        }

        // The MIMO channel matrix of an 80+80 4x4 signal shows segment 2 in its second window, a 4x4
        // grid (its placeholder pass ran over 8x8 cells and threw).
        [Fact]
        public void WlanEvmMimo80Plus80ChannelMatrixShowsTheSecondSegmentsMatrix() {
            Session session = new Session("WLANEvmMimoViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IEnumParameter)d["WLANRadioStd"]).Value = Agilent.SA.Types.WLANRadioStandard.Ofdm11ac80_80MHz;
            ((IEnumParameter)d[Agilent.SA.Measurements.WlanEvmMimo.NameStrings.MimoType]).Value = Agilent.SA.Types.WlanMimoType.Mimo4x4;
            d["ChanMatrixSeg2List"] = new SAListParameter<float>("ChanMatrixSeg2List") { Value = ((SAListParameter<float>)d["ChanMatrixList"]).Value };
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Channel Matrix"));
            session.Container.Redraw();
            var grid = (Agilent.SA.Graph.ChanMatrixResultDisplayRemote)((Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer)session.Container).ChannelMatrixMimoTextResultWin2.DefaultMetrics;
            Assert.Equal("1.00+j0.00", grid[3, 3].Text);
        }

        // The MIMO Meas Setup of an 11ax standard holds one 11ax Specific Setup key however often it
        // is shown or the standard changes (each time added one more); leaving 11ax for 802.11b takes it out and gives
        // the Filter key back.
        [Fact]
        public void WlanEvmMimoMeasSetupHoldsOne11axSetupKey() {
            Session session = new Session("WLANEvmMimoViewContainer");
            var standard = (IEnumParameter)session.Measurement.DataDictionary["WLANRadioStd"];
            standard.Value = Agilent.SA.Types.WLANRadioStandard.WLAN80211ax20;
            session.View.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer).Assembly.GetType("Agilent.SA.Measurements.WlanEvmMimo.WlanMimoEvmMeasSetupPanelInfo"), session.Container));
            standard.Value = Agilent.SA.Types.WLANRadioStandard.WLAN80211ax40;
            Assert.Single(session.Panel.Keys, k => k.Label.StartsWith("11ax"));

            standard.Value = Agilent.SA.Types.WLANRadioStandard.WLAN80211b;
            Assert.DoesNotContain(session.Panel.VisibleKeys, k => k.Label.StartsWith("11ax"));
            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Filter");
        }

        // On a 4-output analyzer the MIMO Type menu's 3x3 key turns off once the standard becomes 80+80
        // (it kept the state it was built with).
        [Fact]
        public void WlanEvmMimo3x3KeyTurnsOffFor80Plus80() {
            Session session = new Session("WLANEvmMimoViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            d["PlatformDatabase"] = new System.Collections.Hashtable((System.Collections.Hashtable)d["PlatformDatabase"]) { ["True Mimo DUT Outputs"] = 4 };
            session.View.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer).Assembly.GetType("Agilent.SA.Measurements.WlanEvmMimo.MimoTypePanelInfo")));
            Assert.True(session.Panel.Keys.Single(k => k.Label == "3x3").Enabled);
            ((IEnumParameter)d["WLANRadioStd"]).Value = Agilent.SA.Types.WLANRadioStandard.Ofdm11ac80_80MHz;
            Assert.False(session.Panel.Keys.Single(k => k.Label == "3x3").Enabled);
        }

        // The MIMO burst info shows the burst's format, its EVM and power as the numeric results give them,
        // and its L-SIG decoded (the format's data rate).
        [Fact]
        public void WlanEvmMimoBurstInfoShowsTheBurstsFormatEvmPowerAndLSig() {
            Session session = new Session("WLANEvmMimoViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Burst Info & HT-Sig Info"));
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            var container = (Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer)session.Container;
            var info = container.BurstInfoResult.WlanBurstInfoGraph;
            var row = info.DataBurstGridView.Rows[0].Cells;
            Assert.Equal("Legacy", info.Format_Display.Text);
            Assert.Equal(((double)Value(session, "RmsEvmAvg")).ToString("F2") + " dB", row["Agilent.SA.Graph.WlanBurstInfoGraph.Evm"].Value);
            Assert.Equal(((double)Value(session, "AvgBurstPowerAvg")).ToString("F2") + " dBm", row["Agilent.SA.Graph.WlanBurstInfoGraph.Power"].Value);
            Assert.Equal(Value(session, "ActuralDataRate").ToString(), container.HTLSigInfoResult.WlanHTLsigGraph.LDataRate_Display.Text);
        }

        // WiMAX OFDMA's Zone && Data Burst Info lists the base station's bursts, which the map draws: each
        // burst's symbols lie within the detected downlink zone (the stand-in named the base station BS apart from
        // Base, so the table listed the uplink zone's bursts past the zone's end).
        [Fact]
        public void WimaxOfdmaBurstTableListsTheBurstsOfTheMappedZone() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            var container = (Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisViewContainer)session.Container;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Zone && Data Burst Info"));
            container.Redraw();
            int start = (int)Value(session, "SetupZoneOffset"), end = start + (int)Value(session, "SetupZoneInterval");
            var rows = container.ZoneBurstMapView.DataBurstListControl.DataBurstGridDisplay.DataBurstGridView.Rows;
            Assert.Equal(3, rows.Count);
            foreach (System.Windows.Forms.DataGridViewRow row in rows) {
                int offset = System.Convert.ToInt32(row.Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.SymbolOffset"].Value);
                Assert.InRange(offset, start, end - 1);
                Assert.InRange(offset + System.Convert.ToInt32(row.Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.SymbolInterval"].Value), start + 1, end);
            }
        }
    
        // WiMAX OFDMA's burst table reads each burst's RCE as the screen's RMS RCE does, from the one signal
        // (the stand-in's table held a fixed -50 dB under an ideal signal's -75 dB).
        [Fact]
        public void WimaxOfdmaBurstTableRceAgreesWithTheRmsRce() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            var container = (Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisViewContainer)session.Container;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Zone && Data Burst Info"));
            container.Redraw();
            double rms = (double)Value(session, "ResRmsRceAvg");
            foreach (System.Windows.Forms.DataGridViewRow row in container.ZoneBurstMapView.DataBurstListControl.DataBurstGridDisplay.DataBurstGridView.Rows)
                Assert.InRange(System.Convert.ToDouble(row.Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.RceInDB"].Value), rms - 1, rms + 1);
        }

        // With the screen's window up (the view switch then waits on its queue), a view chosen while the Amplitude
        // menu is shown binds its keys, and a window focused in it rebinds them: Scale Per Div on the differential flatness
        // window sets that graph's scale.
        [Fact]
        public void WimaxOfdmaAmplitudeKeysFollowTheWindowFocusedInANewView() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer", true);
            session.PressHardKey("Amplitude");
            ((IEnumParameter)session.Measurement.DataDictionary["DispViewType"]).Value = Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.ViewType.SpectralFlatness;
            System.Windows.Forms.Application.DoEvents();
            session.Container.CurrentView.SelectedWindow = 2;
            Assert.True(session.PressSoftKey("Scale Per Div"));
            session.Enter("3");

            Assert.Equal(3.0, (double)Value(session, "YScaleDivDifferentialFlatness"), 6);
            session.Container.Dispose();
        }

        // A downlink zone that the map's STC list does not reach (a list shorter than the zone list) is listed
        // with no STC.
        [Fact]
        public void WimaxOfdmaZoneListShowsNoStcForAZonePastTheStcList() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            var container = (Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisViewContainer)session.Container;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Zone && Data Burst Info"));
            ((IDataObject)session.Measurement.DataDictionary["DemodOfdmaMap_DL_StcType"]).Value = new Agilent.SA.Measurements.VsaOFDMADownlinkZoneStcType[0];
            container.ZoneBurstMapView.DrawResults();

            var row = container.ZoneBurstMapView.ZoneListControl.DownlinkZoneListDisplay.ZoneListView.Items[0];
            Assert.Equal("#1", row.SubItems[0].Text);
            Assert.Equal("", row.SubItems[4].Text);
        }

        // The burst info hides its stream count under an 11ax standard and shows it again under 11n.
        [Fact]
        public void WlanEvmMimoBurstInfoShowsTheStreamCountAgainAfterAn11axStandard() {
            Session session = new Session("WLANEvmMimoViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Burst Info & HT-Sig Info"));
            var radio = (IEnumParameter)session.Measurement.DataDictionary["WLANRadioStd"];
            var container = (Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer)session.Container;
            foreach (var std in new[] { Agilent.SA.Types.WLANRadioStandard.Ofdm11ax20MHz, Agilent.SA.Types.WLANRadioStandard.Ofdm11n20MHz }) {
                radio.Value = std;
                System.Windows.Forms.Application.DoEvents();
                container.BurstInfoResult.DrawResults();
                Assert.Equal(std == Agilent.SA.Types.WLANRadioStandard.Ofdm11n20MHz, container.BurstInfoResult.WlanBurstInfoGraph.Stream_Label.Visible);
            }
        }

        // Under an 11ac standard the burst info's VHT-SIGB row shows the SIG-B field's status (it showed SIG-A's).
        [Fact]
        public void WlanEvmMimoBurstInfoShowsTheVhtSigBStatusOnItsRow() {
            Session session = new Session("WLANEvmMimoViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IEnumParameter)d["WLANRadioStd"]).Value = Agilent.SA.Types.WLANRadioStandard.Ofdm11ac20MHz;
            ((IEnumParameter)d["OFDM11acVHTSIGAStat"]).Value = Agilent.SA.Measurements.WlanEvm.HdrState11nHTSig.DecodedOK;
            ((IEnumParameter)d["OFDM11acVHTSIGBStat"]).Value = Agilent.SA.Measurements.WlanEvm.HdrState11nHTSig.Complete;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Burst Info & HT-Sig Info"));
            var info = ((Agilent.SA.Measurements.WlanEvmMimo.WLANEvmMimoViewContainer)session.Container).BurstInfoResult;
            info.DrawResults();

            Assert.True(info.WlanBurstInfoGraph.VHTSigB_Label.Visible);
            Assert.Equal(((IEnumParameter)d["OFDM11acVHTSIGBStat"]).FormattedValue, info.WlanBurstInfoGraph.VHTSigB_Display.Text);
        }

        // A view that the MIMO X scale menu binds to the flatness scales (RMS EVM, as a remote command chooses it)
        // sets the flatness graph's X scale of the focused window (the menu looked its scales up at index -1 and threw).
        [Fact]
        public void WlanEvmMimoXScaleOfTheRmsEvmViewSetsTheFlatnessScale() {
            Session session = new Session("WLANEvmMimoViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IEnumParameter)d[Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect]).Value = Agilent.SA.Measurements.WlanEvm.ViewSelect.RmsEvm;
            session.PressHardKey("Span");
            Assert.True(session.PressSoftKey("Ref Value"));
            session.Enter("3");

            Assert.Equal(3.0, ((IDoubleParameterArray)d["MIMO_XRefLevel_SpecFlatness"])[session.Container.CurrentView.SelectedWindow - 1].Value, 6);
        }

        // On SEM the WLAN Import Data panel moves the choice from Capture Buffer to Mask, and only Mask stays lit
        // (Open took the still lit capture buffer first).
        [Fact]
        public void WlanImportDataOnSemLightsOnlyTheMaskKey() {
            Session session = new Session("WlanSemMeasurementViewContainer");
            ((Agilent.SA.Application.ModeApplication)session.Measurement.ParentApplication).CurrentMeasurement = new Agilent.SA.Measurements.MeasurementBase("SEM");
            session.PressHardKey("File");
            Assert.True(session.PressSoftKey("Import Data"));

            var keys = session.OwnKeys().ToDictionary(Session.LabelOf);
            Assert.Equal(Agilent.SA.AppCommon.SoftKeyStates.SelectedOn, keys["Mask"].KeyState);
            Assert.Equal(Agilent.SA.AppCommon.SoftKeyStates.SelectedOff, keys["Capture Buffer"].KeyState);
        }
}
}
