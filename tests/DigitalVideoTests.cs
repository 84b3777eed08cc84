using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The digital video Frequency menu and its analog channel tables, opened on the
    /// DVB-T/H measurement's dictionary through the application's panel manager.
    /// </summary>
    public class DigitalVideoTests {
        private static ApplicationView OpenFrequency(IDataDictionary data) {
            var view = new ApplicationView();
            // The measurement's dictionary, as the application hands the shown measurement's to its panels.
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo), data));
            return view;
        }

        private static bool Press(ApplicationView view, string label) {
            ISoftKeyInfo key = view.PanelBase.CurrentContextInfo.VisibleKeys.FirstOrDefault(k => k.Label == label);
            if (key == null)
                return false;
            key.Press();
            return true;
        }

        // A standard's key sets the channel table and opens that standard's band plans; a plan
        // key there writes the standard's own table.
        [Fact]
        public void ChannelTableKeysSetTheStandardAndItsPlan() {
            IDataDictionary data = new Agilent.SA.Measurements.EVMDigitalVideoMeasurement.EVMDigitalVideoMeasurement().DataDictionary;
            ApplicationView view = OpenFrequency(data);

            Assert.True(Press(view, "Channel Table"));
            Assert.IsType<DVBChannelTablePanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "PAL-I"));

            Assert.Equal(DVBCommonStateFactory.enumChannelTable.PAL_I, ((IEnumParameter)data["DVB Channel Table"]).Value);
            Assert.IsType<PALIPanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "UHF"));
            Assert.Equal(DVBCommonStateFactory.enumPALITable.DVBChannelI4, ((IEnumParameter)data["DVB Pal-I Table"]).Value);
        }

        // DTMB Meas Setup: the Advanced branch opens the demodulation setup, whose SI reference
        // key steps the measurement's SIRef setting.
        [Fact]
        public void DtmbMeasSetupAdvancedKeysSetTheMeasurement() {
            IDataDictionary data = new Agilent.SA.Measurements.DTMBEvmMeasurement.DTMBEvmMeasurement().DataDictionary;
            var view = new ApplicationView();
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.DTMBEvmMeasurement.EVMMeasSetupPanelInfo), data));

            Assert.True(Press(view, "Advance"));
            Assert.IsType<Agilent.SA.Measurements.DTMBEvmMeasurement.EVMMeasSetupAdvancePanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "SI Ref"));
            Assert.Equal(Agilent.SA.Measurements.DTMBEvmMeasurement.EVMRefEnum.Max, ((IEnumParameter)data["SIRef"]).Value);
        }
        private static Session OpenDtmb() {
            return new Session("DTMBEvmViewContainer");
        }

        // The DTMB EVM screen opens with its measurement bar and the polar view; a marker turned on
        // and sent to the minimum stands on the measured point of the smallest magnitude.
        [Fact]
        public void DtmbEvmScreenOpensAndMinSearchMovesTheMarker() {
            Session session = OpenDtmb();
            Assert.Contains(session.Container.Controls.Cast<Control>(), c => c is DigitalVideoCommonMeasBar);
            Assert.Equal("Polar View", session.Container.CurrentView.ViewName);

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Min Search"));

            IDataDictionary data = session.Measurement.DataDictionary;
            float[] iq = data.SafeGet<SAListParameter<float>>("ResIqMeas").Value;
            int lowest = 0;
            for (int n = 1; n < iq.Length / 2; n++)
                if (Magnitude(iq, n) < Magnitude(iq, lowest)) lowest = n;
            Assert.True(((IBooleanParameterArray)data["MarkerState"])[0].Value);
            Assert.Equal(lowest, ((IDoubleParameterArray)data["MarkerXValue"])[0].Value);
        }

        // Each View/Display key shows its own view of the DTMB screen.
        [Theory]
        [InlineData("IQ Error", "IQ Error")]
        [InlineData("Freq Resp", "Freq Response")]
        [InlineData("Numeric Result", "Numeric Results Summary")]
        public void DtmbViewKeysSwitchTheShownView(string key, string view) {
            Session session = OpenDtmb();
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey(key));
            Assert.Equal(view, session.Container.CurrentView.ViewName);
        }
        // The DTMB mode reads as its carrier count: on the 3780 carrier mode the Spec Flat view writes the
        // flatness maximum and minimum (the channel response's highest and lowest subcarrier) and their carriers.
        [Fact]
        public void DtmbSpecFlatViewShowsTheFlatnessOnTheMultiCarrierMode() {
            Session session = new Session("DTMBEvmViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Spec Flat"));
            session.Container.Redraw();

            IDataDictionary data = session.Measurement.DataDictionary;
            var metrics = ReadbackTests.AllControls(session.Container).OfType<Agilent.SA.Graph.DTMBSpectralFlatnessMetric>().First();
            Assert.Equal(((IParameter)data["ResAmpvsFreqMaxSubCF"]).FormattedValue, metrics.MaxVal.Text);
            Assert.Equal("Min at carrier " + ((IParameter)data["ResAmpvsFreqMinPos"]).FormattedValue, metrics.Min_Position.Text);
        }

        // On the impulse response view, the Peak Table key swaps in the peak table view and back.
        [Fact]
        public void DtmbPeakTableKeySwapsTheImpulseResponseView() {
            Session session = OpenDtmb();
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Impulse Resp"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Peak Table"));

            Assert.True(session.PressSoftKey("Peak Table"));
            Assert.Equal("Peak Table", session.Container.CurrentView.ViewName);
            Assert.True(session.PressSoftKey("Peak Table"));
            Assert.Equal("Impulse Response", session.Container.CurrentView.ViewName);
        }

        // On any other view the peak table setting leaves the shown view as it is.
        [Fact]
        public void DtmbPeakTableSettingLeavesThePolarViewShown() {
            Session session = OpenDtmb();
            ((IBooleanParameter)session.Measurement.DataDictionary["PeakTableOn"]).Value = true;
            Assert.Equal("Polar View", session.Container.CurrentView.ViewName);
        }

        // The Bluetooth in-band emission screen opens on its Frequency menu; a channel number
        // entered there moves the centre frequency 1 MHz a channel from 2402 MHz, and View/Display
        // RF Envelope turns the envelope view on.
        [Fact]
        public void IbemScreenChannelSetsTheCentreAndViewKeySwitchesTheView() {
            Session session = new Session("IbemMeasViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;

            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Channel"));
            Assert.True(session.Enter("10"));
            Assert.Equal(2.412e9, ((IFrequencyParameter)data["Center Frequency"]).Value, 0);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));
            Assert.Equal(Agilent.SA.Measurements.IbemMeasurement.ViewSelect.RfEnvelope, ((IEnumParameter)data["ViewSelect"]).Value);
            Assert.True(((Agilent.SA.Measurements.IbemMeasurement.IbemMeasViewContainer)session.Container).RfEnvelopeControl.Visible);
        }

        // The Bluetooth in-band spurious screen opens on its RF envelope; View/Display RF Spectrum
        // switches the view to the spectrum, and the X Scale menu then offers the span.
        [Fact]
        public void IbspViewKeySwitchesToTheSpectrum() {
            Session session = new Session("Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer");
            var container = (Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer)session.Container;
            Assert.NotNull(container.RfEnvelopeControl.Parent);
            Assert.Null(container.RfSpectrumControl.Parent);

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Spectrum"));
            Assert.Equal(Agilent.SA.Measurements.IbspMeasurement.ViewSelect.BluetoothDirection, ((IEnumParameter)session.Measurement.DataDictionary["ViewSelect"]).Value);
            Assert.NotNull(container.RfSpectrumControl.Parent);
            Assert.Null(container.RfEnvelopeControl.Parent);
            session.PressHardKey("Span");
            Assert.True(session.PressSoftKey("Span"));
        }

        // On the in-band emission's RF envelope the X Scale menu hides the span, so its active
        // function is the shown X reference value, not the hidden span.
        [Fact]
        public void IbemEnvelopeXScaleMenuActivatesTheReferenceValue() {
            Session session = new Session("IbemMeasViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("RF Envelope"));
            session.PressHardKey("Span");
            Assert.Equal("Ref Value", session.Panel.ActiveFunction.Label);
        }

        // The in-band spurious BW menu offers the filter type beside the two bandwidths.
        [Fact]
        public void IbspBwMenuOffersTheFilterType() {
            Session session = new Session("Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer");
            session.PressHardKey("BW");
            Assert.True(session.PressSoftKey("Filter Type"));
        }

        // The Bluetooth in-band spurious screen as opened: its clean carrier passes every band's limit, the two bands
        // beside its channel (the relative limit) included, so no row of the channel table is marked "F".
        [Fact]
        public void IbspCleanCarrierPassesEveryBandLimit() {
            Session session = new Session("Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer", true);
            session.Container.Redraw();
            Application.DoEvents();
            var table = (ListView)session.Container.Controls.Find("m_ChannelPowerView", true).Single();
            Assert.Equal(11, table.Items.Count);
            Assert.All(table.Items.Cast<ListViewItem>(), row => Assert.Equal("", row.SubItems[2].Text.Trim()));
            session.Container.Dispose();
        }

        // The CMMB EVM screen opens from the start; Meas Setup's Meas Type key chooses the frame
        // measurement, after which the PLCH settings no longer apply and their key is disabled.
        [Fact]
        public void CmmbMeasTypeKeyChoosesFrameAndDisablesPlchSettings() {
            Session session = new Session("CMMBEvmViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Type"));
            Assert.True(session.PressSoftKey("Frame"));

            Assert.Equal(Agilent.SA.Measurements.CMMBEvmMeasurement.enumEVMMeasType.Frame, ((IEnumParameter)data["EVM Meas Type"]).Value);
            Assert.False(session.Panel.VisibleKeys.First(k => k.Label == "PLCH Settings").Enabled);
        }

        // The digital cable EVM screen opens from the start on its polar view; View/Display's
        // Numeric Result key switches the screen to the numeric results.
        [Fact]
        public void DigitalCatvViewDisplaySwitchesToNumericResults() {
            Session session = new Session("DigitalCATVEvmViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;

            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Numeric Result"));

            Assert.Equal(Agilent.SA.Measurements.DigitalCATVEvmMeasurement.ViewType.NumericResults, ((IEnumParameter)data["ViewSwitch"]).Value);
        }

        // On the digital cable screen's polar view the peak table setting leaves the polar view shown;
        // only the impulse response view swaps the peak table in, as only that view draws it.
        [Fact]
        public void DigitalCatvPeakTableSettingLeavesThePolarViewShown() {
            Session session = new Session("DigitalCATVEvmViewContainer");
            ((IBooleanParameter)session.Measurement.DataDictionary["PeakTableOn"]).Value = true;
            Assert.Equal("Polar View", session.Container.CurrentView.ViewName);
        }

        // The digital cable I/Q error and numeric results views name the EVM reference the Advanced menu sets:
        // (/Srms) for RMS, (/Smax) once the key steps to Max.
        [Theory]
        [InlineData("IQ Error")]
        [InlineData("Numeric Result")]
        public void DigitalCatvEvmRefLabelFollowsTheEvmReference(string view) {
            Session session = new Session("DigitalCATVEvmViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey(view));
            System.Func<string> shown = () => {
                ((IBooleanParameter)session.Measurement.DataDictionary["IsResultsUpdated"]).Value = true;
                session.Container.Redraw();
                Control metrics = ReadbackTests.AllControls(session.Container.CurrentView).Single(c => c.GetType().GetField("SepEVMRef") != null);
                return ((Label)metrics.GetType().GetField("SepEVMRef").GetValue(metrics)).Text;
            };
            Assert.Equal("(/Srms)", shown());

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Advanced"));
            Assert.True(session.PressSoftKey("Evm Ref Power As RMS"));
            Assert.Equal("(/Smax)", shown());
        }

        // The digital cable Advanced menu's IF Gain key reads back the IF gain as it changes while the menu is shown.
        [Fact]
        public void DigitalCatvAdvancedIfGainKeyFollowsTheIfGain() {
            Session session = new Session("DigitalCATVEvmViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Advanced"));
            ((IBooleanParameter)session.Measurement.DataDictionary["IFGain"]).Value = true;
            var shown = new System.IO.StringWriter();
            session.Show(shown);
            Assert.Contains("[IF Gain] High Gain", shown.ToString());
        }

        // The CMMB group delay, digital cable BER and ISDB-T I/Q error views draw from their measurement's settings
        // and results, as the draw timer draws them once View/Display has shown them.
        [Theory]
        [InlineData("CMMBEvmViewContainer", "Channel Freq Response")]
        [InlineData("DigitalCATVEvmViewContainer", "BER View")]
        [InlineData("ISDBTEvmViewContainer", "I/Q Error")]
        public void DigitalVideoViewsDrawTheirResults(string container, string view) {
            Session session = new Session(container);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey(view));
            session.Container.Redraw();
        }

        // The ISDB-T EVM screen opens from the start; View/Display TMCC Decoding shows the decoding view
        // and turns decoding on for as long as that view is shown.
        [Fact]
        public void IsdbtTmccDecodingViewStartsDecodingUntilLeft() {
            Session session = new Session("ISDBTEvmViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("TMCC Decoding"));
            Assert.Equal("TMCC Decoding", session.Container.CurrentView.ViewName);
            Assert.True(((IBooleanParameter)data["TMCCState"]).Value);
            Assert.True(session.PressSoftKey("Numeric Results"));
            Assert.False(((IBooleanParameter)data["TMCCState"]).Value);
        }

        // Under ISDB-Tsb the channel is the Tsb layers' segments (1, then 3 with layer B's two): the I/Q error view's
        // constellation reads its segments by that count.
        [Fact]
        public void IsdbTsbIqErrorViewDrawsOneAndThreeSegments() {
            Session session = new Session("ISDBTEvmViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            ((IEnumParameter)data["Radio Std"]).Value = ISDBTModeParamStateFactory.enumRadioStd.TSB;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("I/Q Error"));
            session.Container.Redraw();
            Assert.Equal(1, ((IIntParameter)data["Segment Num"]).Value);
            ((IIntParameter)data["Layer B Segment Count Tsb"]).Value = 2;
            session.Container.Redraw();
            Assert.Equal(3, ((IIntParameter)data["Segment Num"]).Value);
        }

        // ISDB-T Meas Setup holds the TMCC Decoding key, which switches decoding on.
        [Fact]
        public void IsdbtMeasSetupTmccDecodingKeyTurnsDecodingOn() {
            Session session = new Session("ISDBTEvmViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("TMCC Decoding"));
            Assert.True(((IBooleanParameter)data["TMCCState"]).Value);
        }

        // ISDB-T: two delta markers on the MER vs carrier trace that refer to each other are both
        // rescaled when the X scale changes, by the same factor.
        [Fact]
        public void IsdbtDeltaMarkersReferringToEachOtherFollowAnXScaleChange() {
            Session session = new Session("ISDBTEvmViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            var x = (IDoubleParameterArray)data["MarkerXValue"];
            for (int i = 0; i < 2; i++) {
                ((IBooleanParameterArray)data["MarkerState"])[i].Value = true;
                ((IEnumParameterArray)data["MarkerTraceEnum"])[i].Value = Agilent.SA.Measurements.ISDBTEvmMeasurement.MarkerTrace.MERvsCarr;
                ((IIntParameterArray)data["ReferenceTo"])[i].Value = 2 - i;
                ((IEnumParameterArray)data["MarkerTypeEnum"])[i].Value = Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Delta;
                x[i].Value = 2 + i;
            }
            double x0 = x[0].Value, x1 = x[1].Value;
            ((IEnumParameter)data["XScaleType"]).Value = Agilent.SA.Measurements.ISDBTEvmMeasurement.XScaleType.Freq;
            Assert.NotEqual(x0, x[0].Value);
            Assert.Equal(x[0].Value / x0, x[1].Value / x1, 6);
        }

        // The DVB-T/H EVM screen opens from the start; View/Display MER vs Time shows the MER monitor's view
        // and starts the monitor for as long as that view is shown.
        [Fact]
        public void DvbMerVsTimeViewStartsTheMonitorUntilLeft() {
            Session session = new Session("EVMDigitalVideoViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            Assert.Equal("Polar View", session.Container.CurrentView.ViewName);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("MER vs Time"));
            Assert.Equal("MER vs Time", session.Container.CurrentView.ViewName);
            Assert.True(((IBooleanParameter)data["MERvsTimeState"]).Value);
            Assert.True(session.PressSoftKey("Numeric Results"));
            Assert.False(((IBooleanParameter)data["MERvsTimeState"]).Value);
        }

        // The DVB-T2 EVM screen opens from the start on its polar view; View/Display BER Results shows the BER view
        // and starts decoding for as long as that view is shown.
        [Fact]
        public void T2BerViewStartsDecodingUntilLeft() {
            Session session = new Session("T2EVMViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            Assert.Equal("Polar View", session.Container.CurrentView.ViewName);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("BER Results"));
            Assert.Equal("BER Results", session.Container.CurrentView.ViewName);
            Assert.True(((IBooleanParameter)data["DecodingState"]).Value);
            Assert.True(session.PressSoftKey("MER vs PLP"));
            Assert.Equal("MER vs. PLP", session.Container.CurrentView.ViewName);
            Assert.False(((IBooleanParameter)data["DecodingState"]).Value);
        }

        // Decoding the user turned on before entering the BER view stays on when the view is left,
        // though an earlier visit had started it.
        [Fact]
        public void T2BerViewLeavesDecodingTheUserStartedOn() {
            Session session = new Session("T2EVMViewContainer");
            IBooleanParameter decoding = (IBooleanParameter)session.Measurement.DataDictionary["DecodingState"];
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("BER Results"));
            Assert.True(session.PressSoftKey("MER vs PLP"));
            decoding.Value = true;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("BER Results"));
            Assert.True(session.PressSoftKey("MER vs PLP"));
            Assert.True(decoding.Value);
        }

        // The T2 graphs' Y autoscale keeps a span of exactly 100 as 100.
        [Fact]
        public void T2YAutoscaleKeepsASpanOfOneHundred() {
            double yMax = 50, yMin = -50;
            Agilent.SA.Measurements.T2EVMMeasurement.GraphScale.AdjustYMaxMin(ref yMax, ref yMin, 2);
            Assert.Equal(50, yMax, 6);
            Assert.Equal(-50, yMin, 6);
        }

        // The digital cable graphs' Y autoscale at auto accuracy keeps a trace of 11.8 to 12.3 inside the range it sets.
        [Fact]
        public void DigitalCatvYAutoscaleKeepsANarrowTraceInRange() {
            double yMax = 12.3, yMin = 11.8;
            Agilent.SA.Measurements.DigitalCATVEvmMeasurement.GraphScale.AdjustYMaxMin(ref yMax, ref yMin, 0);
            Assert.InRange(11.8, yMin, yMax);
            Assert.InRange(12.3, yMin, yMax);
        }

        // The DVB-T/H MER vs Time graph hangs from the Ref Value entered, at the reference position Top it starts with.
        [Fact]
        public void DvbMerVsTimeGraphHangsFromTheRefValueEntered() {
            Session session = new Session("EVMDigitalVideoViewContainer", true);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("MER vs Time"));
            Application.DoEvents();
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Ref Value"));
            Assert.True(session.Enter("40 dB"));
            Application.DoEvents();

            var graph = ((Agilent.SA.Measurements.EVMDigitalVideoMeasurement.EVMDigitalVideoViewContainer)session.Container).MERvsTimeView.MERvsTimeControl.MERvsTimeGraph;
            double scale = System.Convert.ToDouble(((Keysight.SA.Data.IDataObject)session.Measurement.DataDictionary["YScaleDivLogMERVsTime"]).Value);
            Assert.Equal(40, graph.YTop, 6);
            Assert.Equal(40 - 10 * scale, graph.YBottom, 6);
        }

        // The DVB-T/H screen's TPS Decoding view names each decoded TPS field by the caption the measurement gives it,
        // on the line of its value.
        [Fact]
        public void DvbTpsDecodingViewNamesEachFieldBesideItsValue() {
            Session session = new Session("EVMDigitalVideoViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("TPS Decoding"));
            session.Container.Redraw();
            System.Collections.Generic.IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
            var tps = All(session.Container).OfType<Agilent.SA.Graph.DigitalVideoDecodingResultsMetrics>().Single();
            foreach (Label[] line in new[] { new[] { tps.Constellation_label, tps.B25to26Value }, new[] { tps.GI_label, tps.B36to37Value }, new[] { tps.MPE_label, tps.B49Value } }) {
                Assert.NotEqual("", line[0].Text);
                Assert.Equal(line[1].Top, line[0].Top);
                Assert.True(line[0].Right <= line[1].Left);
            }
        }

        // The DVB-T/H screen's File key opens the application's File menu; Export Data opens the DVB export panel,
        // whose Channel Table key, pressed by its label, becomes the data kind chosen in place of Meas Results.
        [Fact]
        public void FileExportDataOpensTheDvbExportPanelAndItsKeysAct() {
            Session session = new Session("EVMDigitalVideoViewContainer");
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            DVBExportPanel panel = Assert.IsType<DVBExportPanel>(session.View.PanelBase.CurrentContext);
            Assert.Equal(Agilent.SA.AppCommon.SoftKeyStates.On, ((Agilent.SA.AppCommon.SoftKey)panel.Controls["m_measResultBtn"]).KeyState);

            Assert.True(session.PressSoftKey("Channel Table"));
            Assert.Equal(Agilent.SA.AppCommon.SoftKeyStates.On, panel.ChanPlanBtn.KeyState);
            Assert.Equal(Agilent.SA.AppCommon.SoftKeyStates.Off, ((Agilent.SA.AppCommon.SoftKey)panel.Controls["m_measResultBtn"]).KeyState);
            var shown = new System.IO.StringWriter();
            session.Show(shown);
            Assert.Contains("[Channel Table] selected", shown.ToString());
        }

        // The amplitude menu's Y axis unit key reads the chosen unit back by the unit value's name.
        [Fact]
        public void YAxisUnitKeyReadsBackTheChosenUnit() {
            Session session = new Session("GpsaMeasViewContainer");
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Y Axis Unit"));
            Assert.True(session.PressSoftKey("dBmV"));
            session.PressHardKey("Amplitude");
            Assert.Equal("dBmV", session.Panel.VisibleKeys.First(k => k.Label == "Y Axis Unit").StateText);
        }

        // The DVB-T2 Numeric Results view shows the EVM and MER of each kind of cell (data, L1-pre, continual pilots),
        // each computed from the demodulated cells of that kind.
        [Fact]
        public void T2NumericResultsShowEachCellKindsErrors() {
            Session session = new Session("T2EVMViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Numeric Results"));
            session.Container.Redraw();
            var summary = ReadbackTests.AllControls(session.Container).OfType<Agilent.SA.Graph.DVBT2ResultMetricsSummary>().Single();
            foreach (var shown in new[] { new { Label = summary.EVMData, Name = "DataEVM" }, new { Label = summary.EVML1Pre, Name = "L1PreEVM" },
                new { Label = summary.MERContPilot, Name = "CPMER" } }) {
                Assert.NotEqual("", shown.Label.Text);
                Assert.Equal(((IParameter)data[shown.Name]).FormattedValue, shown.Label.Text);
            }
            Assert.InRange(((IDoubleParameter)data["L1PreMER"]).Value, 20, 60);
        }

        // The DVB-T2 Channel Impulse Response view draws the impulse response on the FFT's samples, centred on zero
        // delay: the channel's path there, highest, at 0 dB.
        [Fact]
        public void T2ImpulseResponseViewDrawsThePathAtZeroDelay() {
            Session session = new Session("T2EVMViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Channel Impulse Response"));
            session.Container.Redraw();
            var graph = ReadbackTests.AllControls(session.Container).OfType<Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay>().Single(g => g.Visible);
            Agilent.SA.Graph.GraphTrace trace = graph.Traces[0];
            Assert.Equal((int)((IEnumParameter)session.Measurement.DataDictionary["FFTSize"]).Value, trace.NumValidPoints);
            double[] data = trace.Data;
            int peak = System.Array.IndexOf(data, data.Max());
            Assert.Equal(0, data[peak], 3);
            Assert.Equal(0, trace.XStart + peak * trace.XStep, 9);
        }
    
        // The Bluetooth in-band spurious screen opens on its RF envelope: Marker > Normal, then Peak Search, puts marker 1
        // on the envelope's highest point (the burst's first sample at its level), on the time axis the envelope is drawn on.
        [Fact]
        public void IbspMarkerPeakSearchPutsMarkerOneOnTheEnvelopePeak() {
            Session session = new Session("Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();

            var graph = ((Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer)session.Container).RfEnvelopeControl.Graph;
            Agilent.SA.Graph.GraphMarker marker = ((Agilent.SA.Graph.DisplayBase)graph).Markers[0];
            float[] trace = ((SAListParameter<float>)session.Measurement.DataDictionary["RfEnvelopeTrace"]).Value;
            double interval = ((IDoubleParameter)session.Measurement.DataDictionary["SampleInterval"]).Value;
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Normal, marker.Mode);
            Assert.Equal(trace.Max(), marker.Y, 3);
            Assert.InRange(marker.X, graph.XStart, graph.XStop);
            Assert.Equal(System.Array.IndexOf(trace, trace.Max()) * interval, marker.X, 9);
            Assert.Equal(marker.X, graph.MarkerReadOut.FirstLineText.Value);
            Assert.Equal("Mkr1 100 us  " + ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0].FormattedValue + "dBm", graph.MarkerReadoutText);
            Assert.Equal(trace.Max(), ((IDoubleParameterArray)session.Measurement.DataDictionary["MarkerYValue"])[0].Value, 3);
        }

        private static double Magnitude(float[] iq, int n) { return System.Math.Sqrt(iq[2 * n] * iq[2 * n] + iq[2 * n + 1] * iq[2 * n + 1]); }

        // On the CMMB polar view (the DTMB marker data the digital video EVM screens share), Marker > Normal and Peak
        // Search put marker 1 on the point of the largest magnitude; Delta leaves marker 2 there and reads no difference;
        // Next Peak moves marker 1 to the next lower point, its readout the difference from marker 2.
        [Fact]
        public void CmmbEvmPeakSearchDeltaAndNextPeakReadAgainstTheReferenceMarker() {
            Session session = new Session("CMMBEvmViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            IDataDictionary data = session.Measurement.DataDictionary;
            float[] iq = data.SafeGet<SAListParameter<float>>("ResIqMeas").Value;
            int[] byMagnitude = Enumerable.Range(0, iq.Length / 2).OrderByDescending(n => Magnitude(iq, n)).ToArray();
            var x = (IDoubleParameterArray)data["MarkerXValue"];
            Assert.Equal(byMagnitude[0], x[0].Value);

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.PressHardKey("PeakSearch");
            Assert.True(session.PressSoftKey("Next Peak"));
            session.Container.Redraw();

            Assert.Equal(byMagnitude[0], x[1].Value);
            Assert.Equal(byMagnitude[1] - byMagnitude[0], x[0].Value);
            var graph = ((Agilent.SA.Measurements.CMMBEvmMeasurement.CMMBEvmViewContainer)session.Container).IqPolarView.PolarGraphResultControl.PolarGraph;
            Assert.Equal(new[] { iq[2 * byMagnitude[1]], iq[2 * byMagnitude[1] + 1] }, new[] { (float)graph.Markers[0].X, (float)graph.Markers[0].Y });
            Assert.Equal("I: " + (iq[2 * byMagnitude[1]] - iq[2 * byMagnitude[0]]).ToString("F5"), graph.MarkerReadOut.SecondLineText.FormatedString);
        }

        // CMMB: Marker > Properties > Relative To can take the last marker, 12, as marker 1's reference.
        [Fact]
        public void CmmbEvmMarkerTakesTheLastMarkerAsItsReference() {
            Session session = new Session("CMMBEvmViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Relative To"));
            Assert.True(session.PressSoftKey("Marker 12"));
            Assert.Equal(12, ((IIntParameterArray)session.Measurement.DataDictionary["ReferenceTo"])[0].Value);
        }

        // CMMB > Channel Freq Response, Y auto scaling off: the group delay graph's Y reference, at the top, is the top
        // of its ten divisions.
        [Fact]
        public void CmmbGroupDelayGraphStandsBelowItsTopReference() {
            Session session = new Session("CMMBEvmViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Channel Freq Response"));
            IDataDictionary data = session.Measurement.DataDictionary;
            ((IBooleanParameter)data["YAutoScalingLinGDVsSubcarr"]).Value = false;
            session.Container.Redraw();
            var graph = ReadbackTests.AllControls(session.Container).OfType<Agilent.SA.Measurements.CMMBEvmMeasurement.GroupDelayvsFreqControl>().Single().GDVsCarrierGraph;
            double yRef = ((IDoubleParameter)data["YRefValueLinGDVsSubcarr"]).Value;
            Assert.Equal(yRef, graph.YTop, 6);
            Assert.Equal(yRef - 10 * ((IDoubleParameter)data["YScaleDivLinGDVsSubcarr"]).Value, graph.YBottom, 6);
        }

        // The CMMB monitor spectrum: Peak Search reads marker 1's level once, with its unit; Marker > Delta leaves marker 2
        // on the peak and reads 0 dB from it, marker 1 still drawn on the peak.
        [Fact]
        public void CmmbMonitorSpectrumDeltaReadsItsLevelFromTheReferenceMarker() {
            Session session = new Session("CMMBMonitorSpecViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            var graph = ((Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecViewContainer)session.Container).SpectrumResultControl.SpectralGraph;
            float peak = ((SAListParameterArray<float>)session.Measurement.DataDictionary["ResultTraceArray"])[0].Value.Max();
            Assert.Equal(peak.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm", graph.MarkerReadOut.SecondLineText.FormatedString);

            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Delta"));
            session.Container.Redraw();
            Assert.Equal("0.00 dB", graph.MarkerReadOut.SecondLineText.FormatedString);
            Assert.Equal(graph.Markers[0].X, graph.Markers[1].X);
            Assert.Equal(peak, graph.Markers[0].Y, 3);
            Assert.Equal(peak, graph.Markers[1].Y, 3);
        }

        // The CMMB spectrum emission mask: Marker > Normal turns marker 1 on where it stands, its readout the level of the
        // trace there (its Peak Search panel is blank).
        [Fact]
        public void CmmbSemMarkerReadsTheLevelOfTheTraceWhereItStands() {
            Session session = new Session("CMMBSemViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.Container.Redraw();

            var meas = (Agilent.SA.Measurements.Sem.SemMeasurement)session.Measurement;
            IDoubleParameterArray level = meas.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue");
            Assert.True(level[0].Value > -50);
            Assert.Equal(meas.MarkerDataHandler.GetMarkerAbsYPosition(0), level[0].Value, 6);
        }

        // Opens a digital video EVM screen's view, turns marker 1 on and sends it to the peak; the graph's marker 1
        // (whichever list the screen reaches it through) then stands on the drawn trace's highest point, on the
        // graph's own X axis, and the readout gives that X.
        private static void AssertMarkerOnDrawnPeak(string container, string view, System.Func<Control, Agilent.SA.Graph.IqErrorVsSymbolGraph> graphOf) {
            Session session = new Session(container);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey(view));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            Agilent.SA.Graph.IqErrorVsSymbolGraph graph = graphOf(session.Container);
            Agilent.SA.Graph.GraphTrace trace = graph.Traces[0];
            double[] data = trace.Data;
            int peak = System.Array.IndexOf(data, data.Max());
            Agilent.SA.Graph.GraphMarker marker = ((Agilent.SA.Graph.DisplayBase)graph).Markers[0];
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, marker.Mode);
            Assert.Same(marker, graph.Markers[0]);
            Assert.Equal(trace.StartX + peak * trace.StepX, marker.X, 3);
            Assert.InRange(marker.X, graph.XStart, graph.XStop);
            Assert.Equal(data[peak], marker.Y, 4);
            Assert.StartsWith("Mkr1 " + (int)marker.X + " subcarr", graph.MarkerReadoutText);
        }

        // DTMB > IQ Error: the MER graph numbers its subcarriers from the middle one (-1890 to 1889).
        [Fact]
        public void DtmbIqErrorPeakSearchPutsTheMerMarkerOnItsPeak() {
            AssertMarkerOnDrawnPeak("DTMBEvmViewContainer", "IQ Error",
                c => ((Agilent.SA.Measurements.DTMBEvmMeasurement.DTMBEvmViewContainer)c).IQErrorQuadView.SubcarrierMERControl.MERVsCarrierGraph);
        }

        // CMMB > I/Q Error: the marker goes on the MER trace of the view (not the polar view's), -1538 to 1538.
        [Fact]
        public void CmmbIqErrorPeakSearchPutsTheMerMarkerOnItsPeak() {
            AssertMarkerOnDrawnPeak("CMMBEvmViewContainer", "I/Q Error",
                c => ((Agilent.SA.Measurements.CMMBEvmMeasurement.CMMBEvmViewContainer)c).IQErrorQuadView.SubcarrierMERControl.MERVsCarrierGraph);
        }

        // Digital cable > Freq Resp: the marker stands on the 1024 points the amplitude graph draws, at their peak.
        [Fact]
        public void DigitalCatvFreqRespPeakSearchPutsTheMarkerOnTheDrawnPeak() {
            Session session = new Session("DigitalCATVEvmViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Freq Resp"));
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Normal"));
            session.PressHardKey("PeakSearch");
            session.Container.Redraw();
            var graph = ((Agilent.SA.Measurements.DigitalCATVEvmMeasurement.DigitalCATVEvmViewContainer)session.Container).ChannelFreqResponseView.AmpVsFreqControl.AmpVsFreqGraph;
            double[] data = graph.Traces[0].Data;
            int peak = System.Array.IndexOf(data, data.Max());
            Assert.Equal(peak, graph.Markers[0].X, 3);
            Assert.Equal(data[peak], graph.Markers[0].Y, 4);
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, ((Agilent.SA.Graph.DisplayBase)graph).Markers[0].Mode);
        }

        // The ISDB-T Numeric Results view: layer C, which no segment uses, reads no EVM or MER; the peak EVM stands at
        // the carrier of the highest EVM of the mode's 13 x 432 + 1 carriers.
        [Fact]
        public void IsdbtNumericResultsAgreeWithTheLayersAndCarriers() {
            Session session = new Session("ISDBTEvmViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Numeric Results"));
            session.Container.Redraw();
            var summary = ReadbackTests.AllControls(session.Container).OfType<Agilent.SA.Graph.ISDBTResultMetricsSummary>().Single();
            Assert.Equal("---", summary.CEVMrms.Text);
            Assert.Equal("---", summary.CMERrms.Text);
            Assert.NotEqual("---", summary.BMERrms.Text);
            float[] evm = ((SAListParameter<float>)session.Measurement.DataDictionary["EVMvsCarrier"]).Value;
            Assert.Equal(13 * 432 + 1, evm.Length);
            Assert.Equal("at carrier " + System.Array.IndexOf(evm, evm.Max()), summary.EVMpk_Position.Text);
        }
    }
}
