/*
 * Turns demodulated signal-field bits into per-field strings for display. Each SigFieldInfo
 * subclass is a bag of string properties that its constructor presets to "---" through reflection.
 * Each Utilities decoder creates one, then calls Fill with a flat list of (property name, start
 * bit, bit count) triples. Fill reads each field with Field, least significant bit first, and
 * writes its decimal string back by property name, skipping fields that run past the bits given.
 * SIG-B decoders pass offset 48 to start after the SIG-A bits, and DecodeVhtSigA works out IsMu
 * and Nsts itself instead of through a layout.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// A decoded signal field: each field's value as the screens show it ("---" until decoded).
    /// </summary>
    public abstract class SigFieldInfo
    {
        /// <summary>
        /// GetType() gives the runtime subclass, so the properties of every derived format are
        /// preset too. Only writable string properties are touched, so the bool IsMu keeps false.
        /// </summary>
        protected SigFieldInfo()
        {
            foreach (PropertyInfo p in GetType().GetProperties())
                if (p.PropertyType == typeof(string) && p.CanWrite)
                    p.SetValue(this, "---", null);
        }

        /// <summary>
        /// Sets each named field from its bits (first bit least significant), read from the
        /// demodulated bits at offset + start. Fields past the end of the bits stay "---".
        /// </summary>
        internal void Fill(IList<float> bits, int offset, params object[] layout)
        {
            // The layout is read in groups of three; an incomplete trailing group is ignored. Each
            // name must be a public property of the runtime type, or GetProperty gives null and
            // SetValue throws, so renaming a property means updating the decoder's layout string.
            for (int i = 0; i + 2 < layout.Length; i += 3)
            {
                string name = (string)layout[i];
                int start = offset + (int)layout[i + 1], length = (int)layout[i + 2];
                // A null array sets nothing, and a short one sets only the fields that fit. For
                // example, with 24 bits a field at 34 of length 8 needs 42 bits, so it keeps
                // "---".
                if (bits == null || start + length > bits.Count)
                    continue;
                GetType().GetProperty(name).SetValue(this, Field(bits, start, length).ToString(), null);
            }
        }

        /// <summary>
        /// Bit b of the result comes from bits[start + b], and any nonzero float counts as a 1. For
        /// example, the values 1, 0, 1, 1 give 1 + 4 + 8 = 13. The lengths used here are at most
        /// 17, so the result stays non-negative.
        /// </summary>
        internal static int Field(IList<float> bits, int start, int length)
        {
            int value = 0;
            for (int b = 0; b < length; b++)
                if (bits[start + b] != 0)
                    value |= 1 << b;
            return value;
        }
    }

    public class OfdmVhtSigAInfo : SigFieldInfo
    {
        /// <summary>
        /// Property names are referenced as strings by the decoders' layouts, so they must stay in
        /// step with them.
        /// </summary>
        public string Bw { get; set; }
        public string Reserved { get; set; }
        public string Stbc { get; set; }
        public string GroupId { get; set; }
        /// <summary>
        /// Not in the VHT-SIG-A layout: DecodeVhtSigA sets it only when at least 24 bits are given,
        /// and otherwise it stays "---".
        /// </summary>
        public string Nsts { get; set; }
        public string Txop { get; set; }
        public string Reserved2 { get; set; }
        public string ShortGi { get; set; }
        public string Coding { get; set; }
        public string Mcs { get; set; }
        public string Beamformed { get; set; }
        public string Reserved3 { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
        /// <summary>A group ID other than 0 and 63 marks a multi-user packet.</summary>
        public bool IsMu { get; set; }
    }

    public class OfdmVhtSigBInfo : SigFieldInfo
    {
        public string Length { get; set; }
        public string Mcs { get; set; }
        public string Reserved { get; set; }
        public string Tail { get; set; }
    }

    public class S1gSigInfo : SigFieldInfo
    {
        public string Reserved { get; set; }
        public string Stbc { get; set; }
        public string Bw { get; set; }
        public string Nsts { get; set; }
        public string ShortGi { get; set; }
        public string Coding { get; set; }
        public string Mcs { get; set; }
        public string Length { get; set; }
        public string Ack { get; set; }
        public string Doppler { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }

    /// <summary>
    /// The layouts also name properties inherited from S1gSigInfo; GetProperty finds inherited
    /// public properties, so both levels can be filled.
    /// </summary>
    public class ShortFormatSigInfo : S1gSigInfo
    {
        public string PaId { get; set; }
        public string Smoothing { get; set; }
        public string Aggregation { get; set; }
        public string Ndp { get; set; }
        public string Reserved2 { get; set; }
    }

    public class Hz1MFormatSigInfo : S1gSigInfo
    {
        public string Smoothing { get; set; }
        public string Aggregation { get; set; }
        public string Ndp { get; set; }
    }

    public class LongFormatSuSigAInfo : S1gSigInfo
    {
        public string MuSu { get; set; }
        public string PaId { get; set; }
        public string BeamChange { get; set; }
        public string Aggregation { get; set; }
        public string Reserved2 { get; set; }
    }

    public class LongFormatMuSigAInfo : S1gSigInfo
    {
        public string MuSu { get; set; }
        public string GId { get; set; }
        public string Coding1 { get; set; }
        public string Coding2 { get; set; }
        public string Reserved2 { get; set; }
    }

    public class LongFormatMuSigBInfo : SigFieldInfo
    {
        public string Mcs { get; set; }
        public string Reserved { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }

    /// <summary>
    /// One property set serves all three HE formats. Each decoder fills only its own subset, so,
    /// for example, an SU decode leaves SigbMcs at "---".
    /// </summary>
    public class HESigAInfo : SigFieldInfo
    {
        public string Format { get; set; }
        public string BeamChange { get; set; }
        public string UlDl { get; set; }
        public string Mcs { get; set; }
        public string Dcm { get; set; }
        public string BssColor { get; set; }
        public string SpatialReuse { get; set; }
        public string SpatialReuse1 { get; set; }
        public string SpatialReuse2 { get; set; }
        public string SpatialReuse3 { get; set; }
        public string SpatialReuse4 { get; set; }
        public string Bandwidth { get; set; }
        public string GILtfSize { get; set; }
        public string Nsts { get; set; }
        public string TXOPDuration { get; set; }
        public string Coding { get; set; }
        public string LDPCExtraSymbol { get; set; }
        public string LDPCExtraSymbolSegment { get; set; }
        public string Stbc { get; set; }
        public string TxBF { get; set; }
        public string PreFecPaddingFactor { get; set; }
        public string PeDisambiguity { get; set; }
        public string Doppler { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
        public string PeDuration { get; set; }
        public string SigbMcs { get; set; }
        public string SigbDcm { get; set; }
        public string SigbCompression { get; set; }
        public string NumOfSigbOrMuUsers { get; set; }
        public string NumofHeLtfSymbols { get; set; }
    }

    /// <summary>
    /// The three subclasses add no members; the format is told apart only by the runtime type.
    /// </summary>
    public class HESigAInfo_SuAndExtendedRangeSu : HESigAInfo { }

    public class HESigAInfo_Mu : HESigAInfo { }

    public class HESigAInfo_TriggerBased : HESigAInfo { }

    public static partial class Utilities
    {
        /// <summary>VHT-SIG-A1 and A2: the first 48 demodulated bits.</summary>
        public static OfdmVhtSigAInfo DecodeVhtSigA(float[] bits, IEnumParameter standard)
        {
            OfdmVhtSigAInfo info = new OfdmVhtSigAInfo();
            // Bits 10 to 21 are not in the layout because their meaning depends on the group ID;
            // bits 25 and 27 are not read at all.
            info.Fill(bits, 0, "Bw", 0, 2, "Reserved", 2, 1, "Stbc", 3, 1, "GroupId", 4, 6, "Txop", 22, 1, "Reserved2", 23, 1,
                "ShortGi", 24, 1, "Coding", 26, 1, "Mcs", 28, 4, "Beamformed", 32, 1, "Reserved3", 33, 1, "Crc", 34, 8, "Tail", 42, 6);
            // Reading bits 10 to 21 needs 22 bits, so at least 24 ensures Field stays in range.
            if (bits != null && bits.Length >= 24)
            {
                // The group ID is read again from the bits rather than parsed back from the
                // GroupId string.
                int group = SigFieldInfo.Field(bits, 4, 6);
                info.IsMu = group != 0 && group != 63;
                // For a single-user packet, bits 10 to 12 plus one give the stream count; e.g. 1,
                // 0, 0 gives 1 + 1 = 2. For a multi-user packet, the 12 bits from 10 are shown as
                // one number. Group IDs 0 and 63 both count as single-user.
                info.Nsts = info.IsMu ? SigFieldInfo.Field(bits, 10, 12).ToString() : (SigFieldInfo.Field(bits, 10, 3) + 1).ToString();
            }
            return info;
        }

        /// <summary>VHT-SIG-B, after the 48 SIG-A bits: the length, then the MCS of a multi-user packet.</summary>
        public static OfdmVhtSigBInfo DecodeVhtSigB(float[] bits, bool isMu, IEnumParameter standard)
        {
            OfdmVhtSigBInfo info = new OfdmVhtSigBInfo();
            // The caller supplies isMu, for instance from DecodeVhtSigA's IsMu. Multi-user takes a
            // 16-bit length and a 4-bit MCS, while single-user takes 17 length bits and 3 reserved
            // bits; the tail sits at bits 20 to 25 after the offset either way, so it needs at
            // least 74 bits.
            if (isMu)
                info.Fill(bits, 48, "Length", 0, 16, "Mcs", 16, 4, "Tail", 20, 6);
            else
                info.Fill(bits, 48, "Length", 0, 17, "Reserved", 17, 3, "Tail", 20, 6);
            return info;
        }

        /// <summary>S1G short format SIG (2 MHz and wider).</summary>
        public static ShortFormatSigInfo DecodeShortSig(float[] bits)
        {
            ShortFormatSigInfo info = new ShortFormatSigInfo();
            // The fields cover bits 0 to 47 with no gap, so the tail is filled only when 48 or
            // more bits are given.
            info.Fill(bits, 0, "Reserved", 0, 1, "Stbc", 1, 1, "Reserved2", 2, 1, "Bw", 3, 2, "Nsts", 5, 2, "PaId", 7, 9,
                "ShortGi", 16, 1, "Coding", 17, 2, "Mcs", 19, 4, "Smoothing", 23, 1, "Aggregation", 24, 1, "Length", 25, 9,
                "Ack", 34, 2, "Doppler", 36, 1, "Ndp", 37, 1, "Crc", 38, 4, "Tail", 42, 6);
            return info;
        }

        /// <summary>S1G 1 MHz SIG.</summary>
        public static Hz1MFormatSigInfo Decode1MHzSig(float[] bits)
        {
            Hz1MFormatSigInfo info = new Hz1MFormatSigInfo();
            // This layout ends at bit 35, so 36 bits are enough to fill every field.
            info.Fill(bits, 0, "Nsts", 0, 2, "ShortGi", 2, 1, "Coding", 3, 2, "Stbc", 5, 1, "Reserved", 6, 1, "Mcs", 7, 4,
                "Aggregation", 11, 1, "Length", 12, 9, "Ack", 21, 2, "Smoothing", 23, 1, "Doppler", 24, 1, "Ndp", 25, 1,
                "Crc", 26, 4, "Tail", 30, 6);
            return info;
        }

        /// <summary>S1G long format single-user SIG-A.</summary>
        public static LongFormatSuSigAInfo DecodeSuSigA(float[] bits)
        {
            LongFormatSuSigAInfo info = new LongFormatSuSigAInfo();
            // Matches the short format up to Ack except bit 0, which is MuSu instead of Reserved.
            // After Ack, bit 36 is Reserved2 and bit 37 is Doppler, where the short format has
            // Doppler and Ndp.
            info.Fill(bits, 0, "MuSu", 0, 1, "Stbc", 1, 1, "Reserved", 2, 1, "Bw", 3, 2, "Nsts", 5, 2, "PaId", 7, 9,
                "ShortGi", 16, 1, "Coding", 17, 2, "Mcs", 19, 4, "BeamChange", 23, 1, "Aggregation", 24, 1, "Length", 25, 9,
                "Ack", 34, 2, "Reserved2", 36, 1, "Doppler", 37, 1, "Crc", 38, 4, "Tail", 42, 6);
            return info;
        }

        /// <summary>S1G long format multi-user SIG-A.</summary>
        public static LongFormatMuSigAInfo DecodeMuSigA(float[] bits)
        {
            LongFormatMuSigAInfo info = new LongFormatMuSigAInfo();
            // Nsts is an 8-bit field here, bits 5 to 12, shown as one number, and ShortGi moves to
            // bit 36.
            info.Fill(bits, 0, "MuSu", 0, 1, "Stbc", 1, 1, "Reserved", 2, 1, "Bw", 3, 2, "Nsts", 5, 8, "GId", 13, 6,
                "Coding1", 19, 2, "Coding2", 21, 3, "Reserved2", 24, 1, "Length", 25, 9, "Ack", 34, 2, "ShortGi", 36, 1,
                "Doppler", 37, 1, "Crc", 38, 4, "Tail", 42, 6);
            return info;
        }

        /// <summary>S1G long format multi-user SIG-B, after the 48 SIG-A bits.</summary>
        public static LongFormatMuSigBInfo DecodeMuSigB(float[] bits, IEnumParameter standard)
        {
            LongFormatMuSigBInfo info = new LongFormatMuSigBInfo();
            // Reads bits 48 to 69, so fewer than 70 bits leave the tail at "---".
            info.Fill(bits, 48, "Mcs", 0, 4, "Reserved", 4, 4, "Crc", 8, 8, "Tail", 16, 6);
            return info;
        }

        /// <summary>HE-SIG-A of an SU or extended range SU packet.</summary>
        public static HESigAInfo_SuAndExtendedRangeSu DecodeHESuAndExtendedRangeSuSigA(float[] bits, IEnumParameter standardMode)
        {
            HESigAInfo_SuAndExtendedRangeSu info = new HESigAInfo_SuAndExtendedRangeSu();
            // Bits 14 and 40 are not read. The tail ends at bit 51, so with only 48 bits the tail,
            // at 46 + 6 = 52 bits, keeps "---", while the CRC ending at bit 45 is still filled.
            info.Fill(bits, 0, "Format", 0, 1, "BeamChange", 1, 1, "UlDl", 2, 1, "Mcs", 3, 4, "Dcm", 7, 1, "BssColor", 8, 6,
                "SpatialReuse", 15, 4, "Bandwidth", 19, 2, "GILtfSize", 21, 2, "Nsts", 23, 3, "TXOPDuration", 26, 7,
                "Coding", 33, 1, "LDPCExtraSymbolSegment", 34, 1, "Stbc", 35, 1, "TxBF", 36, 1, "PreFecPaddingFactor", 37, 2,
                "PeDisambiguity", 39, 1, "Doppler", 41, 1, "Crc", 42, 4, "Tail", 46, 6);
            return info;
        }

        /// <summary>HE-SIG-A of an MU packet.</summary>
        public static HESigAInfo_Mu DecodeHEMuSigA(float[] bits)
        {
            HESigAInfo_Mu info = new HESigAInfo_Mu();
            // Format is not in this layout and keeps "---"; bit 33 is not read. This format fills
            // LDPCExtraSymbol, whereas SU fills LDPCExtraSymbolSegment.
            info.Fill(bits, 0, "UlDl", 0, 1, "SigbMcs", 1, 3, "SigbDcm", 4, 1, "BssColor", 5, 6, "SpatialReuse", 11, 4,
                "Bandwidth", 15, 3, "NumOfSigbOrMuUsers", 18, 4, "SigbCompression", 22, 1, "GILtfSize", 23, 2, "Doppler", 25, 1,
                "TXOPDuration", 26, 7, "NumofHeLtfSymbols", 34, 3, "LDPCExtraSymbol", 37, 1, "Stbc", 38, 1,
                "PreFecPaddingFactor", 39, 2, "PeDisambiguity", 41, 1, "Crc", 42, 4, "Tail", 46, 6);
            return info;
        }

        /// <summary>HE-SIG-A of a trigger based packet.</summary>
        public static HESigAInfo_TriggerBased DecodeHETriggerBasedSigA(float[] bits)
        {
            HESigAInfo_TriggerBased info = new HESigAInfo_TriggerBased();
            // Bits 23 and 33 to 41 are not read, so Nsts, Coding and the other SU-only fields keep
            // "---".
            info.Fill(bits, 0, "Format", 0, 1, "BssColor", 1, 6, "SpatialReuse1", 7, 4, "SpatialReuse2", 11, 4,
                "SpatialReuse3", 15, 4, "SpatialReuse4", 19, 4, "Bandwidth", 24, 2, "TXOPDuration", 26, 7, "Crc", 42, 4, "Tail", 46, 6);
            return info;
        }
    }
}
