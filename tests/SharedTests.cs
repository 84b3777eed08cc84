/*
 * Drives the trigger menus and a few other shared panels through a Session the way a user would.
 * Each test opens a measurement screen by its container name, presses hard and soft keys and
 * enters values. It then checks what landed in the measurement's data dictionary, which panel is
 * current, the posted message or the text of a measurement bar cell. OpenTrigger and Value are the
 * shared steps: the first builds a fresh session on the swept SA screen with the Trigger menu
 * open, the second reads one named parameter. The bar graph test works on the bar collections
 * alone, with no session.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using MeasHost;
using System.Linq;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The shared panels directly in src/ (trigger menus and their setup panels), opened from a
    /// screen of the start the way a user reaches them.
    /// </summary>
    public class SharedTests {
        /// <summary>
        /// Every trigger test calls this, so each one gets a new session opened at the same Trigger
        /// menu and carries no key state from an earlier test.
        /// </summary>
        private static Session OpenTrigger() {
            Session session = new Session("GpsaMeasViewContainer");
            session.PressHardKey("Trigger");
            return session;
        }

        /// <summary>
        /// Returns the parameter's value untyped; callers cast it to the enum or double they
        /// expect, and a wrong cast ends the test with an InvalidCastException rather than a failed
        /// assertion.
        /// </summary>
        private static object Value(Session session, string name) {
            return ((IParameter)session.Measurement.DataDictionary[name]).Value;
        }

        /// <summary>
        /// Each label is a source key of the Trigger menu, so the assertion ties the key's text to
        /// the source value it writes.
        /// </summary>
        [Theory]
        [InlineData("Line")]
        [InlineData("Free Run")]
        public void TriggerSourceKeyWritesTheSource(string label) {
            Session session = OpenTrigger();
            Assert.True(session.PressSoftKey(label));

            // Spaces are removed from the label, the word Trigger is removed from the source's
            // text, and case is ignored. So the label Free Run matches a source whose text reads
            // FreeRun, whether or not Trigger is part of that text.
            Assert.Equal(label.Replace(" ", ""), Value(session, "TriggerSource").ToString().Replace("Trigger", ""), ignoreCase: true);
        }

        // The LXI menu lights the key of the LXI source the trigger is set to.
        [Fact]
        public void LxiMenuSelectsTheKeyOfTheCurrentLxiSource() {
            Session session = OpenTrigger();
            ((IEnumParameter)session.Measurement.DataDictionary["TriggerSource"]).Value = TriggerSource.Alarm;
            // The LXI selection panel is opened straight through the panel's context, with no key
            // press, so the key states it shows come only from the Alarm source set just before.
            session.View.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LxiSelectionPanelInfo)));

            // Exactly two visible keys are expected, in order: the first not marked selected, the
            // second marked selected for the Alarm source.
            Assert.Equal(new[] { false, true }, session.Panel.VisibleKeys.Select(k => k.StateText.Contains("selected")).ToArray());
        }

        [Fact]
        public void RfBurstKeyOpensItsSetupOnTheAbsoluteLevel() {
            Session session = OpenTrigger();
            Assert.True(session.PressSoftKey("RF Burst"));

            // Pressing RF Burst opens the burst setup panel rather than only writing the source,
            // and its level type starts at Absolute.
            Assert.IsType<TriggerSetupRfBurstPanelInfo>(session.Panel);
            Assert.Equal(RfBurstTriggerLevelType.Absolute, (RfBurstTriggerLevelType)Value(session, "RFBurst Trigger Level Type"));
        }

        [Fact]
        public void DisabledRelativeLevelPostsAConflictAndKeepsTheAbsoluteLevel() {
            Session session = OpenTrigger();
            // This press is not asserted; it only opens the setup panel that holds the Relative
            // Trigger key.
            session.PressSoftKey("RF Burst");
            // The key press itself reports success, so the refusal shows only in the posted
            // message and in the level type that stays Absolute.
            Assert.True(session.PressSoftKey("Relative Trigger"));

            // The message service is reached through its concrete class, since CurrentMessage is
            // read from that class and not from the interface.
            string message = ((Agilent.SA.InstInterfaces.MessageService)InstrumentServiceProvider.GetService<IMessageService>()).CurrentMessage;
            Assert.Contains("Relative Trigger needs hardware support", message);
            Assert.Equal(RfBurstTriggerLevelType.Absolute, (RfBurstTriggerLevelType)Value(session, "RFBurst Trigger Level Type"));
        }

        [Fact]
        public void External1SetupOffersTheTriggerLevelThatSetsIt() {
            Session session = OpenTrigger();
            Assert.True(session.PressSoftKey("External 1"));
            Assert.True(session.PressSoftKey("Trigger Level"));

            // The entry goes to the Trigger Level key pressed just before; 2 V is read back as the
            // number 2, compared to six digits.
            Assert.True(session.Enter("2 V"));
            Assert.Equal(2, (double)Value(session, "External1 Trigger Level"), 6);
        }

        [Fact]
        public void LteAdvCcdfFrequencyKeyOpensTheLteAdvFrequencyPanelThatTunesTheCenter() {
            Session session = new Session("LteAdvCcdfViewContainer");
            Assert.True(session.PressHardKey("Frequency"));
            // The CCDF screen's Frequency key must open the LTE-A frequency panel, and that
            // panel's first entry goes to the center frequency: 1 GHz reads back as 1e9, to three
            // digits.
            Assert.IsType<Agilent.SA.Measurements.LteAdvCommon.LteAdvFreqPanelInfo>(session.Panel);

            Assert.True(session.Enter("1 GHz"));
            Assert.Equal(1e9, (double)Value(session, "Center Frequency"), 3);
        }

        [Fact]
        public void TddLteAdvCcdfBarShowsTheComponentCarrierCount() {
            Session session = new Session("TddLteAdvCcdfViewContainer");
            ((IIntParameter)session.Measurement.DataDictionary["NumComponentCarriers"]).Value = 3;
            // Pending window messages are processed so the measurement bar takes up the new
            // carrier count before its cell is read.
            System.Windows.Forms.Application.DoEvents();

            Assert.Equal("Num CC(s): 3", session.Container.MeasurementBar.CellG2);
        }

        // The common measurement bar: Pre-Adjust Atten at Min Loss uses the mechanical attenuator alone, so the Atten
        // cell is marked "#" and leaves out the electronic attenuation, though it is switched on.
        [Fact]
        public void MeasBarAttenCellLeavesOutTheElecValueWhenTheMechanicalAttenuatorIsUsedAlone() {
            Session session = new Session("WaveformViewContainer");
            ((IEnumParameter)session.Measurement.DataDictionary["Pre-Adjust Atten"]).Value = PreAdjustAttenMethod.MinLoss;
            ((IBooleanParameter)session.Measurement.DataDictionary["Electrical Atten State"]).Value = true;
            System.Windows.Forms.Application.DoEvents();

            // The # prefix marks attenuation from the mechanical attenuator alone, and 10 dB is
            // that value with no electronic part added, even though the electronic attenuator is
            // on.
            Assert.Equal("#Atten: 10 dB", session.Container.MeasurementBar.CellG0);
        }

        [Theory]
        [InlineData("WcdmaCcdfViewContainer")]
        [InlineData("McCcdfViewContainer")]
        public void CcdfTriggerKeyOpensTheSharedTriggerMenuThatSetsTheSource(string container) {
            Session session = new Session(container);
            Assert.True(session.PressHardKey("Trigger"));
            // Both CCDF screens must open the shared trigger menu type, checked before any source
            // key is pressed.
            Assert.IsType<TriggerPanelInfoEx>(session.Panel);

            Assert.True(session.PressSoftKey("Line"));
            Assert.Equal("Line", Value(session, "TriggerSource").ToString().Replace("Trigger", ""), ignoreCase: true);
        }

        [Fact]
        public void SamParameterListEditsTheSettingOfTheSelectedRow() {
            Session session = new Session("SAMViewContainer");
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Parameter List"));
            Assert.IsType<SAMParamViewSoftPanel>(session.Panel);

            // The first entry after opening goes to the row selected at start, the power upper
            // limit, read back as -20 to three digits.
            Assert.True(session.Enter("-20"));
            Assert.Equal(-20.0, (double)Value(session, "Power Upper Limit"), 3);

            // Rows follow the command order: the second is the channel bandwidth.
            ((IIntParameter)session.Measurement.DataDictionary[SAMParameterNameString.SelectedRowNum]).Value = 2;
            // With row 2 selected through the data dictionary, the next entry goes to that row's
            // setting, so 1 MHz lands as 1e6 Hz in the channel bandwidth.
            Assert.True(session.Enter("1 MHz"));
            Assert.Equal(1e6, (double)Value(session, "Channel Bandwidth"), 3);
        }

        [Theory]
        [InlineData("MsrCcdfViewContainer")]
        [InlineData("MsrMonitorSpecViewContainer")]
        [InlineData("MsrWaveformViewContainer")]
        public void MsrFrequencyPanelSetsTheCarrierReferenceAndTheSelectedCarriersOffset(string container) {
            Session session = new Session(container);
            IDataDictionary data = session.Measurement.DataDictionary;

            // Carrier Ref Freq takes the first entry; the 5 MHz offset is entered after Carrier
            // Setup and Configure Carriers and lands at index 0 of the offset array, the carrier
            // selected by default.
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Carrier Ref Freq"));
            session.Enter("2 GHz");
            Assert.True(session.PressSoftKey("Carrier Setup"));
            Assert.True(session.PressSoftKey("Configure Carriers"));
            Assert.True(session.PressSoftKey("Carrier Offset"));
            session.Enter("5 MHz");

            // Both reads are compared exactly, with no digit count, so the entered text must
            // convert to the exact doubles.
            Assert.Equal(2e9, ((IFrequencyParameter)data["CarrierRefFreq"]).Value);
            Assert.Equal(5e6, (double)((IFrequencyParameterArray)data["CarrierFreqOffset"])[0].Value);
        }

        // The swept SA's File > Export Data opens the SA mode's export panel; its Limit key takes the place of Trace as the data to export.
        [Fact]
        public void FileExportDataOpensTheGpsaExportPanelAndItsKeysAct() {
            Session session = new Session("GpsaMeasViewContainer");
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            // The export panel is read as the view's current context rather than Session.Panel;
            // its selected-button text starts with the data being exported, Trace by default.
            GPSAExportDataPanel panel = Assert.IsType<GPSAExportDataPanel>(session.View.PanelBase.CurrentContext);
            Assert.StartsWith("Trace", panel.SelectedButtonText);
            Assert.True(session.PressSoftKey("Limit"));
            Assert.StartsWith("Limit", panel.SelectedButtonText);
        }

        // The in-band emission and ACP bar graphs: a bar trace shorter than the bars is refused and the last one is
        // kept, so the next draw still finds a value for each bar.
        [Fact]
        public void BarGraphsKeepTheLastTraceWhenAShorterOneIsRefused() {
            // Both collections are sized for two bars and first given a full two-value trace, so a
            // stored trace exists before the short one arrives.
            var ibem = new Agilent.SA.Graph.IbemBarCollection { Count = 2 };
            var acp = new Agilent.SA.Graph.AcpBarCollection { Count = 2 };
            ibem.UpdateBars(new[] { -10.0, -20.0 });
            acp.UpdateBars(new[] { -10.0, -20.0 });
            // A one-value trace for two bars must throw; ThrowsAny accepts any exception type, not
            // only one named type.
            Assert.ThrowsAny<System.Exception>(() => ibem.UpdateBars(new[] { -30.0 }));
            Assert.ThrowsAny<System.Exception>(() => acp.UpdateBars(new[] { -30.0 }));

            // The map covers a 100 by 100 pixel area matching the bitmap, so drawing runs on real
            // coordinates, and any exception thrown while drawing fails the test.
            var map = new Agilent.SA.Graph.CoordMap(new System.Drawing.Rectangle(0, 0, 100, 100), 0, 10, -100, 0);
            using (var bitmap = new System.Drawing.Bitmap(100, 100))
            using (var g = System.Drawing.Graphics.FromImage(bitmap)) {
                ibem.DrawAllBars(g, map);
                acp.DrawAllBars(g, map);
            }
            // The stored traces must still be the first two values, element for element, after the
            // refused update and the draw.
            Assert.Equal(new[] { -10.0, -20.0 }, ibem.BarTrace);
            Assert.Equal(new[] { -10.0, -20.0 }, acp.BarTrace);
        }
    }
}
