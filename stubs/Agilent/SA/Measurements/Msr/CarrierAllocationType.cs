// Stand-in for the host's MSR CarrierAllocationType: how the carriers lie, in one block or two sub-blocks.
namespace Agilent.SA.Measurements.Msr {
    public enum CarrierAllocationType {
        Contiguous,
        NonContiguous,
        ContiguousNonASA,
        Multiple,
        CDMA = NonContiguous,
        Non_Contiguous_Carrier_Allocation = NonContiguous,
    }
}
