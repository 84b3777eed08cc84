/*
 * Drives the cdma2000 and 1xEV-DO measurement screens through their hard and soft keys, then
 * checks what the measurement's data dictionary, the container's current view and its graphs hold.
 * Most tests build a Session on a view container name, press keys on it and read parameters back
 * by name; a few make a measurement or view directly and call UpdateResults themselves. Open,
 * Press and Value serve the power-versus-time test that works on a panel without a Session, while
 * Settle pumps window messages and redraws so that drawn graphs, markers and readouts are current
 * before they are read. Expected values are mostly recomputed from the same dictionary traces the
 * screen draws from.
 */
using System;
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.PvT1xev;
using Cdma2kRho = Agilent.SA.Measurements.Cdma2kRho;
using CodeDomain = Agilent.SA.Measurements.CodeDomainCdma2k;
using RadioDevice = Agilent.SA.Measurements.Cdma2kRho.RadioDevice;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The cdma2000 and 1xEV-DO menus, opened the way the application opens a panel
    /// (the panel manager makes it for the measurement's dictionary) and driven by their keys.
    /// </summary>
    public class Cdma2kEvdoTests {
        /// <summary>
        /// Makes a new ApplicationView on each call and sets its panel base's data dictionary to
        /// the measurement's before the context is set, so the panel is built against that
        /// measurement's parameters; the info of the panel so made is returned for Press to act on.
        /// </summary>
        private static SoftPanelInfo Open(PvTMeasurement meas, Type panel, params object[] args) {
            ApplicationView view = new ApplicationView();
            view.PanelBase.DataDictionary = meas.DataDictionary;
            view.PanelBase.SetContext(new SoftPanelActivationInfo(panel, args));
            return view.PanelBase.CurrentContextInfo;
        }

        /// <summary>
        /// Finds the one visible key whose label matches regardless of case and presses it; Single
        /// throws, and so fails the test, when no key or more than one key carries the label, e.g.
        /// "rise fall" still finds "Rise Fall".
        /// </summary>
        private static void Press(SoftPanelInfo panel, string label) {
            panel.VisibleKeys.Single(k => string.Equals(k.Label, label, StringComparison.OrdinalIgnoreCase)).Press();
        }

        /// <summary>
        /// Reads any named parameter through the non-generic IParameter and returns its value boxed
        /// as object, so callers compare it with an enum member or cast it to the type they expect.
        /// </summary>
        private static object Value(PvTMeasurement meas, string name) {
            return meas.DataDictionary.SafeGet<IParameter>(name).Value;
        }

        [Fact]
        public void PowerVsTimeOpensWithItsEnvelopeAndAveragesAsEntered() {
            Session session = new Session("Agilent.SA.Measurements.PvT1xev.PvTViewContainer");
            var container = (PvTViewContainer)session.Container;
            // The container must already hold its envelope view and its measurement bar before any
            // key is pressed.
            Assert.NotNull(container.RfEnvelopeView);
            Assert.NotNull(container.MeasurementBar);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Average Hold Number"));
            // The digits go into the key just opened; the value lands in the parameter named
            // Average Number, not in one named after the key's label.
            session.Enter("25");

            Assert.Equal(25, session.Measurement.DataDictionary.SafeGet<IIntParameter>("Average Number").Value);
        }

        [Fact]
        public void RiseFallKeySwitchesTheViewAndItsRoot() {
            PvTMeasurement meas = new PvTMeasurement();
            // The argument array holds one null element, so the panel is activated with one null
            // argument; passing a bare null would instead make the whole params array null.
            SoftPanelInfo panel = Open(meas, typeof(PvTViewDisplayPanelInfo), new object[] { null });
            Press(panel, "Rise Fall");

            // One key press writes three parameters: the view, its root view and the envelope
            // region, the last set to all regions.
            Assert.Equal(ViewSelect.BurstRiseFall, Value(meas, "ViewSwitch"));
            Assert.Equal(RootViewSelect.RiseAndFall, Value(meas, "RootViewSwitch"));
            Assert.Equal(RegionViewSelect.BurstRfEnvelope_Region_All, Value(meas, "RegionViewSwitch"));
        }

        // View/Display > Rise Fall shows the rise and fall graphs; Region C the envelope again, across the burst's top alone.
        [Fact]
        public void RiseFallAndRegionKeysSwitchTheScreensView() {
            Session session = new Session("Agilent.SA.Measurements.PvT1xev.PvTViewContainer", true);
            var container = (PvTViewContainer)session.Container;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise Fall"));
            // DoEvents runs the window messages already queued, so a view switch posted by the key
            // press has happened before CurrentView is compared.
            System.Windows.Forms.Application.DoEvents();
            Assert.Same(container.RiseAndFallView, container.CurrentView);

            Assert.True(session.PressSoftKey("Region C"));
            // The queue is pumped three times after Region C before the current view and the
            // graph's X range are read.
            for (int i = 0; i < 3; i++)
                System.Windows.Forms.Application.DoEvents();
            Assert.Same(container.RfEnvelopeView, container.CurrentView);
            // Picks the single RF envelope graph among the view's result windows; Single fails if
            // the view holds none or several.
            var graph = container.RfEnvelopeView.Windows.OfType<ResultControl>().Select(w => w.DefaultGraph).OfType<Agilent.SA.Graph.PvTRFEnvelopeGraph>().Single();
            double dt = (double)Value((PvTMeasurement)session.Measurement, "PVT_SampleInterval");
            int start = (int)Value((PvTMeasurement)session.Measurement, "PVT_FirstBurstStartPoint");
            // With the first burst starting at point start and samples dt apart, XStart must lie
            // between one and two start times and XStop between two and three, e.g. start = 100
            // and dt = 1 µs give XStart in 100 to 200 µs and XStop in 200 to 300 µs.
            Assert.InRange(graph.XStart, start * dt, 2 * start * dt);
            Assert.InRange(graph.XStop, 2 * start * dt, 3 * start * dt);
        }
    
        [Fact]
        public void RhoOpensOnThePolarGraphAndShowsTheIqErrorViewWhenChosen() {
            Session session = new Session("RhoCdma2kViewContainer");
            var container = (Cdma2kRho.RhoCdma2kViewContainer)session.Container;
            // The rho container is on its polar view before any key is pressed.
            Assert.Same(container.ViewPolar, container.CurrentView);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Error"));
            System.Windows.Forms.Application.DoEvents();

            // The I/Q Error key writes the IqError member to ViewSwitch; the view is then checked
            // to exist and to be the current one.
            Assert.Equal(Cdma2kRho.ViewSelect.IqError, session.Measurement.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch").Value);
            Assert.NotNull(container.ViewIqError);
            Assert.Same(container.ViewIqError, container.CurrentView);
        }
    
        [Theory]
        [InlineData(RadioDevice.BTS, "Sync Type", "Radio Config")]
        [InlineData(RadioDevice.MS, "Radio Config", "Sync Type")]
        public void RhoMeasSetupOffersTheSyncOfItsLinkDirection(RadioDevice device, string shown, string hidden) {
            Session session = new Session("RhoCdma2kViewContainer");
            // The device is written before Meas Setup is opened, so the menu is built with the
            // device already set and shows only the keys of that link direction.
            session.Measurement.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value = device;

            session.PressHardKey("MeasSetup");

            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == shown);
            Assert.DoesNotContain(session.Panel.VisibleKeys, k => k.Label == hidden);
        }
    
        // A 1xEV-DO Rho Meas Setup menu opened by its type alone has no measurement: Meas Preset then does nothing.
        [Theory]
        [InlineData("RLRhoCdma1xevViewContainer", typeof(Agilent.SA.Measurements.RLRhoCdma1xev.RLRhoCdma1xev_Meas_MeasSetup_PanelInfo))]
        [InlineData("RhoCdma1xevViewContainer", typeof(Agilent.SA.Measurements.RhoCdma1xev.RhoCdma1xev_Meas_MeasSetup_PanelInfo))]
        public void EvdoRhoMeasSetupWithoutAMeasurementTakesMeasPresetQuietly(string container, Type panel) {
            Session session = new Session(container);
            // The panel is set by its type alone, with no activation arguments; the test passes if
            // Meas Preset is found and pressed without throwing.
            session.View.PanelBase.SetContext(new SoftPanelActivationInfo(panel));

            Assert.True(session.PressSoftKey("Meas Preset"));
        }

        [Fact]
        public void RhoTimingPhaseViewMadeWithoutAMeasurementHoldsItsTable() {
            var view = new Cdma2kRho.RhoCdma2kTimingPhaseMetricView();
            // Made with no measurement, the view's current window must already be its timing and
            // phase result control.
            Assert.Same(view.TimingPhaseResultControl, view.CurrentWindow);
        }

        [Fact]
        public void CodeDomainMetricsCountTheChannelsAboveTheActiveSetThreshold() {
            // The measurement and the downlink view are made directly, without a Session, and
            // UpdateResults computes the metrics from the measurement's traces.
            var meas = new Agilent.SA.Measurements.CodeDomainCdma2k.CdpCdma2kMeasurement();
            var view = new Agilent.SA.Measurements.CodeDomainCdma2k.CdpAndMetricsViewDownlink(meas, new EventConnectionManager());
            var metrics = view.CdpMetrics.CdpMetrics;
            view.UpdateResults();
            // Pilot, paging, sync and traffic channel stand out of the noise codes.
            Assert.Equal(4, metrics.LabelNumOfActiveCh.Value);
            Assert.Equal(-7, metrics.LabelPilotPower.Value, 3);
            Assert.Equal(-7, metrics.LabelMaxCh.Value, 3);
            // Raising the active set threshold to -11 dB leaves two of the four channels above it.
            meas.DataDictionary.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.ActiveSetThreshold).Value = -11;
            view.UpdateResults();
            Assert.Equal(2, metrics.LabelNumOfActiveCh.Value);
            // The average is taken over linear powers and converted back to dB: 10^-0.7 ≈ 0.1995
            // and 10^-1.03 ≈ 0.0933 give a mean of about 0.1464, about -8.34 dB, checked to three
            // decimals.
            Assert.Equal(10 * Math.Log10((Math.Pow(10, -0.7) + Math.Pow(10, -1.03)) / 2), metrics.LabelAvgCh.Value, 3);
        }
        [Fact]
        public void CodeDomainOpensOnPowerAndMetricsAndSwitchesToTheCdpAndCdeView() {
            Session session = new Session("CdpCdma2kViewContainer");
            var view = session.Measurement.DataDictionary.SafeGet<IEnumParameter>(CodeDomain.NameStrings.ViewSwitch);
            Assert.Equal(CodeDomain.ViewSelect.CdpAndMetrics, view.Value);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("CDP Graph && CDE Graph"));

            Assert.Equal(CodeDomain.ViewSelect.CdpAndCde, view.Value);
        }

        [Fact]
        public void CodeDomainAndRhoPagingKeysMoveTheirTablesAsNamed() {
            Session session = new Session("CdpCdma2kViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Demod Bits"));
            var codeDomain = (CodeDomain.CdpCdma2kViewContainer)session.Container;
            var bits = codeDomain.ViewDemodBitsDownlink.DemodBitsTable;
            // The demod bits table is made the current window before the paging key is pressed, so
            // Last Page acts on its text box.
            codeDomain.CurrentView.CurrentWindow = bits;
            var box = bits.DemodBitsTableWcdma.RichTextBoxData;
            // Forty lines of bits give the box more than one page of text; Last Page must leave
            // the caret after its last character.
            box.Text = string.Join("\n", Enumerable.Repeat("0101 1100", 40));
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Demod Bits"));
            Assert.True(session.PressSoftKey("Last Page"));
            Assert.Equal(box.Text.Length, box.SelectionStart);

            session = new Session("RhoCdma2kViewContainer");
            // Multi Channel Estimator is switched on before the timing and phase view is opened.
            session.Measurement.DataDictionary.SafeGet<IBooleanParameter>("Multi Channel Estimator").Value = true;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Power Timing && Phase"));
            var timing = ((Cdma2kRho.RhoCdma2kViewContainer)session.Container).TimingPhaseView.TimingPhaseResultControl;
            // UpdateResults fills the table now, so it holds more than one row before Last Page;
            // that key must then make the last row the first one shown, FirstRow being Items.Count
            // - 1.
            timing.UpdateResults();
            var table = timing.TimingPhaseTable.ResultTable;
            Assert.True(table.Items.Count > 1);
            Assert.True(session.PressSoftKey("Last Page"));
            Assert.Equal(table.Items.Count - 1, table.FirstRow);
        }

        [Fact]
        public void CodeDomainPeakSearchPutsTheMarkerOnTheStrongestActiveCode() {
            Session session = new Session("CdpCdma2kViewContainer");
            session.PressHardKey("Marker");
            // A normal marker is turned on first so Peak Search has a marker to place.
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            System.Windows.Forms.Application.DoEvents();

            var traces = session.Measurement.DataDictionary.SafeGet<SAListParameterArray<float>>(CodeDomain.NameStrings.TraceArray);
            // Trace 2 holds each code's power and trace 4 its activity, a code counting as active
            // where that value is above zero; the expected peak is the largest power among active
            // codes only.
            float[] power = traces[2].Value, active = traces[4].Value;
            float strongest = power.Where((p, i) => active[i] > 0).Max();
            // The marker's X value is the code index, truncated to int to index the traces.
            int marker = (int)session.Measurement.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[0].Value;
            Assert.True(active[marker] > 0);
            Assert.Equal(strongest, power[marker]);
        }

        [Fact]
        public void EvdoRhoSwitchesToTheCodeDomainPowerView() {
            Session session = new Session("RhoCdma1xevViewContainer");
            var view = session.Measurement.DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            Assert.Equal(Agilent.SA.Measurements.RhoCdma1xev.Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView, view.Value);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Code Domain Power"));
            System.Windows.Forms.Application.DoEvents();

            // After the key and a message pump the display parameter must read Cdp, where it
            // started at PolarView.
            Assert.Equal(Agilent.SA.Measurements.RhoCdma1xev.Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp, view.Value);
        }

        [Fact]
        public void EvdoRhoChannelMetricsShowPowersInTheMeasTypeUnit() {
            Session session = new Session("RhoCdma1xevViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Channel Peak Avg Metrics"));
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Type"));
            Assert.True(session.PressSoftKey("Absolute Log"));
            // The message pump and Redraw come after Meas Type changes, so the metrics control has
            // taken the new unit before it is found and read.
            System.Windows.Forms.Application.DoEvents();
            session.Container.Redraw();

            // Controls.Find searches the whole control tree for that name; Single fails unless
            // exactly one channel metrics control carries it.
            var metrics = session.Container.Controls.Find("m_RhoCdma1xevResultDisplay", true).OfType<Agilent.SA.Measurements.RhoCdma1xev.RhoCdma1xevChannelMetrics>().Single();
            Assert.Equal("dBm", metrics.AvgPeakCDE.Unit);
        }

        [Fact]
        public void EvdoCodeDomainAbsoluteLogKeySelectsAbsoluteLogResults() {
            Session session = new Session("Cdp1xEvdoViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Type"));
            Assert.True(session.PressSoftKey("Absolute Log"));

            Assert.Equal(Agilent.SA.Measurements.Cdp1xEvdo.MeasResultsType.AbsoluteLog, session.Measurement.DataDictionary.SafeGet<IEnumParameter>("MeasType").Value);
        }

        [Fact]
        public void EvdoCodeDomainChannelTypeMacPutsPowerOnTheMacCodes() {
            Session session = new Session("Cdp1xEvdoViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Chan Type"));
            Assert.True(session.PressSoftKey("MAC"));

            Assert.Equal(Agilent.SA.Measurements.Cdp1xEvdo.BurstType.MAC, session.Measurement.DataDictionary.SafeGet<IEnumParameter>("ChannelType").Value);
            var power = session.Measurement.DataDictionary.SafeGet<SAListParameterArray<double>>("TraceArray")[2].Value;
            // With the MAC channel type, the code power trace (index 2) must show code 1 stronger
            // than code 2.
            Assert.True(power[1] > power[2]);
        }

        [Fact]
        public void EvdoReverseLinkCodeDomainMeasuresTheWalshCodeLengthEntered() {
            Session session = new Session("CdpRL1xEvdoViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Walsh Code Length"));
            Assert.True(session.Enter("32"));

            // A code length of 32 gives a code power trace of 2 × 32 = 64 values.
            Assert.Equal(32, session.Measurement.DataDictionary.SafeGet<IIntParameter>("WalshCodeLength").Value);
            // While I and Q are apart, the code power trace holds each code's I and Q.
            Assert.Equal(2 * 32, session.Measurement.DataDictionary.SafeGet<SAListParameterArray<double>>("TraceArray")[0].Value.Length);
        }

        [Fact]
        public void EvdoReverseLinkRhoAdvancedIfGainTakesTheHighGainChosen() {
            Session session = new Session("RLRhoCdma1xevViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Advanced"));
            Assert.True(session.PressSoftKey("If Gain"));
            Assert.True(session.PressSoftKey("High Gain"));

            // One key writes two parameters: IFGainAuto goes false and IFGain true.
            Assert.False(session.Measurement.DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value);
            Assert.True(session.Measurement.DataDictionary.SafeGet<IBooleanParameter>("IFGain").Value);
        }
        // The reverse link rho View Setting menu reads back the I/Q polar drawing chosen in its sub-menu.
        [Fact]
        public void EvdoReverseRhoViewSettingReadsBackTheDrawingChosen() {
            Session session = new Session("RLRhoCdma1xevViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("IQ Measured Polar Graph"));
            Assert.True(session.PressSoftKey("IQ Polar Vec Constln"));
            Assert.True(session.PressSoftKey("Constellation"));
            Settle(session);

            // The parent key's state text names the drawing chosen in its sub-menu, read only
            // after Settle has pumped and redrawn.
            Assert.Equal("Constellation", session.Panel.VisibleKeys.Single(k => k.Label == "IQ Polar Vec Constln").StateText);
        }

        /// <summary>
        /// Five rounds of running queued window messages and redrawing the container, then a last
        /// pump, so messages queued by the final redraw also run before the caller reads graphs,
        /// markers or readouts.
        /// </summary>
        private static void Settle(Session session) {
            for (int i = 0; i < 5; i++) {
                System.Windows.Forms.Application.DoEvents();
                session.Container.Redraw();
            }
            System.Windows.Forms.Application.DoEvents();
        }

        // Each metric of the I/Q error view stands once, its name beside the value the measurement computed.
        [Fact]
        public void CodeDomainIqErrorMetricsShowEachValueBesideItsNameOnce() {
            Session session = new Session("CdpCdma2kViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Error (Quad View)"));
            Settle(session);

            var container = (CodeDomain.CdpCdma2kViewContainer)session.Container;
            string[] lines = container.ViewIqError.IqErrorMetrics.IqErrMetrics.Lines;
            double evm = session.Measurement.DataDictionary.SafeGet<IDoubleParameter>(CodeDomain.NameStrings.SresSymbolEvmRms).Value;
            // The EVM line is rebuilt from the dictionary with two decimals in the invariant
            // culture, e.g. 2.5 becomes "EVM: 2.50 %".
            Assert.Contains("EVM: " + evm.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " %", lines);
            // Each line's name is the text before its first colon, and that name must not appear
            // again from the colon on: "EVM: 2.50 %" passes, "EVM: EVM 2.50 %" fails. Every line
            // needs a colon, since IndexOf then returns -1 and Substring(0, -1) throws.
            Assert.DoesNotContain(lines, l => l.IndexOf(l.Substring(0, l.IndexOf(':')), l.IndexOf(':'), StringComparison.Ordinal) >= 0);
        }

        // View/Display > I/Q Error draws the selected code's phase error against symbol, within the graph's Y range.
        [Fact]
        public void CodeDomainIqErrorViewDrawsThePhaseErrorOfEachSymbol() {
            Session session = new Session("CdpCdma2kViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Error (Quad View)"));
            Settle(session);

            var container = (CodeDomain.CdpCdma2kViewContainer)session.Container;
            var graph = container.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph;
            float[] phase = session.Measurement.DataDictionary.SafeGet<SAListParameterArray<float>>(CodeDomain.NameStrings.TraceArray)[7].Value;
            double[] drawn = graph.Traces[0].Data;
            // Trace 7 holds the phase error per symbol; widened to double it must equal the
            // graph's first trace point for point, and every drawn point must lie within YBottom
            // to YTop inclusive.
            Assert.Equal(phase.Select(v => (double)v), drawn);
            Assert.All(drawn, v => Assert.InRange(v, graph.YBottom, graph.YTop));
        }

        // Peak Search puts marker 1 on the strongest code, Next Peak on the next weaker active code: its code and
        // power, and the graph's marker at that bar.
        [Fact]
        public void CodeDomainPeakSearchThenNextPeakMoveMarkerOneAlongTheActiveCodes() {
            Session session = new Session("CdpCdma2kViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Settle(session);

            var d = session.Measurement.DataDictionary;
            var traces = d.SafeGet<SAListParameterArray<float>>(CodeDomain.NameStrings.TraceArray);
            float[] power = traces[2].Value, active = traces[4].Value;
            // Index 0 of each marker array is marker 1; x and y are read again after Next Peak, so
            // the same parameter objects must carry the new position.
            var x = d.SafeGet<IDoubleParameterArray>(CodeDomain.NameStrings.MarkerAbsXPosition)[0];
            var y = d.SafeGet<IDoubleParameterArray>("MarkerYValue")[0];
            // OrderByDescending keeps equal keys in their original order, so among active codes of
            // equal power the lowest index is taken; First throws if no code is active.
            int strongest = Enumerable.Range(0, power.Length).Where(i => active[i] > 0).OrderByDescending(i => power[i]).First();
            Assert.Equal(strongest, x.Value);
            Assert.Equal(power[strongest], y.Value, 3);

            Assert.True(session.PressSoftKey("Next Peak"));
            Settle(session);
            // The next peak is the strongest active code strictly weaker than the first, so a code
            // tying the peak power is skipped; e.g. active powers -7, -7 and -10 at codes 0, 3 and
            // 5 give strongest 0 and next 5.
            int next = Enumerable.Range(0, power.Length).Where(i => active[i] > 0 && power[i] < power[strongest]).OrderByDescending(i => power[i]).First();
            Assert.Equal(next, x.Value);
            Assert.Equal(power[next], y.Value, 3);
            var graph = ((CodeDomain.CdpCdma2kViewContainer)session.Container).ViewCdpAndMetricsDownlink.CdpGraph.CodeDomainOvsfGraph;
            // The graph's marker stands half a code to the right of the index the marker parameter
            // holds: code 5 is drawn at X = 5.5.
            Assert.Equal(next + 0.5, graph.Markers[0].X);
        }
    
        // In Hadamard order, Next Peak Right walks the marker along the active codes and, past the last one, leaves it there.
        [Fact]
        public void CodeDomainNextPeakRightStopsAtTheLastActiveCode() {
            Session session = new Session("CdpCdma2kViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Settle(session);

            var d = session.Measurement.DataDictionary;
            float[] active = d.SafeGet<SAListParameterArray<float>>(CodeDomain.NameStrings.TraceArray)[4].Value;
            var x = d.SafeGet<IDoubleParameterArray>(CodeDomain.NameStrings.MarkerAbsXPosition)[0];
            // The active codes right of the peak, in index order; the test needs at least one,
            // since Last throws on an empty array.
            int[] right = Enumerable.Range(0, active.Length).Where(i => active[i] > 0 && i > x.Value).ToArray();
            // One press more than there are codes: each press must land on the next active code to
            // the right and the extra press must leave the marker on the last one, e.g. codes 9
            // and 12 expect 9, 12, 12.
            foreach (int code in right.Concat(new[] { right.Last() })) {
                Assert.True(session.PressSoftKey("Next Peak Right"));
                Settle(session);
                Assert.Equal(code, x.Value);
            }
        }

        // On the rho I/Q Error view, Peak Search puts marker 1 (on the EVM trace) at the chip of the largest EVM, with that EVM as
        // its value; Next Peak at the next smaller.
        [Fact]
        public void RhoEvmPeakSearchThenNextPeakPutMarkerOneOnTheLargestEvms() {
            Session session = new Session("RhoCdma2kViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Error"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            // Marker Trace is set to EVM before the marker is switched on and Peak Search runs, so
            // the marker is placed on the EVM vector.
            Assert.True(session.PressSoftKey("EVM"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Settle(session);

            var d = session.Measurement.DataDictionary;
            float[] evm = d.SafeGet<SAListParameter<float>>("EVM Vector").Value;
            var x = d.SafeGet<IDoubleParameterArray>(CodeDomain.NameStrings.MarkerAbsXPosition)[0];
            var y = d.SafeGet<IDoubleParameterArray>("MarkerYValue")[0];
            // IndexOf returns the first chip holding the largest EVM, so ties go to the lowest
            // chip.
            int largest = Array.IndexOf(evm, evm.Max());
            Assert.Equal(largest, x.Value);
            Assert.Equal(evm[largest], y.Value, 3);
            var graph = ((Cdma2kRho.RhoCdma2kViewContainer)session.Container).ViewIqError.EvmResultControl.EvmTimeDomainGraph;
            // On the EVM graph the marker X is the chip index itself, with no half-step as on the
            // code bars.
            Assert.Equal(largest, graph.Markers[0].X);

            Assert.True(session.PressSoftKey("Next Peak"));
            Settle(session);
            // The next EVM must be strictly smaller than the largest, so chips tying it are
            // skipped.
            int next = Enumerable.Range(0, evm.Length).Where(i => evm[i] < evm[largest]).OrderByDescending(i => evm[i]).First();
            Assert.Equal(next, x.Value);
            Assert.Equal(evm[next], y.Value, 3);
        }

        // 1xEV-DO code domain quad view, chip power graph with Auto Scaling off: a new Reference Position moves its Y axis at once.
        [Fact]
        public void EvdoChipPowerReferencePositionMovesTheManualYAxis() {
            Session session = new Session("Cdp1xEvdoViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Code Domain"));
            Settle(session);
            var quad = ((Agilent.SA.Measurements.Cdp1xEvdo.Cdp1xEvdoViewContainer)session.Container).QuadViewIQCombineOff;
            // Presses Next Window at most four times until the chip power graph is the current
            // window, so the Amplitude keys act on it.
            for (int i = 0; i < 4 && quad.CurrentWindow != quad.ChipPowerGraph; i++)
                session.PressHardKey("NextWindow");
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Auto Scaling"));
            Settle(session);
            var graph = quad.ChipPowerGraph.ChipPower;
            // Top and bottom are read after Auto Scaling is pressed, so they are the manual axis
            // that Reference Position then moves.
            double top = graph.YTop, bottom = graph.YBottom;

            Assert.True(session.PressSoftKey("Reference Position"));
            System.Windows.Forms.Application.DoEvents();

            Assert.NotEqual(top, graph.YTop);
            // The axis must shift without changing its span, to six decimals: 0 to -100 may become
            // 10 to -90 but not 10 to -100.
            Assert.Equal(top - bottom, graph.YTop - graph.YBottom, 6);
        }

        // 1xEV-DO forward link rho, I/Q Error view: Next Peak moves marker 1 from the largest EVM to the next smaller one.
        [Fact]
        public void EvdoRhoNextPeakMovesMarkerOneToTheNextLargestEvm() {
            Session session = new Session("RhoCdma1xevViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("IQ Error"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("EVM"));
            session.PressHardKey("PeakSearch");
            Settle(session);
            Assert.True(session.PressSoftKey("Next Peak"));
            Settle(session);

            var d = session.Measurement.DataDictionary;
            // The EVM member of MarkerTrace, cast to int, indexes the fetch results array to pick
            // the EVM trace.
            double[] evm = d.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults")[(int)Agilent.SA.Measurements.RhoCdma1xev.MarkerTrace.EVM].Value;
            int largest = Array.IndexOf(evm, evm.Max());
            int next = Enumerable.Range(0, evm.Length).Where(i => evm[i] < evm[largest]).OrderByDescending(i => evm[i]).First();
            // This screen reports marker 1 in MarkerXPosition, where the cdma2000 tests read the
            // absolute X position.
            Assert.Equal(next, d.SafeGet<IDoubleParameterArray>("MarkerXPosition")[0].Value);
            Assert.Equal(evm[next], d.SafeGet<IDoubleParameterArray>("MarkerYValue")[0].Value, 6);
        }

        // cdma2000 rho, I/Q Error view: the EVM graph draws the readout its handler writes (the chip, the EVM in %) at the top right.
        [Fact]
        public void RhoEvmGraphDrawsItsMarkerReadout() {
            Session session = new Session("RhoCdma2kViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Error"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("EVM"));
            session.PressHardKey("PeakSearch");
            System.Threading.Thread.Sleep(Cdma2kRho.RhoCdma2kMeasurement.CaptureTime);
            Settle(session);

            var d = session.Measurement.DataDictionary;
            float[] evm = d.SafeGet<SAListParameter<float>>("EVM Vector").Value;
            int largest = Array.IndexOf(evm, evm.Max());
            var graph = ((Cdma2kRho.RhoCdma2kViewContainer)session.Container).ViewIqError.EvmResultControl.EvmTimeDomainGraph;
            var readout = ((Agilent.SA.Graph.DisplayBase)graph).MarkerReadOut;
            // The first readout line names marker 1 and its chip, e.g. chip 37 gives "Mkr1 37
            // chip"; the second the EVM with two decimals in the current culture and a percent
            // sign, e.g. 3.456 gives "3.46%".
            Assert.Equal("Mkr1 " + largest + " chip", readout.FirstLineText.FormatedString);
            Assert.Equal(evm[largest].ToString("F2") + "%", readout.SecondLineText.FormatedString);
            // Undocking and fixing the size at 600 × 200 gives DrawToBitmap a set area, apart from
            // the window the graph sits in.
            graph.Dock = System.Windows.Forms.DockStyle.None;
            graph.Size = new System.Drawing.Size(600, 200);
            using (var bitmap = new System.Drawing.Bitmap(graph.Width, graph.Height)) {
                graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
                var grid = graph.Graticule.DrawArea;
                int white = 0;
                // Counts pixels exactly equal to opaque white in a strip 60 pixels wide at the
                // graticule's right edge and two font heights tall from its top; more than 20 of
                // them shows the readout text was drawn there.
                for (int x = grid.Right - 60; x < grid.Right; x++)
                    for (int y = grid.Top; y < grid.Top + 2 * graph.Font.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == System.Drawing.Color.White.ToArgb()) white++;
                Assert.True(white > 20);
            }
        }

        // View/Display > Code Domain shows the quad view, its chip power graph drawing each chip of the
        // capture within its Y range.
        [Fact]
        public void EvdoCodeDomainKeyShowsTheQuadViewWithItsChipPower() {
            Session session = new Session("Cdp1xEvdoViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Code Domain"));
            Settle(session);

            var container = (Agilent.SA.Measurements.Cdp1xEvdo.Cdp1xEvdoViewContainer)session.Container;
            Assert.Same(container.QuadViewIQCombineOff, container.CurrentView);
            var graph = container.QuadViewIQCombineOff.ChipPowerGraph.ChipPower;
            // Trace 6 holds the power of each chip of the capture; the graph must draw as many
            // points as it holds, each within its Y axis.
            double[] chips = session.Measurement.DataDictionary.SafeGet<SAListParameterArray<double>>("TraceArray")[6].Value;
            Assert.Equal(chips.Length, graph.Traces[0].Data.Length);
            Assert.All(chips, v => Assert.InRange(v, graph.YBottom, graph.YTop));
        }

        // The reverse link rho channel metrics read each channel's power as the code domain holds it
        // (ACK on code 4, DRC on 8, data on 2, relative to the total), apart from the peak code domain error,
        // which stands at its own code and not at the maximum inactive channel's.
        [Fact]
        public void EvdoReverseRhoChannelMetricsReadEachChannelsCodePower() {
            Session session = new Session("RLRhoCdma1xevViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Channel Peak Avg Metrics"));
            Settle(session);

            var metrics = session.Container.Controls.Find("m_RhoCdma1xevResultDisplay", true).OfType<Agilent.SA.Measurements.RLRhoCdma1xev.RhoCdma1xevPeakAvgMetrics>().Single();
            double[] cdp = session.Measurement.DataDictionary.SafeGet<SAListParameter<double>>("RLRHO_CODE_POWERS").Value;
            // RLRHO_CODE_POWERS holds each code's power; the averages must match codes 4, 8 and 2
            // to two decimals.
            Assert.Equal(cdp[4], metrics.AvgACKPower, 2);
            Assert.Equal(cdp[8], metrics.AvgDRCPower, 2);
            Assert.Equal(cdp[2], metrics.AvgDataPower, 2);
            // The peak code domain error must differ exactly from each of the three channel
            // powers.
            Assert.DoesNotContain(metrics.AvgPeakCDE, new[] { metrics.AvgACKPower, metrics.AvgDRCPower, metrics.AvgDataPower });
            var data = session.Measurement.DataDictionary;
            // Locations read "W16(n): I", n being the code index held in the named parameter, e.g.
            // index 5 gives "W16(5): I".
            Assert.Equal("W16(" + data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_INDEX").Value + "): I", metrics.PeakPeakCDELocation);
            Assert.Equal("W16(" + data.SafeGet<IIntParameter>("PkHold_MAX_INACTIVE_CHANNEL_INDEX").Value + "): I", metrics.PeakMaxInactiveChLocation);
        }

        // Peak Search on the 1xEV-DO code domain reads the code's power relative to the total in dB.
        [Fact]
        public void EvdoCodeDomainMarkerReadsTheRelativeCodePowerInDb() {
            Session session = new Session("Cdp1xEvdoViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Settle(session);

            var container = (Agilent.SA.Measurements.Cdp1xEvdo.Cdp1xEvdoViewContainer)session.Container;
            var graph = container.CdpAndMetricsViewCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase;
            double y = session.Measurement.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYPosition")[0].Value;
            // The readout's second line is the marker's Y position with two decimals and "dB",
            // e.g. -7.5 gives "-7.50dB".
            Assert.Equal(y.ToString("F2") + "dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // The 1xEV-DO code domain power graph of a base station with Y Auto Scaling on: the draw that rescales the axis
        // stands each bar at its code's power on the new axis.
        [Fact]
        public void EvdoCodeDomainAutoScaleDrawsTheBarsOnTheNewAxis() {
            Session session = new Session("Cdp1xEvdoViewContainer", true);
            var data = session.Measurement.DataDictionary;
            // Auto scaling is switched on and the division set to 1 before the redraw, so a
            // division other than 1 afterwards shows the redraw rescaled the axis.
            data.SafeGet<IBooleanParameter>("YScaleAutoCodeDomainPower1").Value = true;
            data.SafeGet<IDoubleParameter>("YScaleDivCodeDomainPower1").Value = 1;
            session.Container.Redraw();

            var graph = ((Agilent.SA.Measurements.Cdp1xEvdo.Cdp1xEvdoViewContainer)session.Container).CdpAndMetricsViewCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase;
            Assert.NotEqual(1, data.SafeGet<IDoubleParameter>("YScaleDivCodeDomainPower1").Value);
            double[] cdp = data.SafeGet<SAListParameterArray<double>>("TraceArray")[2].Value;
            // The values of the graph's first bar set, each one a height above the axis bottom.
            double[] bars = graph.CData[0].DataAsSet;
            // Bar i stands for element 2i of the code power trace; only powers strictly inside the
            // axis are checked, each bar reaching its power to six decimals: with YBottom = -60
            // and cdp[4] = -20, bars[2] must be 40.
            for (int i = 0; i < bars.Length; i++)
                if (cdp[2 * i] > graph.YBottom && cdp[2 * i] < graph.YTop)
                    Assert.Equal(cdp[2 * i], graph.YBottom + bars[i], 6);
        }
}
}
