using Agilent.SA.Measurements.Toi;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Part P2: the spectrum power measurements' screens and menus, opened and driven the way the
    /// start (host/) opens and drives them.
    /// </summary>
    public class SpectrumPowerTests {
        private static double Value(Session session, string name) {
            return ((IFrequencyParameter)session.Measurement.DataDictionary[name]).Value;
        }

        [Fact]
        public void ToiLowerToneEntryMovesTheToneAndItsProduct() {
            Session session = new Session("ToiViewContainer");
            Assert.Equal("Frequency", session.Panel.Name);
            Assert.True(session.PressSoftKey("Lower Tone"));
            session.Enter("990 MHz");

            ToiResults results = ((ToiMeasurement)session.Measurement).Results;
            Assert.Equal(990e6, Value(session, "Lower Tone"));
            Assert.Equal(990e6, results.Tone[1].Frequency);
            // The lower third-order product sits at 2 f1 - f2.
            Assert.Equal(2 * 990e6 - Value(session, "Upper Tone"), results.Tone[0].Frequency);
        }

        [Fact]
        public void ToiMeasPresetPutsTheTonesBack() {
            Session session = new Session("ToiViewContainer");
            double preset = Value(session, "Upper Tone");
            Assert.True(session.PressSoftKey("Upper Tone"));
            session.Enter("1.2 GHz");
            Assert.Equal(1.2e9, Value(session, "Upper Tone"));

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Preset"));
            Assert.Equal(preset, Value(session, "Upper Tone"));
        }
    }
}
