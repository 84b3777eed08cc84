using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// Part P10: the digital video Frequency menu and its analog channel tables, opened on the
    /// DVB-T/H measurement's dictionary through the application's panel manager.
    /// </summary>
    public class DigitalVideoTests {
        private static ApplicationView OpenFrequency(IDataDictionary data) {
            var view = new ApplicationView();
            // The measurement's dictionary, as the application hands the shown measurement's to its panels.
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo), data));
            return view;
        }

        private static bool Press(ApplicationView view, string label) {
            ISoftKeyInfo key = view.PanelBase.CurrentContextInfo.VisibleKeys.FirstOrDefault(k => k.Label == label);
            if (key == null)
                return false;
            key.Press();
            return true;
        }

        // A standard's key sets the channel table and opens that standard's band plans; a plan
        // key there writes the standard's own table.
        [Fact]
        public void ChannelTableKeysSetTheStandardAndItsPlan() {
            IDataDictionary data = new Agilent.SA.Measurements.EVMDigitalVideoMeasurement.EVMDigitalVideoMeasurement().DataDictionary;
            ApplicationView view = OpenFrequency(data);

            Assert.True(Press(view, "Channel Table"));
            Assert.IsType<DVBChannelTablePanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "PAL-I"));

            Assert.Equal(DVBCommonStateFactory.enumChannelTable.PAL_I, ((IEnumParameter)data["DVB Channel Table"]).Value);
            Assert.IsType<PALIPanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "UHF"));
            Assert.Equal(DVBCommonStateFactory.enumPALITable.DVBChannelI4, ((IEnumParameter)data["DVB Pal-I Table"]).Value);
        }

        // DTMB Meas Setup: the Advanced branch opens the demodulation setup, whose SI reference
        // key steps the measurement's SIRef setting.
        [Fact]
        public void DtmbMeasSetupAdvancedKeysSetTheMeasurement() {
            IDataDictionary data = new Agilent.SA.Measurements.DTMBEvmMeasurement.DTMBEvmMeasurement().DataDictionary;
            var view = new ApplicationView();
            view.PanelBase.DataDictionary = data;
            view.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.DTMBEvmMeasurement.EVMMeasSetupPanelInfo), data));

            Assert.True(Press(view, "Advance"));
            Assert.IsType<Agilent.SA.Measurements.DTMBEvmMeasurement.EVMMeasSetupAdvancePanelInfo>(view.PanelBase.CurrentContextInfo);
            Assert.True(Press(view, "SI Ref"));
            Assert.Equal(Agilent.SA.Measurements.DTMBEvmMeasurement.EVMRefEnum.Max, ((IEnumParameter)data["SIRef"]).Value);
        }
    }
}
