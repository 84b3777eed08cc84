/*
 * Drives the spectrum power measurements' screens through a Session by hard and soft key presses
 * and entries: TOI, harmonics, spot frequency, CCDF, transmit spurious, SEM, spurious emissions,
 * APD and several VSA-based screens. The checks then read the parameters in each measurement's
 * data dictionary, its results object, or the graph and table controls found under the view
 * container. Value reads a frequency parameter as a double, and Descendants walks the control tree
 * so a test can pick out one graph or table by type. Many tests call Container.Redraw or DoEvents
 * after their presses, so graphs and tables reflect the presses before they are read.
 */
using System.Linq;
using Agilent.SA.Measurements.Harmonics;
using Agilent.SA.Measurements.SpotFrequency;
using Agilent.SA.Measurements.Toi;
using HarmonicsMetrics = Agilent.SA.Measurements.Harmonics.MetricsControl;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The spectrum power measurements' screens and menus, opened and driven the way the
    /// start (host/) opens and drives them.
    /// </summary>
    public class SpectrumPowerTests {
        /// <summary>
        /// Casts to IFrequencyParameter, so it serves only frequency parameters such as the tones,
        /// span, fundamental and center frequency; any other parameter type throws
        /// InvalidCastException.
        /// </summary>
        private static double Value(Session session, string name) {
            return ((IFrequencyParameter)session.Measurement.DataDictionary[name]).Value;
        }

        [Fact]
        public void ToiLowerToneEntryMovesTheToneAndItsProduct() {
            Session session = new Session("ToiViewContainer");
            // The TOI screen opens on its Frequency panel, so Lower Tone can be pressed with no
            // hard key first.
            Assert.Equal("Frequency", session.Panel.Name);
            Assert.True(session.PressSoftKey("Lower Tone"));
            session.Enter("990 MHz");

            ToiResults results = ((ToiMeasurement)session.Measurement).Results;
            Assert.Equal(990e6, Value(session, "Lower Tone"));
            // Tone[1] must equal the entered lower tone exactly and Tone[0] the product below it.
            // With a lower tone of 990 MHz and, for example, an upper tone of 1010 MHz, 2 × 990 −
            // 1010 gives 970 MHz.
            Assert.Equal(990e6, results.Tone[1].Frequency);
            // The lower third-order product sits at 2 f1 - f2.
            Assert.Equal(2 * 990e6 - Value(session, "Upper Tone"), results.Tone[0].Frequency);
        }

        [Fact]
        public void ToiMeasPresetPutsTheTonesBack() {
            Session session = new Session("ToiViewContainer");
            // The preset upper tone is read before any change, so the check after Meas Preset
            // needs no hard-coded preset value.
            double preset = Value(session, "Upper Tone");
            Assert.True(session.PressSoftKey("Upper Tone"));
            session.Enter("1.2 GHz");
            // Confirms the entry took effect first, so the comparison after the preset tests a
            // real return and not an unchanged value.
            Assert.Equal(1.2e9, Value(session, "Upper Tone"));

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Preset"));
            Assert.Equal(preset, Value(session, "Upper Tone"));
        }

        [Fact]
        public void HarmonicsRangeTableEditDropsTheHarmonicFromTheTable() {
            Session session = new Session("HarmonicsViewContainer");
            // The results object is taken once, before the edits; the later assertions read
            // through this same reference, so they pass only if the edits show up in this object.
            HarmonicsResults results = ((HarmonicsMeasurement)session.Measurement).Results;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Range Table"));      // the table's state: on
            Assert.True(session.PressSoftKey("Range Table#2"));    // its panel
            Assert.Equal("Range Table", session.Panel.Title);
            // The number entered picks the harmonic whose row the State key acts on next.
            session.Enter("2");
            Assert.True(session.PressSoftKey("State"));            // second harmonic off

            // Harmonic 2 must be gone while harmonic 3 remains, so only the row turned off is
            // dropped.
            Assert.DoesNotContain(results.Harmonic, h => h.Number == 2);
            Assert.Contains(results.Harmonic, h => h.Number == 3);
            // The Y trace holds PointsPerSegment points for each harmonic left, so dropping one
            // harmonic shortens it by one segment; for example, 9 harmonics left at 100 points a
            // segment give 900 points.
            Assert.Equal(results.Harmonic.Length * HarmonicsResults.PointsPerSegment, results.Y.Length);
            // The search starts from the container's children, so the container itself is not
            // tested, and Single requires exactly one harmonics metrics control in the tree.
            HarmonicsMetrics metrics = session.Container.Controls.OfType<System.Windows.Forms.Control>()
                .SelectMany(Descendants).OfType<HarmonicsMetrics>().Single();
            // A unit is set before the rows are read; each row's first column holds the harmonic
            // number as text, so no row may read 2.
            metrics.YUnit = Agilent.SA.Types.YUnitType.dBm;
            Assert.DoesNotContain(metrics.Rows, r => r[0] == "2");
        }

        [Theory]
        [InlineData("5 GHz", 5)]   // 6 x 5 GHz is past the analyzer's top frequency
        [InlineData("1 GHz", 10)]
        public void HarmonicsFollowTheFundamentalUpToTheTopFrequency(string fundamental, int measured) {
            Session session = new Session("HarmonicsViewContainer");
            Assert.True(session.PressSoftKey("Fundamental"));
            session.Enter(fundamental);
            HarmonicsResults results = ((HarmonicsMeasurement)session.Measurement).Results;
            // NumValidSegments counts the harmonics measured. At 5 GHz the count of 5 reaches 5 ×
            // 5 = 25 GHz and stops short of the sixth at 30 GHz; at 1 GHz all ten fit.
            Assert.Equal(measured, results.NumValidSegments);
            double f0 = Value(session, "Fundamental");
            // Every harmonic's frequency must be its number times the fundamental read back,
            // compared exactly with no tolerance.
            Assert.All(results.Harmonic, h => Assert.Equal(h.Number * f0, h.Frequency));
            // Each harmonic lies further below the fundamental than the one before.
            Assert.True(results.Harmonic.Skip(1).Zip(results.Harmonic.Skip(2), (a, b) => b.RelativeAmplitude <= a.RelativeAmplitude).All(x => x));
        }

        [Fact]
        public void SpotOffsetEntryMovesThePhaseNoiseAlongItsSlope() {
            Session session = new Session("SpotFrequencyViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Spot Offset"));
            // The offset entry follows Spot Offset in the Meas Setup menu; the SSB result is then
            // read without any redraw.
            session.Enter("100 kHz");

            var d = session.Measurement.DataDictionary;
            double ssb = ((Keysight.SA.Data.IDoubleParameter)d[NameStrings.SsbResult]).Value;
            // A decade further out than the 10 kHz preset, 20 dB lower.
            Assert.Equal(SpotFrequencyMeasurement.NoiseAt10kHz - 20, ssb, 1);
            // Every point of the result trace must equal the SSB result exactly, so the trace is
            // flat at the spot value.
            Assert.All(((Keysight.SA.Data.IListParameter)d[NameStrings.ResultTrace]).Value.Cast<double>(), v => Assert.Equal(ssb, v));
        }

        [Theory]
        [InlineData("Numerical", typeof(Agilent.SA.Measurements.SpotFrequency.ResultTableResultControl))]
        [InlineData("Graphical", typeof(ScalarResultControl))]
        public void SpotFrequencyViewKeySwapsTheResultWindows(string key, System.Type shown) {
            Session session = new Session("SpotFrequencyViewContainer");
            session.PressHardKey("ViewDisplay");
            // Numerical should bring up the result table and Graphical the scalar result control;
            // the type expected must appear somewhere in the container's tree.
            Assert.True(session.PressSoftKey(key));
            Assert.Contains(Descendants(session.Container), c => c.GetType() == shown);
            // The table and the numeric results never show together.
            Assert.False(Descendants(session.Container).Any(c => c is ScalarResultControl)
                && Descendants(session.Container).Any(c => c is Agilent.SA.Measurements.SpotFrequency.ResultTableResultControl));
        }

        [Fact]
        public void CcdfCountsEntryLimitsTheProbabilityTheCurveReaches() {
            Session session = new Session("CcdfViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Counts"));
            // The count entry follows the Counts key in the Meas Setup menu; the check below reads
            // the counts parameter back as an int.
            session.Enter("1000");

            var d = session.Measurement.DataDictionary;
            Assert.Equal(1000, ((IIntParameter)d[Agilent.SA.Measurements.Ccdf.NameStrings.CurrentCounts]).Value);
            // One sample in a thousand: the curve ends at 0.1 %, so the peak is the 0.1 % level and 0.01 % is not measured.
            double peak = ((IDoubleParameter)d[Agilent.SA.Measurements.Ccdf.NameStrings.PeakRelValue]).Value;
            Assert.Equal(((IDoubleParameter)d[Agilent.SA.Measurements.Ccdf.NameStrings.OneTenthPerValue]).Value, peak, 6);
            // NaN marks a probability level that the curve never reaches with only 1000 counts.
            Assert.True(double.IsNaN(((IDoubleParameter)d[Agilent.SA.Measurements.Ccdf.NameStrings.OneHundredthPerValue]).Value));
        }

        [Theory]
        [InlineData("CMMBCcdfViewContainer")]
        [InlineData("DTMBCcdfViewContainer")]
        [InlineData("DigitalCATVCcdfViewContainer")]
        [InlineData("DigitalVideoCcdfViewContainer")]
        [InlineData("ISDBTCcdfViewContainer")]
        public void DigitalVideoCcdfChannelEntryTunesAndTheBarShowsTheChannel(string container) {
            Session session = new Session(container);
            // Each of these screens opens on the digital video frequency panel, so Channel Number
            // can be pressed with no hard key first.
            Assert.IsType<Agilent.SA.Measurements.DVBFreqPanelInfo>(session.Panel);
            Assert.True(session.PressSoftKey("Channel Number"));
            session.Enter("22");                     // tunes to channel 22 of the plan
            // Channel 22 must tune to exactly 482 MHz. With channel 30 at 546 MHz in the SEM test
            // below, channels sit (546 − 482) / (30 − 22) = 8 MHz apart.
            Assert.Equal(482e6, Value(session, "Center Frequency"));
            // The bar cell carries the channel number just before its closing parenthesis; only
            // that part of the cell is checked.
            Assert.Contains("CH Num: 22)", session.Container.MeasurementBar.CellE0);
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("475 MHz");                // between channels
            // Three dashes stand for a center frequency that matches no channel of the plan.
            Assert.Contains("CH Num: ---)", session.Container.MeasurementBar.CellE0);
        }

        [Fact]
        public void TddLteCcdfSlotViewKeyTurnsOnTheSlotViewOfTheRfEnvelope() {
            Session session = new Session("TddLteCcdfViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Slot View"));

            // Slot View must switch the state on. The envelope then holds (20 + 2 × 1) ms / 10 us
            // = 22 ms / 10 us = 2200 samples.
            Assert.True(((IBooleanParameter)session.Measurement.DataDictionary["SlotViewState"]).Value);
            // The envelope spans the 20 ms frame and a 1 ms margin each side, one sample each 10 us.
            Assert.Equal(2200, ((SAListParameter<float>)session.Measurement.DataDictionary["RfEnvelopeTrace"]).Value.Length);
        }

        [Fact]
        public void TdscdmaCcdfSlotViewBarCoversTheAnalysedSlots() {
            Session session = new Session("TdscdmaCcdfViewContainer");
            ((IEnumParameter)session.Measurement.DataDictionary["Analysis TimeSlot"]).Value = Agilent.SA.Types.StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts3;
            ((IIntParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.Ccdf.NameStrings.SlotNum]).Value = 2;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Slot View"));
            ((Agilent.SA.Measurements.Ccdf.CcdfMeasurement)session.Measurement).ResultsUpdated = true;
            // Redraw follows setting ResultsUpdated, so the wave graph takes up the current
            // results and the chosen time slot before its first bar is read.
            session.Container.Redraw();

            // Slots 3 and 4 (TS1, TS2): from TS1's start at chip 1216 to TS2's end at chip 2944, at 1.28 Mcps.
            var bar = Descendants(session.Container).OfType<Agilent.SA.Graph.CcdfWaveGraph>().Single().Bars[0];
            // The bar's width is the two slots' length: 2944 − 1216 = 1728 chips, and 1728 /
            // 1.28e6 = 1.35 ms, compared to nine digits.
            Assert.Equal(1728 / 1.28e6, bar.ReferenceBw, 9);
            // X is the middle of that span: (1216 + 2944) / 2 = 2080 chips, or 2080 / 1.28e6 =
            // 1.625 ms.
            Assert.Equal(2080 / 1.28e6, bar.X, 9);
        }

        [Fact]
        public void TxSpurViewDisplayOffersOnlyTheSegmentsMeasured() {
            Session session = new Session("TxSpurViewContainer");
            ((IListParameter)session.Measurement.DataDictionary["SetupSpurRegionState"]).Value[3] = false;
            // Region 3 is switched off before the menu opens, so the panel builds its key states
            // with that region already unmeasured.
            session.PressHardKey("ViewDisplay");

            // With region 3 off, Highest Segment is still shown but disabled, while Lowest Segment
            // still works and writes ViewSelection.
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Highest Segment").Enabled);
            Assert.True(session.PressSoftKey("Lowest Segment"));
            Assert.Equal(Agilent.SA.Measurements.TxSpur.ViewSelect.Lowest,
                (Agilent.SA.Measurements.TxSpur.ViewSelect)((IEnumParameter)session.Measurement.DataDictionary["ViewSelection"]).Value);
        }

        [Fact]
        public void TxSpurMeasPresetMeasuresEverySegmentAgain() {
            Session session = new Session("TxSpurViewContainer");
            ((IListParameter)session.Measurement.DataDictionary["SetupSpurRegionState"]).Value[3] = false;
            // The state manager is cast to its concrete class to reach its PresetRequested event.
            var states = (Agilent.SA.InstInterfaces.StateManager)Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<Agilent.SA.InstInterfaces.IStateManager>();
            var asked = new System.Collections.Generic.List<Agilent.SA.InstInterfaces.PresetType>();
            // The handler is kept in a variable so the very same delegate can be removed after the
            // press.
            System.Action<Agilent.SA.InstInterfaces.PresetType> ask = asked.Add;
            states.PresetRequested += ask;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Preset"));
            // Unsubscribing right after the press keeps later presets out of the list, so Single
            // sees only what Meas Preset asked for.
            states.PresetRequested -= ask;
            session.PressHardKey("ViewDisplay");

            // After the preset the region switched off is measured again, so Highest Segment is
            // enabled.
            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "Highest Segment").Enabled);
            // Only the measurement is preset, not the whole instrument.
            Assert.Equal(Agilent.SA.InstInterfaces.PresetType.Measurement, asked.Single());
        }

        [Fact]
        public void TdscdmaTxPowerMeasMethodSetsWhatTheResultsMeasure() {
            Session session = new Session("TdscdmaTxPowerViewContainer");
            Agilent.SA.InstInterfaces.IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Method"));
            Assert.True(session.PressSoftKey("Above Threshold Lvl"));
            // Redraw runs before the checks so the text graph shows results under the new method.
            session.Container.Redraw();

            Assert.Equal(Agilent.SA.Measurements.TxPower.MeasMethod.AboveThreshold,
                (Agilent.SA.Measurements.TxPower.MeasMethod)((IEnumParameter)d["TXP_MeasMethod"]).Value);
            // The burst's points above the threshold give its power, and the result lines name the method.
            Assert.Equal(Agilent.SA.Measurements.TxPower.TxPowerMeas.BurstPower, ((IAmplitudeParameter)d["TXP_OutputPwr"]).Value, 1);
            // Single requires exactly one text graph; its lines are read as they stand after the
            // redraw.
            string[] lines = Descendants(session.Container).OfType<Agilent.SA.Graph.TxPowerTextGraph>().Single().Lines();
            Assert.Contains(lines, l => l.Contains("(Above Threshold Lvl)"));
            // One line must start with a mean power of -10; the digits after that are not checked.
            Assert.Contains(lines, l => l.StartsWith("Mean Power: -10"));
        }

        [Fact]
        public void IdenPowerAcpBurstViewShowsTheBurstBesideTheAcpSpectrum() {
            Session session = new Session("IdenPowerMeasViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("ACP Burst View ACP Burst"));

            Agilent.SA.InstInterfaces.IDataDictionary d = session.Measurement.DataDictionary;
            // The active trace becomes the ACP trace, and trace 4's data name becomes Main Time1,
            // the burst shown beside the ACP spectrum.
            Assert.Equal(Agilent.SA.Measurements.IdenPower.IdenPowerHelper.AcpTrc, ((IIntParameter)d[Agilent.SA.Measurements.VSA.NameStringTraces.ActiveTrace]).Value);
            Assert.Equal("Main Time1", ((IStringParameter)d[Agilent.SA.Measurements.VSA.TraceStateFactory.KeyTrc(Agilent.SA.Measurements.VSA.NameStringTrace.DataName, 4)]).Value);
        }

        // ACP View shows trace C alone; OccBW & ACP View the 2x2 grid of the OBW and ACP spectra and summaries.
        [Fact]
        public void IdenPowerViewKeysLayTheTraceWindowsOut() {
            Session session = new Session("IdenPowerMeasViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("ACP View ACP"));
            // ACP View must leave only the ACP trace window visible.
            Assert.Equal(new[] { Agilent.SA.Measurements.IdenPower.IdenPowerHelper.AcpTrc }, ShownTraces(session));
            Assert.True(session.PressSoftKey("OccBW & ACP View OBW & ACP"));
            // OccBW & ACP View must show trace windows 1 to 4, compared after sorting.
            Assert.Equal(new[] { 1, 2, 3, 4 }, ShownTraces(session));
        }

        /// <summary>
        /// Processes pending window messages five times so layout work queued by the key press runs
        /// before visibility is read. Returns the Index1 values of the visible trace windows in
        /// ascending order.
        /// </summary>
        private static int[] ShownTraces(Session session) {
            for (int i = 0; i < 5; i++)
                System.Windows.Forms.Application.DoEvents();
            return Descendants(session.Container).OfType<Agilent.SA.Measurements.VSA.Display.Views.VsaTraceResult>().Where(v => v.Visible).Select(v => v.Index1).OrderBy(i => i).ToArray();
        }

        [Fact]
        public void MotoTalkSlotViewShowsTheSlotErrorsFirst() {
            Session session = new Session("DemodMotoTalkMeasViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Slot View Slot"));

            // KeyTrc builds the data dictionary key for trace 1's data name, which Slot View must
            // set to the slot error vector against time.
            string trace1 = Agilent.SA.Measurements.VSA.TraceStateFactory.KeyTrc(Agilent.SA.Measurements.VSA.NameStringTrace.DataName, 1);
            Assert.Equal("Slot Error Vector Time1", ((IStringParameter)session.Measurement.DataDictionary[trace1]).Value);
        }

        [Fact]
        public void IdenDemodWidebandPvtViewNeedsAWidebandSlotFormat() {
            Session session = new Session("DemodIdenMeasViewContainer");
            session.PressHardKey("ViewDisplay");
            // Widen Pvt View is disabled under the preset slot format.
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Widen Pvt View").Enabled);

            ((IEnumParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.Model.VSA.NameStringSharedIden.SlotFormat]).Value = Agilent.SA.Measurements.Model.VSA.IdenSlotFormat.WFM;
            // ViewDisplay is pressed again after the slot format is set, so the panel is rebuilt
            // and its key states are read under WFM.
            session.PressHardKey("ViewDisplay");
            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "Widen Pvt View").Enabled);
        }

        [Theory]
        [InlineData("SemMeasurementViewContainer")]
        [InlineData("TdscdmaSemMeasurementViewContainer")]
        [InlineData("WlanSemMeasurementViewContainer")]
        public void SemCenterFrequencyEntryMovesTheSpectrumAndTheCarrierMeasured(string container) {
            Session session = new Session(container);
            // Each SEM screen opens on a panel titled Frequency, so Center Freq can be pressed
            // with no hard key first.
            Assert.Equal("Frequency", session.Panel.Title);
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("1.5 GHz");

            double span = Value(session, "Span");
            // Exactly one SEM graph must be in the tree after the entry.
            Assert.Single(Descendants(session.Container).OfType<Agilent.SA.Spectrum.SemGraph>());
            // The result trace's start is the new center minus half the span; for example, a 10
            // MHz span gives 1.5 GHz − 5 MHz = 1.495 GHz, compared exactly.
            Assert.Equal(1.5e9 - span / 2, ((Agilent.SA.Measurements.Sem.SemMeasurement)session.Measurement).ResultTraceHolder.StartFrequency);
            // The offsets are measured each side of the new center: the lower side of offset A below it.
            IFrequencyParameterArray margin = (IFrequencyParameterArray)session.Measurement.DataDictionary["OffsetMinMarginFrequency"];
            Assert.True(margin[2].Value < 0 && margin[3].Value > 0);
        }

        [Fact]
        public void DigitalVideoSemLimitTypeKeySetsTheMaskLimitType() {
            Session session = new Session("DigitalVideoSemViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limit Type"));
            // Critical is chosen from the Limit Type submenu; the check reads back the digital
            // video limit type enum.
            Assert.True(session.PressSoftKey("Critical"));

            Assert.Equal(Agilent.SA.Measurements.Sem.enumLimitTypeForDVBTH.LimitTypeCritical,
                (Agilent.SA.Measurements.Sem.enumLimitTypeForDVBTH)((IEnumParameter)session.Measurement.DataDictionary["LimitTypeForDigitalVideo"]).Value);
        }

        [Fact]
        public void IsdbtSemLimitTypeMenuOffersOnlyTheOneSegmentMasks() {
            Session session = new Session("ISDBTSemViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limit Type"));

            // Under the 1-segment radio standard the ISDB-Tsb mask is not offered.
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "ISDB-Tsb").Enabled);
            // Manual is still offered under this standard and writes the ISDB-T limit type.
            Assert.True(session.PressSoftKey("Manual"));
            Assert.Equal(Agilent.SA.Measurements.Sem.LimitTypeForISDBT.Manual,
                (Agilent.SA.Measurements.Sem.LimitTypeForISDBT)((IEnumParameter)session.Measurement.DataDictionary["LimitTypeForISDBT"]).Value);
        }

        [Fact]
        public void SemOffsetTableEditChangesTheOffsetMeasured() {
            Session session = new Session("SemMeasurementViewContainer");
            // The array is held by reference and read before and after the edit, so the later read
            // sees the measurement's new value at the same index.
            IDoubleParameterArray power = (IDoubleParameterArray)session.Measurement.DataDictionary["OffsetIntegLevel"];
            double before = power[7].Value;                        // offset C, upper side
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Offset/Limits"));
            Assert.True(session.PressSoftKey("Select Offset"));
            Assert.True(session.PressSoftKey("Offset C"));
            Assert.True(session.PressSoftKey("Start Freq"));
            session.Enter("3 MHz");

            // The start frequency array puts offset A at index 0, so offset C's 3 MHz lands at
            // index 2.
            Assert.Equal(3e6, ((IFrequencyParameterArray)session.Measurement.DataDictionary["OffsetStartFrequencyBTS"])[2].Value);
            // The wider offset holds more power.
            Assert.True(power[7].Value > before);
        }

        [Fact]
        public void SemOffsetEditInMobileStationModeChangesTheMobileOffset() {
            Session session = new Session("SemMeasurementViewContainer");
            ((Agilent.SA.Measurements.Sem.SemMeasurement)session.Measurement).MeasurementMode = Agilent.SA.Measurements.MeasMode.MS;
            // Mobile station mode is set straight on the measurement before the menu opens, so the
            // offset keys edit the mobile offsets.
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Offset/Limits"));
            Assert.True(session.PressSoftKey("Start Freq"));
            session.Enter("3 MHz");

            // The mobile array's first offset takes 3 MHz, while the base station array's first
            // offset stays at 2.515 MHz, so the edit reaches only the array of the mode in use.
            Assert.Equal(3e6, ((IFrequencyParameterArray)session.Measurement.DataDictionary["OffsetStartFrequencyMS"])[0].Value);
            Assert.Equal(2.515e6, ((IFrequencyParameterArray)session.Measurement.DataDictionary["OffsetStartFrequencyBTS"])[0].Value);
        }

        [Fact]
        public void SemOffsetSweepTypeFftTurnsAutoOffAndRelabelsTheSweepTime() {
            Session session = new Session("SemMeasurementViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Offset/Limits"));
            Assert.True(session.PressSoftKey("Sweep Type"));
            Assert.True(session.PressSoftKey("FFT"));

            // FFT must write the first offset's sweep type, turn its auto flag off, and relabel
            // the sweep time key as Sweep FFT.
            Assert.Equal(Agilent.SA.Measurements.Sem.SemSweepType.FFT, (Agilent.SA.Measurements.Sem.SemSweepType)((IEnumParameterArray)session.Measurement.DataDictionary["OffsetSweepTypeBTS"])[0].Value);
            Assert.False(((IBooleanParameterArray)session.Measurement.DataDictionary["OffsetSweepTypeAutoBTS"])[0].Value);
            Assert.Contains(session.Panel.VisibleKeys, k => k.Label == "Sweep FFT");
        }

        [Fact]
        public void LteAdvSemCarrierInfoViewListsEachCarriersPower() {
            Session session = new Session("LteAdvSemViewContainer");
            ((IIntParameter)session.Measurement.DataDictionary["NumComponentCarriers"]).Value = 3;
            // The carrier count of 3 is set before the view key, so the table is built for three
            // carriers.
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Carrier Info"));
            session.Container.Redraw();

            var table = Descendants(session.Container).OfType<Agilent.SA.Graph.CarrierInfoTable>().Single();
            Assert.Equal(3, table.Count);
            // The third row's carrier power must show the same formatted text as the third entry
            // of the carrier power array.
            Assert.Equal(((IAmplitudeParameterArray)session.Measurement.DataDictionary["SemCarrierPowers"])[2].FormattedValue, table[2].CarrierPower);
        }

        [Fact]
        public void MsrSemCarrierInfoShowsTheCarrierChosenAsPowerReference() {
            Session session = new Session("MsrSemViewContainer");
            ((IIntParameter)session.Measurement.DataDictionary["NumOfCarriers"]).Value = 3;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Ref Channel"));
            Assert.True(session.PressSoftKey("Power Ref"));
            Assert.True(session.PressSoftKey("Carrier Index"));
            // Carrier Index takes 2 here, making carrier 2 the power reference, which the Carrier
            // Info view then names.
            session.Enter("2");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Carrier Info"));
            session.Container.Redraw();

            var view = Descendants(session.Container).OfType<Agilent.SA.Graph.CarrierInfoDisplay>().Single();
            Assert.Equal("(Carrier #2)", view.CarrierNumLeftLabel.Text);
            // The reference power shown must start with the first integrated level's formatted
            // text followed by dBm.
            Assert.StartsWith(((IDoubleParameterArray)session.Measurement.DataDictionary["OffsetIntegLevel"])[0].FormattedValue + " dBm", view.RefPowLeftValue.FormatedString);
            Assert.Equal(3, view.CarrierInfoTable.Count);
        }

        [Fact]
        public void LteAdvSemInnerOffsetEditChangesTheInnerRegionMeasured() {
            Session session = new Session("LteAdvSemViewContainer");
            Agilent.SA.InstInterfaces.IDataDictionary d = session.Measurement.DataDictionary;
            ((IIntParameterArray)d["CarrierSubblockArray"])[1].Value = 2;   // two sub-blocks: non-contiguous
            IDoubleParameterArray power = (IDoubleParameterArray)d["OffsetIntegLevel"];
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Region"));              // Outer to Inner
            // The baseline is read after Meas Region, so a later rise comes from the start
            // frequency entry and not from the region switch.
            double before = power[3].Value;                                // offset A, upper side
            Assert.True(session.PressSoftKey("Inner Offset/Limits"));
            Assert.True(session.PressSoftKey("Start Freq"));
            session.Enter("1 MHz");

            // The inner start frequency array takes 1 MHz at index 0, offset A, and offset A's
            // upper level must then rise above the baseline.
            Assert.Equal(1e6, ((IFrequencyParameterArray)d["InnerOffsetStartFrequencyBTS"])[0].Value);
            Assert.True(power[3].Value > before);
        }

        [Theory]
        [InlineData("DTMBSemViewContainer")]
        [InlineData("DigitalCATVSemViewContainer")]
        [InlineData("CMMBSemViewContainer")]
        [InlineData("DigitalVideoSemViewContainer")]
        [InlineData("ISDBTSemViewContainer")]
        public void DigitalVideoSemChannelEntryTunesTheMaskToTheChannel(string container) {
            Session session = new Session(container);
            Assert.True(session.PressSoftKey("Channel Number"));
            session.Enter("30");

            // Channel 30 tunes to exactly 546 MHz, and the result trace must start half a span
            // below it.
            Assert.Equal(546e6, Value(session, "Center Frequency"));
            Assert.Equal(546e6 - Value(session, "Span") / 2, ((Agilent.SA.Measurements.Sem.SemMeasurement)session.Measurement).ResultTraceHolder.StartFrequency);
        }

        [Fact]
        public void SpurRangeTableEditChangesTheSpursReported() {
            Session session = new Session("SpuriousEmissionViewContainer");
            Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement meas = (Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement)session.Measurement;
            // A function rather than a stored list, so each call reads ResultRecords again and
            // sees the results as they stand after the edits.
            System.Func<System.Collections.Generic.List<Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord>> range3 = () =>
                meas.ResultRecords.Cast<Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord>().Where(r => r.RangeNumber == 3).ToList();
            // Range 3 (30 MHz to 3 GHz) holds the carrier at 1 GHz and its second harmonic.
            Assert.Contains(range3(), r => r.Frequency > 1.5e9);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Range Table"));
            Assert.True(session.PressSoftKey("Range"));
            // Range takes the number of the row the next keys edit; 3 selects range 3, whose stop
            // frequency then becomes 1.5 GHz.
            session.Enter("3");
            Assert.True(session.PressSoftKey("Stop Freq"));
            session.Enter("1.5 GHz");

            // NotEmpty comes first so the next check cannot pass merely because range 3 has no
            // spurs left.
            Assert.NotEmpty(range3());
            Assert.DoesNotContain(range3(), r => r.Frequency > 1.5e9);
            // The results table of the view shows one row a spur.
            ((Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionViewContainer)session.Container).UpdateResults(3, meas.ResultRecords);
            // The view is handed the records before its table is found, so the row count is
            // compared with the same record list.
            Agilent.SA.Graph.SpuriousEmissionResultDisplay table = Descendants(session.Container).OfType<Agilent.SA.Graph.SpuriousEmissionResultDisplay>().Single();
            Assert.Equal(meas.ResultRecords.Count, table.ResultTable.Rows.Count);
        }

        [Theory]
        [InlineData("SpuriousEmissionViewContainer")]
        [InlineData("McSpurViewContainer")]
        public void SpurViewDisplayKeyShowsTheRangeTable(string container) {
            Session session = new Session(container);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Range Table"));

            IEnumParameter view = (IEnumParameter)session.Measurement.DataDictionary[Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.ViewSelection];
            // The Range Table key must write the RangeTable view selection before any redraw.
            Assert.Equal(Agilent.SA.Measurements.SpuriousEmission.ViewSelection.RangeTable, view.Value);
            // The ranges' first page (start and stop frequency, RBW, VBW) takes the spur list's place, a row a range.
            session.Container.Redraw();
            // DefaultMetrics must be the first range setup page; IsType fails otherwise and
            // returns it typed for the row checks.
            Agilent.SA.Graph.SpuriousEmissionRangeSetup1 ranges = Assert.IsType<Agilent.SA.Graph.SpuriousEmissionRangeSetup1>(
                Descendants(session.Container).OfType<Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionTextResultControl>().Single().DefaultMetrics);
            // The first row starts with range number 1, and its second cell holds a frequency
            // whose text ends in Hz.
            Assert.Equal("1", ranges.SetupTable.Rows[0].Cells[0].Value);
            Assert.EndsWith("Hz", (string)ranges.SetupTable.Rows[0].Cells[1].Value);
        }

        [Fact]
        public void TdscdmaSpurRangePresetFillsTheRangesOfTheCategory() {
            Session session = new Session("TdscdmaSpuriousEmissionViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Range Preset"));
            Assert.True(session.PressSoftKey("Category B"));

            Agilent.SA.InstInterfaces.IDataDictionary d = session.Measurement.DataDictionary;
            // Category B must leave index 3 on, stopping at 12.75 GHz with a -30 stop limit, and
            // index 2 starting at a -36 limit.
            Assert.True(((IBooleanParameterArray)d["RangeStateArray"])[3].Value);
            Assert.Equal(12.75e9, ((IFrequencyParameterArray)d["RangeStopFrequencyArray"])[3].Value);
            Assert.Equal(-30, ((IDoubleParameterArray)d["RangeStopLimitArray"])[3].Value);
            Assert.Equal(-36, ((IDoubleParameterArray)d["RangeStartLimitArray"])[2].Value);
        }

        [Fact]
        public void MsrSpurOffsetRangeStandsBelowTheOperatingBandStartEdge() {
            Session session = new Session("MsrSpurViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Range Table"));
            Assert.True(session.PressSoftKey("Freq Range"));
            Assert.True(session.PressSoftKey("Freq Type"));
            Assert.True(session.PressSoftKey("Offs Start Freq"));
            session.Enter("20 MHz");
            Assert.True(session.PressSoftKey("Offset Side"));
            Assert.True(session.PressSoftKey("Negative"));

            // The band: the 20 MHz maximum RF bandwidth about the 1 GHz carrier reference; the range 20 to 100 MHz below its start.
            Agilent.SA.InstInterfaces.IDataDictionary d = session.Measurement.DataDictionary;
            // The band spans 990 to 1010 MHz about the 1 GHz reference, so its start edge is 990
            // MHz. A negative side puts the range below it, from 990 − 100 = 890 MHz to 990 − 20 =
            // 970 MHz.
            Assert.Equal(890e6, ((IFrequencyParameterArray)d["RangeStartFrequencyArray"])[0].Value);
            Assert.Equal(970e6, ((IFrequencyParameterArray)d["RangeStopFrequencyArray"])[0].Value);
        }

        [Fact]
        public void DigitalVideoSpurLimitsFollowTheChannelMeanPower() {
            Session session = new Session("DigitalVideoSpuriousEmissionViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("CH Mean Power"));
            session.Enter("-20");

            float[] limit = ((SAListParameterArray<float>)session.Measurement.DataDictionary["LimitLineArray"])[0].Value;
            // A limit of -36 relative to the -20 channel mean power gives -56 at the first point,
            // compared exactly as a float.
            Assert.Equal(-36 - 20, limit[0]);
        }

        [Theory]
        [InlineData("MsrSemViewContainer")]
        [InlineData("LteAdvSemViewContainer")]
        public void SemPowerRefKeyReadsBackTheChosenReference(string container) {
            Session session = new Session(container);
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Ref Channel"));
            Assert.True(session.PressSoftKey("Power Ref"));
            // The label is written with a doubled ampersand, as the key's text holds it.
            Assert.True(session.PressSoftKey("Left && Right Carriers"));
            session.PressHardKey("MeasSetup");
            // Ref Channel is opened again so the panel is rebuilt with the choice already made,
            // and Show then prints it.
            Assert.True(session.PressSoftKey("Ref Channel"));

            System.IO.StringWriter text = new System.IO.StringWriter();
            session.Show(text);
            // Show writes the panel's keys as text, and the Power Ref key must print with the
            // chosen reference as its bracketed state.
            Assert.Contains("[Power Ref] [Left && Right Carriers]", text.ToString());
        }

        [Fact]
        public void ApdLimitTableEditWritesThePointIntoTheLimitAndShowsTheTable() {
            Session session = new Session("ApdViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Edit"));
            Assert.True(session.PressSoftKey("Frequency"));
            session.Enter("-50");
            Assert.True(session.PressSoftKey("Insert Point Below"));

            // Limit 1 uses the disturbance level method: its level list takes the point, and the editor's table shows it.
            IListParameter levels = ((IListParameterArray)session.Measurement.DataDictionary["Limit X Dist Level"])[0];
            // The level list must now hold two points, both -50, so the point inserted below takes
            // the value entered above it.
            Assert.Equal(new object[] { -50.0, -50.0 }, levels.Value.Cast<object>().ToArray());
            Agilent.SA.Application.Controls.TableEditorControl table = Descendants(session.Container).OfType<Agilent.SA.Application.Controls.TableEditorControl>().Single();
            Assert.Equal(2, table.Grid.Rows.Count);
            // The editor's table must show both points, and editing the limits switches the view
            // type to Table.
            Assert.Equal(Agilent.SA.Measurements.Apd.ViewType.Table, (Agilent.SA.Measurements.Apd.ViewType)((IEnumParameter)session.Measurement.DataDictionary["ViewType"]).Value);
        }

        [Fact]
        public void ApdLimitTableEditLeavesTheChosenYScaleType() {
            Session session = new Session("ApdViewContainer");
            IEnumParameter yScale = (IEnumParameter)session.Measurement.DataDictionary["Y Scale Type"];
            // The Y scale is set to Lin before the limits are edited, so the check can tell
            // whether the editor leaves it alone.
            yScale.Value = Agilent.SA.Types.ScaleType.Lin;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Edit"));
            session.PressHardKey("MeasSetup");
            // Opening Meas Setup again must leave the scale type at Lin.
            Assert.Equal(Agilent.SA.Types.ScaleType.Lin, (Agilent.SA.Types.ScaleType)yScale.Value);
        }

        [Fact]
        public void SpectralFlatnessSectionOneUpperLimitDecidesThePassFail() {
            Session session = new Session("SpectralFlatViewContainer");
            Agilent.SA.InstInterfaces.IDataDictionary d = session.Measurement.DataDictionary;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Upper Limit Section 1"));
            session.Enter("0.2 dB");
            // Redraw runs before the checks so the result metrics show the pass or fail under the
            // 0.2 dB limit.
            session.Container.Redraw();

            // The Gaussian IF filter lifts the inner subcarriers above the mean by more than 0.2 dB.
            Assert.False(((IBooleanParameter)d["MaxAPass"]).Value);
            // The overall pass flag fails along with the section's own flag, and the metrics show
            // Fail for that section.
            Assert.False(((IBooleanParameter)d["PassFail"]).Value);
            Agilent.SA.Graph.WlanSpectralFlatnessResultMetrics metrics = Descendants(session.Container).OfType<Agilent.SA.Graph.WlanSpectralFlatnessResultMetrics>().Single();
            Assert.Equal("Fail", metrics.MaxATest.Text);
        }

        // SEM result metrics: the total power reference with the carrier's integration bandwidth after the slash, and
        // each offset row named by its offset with its level in dBm.
        [Fact]
        public void SemResultsReadTheReferenceWithItsBandwidthAndEachOffsetInDbm() {
            Session session = new Session("SemMeasurementViewContainer");
            // Redraw fills the result display before its lines and list rows are read.
            session.Container.Redraw();

            Agilent.SA.Graph.SemResultDisplay display = Descendants(session.Container).OfType<Agilent.SA.Graph.SemResultDisplay>().Single();
            string power = ((IAmplitudeParameter)session.Measurement.DataDictionary["PowerReference"]).FormattedValue;
            // The reference line is the formatted power followed by a slash and the 3.84 MHz
            // integration bandwidth.
            Assert.Contains("Total Power Ref: " + power + " / 3.84 MHz", display.Lines);
            System.Windows.Forms.ListViewItem row = display.SemOffsetPowerWindow.Items[0];
            Assert.Equal("A", row.Text);
            // The first offset row is named A, and its fifth column's text ends in dBm.
            Assert.EndsWith(" dBm", row.SubItems[4].Text);
        }

        // The graph of the range shown (the first, 9 kHz to 150 kHz) draws its trace within its Y axis.
        [Fact]
        public void SpurGraphDrawsTheFirstRangesTraceWithinItsAxis() {
            Session session = new Session("SpuriousEmissionViewContainer");
            session.Container.Redraw();

            // The graph is reached through the result control's m_spuriousEmissionGraph field
            // rather than by a search for its type.
            Agilent.SA.Graph.SpuriousEmissionGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionGraphResultControl>().Single().m_spuriousEmissionGraph;
            Assert.Equal(new[] { 9e3, 150e3 }, graph.StartStopFreq);
            Assert.NotEmpty(graph.Traces[0].Data);
            // Every point of the first trace must lie between the graph's bottom and top, the
            // bounds included.
            Assert.All(graph.Traces[0].Data, v => Assert.InRange(v, graph.YBottom, graph.YTop));
        }

        // Marker > Normal and Peak Search put marker 1 on the drawn trace's highest point, its readout its value.
        [Fact]
        public void SpurPeakSearchPutsMarkerOneOnTheTracesHighestPoint() {
            Session session = new Session("SpuriousEmissionViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            Agilent.SA.Graph.SpuriousEmissionGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionGraphResultControl>().Single().m_spuriousEmissionGraph;
            double[] trace = graph.Traces[0].Data;
            // IndexOf returns the first index holding the maximum, so when points tie the earliest
            // one is taken.
            int peak = System.Array.IndexOf(trace, trace.Max());
            Assert.Equal(trace[peak], graph.Markers[0].Y, 3);
            // The tolerance is half a point step, so the marker must stand on the nearest point.
            // For example, with a 9 kHz start, a 100 Hz step and a peak at index 10, 10 kHz ± 50
            // Hz passes.
            Assert.Equal(graph.Traces[0].XStart + peak * graph.Traces[0].XStep, graph.Markers[0].X, graph.Traces[0].XStep / 2);
            IAmplitudeParameter y = ((IAmplitudeParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0];
            Assert.Equal(trace[peak], y.Value, 3);
            // The readout's second line must show the same formatted text as the marker's level
            // parameter.
            Assert.Equal(y.FormattedValue, graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // iDEN power (a VSA screen): Marker > Normal, then Peak Search (the second press searches), draws marker 1 on the
        // spectrum's highest point with its level in the window's readout.
        [Fact]
        public void IdenPowerMarkerPeakSearchDrawsMarkerOneOnTheHighestPoint() {
            Session session = new Session("IdenPowerMeasViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("PeakSearch");

            // Single requires exactly one draw window with its markers visible, the one the peak
            // search acted on.
            var window = Descendants(session.Container).OfType<Agilent.SA.Graph.DrawEngine.DrawEngineCtl>().Single(d => d.MkrVisible);
            int peak = System.Array.IndexOf(window.Data, window.Data.Max());
            // Positions are rounded to whole points, and exactly one marker must stand on the
            // peak's index.
            Assert.Equal(new double[] { peak }, window.MkrPositions.Select(p => System.Math.Round(p)));
            Assert.StartsWith("Mkr1 ", window.GridText[3]);
            // The readout line ends with the peak level to two decimals in invariant culture and
            // dBm; for example, a peak of -12.346 reads -12.35 dBm.
            Assert.EndsWith(" " + window.Data[peak].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", window.GridText[3]);
        }

        /// <summary>
        /// Yields the control itself first and then each child's tree in Controls order, depth
        /// first, so a search from the container includes the container. It is lazy, so each call
        /// walks the tree as it stands at that moment.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control c) {
            yield return c;
            foreach (System.Windows.Forms.Control child in c.Controls)
                foreach (System.Windows.Forms.Control d in Descendants(child))
                    yield return d;
        }

        // Spurious: Marker > Delta after a peak search leaves marker 2 on the peak as its reference; Next Peak then moves
        // marker 1 to a lower peak, read from the reference (its distance, and its level in dB).
        [Fact]
        public void SpurMarkerDeltaThenNextPeakReadsFromTheReferenceOnThePeak() {
            Session session = new Session("SpuriousEmissionViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("PeakSearch");
            // Next Peak is pressed on the Peak Search menu opened just before, so it moves the
            // active marker and not the one on the peak.
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();

            Agilent.SA.Graph.SpuriousEmissionGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionGraphResultControl>().Single().m_spuriousEmissionGraph;
            double peak = graph.Traces[0].Data.Max();
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Ref, graph.Markers[0].Mode);
            Assert.Equal(peak, graph.Markers[1].Y, 3);
            Assert.True(graph.Markers[0].Y < peak);
            IAmplitudeParameter y = ((IAmplitudeParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0];
            // The level readout is marker 0's level minus the peak, so it is negative because
            // marker 0 stands below the peak.
            Assert.Equal(graph.Markers[0].Y - peak, y.Value, 3);
            Assert.EndsWith(" dB", graph.MarkerReadOut.SecondLineText.FormatedString);
            IParameter x = ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerXValue"])[0];
            // Zero digits compare the distance rounded to whole units, and the readout's first
            // line must match the parameter's formatted text.
            Assert.Equal(graph.Markers[0].X - graph.Markers[1].X, (double)x.Value, 0);
            Assert.Equal(x.FormattedValue, graph.MarkerReadOut.FirstLineText.FormatedString);
        }

        // SEM (no peak search in its menu): Marker > Normal puts marker 1 on the spectrum, and the readout gives its
        // frequency and the level of the trace there.
        [Fact]
        public void SemMarkerReadoutGivesTheLevelWhereTheMarkerStands() {
            Session session = new Session("SemMeasurementViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.Container.Redraw();

            Agilent.SA.Spectrum.SemGraph graph = Descendants(session.Container).OfType<Agilent.SA.Spectrum.SemGraph>().Single();
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            double[] trace = graph.Traces[0].Data;
            // The marker's share of the span scaled to the trace's last index gives its point. For
            // example, with 1001 points and the marker at mid span, 0.5 × 1000 = 500.
            int point = (int)System.Math.Round((marker.X - graph.XStart) / (graph.XStop - graph.XStart) * (trace.Length - 1));
            Assert.Equal(trace[point], marker.Y, 3);
            Assert.Equal(marker.X, graph.MarkerReadOut.FirstLineText.Value);
            // The level readout is that point's value to two decimals in invariant culture, then
            // dBm.
            Assert.Equal(trace[point].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // CCDF: Marker > Normal, then Delta, leaves marker 2 where marker 1 stood; a delta entered moves marker 1 that
        // far along the curve, its readout the distance and the probabilities' difference.
        [Fact]
        public void CcdfDeltaMarkerReadsFromItsReference() {
            Session session = new Session("CcdfViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            // Entering 2 places marker 1 at X 2. Delta then leaves the reference there, and
            // entering 3 moves marker 1 three units on, to 5.
            Assert.True(session.Enter("2"));
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.Enter("3"));
            session.Container.Redraw();

            Agilent.SA.Graph.CcdfGraph graph = Descendants(session.Container).OfType<Agilent.SA.Graph.CcdfGraph>().Single();
            Assert.Equal(2, graph.Markers[1].X, 3);
            Assert.Equal(5, graph.Markers[0].X, 3);
            // The first readout line shows the 3 entered, the distance from the reference.
            Assert.Equal(3, graph.MarkerReadOut.FirstLineText.Value, 3);
            double y = ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0].Value;
            Assert.Equal(graph.Markers[0].Y - graph.Markers[1].Y, y, 3);
            // The level difference is negative, since a CCDF curve falls as the level rises.
            Assert.True(y < 0);
        }

        // Transmit spurious: Marker > Normal, Peak Search, then Delta: marker 2 stays on the peak as the reference and a
        // delta entered reads the distance and the level difference, in dB.
        [Fact]
        public void TxSpurDeltaMarkerReadsFromItsReferenceInDb() {
            Session session = new Session("TxSpurViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.Enter("-1 MHz"));
            session.Container.Redraw();

            // Single picks the one spectral graph whose first marker is not Off, the graph the
            // marker keys acted on.
            Agilent.SA.Spectrum.SpectralGraph graph = Descendants(session.Container).OfType<Agilent.SA.Spectrum.SpectralGraph>().Single(g => g.Markers[0].Mode != Agilent.SA.Graph.MarkerMode.Off);
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Reference, graph.Markers[0].Mode);
            // Step is the span over the number of point gaps; for example, a 10 MHz span and 1001
            // points give a 10 kHz step.
            double step = (graph.XStop - graph.XStart) / (Agilent.SA.Measurements.TxSpur.TxSpurMeasurement.Points - 1);
            // The marker lands within one step of the 1 MHz asked for, since it stands on a trace
            // point.
            Assert.InRange(graph.Markers[0].X - graph.Markers[1].X, -1e6 - step, -1e6 + step);
            Assert.Equal(graph.Markers[0].X - graph.Markers[1].X, graph.MarkerReadOut.FirstLineText.Value, 0);
            double delta = graph.Markers[0].Y - graph.Markers[1].Y;
            Assert.True(delta < 0);
            string readout = graph.MarkerReadOut.SecondLineText.FormatedString;
            Assert.EndsWith("dB", readout);
            // The last two characters, dB, are cut off before parsing, and leading or trailing
            // blanks parse. For example, -12.34 dB parses as -12.34 and is compared to two digits.
            Assert.Equal(delta, double.Parse(readout.Substring(0, readout.Length - 2), System.Globalization.CultureInfo.InvariantCulture), 2);
        }

        // Spectral flatness: Delta after a peak search turns on marker 2 on the peak carrier as the reference, and reads 0.
        [Fact]
        public void SpectralFlatDeltaPutsItsReferenceWhereTheMarkerStands() {
            Session session = new Session("SpectralFlatViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.Container.Redraw();

            var graph = Descendants(session.Container).OfType<Agilent.SA.Graph.IqErrorVsSymbolGraph>().Single(g => g.Markers[0].Mode == Agilent.SA.Graph.MarkerMode.Delta);
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, graph.Markers[1].Mode);
            Assert.Equal(graph.Markers[0].X, graph.Markers[1].X);
            Assert.Equal(graph.Markers[0].Y, graph.Markers[1].Y);
            // With both markers on the same point, the level difference reads zero at five
            // decimals.
            Assert.Equal("0.00000 dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // APD: Marker > Normal, then Peak Search, puts marker 1 where the curve is highest; its readout gives the
        // probability of exceeding the marker's level there. Delta then leaves marker 2 there and reads from it.
        [Fact]
        public void ApdMarkerReadoutGivesTheProbabilityAtItsLevel() {
            Session session = new Session("ApdViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            Agilent.SA.Measurements.Apd.ApdMeasurement apd = (Agilent.SA.Measurements.Apd.ApdMeasurement)session.Measurement;
            double x = ((IDoubleParameterArray)apd.DataDictionary["MarkerXValue"])[0].Value;
            Agilent.SA.Measurements.Apd.ApdGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.Apd.ApdGraph>().Single();
            // The marker's level must be the measurement's probability of exceeding its X value,
            // to six digits.
            Assert.Equal(apd.Exceeding(x), graph.Markers[0].Y, 6);
            // The readout prints that probability with eight decimals in invariant culture.
            Assert.Equal(apd.Exceeding(x).ToString("0.00000000", System.Globalization.CultureInfo.InvariantCulture), graph.MarkerReadOut.SecondLineText.FormatedString);

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            // Entering 20 after Delta moves marker 1 twenty units past the reference, which stays
            // at the peak's X.
            Assert.True(session.Enter("20"));
            session.Container.Redraw();
            Assert.Equal(x, graph.Markers[1].X);
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Delta, graph.Markers[0].Mode);
            // The level readout is the difference of the exceeding probabilities at x + 20 and at
            // x, compared to nine digits.
            Assert.Equal(apd.Exceeding(x + 20) - apd.Exceeding(x), ((IDoubleParameterArray)apd.DataDictionary["MarkerYValue"])[0].Value, 9);
        }

        // APD: a delta marker's X readout is its distance from its reference (the value entered for it), as its Y reads the
        // difference; it stands that far from its reference.
        [Fact]
        public void ApdDeltaMarkerXReadsItsDistanceFromItsReference() {
            Session session = new Session("ApdViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.Container.Redraw();
            Agilent.SA.Measurements.Apd.ApdGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.Apd.ApdGraph>().Single();
            // Right after Delta the readout reads 0, since both markers stand on the same X.
            Assert.Equal(0, graph.MarkerReadOut.FirstLineText.Value);

            Assert.True(session.Enter("30"));
            session.Container.Redraw();
            Assert.Equal(30, graph.MarkerReadOut.FirstLineText.Value);
            // After entering 30, the readout reads 30, and marker 1 stands 30 past its reference.
            Assert.Equal(graph.Markers[1].X + 30, graph.Markers[0].X, 9);
        }

        // APD: Marker > Off turns marker 1 off and the graph no longer draws it.
        [Fact]
        public void ApdMarkerOffUndrawsMarkerOne() {
            Session session = new Session("ApdViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            Agilent.SA.Measurements.Apd.ApdGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.Apd.ApdGraph>().Single();
            // IsMarkerShown is a non-public instance method of DisplayBase and is reached by
            // reflection, so the check reads the graph's own drawing decision rather than the
            // marker's mode.
            var shown = typeof(Agilent.SA.Graph.DisplayBase).GetMethod("IsMarkerShown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.True((bool)shown.Invoke(graph, new object[] { graph.Markers[0] }));

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Off"));
            session.Container.Redraw();
            // After Marker Off the same call must report marker 1 as not shown.
            Assert.False((bool)shown.Invoke(graph, new object[] { graph.Markers[0] }));
        }

        // On SEM, Marker > Normal and the Peak Search key put marker 1 on the drawn trace's highest point, its
        // readout that level.
        [Fact]
        public void SemPeakSearchPutsMarkerOneOnTheTracesHighestPoint() {
            Session session = new Session("SemMeasurementViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            Agilent.SA.Spectrum.SemGraph graph = Descendants(session.Container).OfType<Agilent.SA.Spectrum.SemGraph>().Single();
            double peak = graph.Traces[0].Data.Max();
            Assert.Equal(peak, graph.Markers[0].Y, 3);
            // The readout shows the peak to two decimals in invariant culture, then dBm.
            Assert.Equal(peak.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // The first range's graph, under the Range Table view, is scaled to hold its limit line and its noise
        // below the top division.
        [Fact]
        public void SpurFirstRangeGraphHoldsItsLimitLineAndNoise() {
            Session session = new Session("SpuriousEmissionViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Range Table"));
            session.Container.Redraw();

            Agilent.SA.Graph.SpuriousEmissionGraph graph = Descendants(session.Container).OfType<Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionGraphResultControl>().Single().m_spuriousEmissionGraph;
            float[] limit = ((SAListParameterArray<float>)session.Measurement.DataDictionary[Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionNameStrings.LimitLineArray])[0].Value;
            Assert.All(limit, v => Assert.InRange(v, graph.YBottom, graph.YTop));
            double division = (graph.YTop - graph.YBottom) / 10;
            // Division is one tenth of the axis. For example, with a top of -10 and a bottom of
            // -110 it is 10, so every noise point must stay at or below -20.
            Assert.All(graph.Traces[0].Data, v => Assert.InRange(v, graph.YBottom, graph.YTop - division));
        }
    }
}
