// Stand-in for the host's cdma2000 code domain calculation helpers: code length from symbol rate,
// bit-reversed code order, channel and modulation texts, and the long code mask in binary and hex.
using System;
using System.Text;

namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public static class CalculateUtil {
        /// <summary>The chip rate of cdma2000 (chips per second).</summary>
        public const int ChipRate = 1228800;

        /// <summary>The code length (Walsh length) of a channel at the given symbol rate; 0 for none.</summary>
        public static int GetCodeLevel(int symbolRate) {
            return symbolRate > 0 ? ChipRate / symbolRate : 0;
        }

        /// <summary>The index with its lowest <paramref name="bits"/> bits in reverse order.</summary>
        public static int ReverseOrder(int bits, int index) {
            int result = 0;
            for (int b = 0; b < bits; b++)
                if ((index & (1 << b)) != 0)
                    result |= 1 << (bits - 1 - b);
            return result;
        }

        /// <summary>A channel as the marker shows it: Walsh length and code, rate, and I or Q on the mobile.</summary>
        public static string GetChannelConfigString(int symbolRate, int codeNumber, DemodIqBranchType iq, bool isBase) {
            if (symbolRate <= 0 || codeNumber < 0)
                return "W-(-)";
            string text = "W" + GetCodeLevel(symbolRate) + "(" + codeNumber + ") " + (symbolRate / 1000.0) + "ksps";
            if (!isBase)
                text += iq == DemodIqBranchType.QBranch ? " Q" : " I";
            return text;
        }

        /// <summary>The modulation scheme's name (0 BPSK, 1 QPSK, 2 8PSK, 3 16QAM).</summary>
        public static string GetModSchemeInString(int scheme) {
            switch (scheme) {
                case 0: return "BPSK";
                case 1: return "QPSK";
                case 2: return "8PSK";
                case 3: return "16QAM";
                default: return "---";
            }
        }

        /// <summary>The 42 bits of the long code mask, most significant first.</summary>
        public static int[] GetBinLongCodeMask(long mask) {
            int[] bits = new int[42];
            for (int b = 0; b < 42; b++)
                bits[41 - b] = (int)((mask >> b) & 1);
            return bits;
        }

        /// <summary>The bits (most significant first) as hexadecimal digits.</summary>
        public static string GetHexLongCodeMask(int[] bits) {
            long value = 0;
            foreach (int b in bits)
                value = (value << 1) | (long)(b & 1);
            return value.ToString("X");
        }
    }
}
