// Stand-in for the host's amplitude correction group helper: a sweep stops at a correction group break only when a break is set, which the stand-in never has.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public static class AmpcorGroupUtil {
        /// <summary>True when a group break held the sweep and the user was asked to resume or turn it off.</summary>
        public static bool PromptBreakMessage(IDataDictionary data, string resumeLabel, string turnOffLabel) {
            Keysight.SA.Data.IBooleanParameter breakOn = data["AmpcorGroupBreak"] as Keysight.SA.Data.IBooleanParameter;
            return breakOn != null && breakOn.Value;
        }
    }
}
