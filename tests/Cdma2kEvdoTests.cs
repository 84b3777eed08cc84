using System;
using System.Linq;
using Agilent.SA.Measurements.PvT1xev;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Part P5: the cdma2000 and 1xEV-DO screens and menus, opened and driven the way the start
    /// (host/) opens and drives them.
    /// </summary>
    public class Cdma2kEvdoTests {
        private const string PvT = "Agilent.SA.Measurements.PvT1xev.PvTViewContainer";

        private static T Param<T>(Session session, string name) {
            return session.Measurement.DataDictionary.SafeGet<T>(name);
        }

        [Fact]
        public void PowerVsTimeOpensWithItsEnvelopeAndAveragesAsEntered() {
            Session session = new Session(PvT);
            var container = (PvTViewContainer)session.Container;
            Assert.NotNull(container.RfEnvelopeView);
            Assert.NotNull(container.MeasurementBar);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Average Hold Number"));
            session.Enter("25");

            Assert.Equal(25, Param<IIntParameter>(session, "Average Number").Value);
        }

        [Fact]
        public void RiseFallKeySwitchesTheViewAndItsRoot() {
            Session session = new Session(PvT);
            session.PressHardKey("ViewDisplay");
            Assert.True(session.PressSoftKey("Rise Fall"));

            Assert.Equal(ViewSelect.BurstRiseFall, Param<IEnumParameter>(session, "ViewSwitch").Value);
            Assert.Equal(RootViewSelect.RiseAndFall, Param<IEnumParameter>(session, "RootViewSwitch").Value);
            Assert.Equal(RegionViewSelect.BurstRfEnvelope_Region_All, Param<IEnumParameter>(session, "RegionViewSwitch").Value);
        }

        [Theory]
        [InlineData("0 dBm", -10)]
        [InlineData("-20 dBm", -30)]
        public void NumericResultsShowTheBurstPowerOfTheSetLevel(string refLevel, double meanPower) {
            Session session = new Session(PvT);
            session.PressHardKey("Amplitude");
            Assert.True(session.PressSoftKey("Ref Value"));
            session.Enter(refLevel);
            var container = (PvTViewContainer)session.Container;
            container.Redraw();

            var rows = container.RfEnvelopeView.PvTNumericResultWindow.Rows;
            string mean = rows.Single(r => r.Key == "Mean Power").Value;
            Assert.Equal(meanPower, double.Parse(mean.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture), 0);
            Assert.Equal("PASS", rows.Single(r => r.Key == "Limit Mask").Value);
        }
    }
}
