using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Acpr;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Readbacks and graph axes that follow the settings, on screens opened the way the start opens them.
    /// </summary>
    public class ReadbackTests {
        internal static IEnumerable<Control> AllControls(Control parent) {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        [Fact]
        public void AcpCenterFrequencyEntryMovesTheShownCenterAndTheGraphAxis() {
            Session session = new Session("AcprViewContainer", true);
            IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("2 GHz");
            Application.DoEvents();

            // The bar and the graph read the center shown (the analyzer's, offset included).
            IFrequencyParameter shown = data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            Assert.Equal(2e9, shown.Value);
            double[] axis = AllControls(session.Container).OfType<AcprGraphResult>().Single().m_acprGraph.StartStopFreq;
            Assert.Equal(2e9, (axis[0] + axis[1]) / 2, 0);

            data.SafeGet<IFrequencyParameter>("Frequency Offset").Value = 10e6;
            Assert.Equal(2.01e9, shown.Value);
            Assert.Equal(2e9, data.SafeGet<IFrequencyParameter>("Center Frequency").Value);
        }

        // The DVB-T2 EVM polar metrics read each result on the line of its name: the EVM the
        // measurement computed from its symbols, and its Tx power in dBm.
        [Fact]
        public void T2EvmPolarMetricsShowEachValueBesideItsName() {
            Session session = new Session("T2EVMViewContainer", true);
            session.Container.Redraw();
            var display = AllControls(session.Container).OfType<Agilent.SA.Graph.DTVEvmIqPolarNumericDisplay>().First();

            Assert.Equal(((IParameter)session.Measurement.DataDictionary["EVM"]).FormattedValue, display.EVMrms.Text);
            Assert.Equal(display.EVM_label.Top, display.EVMrms.Top);
            Assert.Equal("Tx Power:", display.ClockErr_Label.Text);
            Assert.EndsWith("dBm", display.ClockErrorValue.Text);
            Assert.Equal(display.ClockErr_Label.Top, display.ClockErrorValue.Top);
        }

        // The 1xEV-DO reverse link rho metrics give each limit the verdict the bar gives them all
        // (PASS: no limit failed).
        [Fact]
        public void RlRhoMetricsLimitVerdictsAgreeWithTheBar() {
            Session session = new Session("RLRhoCdma1xevViewContainer", true);
            session.Container.Redraw();
            Application.DoEvents();
            var metrics = AllControls(session.Container).OfType<Agilent.SA.Measurements.RLRhoCdma1xev.RLRhoCdma1xevPolarResultMetrics>().First();

            Assert.True(((IBooleanParameter)session.Measurement.DataDictionary["EVDO RL EVM Pass/Fail Result"]).Value);
            Assert.All(metrics.PassFail, failed => Assert.Equal(0, failed));
        }

        // The cdma2000 rho metrics flag no limit that the results pass (with a limit entered), and the bar reads PASS.
        [Fact]
        public void Cdma2kRhoFailureFlagsAgreeWithTheBar() {
            Session session = new Session("RhoCdma2kViewContainer", true);
            ((IDoubleParameter)session.Measurement.DataDictionary["Peak CDE Limit"]).Value = -30;
            System.Threading.Thread.Sleep(Agilent.SA.Measurements.Cdma2kRho.RhoCdma2kMeasurement.CaptureTime);
            session.Container.Redraw();
            Application.DoEvents();
            var metrics = AllControls(session.Container).OfType<Agilent.SA.Measurements.Cdma2kRho.RhoCdma2kPolarMetricsGraph>().First();

            Assert.False(((IBooleanParameter)session.Measurement.DataDictionary["Pass/Fail"]).Value);
            Assert.All(new[] { metrics.FailIndRho, metrics.FailIndEvmRms, metrics.FailIndEvmPeak, metrics.FailIndPeakCde }, flag => Assert.False(flag.Visible));
        }

        // The log plot reads the carrier power the measurement takes with each result, in dBm.
        [Fact]
        public void LogPlotReadsTheMeasuredCarrierPower() {
            Session session = new Session("LogPlotViewContainer", true);
            session.Container.Redraw();
            Application.DoEvents();
            var graph = AllControls(session.Container).OfType<Agilent.SA.Measurements.LogPlot.LogPlotResultControl>().First().LogPlotGraph;

            Assert.Equal(((IDoubleParameter)session.Measurement.DataDictionary["ReferenceLevel"]).Value - 10, graph.CarrierPower.Value);
            Assert.Equal("dBm", graph.CarrierPower.Unit);
        }

        // The noise figure screen puts its settings (start and stop frequency, bandwidth, points)
        // across the screen under the graph, where their text has room.
        [Fact]
        public void NoiseFigureSettingsLieUnderTheGraph() {
            Session session = new Session("NoiseFigureViewContainer", true);
            Application.DoEvents();
            var graph = AllControls(session.Container).OfType<Agilent.SA.Measurements.NoiseFigure.NFCombineGraphResult>().First();
            var settings = AllControls(session.Container).OfType<Agilent.SA.Measurements.NoiseFigure.DataDisplayControl>().First();

            Assert.True(settings.Top >= graph.Bottom);
            Assert.Equal(graph.Width, settings.Width);
        }

        // The WLAN MIMO screen opens on its I/Q polar view, whose summary shows each stream's
        // results (a value of the per-stream arrays in each cell).
        [Fact]
        public void WlanMimoSummaryShowsEachStreamsResults() {
            Session session = new Session("WLANEvmMimoViewContainer", true);
            session.Container.Redraw();
            var grid = AllControls(session.Container).OfType<Agilent.SA.Graph.EvmMaxAvgResultsMimo2x2>().First();

            IParameterArray power = (IParameterArray)session.Measurement.DataDictionary["AvgPwrAvgChArray"];
            Assert.Equal(power[1].FormattedValue, grid[6, 1, false].Text);
            Assert.NotEqual("", grid[0, 0, true].Text);
        }

        // The noise figure screen: Marker > Normal, then Peak Search, puts marker 1 at the frequency of the highest noise
        // figure measured (which varies across the band), and the readout reads that frequency and noise figure.
        [Fact]
        public void NoiseFigurePeakSearchReadsTheHighestNoiseFigure() {
            Session session = new Session("NoiseFigureViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            Application.DoEvents();

            var meas = (Agilent.SA.Measurements.NoiseFigure.NoiseFigureMeasurement)session.Measurement;
            double[] nf = meas.TraceValues(1);
            int top = System.Array.IndexOf(nf, nf.Max());
            Assert.True(nf[top] > nf[0]);
            var graph = AllControls(session.Container).OfType<Agilent.SA.Measurements.NoiseFigure.NoiseFigureCombineGraph>().Single();
            Assert.Equal(meas.Frequencies[top], graph.MarkerReadOut.FirstLineText.Value);
            Assert.Contains(nf[top].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // The noise figure screen: after Peak Search, Marker Delta leaves marker 2 on the highest noise figure and Next
        // Peak moves marker 1 to the next peak; its readout reads frequency and noise figure from marker 2.
        [Fact]
        public void NoiseFigureDeltaNextPeakReadsFromTheReference() {
            Session session = new Session("NoiseFigureViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();
            Application.DoEvents();

            var meas = (Agilent.SA.Measurements.NoiseFigure.NoiseFigureMeasurement)session.Measurement;
            double[] nf = meas.TraceValues(1);
            int top = System.Array.IndexOf(nf, nf.Max());
            Assert.Equal(meas.Frequencies[0], meas.MarkerDataHandler.GetMarkerAbsXPosition(0));
            Assert.Equal(meas.Frequencies[top], meas.MarkerDataHandler.GetMarkerAbsXPosition(1));
            var graph = AllControls(session.Container).OfType<Agilent.SA.Measurements.NoiseFigure.NoiseFigureCombineGraph>().Single();
            Assert.Equal(meas.Frequencies[0] - meas.Frequencies[top], graph.MarkerReadOut.FirstLineText.Value);
            Assert.Contains((nf[0] - nf[top]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }
    }
}
