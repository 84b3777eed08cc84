using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// RF envelope and spectrum graphs span ten divisions of the set scale from the set reference level, placed
    /// by the reference position the scale menus write.
    /// </summary>
    public class RfEnvelopeRangeTests : System.IDisposable {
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

        // Transmit power: the time axis starts at the reference (Left), then centres on it.
        [Fact]
        public void TxPowerEnvelopeTimeAxisFollowsTheReferencePosition() {
            Session session = _session = new Session("TdscdmaTxPowerViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            Application.DoEvents();
            Agilent.SA.Graph.TxPowerGraph graph = All<Agilent.SA.Graph.TxPowerGraph>(session.Container).Single();
            double scale = ((ITimeParameter)d["TXP_XScalePerDiv_RfEnv"]).Value;
            Assert.Equal(0, graph.XStart, 9);
            Assert.Equal(10 * scale, graph.XStop, 9);
            Assert.Equal(((IAmplitudeParameter)d["YRefValue"]).Value, graph.YTop, 6);

            ((IEnumParameter)d["TXP_XRefPosition_RfEnv"]).Value = XRefPosition.Center;
            Application.DoEvents();
            Assert.Equal(-5 * scale, graph.XStart, 9);
            Assert.Equal(5 * scale, graph.XStop, 9);
        }

        // ORFS single offset: the RF envelope's time axis, ten divisions long, centres on the reference at Center.
        [Fact]
        public void OrfsSingleOffsetEnvelopeTimeAxisCentresOnTheReference() {
            Session session = _session = new Session("OrfsViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Method"));
            Assert.True(session.PressSoftKey("Single Offset Examine"));
            Application.DoEvents();
            ((IEnumParameter)d["XRefPosRfEnv"]).Value = XRefPositionIQ.Center;
            Application.DoEvents();

            Agilent.SA.Graph.OrfsRfEnvelopeGraph graph = All<Agilent.SA.Graph.OrfsRfEnvelopeGraph>(session.Container.CurrentView).Single();
            double scale = ((ITimeParameter)d["XScalePerDivRfEnv"]).Value;
            Assert.Equal(-5 * scale, graph.XStart, 9);
            Assert.Equal(5 * scale, graph.XStop, 9);
        }

        // Power steps: the chip power graph hangs from the Ref Value entered (Top) and starts at the capture's start (Left).
        [Fact]
        public void PowerStepEnvelopeHangsFromTheRefValueEntered() {
            Session session = _session = new Session("PowerStepViewContainer", true);
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Ref Value"));
            session.Enter("-5 dBm");
            Application.DoEvents();

            Agilent.SA.Graph.PconRfEnvelopeGraph graph = All<Agilent.SA.Graph.PconRfEnvelopeGraph>(session.Container).Single();
            Assert.Equal(-5, graph.YTop, 6);
            Assert.Equal(-105, graph.YBottom, 6);
            Assert.Equal(0, graph.XStart, 9);
        }

        // Ref Position Top puts the reference level on the graph's top line: the analog demod RF spectrum and demod
        // waveform, the harmonics graph, the phase noise log plot and the ACP graph.
        [Theory]
        [InlineData("ADemodViewContainer", typeof(Agilent.SA.Measurements.ADemod.RFSpectrumControl), "YReferencePosition1", "ReferenceLevel1", "YScalePerDiv1")]
        [InlineData("ADemodViewContainer", typeof(Agilent.SA.Measurements.ADemod.DemodWaveformControl), "YReferencePosition2", "ReferenceLevel2", "YScalePerDiv2")]
        [InlineData("HarmonicsViewContainer", typeof(Agilent.SA.Measurements.Harmonics.GraphControl), "YReferencePosition", "YRefValue", "YScalePerDiv")]
        [InlineData("LogPlotViewContainer", typeof(Agilent.SA.Measurements.LogPlot.LogPlotResultControl), "YRefPosition", "YRefValue", "YScalePerDiv")]
        [InlineData("AcprViewContainer", typeof(Agilent.SA.Graph.AcprGraph), "YRefPosition", "YRefValue", "YScalePerDiv")]
        public void RefPositionTopHangsTheGraphFromTheReferenceLevel(string container, System.Type control, string position, string level, string scale) {
            Session session = _session = new Session(container, true);
            IDataDictionary d = session.Measurement.DataDictionary;
            ((IEnumParameter)d[position]).Value = "Top";
            ((Keysight.SA.Data.IDataObject)d[level]).Value = -20.0;
            Application.DoEvents();

            Control result = All<Control>(session.Container).First(c => c.GetType() == control);
            var graph = result as Agilent.SA.Graph.DisplayBase ?? (Agilent.SA.Graph.DisplayBase)control.GetProperties().First(p => typeof(Agilent.SA.Graph.DisplayBase).IsAssignableFrom(p.PropertyType)).GetValue(result);
            Assert.Equal(-20, graph.YTop, 6);
            Assert.Equal(-20 - 10 * System.Convert.ToDouble(((Keysight.SA.Data.IDataObject)d[scale]).Value), graph.YBottom, 6);
        }

        // TD-SCDMA power vs time, Amplitude > Reference Position pressed once: the key steps from Top to Ctr and the
        // graph puts the reference level on its middle line.
        [Fact]
        public void ReferencePositionPressPutsTheReferenceOnTheMiddleLine() {
            Session session = _session = new Session("TdscdmaPvTViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Reference Position"));
            Application.DoEvents();

            Assert.Equal("Ctr", session.Panel.VisibleKeys.Single(k => k.Label == "Reference Position").StateText);
            Agilent.SA.Graph.PvTRFEnvelopeGraphTDSCDMA graph = All<Agilent.SA.Graph.PvTRFEnvelopeGraphTDSCDMA>(session.Container).Single();
            double reference = ((IAmplitudeParameter)d["YRefValue"]).Value;
            double scale = ((IRelativeAmplitudeParameter)d["YScalePerDiv"]).Value;
            Assert.Equal(reference + 5 * scale, graph.YTop, 6);
            Assert.Equal(reference - 5 * scale, graph.YBottom, 6);
        }

        // Bluetooth transmit analysis, spectrum window, Amplitude > Reference Position pressed twice (Top, Center,
        // Bottom): the spectrum rises from the reference level on its bottom line.
        [Fact]
        public void TransmitAnalysisSpectrumRisesFromTheReferenceAtBottom() {
            Session session = _session = new Session("TransmitAnalysisMeasViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("NextWindow");
            session.PressHardKey("NextWindow");
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Reference Position"));
            Assert.True(session.PressSoftKey("Reference Position"));
            Application.DoEvents();

            Assert.Equal("Bottom", session.Panel.VisibleKeys.Single(k => k.Label == "Reference Position").StateText);
            var graph = All<Agilent.SA.Measurements.TransmitAnalysisMeasurement.BaseGraph>(session.Container).Single();
            double reference = ((IAmplitudeParameter)d["ReferenceLevel_FFT"]).Value;
            double scale = ((IRelativeAmplitudeParameter)d["ScalePerDivision_FFT"]).Value;
            Assert.Equal(reference, graph.YBottom, 6);
            Assert.Equal(reference + 10 * scale, graph.YTop, 6);
        }

        // GSM power vs time: the amplitude axis hangs from the reference at Top, and rises from it at Bottom.
        [Fact]
        public void PvTEnvelopeAmplitudeAxisFollowsTheReferencePosition() {
            Session session = _session = new Session("Agilent.SA.Measurements.PvT.PvTViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            Application.DoEvents();
            Agilent.SA.Graph.PvTRFEnvelopeGraph graph = All<Agilent.SA.Graph.PvTRFEnvelopeGraph>(session.Container).Single();
            double reference = ((IAmplitudeParameter)d["PVT_YRefLevel_RfEnv"]).Value;
            double scale = ((IRelativeAmplitudeParameter)d["YScalePerDiv"]).Value;
            Assert.Equal(reference, graph.YTop, 6);
            Assert.Equal(reference - 10 * scale, graph.YBottom, 6);

            ((IEnumParameter)d["PVT_YRefPosition_RfEnv"]).Value = YRefPosition.Bottom;
            Application.DoEvents();
            Assert.Equal(reference, graph.YBottom, 6);
            Assert.Equal(reference + 10 * scale, graph.YTop, 6);
        }

        // ORFS swept: Amplitude > Reference Position pressed twice steps from Top to Bottom, and the spectrum graph rises
        // from the reference level; Span > Reference Position pressed twice steps from Center through Right to Left, and
        // the graph starts at the reference frequency.
        [Fact]
        public void OrfsSweptSpectrumStandsOnTheReferenceAtBottomAndLeft() {
            Session session = _session = new Session("OrfsViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Method"));
            Assert.True(session.PressSoftKey("Swept"));
            Application.DoEvents();
            foreach (string hardKey in new[] { "Amplitude", "Span" }) {
                session.PressHardKey(hardKey);
                Assert.True(session.PressSoftKey("Reference Position"));
                Assert.True(session.PressSoftKey("Reference Position"));
                Application.DoEvents();
            }

            Agilent.SA.Spectrum.SemGraph graph = ((Agilent.SA.Measurements.Orfs.OrfsViewContainer)session.Container).SpectrumView.SpectrumGraphWindow;
            double reference = ((IAmplitudeParameter)d["YRefValue"]).Value;
            double scale = ((IRelativeAmplitudeParameter)d["YScalePerDiv"]).Value;
            Assert.Equal(reference, graph.YBottom, 6);
            Assert.Equal(reference + 10 * scale, graph.YTop, 6);
            double xReference = ((IFrequencyParameter)d["XRefValueSpectrum"]).Value;
            double xScale = ((IFrequencyParameter)d["XScalePerDivSpectrum"]).Value;
            Assert.Equal(xReference, graph.XStart, 3);
            Assert.Equal(xReference + 10 * xScale, graph.XStop, 3);
        }

        // GSM power vs time: after a peak search, Delta leaves marker 2 (the reference) at the peak; the time entered
        // then is marker 1's distance from it, and its level the difference from the reference's.
        [Fact]
        public void PvTDeltaMarkerReadsItsTimeAndLevelFromItsReference() {
            Session session = _session = new Session("Agilent.SA.Measurements.PvT.PvTViewContainer", true);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            double peak = ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerXValue"])[0].Value;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("Marker");
            Assert.True(session.Enter("800 us"));
            session.Container.Redraw();

            Agilent.SA.Graph.PvTRFEnvelopeGraph graph = All<Agilent.SA.Graph.PvTRFEnvelopeGraph>(session.Container).Single();
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.None, graph.Markers[1].Mode);
            Assert.Equal(peak, graph.Markers[1].X, 9);
            Assert.Equal(peak + 800e-6, graph.Markers[0].X, 9);
            Assert.Equal(800e-6, graph.MarkerReadOut.FirstLineText.Value, 9);
            double level = ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0].Value;
            Assert.Equal(graph.Markers[0].Y - graph.Markers[1].Y, level, 1);
            Assert.True(level < -50);
        }

        // WLAN power vs time > Rise & Fall: the fall graph draws its ramp lines at the ramp down start and stop times,
        // and Ramp Line Off takes them away from the next result.
        [Fact]
        public void WlanFallGraphDrawsRampLinesUntilRampLineOff() {
            Session session = _session = new Session("Agilent.SA.Measurements.WlanPvT.PvTViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise && Fall"));
            session.Container.Redraw();
            Agilent.SA.Graph.PvTFallGraphWlan graph = All<Agilent.SA.Graph.PvTFallGraphWlan>(session.Container).Single();
            graph.Dock = DockStyle.None;
            graph.Size = new System.Drawing.Size(600, 300);
            double[] ramp = { ((ITimeParameter)session.Measurement.DataDictionary["PVT_RampDownStart"]).Value, ((ITimeParameter)session.Measurement.DataDictionary["PVT_RampDownStop"]).Value };
            System.Func<int> white = () => {
                using (var bitmap = new System.Drawing.Bitmap(graph.Width, graph.Height)) {
                    graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    var grid = graph.Graticule.DrawArea;
                    return ramp.Sum(t => Enumerable.Range(grid.Top, grid.Height).Count(y => bitmap.GetPixel(graph.Coordinate.XTransform(t), y).ToArgb() == System.Drawing.Color.White.ToArgb()));
                }
            };
            Assert.True(white() > graph.Graticule.DrawArea.Height);

            Assert.True(session.PressSoftKey("Ramp  Line"));
            ((Agilent.SA.Measurements.WlanPvT.WlanPvTMeasurement)session.Measurement).Measure();
            session.Container.Redraw();
            Assert.Equal(0, white());
        }

        // LTE-A power vs time > Rise & Fall: the rise graph spans the burst's ramp up and the fall graph its ramp down.
        [Fact]
        public void LteAdvRiseAndFallGraphsHoldTheBurstsEdges() {
            Session session = _session = new Session("LteAdvPvTViewContainer", true);
            IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise && Fall"));
            Application.DoEvents();
            var rise = All<Agilent.SA.Graph.PvTRiseGraphTDLTE>(session.Container).Single();
            var fall = All<Agilent.SA.Graph.PvTFallGraphTDLTE>(session.Container).Single();
            Assert.InRange(((ITimeParameter)d["PVT_RampUpStart"]).Value, rise.XStart, rise.XStop);
            Assert.InRange(((ITimeParameter)d["PVT_RampUpStop"]).Value, rise.XStart, rise.XStop);
            Assert.InRange(((ITimeParameter)d["PVT_RampDownStart"]).Value, fall.XStart, fall.XStop);
            Assert.InRange(((ITimeParameter)d["PVT_RampDownStop"]).Value, fall.XStart, fall.XStop);
        }
    }
}
