// Stand-in for the host's DVB-T/H EVM measurement: its data dictionary holds the settings the
// presentation reads (the analog channel table and each standard's band plan), under the digital
// video mode's dictionary, whose name tells the panels which standard they serve.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public class EVMDigitalVideoMeasurement : MeasurementBase {
        public EVMDigitalVideoMeasurement() : base("DVB-T/H EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("DigitalVideo");
            GpsaParameters.Enum(d, "DVB Channel Table", DVBCommonStateFactory.enumChannelTable.NTSC_M);
            GpsaParameters.Enum(d, "DVB NTSC-M Table", DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Air);
            GpsaParameters.Enum(d, "DVB NTSC-J Table", DVBCommonStateFactory.enumNTSCJTable.Air);
            GpsaParameters.Enum(d, "DVB NTSC-B Table", DVBCommonStateFactory.enumNTSCBTable.VHF_2_4);
            GpsaParameters.Enum(d, "DVB Pal-M Table", DVBCommonStateFactory.enumPALMTable.AIR);
            GpsaParameters.Enum(d, "DVB Pal-I Table", DVBCommonStateFactory.enumPALITable.DVBChannelI2);
            GpsaParameters.Enum(d, "DVB Pal-B/G Table", DVBCommonStateFactory.enumPALBGTable.DVBChannelB3);
            GpsaParameters.Enum(d, "DVB Pal-D/K Table", DVBCommonStateFactory.enumPALDKTable.DVBChannelD);
            GpsaParameters.Freq(d, "Center Frequency", 474e6, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Freq(d, "Center Frequency Step", 8e6, 1, GpsaParameters.MaxFrequency);
            GpsaParameters.Bool(d, "Center Frequency Step State", false);
            GpsaParameters.Double(d, "DVB Channel Number", 21, 0, 200);
            GpsaParameters.Int(d, "DVB Channel Number Step", 1, 1, 100);
            GpsaParameters.Enum(d, "Input Port", Agilent.SA.Types.SignalInput.RF);
            RememberPresets();
        }
    }
}
