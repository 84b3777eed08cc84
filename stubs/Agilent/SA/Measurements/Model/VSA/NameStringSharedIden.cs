// Stand-in for the host's names of the parameters the iDEN measurements share: slot format, carrier configuration, modulation type and color code.
namespace Agilent.SA.Measurements.Model.VSA {
    public static class NameStringSharedIden {
        public const string SlotFormat = "Iden_SlotFormat";
        public const string CarrierConfig = "Iden_CarrierConfig";
        public const string ModType = "Iden_ModType";
        public const string ColorCode = "Iden_ColorCode";
    }
}
