// Stand-in for the host's MeasParamNames: the dictionary names of the multi-standard radio setup parameters the menus bind.
namespace Agilent.SA.Measurements {
    public static class MeasParamNames {
        public const string AllocationBreakPoint = "AllocationBreakPoint";
        public const string SelectParamSetCdma2k = "SelectParamSetCdma2k";
        public const string SelectParamSetEvdo = "SelectParamSetEvdo";
        public const string SelectParamSetGsm = "SelectParamSetGsm";
        public const string SelectParamSetTdscdma = "SelectParamSetTdscdma";
        public const string SelectParamSetWcdma = "SelectParamSetWcdma";
    }
}
