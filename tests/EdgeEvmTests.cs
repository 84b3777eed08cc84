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

        // The EDGE EVM and GMSK phase error Marker Trace menus write the trace of the marker selected now, also one
        // selected after the menu was made.
        [Theory]
        [InlineData("EdgeEvmViewContainer", "EVM", Agilent.SA.Measurements.EdgeEvm.MarkerTrace.Evm, Agilent.SA.Measurements.EdgeEvm.MarkerTrace.IqPolar)]
        [InlineData("PferViewContainer", "RF Envelope", Agilent.SA.Measurements.GmskPfer.MarkerTrace.RFEnv, Agilent.SA.Measurements.GmskPfer.MarkerTrace.IqPolar)]
        public void MarkerTraceKeySetsTheTraceOfTheMarkerSelectedSinceTheMenuOpened(string container, string key, object trace, object firstMarkersTrace) {
            Session session = new Session(container);
            session.PressHardKey("Marker");
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            ((Keysight.SA.Data.IIntParameter)session.Measurement.DataDictionary["SelectedMarker"]).Value = 2;
            Assert.True(session.PressSoftKey(key));

            var traces = (Keysight.SA.Data.IEnumParameterArray)session.Measurement.DataDictionary["MarkerTraceEnum"];
            Assert.Equal(trace, traces[1].Value);
            Assert.Equal(firstMarkersTrace, traces[0].Value);
        }
    }
}
