// Stand-in for the host's panel helpers: runs a measurement's named immediate action, and gives the phase noise readbacks of the LO mapping.
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public static class SoftPanelInfoUtils {
        /// <summary>Runs the ImmediateAction held under name; a disabled one posts its message instead.</summary>
        public static void InvokeImmediateAction(IDataDictionary data, string name) {
            ImmediateAction action = data == null ? null : data[name] as ImmediateAction;
            if (action == null || action.CallbackDelegate == null)
                return;
            if (!action.Enabled) {
                IMessageService m = InstrumentServiceProvider.GetService<IMessageService>();
                if (m != null && !string.IsNullOrEmpty(action.DisabledErrorMessage))
                    m.PostAdvisoryMsg(action.DisabledErrorMessage);
                return;
            }
            action.CallbackDelegate.DynamicInvoke();
        }

        // The readbacks give the offset ranges of the LO mapping; the stand-in analyzer has none (its platform's LOMapping is null),
        // and ILoMapping holds no ranges, so there is nothing to show.
        public static string GetNarrowReadBack(ILoMapping mapping) { return string.Empty; }

        public static string GetWideReadBack(ILoMapping mapping) { return string.Empty; }

        public static string GetFastTuneReadBack(ILoMapping mapping) { return string.Empty; }
    }
}
