using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The code domain and modulation screens opened as the start opens them: what their graphs and metrics draw after
    /// a redraw, against what the measurement's settings give.
    /// </summary>
    public class CodeDomainModulationTests {
        // The controls of a type on the shown view.
        private static IEnumerable<T> All<T>(Control root) where T : Control {
            foreach (Control c in root.Controls) {
                if (!c.Visible) continue;
                if (c is T) yield return (T)c;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        private static void Redraw(Session session) {
            session.Container.Redraw();
            Application.DoEvents();
        }

        [Fact]
        public void CodeDomainGraphDrawsEachCodesPowerOverItsMetricsAndFollowsTheBaseCodeLength() {
            Session session = new Session("CdpCdma2kViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            Redraw(session);

            var view = ((Agilent.SA.Measurements.CodeDomainCdma2k.CdpCdma2kViewContainer)session.Container).ViewCdpAndMetricsDownlink;
            CodeDomainOvsfBarGraph graph = view.CdpGraph.CodeDomainOvsfGraph;
            float[] power = d.SafeGet<SAListParameterArray<float>>("TraceArray")[0].Value;
            double div = d.SafeGet<IDoubleParameter>("YScaleDivCodeDomainPower1").Value, top = d.SafeGet<IDoubleParameter>("YScaleRefCodeDomainPower1").Value;
            // Each bar's height above the bottom of the ten divisions: the code's power below the top of the scale.
            Assert.Equal(power.Select(p => 10 * div - Math.Max(0, top - p)), graph.CData[0].DataAsSet, new Tolerance(1e-4));
            Assert.True(view.CdpGraph.Height > 0 && view.CdpMetrics.Top >= view.CdpGraph.Bottom);

            d.SafeGet<IIntParameter>("BaseCodeLength").Value = 128;
            Redraw(session);
            Assert.Equal(128, graph.CData[0].DataAsSet.Length);
        }

        [Fact]
        public void EvdoCodeDomainWithIqNotCombinedDrawsTheIAndQBranchOfEachCode() {
            Session session = new Session("Cdp1xEvdoViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            Redraw(session);

            CodeDomainOvsfBarGraph[] graphs = All<CodeDomainOvsfBarGraph>(session.Container).ToArray();
            int codes = d.SafeGet<IIntParameter>("WalshCodeLength").Value;
            Assert.Equal(2, graphs.Length);
            Assert.All(graphs, g => Assert.Equal(codes, g.CData[0].DataAsSet.Length));
            // The pilot on code 0: half its power in each branch, the I bar up from the bottom and the Q bar down from the top.
            Assert.True(graphs.Single(g => g.CScale.YMin == 0).CData[0].DataAsSet[0] > 0);
            Assert.True(graphs.Single(g => g.CScale.YMax == 0).CData[0].DataAsSet[0] < 0);
        }

        [Fact]
        public void CodeDomainAndConstellationAxesShowNoFrequencyOrPowerUnit() {
            Session session = new Session("CdpWcdmaViewContainer");
            Redraw(session);
            // Codes against their relative power: neither axis has a unit.
            CodeDomainOvsfBarGraph bars = All<CodeDomainOvsfBarGraph>(session.Container).First();
            Assert.Equal("", bars.XUnit + bars.YUnit);

            session = new Session("RhoWcdmaViewContainer");
            Redraw(session);
            ConstellationGraph polar = All<ConstellationGraph>(session.Container).Single();
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Math.Max(1, polar.Width), Math.Max(1, polar.Height)))
                polar.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
            // Q against I on one square scale: the x axis reads the ends of that scale, with no unit.
            Assert.Equal(new[] { polar.YBottom + " ", polar.YTop + " " }, new[] { polar.LowerLeftText, polar.LowerRightText });
            Assert.Equal("", polar.YUnit);
        }

        // W-CDMA code domain (base station): Meas Setup's P-Scramble Code key reads the detected code while it is found
        // automatically, and the manual code once auto is off.
        [Fact]
        public void WcdmaPowerAndMetricsViewKeepsItsCodeDomainPowerGraphOutOfTheErrorGraphsPlace() {
            // A screen that is not shown: the view's new graphs take the place of the screen's own.
            var meas = new Agilent.SA.Measurements.CodeDomainWcdma.CdpWcdmaMeasurement();
            var screen = new Agilent.SA.Measurements.CodeDomainWcdma.CdpWcdmaViewContainer(meas, new Agilent.SA.Application.Controls.ApplicationView());
            var cde = screen.CdeGraph;

            var view = new Agilent.SA.Measurements.CodeDomainWcdma.CdpAndMetricsViewDownlink(meas, screen);
            Assert.Same(cde, screen.CdeGraph);
            Assert.Same(view.CdpGraph, screen.CdpGraph);
        }

        [Fact]
        public void WcdmaViewsMadeWithoutAContainerHoldTheirOwnWindows() {
            var polar = new Agilent.SA.Measurements.CodeDomainWcdma.IqSymbolPolarViewDownlink();
            Assert.NotNull(polar.IqPolarGraph);
            Assert.NotNull(polar.CdpGraph);
            var metrics = new Agilent.SA.Measurements.CodeDomainWcdma.CdpAndMetricsViewDownlink();
            Assert.NotNull(metrics.CdpGraph);
            Assert.NotNull(new Agilent.SA.Measurements.CodeDomainWcdma.CdpAndCdeViewDownlink().CdeGraph);
            Assert.NotNull(new Agilent.SA.Measurements.CodeDomainWcdma.CdpAndCdeViewUplink().CdpGraphIqPhase);
            Assert.NotNull(new Agilent.SA.Measurements.CodeDomainWcdma.DemodBitsViewDownlink().DemodBitsTableDownlink);
            Assert.NotNull(new Agilent.SA.Measurements.CodeDomainWcdma.IqErrorView().IqErrorMetrics);
            Assert.NotNull(new Agilent.SA.Measurements.CodeDomainWcdma.IqSymbolPolarViewUplink().IqPolarGraph);
        }

        // W-CDMA code domain (mobile): the Symbol Boundary menu's Custom and Auto keys write the mobile test model they
        // stand for, as the power step's symbol boundary menu does.
        [Fact]
        public void WcdmaMobileSymbolBoundaryKeysWriteTheirTestModel() {
            Session session = new Session("CdpWcdmaViewContainer");
            session.PressHardKey("ModeSetup");
            session.PressSoftKey("Radio");
            session.PressSoftKey("Device");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Symbol Boundary"));
            Assert.True(session.PressSoftKey("Custom"));
            IEnumParameter boundary = session.Measurement.DataDictionary.SafeGet<IEnumParameter>("Symbol Boundary MS");
            Assert.Equal(Agilent.SA.Measurements.TestModel.TestModelWcdmaMsType.WCDMA4DPCH, boundary.Value);

            session.PressSoftKey("Symbol Boundary");
            Assert.True(session.PressSoftKey("Auto Detect"));
            Assert.Equal(Agilent.SA.Measurements.TestModel.TestModelWcdmaMsType.None, boundary.Value);
        }

        [Fact]
        public void WcdmaCodeDomainScrambleCodeKeyReadsTheCodeInUse() {
            Session session = new Session("CdpWcdmaViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            d.SafeGet<IIntParameter>("PrimaryScrambleCode").Value = 12;
            session.PressHardKey("MeasSetup");
            Func<string> readback = () => session.Panel.VisibleKeys.Single(k => k.Label == "P-Scramble Code").StateText;
            Assert.Equal("[Autodetect: " + (int)d.SafeGet<IDoubleParameter>("SresDetectedPscrambleCode").Value + "]", readback());

            d.SafeGet<IBooleanParameter>("PrimaryScrambleCodeAuto").Value = false;
            Assert.Equal("[12]", readback());
        }

        [Fact]
        public void WlanEvmPolarGraphAndMetricsShowTheDemodulatedSymbolsAndTheirErrorRisesWithTheAttenuation() {
            Session session = new Session("Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            Redraw(session);

            GraphTrace trace = All<ConstellationGraph>(session.Container).Single().Traces[0];
            WLANIqPolarNumericDisplay metrics = All<WLANIqPolarNumericDisplay>(session.Container).Single();
            int points = d.SafeGet<IIntParameter>("MeasInterval").Value * d.SafeGet<IIntParameter>("TotalSubCarrierNum").Value;
            Assert.True(trace.On);
            Assert.Equal(points, trace.NumValidPoints);
            double evm = d.SafeGet<IDoubleParameter>("RmsEvmAvg").Value;
            Assert.Equal(d.SafeGet<IDoubleParameter>("RmsEvmAvg").FormattedValue, metrics.AVG_EVM.Text);

            d.SafeGet<IParameter>("Mechanical Atten").Value = 30.0;
            Redraw(session);
            // The analyzer's noise 20 dB up: the EVM 20 dB up (ten times the error).
            Assert.Equal(evm + 20, d.SafeGet<IDoubleParameter>("RmsEvmAvg").Value, 6);
            Assert.Equal(d.SafeGet<IDoubleParameter>("RmsEvmAvg").FormattedValue, metrics.AVG_EVM.Text);
        }

        [Fact]
        public void CmmbEvmPolarGraphShowsTheMeasuredPointsOnceTheNextCaptureIsIn() {
            Session session = new Session("CMMBEvmViewContainer");
            Redraw(session);
            Redraw(session);

            GraphTrace trace = All<ConstellationGraph>(session.Container).Single().Traces[0];
            Assert.True(trace.On);
            Assert.True(trace.NumValidPoints > 0);
        }

        // Marker > Normal, Peak Search, Marker > Delta, then Peak Search > Next Peak on a screen.
        private static void PeakDeltaNextPeak(Session session) {
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Next Peak"));
            Redraw(session);
        }

        // The chips of the polar points, largest magnitude first.
        private static int[] ByMagnitude(double[] i, double[] q) {
            return Enumerable.Range(0, i.Length).OrderByDescending(k => i[k] * i[k] + q[k] * q[k]).ToArray();
        }

        // QPSK EVM: Peak Search puts marker 1 on the polar point of the largest magnitude, Delta leaves marker 2 there and
        // Next Peak moves marker 1 to the next lower point, its readout the chips, I and Q from marker 2.
        [Fact]
        public void QpskEvmDeltaAfterPeakSearchReadsTheNextPeakAgainstItsReference() {
            Session session = new Session("QpskEvmViewContainer");
            PeakDeltaNextPeak(session);

            var handler = ((Agilent.SA.Measurements.QpskEvm.QpskEvmMeasurement)session.Measurement).MarkerDataHandler;
            int[] chips = ByMagnitude(handler.PolarI, handler.PolarQ);
            Assert.Equal(chips[0], handler.GetMarkerChipIndex(1));
            Assert.Equal(chips[1], handler.GetMarkerChipIndex(0));
            ConstellationGraph graph = All<ConstellationGraph>(session.Container).Single();
            Assert.Equal("ΔMkr1 " + (chips[1] - chips[0]) + " chips", graph.MarkerReadOut.FirstLineText.FormatedString);
            Assert.Equal("X: " + (handler.PolarI[chips[1]] - handler.PolarI[chips[0]]).ToString("F5"), graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // TD-SCDMA EVM: the delta marker's readout (chips, I and Q) after Next Peak is its point less its reference's.
        [Fact]
        public void TdEvmDeltaAfterPeakSearchReadsTheNextPeakAgainstItsReference() {
            Session session = new Session("TdEvmViewContainer");
            PeakDeltaNextPeak(session);

            var handler = ((Agilent.SA.Measurements.TdEvm.TdEvmMeasurement)session.Measurement).MarkerDataHandler;
            int[] chips = ByMagnitude(handler.PolarI, handler.PolarQ);
            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(new double[] { chips[1], chips[0] }, new[] { handler.GetMarkerAbsXPosition(0), handler.GetMarkerAbsXPosition(1) });
            Assert.Equal(handler.PolarI[chips[1]] - handler.PolarI[chips[0]], d.SafeGet<IDoubleParameterArray>("MarkerXValue")[0].Value, 9);
            Assert.Equal(handler.PolarQ[chips[1]] - handler.PolarQ[chips[0]], d.SafeGet<IDoubleParameterArray>("MarkerYValue")[0].Value, 9);
            Assert.Equal("ΔMkr1 " + (chips[1] - chips[0]) + " chips", All<ConstellationGraph>(session.Container).Single().MarkerReadOut.FirstLineText.FormatedString);
        }

        // WiMAX OFDMA: after Delta and Next Peak, marker 2 stays on the largest symbol and the readout of marker 1 reads
        // the symbol and I from it.
        [Fact]
        public void WimaxOfdmaDeltaReadoutIsRelativeToItsReferenceMarker() {
            Session session = new Session("WimaxOfdmaModAnalysisViewContainer");
            PeakDeltaNextPeak(session);

            IDoubleParameterArray x = session.Measurement.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            ConstellationGraph graph = All<ConstellationGraph>(session.Container).First(g => g.Markers[0].Mode != Agilent.SA.Graph.MarkerMode.Off);
            Assert.NotEqual(x[1].Value, x[0].Value);
            Assert.Equal("ΔMkr1 " + (x[0].Value - x[1].Value).ToString("F5"), graph.MarkerReadOut.FirstLineText.FormatedString);
            Assert.Equal("I: " + (graph.Markers[0].X - graph.Markers[1].X).ToString("F5"), graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        private class Tolerance : IEqualityComparer<double> {
            private readonly double _tolerance;
            public Tolerance(double tolerance) { _tolerance = tolerance; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) <= _tolerance; }
            public int GetHashCode(double value) { return 0; }
        }
    }
}
