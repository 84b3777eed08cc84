using System.Linq;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The channel power family's screens and menus, opened and driven the way the start
    /// (host/) opens and drives them.
    /// </summary>
    public class ChannelPowerTests {
        private static double Value(Session session, string name) {
            return ((IDoubleParameter)session.Measurement.DataDictionary[name]).Value;
        }

        [Fact]
        public void ChannelPowerIntegBwEntryNarrowsTheMeasuredBand() {
            Session session = new Session("ChpViewContainer");
            double wide = Value(session, "ChannelPowerResult");

            session.PressHardKey("MeasSetup");
            Assert.Equal("Meas Setup", session.Panel.Title);
            Assert.True(session.PressSoftKey("Integ Bw"));
            session.Enter("500 kHz");

            Assert.Equal(500e3, Value(session, "Integ BW"));
            // Less of the swept spectrum lies inside the narrower band.
            Assert.True(Value(session, "ChannelPowerResult") < wide);
        }

        // Channel power: the result text reads the power and the density in dBm with two decimals, the density per
        // the PSD Unit's bandwidth; Meas Setup > Psd Unit > Dbm Per Hz gives it per Hz, 60 dB below per MHz.
        [Fact]
        public void ChannelPowerTextReadsItsUnitsAndThePsdUnitsBandwidth() {
            Session session = new Session("ChpViewContainer");
            var metrics = ((Agilent.SA.Measurements.ChannelPower.ChpViewContainer)session.Container).ChpResultControl.ResultMetrics;
            session.Container.Redraw();
            Assert.Matches(@"^-\d+\.\d\d dBm$", metrics.ChannelPower.FormatedString);
            Assert.Matches(@"^-\d+\.\d\d dBm$", metrics.PowerSpectralDensity.FormatedString);
            Assert.Equal("/MHz", metrics.PsdUnit);
            double perMHz = double.Parse(metrics.PowerSpectralDensity.FormatedString.Replace(" dBm", ""), System.Globalization.CultureInfo.InvariantCulture);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Psd Unit"));
            Assert.True(session.PressSoftKey("Dbm Per Hz"));
            session.Container.Redraw();

            Assert.Equal("/Hz", metrics.PsdUnit);
            double perHz = double.Parse(metrics.PowerSpectralDensity.FormatedString.Replace(" dBm", ""), System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(perMHz - perHz, 59, 61);
        }

        [Fact]
        public void OccupiedBandwidthPercentEntryNarrowsTheOccupiedBand() {
            Session session = new Session("Agilent.SA.Measurements.OccupiedBW.ObwViewContainer");
            double wide = Value(session, "OccupiedBWResult");

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Percent Of Obw Power"));
            session.Enter("50");

            Assert.Equal(50, Value(session, "OBW Percent Pwr"));
            // Half the power lies in a narrower band than 99 % of it.
            Assert.True(Value(session, "OccupiedBWResult") < wide);
        }

        // The occupied bandwidth Meas Setup menu presets the measurement it is given, also when a handler follows it.
        [Fact]
        public void OccupiedBandwidthMeasPresetPresetsTheMeasurementGivenBeforeAHandler() {
            Session session = new Session("Agilent.SA.Measurements.OccupiedBW.ObwViewContainer");
            session.View.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.OccupiedBW.MeasSeupPanelInfo),
                session.Measurement, new System.EventHandler((s, e) => { })));
            Assert.True(session.PressSoftKey("Percent Of Obw Power"));
            session.Enter("50");

            Assert.True(session.PressSoftKey("Meas Preset"));
            Assert.Equal(99, Value(session, "OBW Percent Pwr"));
        }

        [Theory]
        [InlineData("CMMBObwViewContainer")]
        [InlineData("ISDBTObwViewContainer")]
        [InlineData("TdscdmaObwViewContainer")]
        [InlineData("McObwViewContainer")]
        [InlineData("LteAdvObwViewContainer")]
        [InlineData("TddLteAdvObwViewContainer")]
        public void OccupiedBandwidthVariantShowsBoundariesThenResults(string container) {
            Session session = new Session(container);
            IEnumParameter view = (IEnumParameter)session.Measurement.DataDictionary["OBW View"];

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Obw Boundaries"));
            Assert.Equal(Agilent.SA.Measurements.OccupiedBW.ObwView.Boundaries, (Agilent.SA.Measurements.OccupiedBW.ObwView)view.Value);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Obw Results"));
            Assert.Equal(Agilent.SA.Measurements.OccupiedBW.ObwView.GraphAndResults, (Agilent.SA.Measurements.OccupiedBW.ObwView)view.Value);
        }

        [Fact]
        public void AcpOffsetFreqEntryMovesTheOffsetOntoTheCarrierAndFailsItsLimit() {
            Session session = new Session("AcprViewContainer");
            Agilent.SA.Measurements.Acpr.AcprMeasurement acp = (Agilent.SA.Measurements.Acpr.AcprMeasurement)session.Measurement;
            // The carrier: the analyzer's LO feedthrough at 0 Hz, far above the noise the offsets see.
            session.PressHardKey("Frequency");
            session.Enter("0 Hz");
            double apart = acp.AcpResults.OffsetResults[0].LowerDBc;
            acp.LimitTest.Value = true;
            Assert.True(acp.LimitTestResult.Value);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Offset/Limits"));
            Assert.True(session.PressSoftKey("Offset Freq"));
            session.Enter("1 MHz");

            Assert.Equal(1e6, ((IFrequencyParameterArray)session.Measurement.DataDictionary["AcpOffsetFrequencyArray_BS"])[0].Value);
            // Offset A now overlaps the carrier: more power relative to it, over its -45 dBc limit.
            Assert.True(acp.AcpResults.OffsetResults[0].LowerDBc > apart);
            Assert.False(acp.LimitTestResult.Value);
        }

        // The digital cable channel power screen tunes by the DVB channel table.
        [Fact]
        public void DigitalCatvChannelPowerChannelNumberTunesTheCenterFrequency() {
            Session session = new Session("DigitalCATVChpViewContainer");
            double before = Value(session, "Center Frequency");
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Channel Number"));
            session.Enter("30");

            Assert.Equal(30, Value(session, "DVB Channel Number"));
            Assert.NotEqual(before, Value(session, "Center Frequency"));
        }

        [Theory]
        [InlineData("DigitalCATVAcprViewContainer", true)]
        [InlineData("DigitalVideoAcprViewContainer", true)]
        [InlineData("ISDBTAcprViewContainer", true)]
        [InlineData("DTMBAcprViewContainer", true)]
        [InlineData("TdscdmaAcprViewContainer", false)]
        public void AcpVariantCenterFreqEntryMovesTheMeasuredCarrier(string container, bool channelKeys) {
            Session session = new Session(container);

            session.PressHardKey("Frequency");
            // The digital video variants open their channel frequency panel.
            Assert.Equal(channelKeys, session.Panel.Keys.Any(k => k.Label == "Channel Number"));
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("1.5 GHz");

            Assert.Equal(1.5e9, Value(session, "MeasCenterFrequency"));
        }

        [Fact]
        public void BluetoothObwChannelEntrySetsTheCenterOnTheChannelPlan() {
            Session session = new Session("BTObwViewContainer");

            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Channel"));
            session.Enter("10");

            Assert.Equal(2412e6, Value(session, "Center Frequency"));
        }

        [Theory]
        [InlineData("DigitalVideoChpViewContainer", "Shoulder Offset Start")]
        [InlineData("DTMBChpViewContainer", "Shoulder Offset")]
        [InlineData("CMMBChpViewContainer", "Shoulder Offset")]
        [InlineData("ISDBTChpViewContainer", "Shoulder Offset Start")]
        public void DigitalVideoChpShoulderOffsetEntryMovesTheShoulderLine(string container, string key) {
            Session session = new Session(container);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Shoulder Attenuation"));
            double start = Value(session, "LowerShoulderStart");

            session.PressHardKey("MeasSetup");
            // The offset keys act only in the shoulder attenuation view.
            Assert.True(session.Panel.Keys.Single(k => k.Label == key).Enabled);
            Assert.True(session.PressSoftKey(key));
            session.Enter("1 MHz");

            Assert.False(double.IsNaN(Value(session, "LowerShouAttenResult")));
            // The lower shoulder's line now starts at the stop offset and ends 1 MHz below the band edge.
            Assert.Equal(start, Value(session, "LowerShoulderStart"));
            Assert.Equal(Value(session, "LowerEdgeFreqResult") - 1e6, Value(session, "LowerParallelLineEndFreq"), 3);
        }

        // ISDB-T shoulder attenuation view: Ref Position Top hangs both shoulder graphs from the reference level.
        [Fact]
        public void IsdbtShoulderGraphsHangFromTheReferenceLevelAtTop() {
            Session session = new Session("ISDBTChpViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Shoulder Attenuation"));
            ((IEnumParameter)session.Measurement.DataDictionary["YRefPosition"]).Value = "Top";
            System.Windows.Forms.Application.DoEvents();

            var view = (Agilent.SA.Measurements.ChannelPower.ISDBTChpViewContainer)session.Container;
            foreach (var graph in new[] { view.LeftGraphResult.ChpShoulderGraph, view.RightGraphResult.ChpShoulderGraph }) {
                Assert.Equal(Value(session, "YRefValue"), graph.YTop, 6);
                Assert.Equal(Value(session, "YRefValue") - 10 * Value(session, "YScalePerDiv"), graph.YBottom, 6);
            }
        }

        [Fact]
        public void DigitalVideoChpMaskViewTablesEachPointAboveTheMask() {
            Session session = new Session("DigitalVideoChpViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Spectrum with Mask"));
            session.Container.Redraw();

            var view = (Agilent.SA.Measurements.ChannelPower.DigitalVideoChpViewContainer)session.Container;
            int failed = ((IIntParameter)session.Measurement.DataDictionary["NumOfFailedPoints"]).Value;
            Assert.True(failed > 0);
            Assert.Equal(failed, view.SpecMaskResultControl.FailedPointTable.Items.Count);
        }

        // Bluetooth ACP: a far limit entered under Meas Setup > Limits below the power of the
        // channels three or more away from the carrier fails them.
        [Fact]
        public void BluetoothAcpFarLimitEntryFailsTheFarChannels() {
            Session session = new Session("AcpMeasViewContainer");
            IBooleanParameter fail = (IBooleanParameter)session.Measurement.DataDictionary["Calculate Climits Fail"];
            Assert.False(fail.Value);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Far Limit"));
            session.Enter("-100");

            Assert.True(fail.Value);
            Assert.True(((IIntParameter)session.Measurement.DataDictionary["MaxNumOfExceptions"]).Value > 0);
        }

        // Bluetooth ACP: in the RF Envelope view of the default method the bandwidth is labelled Digital IFBW and reads
        // the info bandwidth, which BW > Res Bw leaves as it is.
        [Fact]
        public void BluetoothAcpResBwEntryLeavesTheEnvelopesDigitalIfbw() {
            Session session = new Session("AcpMeasViewContainer");
            var graph = ((Agilent.SA.Measurements.AcpMeasurement.AcpMeasViewContainer)session.Container).RfEnvelopeControl.Graph;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));
            session.PressHardKey("BW");
            Assert.True(session.PressSoftKey("Res Bw"));
            session.Enter("100 kHz");
            Assert.Equal("Digital IFBW", graph.IFBWName);
            Assert.Equal(Value(session, "InfoBw"), graph.IFBWText);
        }

        // Bluetooth ACP: in the RF Envelope view, Span opens X Scale with the shown Ref Value key as the active function,
        // not the span key hidden there.
        [Fact]
        public void BluetoothAcpEnvelopeXScaleActivatesTheRefValue() {
            Session session = new Session("AcpMeasViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));
            session.PressHardKey("Span");
            Assert.Equal("Ref Value", session.Panel.ActiveFunction.Label);
        }

        // Bluetooth ACP: the carrier's spectrum is symmetric about its channel, so the adjacent channels read alike,
        // below the Tx channel, whose power its row of the channel table reads.
        [Fact]
        public void BluetoothAcpAdjacentChannelsReadAlikeBelowTheTxChannel() {
            Session session = new Session("AcpMeasViewContainer", true);
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            string Text(string name) => session.Container.Controls.Find(name, true).Single().Text;
            Assert.Equal(Text("m_displayNeg1MHzTxPower"), Text("m_displayPos1MHzTxPower"));
            Assert.NotEqual(Text("m_displayTxRefPower"), Text("m_displayNeg1MHzTxPower"));
            var table = (System.Windows.Forms.ListView)session.Container.Controls.Find("m_ChannelPowerView", true).Single();
            Assert.Equal(Text("m_displayTxRefPower").Replace(" ", ""), table.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "39").SubItems[1].Text);
            session.Container.Dispose();
        }

        // The multi-carrier channel power screens: View/Display > Carrier Info switches to the
        // carrier table, which lists each carrier of the measurement's carrier configuration.
        [Theory]
        [InlineData("McChpViewContainer")]
        [InlineData("LteAdvChpViewContainer")]
        public void MultiCarrierChpCarrierInfoKeyShowsTheCarrierTable(string container) {
            Session session = new Session(container);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Carrier Info"));

            IEnumParameter view = (IEnumParameter)session.Measurement.DataDictionary["McView"];
            Assert.Equal(Agilent.SA.Measurements.ChannelPower.McView.CarrierInfo, (Agilent.SA.Measurements.ChannelPower.McView)view.Value);
            session.Container.Redraw();
            var table = session.Container.Controls.Find("ChpCarrierInfoResultControl", true).Single();
            Assert.True(table.Visible);
        }

        // WLAN channel power: Meas Setup > Integ Bw narrows the band the power is measured in.
        [Fact]
        public void WlanChpIntegBwEntryNarrowsTheMeasuredBand() {
            Session session = new Session("WlanChpViewContainer");
            double wide = Value(session, "ChannelPowerResult");

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Integ Bw"));
            session.Enter("1 MHz");

            Assert.Equal(1e6, Value(session, "Integ BW"));
            Assert.True(Value(session, "ChannelPowerResult") < wide);
        }

        // CMMB ACP: Meas Setup's Limit Test key turns the measurement's limit test on.
        [Fact]
        public void CmmbAcpLimitTestKeyTurnsTheLimitTestOn() {
            Session session = new Session("CMMBAcprViewContainer");
            var acp = (Agilent.SA.Measurements.Acpr.AcprMeasurement)session.Measurement;
            Assert.False(acp.LimitTest.Value);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limit Test"));
            Assert.True(acp.LimitTest.Value);
        }

        [Fact]
        public void MsrChpMeasureCarrierOffDropsItsPowerFromTheTotal() {
            Session session = new Session("MsrChpViewContainer");
            double both = Value(session, "ChannelPowerResult");

            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Carrier Setup"));
            Assert.True(session.PressSoftKey("Configure Carriers"));
            Assert.True(session.PressSoftKey("Select Carrier"));
            session.Enter("2");
            Assert.True(session.PressSoftKey("Measure Carrier"));

            Assert.False(((IBooleanParameterArray)session.Measurement.DataDictionary["MeasureCarrier"])[1].Value);
            // Only the first carrier's power is left in the total.
            Assert.True(Value(session, "ChannelPowerResult") < both);
        }

        [Fact]
        public void MsrObwCarrierRefFreqEntryMovesTheSweepAndCarriersKeySetsTheCount() {
            Session session = new Session("MsrObwViewContainer");
            var data = session.Measurement.DataDictionary;

            session.PressHardKey("Frequency");
            session.Enter("2 GHz");
            Assert.Equal(2e9, ((IFrequencyParameter)data["Center Frequency"]).Value);

            Assert.True(session.PressSoftKey("Carrier Setup"));
            Assert.True(session.PressSoftKey("Carriers"));
            session.Enter("3");
            Assert.Equal(3, ((IIntParameter)data["NumOfCarriers"]).Value);
        }

        // Multi-carrier and LTE-Advanced ACP: View/Display > Power Results > Outer & Inner shows the
        // inner/outer table, a row an offset measured from the outer carriers.
        [Theory]
        [InlineData("McAcprViewContainer")]
        [InlineData("LteAdvFDDAcprViewContainer")]
        [InlineData("LteAdvTDDAcprViewContainer")]
        public void McAcpOuterInnerKeyShowsTheInnerOuterTable(string container) {
            Session session = new Session(container);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Power Results"));
            Assert.True(session.PressSoftKey("Outer & Inner"));

            session.Container.Redraw();
            var table = (Agilent.SA.Measurements.Acpr.AcprInnerOuterTableResultControl)session.Container.Controls.Find("m_acprInnerOuterTableResult", true).Single();
            Assert.True(table.Visible);
            string[] lines = table.InnerOuterResultDisplay.Lines;
            Assert.Equal(2 + 2, lines.Length);
            Assert.StartsWith("Outer Offset A  20 MHz", lines[2]);
        }

        // MSR ACP: Meas Setup > Power Ref > Manual > Total Power makes the entered power the
        // reference of every offset's dBc.
        [Fact]
        public void MsrAcpManualPowerRefIsTheOffsetsReference() {
            Session session = new Session("MsrAcprViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Power Ref"));
            Assert.True(session.PressSoftKey("Manual"));
            Assert.True(session.PressSoftKey("Total Power"));
            session.Enter("-10");

            var offset = ((Agilent.SA.Measurements.Acpr.AcprMeasurement)session.Measurement).AcpResults.OffsetResults[0];
            Assert.Equal(offset.LowerDBm + 10, offset.LowerDBc, 6);
        }

        // MSR ACP: View/Display > Carrier Info fills the carrier table, a row a carrier with its
        // power, the total power over the carriers' bandwidth, and the reference carrier's power.
        [Fact]
        public void MsrAcpCarrierInfoShowsEachCarriersPowerAndTheTotal() {
            Session session = new Session("MsrAcprViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Power Ref"));
            Assert.True(session.PressSoftKey("Carrier Index"));
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Carrier Info"));

            session.Container.Redraw();
            var display = session.Container.Controls.Find("CarrierInfoTable", true).Single().Controls.OfType<Agilent.SA.Graph.CarrierInfoDisplay>().Single();
            Assert.Equal(2, display.CarrierInfoTable.Count);
            Assert.EndsWith(" dBm", display.CarrierInfoTable[1].CarrierPower);
            Assert.EndsWith(" dBm / 36MHz", display.TotalPowerValue.FormatedString);
            Assert.Equal("(Carrier #1)", display.CarrierNumLeftLabel.Text);
            Assert.StartsWith(display.CarrierInfoTable[0].CarrierPower.Replace(" dBm", ""), display.RefPowLeftValue.FormatedString);
        }

        // 1xEV-DO channel power: Sweep > Gate > Gate View shows the time graph, a burst at the carrier's level at the
        // center frequency (10 dB below the reference level, spread over the 2 MHz channel) across the gate view's sweep time.
        [Fact]
        public void Cdma1xevChpGateViewDrawsTheCarrierLevelOverTime() {
            Session session = new Session("Cdma1xevChpViewContainer");
            Agilent.SA.InstInterfaces.IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Gate"));
            Assert.True(session.PressSoftKey("Gate View"));
            session.PressHardKey("Amplitude");
            session.Enter("-20 dBm");
            session.Container.Redraw();

            var graph = ((Agilent.SA.Measurements.CommonGateResultControl)session.Container.Controls.Find("GateCotrol", true).Single()).m_gateGraph;
            double[] y = graph.SelectedTraceData.Data;
            double rbw = ((IFrequencyParameter)data["Resolution Band Width"]).Value;
            double carrier = -20 - 10 + 10 * System.Math.Log10(rbw / 2e6);
            Assert.InRange(y[y.Length / 2], carrier - 3, carrier + 3);
            Assert.True(y[0] < y[y.Length / 2] - 30);
            Assert.Equal(((ITimeParameter)data["GateViewSweepTime"]).Value, graph.SelectedTraceData.XStep * (y.Length - 1), 9);
        }

        [Fact]
        public void AcpSweepTimeKeyTakesTheEnteredSweepTime() {
            Session session = new Session("AcprViewContainer");
            Agilent.SA.InstInterfaces.IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Sweep Time"));
            Assert.True(session.Enter("20 ms"));

            Assert.Equal(20e-3, ((ITimeParameter)data["Sweep Time"]).Value, 9);
            Assert.False(((IBooleanParameter)data["Sweep Time Auto"]).Value);
            // The panel's top key shows the setting it now holds.
            Assert.Equal("20 ms Man", Session.StateOf(session.OwnKeys().First()));
        }

        // ACP on an analyzer with stepped-bucket sweeps: the Sweep menu shows no Sweep Setup key and
        // keeps Sweep Time off, also once the key updates it queues on opening have run.
        [Fact]
        public void AcpSweepMenuKeepsSweepTimeOffOnSteppedBuckets() {
            Session session = new Session("AcprViewContainer", true);
            session.Measurement.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase")["SteppedBucketsAvailable"] = true;
            session.PressHardKey("Sweep");
            // The menu on screen has its window, so opened again it queues its key updates.
            Assert.NotEqual(System.IntPtr.Zero, session.View.PanelBase.CurrentContext.Handle);
            session.PressHardKey("Frequency");
            session.PressHardKey("Sweep");
            System.Windows.Forms.Application.DoEvents();

            Assert.DoesNotContain(session.OwnKeys(), k => Session.LabelOf(k) == "Sweep Setup");
            Assert.Equal("Sweep Time", Session.LabelOf(session.OwnKeys().First()));
            Assert.False(session.OwnKeys().First().Enabled);
        }

        // Multi-carrier channel power: the power results beside the graph get their share of the width (as the channel
        // power screen's results do), not a sliver that cuts the carriers' power and density off.
        [Fact]
        public void McChpPowerResultsTakeTheirShareOfTheWidth() {
            Session session = new Session("McChpViewContainer");
            session.Container.Size = new System.Drawing.Size(900, 500);

            System.Windows.Forms.Control graph = session.Container.Controls.Find("GraphControl", true).Single();
            System.Windows.Forms.Control results = session.Container.Controls.Find("PowerResults", true).Single();
            Assert.True(results.Visible);
            Assert.True(results.Width >= graph.Width * 0.9, "results " + results.Width + " px beside a graph of " + graph.Width + " px");
        }

        // OBW: View/Display > Obw Boundaries shows the lower and upper OBW and x dB edges beside their names, as offsets
        // from the center; Boundaries > Frequency turns them into absolute frequencies.
        [Fact]
        public void ObwBoundariesViewShowsTheEdgesAsOffsetsThenAbsolute() {
            Session session = new Session("Agilent.SA.Measurements.OccupiedBW.ObwViewContainer");
            var data = session.Measurement.DataDictionary;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Obw Boundaries"));
            session.Container.Redraw();
            var display = (Agilent.SA.Graph.OccupiedBW.ObwBoundariesResultDisplay)session.Container.Controls.Find("m_ObwBoundariesResultMetrics", true).Single();
            string[] Row(string name) => display.Lines.Single(l => l[0] == name);

            Assert.Equal(((IParameter)data["OccupiedBWResult"]).FormattedValue, Row("Occupied Bandwidth")[1]);
            Assert.Equal(((IParameter)data["LowerObwOffsetFrequency"]).FormattedValue, Row("OBW Offset Freq")[1]);
            Assert.Equal(((IParameter)data["UpperXdBOffsetFrequency"]).FormattedValue, Row("x dB Offset Freq")[2]);

            Assert.True(session.PressSoftKey("Frequency"));
            session.Container.Redraw();
            Assert.Equal(((IParameter)data["LowerObwAbsFrequency"]).FormattedValue, Row("OBW Frequency")[1]);
            Assert.Equal(((IParameter)data["UpperXdBAbsFrequency"]).FormattedValue, Row("x dB Frequency")[2]);
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control c) {
            return c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        // Multi-carrier channel power: View/Display > Carrier Info lists the total power, PSD and RF bandwidth, each after its
        // name, and leaves out the reference carrier lines the screen hides.
        [Fact]
        public void McChpCarrierInfoShowsTheTotalsAfterTheirNames() {
            Session session = new Session("McChpViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Carrier Info"));
            session.Container.Redraw();

            string[][] lines = Descendants(session.Container).OfType<Agilent.SA.Graph.CarrierInfoDisplay>().Single().Lines;
            Assert.Equal(new[] { "Total Power:", "Total PSD:", "RF BW:" }, lines.Select(l => l[0]));
            Assert.StartsWith(((IParameter)session.Measurement.DataDictionary["ChannelPowerResult"]).FormattedValue + " / ", lines[0][1]);
            Assert.StartsWith(((IParameter)session.Measurement.DataDictionary["PowerSpecralDensityResult"]).FormattedValue, lines[1][1]);
        }

        // CMMB channel power: View/Display > Shoulder Attenuation names each shoulder's attenuation, the left one the lower shoulder's.
        [Fact]
        public void CmmbChpShoulderViewNamesEachShouldersAttenuation() {
            Session session = new Session("CMMBChpViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Shoulder Attenuation"));
            session.Container.Redraw();

            string[][] lines = Descendants(session.Container).OfType<Agilent.SA.Graph.ChannelPower.ChpShoulderResultDisplay>().Single(d => d.Visible).Lines;
            Assert.Equal(new[] { "Shoulder Atten", "Left", "Right" }, lines.Take(3).Select(l => l[0]));
            Assert.StartsWith(Value(session, "LowerShouAttenResult").ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB", lines[1][1]);
        }

        // Channel power and OBW: Marker > Normal, then Peak Search, puts marker 1 on the spectrum's highest point, and the
        // readout gives that point's frequency and level; Delta then reads 0 dB from the reference left there.
        [Theory]
        [InlineData("ChpViewContainer")]
        [InlineData("Agilent.SA.Measurements.OccupiedBW.ObwViewContainer")]
        public void ChpMarkerPeakSearchPutsMarkerOneOnTheHighestPoint(string container) {
            Session session = new Session(container);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            var graph = Descendants(session.Container).OfType<Agilent.SA.Graph.ChannelPower.ChpGraph>().First(g => g.Visible);
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            double[] trace = marker.TraceData.Data;
            int peak = System.Array.IndexOf(trace, trace.Max());
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, marker.Mode);
            Assert.Equal(peak, marker.XIndex);
            Assert.Equal(trace[peak], marker.Y, 3);
            Assert.Equal(marker.TraceData.XStart + peak * marker.TraceData.XStep, graph.MarkerReadOut.FirstLineText.Value, 0);
            Assert.Equal(trace[peak].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", graph.MarkerReadOut.SecondLineText.FormatedString);

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.Container.Redraw();
            Assert.Equal("0.00 dB", graph.MarkerReadOut.SecondLineText.FormatedString);
            Assert.Equal(peak, graph.Markers[1].XIndex);
        }

        // Bluetooth ACP: Marker > Normal, then Peak Search, puts marker 1 on the RF spectrum's highest point with its level
        // in the readout; Peak Search > Marker Delta, then Next Peak, moves it to a lower peak, read against its reference.
        [Fact]
        public void BluetoothAcpMarkerPeakSearchThenDeltaNextPeak() {
            Session session = new Session("AcpMeasViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            float[] trace = ((SAListParameter<float>)session.Measurement.DataDictionary["SpectrumTrace"]).Value;
            var graph = Descendants(session.Container).OfType<Agilent.SA.Spectrum.SpectralGraph>().Single(g => g.Markers[0].Mode != Agilent.SA.Graph.MarkerMode.Off);
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            double peakX = graph.XStart + (graph.XStop - graph.XStart) * System.Array.IndexOf(trace, trace.Max()) / (trace.Length - 1);
            Assert.Equal(trace.Max(), marker.Y, 3);
            double step = (graph.XStop - graph.XStart) / 500;
            Assert.InRange(marker.X, peakX - step, peakX + step);
            Assert.Equal(marker.X, graph.MarkerReadOut.FirstLineText.Value);
            Assert.EndsWith("dBm", graph.MarkerReadOut.SecondLineText.FormatedString);

            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();
            Assert.True(marker.Y < trace.Max());
            Assert.Equal(marker.Y - trace.Max(), ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0].Value, 3);
            Assert.EndsWith("dB", graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // ACP: Marker > Normal, then Peak Search, puts marker 1 on the spectrum's highest point; the readout gives its
        // frequency and level.
        [Fact]
        public void AcpMarkerPeakSearchPutsMarkerOneOnTheHighestPoint() {
            Session session = new Session("AcprViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            var graph = Descendants(session.Container).OfType<Agilent.SA.Graph.AcprGraph>().Single();
            Agilent.SA.Graph.GraphMarker marker = graph.Markers[0];
            float[] trace = ((SAListParameterArray<float>)session.Measurement.DataDictionary["ResultTraceArray"])[0].Value;
            int peak = System.Array.IndexOf(trace, trace.Max());
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Normal, marker.Mode);
            Assert.Equal(peak, marker.XIndex);
            Assert.Equal(trace[peak], marker.Y, 3);
            Assert.Equal(((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerXValue"])[0].FormattedValue, graph.MarkerReadOut.FirstLineText.FormatedString);
            Assert.StartsWith(trace[peak].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // CMMB channel power: after Marker > Normal and Peak Search, Delta leaves its reference on the peak and reads from
        // it; a delta entered moves marker 1 that far along the spectrum, its readout the distance and level difference.
        [Fact]
        public void CmmbChpDeltaMarkerReadsFromItsReferenceOnThePeak() {
            Session session = new Session("CMMBChpViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            Assert.True(session.Enter("1 MHz"));
            session.Container.Redraw();

            var graph = Descendants(session.Container).OfType<Agilent.SA.Graph.ChannelPower.ChpGraph>().First(g => g.Markers[0].Mode != Agilent.SA.Graph.MarkerMode.NoMarker);
            float[] trace = ((SAListParameterArray<float>)session.Measurement.DataDictionary["ResultTraceArray"])[0].Value;
            double step = (graph.XStop - graph.XStart) / (trace.Length - 1);
            int peak = System.Array.IndexOf(trace, trace.Max()), moved = (int)System.Math.Round((graph.Markers[0].X - graph.XStart) / step);
            Assert.Equal(graph.XStart + peak * step, graph.Markers[1].X, 0);
            Assert.InRange(graph.Markers[0].X - graph.Markers[1].X, 1e6 - step, 1e6 + step);
            Assert.Equal(trace[moved], graph.Markers[0].Y, 3);
            Assert.Equal("\u0394Mkr1 1.000MHz", graph.MarkerReadOut.FirstLineText.FormatedString);
            Assert.Equal(trace[moved] - trace[peak], ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0].Value, 3);
        }

        // Bluetooth ACP: after Marker > Normal and Peak Search, Peak Search > Marker Delta then Next Peak: the delta marker's
        // X readout is its distance from its reference, which stayed on the peak.
        [Fact]
        public void BluetoothAcpDeltaMarkerXReadsItsDistanceFromItsReference() {
            Session session = new Session("AcpMeasViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();
            var graph = Descendants(session.Container).OfType<Agilent.SA.Spectrum.SpectralGraph>().Single(g => g.Markers[0].Mode != Agilent.SA.Graph.MarkerMode.Off);
            Assert.NotEqual(graph.Markers[1].X, graph.Markers[0].X);
            Assert.Equal(graph.Markers[0].X - graph.Markers[1].X, graph.MarkerReadOut.FirstLineText.Value, 3);
        }

        // OBW: the readout of a delta marker (Marker > Delta after Normal and Peak Search) is named ΔMkr1, a normal one Mkr1.
        [Fact]
        public void ObwDeltaMarkerReadoutIsNamedDeltaMkr() {
            Session session = new Session("Agilent.SA.Measurements.OccupiedBW.ObwViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            var graph = Descendants(session.Container).OfType<Agilent.SA.Graph.ChannelPower.ChpGraph>().Single(g => g.ReadoutText != null);
            Assert.StartsWith("Mkr1 ", graph.ReadoutText);

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.Container.Redraw();
            Assert.StartsWith("\u0394Mkr1 0 Hz", graph.ReadoutText);
        }

        // Monitor spectrum: a delta marker's X readout is its distance from its reference (0 where Delta leaves it, the
        // value entered after), and it stands that far from its reference.
        [Fact]
        public void MonitorSpectrumDeltaMarkerXReadsItsDistanceFromItsReference() {
            Session session = new Session("MonitorSpecViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.Container.Redraw();
            var graph = ((Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecViewContainer)session.Container).SpectrumResultControl.SpectralGraph;
            Assert.Equal(0, graph.MarkerReadOut.FirstLineText.Value);

            Assert.True(session.Enter("1 GHz"));
            session.Container.Redraw();
            Assert.Equal(1e9, graph.MarkerReadOut.FirstLineText.Value);
            Assert.Equal(graph.Markers[1].X + 1e9, graph.Markers[0].X, 0);
        }

        // Bluetooth transmit analysis: after Marker > Normal and Peak Search marker 1 reads the RF envelope's level where it
        // stands; Peak Search > Marker Delta then Next Peak reads its X and level from its reference left on the peak.
        [Fact]
        public void BluetoothTransmitAnalysisMarkerReadsItsLevelAndDeltaFromItsReference() {
            Session session = new Session("TransmitAnalysisMeasViewContainer");
            var meas = (Agilent.SA.Measurements.TransmitAnalysisMeasurement.TransmitAnalysisMeasurement)session.Measurement;
            IDoubleParameterArray x = (IDoubleParameterArray)meas.DataDictionary["MarkerXValue"], y = (IDoubleParameterArray)meas.DataDictionary["MarkerYValue"];
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            double peak = meas.MarkerDataHandler.GetMarkerAbsYPosition(0), at = x[0].Value;
            Assert.Equal(peak, y[0].Value, 6);
            Assert.True(peak > -50);

            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            Assert.Equal(meas.MarkerDataHandler.GetMarkerAbsXPosition(0) - at, x[0].Value, 9);
            Assert.Equal(meas.MarkerDataHandler.GetMarkerAbsYPosition(0) - peak, y[0].Value, 6);
            Assert.True(y[0].Value < 0);
        }

        // Mode Setup > Radio Std > DVB-T: the L/SECAM key selects System L, the I/PAL key System I.
        [Fact]
        public void DvbtStdSetupKeysSelectTheSystemsTheyName() {
            Session session = new Session("ChpViewContainer");
            IEnumParameter radioStd = (IEnumParameter)session.Measurement.DataDictionary[Agilent.SA.Names.RadioStandard];
            session.PressHardKey("ModeSetup");
            Assert.True(session.PressSoftKey("Radio Std"));
            Assert.True(session.PressSoftKey("DVB-T"));
            Assert.True(session.PressSoftKey("L/SECAM/ NICAM"));
            Assert.Equal(Agilent.SA.Types.RadioStandard.DvbTvSystemL, radioStd.Value);

            Assert.True(session.PressSoftKey("DVB-T"));
            Assert.True(session.PressSoftKey("I/PAL/NICAM"));
            Assert.Equal(Agilent.SA.Types.RadioStandard.DvbTvSystemI, radioStd.Value);
        }
    }
}
