/*
 * Opens the VSA container through a Session, takes the trace behind its first trace result
 * control, and checks it against the measurement's data dictionary: one point per frequency point,
 * the maximum at the middle, and X limits equal to start and stop. It then enters a new center
 * through the keys, and the trace limits must follow.
 */
using System.Linq;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display.Views;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The VSA screens' trace windows: the measurement's traces reach the screen opened as the start opens it.
    /// </summary>
    public class VsaTraceTests {
        [Fact]
        public void VsaTraceWindowDrawsTheSpectrumAcrossTheSetSpanAndFollowsTheCenter() {
            Session session = new Session("VsaMeasViewContainer");
            IDataDictionary data = session.Measurement.DataDictionary;
            VsaTrace trace = ((VsaTraceResult)session.Container.Controls.Find("VsaTraceResult0", true).Single())._vectorTrace;

            Assert.Equal(((IIntParameter)data[NameStringNewMeas.FreqPoints]).Value, trace.Data.Length);
            // Length / 2 is the middle index, so with 1001 points the maximum must sit at point
            // 500.
            Assert.Equal(trace.Data.Max(), trace.Data[trace.Data.Length / 2]);
            var start = (IFrequencyParameter)data[NameStringNewMeas.StartFrequency];
            var stop = (IFrequencyParameter)data[NameStringNewMeas.StopFrequency];
            Assert.Equal(start.Value, trace.SclXDataMin);
            Assert.Equal(stop.Value, trace.SclXDataMax);

            session.PressHardKey("Frequency");
            Assert.True(session.PressSoftKey("Center Freq"));
            session.Enter("2 GHz");

            // Start lands 5 MHz below the entered 2 GHz, so only the center moves.
            Assert.Equal(2e9 - 5e6, start.Value);
            Assert.Equal(start.Value, trace.SclXDataMin);
            Assert.Equal(stop.Value, trace.SclXDataMax);
        }
    }
}
