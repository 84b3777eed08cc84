using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Measurements.Toi;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Screens opened as the start opens them (the application's view on screen) draw the results
    /// their measurement computes from its settings, on opening and after a setting changes.
    /// </summary>
    public class ResultsOnOpeningTests : System.IDisposable {
        // The screen a test opened: closed after it, so that its draw timer does not run on in the later tests.
        private Session _session;

        public void Dispose() {
            _session?.Container.Dispose();
        }

        private static IEnumerable<T> All<T>(Control parent) where T : Control {
            foreach (Control c in parent.Controls) {
                if (c is T t)
                    yield return t;
                foreach (T inner in All<T>(c))
                    yield return inner;
            }
        }

        // The TOI graph shows the measured trace across the set center and span at once, and follows a new center.
        [Fact]
        public void ToiGraphDrawsTheTraceAcrossTheSetSpan() {
            Session session = _session = new Session("ToiViewContainer", true);
            Application.DoEvents();
            ToiGraph graph = All<GraphControl>(session.Container).Single().ToiGraph;
            ToiResults results = ((ToiMeasurement)session.Measurement).Results;
            Assert.Equal(results.Y, graph.Traces[0].Data);

            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("1.002 GHz");
            Application.DoEvents();
            double span = ((IFrequencyParameter)session.Measurement.DataDictionary["Span"]).Value;
            Assert.Equal(1.002e9 - span / 2, graph.XStart);
            Assert.Equal(results.Y, graph.Traces[0].Data);
            Assert.Equal(1.002e9 - span / 2, results.X[0]);
        }
        // The ORFS modulation and switching table fills the screen with a row an offset of the set list, and
        // follows the list when it is changed to the short one.
        [Fact]
        public void OrfsTableShowsARowAnOffsetOfTheSetList() {
            Session session = _session = new Session("OrfsViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.Container.Redraw();
            Agilent.SA.Graph.OrfsMultiOffsetModTransDisplay table = All<Agilent.SA.Graph.OrfsMultiOffsetModTransDisplay>(session.Container).Single();
            Assert.True(table.Height > 0);
            Assert.Contains("Modulation Offset Power: " + (((IIntParameter)d["NumModOffsets"]).Value - 1), table.Lines);

            ((IEnumParameter)d["MultiOffsetFreqList"]).Value = Agilent.SA.MAC.Orfs.MultiOffsetFreqencyList.Short;
            session.Container.Redraw();
            Assert.Contains("Modulation Offset Power: " + (((IIntParameter)d["NumModOffsets"]).Value - 1), table.Lines);
            Assert.Contains("Switching Offset Power: " + (((IIntParameter)d["NumTransOffsets"]).Value - 1), table.Lines);

            // The Meas Type menu's Modulation shows the modulation table alone, measured again.
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Type"));
            Assert.True(session.PressSoftKey("Modulation"));
            Application.DoEvents();
            session.Container.Redraw();
            Agilent.SA.Graph.OrfsMultiOffsetDisplay modulation = All<Agilent.SA.Graph.OrfsMultiOffsetDisplay>(session.Container).Single(w => w.Visible);
            Assert.Contains("Offset Power: " + (((IIntParameter)d["NumModOffsets"]).Value - 1), modulation.Lines);
        }

        // The list power step screen opens on its results: a value a step, which follows the input level.
        [Fact]
        public void ListPowerStepTableShowsEachStepsPower() {
            Session session = _session = new Session("LPSViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.Container.Redraw();
            DataGridView table = All<DataGridView>(session.Container).Single(g => g.Visible && g.Rows.Count > 0);
            double[] powers = ((SAListParameter<double>)d["LPS_StepPowerTrace"]).Value.ToArray();
            Assert.Equal(powers[1].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", table.Rows[1].Cells[2].Value);

            ((IAmplitudeParameter)d["Input Level"]).Value = -20;
            session.Container.Redraw();
            powers = ((SAListParameter<double>)d["LPS_StepPowerTrace"]).Value.ToArray();
            Assert.Equal(powers[1].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", table.Rows[1].Cells[2].Value);
        }

        // The IF monitor draws its trace across the set span about the set frequency, at the level the set IF RBW gives.
        [Fact]
        public void IfMonitorTraceFollowsTheSetFrequencyAndRbw() {
            Session session = _session = new Session("MonitorSpectrumViewContainer", true);
            var meas = (Agilent.SA.Measurements.IFMonitorSpectrum.MonitorSpectrumMeasurement)session.Measurement;
            session.Container.Redraw();
            Agilent.SA.Graph.DisplayBase graph = All<Agilent.SA.Graph.DisplayBase>(session.Container).First(g => g.Traces[0].Data != null);
            Assert.Equal(meas.TraceValueAt(0, 100e6), graph.Traces[0].Data[500], 3);

            Assert.True(session.PressSoftKey("Frequency"));
            session.Enter("200 MHz");
            session.Container.Redraw();
            double span = ((IFrequencyParameter)meas.DataDictionary["Span"]).Value;
            Assert.Equal(200e6 - span / 2, graph.XStart, 0);
            Assert.Equal(meas.TraceValueAt(0, 200e6), graph.Traces[0].Data[500], 3);
        }
        // The noise figure screen opens on its graph with the noise figure measured at each frequency of the set
        // range, and follows a new stop frequency.
        [Fact]
        public void NoiseFigureGraphDrawsTheMeasuredNoiseFigure() {
            Session session = _session = new Session("NoiseFigureViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.Container.Redraw();
            Application.DoEvents();
            var graph = All<Agilent.SA.Measurements.NoiseFigure.NoiseFigureCombineGraph>(session.Container).Single();
            Assert.Equal(((SAListParameterArray<double>)d["ResultTraceArray"])[0].Value.ToArray(), graph.Traces[0].Data);

            Assert.True(session.PressSoftKey("Stop Freq"));
            session.Enter("2 GHz");
            session.Container.Redraw();
            Application.DoEvents();
            Assert.Equal(2e9, graph.StopFrequency);
        }
        // The combined GSM screen's result list shows the burst power the input level gives, and follows a new level.
        [Fact]
        public void CombinedGsmResultListFollowsTheInputLevel() {
            Session session = _session = new Session("CGsmViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.Container.Redraw();
            Agilent.SA.Graph.SAM.SAMResultGraph table = All<Agilent.SA.Graph.SAM.SAMResultGraph>(session.Container).Single(g => g.Visible);
            Assert.Equal(Agilent.SA.Measurements.SAMManager.ResultText(((IAmplitudeParameter)d["ViewAveragedPwr"]).Value, "dBm"), table.Grid[1, 4].Value);

            ((IAmplitudeParameter)d["Input Level"]).Value = -20;
            session.Container.Redraw();
            Assert.Equal(Agilent.SA.Measurements.SAMManager.ResultText(((IAmplitudeParameter)d["ViewAveragedPwr"]).Value, "dBm"), table.Grid[1, 4].Value);
            Assert.StartsWith("-20", (string)table.Grid[1, 4].Value);
        }
    }
}
