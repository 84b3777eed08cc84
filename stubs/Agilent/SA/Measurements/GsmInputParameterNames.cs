// Stand-in for the host's GsmInputParameterNames: the data-dictionary names of the GSM multi-carrier input settings.
namespace Agilent.SA.Measurements {
    public static class GsmInputParameterNames {
        public const string CarrierCouplingArray = "Carrier Coupling Array";
        public const string CarrierFreqAllocBreakPoint = "Carrier Freq Alloc Break Point";
        public const string CarrierFreqAllocSeparation = "Carrier Freq Alloc Separation";
        public const string CarrierFreqAllocation = "Carrier Freq Allocation";
        public const string CarrierIntervalArray = "Carrier Interval Array";
        public const string CarrierPwrPresentArray = "Carrier Pwr Present Array";
        public const string NumOfCarriers = "Num Of Carriers";
        public const string SelectedCarrier = "Selected Carrier";
    }
}
