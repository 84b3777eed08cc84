// Stand-in for the host's Bluetooth enumerations: the packet types (auto detect, the basic rate ACL packets, the EDR packets at 2 and 3 Mb/s, and the LE packets).
namespace Agilent.SA.MAC {
    public static class BTEnums {
        public enum PacketTypeEnum {
            AutoDetect,
            DH1, DH3, DH5, DM1, DM3, DM5,
            _2_DH1, _2_DH3, _2_DH5, _2_EV3, _2_EV5,
            _3_DH1, _3_DH3, _3_DH5, _3_EV3, _3_EV5,
            LE_1M, LE_2M, LE_Coded,
            EDR_2DH1 = _2_DH1, EDR_2DH3 = _2_DH3, EDR_2DH5 = _2_DH5, EDR_2EV3 = _2_EV3, EDR_2EV5 = _2_EV5,
            LE1mU = LE_1M, LE1mS = LE_Coded, LE2m = LE_2M,
        }
    }
}
