// Stand-in for the host's trigger helper: whether a measurement and an input allow a trigger source. A measurement tells through the
// choices of its "TriggerSource" parameter: a source it lacks is not supported, a disabled one is shown but not enabled.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Utils {
    public static class TriggerUtils {
        public enum MeasurementSupportLevel {
            Supported,
            Disabled,
            NotSupported
        }

        public static MeasurementSupportLevel MeasurementSupportsTriggerSource(IDataDictionary data, TriggerSource source) {
            IEnumParameter trigger = data == null ? null : data.SafeGet<IEnumParameter>("TriggerSource");
            if (trigger == null || trigger.Members == null)
                return MeasurementSupportLevel.Supported;
            EnumMemberInfo info = trigger.GetEnumMemberInfo(source);
            if (info == null)
                return MeasurementSupportLevel.NotSupported;
            return info.Enabled ? MeasurementSupportLevel.Supported : MeasurementSupportLevel.Disabled;
        }

        public static bool IsVisibleForMeasurement(MeasurementSupportLevel level) {
            return level != MeasurementSupportLevel.NotSupported;
        }

        public static bool IsEnabledForMeasurement(MeasurementSupportLevel level) {
            return level == MeasurementSupportLevel.Supported;
        }

        /// <summary>Baseband I/Q triggers need the I/Q input; the RF-path triggers (video, RF burst, TV) need an input other than I/Q.</summary>
        public static bool InputSupportsTriggerSource(SignalInput input, TriggerSource source) {
            bool bbiq = input == SignalInput.BbiqPort;
            string name = source.ToString();
            if (name.StartsWith("Bbiq"))
                return bbiq;
            switch (source) {
                case TriggerSource.Video:
                case TriggerSource.RFBurst:
                case TriggerSource.TV:
                case TriggerSource.Tv:
                    return !bbiq;
                default:
                    return true;
            }
        }

        public static string FormatTriggerNotAvailableWithInputMsg(TriggerSource source, SignalInput input) {
            return string.Format("{0} trigger not available with {1} input", EnumUtils.GetGuiName(source), EnumUtils.GetGuiName(input));
        }
    }
}
