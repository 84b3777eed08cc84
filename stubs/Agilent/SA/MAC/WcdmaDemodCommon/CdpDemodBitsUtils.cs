// Stand-in for the host's W-CDMA demodulated bits helpers: the bit fields of a downlink DPCH and an uplink DPCCH
// slot, the bits a slot of an uplink channel carries, and the bits table text: a slot's bits in rows of 100 bits,
// a space every 20 bits, each row after a 12-character slot column and followed by an empty line.
using System.Text;
using Agilent.SA.Measurements.CodeDomainWcdma;
using Agilent.SA.Measurements.WcdmaEnums;
using Keysight.SA.Data;

namespace Agilent.SA.MAC.WcdmaDemodCommon {
    public static class CdpDemodBitsUtils {
        private const int BitsPerRow = 100, BitsPerGroup = 20;

        /// <summary>The fields of a downlink DPCH slot at a code level: data1, TPC, TFCI, data2, pilot (in that order).</summary>
        public class BitPositionTableDpch {
            public int data1Bits, tpcBits, tfciBits, data2Bits, pilotBits, bitsPerSlot;

            public BitPositionTableDpch(int codeLevel, int pilotBits) {
                bitsPerSlot = 5120 >> System.Math.Max(2, System.Math.Min(9, codeLevel));
                this.pilotBits = pilotBits;
                tpcBits = bitsPerSlot <= 40 ? 2 : bitsPerSlot <= 160 ? 4 : bitsPerSlot <= 640 ? 8 : 16;
                tfciBits = bitsPerSlot >= 80 ? 8 : 0;
                int data = System.Math.Max(0, bitsPerSlot - tpcBits - tfciBits - pilotBits);
                data1Bits = (data / 6) & ~1;
                data2Bits = data - data1Bits;
            }
        }

        /// <summary>The fields of an uplink DPCCH slot (10 bits) in its slot format: pilot, TFCI, FBI, TPC.</summary>
        public class BitPositionTableDpcch {
            public int pilotBits, tfciBits, fbiBits, tpcBits, bitsPerSlot = 10;

            // Slot formats 0 to 4: pilot, TFCI, FBI, TPC bits.
            private static readonly int[][] Formats = { new[] { 6, 2, 0, 2 }, new[] { 8, 0, 0, 2 }, new[] { 5, 2, 1, 2 }, new[] { 7, 0, 1, 2 }, new[] { 6, 0, 0, 4 } };

            public BitPositionTableDpcch(int slotFormat, int pilotBits) {
                int[] f = Formats[System.Math.Max(0, System.Math.Min(Formats.Length - 1, slotFormat))];
                this.pilotBits = pilotBits > 0 ? pilotBits : f[0];
                tfciBits = f[1];
                fbiBits = f[2];
                tpcBits = bitsPerSlot - this.pilotBits - tfciBits - fbiBits;
            }
        }

        /// <summary>Bits a slot of an uplink channel carries on one branch: 2560 chips over the spreading factor, two a symbol for 4PAM (16QAM).</summary>
        public static int GetBitsPerSlotMS(int codeLevel, DemodIqBranchType iqPart, DemodModSchemeType modScheme) {
            int symbols = 2560 >> System.Math.Max(1, System.Math.Min(8, codeLevel));
            int perBranch = modScheme == DemodModSchemeType.Qam16 ? 2 * symbols : symbols;
            return iqPart == DemodIqBranchType.IQBranch ? 2 * perBranch : perBranch;
        }

        /// <summary>QPSK or BPSK bits (soft values): 1 where the value has the sign given by polarity (-1: negative values are ones).</summary>
        public static string GenerateDemodBitsStringQpsk(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData, int polarity) {
            return Table(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, 0, 1, polarity, null, false);
        }

        /// <summary>16QAM bits (hard values, 0 or 1), as bits or as hex digits of four bits.</summary>
        public static string GenerateDemodBitsString16Qam(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData) {
            return Table(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, 0, 1, 0, null, false);
        }

        public static string GenerateDemodBitsString16QamHex(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData) {
            return Table(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, 0, 1, 0, null, true);
        }

        public static string GenerateDemodBitsString64Qam(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData) {
            return Table(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, 0, 1, 0, null, false);
        }

        public static string GenerateDemodBitsString64QamHex(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData) {
            return Table(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, 0, 1, 0, null, true);
        }

        /// <summary>HPSK (uplink) bits of one branch: where the data holds both branches (I, Q alternating), the branch's own.</summary>
        public static string GenerateDemodBitsStringHpsk(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData, DemodIqBranchType iqPart, int polarity) {
            return Hpsk(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, iqPart, polarity, null);
        }

        /// <summary>The same, each slot's first row ending with the slot's HARQ-ACK/CQI value.</summary>
        public static string GenerateDemodBitsStringHpskHArq(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData, DemodIqBranchType iqPart, int polarity, int[] hArqCqi) {
            return Hpsk(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, iqPart, polarity, hArqCqi);
        }

        /// <summary>HPSK bits of the branch in the modulation scheme (4PAM carries two bits a symbol, as counted in bitsPerSlot).</summary>
        public static string GenerateDemodBitsStringHpskIQ(DemodIqBranchType iqPart, DemodModSchemeType modScheme, int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData, int polarity) {
            return Hpsk(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, iqPart, modScheme == DemodModSchemeType.Qam16 ? 0 : polarity, null);
        }

        private static string Hpsk(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> bitsData, DemodIqBranchType iqPart, int polarity, int[] hArqCqi) {
            bool both = bitsData != null && iqPart != DemodIqBranchType.IQBranch && bitsData.Length >= 2 * slotLength * bitsPerSlot;
            int first = both && iqPart == DemodIqBranchType.Q ? 1 : 0;
            return Table(slotNum, slotLength, bitsPerSlot, headerChars, bitsData, first, both ? 2 : 1, polarity, hArqCqi, false);
        }

        /// <summary>
        /// The table text. Bit k of slot s is value (s * bitsPerSlot + k) * step + first; with polarity 0 the values are
        /// hard bits (0.5 or more is a one), else soft values whose sign gives the bit.
        /// </summary>
        private static string Table(int slotNum, int slotLength, int bitsPerSlot, int headerChars, SAListValue<float> data, int first, int step, int polarity,
                                    int[] hArqCqi, bool hex) {
            var text = new StringBuilder();
            if (data == null || bitsPerSlot <= 0) return string.Empty;
            for (int s = 0; s < slotLength; s++) {
                for (int row = 0; row * BitsPerRow < bitsPerSlot; row++) {
                    string label = row == 0 ? "  " + (slotNum + s).ToString().PadLeft(3) : string.Empty;
                    text.Append(label.PadRight(headerChars));
                    int end = System.Math.Min(bitsPerSlot, (row + 1) * BitsPerRow);
                    int nibble = 0;
                    for (int k = row * BitsPerRow; k < end; k++) {
                        int at = (s * bitsPerSlot + k) * step + first;
                        float v = at < data.Length ? data[at] : 0;
                        int bit = polarity == 0 ? (v >= 0.5f ? 1 : 0) : (v * polarity > 0 ? 1 : 0);
                        if (k > row * BitsPerRow && k % BitsPerGroup == 0) text.Append(' ');
                        if (!hex) text.Append(bit);
                        else {
                            nibble = nibble * 2 + bit;
                            if (k % 4 == 3 || k == end - 1) { text.Append(nibble.ToString("X")); nibble = 0; }
                        }
                    }
                    if (row == 0 && hArqCqi != null && s < hArqCqi.Length) text.Append("  HARQ-ACK/CQI ").Append(hArqCqi[s]);
                    text.Append("\n\n");
                }
            }
            return text.ToString();
        }
    }
}
