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
    }
}
