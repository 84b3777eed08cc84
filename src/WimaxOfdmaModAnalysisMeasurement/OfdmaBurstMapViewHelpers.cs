/*
 * Converts enumeration values from the Agilent.SA.Measurements namespace into the matching
 * enumerations in Agilent.SA.Graph.WiMaxOfdmaEnums. Each static method stands alone: it takes one
 * source value, or two for uplink bursts, and picks the result with a switch. The methods share no
 * state and need no call order. They differ in how they treat unlisted input: the AMC, wrap and
 * burst-allocation conversions throw, while the rest return a fixed fallback value.
 */
using System;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Graph.WiMaxOfdmaEnums;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Has only static methods and no fields, so an instance would carry no state.
    /// </summary>
    public class OfdmaBurstMapViewHelpers
    {
        public static AmcType PutAmcType(VsaOFDMAZoneAMCType src)
        {
            switch (src)
            {
                case VsaOFDMAZoneAMCType.Ampsk:
                    return AmcType.Ampsk;
                case VsaOFDMAZoneAMCType.Gmsk:
                    return AmcType.Gmsk;
                case VsaOFDMAZoneAMCType.Hsdpa:
                    return AmcType.Hsdpa;
            }
            // This is reached for any value other than the three listed AMC types, such as an
            // integer cast to the enum type. Callers must pass only those values or catch the
            // ArgumentException, which names the parameter "src".
            throw new ArgumentException("Invalid zone AMC Type", "src");
        }

        /// <summary>
        /// Strict like PutAmcType: any value other than WrapOff or WrapOn throws.
        /// </summary>
        public static Agilent.SA.Graph.WiMaxOfdmaEnums.WrapType PutWrapType(Agilent.SA.Measurements.VsaOFDMAWrapType src)
        {
            switch (src)
            {
                case VsaOFDMAWrapType.WrapOff:
                    return Agilent.SA.Graph.WiMaxOfdmaEnums.WrapType.WrapOff;
                case VsaOFDMAWrapType.WrapOn:
                    return Agilent.SA.Graph.WiMaxOfdmaEnums.WrapType.WrapOn;
            }
            throw new ArgumentException("Invalid Wrap Type", "src");
        }

        public static BurstAllocType PutBurstAllocType(VsaOFDMABurstAllocType src)
        {
            switch (src)
            {
                case VsaOFDMABurstAllocType.Upper:
                    return BurstAllocType.Upper;
                case VsaOFDMABurstAllocType.Lower:
                    return BurstAllocType.Lower;
            }
            // Only Upper and Lower convert; anything else throws instead of taking a default.
            throw new ArgumentException("Invalid Burst Alloc Type", "src");
        }

        public static DownlinkZoneType PutDownlinkZoneType(VsaOFDMADownlinkZoneType src)
        {
            switch (src)
            {
                case VsaOFDMADownlinkZoneType.ConventionalMatrixA:
                    return DownlinkZoneType.ConventionalMatrixA;
                case VsaOFDMADownlinkZoneType.StcMatrixA:
                    return DownlinkZoneType.StcMatrixA;
                case VsaOFDMADownlinkZoneType.StcMatrixB:
                    return DownlinkZoneType.StcMatrixB;
                // Conventional shares its case with default, so any unlisted zone type appears as
                // Conventional rather than raising an error.
                case VsaOFDMADownlinkZoneType.Conventional:
                default:
                    return DownlinkZoneType.Conventional;
            }
        }

        public static UplinkZoneType PutUplinkZoneType(VsaOFDMAUplinkZoneType src)
        {
            switch (src)
            {
                case VsaOFDMAUplinkZoneType.AafrPusc:
                    return UplinkZoneType.AafrPusc;
                case VsaOFDMAUplinkZoneType.Optional:
                    return UplinkZoneType.Optional;
                // Full is both an explicit case and the fallback, so unknown uplink zone types
                // appear as Full.
                case VsaOFDMAUplinkZoneType.Full:
                default:
                    return UplinkZoneType.Full;
            }
        }

        public static DownlinkBurstType PutDownlinkBurstType(VsaOFDMADownlinkBurstType src)
        {
            switch(src)
            {
                case VsaOFDMADownlinkBurstType.Ctc:
                    return DownlinkBurstType.Ctc;
                case VsaOFDMADownlinkBurstType.Amc:
                    return DownlinkBurstType.Amc;
                // Idle is the fallback, so an unrecognised downlink burst appears as idle rather
                // than raising an error.
                case VsaOFDMADownlinkBurstType.Idle:
                default:
                    return DownlinkBurstType.Idle;
            }
        }

        public static UplinkBurstType PutUplinkBurstType(VsaOFDMAUplinkBurstType src, VsaOFDMAUplinkBurstStcMode stcMode)
        {
            // The STC mode is checked before the burst type and overrides it. For example, src Amc
            // with stcMode StcMatrixB returns StcMatrixB, not Amc. Only when stcMode is neither
            // matrix does the burst type decide the result.
            if (stcMode == VsaOFDMAUplinkBurstStcMode.StcMatrixA)
            {
                return UplinkBurstType.StcMatrixA;
            }
            else if (stcMode == VsaOFDMAUplinkBurstStcMode.StcMatrixB)
            {
                return UplinkBurstType.StcMatrixB;
            }

            switch (src)
            {
                case VsaOFDMAUplinkBurstType.Amc:
                    return UplinkBurstType.Amc;
                case VsaOFDMAUplinkBurstType.Cqich:
                    return UplinkBurstType.Cqich;
                case VsaOFDMAUplinkBurstType.Ack:
                    return UplinkBurstType.Ack;
                // Every burst type not named above, including a plain CTC burst, lands here and
                // yields Ctc.
                default:
                    return UplinkBurstType.Ctc;
            }
        }

        public static DownlinkStcType PutDownlinkStcType(VsaOFDMADownlinkZoneStcType src)
        {
            switch (src)
            {
                case VsaOFDMADownlinkZoneStcType.None:
                    return DownlinkStcType.None;
                case VsaOFDMADownlinkZoneStcType.Ostbc:
                    return DownlinkStcType.Ostbc;
                case VsaOFDMADownlinkZoneStcType.Cltd:
                    return DownlinkStcType.Cltd;
                case VsaOFDMADownlinkZoneStcType.Mimo:
                    return DownlinkStcType.Mimo;
                case VsaOFDMADownlinkZoneStcType.Beamforming:
                    return DownlinkStcType.Beamforming;
            }
            // Reached only for values the switch does not list. An unknown STC type therefore
            // looks the same as a real None.
            return DownlinkStcType.None;
        }

        public static DownlinkStcMatrix PutDownlinkStcMatrix(VsaOFDMADownlinkZoneStcMatrix src)
        {
            switch (src)
            {
                case VsaOFDMADownlinkZoneStcMatrix.None:
                    return DownlinkStcMatrix.None;
                case VsaOFDMADownlinkZoneStcMatrix.MatrixA:
                    return DownlinkStcMatrix.MatrixA;
                case VsaOFDMADownlinkZoneStcMatrix.MatrixB:
                    return DownlinkStcMatrix.MatrixB;
            }
            // Same fallback as PutDownlinkStcType: an unlisted matrix value becomes None.
            return DownlinkStcMatrix.None;
        }

        /// <summary>
        /// Unspecified maps to its own display value, while every other unlisted format becomes
        /// None.
        /// </summary>
        public static DataModFmt PutDataModFmt(VsaOFDMADataToneModFmt src)
        {
            switch(src)
            {
                case VsaOFDMADataToneModFmt.Qpsk:
                    return DataModFmt.Qpsk;
                case VsaOFDMADataToneModFmt.Unspecified:
                    return DataModFmt.Unspecified;
                case VsaOFDMADataToneModFmt.Qam16:
                    return DataModFmt.Qam16;
                case VsaOFDMADataToneModFmt.Qam64:
                    return DataModFmt.Qam64;
                // For example, a format that is none of Qpsk, Unspecified, Qam16 or Qam64 returns
                // None.
                default:
                    return DataModFmt.None;
            }
        }
    }
}
