using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// Rules the W-CDMA rho views share.
    /// </summary>
    public static class RhoCommon
    {
        private const int SlotsPerFrame = 15;

        /// <summary>
        /// The slots of the capture: the frame capture interval (in frames) times 15, rounded, at
        /// least one; 0.067 frames is one slot, 0.2 three, 1.0 fifteen.
        /// </summary>
        public static int GetTotalNumSlots(IDataDictionary data)
        {
            IDoubleParameter interval = data.SafeGet<IDoubleParameter>("Frame Capture Interval");
            if (interval == null)
                return SlotsPerFrame;
            return Math.Max(1, (int)Math.Round(interval.Value * SlotsPerFrame));
        }

        /// <summary>
        /// The code of a slot's peak CDE, as "C(spreading factor, code)"; an uplink code adds its
        /// I/Q branch. An inactive slot, or a slot past the lists, shows nothing.
        /// </summary>
        public static string CreateCdeCodeInfo(int slot, bool activeSlot, IEnumParameter<RadioDevice> radioDevice,
            SAListParameter<double> codeLevel, SAListParameter<double> codeIndex, SAListParameter<double> iqPart)
        {
            if (!activeSlot || codeLevel == null || codeIndex == null || slot >= codeLevel.Value.Length || slot >= codeIndex.Value.Length)
                return string.Empty;
            string code = DemodMeasUtil.WcdmaCommonUtil.GenChannelInfoText(Convert.ToInt32(codeLevel.Value[slot]), Convert.ToInt32(codeIndex.Value[slot]));
            bool isBase = radioDevice != null && radioDevice.Value == RadioDevice.BTS;
            if (isBase || iqPart == null || slot >= iqPart.Value.Length)
                return code;
            return code + " " + DemodMeasUtil.WcdmaCommonUtil.CreateIqPartInfo(Convert.ToDouble(iqPart.Value[slot]));
        }
    }
}
