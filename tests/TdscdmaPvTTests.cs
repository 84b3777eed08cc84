/*
 * Drives the TD-SCDMA power vs time screen through a Session, plus one test each for the 1xEV-DO
 * power vs time and TD-SCDMA transmit power screens. Tests either press keys or write the
 * measurement's data dictionary directly, then call Redraw and compare the envelope graph, its
 * markers and readout, the slot table or the measurement bar with the dictionary values. Marker
 * tests rely on key order: Marker, then Delta, then Marker again before a time is entered. Results
 * written straight to the dictionary are followed by setting ResultsUpdated before the redraw.
 */
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Measurements.TdPvT;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The TD-SCDMA transmit power vs time screen and its menus, opened and driven the
    /// way the start (host/) opens and drives them.
    /// </summary>
    public class TdscdmaPvTTests {
        /// <summary>
        /// Most tests open this container; the 1xEV-DO and transmit power tests construct their own
        /// Session.
        /// </summary>
        private static Session Open() {
            return new Session("TdscdmaPvTViewContainer");
        }

        private static TdscdmaPvTViewContainer Container(Session session) {
            return (TdscdmaPvTViewContainer)session.Container;
        }

        /// <summary>
        /// The indexer returns an untyped object that each caller casts to the parameter type it
        /// expects, so a name bound to another type throws at the cast.
        /// </summary>
        private static IDataDictionary Data(Session session) {
            return session.Measurement.DataDictionary;
        }

        [Fact]
        public void PowerVsTimeScreenOpensWithItsEnvelopeSlotTableAndFrequencyPanel() {
            Session session = Open();
            // Redraw fills the envelope graph from the dictionary before its trace is read.
            session.Container.Redraw();

            PvTRfEnvelopeView view = Container(session).RfEnvelopeView;
            double[] envelope = view.RfEnvelopeGraph.Traces[0].Data;
            // The drawn trace must have exactly one point per value of the envelope list
            // parameter.
            Assert.Equal(((SAListParameter<double>)Data(session)["PVT_RfEnvelopeTrace"]).Value.Length, envelope.Length);
            // The first slot table row is TS0, so slots are numbered from zero.
            Assert.Equal("TS0", view.PvTNumericResultWindow.SlotTable.Items[0].Text);
            Assert.Equal("Frequency", session.Panel.Title);
        }

        [Fact]
        public void MaxHoldKeyOfTheTracePanelTurnsTheHoldTraceOn() {
            Session session = Open();
            session.PressHardKey("Trace");
            Assert.True(session.PressSoftKey("Max Hold Trace"));
            session.Container.Redraw();

            // Both the parameter and the graph's second trace (index 1) are checked, so the key
            // must set the state and the redraw must show it.
            Assert.True(((IBooleanParameter)Data(session)["PVT_MaxHoldState"]).Value);
            Assert.True(Container(session).RfEnvelopeView.RfEnvelopeGraph.Traces[1].On);
        }

        [Fact]
        public void ReferenceLevelEntryMovesTheScaleAndTheMeasuredBurst() {
            Session session = Open();
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Ref Value"));
            session.Enter("-20 dBm");
            session.Container.Redraw();

            Assert.Equal(-20, ((IAmplitudeParameter)Data(session)["YRefValue"]).Value);
            // The stand-in's burst sits 20 dB below the reference level.
            Assert.Equal(-40, ((IAmplitudeParameter)Data(session)["PVT_MeanPower"]).Value, 6);
        }

        [Fact]
        public void MarkerKeyTurnsTheSelectedMarkerOnAndReadsTheEnvelopeAtItsTime() {
            Session session = Open();
            session.PressHardKey("Marker");
            session.Container.Redraw();

            IDataDictionary data = Data(session);
            // A single Marker press turns marker 1 on; Same checks that the active function holds
            // the X value array element itself, not an equal object.
            Assert.True(((IBooleanParameterArray)data["MarkerState"])[0].Value);
            Assert.Same(((IParameterArray)data["MarkerXValue"])[0], session.Container.ActiveFunction.SelectedObject);
            GraphMarker marker = Container(session).RfEnvelopeView.RfEnvelopeGraph.Markers[0];
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, marker.Mode);
            // Marker 1 stands at 600 us, inside the burst at the reference level less 20 dB.
            Assert.Equal(-10, marker.Y, 6);
        }

        [Fact]
        public void ScrollKeyOpensThePagingKeysOfTheSlotTable() {
            Session session = Open();
            session.Container.Redraw();
            session.PressHardKey("ViewDisplay");
            // The cast on the next check throws if Scroll opened any panel type other than the
            // summary view settings panel.
            Assert.True(session.PressSoftKey("Scroll"));
            Assert.Equal("Scroll", session.Panel.Title);
            // Each paging key hands the container its kind of paging.
            Assert.Equal(TdscdmaPagingEventArgs.PagingType.BOTTOM, ((TdscdmaSummaryViewSettingsPanelInfo)session.Panel).LastPage.ButtonData);
        }

        [Theory]
        [InlineData(false, "PASS")]
        [InlineData(true, "FAIL")]
        public void LimitResultShowsPassOrFailOnTheMeasurementBar(bool fail, string cell) {
            Session session = Open();
            var meas = (TdscdmaPvTMeasurement)session.Measurement;
            ((IBooleanParameter)Data(session)["Calculate Climits Fail"]).Value = fail;
            // The flag is written first and ResultsUpdated set after it, so the redraw takes it as
            // a new result; the theory gives PASS for false and FAIL for true.
            meas.ResultsUpdated = true;
            session.Container.Redraw();

            Assert.Equal(cell, session.Container.MeasurementBar.CellAB);
        }

        // Delta: marker 2 (the reference) stays where marker 1 stood; marker 1's time entered is from it, and its level
        // reads the difference from the reference's.
        [Fact]
        public void DeltaMarkerReadsItsTimeAndLevelFromItsReference() {
            Session session = Open();
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("Marker");
            // After Delta, a second Marker press brings back the panel whose entry takes marker
            // 1's time; Enter returns whether the entry was accepted.
            Assert.True(session.Enter("500 us"));
            session.Container.Redraw();

            PvTRFEnvelopeGraphTDSCDMA graph = Container(session).RfEnvelopeView.RfEnvelopeGraph;
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[1].Mode);
            // Worked example: marker 1 stood at 600 us, so the reference (index 1) stays at 600
            // us, marker 1 (index 0) moves to 600 + 500 = 1100 us, and the readout shows the 500
            // us difference. Precision 9 compares to the nanosecond.
            Assert.Equal(600e-6, graph.Markers[1].X, 9);
            Assert.Equal(1100e-6, graph.Markers[0].X, 9);
            Assert.Equal(500e-6, graph.MarkerReadOut.FirstLineText.Value, 9);
            double level = ((IAmplitudeParameterArray)Data(session)["MarkerYValue"])[0].Value;
            // The delta level is marker 1's Y less the reference's Y; it must also be below -50,
            // so marker 1 at 1100 us is required to read far below the burst.
            Assert.Equal(graph.Markers[0].Y - graph.Markers[1].Y, level, 6);
            Assert.True(level < -50);
        }

        // 1xEV-DO power vs time: after a peak search, Delta leaves marker 2 (the reference) drawn where marker 1 stood; the
        // time entered then is marker 1's distance from it, and its level the difference from the reference's.
        [Fact]
        public void EvdoPvTDeltaMarkerReadsFromItsReference() {
            Session session = new Session("Agilent.SA.Measurements.PvT1xev.PvTViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            // The peak time is read before Delta, so it can be compared with where the reference
            // is left.
            double peak = ((IDoubleParameterArray)Data(session)["MarkerXValue"])[0].Value;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("Marker");
            Assert.True(session.Enter("100 us"));
            session.Container.Redraw();

            var container = (Agilent.SA.Measurements.PvT1xev.PvTViewContainer)session.Container;
            // Single fails unless exactly one result control's default graph in the envelope view
            // is a PvTRFEnvelopeGraph.
            PvTRFEnvelopeGraph graph = container.RfEnvelopeView.Windows.OfType<Agilent.SA.Application.Controls.ResultControl>().Select(w => w.DefaultGraph).OfType<PvTRFEnvelopeGraph>().Single();
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[1].Mode);
            Assert.Equal(peak, graph.Markers[1].X, 9);
            // With a peak at 300 us, for example, marker 1 must end at 400 us, 100 us after its
            // reference.
            Assert.Equal(peak + 100e-6, graph.Markers[0].X, 9);
            Assert.Equal(100e-6, graph.MarkerReadOut.FirstLineText.Value, 9);
            Assert.Equal(graph.Markers[0].Y - graph.Markers[1].Y, ((IDoubleParameterArray)Data(session)["MarkerYValue"])[0].Value, 6);
        }

        // The predefined PA mask with the limit mask display off: a new result leaves the lower mask off as well.
        [Fact]
        public void LowerMaskStaysOffWithTheLimitMaskOffAfterANewResult() {
            Session session = Open();
            Data(session).SafeGet<IEnumParameter>("PvT_MaskSelection").Value = MaskSelection.PredefinedPA;
            Data(session).SafeGet<IBooleanParameter>("PVT_LimitMaskState").Value = false;
            ((TdscdmaPvTMeasurement)session.Measurement).ResultsUpdated = true;
            session.Container.Redraw();

            // Index 4 of the envelope graph's traces is the one checked as the lower mask.
            Assert.False(Container(session).RfEnvelopeView.RfEnvelopeGraph.Traces[4].On);
        }

        // TD-SCDMA transmit power: the Peak Search key puts the selected marker on the burst's top, with its readout.
        [Fact]
        public void TxPowerPeakSearchPutsMarkerOneOnTheBurst() {
            Session session = new Session("TdscdmaTxPowerViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            TxPowerGraph graph = ((Agilent.SA.Measurements.TxPower.TxPowerViewContainer)session.Container).RfEnvelopeGraph;
            // Marker > Normal turns the marker on before Peak Search; its Y must match the static
            // BurstPower to one decimal place.
            Assert.Equal(Agilent.SA.Measurements.TxPower.TxPowerMeas.BurstPower, graph.Markers[0].Y, 1);
            Assert.Equal(graph.Markers[0].X, graph.MarkerReadOut.FirstLineText.Value, 9);
            // X must be above zero, so the readout check cannot pass with marker and readout both
            // left at zero.
            Assert.True(graph.Markers[0].X > 0);
        }
    }
}
