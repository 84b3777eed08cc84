/*
 * Drives the waveform and complex spectrum screens through a Session by hard keys, soft keys and
 * entries, then reads the drawn graphs out of the container's control tree. Each test compares
 * what a graph holds (trace data, axis steps, scale text, markers, readouts) with the parameters
 * in the measurement's data dictionary, so the graph and the data must agree after every setting.
 * Before a graph is read, Application.DoEvents lets queued window messages run and Redraw repaints
 * the container, so that a setting has reached the controls.
 */
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Waveform;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>The I/Q waveform screens draw the capture their settings give, on opening and after a setting.</summary>
    public class WaveformResultsTests {
        [Theory]
        [InlineData("WaveformViewContainer")]
        [InlineData("GsmWaveformViewContainer")]
        [InlineData("LteAdvWaveformViewContainer")]
        public void EnvelopeGraphAndTextShowTheCaptureOfTheInfoBwEntered(string name) {
            Session session = new Session(name);
            var data = session.Measurement.DataDictionary;
            // Find searches all child controls and Single requires exactly one match, so a missing
            // or duplicated control name fails the test here.
            IQWaveformOrgGraph graph = ((RfEnvelopeTraceResult)session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true).Single()).RfEnvelopeTraceGraph;
            IQWaveformTextGraph text = ((RfEnvelopeTextResult)session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeTextControl, true).Single()).m_RfEnvelopeTextGraph;
            session.Container.Redraw();
            // Eight megahertz is the opening information bandwidth that each of the three
            // containers must show.
            Assert.Equal(8e6, graph.IFBWText);
            // The float trace is widened to double so that xUnit compares the two sequences
            // element by element.
            Assert.Equal(((NativeSingleListParameter)data["WAV_RfEnvelopeTrace"]).Value.Select(v => (double)v), graph.Traces[0].Data);
            Assert.Equal(((IAmplitudeParameter)data["WAV_MeanPwr"]).Value, text.MeanPower);

            session.PressHardKey("BW");
            Assert.True(session.PressSoftKey("Info BW"));
            Assert.True(session.Enter("4 MHz"));
            // Lets pending window messages run, so any update posted by the entry is handled
            // before the redraw.
            Application.DoEvents();
            session.Container.Redraw();

            // 2 ms sampled at 1.25 times the information bandwidth.
            Assert.Equal(10000, graph.Traces[0].Data.Length);
            // 4 MHz times 1.25 gives 5e6 samples per second, so each step is 200 ns. Then 2 ms at
            // that rate gives the 10000 points checked above.
            Assert.Equal(1 / 5e6, graph.Traces[0].XStep, 12);
            Assert.Equal(4e6, graph.IFBWText);
            Assert.Equal(((IAmplitudeParameter)data["WAV_MeanPwr"]).Value, text.MeanPower);
        }

        // The complex spectrum screen: the spectrum across the span entered, and the capture's I and Q at its sample interval.
        [Fact]
        public void ComplexSpectrumDrawsTheSpectrumOfTheSpanEnteredAndTheIQCapture() {
            Session session = new Session("ComplexSpectrumViewContainer");
            var data = session.Measurement.DataDictionary;
            Agilent.SA.Spectrum.SpectralGraph spectrum = ((Agilent.SA.Measurements.ComplexSpectrum.SpectrumGraphResult)session.Container.Controls.Find("SpectrumControl", true).Single()).SpectrumGraph;
            IQWaveformGraph iq = ((Agilent.SA.Measurements.ComplexSpectrum.IQWaveformGraphResult)session.Container.Controls.Find("IQTraceControl", true).Single()).IQWaveformGraph;
            session.Container.Redraw();
            Assert.Equal(((NativeSingleListParameter)data["SPEC_SpectrumTrace"]).Value.Select(v => (double)v), spectrum.Traces[0].Data);
            Assert.Equal(((NativeSingleListParameter)data["WAV_ITrace"]).Value.Select(v => (double)v), iq.Traces[0].Data);
            // The I/Q trace's X step is the capture's sample interval itself, not a value derived
            // from the span.
            Assert.Equal(((ITimeParameter)data["WAV_SampleInterval"]).Value, iq.Traces[0].XStep);

            session.PressHardKey("Span");
            Assert.True(session.Enter("100 kHz"));
            session.Container.Redraw();

            double center = ((IFrequencyParameter)data["Center Frequency"]).Value;
            // XStart is half of the 100 kHz span below the center, compared to 3 decimals.
            Assert.Equal(center - 50e3, spectrum.Traces[0].XStart, 3);
            // The span is split into 800 steps of 125 Hz each.
            Assert.Equal(100e3 / 800, spectrum.Traces[0].XStep, 6);
            Assert.Equal(((NativeSingleListParameter)data["SPEC_SpectrumTrace"]).Value.Select(v => (double)v), spectrum.Traces[0].Data);
        }

        // The I/Q waveform's Y axis holds its I and Q about 0 V and its top reads that level in volts, with its prefix.
        [Fact]
        public void IQWaveformYAxisTopReadsTheLevelThatHoldsTheCaptureInVolts() {
            Session session = new Session("WaveformViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Waveform"));
            Application.DoEvents();
            session.Container.Redraw();
            Application.DoEvents();
            IQWaveformGraph graph = ((IQTraceResult)session.Container.Controls.Find("IQTraceResult", true).Single()).IQWaveformGraph;
            var data = session.Measurement.DataDictionary;
            double peak = ((NativeSingleListParameter)data["WAV_ITrace"]).Value.Concat(((NativeSingleListParameter)data["WAV_QTrace"]).Value).Max(v => System.Math.Abs(v));

            // The top must hold the whole capture with no more than a factor of two of headroom.
            // Bottom mirrors it, so the axis is centered on 0 V.
            Assert.InRange(graph.YTop, peak, 2 * peak);
            Assert.Equal(-graph.YTop, graph.YBottom, 12);
            Assert.Equal(UnitFormat.FormatWith("{0:A3}V", graph.YTop), graph.YTopText);
            // The micro prefix shows that the capture's level falls in the microvolt range.
            Assert.EndsWith("uV", graph.YTopText);
        }

        // Marker > Normal, then Peak Search: marker 1 stands on the envelope's highest sample, and its readout gives that time and power.
        [Fact]
        public void WaveformPeakSearchPutsMarkerOneOnTheEnvelopePeakAndItsReadoutAgrees() {
            Session session = new Session("WaveformViewContainer");
            var data = session.Measurement.DataDictionary;
            IQWaveformOrgGraph graph = ((RfEnvelopeTraceResult)session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true).Single()).RfEnvelopeTraceGraph;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Application.DoEvents();
            session.Container.Redraw();
            Application.DoEvents();

            float[] env = ((NativeSingleListParameter)data["WAV_RfEnvelopeTrace"]).Value;
            // IndexOf returns the first occurrence, so if two samples tie for the peak, the
            // earlier one sets the time. For example, index 250 at a 200 ns interval gives 50 µs.
            double time = System.Array.IndexOf(env, env.Max()) * ((ITimeParameter)data["WAV_SampleInterval"]).Value;
            Assert.Equal(time, graph.Markers[0].X, 12);
            Assert.Equal(env.Max(), graph.Markers[0].Y, 4);
            // The readout joins the time formatted by UnitFormat with the power to two decimals
            // and a unit, separated by two spaces. The invariant culture keeps the decimal point
            // independent of the machine's locale.
            Assert.Equal("Mkr1 " + UnitFormat.Format(time, "s") + "  " + env.Max().ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dBm", graph.MarkerReadoutText);
        }

        // Then Delta and Next Peak: marker 2 stays at the peak as the reference, marker 1 goes to the next lower point,
        // and its readout gives the time and level from the reference.
        [Fact]
        public void WaveformDeltaThenNextPeakReadsTheNextLowerPointFromTheReference() {
            Session session = new Session("WaveformViewContainer");
            var data = session.Measurement.DataDictionary;
            IQWaveformOrgGraph graph = ((RfEnvelopeTraceResult)session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true).Single()).RfEnvelopeTraceGraph;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Assert.True(session.PressSoftKey("Next Peak"));
            Application.DoEvents();
            session.Container.Redraw();
            Application.DoEvents();

            float[] env = ((NativeSingleListParameter)data["WAV_RfEnvelopeTrace"]).Value;
            double interval = ((ITimeParameter)data["WAV_SampleInterval"]).Value;
            // Sorting descending and taking the first value strictly below the top skips repeated
            // copies of the peak. If every sample were equal, First would throw and the test would
            // fail.
            float[] sorted = env.OrderByDescending(v => v).ToArray();
            double peak = System.Array.IndexOf(env, sorted[0]) * interval, next = System.Array.IndexOf(env, sorted.First(v => v < sorted[0])) * interval;
            // Markers[1] is marker 2, the reference left at the peak. Markers[0] is marker 1,
            // moved by Next Peak.
            Assert.Equal(peak, graph.Markers[1].X, 12);
            Assert.Equal(next, graph.Markers[0].X, 12);
            Assert.Equal(MarkerMode.Ref, graph.Markers[0].Mode);
            // The leading character is the Greek capital delta. Time is marker 1 minus the
            // reference, so it is negative when the lower point comes before the peak, and the
            // level difference is shown in dB rather than dBm.
            Assert.Equal("\u0394Mkr1 " + UnitFormat.Format(next - peak, "s") + "  " + (sorted.First(v => v < sorted[0]) - sorted[0]).ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " dB", graph.MarkerReadoutText);
        }

        // The complex spectrum: Normal, Peak Search, Delta, Next Peak; marker 2 stays at the spectrum's peak as the
        // reference and marker 1 reads the next lower point's frequency and level from it.
        [Fact]
        public void ComplexSpectrumDeltaThenNextPeakReadsTheNextLowerPointFromTheReference() {
            Session session = new Session("ComplexSpectrumViewContainer");
            var data = session.Measurement.DataDictionary;
            Agilent.SA.Spectrum.SpectralGraph graph = ((Agilent.SA.Measurements.ComplexSpectrum.SpectrumGraphResult)session.Container.Controls.Find("SpectrumControl", true).Single()).SpectrumGraph;
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Assert.True(session.PressSoftKey("Next Peak"));
            // Three rounds of message handling and redrawing, then a final pump, come before the
            // markers are read.
            for (int i = 0; i < 3; i++) {
                Application.DoEvents();
                session.Container.Redraw();
            }
            Application.DoEvents();

            float[] trace = ((NativeSingleListParameter)data["SPEC_SpectrumTrace"]).Value;
            double start = ((IFrequencyParameter)data["SPEC_StartFreq"]).Value, step = ((IFrequencyParameter)data["SPEC_Used_DeltaFreq"]).Value;
            // Where keeps only points strictly below the top, so next is the highest lower level.
            // If no point is lower, Max on the empty sequence throws.
            float top = trace.Max(), next = trace.Where(v => v < top).Max();
            // Frequency is start plus index times step. For example, a start of 1 GHz, a step of
            // 125 Hz and index 400 give 1.00005 GHz.
            double peak = start + System.Array.IndexOf(trace, top) * step, lower = start + System.Array.IndexOf(trace, next) * step;
            Assert.Equal(peak, graph.Markers[1].X, 3);
            Assert.Equal(lower, graph.Markers[0].X, 3);
            Assert.Equal(next, graph.Markers[0].Y, 3);
            Assert.True(graph.MarkerResults.IsDelta);
            // In delta mode, the first readout line holds the frequency offset from the reference
            // and the second line holds the level offset.
            Assert.Equal(lower - peak, graph.MarkerResults.FirstLine.Value, 3);
            Assert.Equal(next - top, graph.MarkerReadOut.SecondLineText.Value, 3);
        }
    }
}
