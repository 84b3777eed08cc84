// Stand-in for the host's MSR carrier information: each carrier's frequency, bandwidth, parameter set
// and sub-block, and the sub-blocks' centre, width and gap, worked out from the carrier configuration
// of the MSR measurement (the last one made, as the MSR mode holds one).
using System.Collections.Generic;
using Agilent.SA.Measurements.MonitorSpectrum;

namespace Agilent.SA.Measurements.Msr {
    public static class MsrEntireCarrierInfo {
        /// <summary>The measurement whose carriers are described.</summary>
        internal static McMonitorSpectrum Carriers { get; set; }

        /// <summary>One entry a carrier the configuration can hold, in carrier order.</summary>
        public static IList<MsrCarrierInfo> MsrCarrierInfoList {
            get {
                var list = new List<MsrCarrierInfo>();
                for (int i = 0; i < McMonitorSpectrum.MaxCarriers; i++)
                    list.Add(new MsrCarrierInfo(Carriers, i));
                return list;
            }
        }

        /// <summary>The RF bandwidth the carriers span, and its centre.</summary>
        public static double RFBW { get { return Carriers.McRFBW; } }
        public static double RFBWCenterFrequency { get { return Carriers.McRFBWCenterFreq; } }

        /// <summary>The width of a sub-block (from 1).</summary>
        public static double SubBlockBw(int subBlock) { return Carriers.SubblockBw(subBlock); }
        public static double SubBlockCenterFreq(int subBlock) { return Carriers.SubblockCenterFreq(subBlock); }
        public static double SubBlockGap(int subBlock) { return Carriers.SubblockGap(subBlock); }
    }
}
