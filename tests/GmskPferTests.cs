/*
 * Drives the GMSK phase and frequency error screen through a Session and checks the view choice
 * and the pass/fail text in the measurement bar. Each test opens a fresh Session on the container
 * name, changes a dictionary parameter or presses keys, and reads the result back from the same
 * dictionary or bar.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.GmskPfer;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The GMSK phase and frequency error screen and menus, opened and driven the way
    /// the start (host/) opens and drives them.
    /// </summary>
    public class GmskPferTests {
        /// <summary>
        /// Gives the tests the measurement's data dictionary. Callers index it by parameter name
        /// and cast the entry to the interface they expect, so a wrong type fails the test with an
        /// InvalidCastException.
        /// </summary>
        private static IDataDictionary Data(Session session) {
            return session.Measurement.DataDictionary;
        }

        /// <summary>
        /// Reads cell AB of the measurement bar, where the verdict is written. The tests compare it
        /// as plain text.
        /// </summary>
        private static string PassFailCell(Session session) {
            return session.Container.MeasurementBar.CellAB;
        }

        [Fact]
        public void ViewDisplayDataBitsKeySwitchesTheView() {
            Session session = new Session("PferViewContainer");
            session.PressHardKey("ViewDisplay");

            Assert.True(session.PressSoftKey("Data Bits"));

            Assert.Equal(ViewSelect.DataBits, ((IEnumParameter)Data(session)["Current View"]).Value);
        }

        [Theory]
        [InlineData(20.0, "PASS")]
        [InlineData(0.5, "FAIL")]
        public void RedrawWritesTheLimitVerdictInTheBar(double rmsLimit, string verdict) {
            // The RMS limit alone decides the verdict here: a loose limit of 20 passes and a tight
            // one of 0.5 fails. Redraw runs before the bar is read.
            Session session = new Session("PferViewContainer");
            ((IDoubleParameter)Data(session)["RMS Phase Error Limit for BTS"]).Value = rmsLimit;

            session.Container.Redraw();

            Assert.Equal(verdict, PassFailCell(session));
        }

        [Fact]
        public void RedrawLeavesTheVerdictBlankWithTheLimitTestOff() {
            Session session = new Session("PferViewContainer");
            ((IBooleanParameter)Data(session)["Limit Test"]).Value = false;

            session.Container.Redraw();

            // With the limit test off, the cell holds a single space rather than an empty string.
            Assert.Equal(" ", PassFailCell(session));
        }
    }
}
