using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Acpr;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Readbacks and graph axes that follow the settings, on screens opened the way the start opens them.
    /// </summary>
    public class ReadbackTests {
        private static IEnumerable<Control> AllControls(Control parent) {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        [Fact]
        public void AcpCenterFrequencyEntryMovesTheShownCenterAndTheGraphAxis() {
            Session session = new Session("AcprViewContainer", true);
            IDataDictionary data = session.Measurement.DataDictionary;
            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("2 GHz");
            Application.DoEvents();

            // The bar and the graph read the center shown (the analyzer's, offset included).
            IFrequencyParameter shown = data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            Assert.Equal(2e9, shown.Value);
            double[] axis = AllControls(session.Container).OfType<AcprGraphResult>().Single().m_acprGraph.StartStopFreq;
            Assert.Equal(2e9, (axis[0] + axis[1]) / 2, 0);

            data.SafeGet<IFrequencyParameter>("Frequency Offset").Value = 10e6;
            Assert.Equal(2.01e9, shown.Value);
            Assert.Equal(2e9, data.SafeGet<IFrequencyParameter>("Center Frequency").Value);
        }
    }
}
