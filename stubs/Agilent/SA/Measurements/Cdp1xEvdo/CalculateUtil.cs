// Stand-in for the host's 1xEV-DO code domain calculation helpers: code length from symbol rate and
// back, symbols in a slot, bit-reversed code order, and the channel and modulation texts the
// markers and tables show.
using System;

namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class CalculateUtil {
        /// <summary>The chip rate of 1xEV-DO (chips per second).</summary>
        public const int ChipRate = 1228800;

        /// <summary>The chips of a slot.</summary>
        public const int ChipsPerSlot = 2048;

        /// <summary>The code length (Walsh length) of a channel at the given symbol rate; 0 for none.</summary>
        public static int GetCodeLevel(int symbolRate) {
            return CodeDomainCdma2k.CalculateUtil.GetCodeLevel(symbolRate);
        }

        /// <summary>The symbol rate of a channel of the given code length; 0 for none.</summary>
        public static int GetSymbolRate(int codeLevel) {
            return codeLevel > 0 ? ChipRate / codeLevel : 0;
        }

        /// <summary>The symbols a channel at the given symbol rate has in a slot.</summary>
        public static int GetNumberOfSymbolPerSlot(int symbolRate) {
            int level = GetCodeLevel(symbolRate);
            return level > 0 ? ChipsPerSlot / level : 0;
        }

        /// <summary>The index with its lowest <paramref name="bits"/> bits in reverse order.</summary>
        public static int ReverseOrder(int bits, int index) {
            return CodeDomainCdma2k.CalculateUtil.ReverseOrder(bits, index);
        }

        /// <summary>A forward link channel as the marker shows it: Walsh length and code, rate, and the branch unless I and Q are combined.</summary>
        public static string GetChannelConfigString(int symbolRate, int codeNumber, object iqBranch, bool iqCombined) {
            if (symbolRate <= 0 || codeNumber < 0)
                return "W-(-)";
            string text = "W" + GetCodeLevel(symbolRate) + "(" + codeNumber + ") " + (symbolRate / 1000.0) + "ksps";
            return iqCombined ? text : text + " " + Convert.ToString(iqBranch);
        }

        /// <summary>A reverse link channel as the marker shows it (as the forward link's).</summary>
        public static string RLGetChannelConfigString(int symbolRate, int codeNumber, object iqBranch, bool iqCombined) {
            return GetChannelConfigString(symbolRate, codeNumber, iqBranch, iqCombined);
        }

        /// <summary>The modulation scheme's name (0 QPSK, 1 8PSK, 2 16QAM, 3 64QAM as the forward link's data channel numbers them).</summary>
        public static string GetModSchemeInString(int scheme) {
            switch (scheme) {
                case 0: return "QPSK";
                case 1: return "8PSK";
                case 2: return "16QAM";
                case 3: return "64QAM";
                default: return "---";
            }
        }
    }
}
