// Stand-in for the host's DTMB mode state factory: the choices of the DTMB mode's settings (mode, radio
// bandwidth, device type, frame header), several names of one choice standing for the same value.
namespace Agilent.SA.Measurements {
    public class DTMBModeParamStateFactory {
        /// <summary>The mode, read as its carrier count: the 3780 subcarrier mode under each name the views test, PN 2.</summary>
        public enum enumMode {
            DTMB = 3780,
            VMT = 3780,
            Dtmb3780 = 3780,
            DTMBRC_3780 = 3780,
            MODE_3780 = 3780,
            Mode_TDS_3780 = 3780,
            PN = 2,
        }

        public enum enumRadioBW {
            BW8MHZ = 0,
            BW8MHz = 0,
            BW6MHZ = 1,
            BW6MHz = 1,
        }

        public enum enumDeviceType {
            Common = 0,
            Terminal = 0,
            HandHeld = 1,
            Derived = 1,
        }

        /// <summary>The subcarriers' modulation.</summary>
        public enum enumModType {
            QAM4NR,
            QAM4,
            QAM16,
            QAM32,
            QAM64,
        }

        public enum enumHeaderType {
            C420,
            C595,
            C945,
        }
    }
}
