// Stand-in for the host's ORFS carrier information row: one carrier's frequency and power as shown texts.
namespace Agilent.SA.Graph {
    public struct OrfsCarrierInfoTableMember {
        public string CarrierFreq;
        public string CarrierPwr;
        public string CarrierPwrRefType;
        public string Index;
        public string OffsetFreq;
        public string PwrPresent;
        public string RefCarrierPwr;
        public string RefCarrierPwr2;
        public string RefCarrierPwr3;

        /// <summary>The row as its table shows it: frequency, offset, power present, power, reference powers and type.</summary>
        public override string ToString() {
            return string.Join("  ", new[] { CarrierFreq, OffsetFreq, PwrPresent, CarrierPwr, RefCarrierPwr, RefCarrierPwr2, RefCarrierPwr3, CarrierPwrRefType }).Trim();
        }

        /// <summary>The row's name on its line: "Carrier" and its number.</summary>
        public string Name(string table) {
            return (table + " Carrier " + (Index ?? "").TrimEnd(':').Trim()).Trim();
        }
    }
}
