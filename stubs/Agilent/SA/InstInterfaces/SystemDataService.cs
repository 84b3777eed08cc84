// Stand-in for the host's system data service: one set of instrument-wide parameters, shared by every measurement that names them.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class SystemDataService : ISystemDataService {
        private readonly DataDictionary _data = new DataDictionary("System");

        public SystemDataService() {
            _data.Add(new EnumParameter("Input Port", typeof(SignalInput), SignalInput.RF));
            _data.Add(new EnumParameter("BBIQ SignalInput", typeof(BbiqSignalInput), BbiqSignalInput.IQ));
            // The instrument's theme as it ships: 3D colour.
            _data.Add(new EnumParameter("Themes", typeof(Themes), Themes.TdColor));
            _data.Add(new StringParameter("RemoteIPAddress", string.Empty));
            _data.Add(new StringParameter("RemoteScpiSocketPort", "5025"));
            // The amplitude correction the file panels save or recall (9 stands for the MPA adapter's correction, chosen by its own selection).
            _data.Add(new IntParameter("AmpcorSelected", 1, 1, 9));
            _data.Add(new IntParameter("MPAdapterAmpcorSaveSelection", 1, 1, 4));
            _data.Add(new IntParameter("MPAdapterAmpcorRecallSelection", 1, 1, 4));
            // The stand-in analyzer: the measurement's platform plus the instrument-level options it lacks or has.
            System.Collections.Hashtable platform = Measurements.GpsaParameters.CreatePlatformDatabase();
            platform["RFInputPowerRangingAvailable"] = false;
            platform["FrontEndGainAvailable"] = false;
            platform["AttenuatorAvailable"] = true;
            platform["FrequencyCounterAvailable"] = true;
            platform["ZeroSpanAvailable"] = true;
            platform["IFGainAvailable"] = true;
            platform["MixingModesAvailable"] = new object[] { Measurements.ImageShiftMixingLockEnum.Off, Measurements.ImageShiftMixingLockEnum.AlternateEnabled };
            _data["PlatformDatabase"] = platform;
        }

        public IDataDictionary DataDictionary {
            get { return _data; }
        }

        /// <summary>The entry, or null when there is none.</summary>
        public object this[string name] {
            get { return _data[name]; }
        }
    }
}
