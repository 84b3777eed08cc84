/*
 * Drives the vector signal analysis screen and several LTE, multi-carrier and transmit analysis
 * screens through their keys, then checks the measurement data and controls that each press
 * leaves. Most tests open a Session by container name, press hard and soft keys or enter text, and
 * read parameters back through Data, the measurement's data dictionary. The LTE-Advanced menu
 * tests skip the Session. They build an ApplicationView, give it a dictionary (some with
 * per-carrier dictionaries stored under the parameter-set names), open a panel with SetContext,
 * and only then switch the selected carrier. Press and FindAll serve both kinds: Press presses a
 * visible key by its label, and FindAll walks every nested control.
 */
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display;
using ViewSelect = Agilent.SA.Measurements.LtePvT.ViewSelect;
using Keysight.SA.Data;
using MarkerMode = Agilent.SA.Measurements.VSA.MarkerMode;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The vector signal analysis screen and its menus, opened and driven the way the
    /// start (host/) opens and drives them.
    /// </summary>
    public class LteMsrVsaTests {
        /// <summary>
        /// Opens the default screen of this class by its container name; each call builds a new
        /// Session, so no test sees another test's settings.
        /// </summary>
        private static Session OpenVsa() {
            return new Session("VsaMeasViewContainer");
        }

        /// <summary>
        /// Shortcut to the dictionary the measurement keeps its parameters in; every assertion on a
        /// setting goes through it.
        /// </summary>
        private static IDataDictionary Data(Session session) {
            return session.Measurement.DataDictionary;
        }

        [Fact]
        public void VsaScreenOpensWithItsBarTracesAndFrequencyPanel() {
            Session session = OpenVsa();
            var container = (VsaMeasViewContainer)session.Container;

            // Controls.Cast looks only at the container's direct children, so the measurement bar
            // must sit at the top level, not inside a panel.
            Assert.Contains(container.MeasurementBar, container.Controls.Cast<Control>());
            for (int i = 0; i < VsaMeasurementBase.NumTraces; i++)
                Assert.Single(container.Controls.Find("VsaTraceResult" + i, true));
            Assert.Equal("FrequencyPanel", session.Panel.GetType().Name);
        }

        [Fact]
        public void CenterFrequencyEntrySetsTheMeasurementsCenter() {
            Session session = OpenVsa();
            session.PressHardKey("Frequency");
            // The soft key result is asserted so a false return stops the test here, before Enter
            // types into whatever entry happens to be active.
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("2 GHz");

            // The entry "2 GHz" must land as 2e9 in hertz on the center frequency parameter.
            Assert.Equal(2e9, ((IFrequencyParameter)Data(session)[NameStringMeas.InputCenter]).Value);
        }

        [Fact]
        public void PeakSearchPressedAgainMovesTheSelectedMarkerToThePeak() {
            Session session = OpenVsa();
            var center = (IFrequencyParameter)Data(session)[NameStringMeas.InputCenter];
            var markerX = (IParameterArray)Data(session)[NameStringMarker.MarkerX];
            session.PressHardKey("PeakSearch");
            Assert.Equal("MarkerPeakSearchPanel", session.Panel.GetType().Name);
            // Moving the center after the Peak Search menu opens gives the second press something
            // to find; the assertion below checks that marker 1 is not already at 3e9, so the
            // final check cannot pass by accident.
            center.Value = 3e9;
            Assert.NotEqual(3e9, (double)markerX[0].Value);

            session.PressHardKey("PeakSearch");

            // Precision 0 compares after rounding to whole hertz, so the marker only has to land
            // on the peak found at the new center to within rounding.
            Assert.Equal(3e9, (double)markerX[0].Value, 0);
        }

        [Theory]
        [InlineData(false, "TriggerPanel")]
        [InlineData(true, "PlaybackTriggerPanel")]
        public void TriggerKeyOpensThePlaybackTriggerPanelWhilePlaybackIsOn(bool playback, string panel) {
            // Each row sets playback on or off before the key press; the expected panel name
            // changes with it.
            Session session = OpenVsa();
            ((IBooleanParameter)Data(session)[NameStringRecord.PlaybackOn]).Value = playback;

            session.PressHardKey("Trigger");

            Assert.Equal(panel, session.Panel.GetType().Name);
        }

        [Fact]
        public void MarkerKeyPressedAgainTurnsOnAMarkerOnlyWhenTheTraceShowsNone() {
            Session session = OpenVsa();
            var modes = (IParameterArray)Data(session)[NameStringMarker.MarkerMode];
            session.PressHardKey("Marker");
            session.PressHardKey("Marker");
            // Two presses leave marker 2 (index 1) off, so Marker turns on no more than one marker
            // per press.
            Assert.Equal(MarkerMode.Off, (MarkerMode)modes[1].Value);
            // Turning marker 1 off by hand leaves the trace with no marker showing, which is the
            // case in which a further press must turn one on.
            modes[0].Value = MarkerMode.Off;

            session.PressHardKey("Marker");

            Assert.NotEqual(MarkerMode.Off, (MarkerMode)modes[0].Value);
        }

        [Fact]
        public void TimingResultLengthEntryLengthensTheTimingTrace() {
            // The timing screen is opened directly by its container name, not through OpenVsa.
            Session session = new Session("EtcTimingViewContainer");
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Result Length"));

            session.Enter("128");

            var trace = (SAListParameter<double>)Data(session)["TIM_TimingTrace"];
            int pointsPerSymbol = ((IIntParameter)Data(session)["TIM_PointsPerSymbol"]).Value;
            // The trace holds points, not symbols: a result length of 128 with, for example, 4
            // points per symbol must give 512 values.
            Assert.Equal(128 * pointsPerSymbol, trace.Value.Length);
        }

        [Fact]
        public void LtePowerVsTimeViewKeySwitchesToTheRiseAndFallView() {
            Session session = new Session("LteAdvPvTViewContainer");
            session.PressHardKey("ViewDisplay");

            // The label is matched literally, doubled ampersand included.
            Assert.True(session.PressSoftKey("Rise && Fall"));

            // The key must set the measurement's view switch, and the panel left showing must be
            // the power-versus-time view menu.
            Assert.Equal(ViewSelect.RiseAndFall, (ViewSelect)((IEnumParameter)Data(session)["ViewSwitch"]).Value);
            Assert.Equal("PvTViewDisplayPanelInfo", session.Panel.GetType().Name);
        }
    
        // Amplitude on the burst view, then the view switched to Rise & Fall (as a remote command does): the value entry moves
        // to the rise graph's reference.
        [Fact]
        public void LtePowerVsTimeViewChangeMovesTheAmplitudeEntryToTheRiseGraph() {
            // The second constructor argument is passed only by the tests that pump messages with
            // DoEvents; its effect is not visible here.
            Session session = new Session("LteAdvPvTViewContainer", true);
            session.PressHardKey("Amplitude");
            // DoEvents processes the messages already queued, so the Amplitude menu's active
            // function is set before its selected object is read.
            System.Windows.Forms.Application.DoEvents();
            // Assert.Same checks reference identity: the entry must be bound to that exact
            // parameter object, not one with an equal value.
            Assert.Same(Data(session)["PVT_YRefLevel_RfEnv"], session.View.PanelBase.ActiveFunction.SelectedObject);
            ((IEnumParameter)Data(session)["ViewSwitch"]).Value = ViewSelect.RiseAndFall;
            // The view is switched through the parameter, not a key, and the queue is pumped so
            // the panel can react before the check.
            System.Windows.Forms.Application.DoEvents();

            Assert.Same(Data(session)["PVT_YRefLevel_Rise"], session.View.PanelBase.ActiveFunction.SelectedObject);
        }

        [Fact]
        public void VsaSummaryScreenViewKeyChoosesTheParameterList() {
            Session session = new Session("VsaMeasViewContainerEx");
            session.PressHardKey("ViewDisplay");

            Assert.True(session.PressSoftKey("Parameter List"));

            // The summary screen keeps its view choice under the shared SAM parameter name, not
            // under "ViewSwitch" as the power-versus-time screen does.
            var view = (IEnumParameter)Data(session)[Agilent.SA.Measurements.SAMParameterNameString.ViewSelect];
            Assert.Equal(Agilent.SA.Measurements.SAMDisplayStateFactory.ViewSelect.Parameter, view.Value);
        }
    
        [Fact]
        public void VsaViewDisplayLayoutKeyChoosesTheWindowLayout() {
            Session session = OpenVsa();
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Layout"));

            // The layout menu must be open first; Grid2x2 is a key of that submenu.
            Assert.True(session.PressSoftKey("Grid2x2"));

            // The key label Grid2x2 must map to the Quad2x2View layout value.
            Assert.Equal(DisplayLayoutType.Quad2x2View, (DisplayLayoutType)((IEnumParameter)Data(session)[NameStringMeas.DisplayLayout]).Value);
        }

        [Fact]
        public void MsrCevmTableHoldsTheRowsOfTheMeasuredCarriersOnly() {
            Session session = new Session("MsrCevmViewContainer");
            // The first grid found in a depth-first walk of the container is taken as the result
            // table.
            var table = (DataGridView)FindAll(session.Container).First(c => c is DataGridView);
            // Reflection reaches DrawResults, a non-public instance method declared on the base
            // container type; it is invoked on this container with no arguments, so the table is
            // filled without waiting for a paint.
            var draw = typeof(Agilent.SA.Application.Controls.MeasurementViewContainer).GetMethod("DrawResults",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            draw.Invoke(session.Container, null);
            // With every carrier measured, the table shows 8 rows.
            Assert.Equal(8, table.Rows.Count);

            ((IBooleanParameterArray)Data(session)["MeasureCarrier"])[1].Value = false;
            // Turning off carrier index 1 and drawing again must drop its rows: 8 falls to 4, so
            // that carrier accounted for 4 rows.
            draw.Invoke(session.Container, null);

            Assert.Equal(4, table.Rows.Count);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Result Metrics Carrier Index"));
            session.Enter("2");
            // The index entry writes straight to the integer parameter; "2" must be stored as 2.
            Assert.Equal(2, ((IIntParameter)Data(session)["ResultMetricsCarrierIndex"]).Value);
        }

        [Fact]
        public void LteAdvCevmParameterListShowsTheSelectedCarriersParameterSet() {
            Session session = new Session("LteAdvCevmViewContainer");
            // The measurement is cast to its concrete type because SAMManager, which the check
            // reads, is reached through it.
            var meas = (Agilent.SA.Measurements.LteAdvCevm.LteAdvCevmMeasurement)session.Measurement;
            ((IEnumParameter)Data(session)["CevmSelectedComponentCarrier"]).Value = Agilent.SA.Measurements.LteAdvComponentCarrier.CC1;
            session.Container.Redraw(); // the result table, a category a carrier
            session.PressHardKey("ViewDisplay");

            Assert.True(session.PressSoftKey("Parameter List"));

            // Opening the parameter list must make the set of the selected carrier, CC1, the
            // current set.
            Assert.Equal(Agilent.SA.Measurements.LteAdvComponentCarrier.CC1, meas.SAMManager.CurrentSet);
        }

        // Composite EVM: View/Display > Copy CC0 To enables All and the carriers counted, and a carrier's key
        // copies CC0's settings (its bandwidth) to that carrier.
        [Fact]
        public void LteAdvCevmCopyToCopiesTheSelectedCarriersBandwidthToTheCarrierPressed() {
            Session session = new Session("LteAdvCevmViewContainer");
            IParameterArray bandwidths = (IParameterArray)Data(session)["ModeDemodLTEBW"];
            // Giving CC0 a 20 MHz bandwidth makes a copy detectable on CC1.
            bandwidths[0].Value = Agilent.SA.Types.LteBWType.Bw20MHz;
            session.PressHardKey("ViewDisplay");

            Assert.True(session.PressSoftKey("Copy CC0 To"));
            // Only the enabled visible keys are compared, in order: All and the two carriers CC0
            // and CC1.
            Assert.Equal(new[] { "All", "CC0", "CC1" }, session.Panel.VisibleKeys.Where(k => k.Enabled).Select(k => k.Label));
            Assert.True(session.PressSoftKey("CC1"));

            // After pressing CC1, carrier index 1 must hold the 20 MHz value taken from CC0.
            Assert.Equal(Agilent.SA.Types.LteBWType.Bw20MHz, (Agilent.SA.Types.LteBWType)bandwidths[1].Value);
        }

        [Fact]
        public void LteAdvEvmMeasSetupCarrierMenuSelectsTheComponentCarrier() {
            // The screen needs WPF (its editors); its Meas Setup menu opens on the measurement's dictionary.
            IDataDictionary data = new Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement().DataDictionary;
            // A bare ApplicationView stands in for the screen: the dictionary is assigned first,
            // and SetContext then opens the measurement's Meas Setup menu on it.
            var view = new Agilent.SA.Application.Controls.ApplicationView();
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvEvm.MeasSetupPanelInfo)));
            // Press looks keys up by label in the menu currently open, so each call acts on the
            // menu the previous one opened.
            Press(view, "Configure Component Carrier");

            Press(view, "CC1");

            // The carrier key must write the measurement's selected carrier parameter.
            Assert.Equal(Agilent.SA.Measurements.LteAdvComponentCarrier.CC1, ((IEnumParameter)data["LteAdvEvmSelectedComponentCarrier"]).Value);
        }

        [Fact]
        public void LteAdvEvmChannelProfileKeysFollowTheDetectionOfTheCarrierSwitchedTo() {
            // The screen needs WPF; its channel profile menu opens on the measurement's dictionary, each carrier's settings in one of its own.
            IDataDictionary data = new Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement().DataDictionary;
            // Two carrier dictionaries are built, with auto detection on, power-level mode and a
            // count limited to 0 to 50, and stored under the parameter-set names for carriers 0
            // and 1.
            for (int i = 0; i < 2; i++) {
                var carrier = new DataDictionary("CC" + i);
                carrier.Add(new BooleanParameter("DemodLTERbAutoDetectEnabled", true));
                carrier.Add(new EnumParameter("DemodLTERbAutoDetectMode", typeof(Agilent.SA.Measurements.Lte.LteDLAutoDetectMode), Agilent.SA.Measurements.Lte.LteDLAutoDetectMode.PowerLevel));
                carrier.Add(new BooleanParameter("DemodLTEAutoDetectPowerLevels", true));
                carrier.Add(new IntParameter("DemodLTE_DL_Count", 0, 0, 50));
                data[Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmNameStrings.LteAdvParamSet[i]] = carrier;
            }
            var view = new Agilent.SA.Application.Controls.ApplicationView();
            view.PanelBase.DataDictionary = data;
            // The downlink channel profile panel type is looked up by its full name in the
            // assembly that holds MeasSetupPanelInfo.
            view.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvEvm.MeasSetupPanelInfo).Assembly.GetType("Agilent.SA.Measurements.LteAdvEvm.ChanProfileSetupPanelDownlink")));
            ((IEnumParameter)data["LteAdvEvmSelectedComponentCarrier"]).Value = Agilent.SA.Measurements.LteAdvComponentCarrier.CC1;

            Press(view, "Detection"); // CC1's detection to manual

            // The dictionary is read back by a literal key, so the check relies on
            // LteAdvParamSet[1] naming it; auto detection started true, so false proves the press
            // toggled CC1's copy.
            Assert.False(((IBooleanParameter)((IDataDictionary)data["LteAdvParamSetCC1"])["DemodLTERbAutoDetectEnabled"]).Value);
            // With CC1's detection manual, the mode key must be disabled, showing that the key
            // states follow the new carrier too.
            Assert.False(view.PanelBase.CurrentContextInfo.VisibleKeys.First(k => k.Label == "Rb Auto Detect Mode").Enabled);
        }

        [Fact]
        public void LteAdvDemodSpectrumKeyFollowsTheCarrierSwitchedTo() {
            // The Demod menu of a carrier's Config CC menu, on the mode's carrier selection and per-carrier spectrum order.
            var data = new DataDictionary("LteAdv");
            data.Add(new EnumParameter("SelectedComponentCarrier", typeof(Agilent.SA.Measurements.LteAdvComponentCarrier), Agilent.SA.Measurements.LteAdvComponentCarrier.CC0));
            // Five spectrum order slots, one per carrier index, all starting Normal.
            var mirror = new EnumParameterArray("ModeDemodLTEMirrorSpectrumArray", 5, typeof(Agilent.SA.Measurements.LteAdvEvmCommon.SpectrumOrderType), Agilent.SA.Measurements.LteAdvEvmCommon.SpectrumOrderType.Normal);
            data.Add("ModeDemodLTEMirrorSpectrumArray", mirror);
            var view = new Agilent.SA.Application.Controls.ApplicationView();
            view.PanelBase.DataDictionary = data;
            // The Demod panel type is reached by name through the assembly of
            // ConfigCCSetupPanelInfo.
            view.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvCommon.ConfigCCSetupPanelInfo).Assembly.GetType("Agilent.SA.Measurements.LteAdvCommon.DemodPanel")));
            ((IEnumParameter)data["SelectedComponentCarrier"]).Value = Agilent.SA.Measurements.LteAdvComponentCarrier.CC1;

            Press(view, "Spectrum");

            // With CC1 selected, pressing Spectrum flips only slot 1 to Inverted.
            Assert.Equal(Agilent.SA.Measurements.LteAdvEvmCommon.SpectrumOrderType.Inverted, (Agilent.SA.Measurements.LteAdvEvmCommon.SpectrumOrderType)mirror[1].Value);
            // Slot 0 staying Normal shows the key did not act on the carrier selected when the
            // menu opened.
            Assert.Equal(Agilent.SA.Measurements.LteAdvEvmCommon.SpectrumOrderType.Normal, (Agilent.SA.Measurements.LteAdvEvmCommon.SpectrumOrderType)mirror[0].Value);
        }

        [Fact]
        public void LteAdvBandwidthKeysFollowTheCarrierSwitchedTo() {
            // The Bandwidth menu of a carrier's Config CC menu, on the mode's carrier selection and per-carrier power settings.
            var data = new DataDictionary("LteAdv");
            data.Add(new EnumParameter("SelectedComponentCarrier", typeof(Agilent.SA.Measurements.LteAdvComponentCarrier), Agilent.SA.Measurements.LteAdvComponentCarrier.CC0));
            data.Add("ModeDemodLTEBW", new EnumParameterArray("ModeDemodLTEBW", 5, typeof(Agilent.SA.Types.LteBWType), Agilent.SA.Types.LteBWType.Bw5MHz));
            data.Add(new EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.Bts));
            // The integration bandwidth parameters are kept so the final check can compare by
            // reference.
            var chp = new FrequencyParameter[2];
            for (int i = 0; i < 2; i++) {
                var carrier = new DataDictionary("CC" + i);
                carrier.Add(chp[i] = new FrequencyParameter("CHP Integration BW", 5e6, 0, 1e9));
                carrier.Add("ACP Measurement Noise BW", new FrequencyParameterArray("ACP Measurement Noise BW", 2, 5e6, 0, 1e9));
                carrier.Add("SEM Integration BW", new FrequencyParameterArray("SEM Integration BW", 2, 5e6, 0, 1e9));
                // Each carrier dictionary goes under the power measurement parameter-set name for
                // its index.
                data[Agilent.SA.LteAdv.LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] = carrier;
            }
            var view = new Agilent.SA.Application.Controls.ApplicationView();
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.BandwidthSetupPanelInfo)));
            ((IEnumParameter)data["SelectedComponentCarrier"]).Value = Agilent.SA.Measurements.LteAdvComponentCarrier.CC1;

            // Among the menu's active function keys, one must be bound to carrier 1's integration
            // bandwidth object itself; == here compares references.
            Assert.Contains(view.PanelBase.CurrentContextInfo.Keys, k => k is Agilent.SA.Application.IActiveFunctionSoftKeyInfo && ((Agilent.SA.Application.IActiveFunctionSoftKeyInfo)k).SelectedDataParameter == chp[1]);
        }

        [Fact]
        public void LteAdvEvmManualCellIdModeEnablesTheCellIdEntry() {
            // The screen needs WPF; its sync format menu opens on the measurement's dictionary, the carrier's settings in one of its own.
            IDataDictionary data = new Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement().DataDictionary;
            // The duplex mode is replaced with one set to FDD before the sync format menu opens.
            data["DemodLTEDuplexMode"] = new EnumParameter("DemodLTEDuplexMode", typeof(Agilent.SA.Measurements.Lte.LteDuplexMode), Agilent.SA.Measurements.Lte.LteDuplexMode.Fdd);
            var carrier = new DataDictionary("CC0");
            carrier.Add(new EnumParameter("DLSyncType", typeof(Agilent.SA.Measurements.Lte.LteSyncType), Agilent.SA.Measurements.Lte.LteSyncType.Normal));
            var mode = new EnumParameter("DemodLTECellIdMode", typeof(Agilent.SA.Measurements.Lte.LteCellIdMode), Agilent.SA.Measurements.Lte.LteCellIdMode.Auto);
            carrier.Add(mode);
            // The cell ID entry accepts 0 to 503.
            carrier.Add(new IntParameter("DemodLTECellId", 0, 0, 503));
            data[Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmNameStrings.LteAdvParamSet[0]] = carrier;
            var view = new Agilent.SA.Application.Controls.ApplicationView();
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvEvm.MeasSetupPanelInfo).Assembly.GetType("Agilent.SA.Measurements.LteAdvEvm.SyncFormatSetupPanelDownlink")));

            // The mode changes after the menu is open, so the key's enabled state has to follow
            // the parameter.
            mode.Value = Agilent.SA.Measurements.Lte.LteCellIdMode.Manual;

            Assert.True(view.PanelBase.CurrentContextInfo.VisibleKeys.First(k => k.Label == "Cell Id").Enabled);
        }

        [Theory]
        [InlineData("TransmissionModeIncludePanel", "TM1Include", Agilent.SA.Measurements.Lte.LteInclude.Included)]
        [InlineData("CyclicPrefixLengthPanel", "DemodLTECpLengthMode", Agilent.SA.Measurements.Lte.LteCpLengthMode.Extended)]
        [InlineData("CompositeIncludePanel", "Included", false)]
        [InlineData("SymTimeAdjPanel", "DemodLTESymTimeAdjMode", Agilent.SA.Measurements.Lte.LteSymbolTimeAdj.Center)]
        public void LteAdvEvmCarrierMenusFirstKeySetsTheCarrierSwitchedTo(string panel, string setting, object value) {
            // The screen needs WPF; each menu opens on the measurement's dictionary, each carrier's settings in one of its own.
            IDataDictionary data = new Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement().DataDictionary;
            for (int i = 0; i < 2; i++) {
                var carrier = new DataDictionary("CC" + i);
                // A bool row gets a Boolean setting starting false, and any other row an enum
                // setting starting at the row's value. The final checks then expect CC1 to move
                // off its start and CC0 to keep it.
                carrier.Add(value is bool ? (IParameter)new BooleanParameter(setting, false) : new EnumParameter(setting, value.GetType(), value));
                // carrier is declared inside the loop body, so each lambda captures its own
                // dictionary; IncludeAll sets Included true on that carrier only.
                carrier.Add(new ImmediateAction("IncludeAll", new System.Action(() => ((IBooleanParameter)carrier["Included"]).Value = true)));
                data[Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmNameStrings.LteAdvParamSet[i]] = carrier;
            }
            var view = new Agilent.SA.Application.Controls.ApplicationView();
            view.PanelBase.DataDictionary = data;
            // The panel type is found by name in the measurement's assembly. Only the composite
            // include panel gets arguments (link type, an integer list and the names of its two
            // actions); the others get an empty array.
            view.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvEvm.MeasSetupPanelInfo).Assembly.GetType("Agilent.SA.Measurements.LteAdvEvm." + panel),
                panel == "CompositeIncludePanel" ? new object[] { Agilent.SA.Types.LteLinkType.Downlink, new[] { 1, 2, 3 }, new[] { "IncludeAll", "ExcludeAll" } } : new object[0]));
            ((IEnumParameter)data["LteAdvEvmSelectedComponentCarrier"]).Value = Agilent.SA.Measurements.LteAdvComponentCarrier.CC1;

            // The first visible key of whichever panel this row opened is pressed.
            view.PanelBase.CurrentContextInfo.VisibleKeys.First().Press();

            // Carrier 1, the one switched to, must have changed away from the starting value.
            Assert.NotEqual(value, ((IParameter)((IDataDictionary)data["LteAdvParamSetCC1"])[setting]).Value);
            // Carrier 0 must keep its starting value.
            Assert.Equal(value, ((IParameter)((IDataDictionary)data["LteAdvParamSetCC0"])[setting]).Value);
        }

        [Fact]
        public void VsaMarkerPositionKeysTakeTheirLabelsFromTheMarkerPanelsResources() {
            Session session = OpenVsa();
            session.PressHardKey("Marker");
            // Position opens the submenu where Mkr X lives; its result is asserted before pressing
            // into it.
            Assert.True(session.PressSoftKey("Position"));

            Assert.True(session.PressSoftKey("Mkr X"));
            session.Enter("1.01 GHz");

            // The key's state text shows the entered 1.01 GHz as "1.01E+09", in hertz and in
            // exponent form.
            Assert.Equal("1.01E+09", session.Panel.VisibleKeys.First(k => k.Label == "Mkr X").StateText);
        }

        [Fact]
        public void VsaMarkerTableNarrowerThanItsColumnsKeepsItsXColumnAtItsMinimumWidth() {
            Session session = OpenVsa();
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Table"));
            // Only a grid whose parent is the marker table view is taken, so other grids in the
            // container are ignored.
            var grid = (DataGridView)FindAll(session.Container).First(c => c is DataGridView && c.Parent is Agilent.SA.Measurements.VSA.Display.Views.VsaMkrTableResult);

            // Shrinking the parent to 10 pixels wide forces the columns below their preferred
            // widths.
            grid.Parent.Width = 10; // the table narrower than its other columns

            // Column 3 must end at exactly its minimum width, neither below it nor above it.
            Assert.Equal(grid.Columns[3].MinimumWidth, grid.Columns[3].Width);
        }

        [Fact]
        public void TransmitAnalysisNumericResultsShowThePacketsAveragePower() {
            Session session = new Session("TransmitAnalysisMeasViewContainer");
            ((IAmplitudeParameter)Data(session)["ReferenceLevel_RF"]).Value = 5; // the packet 10 dB below it
            session.PressHardKey("ViewDisplay");

            Assert.True(session.PressSoftKey("Numeric Results"));
            // The redraw after the view key brings the numeric results control onto the screen
            // before it is searched.
            session.Container.Redraw();

            var view = (Agilent.SA.Measurements.TransmitAnalysisMeasurement.ViewSelect)((IEnumParameter)Data(session)["ViewSelect"]).Value;
            Assert.Equal(Agilent.SA.Measurements.TransmitAnalysisMeasurement.ViewSelect.Numeric, view);
            // An exact type match is required, so controls derived from BlueTNumericResultsBasic
            // do not count.
            Control numeric = FindAll(session.Container).First(c => c.GetType() == typeof(Agilent.SA.Graph.BlueTNumericResultsBasic));
            // The label must show the parameter's own FormattedValue for index 3 of the average
            // power array, which keeps the test independent of the number format.
            Assert.Equal(((IAmplitudeParameterArray)Data(session)["AvgPower"])[3].FormattedValue, numeric.Controls.Find("avg_PwrAvg", true).Single().Text);
            // Index 3 must hold 5 - 10 = -5 dB, to 6 decimal places.
            Assert.Equal(-5, ((IAmplitudeParameterArray)Data(session)["AvgPower"])[3].Value, 6);
        }

        [Fact]
        public void TransmitAnalysisOpensWithEachNumericResultOnTheLineOfItsName() {
            Session session = new Session("TransmitAnalysisMeasViewContainer");
            // No key is pressed: this checks the screen as it first draws.
            session.Container.Redraw();

            Control numeric = FindAll(session.Container).First(c => c.GetType() == typeof(Agilent.SA.Graph.BlueTQuadViewNumericResultsBasic));
            Control value = numeric.Controls.Find("avg_PwrAvg", true).Single();
            // Single requires exactly one control whose text is "Avg Power" anywhere under the
            // numeric view.
            Control name = FindAll(numeric).Single(c => c.Text == "Avg Power");
            Assert.Equal(((IAmplitudeParameterArray)Data(session)["AvgPower"])[3].FormattedValue, value.Text);
            // Same top edge means the name and the value sit on one line.
            Assert.Equal(name.Top, value.Top);
            // The name must end at or before the point where the value starts, so the two do not
            // overlap.
            Assert.True(name.Right <= value.Left);
        }

        [Fact]
        public void TransmitAnalysisNumericResultsReadThePayloadOfTheCurrentBurstFromItsOwnSlot() {
            Session session = new Session("TransmitAnalysisMeasViewContainer");
            ((IIntParameter)Data(session)["CurrentBurst"]).Value = 1;
            ((IIntParameterArray)Data(session)["Payload"])[1].Value = -1; // burst 0's block, not burst 1's
            // The redraw comes after both writes, so the numeric view reads the burst index and
            // payload array as set here.
            session.Container.Redraw();

            Control numeric = FindAll(session.Container).First(c => c.GetType() == typeof(Agilent.SA.Graph.BlueTQuadViewNumericResultsBasic));
            // The payload text must read "PRBS9" for the current burst, not a value rendered from
            // the slot overwritten with -1.
            Assert.Equal("PRBS9", numeric.Controls.Find("value_Payload", true).Single().Text);
        }

        [Fact]
        public void TransmitAnalysisMeasSetupGivesEdrItsOwnLimitsAndMarkers() {
            Session session = new Session("TransmitAnalysisMeasViewContainer");
            ((IEnumParameter)Data(session)["RadioMode"]).Value = Agilent.SA.Measurements.BtModeStateFactory.RadioStd.ENHANCED;
            session.PressHardKey("MeasSetup");

            // Single fails on a missing key and on a duplicated label alike, so each label must
            // appear exactly once in the menu.
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Hold Result").Enabled);
            // In the enhanced radio mode the DPSK marker is enabled and the output power marker is
            // disabled.
            Assert.True(session.Panel.VisibleKeys.Single(k => k.Label == "DPSK Start Marker").Enabled);
            Assert.False(session.Panel.VisibleKeys.Single(k => k.Label == "Output Power Start Marker").Enabled);
            Assert.True(session.PressSoftKey("Limits"));
            // Limits must open the panel meant for this mode, checked by its name.
            Assert.Equal("LimitsEdrPanelInfo", session.Panel.Name);
        }

        /// <summary>
        /// First throws if no visible key carries the label, so a missing key fails the test at the
        /// press.
        /// </summary>
        private static void Press(Agilent.SA.Application.Controls.ApplicationView view, string label) {
            view.PanelBase.CurrentContextInfo.VisibleKeys.First(k => k.Label == label).Press();
        }

        /// <summary>
        /// Walks depth first, yielding each control before its children; it includes hidden
        /// controls and is evaluated lazily, one nested iterator per level.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> FindAll(Control parent) {
            foreach (Control c in parent.Controls) {
                yield return c;
                foreach (Control d in FindAll(c)) yield return d;
            }
        }
    }
}
