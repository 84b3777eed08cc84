using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.PvT;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Part P7: the GSM/EDGE power vs time screen and menus, opened and driven the way the start
    /// (host/) opens and drives them.
    /// </summary>
    public class GsmPowerStepTests {
        private const string PvT = "Agilent.SA.Measurements.PvT.PvTViewContainer";

        private static IDataDictionary Data(Session session) {
            return session.Measurement.DataDictionary;
        }

        [Fact]
        public void PvtScreenOpensWithGsmBarAndDrawsTheBurstEnvelope() {
            Session session = new Session(PvT);
            session.Container.Redraw();

            Assert.NotEmpty(session.Container.Controls.Find("GsmMeasBar", true));
            PvTRFEnvelopeGraph graph = (PvTRFEnvelopeGraph)session.Container.Controls.Find("m_RfEnvelopeTraceGraph", true).Single();
            double[] envelope = graph.Traces[0].Data;
            Assert.NotEmpty(envelope);
            // The burst's top is the stand-in's 0 dBm carrier, its floor the -70 dBm noise.
            Assert.Equal(PvTResultsGen.BurstLevel, envelope.Max(), 1);
            Assert.Equal(PvTResultsGen.Floor, envelope.Min(), 1);
        }

        [Fact]
        public void MeasSetupLimitTestKeyTurnsTheLimitTestOff() {
            Session session = new Session(PvT);
            session.PressHardKey("MeasSetup");

            Assert.True(session.PressSoftKey("Limit Test"));

            Assert.False(((IBooleanParameter)Data(session)["PvT_LimitTest"]).Value);
        }

        [Theory]
        [InlineData("5", 5)]
        [InlineData("1", 1)]
        public void MeasTimeEntrySetsTheSlotsCaptured(string entry, int slots) {
            Session session = new Session(PvT);
            session.PressHardKey("MeasSetup");
            Assert.True(session.PressSoftKey("Meas Time"));

            session.Enter(entry);

            Assert.Equal(slots, ((IIntParameter)Data(session)["PvT_CaptureNumFrames"]).Value);
        }
    }
}
