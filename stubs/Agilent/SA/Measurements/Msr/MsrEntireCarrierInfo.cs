// Stand-in for the host's MSR carrier information: each carrier's frequency, bandwidth, parameter set
// and sub-block, and the sub-blocks' centre, width and gap, worked out from the carrier configuration
// of the MSR measurement (the last one made, as the MSR mode holds one).
using System.Collections.Generic;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;

namespace Agilent.SA.Measurements.Msr {
    public static class MsrEntireCarrierInfo {
        /// <summary>The measurement whose carriers are described.</summary>
        internal static ICommonParametersAdapter Carriers { get; set; }

        /// <summary>One entry a carrier the configuration can hold, in carrier order.</summary>
        public static IList<MsrCarrierInfo> MsrCarrierInfoList {
            get {
                var list = new List<MsrCarrierInfo>();
                for (int i = 0; i < Carriers.CarrierStateArray.Size; i++)
                    list.Add(new MsrCarrierInfo(Carriers, i));
                return list;
            }
        }

        /// <summary>The RF bandwidth the carriers span, and its centre.</summary>
        public static double RFBW { get { return Carriers.McRFBW; } }
        public static double RFBWCenterFrequency { get { return Carriers.McRFBWCenterFreq; } }

        /// <summary>The carriers configured.</summary>
        public static int NumberOfCarriers { get { return Carriers.NumOfCarriers.Value; } }

        /// <summary>The bandwidth the measured carriers of each radio format (by its number) cover.</summary>
        public static double[] ChannelBWPerFormat {
            get {
                double[] bw = new double[System.Enum.GetValues(typeof(MsrRadioFormat)).Length];
                foreach (MsrCarrierInfo carrier in MsrCarrierInfoList)
                    if (carrier.MeasureOn) bw[(int)carrier.RadioFormat] += carrier.ChpIntegBw;
                return bw;
            }
        }

        /// <summary>The width of a sub-block (from 1).</summary>
        public static double SubBlockBw(int subBlock) { return Carriers.SubblockBw(subBlock); }
        public static double SubBlockCenterFreq(int subBlock) { return Carriers.SubblockCenterFreq(subBlock); }
        public static double SubBlockGap(int subBlock) { return Carriers.SubblockGap(subBlock); }
    }
}
