using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The EDGE EVM screen and menus, opened and driven the way the start (host/) opens and drives them.
    /// </summary>
    public class EdgeEvmTests {
        [Fact]
        public void PeakEvmLimitEnteredInMeasSetupFailsTheBurst() {
            Session session = new Session("EdgeEvmViewContainer");
            session.Container.Redraw();
            Assert.Equal("PASS", session.Container.MeasurementBar.CellAB);

            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Peak EVM"));
            Assert.True(session.Enter("5"));
            session.Container.Redraw();

            Assert.Equal("FAIL", session.Container.MeasurementBar.CellAB);
        }

        // The Marker Trace menu writes the trace of the marker selected now, also one selected after the menu was made.
        [Fact]
        public void MarkerTraceKeySetsTheTraceOfTheMarkerSelectedSinceTheMenuOpened() {
            Session session = new Session("EdgeEvmViewContainer");
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            ((Keysight.SA.Data.IIntParameter)session.Measurement.DataDictionary["SelectedMarker"]).Value = 2;
            Assert.True(session.PressSoftKey("EVM"));

            var traces = (Keysight.SA.Data.IEnumParameterArray)session.Measurement.DataDictionary["MarkerTraceEnum"];
            Assert.Equal(Agilent.SA.Measurements.EdgeEvm.MarkerTrace.Evm, (Agilent.SA.Measurements.EdgeEvm.MarkerTrace)traces[1].Value);
            Assert.Equal(Agilent.SA.Measurements.EdgeEvm.MarkerTrace.IqPolar, (Agilent.SA.Measurements.EdgeEvm.MarkerTrace)traces[0].Value);
        }
    }
}
