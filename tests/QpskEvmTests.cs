using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>Part P6: the QPSK EVM screen, opened and driven the way the start (host/) does.</summary>
    public class QpskEvmTests {
        [Fact]
        public void MeasIntervalEnteredInMeasSetupSetsTheChipsMeasured() {
            Session session = new Session("QpskEvmViewContainer");
            Assert.True(session.PressHardKey("Meas Setup"));
            Assert.True(session.PressSoftKey("Meas Interval"));
            Assert.True(session.Enter("512"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(512, d.SafeGet<IIntParameter>("MeasInterval").Value);
            Assert.Equal(512, d.SafeGet<SAListParameter<double>>("QPSK EVM EVM Vector").Value.Length);
        }

        [Fact]
        public void RhoViewDisplayKeySwitchesToTheIqErrorLayout() {
            Session session = new Session("RhoWcdmaViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("I/Q Error"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(Agilent.SA.Measurements.WcdmaRho.ViewSelect.IQError, d.SafeGet<IEnumParameter>("ViewSwitch").Value);
            Assert.Equal("I/Q Error", session.Container.CurrentView.ViewName);
        }

        [Fact]
        public void TdEvmViewDisplayKeyOpensTheCodeDomainView() {
            Session session = new Session("TdEvmViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Code Domain Power"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(Agilent.SA.Measurements.TdEvm.ViewSelect.CDP, d.SafeGet<IEnumParameter>("ViewSwitch").Value);
            Assert.Equal("CDP View", session.Container.CurrentView.ViewName);
            Assert.Equal(16, d.SafeGet<SAListParameter<double>>("Display CDP Vector").Value.Length);
        }

        [Fact]
        public void CdpWcdmaPeakSearchPutsTheMarkerOnTheStrongestCode() {
            Session session = new Session("CdpWcdmaViewContainer");
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));

            IDataDictionary d = session.Measurement.DataDictionary;
            double[] power = d.SafeGet<SAListParameterArray<double>>("TraceArray")[2].Value;
            int strongest = System.Array.IndexOf(power, System.Linq.Enumerable.Max(power));
            Assert.Equal(strongest, d.SafeGet<IDoubleParameterArray>("MarkerXIndex")[0].Value);
        }

        [Fact]
        public void TdCdpCodeChannelEnteredInMeasSetupDespreadsThatChannel() {
            Session session = new Session("TdCdpViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            double[] before = d.SafeGet<SAListParameter<double>>("Symbol Power Display Vector").Value;
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Spread Code Length"));
            Assert.True(session.Enter("8"));
            Assert.True(session.PressSoftKey("Code Channel"));
            Assert.True(session.Enter("3"));

            Assert.Equal(3, d.SafeGet<IIntParameter>("Cdp Code Channel").Value);
            double[] after = d.SafeGet<SAListParameter<double>>("Symbol Power Display Vector").Value;
            Assert.Equal(2 * before.Length, after.Length);
        }

        [Fact]
        public void CombinedWcdmaInterpolationSetsEightPointsASymbol() {
            Session session = new Session("CombinedWcdmaViewContainer");
            Assert.True(session.PressHardKey("Frequency"));
            IDataDictionary d = session.Measurement.DataDictionary;
            d.SafeGet<IBooleanParameter>("Interpolation").Value = true;
            System.Windows.Forms.Application.DoEvents();

            Assert.Equal(0.125, d.SafeGet<IDoubleParameter>("X Delta").Value);
        }

        [Fact]
        public void TdEvmLimitEnteredInMeasSetupDecidesTheVerdict() {
            Session session = new Session("TdEvmViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.True(d.SafeGet<IBooleanParameter>("Pass/Fail Result").Value);
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Rho"));
            Assert.True(session.Enter("1"));

            Assert.Equal(1, d.SafeGet<IDoubleParameterArray>("Rho")[1].Value);
            Assert.False(d.SafeGet<IBooleanParameter>("Pass/Fail Result").Value);
        }

        [Fact]
        public void RhoMeasPresetMeasuresTheSlotsAgain() {
            Session session = new Session("RhoWcdmaViewContainer");
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Meas Preset"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(15, d.SafeGet<SAListParameter<double>>("RMS Magnitude Error per Slot").Value.Length);
        }
    }
}
