using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.PowerStep;
using Agilent.SA.Measurements.PvT;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The GSM/EDGE power vs time screen and menus, opened and driven the way the start
    /// (host/) opens and drives them.
    /// </summary>
    public class GsmPowerStepTests {
        private const string PvT = "Agilent.SA.Measurements.PvT.PvTViewContainer";

        private static IDataDictionary Data(Session session) {
            return session.Measurement.DataDictionary;
        }

        [Fact]
        public void PvtScreenOpensWithGsmBarAndDrawsTheBurstEnvelope() {
            Session session = new Session(PvT);
            session.Container.Redraw();

            Assert.NotEmpty(session.Container.Controls.Find("GsmMeasBar", true));
            PvTRFEnvelopeGraph graph = (PvTRFEnvelopeGraph)session.Container.Controls.Find("m_RfEnvelopeTraceGraph", true).Single();
            double[] envelope = graph.Traces[0].Data;
            Assert.NotEmpty(envelope);
            // The burst's top is the stand-in's 0 dBm carrier, its floor the -70 dBm noise.
            Assert.Equal(PvTResultsGen.BurstLevel, envelope.Max(), 1);
            Assert.Equal(PvTResultsGen.Floor, envelope.Min(), 1);
        }

        [Fact]
        public void MeasSetupLimitTestKeyTurnsTheLimitTestOff() {
            Session session = new Session(PvT);
            session.PressHardKey("MeasSetup");

            Assert.True(session.PressSoftKey("Limit Test"));

            Assert.False(((IBooleanParameter)Data(session)["PvT_LimitTest"]).Value);
        }

        [Fact]
        public void PvtResultsPlaceTheMidambleInsideTheBurstAndFindNoErrorPoint() {
            Session session = new Session(PvT);
            session.Container.Redraw();

            List<string> lines = Find<PvTGsmNumericResultDisplay>(session.Container).Single().Lines.ToList();
            // The 147 useful bits start at 0 s; the midamble is bits 60.5 to 86.5 (48/13 us each), at the burst's level.
            Assert.Contains("Midamble Start: 223.385 us", lines);
            Assert.Contains("Midamble Stop: 319.385 us", lines);
            Assert.Contains("Mean Transmit Power: 0.00 dBm", lines);
            Assert.Contains("Mask Ref Power: 0.00 dBm", lines);
            // The -30 dB lower limit holds over the useful part only, so the burst has no error point.
            Assert.Contains("First Error Point: ---", lines);
        }

        [Fact]
        public void PvtRiseAndFallGraphsShowTheBurstsEdgesInTheirWindows() {
            Session session = new Session(PvT);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise & Fall"));
            session.Container.Redraw();

            // Time 0 is the burst's start: the rise (10 us) ends there and the fall ends 10 us after its 542.8 us,
            // both within the graphs' windows (-20 to 80 us and 530 to 630 us).
            GraphTrace rise = Find<PvTRiseGraph>(session.Container).Single().Traces[0], fall = Find<PvTFallGraph>(session.Container).Single().Traces[0];
            Func<GraphTrace, double, double> at = (trace, x) => trace.Data[(int)Math.Round((x - trace.StartX) / trace.StepX)];
            Assert.Equal(PvTResultsGen.Floor, at(rise, -12e-6), 1);
            Assert.Equal(PvTResultsGen.BurstLevel, at(rise, 0), 1);
            Assert.Equal(PvTResultsGen.BurstLevel, at(fall, 540e-6), 1);
            Assert.Equal(PvTResultsGen.Floor, at(fall, 555e-6), 1);
        }

        [Fact]
        public void PvtPeakSearchPutsMarkerOneOnTheBurstsHighestPoint() {
            Session session = new Session(PvT);
            session.PressHardKey("Marker");
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            PvTRFEnvelopeGraph graph = (PvTRFEnvelopeGraph)session.Container.Controls.Find("m_RfEnvelopeTraceGraph", true).Single();
            GraphMarker marker = graph.Markers[0];
            GraphTrace trace = graph.Traces[0];
            // On the burst's 0 dBm top, at a point of the drawn trace that is that high, and not at its first point.
            Assert.Equal(PvTResultsGen.BurstLevel, marker.Y, 1);
            Assert.True(marker.X > trace.StartX);
            Assert.Equal(trace.Data.Max(), trace.Data[(int)Math.Round((marker.X - trace.StartX) / trace.StepX)], 1);
        }

        [Fact]
        public void PvtMultiSlotTraceSpansItsTimeAxis() {
            Session session = new Session(PvT);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Multi-Slot"));
            session.Container.Redraw();

            PvTRFEnvelopeGraph graph = Find<PvTRFEnvelopeGraph>(Find<PvTMultiSlotGraphControl>(session.Container).Single()).Single();
            GraphTrace trace = graph.Traces[0];
            Assert.True(trace.StartX + trace.StepX * (trace.Data.Length - 1) >= graph.XStop);
        }

        [Theory]
        [InlineData("5", 5)]
        [InlineData("1", 1)]
        public void MeasTimeEntrySetsTheSlotsCaptured(string entry, int slots) {
            Session session = new Session(PvT);
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Time"));

            session.Enter(entry);

            Assert.Equal(slots, ((IIntParameter)Data(session)["PvT_CaptureNumFrames"]).Value);
        }

        [Fact]
        public void PowerStepTableListsASlotPerSlotOfTheCaptureInterval() {
            Session session = new Session("PowerStepViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Capture Intvl"));
            Assert.True(session.PressSoftKey("2 Frames"));
            session.Container.Redraw();

            ListView table = ((PowerStepViewContainer)session.Container).SlotPowerTextWindow.SlotPowerTable;
            Assert.Equal(2 * PowerStepResultsGen.SlotsPerFrame, table.Items.Count);
            // The first slot is the reference; the stand-in steps each next slot 1 dB down.
            Assert.Equal("Reference", table.Items[0].SubItems[3].Text);
            Assert.Equal("-1 dB", table.Items[1].SubItems[2].Text);
        }

        [Theory]
        [InlineData(MeasMethodEnum.ChipPower, true)]
        [InlineData(MeasMethodEnum.Waveform, false)]
        public void PowerStepRrcFilterFollowsTheMeasMethodWhileAuto(MeasMethodEnum method, bool rrcOn) {
            Session session = new Session("PowerStepViewContainer");
            IEnumParameter measMethod = (IEnumParameter)Data(session)["Meas Method"];
            measMethod.Value = method == MeasMethodEnum.ChipPower ? MeasMethodEnum.Waveform : MeasMethodEnum.ChipPower;
            ((IBooleanParameter)Data(session)["RRC Filter State"]).Value = !rrcOn;

            measMethod.Value = method;

            Assert.Equal(rrcOn, ((IBooleanParameter)Data(session)["RRC Filter State"]).Value);
        }

        [Fact]
        public void PowerStepSlotPhaseTypeTakesNoEightFrameCapture() {
            Session session = new Session("PowerStepViewContainer");
            ((IDoubleParameter)Data(session)["Capture Interval"]).Value = 8;

            ((IEnumParameter)Data(session)["Meas Type"]).Value = MeasTypeEnum.SlotPhase;

            Assert.Equal(4, ((IDoubleParameter)Data(session)["Capture Interval"]).Value);
        }

        [Fact]
        public void OrfsMeasBwPanelOpensOnCarrierRbwAndEntryChangesIt() {
            Session session = new Session("OrfsViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Advanced"));
            Assert.True(session.PressSoftKey("Modulation Meas Bw"));

            // Entering the panel makes the carrier RBW the active function, so a value typed goes there.
            session.Enter("100 kHz");

            Assert.Equal(100e3, ((IFrequencyParameter)Data(session)["ModCarrierRbw"]).Value, 1);
        }

        [Fact]
        public void CombinedGsmPowerVsTimeShowsTheBurstOfTheFrequencyEntered() {
            Session session = new Session("CGsmViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Power vs Time"));
            Assert.True(session.PressSoftKey("Frequency Index"));
            session.Enter("2");
            session.Container.Refresh();

            Assert.IsType<Agilent.SA.Measurements.CombinedGsm.CGsmPvTView>(session.Container.CurrentView);
            // The second carrier's burst is one dB under the input level, within its masks.
            Assert.Equal(-11, ((IAmplitudeParameter)Data(session)["ViewAveragedPwr"]).Value, 3);
            Assert.Equal(0, ((IIntParameter)Data(session)["ViewPvtTestResult"]).Value);
        }

        [Fact]
        public void ListPowerStepResultTypeMaxGivesEachStepsHighestPower() {
            Session session = new Session("GsmLPSViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Result Metrics"));
            session.PressSoftKey("Result Type");
            Assert.True(session.PressSoftKey("Max"));
            session.Container.Redraw();

            System.Windows.Forms.DataGridView table = ((TableFormResultView)session.Container.CurrentView).ResultControl.TableControl;
            // The second step is a dB under the -10 dBm input level; its highest sample (every 10 us) is
            // 0.19 dB over that, on the 0.2 dB ripple.
            Assert.Equal("Step 2", table.Rows[1].Cells[1].Value);
            Assert.Equal("-10.81 dBm", table.Rows[1].Cells[2].Value);
        }

        [Fact]
        public void OrfsMultiOffsetTableShowsEachOffsetAgainstItsLimit() {
            Session session = new Session("OrfsViewContainer");
            session.Container.Redraw();

            OrfsMultiOffsetModTransDisplay table = Find<OrfsMultiOffsetModTransDisplay>(session.Container).First(t => t.Visible);
            // At 400 kHz the modulation spectrum is 75 dB under the carrier, 15 dB inside the -60 dBc limit.
            Assert.Contains("Modulation 400 kHz: 30 kHz | -75.00 dB -75.00 dBm (-15.00) | -75.00 dB -75.00 dBm (-15.00)", table.Lines);

            // The short list stops at 600 kHz: five offsets after the carrier.
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Meas Method");
            session.PressSoftKey("Multi Offset");
            Assert.True(session.PressSoftKey("Short Freq List"));
            session.Container.Redraw();
            Assert.Contains("Modulation Offset Power: 5", table.Lines);
        }

        [Fact]
        public void OrfsCarrierInfoKeyShowsTheCarrierTable() {
            Session session = new Session("OrfsViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Carrier Info"));
            session.Container.Redraw();

            Assert.IsType<Agilent.SA.Measurements.Orfs.CarrierInfoMultiOffsetModSwView>(session.Container.CurrentView);
            // One carrier, the measured one, at the center frequency with its power present.
            Assert.Contains(Find<OrfsCarrierInfoMultiOffsetModSwDisplay>(session.Container).Single().Lines, l => l.StartsWith("Modulation Carrier 1: ") && l.Contains("Offset 0 Hz  Power Present Yes  Power "));
        }

        // ORFS swept modulation for two carriers with the reference power manual: the results show the power entered.
        [Fact]
        public void OrfsSweptMultiCarrierShowsTheManualModulationReferencePower() {
            Session session = new Session("OrfsViewContainer");
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Meas Method");
            session.PressSoftKey("Swept");
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Meas Type");
            session.PressSoftKey("Modulation");
            ((IIntParameter)Data(session)["NumOfCarriers"]).Value = 2;
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Power Ref Carrier");
            Assert.True(session.PressSoftKey("Mod Ref Pwr"));
            Assert.True(session.Enter("-20"));
            session.Container.Redraw();

            Assert.Contains("Reference Power For Mcs: -20.00", Find<OrfsSweptDisplay>(session.Container).First(t => t.Visible).Lines);
        }

        // ORFS: Marker > Properties, Select Marker 3, then Relative To > Marker 1 sets marker 3's reference; marker 1
        // keeps its own.
        [Fact]
        public void OrfsRelativeToSetsTheReferenceOfTheMarkerSelected() {
            Session session = new Session("OrfsViewContainer");
            IIntParameterArray reference = (IIntParameterArray)Data(session)["ReferenceTo"];
            int first = reference[0].Value;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Select Marker"));
            Assert.True(session.PressSoftKey("Marker 3"));
            Assert.True(session.PressSoftKey("Relative To"));
            Assert.True(session.PressSoftKey("Marker 1"));

            Assert.Equal(1, reference[2].Value);
            Assert.Equal(first, reference[0].Value);
        }

        [Fact]
        public void ListPowerStepParameterListNamesEachSettingBesideItsValue() {
            Session session = new Session("GsmLPSViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Parameter List"));
            session.Container.Redraw();

            Agilent.SA.Graph.SAM.SAMGrid grid = Find<Agilent.SA.Graph.SAM.SAMParameterGraph>(session.Container).Single().Grid;
            var rows = Enumerable.Range(1, grid.RowsCount - 1).ToDictionary(r => (string)grid[r, 0].Value, r => (string)grid[r, 2].Value);
            Assert.Equal("800 us", rows["Bar Width"]);
            Assert.Equal("5", rows["Number of Steps"]);
        }

        // The GSM list power step bar wires its handlers once: a radio band change reaches its handler once.
        [Fact]
        public void ListPowerStepGsmBarHearsEachParameterChangeOnce() {
            Session session = new Session("GsmLPSViewContainer");
            GsmMeasBar bar = Find<GsmMeasBar>(session.Container).Single();
            // The stand-in parameter keeps the handlers subscribed in its event's field.
            EventHandler handlers = (EventHandler)typeof(Parameter<object>).GetField("AfterValueChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(Data(session)["RadioBand"]);

            Assert.Equal(1, handlers.GetInvocationList().Count(h => h.Target == bar));
        }

        // Switching the mask reference between the estimated carrier power and the tailbits power
        // leaves only the chosen one on in the numeric results, which keep the GSM screen's layout.
        [Fact]
        public void PvtNumericResultsShowOnlyTheMaskReferenceChosenLast() {
            Session session = new Session(PvT);
            PvTMeasurement meas = (PvTMeasurement)session.Measurement;
            IEnumParameter maskRef = (IEnumParameter)Data(session)["PvT_MaskRefPowerType"];
            maskRef.Value = Agilent.SA.Types.GsmMaskRefPowerType.EstimatedCarrierPowerNSymbols;
            meas.ResultsUpdated = true;
            session.Container.Redraw();
            maskRef.Value = Agilent.SA.Types.GsmMaskRefPowerType.TailbitsPower;
            meas.ResultsUpdated = true;
            session.Container.Redraw();

            PvTGsmNumericResultDisplay display = Find<PvTGsmNumericResultDisplay>(session.Container).Single();
            Assert.True(display.TailbitsPowerOn);
            Assert.False(display.EstimatedCarrierPowerOn);
            // A GSM screen keeps its GSM layout through the updates.
            Assert.False(display.IsEdge);
        }

        // PvT Rise & Fall, Amplitude, then Next Window from the rise graph to the fall graph: the value entry moves to the fall
        // graph's reference.
        [Fact]
        public void PvtNextWindowMovesTheAmplitudeEntryToTheFallGraph() {
            Session session = new Session(PvT, true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise & Fall"));
            session.PressHardKey("Amplitude");
            Application.DoEvents();
            Assert.Same(Data(session)["PVT_YRefLevel_Rise"], session.View.PanelBase.ActiveFunction.SelectedObject);
            session.PressHardKey("NextWindow");
            Application.DoEvents();

            Assert.Same(Data(session)["PVT_YRefLevel_Fall"], session.View.PanelBase.ActiveFunction.SelectedObject);
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control {
            foreach (Control child in parent.Controls) {
                if (child is T) yield return (T)child;
                foreach (T found in Find<T>(child)) yield return found;
            }
        }

        // The Marker key opens the screen's marker panel (the handler names the GSM mode RFEnvelope) and turns marker 1 on;
        // its Delta key makes marker 1 a delta marker.
        [Fact]
        public void PvtMarkerKeyOpensTheMarkerPanelWithMarkerOneOn() {
            Session session = new Session(PvT);
            session.PressHardKey("Marker");
            Assert.Equal("PvTMarkerPanelInfo", session.Panel.GetType().Name);
            Assert.True(((IBooleanParameterArray)session.Measurement.DataDictionary["MarkerState"])[0].Value);
            Assert.True(session.PressSoftKey("Delta"));
            Assert.Equal(Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Delta, ((IEnumParameterArray)session.Measurement.DataDictionary["MarkerTypeEnum"])[0].Value);
        }

        // Power step Delta: marker 2 (RelativeTo) turns on where marker 1 stood; marker 1's time entered is from it, and
        // the envelope draws it at its own level, which the readout shows.
        [Fact]
        public void PowerStepDeltaMarkerReadsItsTimeFromItsReference() {
            Session session = new Session("PowerStepViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.Enter("2 ms"));
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("Marker");
            Assert.True(session.Enter("4 ms"));
            session.Container.Redraw();
            Application.DoEvents();

            PconRfEnvelopeGraph graph = ((PowerStepViewContainer)session.Container).RFEnvelopeGraph;
            Assert.Equal(2e-3, graph.Markers[1].X, 6);
            Assert.Equal(6e-3, graph.Markers[0].X, 6);
            Assert.Equal(4e-3, graph.MarkerReadOut.FirstLineText.Value, 6);
            IDoubleParameterArray y = (IDoubleParameterArray)Data(session)["MarkerYValue"];
            Assert.Equal(y[0].Value, graph.Markers[0].Y, 6);
            Assert.True(y[0].Value < y[1].Value);
        }
    }
}
