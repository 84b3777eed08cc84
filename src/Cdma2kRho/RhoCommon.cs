using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Rules the cdma2000 rho views share.
    /// </summary>
    public static class RhoCommon
    {
        /// <summary>
        /// True for an IS-95 (RC1) signal measured on the reverse link, from a mobile; its chips
        /// are plotted on an axis twice as long.
        /// </summary>
        public static bool IsIs95Reverse(IDataDictionary data)
        {
            IEnumParameter<RadioDevice> device = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            IEnumParameter config = data.SafeGet<IEnumParameter>("Radio Config");
            return device != null && config != null
                && device.Value == RadioDevice.Mobile && (RadioConfig)config.Value == RadioConfig.RC1;
        }
    }
}
