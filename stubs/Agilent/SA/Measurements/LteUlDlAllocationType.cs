// Stand-in for the host's LteUlDlAllocationType enum: the seven TD-LTE uplink/downlink allocations (under each spelling the code uses).
namespace Agilent.SA.Measurements {
    public enum LteUlDlAllocationType {
        Type0Config, Type1Config, Type2Config, Type3Config, Type4Config, Type5Config, Type6Config,
        Alloc0 = Type0Config, Alloc1 = Type1Config, Alloc2 = Type2Config, Alloc3 = Type3Config, Alloc4 = Type4Config, Alloc5 = Type5Config, Alloc6 = Type6Config,
        LteUlDlAllocationType_0 = Type0Config, LteUlDlAllocationType_1 = Type1Config, LteUlDlAllocationType_2 = Type2Config, LteUlDlAllocationType_3 = Type3Config,
        LteUlDlAllocationType_4 = Type4Config, LteUlDlAllocationType_5 = Type5Config, LteUlDlAllocationType_6 = Type6Config,
    }
}
