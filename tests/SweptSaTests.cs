/*
 * Drives the swept spectrum analyzer screen through a Session, which opens a named view container
 * and then takes hard-key presses, soft-key presses and typed entries as a front panel would. Each
 * test opens its own Session, presses keys in the order a user would, and reads the outcome from
 * the measurement's parameter groups or data dictionary, the panel shown, or the container's
 * controls and views. Tests that read the swept display's axes or the measurement bar call Redraw
 * first, so the drawn state reflects the parameters just written. Private helpers find the swept
 * display, the frequency group and visible keys by name or label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The swept spectrum analyzer's screen and menus, opened and driven the way the
    /// start (host/) opens and drives them.
    /// </summary>
    public class SweptSaTests {
        /// <summary>
        /// Defaults to the swept screen's container; the list sweep test passes another container
        /// name and reuses the same setup.
        /// </summary>
        private static Session Open(string name = "GpsaMeasViewContainer") {
            return new Session(name);
        }

        private static GPSADisplay SweptDisplay(Session session) {
            // Find searches the whole control tree, and Single throws unless exactly one control
            // has this name, so a missing or duplicated result control fails here.
            var control = (SweptMeasResultControl)session.Container.Controls.Find("SweptMeasResultControl", true).Single();
            return control.Display;
        }

        private static FrequencyGroup FreqGroup(Session session) {
            // The cast throws InvalidCastException if the session's measurement is not a
            // GPSAMeasurement.
            return (FrequencyGroup)((GPSAMeasurement)session.Measurement).ParamGroups["FreqGroup"];
        }

        [Fact]
        public void SweptScreenOpensWithItsBarTraceAndFrequencyPanel() {
            Session session = Open();
            var container = (GpsaMeasViewContainer)session.Container;

            // Controls.Cast lists only the container's direct children, so the bar must sit at the
            // top level and not deeper in the tree.
            Assert.Contains(container.GpsaMeasurementBar, container.Controls.Cast<Control>());
            Assert.NotNull(SweptDisplay(session));
            Assert.IsType<SaFreqPanelInfo>(session.Panel);
        }

        [Fact]
        public void CenterFrequencyEntryRetunesTheSweptTrace() {
            Session session = Open();
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("1 GHz");
            // Redraw runs before the display is read, so its X axis carries the center just
            // entered.
            session.Container.Redraw();

            FrequencyGroup freq = FreqGroup(session);
            GPSADisplay display = SweptDisplay(session);
            Assert.Equal(1e9, freq.Center.Value);
            // The midpoint of the axis ends must be the new center: XStart 0.95e9 and XStop 1.05e9
            // average to 1e9. Precision 0 compares to whole hertz.
            Assert.Equal(1e9, (display.XStart + display.XStop) / 2, 0);
            // The axis width must still equal the span parameter, so the entry moves the trace
            // without resizing it.
            Assert.Equal(freq.Span.Value, display.XStop - display.XStart, 0);
        }

        [Fact]
        public void OneOfNKeyWritesTheSelectedTracesType() {
            Session session = Open();
            session.PressHardKey("Trace");
            Assert.True(session.PressSoftKey("Max Hold"));

            var traces = (UserTraceGroup)((GPSAMeasurement)session.Measurement).ParamGroups["UserTraceGroup"];
            // Index 0 is the first trace; its stored value is cast to TraceType before the
            // comparison.
            Assert.Equal(TraceType.Maxhold, (TraceType)traces.TraceTypes[0].Value);
        }

        [Fact]
        public void BranchKeyOpensItsPanelAndReturns() {
            Session session = Open();
            session.PressHardKey("Sweep");
            Assert.True(session.PressSoftKey("Sweep Setup"));

            Assert.Equal("SweepSetupPanelInfo", session.Panel.GetType().Name);
        }

        [Fact]
        public void EveryHardKeyOpensAPanel() {
            Session session = Open();
            foreach (string key in Session.HardKeys) {
                SoftPanelInfo before = session.Panel;
                // The key name is passed as the failure message, so a key that does not open a
                // panel is named in the output.
                Assert.True(session.PressHardKey(key), key);
                Assert.NotNull(session.Panel);
                // NotSame compares references, so a key that leaves the previous panel instance in
                // place fails.
                Assert.NotSame(before, session.Panel);
            }
        }

        [Fact]
        public void ListSweepScreenOpensWithItsView() {
            Session session = Open("ListSweepViewContainer");

            Assert.Single(session.Container.Controls.Find("ListSweepView", true));
        }

        [Fact]
        public void ModeSetupAndSystemKeysOpenTheApplicationPanels() {
            Session session = Open();
            session.PressHardKey("ModeSetup");
            Assert.IsType<SAModeSetupPanelInfo>(session.Panel);
            session.PressHardKey("System");
            Assert.IsType<RemoteConfigPanelInfo>(session.Panel);
        }

        [Fact]
        public void SourceKeyWithoutALicenceShowsTheEmptyPanelAndTheLockedAdvisory() {
            Session session = Open();
            session.PressHardKey("Source");

            Assert.IsType<EscEmptyPanelInfo>(session.Panel);
            // Only a non-empty current message is required; the service comes from the static
            // provider and is cast to the concrete MessageService to reach CurrentMessage.
            Assert.False(string.IsNullOrEmpty(((Agilent.SA.InstInterfaces.MessageService)InstrumentServiceProvider.GetService<IMessageService>()).CurrentMessage));
        }

        [Fact]
        public void CenterFrequencyEntryIsHeldWithinItsLimits() {
            Session session = Open();
            session.PressHardKey("Frequency");
            session.PressSoftKey("Center Freq");
            session.Enter("100 GHz");

            FrequencyGroup freq = FreqGroup(session);
            // An entry beyond the range is clamped rather than rejected: the stored center equals
            // MaxValue, not the value it had before.
            Assert.Equal(freq.Center.MaxValue, freq.Center.Value);
        }
        private static ISoftKeyInfo Key(Session session, string label) {
            // First throws when no visible key has the label, so a hidden or missing key fails the
            // lookup instead of yielding null.
            return session.Panel.VisibleKeys.First(k => k.Label == label);
        }

        [Fact]
        public void MarkerDeltaKeysAreEnabledOnlyForADeltaMarker() {
            Session session = Open();
            // Before any delta marker exists, the Next Marker panel shows the delta key but
            // disabled; after Marker > Delta the next press must show it enabled.
            session.PressHardKey("NextMarker");
            Assert.False(Key(session, "Marker Delta To CF").Enabled);

            session.PressHardKey("Marker");
            session.PressSoftKey("Delta");
            session.PressHardKey("NextMarker");
            Assert.True(Key(session, "Marker Delta To CF").Enabled);
            Assert.True(Key(session, "Marker Delta To Span").Enabled);
        }

        [Fact]
        public void MarkerToCenterMovesTheCenterToThePeak() {
            Session session = Open();
            session.PressHardKey("Frequency");
            session.PressSoftKey("Center Freq");
            session.Enter("1 GHz");
            session.PressHardKey("PeakSearch");
            var markers = (MarkerGroup)((GPSAMeasurement)session.Measurement).ParamGroups["MarkerGroup"];
            // Marker 1 is index 0; its X after Peak Search is kept so the center set by Marker To
            // CF can be compared with it to the nearest hertz.
            double peak = markers.MarkerXPos[0].Value;

            session.PressHardKey("NextMarker");
            session.PressSoftKey("Marker To CF");

            Assert.Equal(peak, FreqGroup(session).Center.Value, 0);
        }

        [Fact]
        public void LogScaleTypeMakesStartFrequencyTheActiveFunction() {
            Session session = Open();
            session.PressHardKey("Frequency");
            session.PressSoftKey("Scale Type");

            Assert.Equal("Start Freq", session.Panel.ActiveFunction.Label);
        }

        [Fact]
        public void PeakTableKeyLaysOutThePeakTableBesideTheTrace() {
            Session session = Open();
            session.PressHardKey("PeakSearch");
            session.PressSoftKey("Peak Table");
            // Peak Table is pressed twice before the layout is read; afterwards the current view
            // must hold both the table window and the trace window.
            session.PressSoftKey("Peak Table");

            Control[] windows = session.Container.CurrentView.Windows.ToArray();
            Assert.Contains(windows, w => w.Name == "PeakTableControl");
            Assert.Contains(windows, w => w.Name == "SweptMeasResultControl");
        }
        [Fact]
        public void PeakCriteriaChangeWritesTheReadbackOnTheShownKey() {
            Session session = Open();
            session.PressHardKey("PeakSearch");
            session.PressSoftKey("Peak Criteria");
            var key = (IOneOfNBranchSoftKeyInfo)Key(session, "Peak Search Criteria");
            // The button is built before the criteria change, so the readback must reach a button
            // that already exists.
            key.CreateSoftKey();

            var peakSearch = (PeakSearchGroup)((GPSAMeasurement)session.Measurement).ParamGroups["PeakSearchGroup"];
            // The criteria is written straight to the parameter, not through a key, so the key's
            // readback must follow a change of the parameter itself.
            peakSearch.PeakSearchCriteria.Value = PeakCriteriaType.Next;

            Assert.NotNull(key.Readback1);
            Assert.Equal(key.Readback1, ((Agilent.SA.AppCommon.OneOfNBranchButton)key.SoftKey).Readback1);
        }
        [Fact]
        public void ReturningToTheScreenLeavesAFullScreenEditorButKeepsOtherViews() {
            Session session = Open();
            IEnumParameter viewType = session.Measurement.DataDictionary.SafeGet<IEnumParameter>("ViewType");

            viewType.Value = GpsaViewType.Spectrogram;
            // A spectrogram view survives ShowMeasurementView unchanged, while the full-screen
            // limit table editor is reset to Default by the same call.
            session.View.ShowMeasurementView(session.Container);
            Assert.Equal(GpsaViewType.Spectrogram, (GpsaViewType)viewType.Value);

            viewType.Value = GpsaViewType.LimitTableEdit;
            session.View.ShowMeasurementView(session.Container);
            Assert.Equal(GpsaViewType.Default, (GpsaViewType)viewType.Value);
        }
        // Limit 1 as an upper line at the level given, from 0 Hz to 30 GHz, entered through the limit editor.
        private static void EnterUpperLimit(Session session, string level) {
            // Row 1 takes 0 Hz and row 2 takes 30 GHz at the same level, so the line is flat over
            // the whole range; Navigate selects each row before its cells are written.
            foreach (string row in new[] { "1", "2" }) {
                session.PressSoftKey("Navigate");
                session.Enter(row);
                session.PressSoftKey("LimitX[0]");
                session.Enter(row == "1" ? "0 Hz" : "30 GHz");
                session.PressSoftKey("LimitUpper[0]");
                session.Enter(level);
            }
        }

        [Fact]
        public void LimitTestShowsPassThenFailInTheMeasurementBar() {
            Session session = Open();
            var container = (GpsaMeasViewContainer)session.Container;
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Limits");
            session.PressSoftKey("Limit");
            session.PressSoftKey("Test Limits");
            session.PressSoftKey("Edit");

            // An upper line at 10 dBm must give PASS and one at -200 dBm FAIL; the second call
            // rewrites the same two rows rather than adding new ones.
            EnterUpperLimit(session, "10 dBm");
            container.Redraw();
            Assert.Equal("PASS", container.GpsaMeasurementBar.CellAB);

            EnterUpperLimit(session, "-200 dBm");
            container.Redraw();
            Assert.Equal("FAIL", container.GpsaMeasurementBar.CellAB);
        }

        [Fact]
        public void LimitKeyTurnsOnTheLimitChosenUnderSelectLimit() {
            Session session = Open();
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Limits");
            session.PressSoftKey("Select Limit");
            session.PressSoftKey("Limit 2");
            session.PressSoftKey("Limit");

            IBooleanParameterArray display = session.Measurement.DataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
            // The arrays are zero-based while key labels count from 1, so Limit 2 is index 1 and
            // Limit 1 stays off.
            Assert.True(display[1].Value);
            Assert.False(display[0].Value);
        }

        [Fact]
        public void TestTracePickerSetsTheTraceOfTheLimitChosenUnderProperties() {
            Session session = Open();
            session.PressHardKey("MeasSetup");
            session.PressSoftKey("Limits");
            session.PressSoftKey("Properties");
            session.PressSoftKey("Select Limit");
            session.PressSoftKey("Limit 2");
            session.PressSoftKey("Test Trace");
            session.PressSoftKey("Trace 2");

            IIntParameterArray traces = session.Measurement.DataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
            // Trace values count from 1: Trace 2 is stored as 2 for Limit 2, while Limit 1 keeps
            // trace 1.
            Assert.Equal(2, traces[1].Value);
            Assert.Equal(1, traces[0].Value);
        }

        [Fact]
        public void ZoomSpanKeyIsEnabledWhenTheViewTurnsToTheIfView() {
            Session session = Open();
            session.PressHardKey("Span");
            // The view type is written while the Span panel is already shown, so the key's enabled
            // state must follow the parameter without another key press.
            session.Measurement.DataDictionary.SafeGet<IEnumParameter>("ViewType").Value = GpsaViewType.IF;

            Assert.True(Key(session, "Zoom Span").Enabled);
        }
    }
}
