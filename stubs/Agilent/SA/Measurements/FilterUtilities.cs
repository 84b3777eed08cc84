// Stand-in for the engine's filter helpers: whether a channel filter can be used on the signal input in use.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public static class FilterUtilities {
        /// <summary>True on the baseband I/Q input, or on the RF input when the IF path offers a channel filter.</summary>
        public static bool IsBbiqOrChanFilterAvailInRF(IDataDictionary data) {
            Keysight.SA.Data.IEnumParameter input = Agilent.SA.Utils.IoUtils.InputPort;
            bool bbiq = input != null && Equals(input.Value, Agilent.SA.Types.SignalInput.BbiqPort);
            return bbiq || IFPathStateHelpers.IsChannelFilterAvailable;
        }
    }
}
