using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Part P1: the channel power family's screens and menus, opened and driven the way the start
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
    }
}
