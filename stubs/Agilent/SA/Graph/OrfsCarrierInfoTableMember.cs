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

        /// <summary>The row as its table shows it, each value after its name: frequency, offset, power present, power, reference powers and type.</summary>
        public override string ToString() {
            string[] names = { "", "Offset ", "Power Present ", "Power ", "Ref Power ", "Ref Power 2 ", "Ref Power 3 ", "Ref Type " };
            string[] values = { CarrierFreq, OffsetFreq, PwrPresent, CarrierPwr, RefCarrierPwr, RefCarrierPwr2, RefCarrierPwr3, CarrierPwrRefType };
            System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
            for (int i = 0; i < values.Length; i++)
                if (!string.IsNullOrEmpty(values[i])) shown.Add(names[i] + values[i]);
            return string.Join("  ", shown);
        }

        /// <summary>The row's name on its line: "Carrier" and its number.</summary>
        public string Name(string table) {
            return (table + " Carrier " + (Index ?? "").TrimEnd(':').Trim()).Trim();
        }
    }
}
