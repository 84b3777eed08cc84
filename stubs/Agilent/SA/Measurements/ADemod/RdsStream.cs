// Stand-in for the engine's RDS/RBDS decoder of the FM stereo measurement: the stand-in station's RDS data, sent as
// 26-bit blocks (16 information bits and a checkword with its offset word), received through the channel's bit error
// rate, then decoded: blocks whose checkword fails are counted as errors, the fields of the good groups are read.
// The station: its program service name is "FM" and the carrier frequency in MHz, an alternative frequency is the
// carrier itself while it is in the FM band, the radio text tells the test tone and deviation, music in stereo,
// program type 0 (none), no traffic announcement, English, the clock time that of this machine.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.SA.Measurements.ADemod {
    internal static class RdsStream {
        public const double BitRate = 1187.5;
        private const int ProgramId = 0x1000, EnglishLanguage = 0x09, FillerAf = 205, NoAf = 224;
        // Offset words of blocks A, B, C and D; the checkword's generator x^10 + x^8 + x^7 + x^5 + x^4 + x^3 + 1.
        private static readonly int[] Offsets = { 0x0FC, 0x198, 0x168, 0x1B4 };
        private const int Generator = 0x5B9;

        /// <summary>Sends the station's groups for blockCount blocks with bit error probability bitError, decodes what is
        /// received into the RDS fields of m (&quot;---&quot; for a field no good group brought).</summary>
        public static void Receive(ADemodResults.MetricsType m, double carrier, string radioText, int blockCount, double bitError, DateTime utc) {
            List<int[]> groups = Groups(carrier, radioText, utc);
            Random channel = new Random(blockCount);
            string ps = new string(' ', 8), text = new string(' ', 64);
            int errors = 0;
            m.RDS_GroupType0_AF = m.RDS_GroupType0_AFS = m.RDS_GroupType0_Artificial = m.RDS_GroupType0_Compress = m.RDS_GroupType0_MS =
                m.RDS_GroupType0_PTY = m.RDS_GroupType0_TA = m.RDS_GroupType0_Stereo = m.RDS_GroupType1_ECC = m.RDS_GroupType1_LA =
                m.RDS_GroupType1_Langurage = m.RDS_GroupType1_PINC = m.RDS_GroupType4_MJD = m.RDS_GroupType4_LTO =
                m.RDS_GroupType4_UTCH = m.RDS_GroupType4_UTCM = m.RDSMsgBits = "---";
            bool psSeen = false, textSeen = false;
            for (int g = 0; g * 4 < blockCount; g++) {
                int[] sent = groups[g % groups.Count], info = new int[4];
                bool good = true;
                for (int b = 0; b < 4 && g * 4 + b < blockCount; b++) {
                    int word = sent[b] << 10 | Checkword(sent[b], b);
                    for (int bit = 0; bit < 26; bit++)
                        if (channel.NextDouble() < bitError) word ^= 1 << bit;
                    info[b] = word >> 10;
                    if (Checkword(info[b], b) != (word & 0x3FF)) { errors++; good = false; }
                }
                // Version A groups only (the station sends no B version).
                if (!good || g * 4 + 3 >= blockCount || (info[1] & 0x800) != 0) continue;
                m.RDSMsgBits = string.Format("{0:X4} {1:X4} {2:X4} {3:X4}", info[0], info[1], info[2], info[3]);
                int type = info[1] >> 12, x = info[1] & 0x1F;
                m.RDS_GroupType0_PTY = (info[1] >> 5 & 0x1F).ToString(CultureInfo.InvariantCulture);
                if (type == 0) {
                    // 0A: TA, music/speech, one decoder identification bit (d3 .. d0 by segment), two AF codes, two PS characters.
                    int segment = x & 3;
                    bool di = (x & 4) != 0;
                    m.RDS_GroupType0_TA = (x & 0x10) != 0 ? "On" : "Off";
                    m.RDS_GroupType0_MS = (x & 8) != 0 ? "Music" : "Speech";
                    if (segment == 1) m.RDS_GroupType0_Compress = di ? "Yes" : "No";
                    if (segment == 2) m.RDS_GroupType0_Artificial = di ? "Yes" : "No";
                    if (segment == 3) m.RDS_GroupType0_Stereo = di ? "Stereo" : "Mono";
                    int count = info[2] >> 8, af = info[2] & 0xFF;
                    m.RDS_GroupType0_AFS = count >= NoAf && count <= NoAf + 25 ? "A" : "---";
                    m.RDS_GroupType0_AF = count == NoAf ? "None" : af >= 1 && af <= 204
                        ? (87.5 + af * 0.1).ToString("0.0", CultureInfo.InvariantCulture) + " MHz" : "---";
                    ps = ps.Substring(0, 2 * segment) + (char)(info[3] >> 8) + (char)(info[3] & 0xFF) + ps.Substring(2 * segment + 2);
                    psSeen = true;
                } else if (type == 2) {
                    // 2A: four radio text characters at the address.
                    int at = 4 * (x & 0xF);
                    text = text.Substring(0, at) + (char)(info[2] >> 8) + (char)(info[2] & 0xFF) + (char)(info[3] >> 8) + (char)(info[3] & 0xFF) + text.Substring(at + 4);
                    textSeen = true;
                } else if (type == 1) {
                    // 1A: linkage actuator, the slow labelling code (variant 0 the extended country code, 3 the language), program item number.
                    int variant = info[2] >> 12 & 7;
                    m.RDS_GroupType1_LA = (info[2] & 0x8000) != 0 ? "On" : "Off";
                    if (variant == 0) m.RDS_GroupType1_ECC = "0x" + (info[2] & 0xFF).ToString("X2");
                    if (variant == 3) m.RDS_GroupType1_Langurage = (info[2] & 0xFFF) == EnglishLanguage ? "English" : "0x" + (info[2] & 0xFFF).ToString("X2");
                    m.RDS_GroupType1_PINC = string.Format("{0} {1:00}:{2:00}", info[3] >> 11, info[3] >> 6 & 0x1F, info[3] & 0x3F);
                } else if (type == 4) {
                    // 4A: the modified Julian day, UTC hour and minute, local time offset in half hours.
                    int mjd = (x & 3) << 15 | info[2] >> 1;
                    m.RDS_GroupType4_MJD = mjd.ToString(CultureInfo.InvariantCulture);
                    m.RDS_GroupType4_UTCH = ((info[2] & 1) << 4 | info[3] >> 12).ToString("00");
                    m.RDS_GroupType4_UTCM = (info[3] >> 6 & 0x3F).ToString("00");
                    m.RDS_GroupType4_LTO = ((info[3] & 0x20) != 0 ? "-" : "+") + ((info[3] & 0x1F) / 2.0).ToString("0.0", CultureInfo.InvariantCulture) + " h";
                }
            }
            m.RDS_GroupType0_PS = psSeen ? ps.Trim() : "---";
            m.RDS_GroupType2_Text = textSeen ? text.Split('\r')[0].Trim() : "---";
            m.RDSTotalBlockCount = blockCount;
            m.RDSErrBlockCount = errors;
            m.RDSBLER = blockCount > 0 ? (double)errors / blockCount : 0;
        }

        /// <summary>The station's cycle of groups (A, B, C, D information words): four 0A, 1A of variants 0 and 3, 4A, sixteen 2A.</summary>
        private static List<int[]> Groups(double carrier, string radioText, DateTime utc) {
            const int pty = 0;
            int b = pty << 5;
            double mhz = carrier / 1e6;
            string ps = ("FM" + mhz.ToString("0.0", CultureInfo.InvariantCulture)).PadRight(8).Substring(0, 8);
            int af = (int)Math.Round((mhz - 87.5) * 10), afs = af >= 1 && af <= 204 ? (NoAf + 1) << 8 | af : NoAf << 8 | FillerAf;
            var groups = new List<int[]>();
            // Decoder identification by segment: d3 static program type, d2 not compressed, d1 no artificial head, d0 stereo.
            bool[] di = { false, false, false, true };
            for (int s = 0; s < 4; s++)
                groups.Add(new[] { ProgramId, b | 1 << 3 | (di[s] ? 4 : 0) | s, afs, ps[2 * s] << 8 | ps[2 * s + 1] });
            int pin = utc.Day << 11 | utc.Hour << 6;
            groups.Add(new[] { ProgramId, 1 << 12 | b, 0 << 12 | 0x00, pin });
            groups.Add(new[] { ProgramId, 1 << 12 | b, 3 << 12 | EnglishLanguage, pin });
            int mjd = (int)(utc.Date - new DateTime(1858, 11, 17)).TotalDays;
            int offset = (int)Math.Round(TimeZoneInfo.Local.GetUtcOffset(utc).TotalMinutes / 30);
            groups.Add(new[] { ProgramId, 4 << 12 | b | mjd >> 15, (mjd & 0x7FFF) << 1 | utc.Hour >> 4,
                (utc.Hour & 0xF) << 12 | utc.Minute << 6 | (offset < 0 ? 0x20 : 0) | Math.Abs(offset) });
            string text = (radioText + "\r").PadRight(64).Substring(0, 64);
            for (int a = 0; a < 16; a++)
                groups.Add(new[] { ProgramId, 2 << 12 | b | a, text[4 * a] << 8 | text[4 * a + 1], text[4 * a + 2] << 8 | text[4 * a + 3] });
            return groups;
        }

        /// <summary>The checkword of an information word in block position (0 to 3): its remainder by the generator, plus the block's offset word.</summary>
        private static int Checkword(int info, int block) {
            int reg = info << 10;
            for (int bit = 25; bit >= 10; bit--)
                if ((reg >> bit & 1) != 0) reg ^= Generator << (bit - 10);
            return (reg & 0x3FF) ^ Offsets[block];
        }

        /// <summary>The probability of a bit error of binary phase shift keying at Eb/N0 (linear): erfc(sqrt(Eb/N0)) / 2.</summary>
        public static double BitErrorRate(double ebOverN0) {
            double x = Math.Sqrt(Math.Max(ebOverN0, 0)), t = 1 / (1 + 0.5 * x);
            double erfc = t * Math.Exp(-x * x - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 + t * (-0.18628806
                + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277)))))))));
            return erfc / 2;
        }
    }
}
