// Stand-in for the host's sense state factory as the Bluetooth menus call it: Standard Setting puts the shown measurement back to its standard's settings (the state manager's measurement preset).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public static class SenseStateFactory {
        public static void StandSetting() {
            IStateManager manager = InstrumentServiceProvider.GetService<IStateManager>();
            if (manager != null) manager.Preset(PresetType.Meas);
        }
    }
}
