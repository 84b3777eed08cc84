// Stand-in for the instrument configuration's product family names, as the EMI panels name them.
namespace Keysight.SA.InstConfInterfaces {
    public enum ProductFamilyEnum {
        SA,
        MW,
        UXA,
        PXA,
        PXAB,
        EMI_Receiver,
        Distributed,
        NFA,
        EXA11,
        nrExX,
        X9060A,
        PXASeries,
        PathWave_VNA_N52xBXX_E52xxBXX,
        PathWave_Vector_V30XXASRE,
    }
}
