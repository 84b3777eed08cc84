/*
 * Opens the instrument's I/Q-style measurement screens by container name through a Session, then
 * drives them with hard keys, soft keys and typed entries and checks what results: which panel is
 * active, which values sit in the measurement's data dictionary, and which controls are shown. Get
 * reads a named parameter from the current measurement's dictionary, and Descendants walks the
 * WinForms control tree, so tests can find graphs nested at any depth. Each test builds its own
 * Session, so key presses in one test do not reach another. Within a test the order matters: a
 * soft key can only be pressed on the panel its hard key opened, and Enter fills the entry that
 * the last key selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.Waveform;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The I/Q analysis screens (waveform), opened and driven the way the start (host/)
    /// opens and drives them.
    /// </summary>
    public class IQAnalysisTests {
        /// <summary>
        /// Reads a named entry from the current measurement's data dictionary as T. Most tests call
        /// it again after each key press instead of keeping the object; where a test keeps the
        /// parameter, it sets or reads its Value later.
        /// </summary>
        private static T Get<T>(Session session, string name) {
            return session.Measurement.DataDictionary.SafeGet<T>(name);
        }

        /// <summary>
        /// Every container in this list must show its measurement bar as a direct child of the
        /// container, hold exactly one envelope control somewhere in its tree, and open on a
        /// frequency panel of FreqPanelInfo or a subclass of it, which is why IsAssignableFrom is
        /// used here instead of IsType.
        /// </summary>
        [Theory]
        [InlineData("WaveformViewContainer")]
        [InlineData("IQAnalyzerWaveformViewContainer")]
        [InlineData("PhaseNoiseWaveformViewContainer")]
        [InlineData("TdscdmaWaveformViewContainer")]
        [InlineData("WcdmaWaveformViewContainer")]
        [InlineData("Cdma1xevWaveformViewContainer")]
        [InlineData("Cdma2kWaveformViewContainer")]
        [InlineData("WimaxOfdmaWaveformViewContainer")]
        [InlineData("WlanWaveformViewContainer")]
        public void WaveformScreensOpenWithBarEnvelopeAndTheirMenus(string name) {
            Session session = new Session(name);
            // Controls holds only direct children, so this passes only when the bar is placed on
            // the container itself, not inside a nested panel.
            Assert.Contains(session.Container.MeasurementBar, session.Container.Controls.Cast<Control>());
            // With searchAllChildren set to true, Find searches the whole tree by control Name,
            // and Single requires exactly one match, so a duplicated envelope also fails.
            Assert.Single(session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true));
            Assert.IsAssignableFrom<FreqPanelInfo>(session.Panel);

            // PressHardKey returns whether the key was handled; the panel it opens is then read
            // from session.Panel.
            Assert.True(session.PressHardKey("Amplitude"));
            Assert.IsType<AmpYScalePanelInfo>(session.Panel);
            Assert.True(session.PressHardKey("BW"));
            Assert.IsType<BwPanelInfo>(session.Panel);
        }

        // The digital video waveform screens open on their channel menu; a channel entered there tunes the center.
        [Theory]
        [InlineData("CMMBWaveformViewContainer")]
        [InlineData("DTMBWaveformViewContainer")]
        [InlineData("ISDBTWaveformViewContainer")]
        [InlineData("DigitalCATVWaveformViewContainer")]
        [InlineData("DigitalVideoWaveformViewContainer")]
        public void DigitalVideoWaveformScreensTuneByTheChannelEnteredInTheirFrequencyMenu(string name) {
            // These containers open on a DVB frequency panel instead of the plain one, so the test
            // presses Frequency and checks that type before it types a channel.
            Session session = new Session(name);
            Assert.Single(session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true));
            Assert.True(session.PressHardKey("Frequency"));
            Assert.IsType<DVBFreqPanelInfo>(session.Panel);
            // The center is read before the channel is entered, so the comparison below shows that
            // the channel entry moved it.
            double before = Get<IFrequencyParameter>(session, "Center Frequency").Value;

            // Enter fills the field of the soft key just pressed, so the channel key must come
            // first; otherwise "30" would go to whatever entry the panel had active.
            Assert.True(session.PressSoftKey("Channel Number"));
            Assert.True(session.Enter("30"));

            // The int 30 is widened to double and compared exactly, so the channel must be stored
            // as the whole number typed.
            Assert.Equal(30, Get<IDoubleParameter>(session, "DVB Channel Number").Value);
            Assert.NotEqual(before, Get<IFrequencyParameter>(session, "Center Frequency").Value);
        }

        // The LTE-Advanced waveform screen opens on its carrier frequency menu; the offset entered there is held.
        [Fact]
        public void LteAdvWaveformFrequencyMenuTakesTheCenterFreqOffsetEntered() {
            Session session = new Session("LteAdvWaveformViewContainer");
            Assert.Single(session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true));
            Assert.True(session.PressHardKey("Frequency"));
            Assert.IsType<Agilent.SA.Measurements.LteAdvCommon.LteAdvFreqPanelInfo>(session.Panel);

            Assert.True(session.PressSoftKey("Center Freq Offset"));
            // The unit is parsed with the number: "5 MHz" gives 5 × 10^6 Hz, which is the 5e6
            // checked below.
            Assert.True(session.Enter("5 MHz"));

            Assert.Equal(5e6, Get<IFrequencyParameter>(session, AppParameterCatalog.CenterFreqOffset).Value);
        }

        // The GSM waveform screen opens on its mode's default panel (none here), with the GSM bar and the envelope.
        [Fact]
        public void GsmWaveformOpensWithItsBarEnvelopeAndMenus() {
            Session session = new Session("GsmWaveformViewContainer");
            // The GSM screen is checked for its own bar type, not only for the bar's presence.
            Assert.IsType<Agilent.SA.Measurements.GsmMeasBar>(session.Container.MeasurementBar);
            Assert.Single(session.Container.Controls.Find(ParameterNames.WAV_RfEnvelopeControl, true));

            Assert.True(session.PressHardKey("BW"));
            Assert.IsType<BwPanelInfo>(session.Panel);
        }

        [Fact]
        public void ViewDisplayKeySwitchesToTheIQTraceLayout() {
            // The result of the ViewDisplay press is not asserted; the following soft key press
            // fails if that panel did not open.
            Session session = new Session("WaveformViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Waveform"));

            // Three views of the same switch are checked: the enum parameter, a control named
            // IQTraceResult anywhere in the tree, and the container's active layout name.
            Assert.Equal(ViewType.IQTrace, Get<IEnumParameter>(session, ParameterNames.WAV_ViewType).Value);
            Assert.Single(session.Container.Controls.Find("IQTraceResult", true));
            Assert.Equal(LayoutName.IQTraceLayout, session.Container.ActiveLayoutName);
        }

        [Fact]
        public void NarrowerInfoBandwidthLowersTheMeasuredNoisePower() {
            Session session = new Session("WaveformViewContainer");
            // Mean power is read at the default bandwidth before the change, so it is the
            // reference for the drop below.
            double wide = Get<IAmplitudeParameter>(session, "WAV_MeanPwr").Value;
            session.PressHardKey("BW");
            // No soft key is pressed first, so the value goes to the entry the BW panel makes
            // active when it opens, which the next assertion shows is the info bandwidth.
            session.Enter("800 kHz");

            Assert.Equal(800e3, Get<IFrequencyParameter>(session, "WAV_InfoBw").Value);
            // A 10 dB drop is a factor of ten in power. With precision 0 xUnit rounds both sides
            // to whole numbers before comparing: -50.4 and -50.2 both give -50 and pass, while
            // -50.6 gives -51 and fails.
            Assert.Equal(wide - 10, Get<IAmplitudeParameter>(session, "WAV_MeanPwr").Value, 0);
        }

        [Fact]
        public void PeakSearchTurnsTheSelectedMarkerOnAtTheEnvelopePeak() {
            Session session = new Session("WaveformViewContainer");
            Assert.True(session.PressHardKey("PeakSearch"));

            // Marker modes are held per marker; index 0 is the first, selected marker, and its
            // value is read through IDataObject.
            IEnumParameterArray modes = Get<IEnumParameterArray>(session, ParameterNames.WAV_MarkerMode);
            Assert.Equal(eMarkerMode.Normal, ((Keysight.SA.Data.IDataObject)modes[0]).Value);
            double peak = Get<IAmplitudeParameter>(session, "WAV_MaxCurPwr").Value;
            double markerY = Get<IDoubleParameterArray>(session, "WAV_MarkerYValue")[0].Value;
            // Precision 3 rounds both values to three decimals, so the marker must sit on the peak
            // power to within about a thousandth of a unit.
            Assert.Equal(peak, markerY, 3);
        }
    

        [Fact]
        public void ComplexSpectrumSpanEntrySpreadsTheSpectrumAndPeakSearchFindsItsHighestPoint() {
            Session session = new Session("ComplexSpectrumViewContainer");
            Assert.True(session.PressHardKey("Span"));
            // The span panel is matched by its short type name, so any namespace holding a class
            // of that name passes.
            Assert.Equal("SpanPanelInfo", session.Panel.GetType().Name);
            session.Enter("2 MHz");

            var meas = (Agilent.SA.Measurements.ComplexSpectrum.ComplexSpectrumMeas)session.Measurement;
            Assert.Equal(2e6, Get<IFrequencyParameter>(session, "SPEC_Span").Value);
            // The span is checked in two places, the parameter and the first result trace holder,
            // so the entry must reach the trace as well as the setting.
            Assert.Equal(2e6, meas.ResultTraceHolders[0].Span);

            Assert.True(session.PressHardKey("PeakSearch"));
            // The trace is read after the peak search; trace.Max() promotes the float peak to
            // double, and the marker Y must match it to three decimals.
            float[] trace = meas.ResultTraceHolders[0].ResultTrace;
            double markerY = Get<IDoubleParameterArray>(session, "SPEC_MarkerYValue")[0].Value;
            Assert.Equal(trace.Max(), markerY, 3);
        }

        // Meas Setup > Advanced > If Gain: each gain key sets the gain it names.
        [Theory]
        [InlineData("Low Gain", Agilent.SA.Measurements.AutoIfGainState.LowGain)]
        [InlineData("High Gain", Agilent.SA.Measurements.AutoIfGainState.HighGain)]
        public void ComplexSpectrumIfGainKeysSetTheGainTheyName(string key, Agilent.SA.Measurements.AutoIfGainState gain) {
            // Each row walks the same menu path and then presses the key named in the row; the
            // enum stored in the gain state must equal the gain in that row.
            Session session = new Session("ComplexSpectrumViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Advanced"));
            Assert.True(session.PressSoftKey("If Gain"));
            Assert.True(session.PressSoftKey(key));
            Assert.Equal(gain, Get<IEnumParameter>(session, "SPEC_IFGainState").Value);
        }

        // Marker > Off takes the switched-off marker's readout off the spectrum.
        [Fact]
        public void ComplexSpectrumMarkerOffHidesItsReadout() {
            Session session = new Session("ComplexSpectrumViewContainer");
            session.PressHardKey("Marker");
            // The container is redrawn before each visibility check so that the readout's
            // visibility reflects the marker state at that moment.
            session.Container.Redraw();
            // AllControls comes from ReadbackTests; Single requires exactly one spectral graph in
            // the whole tree.
            var graph = ReadbackTests.AllControls(session.Container).OfType<Agilent.SA.Spectrum.SpectralGraph>().Single();
            Assert.True(graph.MarkerResults.IsVisible);
            Assert.True(session.PressSoftKey("Off"));
            session.Container.Redraw();
            Assert.False(graph.MarkerResults.IsVisible);
        }

        [Fact]
        public void VectorScreenOpensAndItsStatisticalPresetShowsCcdfAndMainTime() {
            Session session = new Session("VectorMeasViewContainer");
            Assert.Contains(session.Container.MeasurementBar, session.Container.Controls.Cast<Control>());
            Assert.True(session.PressHardKey("Trace"));
            // The trace panel is matched by full type name because the test names that type only
            // as a string.
            Assert.Equal("Agilent.SA.Measurements.Vector.TraceDetectorPanel", session.Panel.GetType().FullName);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Preset Statistical"));
            // The statistical preset is checked through the preset enum and through the data names
            // that the preset writes to traces 1 and 2.
            Assert.Equal(Agilent.SA.Measurements.Vector.VectorMeasurement.PresetViewType.PaStatistical,
                Get<IEnumParameter>(session, Agilent.SA.Measurements.Vector.NameStringVector.PresetView).Value);
            // KeyTrc builds the dictionary key of one trace's data name from the field name and
            // the trace number; the empty string is passed as its third argument.
            Assert.Equal("CCDF1", Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 1, "")).Value);
            Assert.Equal("Main Time1", Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 2, "")).Value);
        }

        [Theory]
        [InlineData(Agilent.SA.Measurements.DemodDig.Format.QPSK, "IQ Meas Time1", "Error Vector Time1")]
        [InlineData(Agilent.SA.Measurements.DemodDig.Format.FSK4, "FSK Meas Time1", "FSK Error Time1")]
        public void DigitalDemodPresetShowsTheTracesOfItsFormat(Agilent.SA.Measurements.DemodDig.Format format, string meas, string error) {
            Session session = new Session("DemodDigMeasViewContainer");
            // The demod format is set directly on the parameter, without keys, before the preset,
            // so the preset picks traces for that format.
            Get<IEnumParameter>(session, Agilent.SA.Measurements.DemodDig.NameStringDemod.Type).Value = format;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Preset Demod"));

            Assert.Equal(meas, Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 1, "")).Value);
            // Trace 3 holds the error trace for both formats; trace 2 is not checked.
            Assert.Equal(error, Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 3, "")).Value);
        }

        [Fact]
        public void AnalogDemodScreenOpensAndItsStatPresetShowsCcdfAndMainTime() {
            Session session = new Session("DemodAnaMeasViewContainer");
            Assert.Contains(session.Container.MeasurementBar, session.Container.Controls.Cast<Control>());
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Preset Stat View"));

            Assert.Equal("CCDF1", Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 1, "")).Value);
            Assert.Equal("Main Time1", Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 2, "")).Value);
        }

        [Theory]
        [InlineData("AM", "AM Spectrum")]
        [InlineData("FM", "FM Spectrum")]
        public void AnalogDemodTraceNamesFollowTheChosenDemodType(string demod, string label) {
            // Each row picks a demod type and then the matching spectrum label from the trace data
            // menu.
            Session session = new Session("DemodAnaMeasViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Demod Setup"));
            Assert.True(session.PressSoftKey("Demod Type"));
            Assert.True(session.PressSoftKey(demod));

            session.PressHardKey("Trace");
            Assert.True(session.PressSoftKey("Data"));
            Assert.True(session.PressSoftKey("Demod"));
            Assert.True(session.PressSoftKey(label));
            // Both rows expect the same stored data name, so the AM and FM labels differ only on
            // the keys while trace 1 stores one common name.
            Assert.Equal("AnDemod Spectrum1", Get<IStringParameter>(session, TraceStateFactory.KeyTrc(NameStringTrace.DataName, 1, "")).Value);
        }

        [Fact]
        public void DigitalDemodMeasSetupOpensItsDemodSetupWhereTheSymbolRateIsEntered() {
            Session session = new Session("DemodDigMeasViewContainer");
            session.PressHardKey("MeasSetup");
            // Meas Setup must open the digital demod's own setup panel, checked by its full type
            // name before its keys are pressed.
            Assert.Equal("Agilent.SA.Measurements.DemodDig.MeasSetupPanel", session.Panel.GetType().FullName);
            Assert.True(session.PressSoftKey("Demod"));
            Assert.True(session.PressSoftKey("Sym Rate"));
            Assert.True(session.Enter("1 MHz"));
            // "1 MHz" is stored as 1e6 Hz in the symbol rate parameter.
            Assert.Equal(1e6, Get<IFrequencyParameter>(session, Agilent.SA.Measurements.DemodDig.NameStringDemod.SymbolRate).Value);
        }

        // The noise figure uncertainty calculator's results: "---" while there is no result, then the
        // calculated uncertainty after a plus-minus sign.
        [Fact]
        public void NoiseFigureUncertaintyShowsDashesUntilCalculatedThenThePlusMinusResult() {
            // No Session is used here: the noise figure measurement is built directly and only its
            // calculator is taken.
            var calculator = new Agilent.SA.Measurements.NoiseFigure.NoiseFigureMeasurement().Calculator;
            // The view model reads the calculator's Results and SweepParameters objects, and null
            // is passed as its third argument.
            var results = new Agilent.SA.Measurements.NoiseFigure.NFUncertCalcResultsViewModel(calculator.Results, calculator.SweepParameters, null);
            // Before any calculation the user calibration uncertainty reads as three dashes.
            Assert.Equal("---", results.UserCalUncertainty);

            calculator.UpdateAtCenterFreq();
            // After the update the text is the plus-minus character followed by the result's own
            // formatted value, so the view model adds only the sign.
            Assert.Equal(Agilent.SA.Measurements.NoiseFigure.NFUnicode.PlusMinus + calculator.Results.UserCalUncertainty.FormattedValue, results.UserCalUncertainty);
        }
        // The analog demod screen: its view menu lays out the chosen pane, and peak search puts marker 1 on the
        // carrier, which the stand-in places at the set center frequency (a small deviation keeps it the highest line).
        [Fact]
        public void AnalogDemodViewMenuSwitchesTheViewAndPeakSearchFindsTheCarrier() {
            // The view is switched through View/Display and read back as the view enum; the
            // frequency values are then set directly on their parameters.
            Session session = new Session("ADemodViewContainer");
            Assert.Contains(session.Container.MeasurementBar, session.Container.Controls.Cast<Control>());
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Demod Waveform Metrics"));
            Assert.Equal(Agilent.SA.Measurements.ADemod.ADemodViews.DemodWaveformView, (Agilent.SA.Measurements.ADemod.ADemodViews)Get<IEnumParameter>(session, "View").Value);

            // Center and reference deviation are set directly before the search, so the peak must
            // follow values entered without keys.
            Get<IFrequencyParameter>(session, "Center Frequency").Value = 2e9;
            Get<IFrequencyParameter>(session, "RefDeviation").Value = 500;
            Assert.True(session.PressHardKey("PeakSearch"));
            // Precision 0 compares the absolute marker X rounded to whole hertz, so it must land
            // on 2e9 to within half a hertz.
            Assert.Equal(2e9, Get<IDoubleParameterArray>(session, "MarkerXAbs")[0].Value, 0);
        }

        // FM stereo: the Result Metrics view shows each channel's deviation from the set reference deviation
        // (the stand-in's tone is on the left channel at nine tenths of it).
        [Fact]
        public void FmStereoResultMetricsShowTheLeftChannelDeviation() {
            Session session = new Session("FMStereoViewContainer");
            // With a reference deviation of 75 kHz, nine tenths is 0.9 × 75 000 = 67 500 Hz, which
            // the summary formats as text starting with "67.50 k".
            Get<IFrequencyParameter>(session, "RefDeviation").Value = 75e3;
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Result Metrics"));
            // DoEvents runs the queued window messages so the view switch and its control updates
            // take effect before the summary is read.
            Application.DoEvents();
            Assert.Equal(Agilent.SA.Measurements.ADemod.ADemodViews_Stereo.ResultMetrics, (Agilent.SA.Measurements.ADemod.ADemodViews_Stereo)Get<IEnumParameter>(session, "View").Value);
            // The summary control is searched for in the whole tree, and Single requires exactly
            // one.
            var summary = Descendants(session.Container).OfType<Agilent.SA.Graph.FMStereoResultMetricsSummary>().Single();
            Assert.StartsWith("67.50 k", summary.LeftDev_PkPlus.Text);
        }

        // FM stereo: the RDS/RBDS view counts the blocks that Meas Setup > Advanced > Bler Block Count asks for, and shows
        // the error rate and the decoded program service name.
        [Fact]
        public void FmStereoRdsViewDecodesTheBlerBlockCount() {
            Session session = new Session("FMStereoViewContainer");
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Advanced"));
            Assert.True(session.PressSoftKey("Bler Block Count"));
            // The block count entry goes to the field of the Bler Block Count key pressed just
            // before.
            Assert.True(session.Enter("40"));
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Rds Rbds"));
            Application.DoEvents();
            var rds = Descendants(session.Container).OfType<Agilent.SA.Graph.FMStereoRDSDecoding>().Single();
            // The three texts are compared as one array, so a failure shows the block count, the
            // error rate and the service name side by side.
            Assert.Equal(new[] { "40", "0.00E+000", "FM1000.0" }, new[] { rds.RDSTotalBlockCount.Text, rds.RDSBLER.Text, rds.GroupType0_PS.Text });
        }

        // Analog demod and FM stereo: Marker > Off switches the selected marker 1 off, and the readout of its RF spectrum
        // is hidden with it.
        [Theory]
        [InlineData("FMStereoViewContainer")]
        [InlineData("ADemodViewContainer")]
        public void AnalogDemodMarkerOffHidesTheReadout(string container) {
            // Each row opens a different container that holds the same graph type; the graph
            // titled "RF Spectrum" must be unique there.
            Session session = new Session(container);
            var rf = Descendants(session.Container).OfType<Agilent.SA.Measurements.ADemod.ChpGraph>().Single(g => g.Title == "RF Spectrum");
            // The readout starts visible, so its hiding below comes from the Off key.
            Assert.True(rf.MarkerReadOut.Visible);
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Off"));
            // DoEvents lets the marker change reach the graph before its readout visibility is
            // read.
            Application.DoEvents();
            Assert.False(rf.MarkerReadOut.Visible);
        }

        // Analog demod and FM stereo: Marker > Properties > Marker Trace moves marker 1 to the AF spectrum and back, and
        // the readout shows again on its RF spectrum.
        [Theory]
        [InlineData("FMStereoViewContainer", "Mpx AF Spectrum", "Mpx Rf Spectrum")]
        [InlineData("ADemodViewContainer", "AF Spectrum", "Rf Spectrum")]
        public void AnalogDemodMarkerTraceMovesTheReadoutWithTheMarker(string container, string af, string rf) {
            // The graph is found once, before the loop, so the same control is checked after the
            // marker has moved away and back.
            Session session = new Session(container);
            var graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.ADemod.ChpGraph>().Single(g => g.Title == "RF Spectrum");
            // Each pass starts again from the Marker hard key, so both trace choices are made
            // along the full path Marker, Properties, Marker Trace.
            foreach (string trace in new[] { af, rf }) {
                Assert.True(session.PressHardKey("Marker"));
                Assert.True(session.PressSoftKey("Properties"));
                Assert.True(session.PressSoftKey("Marker Trace"));
                Assert.True(session.PressSoftKey(trace));
            }
            Application.DoEvents();
            // The marker ends on the RF trace, the last one chosen, so its readout must be visible
            // again on the RF graph.
            Assert.True(graph.MarkerReadOut.Visible);
        }

        // Noise figure: Frequency > Freq Mode > Fixed sets the mode, and the Frequency menu then offers the fixed
        // frequency instead of the swept start and stop.
        [Fact]
        public void NoiseFigureFixedFrequencyModeEnablesTheFixedFrequencyKey() {
            Session session = new Session("NoiseFigureViewContainer");
            Assert.True(session.PressHardKey("Frequency"));
            Assert.True(session.PressSoftKey("Freq Mode"));
            Assert.True(session.PressSoftKey("Fixed"));
            // The stored value is cast to the noise figure frequency mode enum before the
            // comparison.
            Assert.Equal(Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.FreqMode.Fixed,
                (Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.FreqMode)Get<IEnumParameter>(session, "FrequencyMode").Value);
            // Frequency is pressed again so the panel is built after the mode change, and its keys
            // show the fixed-mode state.
            Assert.True(session.PressHardKey("Frequency"));
            // Single by label means exactly one visible key carries that label; the fixed key must
            // be enabled while Start Freq is disabled.
            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "Fixed Frequency").Enabled);
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Start Freq").Enabled);
        }

        // Noise figure: with View/Display shown, the layout leaving the table and coming back to it enables the
        // Table Position key again.
        [Fact]
        public void NoiseFigureTablePositionKeyFollowsTheLayoutBackToTheTable() {
            Session session = new Session("NoiseFigureViewContainer");
            // The layout parameter is kept and set directly while the View/Display panel stays
            // open, so the key state must follow the parameter without another key press.
            IEnumParameter layout = Get<IEnumParameter>(session, "Layout");
            Assert.True(session.PressHardKey("ViewDisplay"));
            layout.Value = Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.Layout.Graph;
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Table Position").Enabled);
            layout.Value = Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.Layout.Table;
            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "Table Position").Enabled);
        }

        // Noise figure: Trace > Select Trace steps the trace 2, 1 (the graphs' names of a trace are that trace), the Trace
        // menu opens after each step, and View Blank shows the selected trace's state.
        [Fact]
        public void NoiseFigureSelectTraceStepsBetweenTheTwoTracesAndViewBlankFollows() {
            Session session = new Session("NoiseFigureViewContainer");
            // Index 1 is the second trace; it is blanked before stepping, so the View Blank text
            // can tell the two traces apart.
            Get<IEnumParameterArray>(session, "ViewBlankSelection")[1].Value = Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.ViewBlankSelections.Blank;
            // Selection starts on trace 1: the first press steps to 2 and the second wraps back to
            // 1.
            foreach (string trace in new[] { "2", "1" }) {
                Assert.True(session.PressHardKey("Trace"));
                Assert.True(session.PressSoftKey("Select Trace"));
                // Trace is pressed again after each step so the key texts are read from the menu
                // as it opens.
                Assert.True(session.PressHardKey("Trace"));
                Assert.Equal(trace, session.Panel.VisibleKeys.Single(k => k.Label == "Select Trace").StateText);
                // Trace 2 shows "Blank" from the setting above; trace 1 keeps its "TraceOn" state.
                Assert.Equal(trace == "2" ? "Blank" : "TraceOn", session.Panel.VisibleKeys.Single(k => k.Label == "View Blank").StateText);
            }
        }

        // Noise figure: Meas Setup > Limits > Properties, Select Limit 2, then Test Trace > Trace 2 sets limit 2's test
        // trace (limit 1 keeps trace 1), and choosing Limit 1 again shows limit 1's trace.
        [Fact]
        public void NoiseFigureLimitTestTraceFollowsTheSelectedLimit() {
            Session session = new Session("NoiseFigureViewContainer");
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Select Limit"));
            Assert.True(session.PressSoftKey("Limit 2"));
            Assert.True(session.PressSoftKey("Test Trace"));
            Assert.True(session.PressSoftKey("Trace 2"));
            // LimitTrace holds one trace number per limit: index 1 is limit 2, which was just set
            // to trace 2, and index 0 is limit 1, which keeps trace 1.
            IIntParameterArray limitTrace = Get<IIntParameterArray>(session, "LimitTrace");
            Assert.Equal(2, limitTrace[1].Value);
            Assert.Equal(1, limitTrace[0].Value);
            Assert.True(session.PressSoftKey("Select Limit"));
            Assert.True(session.PressSoftKey("Limit 1"));
            // Choosing Limit 1 again must refresh the Test Trace key text to limit 1's own trace.
            Assert.Equal("Trace 1", session.Panel.VisibleKeys.Single(k => k.Label == "Test Trace").StateText);
        }

        // Noise figure: the Source key opens a panel whose Noise Source key is shown and turns the source on.
        [Fact]
        public void NoiseFigureSourceKeyTurnsTheNoiseSourceOn() {
            Session session = new Session("NoiseFigureViewContainer");
            Assert.True(session.PressHardKey("Source"));
            Assert.True(session.PressSoftKey("Noise Source"));
            // The source state is read as an on/off parameter from the dictionary after the key
            // press.
            Assert.Equal(Agilent.SA.InstInterfaces.OnOffValue.On, Get<Agilent.SA.InstInterfaces.IOnOffParameter>(session, "SourceState").Value);
        }

        // CCDF: Marker > Normal puts marker 1 on the measured CCDF at the x entered (its Peak Search panel is blank), at the
        // probability the curve has there, and the readout gives both.
        [Theory]
        [InlineData("CcdfViewContainer")]
        [InlineData("TddLteCcdfViewContainer")]
        public void CcdfMarkerStandsOnTheMeasuredCurveAtItsX(string name) {
            Session session = new Session(name);
            Assert.True(session.PressHardKey("Marker"));
            // Normal turns marker 1 on and makes its X the active entry, so "5" places it at x =
            // 5.
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.Enter("5"));
            Assert.True(session.PressHardKey("PeakSearch"));
            // The container is redrawn so the graph's markers and readout text hold the current
            // values.
            session.Container.Redraw();
            var graph = ((Agilent.SA.Measurements.Ccdf.CcdfViewContainer)session.Container).CcdfGraphResultControl.CcdfGraph;

            // The expected probability comes from the measurement's own Gaussian function at x =
            // 5, and the marker Y may differ from it by at most 0.01.
            double expected = Agilent.SA.Measurements.Ccdf.CcdfMeasurement.Gaussian(5);
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[0].Mode);
            Assert.Equal(5, graph.Markers[0].X, 6);
            Assert.InRange(graph.Markers[0].Y, expected - 0.01, expected + 0.01);
            // The readout's second line is the marker Y in invariant culture with three decimals
            // and a percent sign; for example, Y = 1.23456 gives "1.235%".
            Assert.Equal(graph.Markers[0].Y.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "%", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // Noise figure: View/Display > Overlaid Traces splits the screen in two graphs, each titled by its result and
        // drawing that result (trace 1 noise figure, trace 2 gain) within its scale.
        [Fact]
        public void NoiseFigureOverlaidTracesDrawEachResultInItsOwnGraph() {
            // The session is built with a second argument of true, unlike the other tests here.
            Session session = new Session("NoiseFigureViewContainer", true);
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Overlaid Traces"));
            // Window messages are pumped and the container redrawn several times, so the switch to
            // two graphs and their trace data are in place before any is read.
            for (int i = 0; i < 5; i++) {
                Application.DoEvents();
                session.Container.Redraw();
            }
            Application.DoEvents();

            // Only visible graphs are kept, in tree order, so the first one must be the noise
            // figure graph and the second the gain graph.
            var graphs = Descendants(session.Container).OfType<Agilent.SA.Measurements.NoiseFigure.NoiseFigureGraph>().Where(g => g.Visible).ToList();
            var results = Get<SAListParameterArray<double>>(session, "ResultTraceArray");
            Assert.Equal(new[] { "Noise Figure", "Gain" }, graphs.Select(g => g.ResultTypeLabel));
            for (int t = 0; t < 2; t++) {
                double[] drawn = graphs[t].Traces[0].Data;
                // The drawn data must equal the result array exactly, element by element, and
                // every point must lie within that graph's Y range.
                Assert.Equal(results[t].Value.ToArray(), drawn);
                Assert.All(drawn, v => Assert.InRange(v, graphs[t].YBottom, graphs[t].YTop));
            }
        }

        // Analog demod: the metrics beside the RF spectrum are drawn in the system theme's colours (light on black), and
        // Distortion Thd Unit switches the distortion to dB, computed from the SINAD.
        [Fact]
        public void AnalogDemodMetricsReadLightOnBlackAndFollowTheDistortionUnit() {
            Session session = new Session("ADemodViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Rf Spectrum Metrics"));
            Assert.True(session.PressSoftKey("Distortion Thd Unit"));
            Application.DoEvents();

            var metrics = Descendants(session.Container).OfType<Agilent.SA.Measurements.ADemod.MetricsControl>().Single();
            // Colours are compared as ARGB values, because Color equality also compares whether a
            // colour is a named one, so Black would not equal the same colour built from numbers.
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), metrics.BackColor.ToArgb());
            Assert.Equal(System.Drawing.Color.White.ToArgb(), metrics.ForeColor.ToArgb());
            var m = ((Agilent.SA.Measurements.ADemod.ADemodResults)session.Measurement.DataDictionary["Metrics"]).Metrics;
            // Distortion over total power is the negated SINAD: a SINAD of 40 dB gives a
            // distortion of -40 dB, within six decimals.
            Assert.Equal(-m.SINAD, m.DistortionOverTotalPower, 6);
            Assert.True(m.THD < m.DistortionOverTotalPower);
        }

        // Analog demod: Marker > Normal and Peak Search put marker 1 on the RF spectrum's highest point with its readout,
        // and it is the only marker the demod graphs draw (each graph's other markers are off); Delta then Next Peak
        // leave marker 2 there and move marker 1 to the next lower peak, read against marker 2.
        [Fact]
        public void ADemodPeakSearchDrawsOnlyMarkerOneOnTheSpectrumPeakAndDeltaReadsFromItsReference() {
            Session session = new Session("ADemodViewContainer");
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Application.DoEvents();
            // IsMarkerShown is a non-public instance method of DisplayBase, so it is called by
            // reflection for each marker of each graph.
            var shown = typeof(Agilent.SA.Graph.DisplayBase).GetMethod("IsMarkerShown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var graphs = Descendants(session.Container).OfType<Agilent.SA.Measurements.ADemod.ChpGraph>().ToList();
            // The lambda collects every marker that any demod graph would draw, and it is
            // evaluated again each time it is called, so it gives the state after each key press.
            Func<Agilent.SA.Graph.GraphMarker[]> drawn = () => graphs.SelectMany(g => g.Markers.Where(m => (bool)shown.Invoke(g, new object[] { m }))).ToArray();
            double[] x = Get<SAListParameter<double>>(session, "RFSpectrumX").Value;
            float[] y = Get<SAListParameter<float>>(session, "RFSpectrumY").Value;
            // IndexOf returns the first index of the highest Y, so on a tie the leftmost point is
            // the peak.
            int peak = Array.IndexOf(y, y.Max());
            Agilent.SA.Graph.GraphMarker marker = Assert.Single(drawn());
            // Both sides are double arrays; the float Y at the peak is widened and must equal the
            // marker Y exactly.
            Assert.Equal(new[] { x[peak], y[peak] }, new[] { marker.X, marker.Y });
            var rf = graphs.Single(g => g.Title == "RF Spectrum");
            // The readout text is the peak level with two decimals in invariant culture and "
            // dBm"; for example, -12.345 gives "-12.35 dBm" or "-12.34 dBm", depending on the
            // float's exact value.
            Assert.Equal(((double)y[peak]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", rf.MarkerReadOut.SecondLineText.FormatedString);
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Assert.True(session.PressSoftKey("Next Peak"));
            Application.DoEvents();
            Assert.Equal(2, drawn().Length);
            // After Delta, marker 1's X is an offset from marker 2, which stays on the peak, so
            // its absolute position is the peak X plus that offset.
            double markerX = Get<ITimeFreqParameterArray>(session, "MarkerX")[0].Value;
            // The spectrum point nearest that absolute position is taken as the point marker 1
            // sits on.
            int next = Enumerable.Range(0, x.Length).OrderBy(i => Math.Abs(x[i] - x[peak] - markerX)).First();
            Assert.True(next != peak && y[next] <= y[peak]);
            // The delta Y is the new point's level minus the peak level, which is zero or negative
            // since it is checked against the highest point.
            Assert.Equal(y[next] - y[peak], Get<ISwitchableParameterArray>(session, "MarkerY")[0].Value, 4);
            // The first readout line starts with the Greek capital delta and "Mkr1 ", marking a
            // delta reading.
            Assert.StartsWith("\u0394Mkr1 ", rf.MarkerReadOut.FirstLineText.FormatedString);
        }

        /// <summary>
        /// Yields the control itself and then, depth first, every control below it; it is lazy, so
        /// the tree is walked as the caller enumerates.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) {
            yield return c;
            foreach (Control child in c.Controls)
                foreach (Control d in Descendants(child))
                    yield return d;
        }

        // Mode Setup > IF Path with the 510 MHz wideband IF and the auxiliary wideband IF: the 1 GHz key reads apart from the 510 MHz key.
        [Fact]
        public void IfPathMenuLabelsTheOneGHzKeyApartFromThe510MHzKey() {
            Session session = new Session("WaveformViewContainer");
            // The platform table is changed in place before any key is pressed, so the IF path
            // panel built by the key presses sees all four flags set to true.
            System.Collections.Hashtable platform = Get<System.Collections.Hashtable>(session, "PlatformDatabase");
            foreach (string key in new[] { "IfPathSelectable", "WBDIFAvailable", "WBDIF510MHz", "AuxWBDIFAvailable" })
                platform[key] = true;
            session.PressHardKey("ModeSetup");
            Assert.True(session.PressSoftKey("IFPath"));
            string[] labels = Assert.IsType<IFPathPanelInfo>(session.Panel).VisibleKeys.Select(k => k.Label).ToArray();
            // Distinct keeps the first of each label in order, so the two arrays are equal only
            // when no visible label repeats.
            Assert.Equal(labels.Distinct(), labels);
        }
    }
}
