// Stand-in for the host's sense state factory as the Bluetooth and combined WiMAX menus call it: the optimization choices; Standard Setting puts the shown measurement back to its standard's settings (the state manager's measurement preset).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public static class SenseStateFactory {
        /// <summary>What a measurement is optimized for.</summary>
        public enum MeasOpt {
            BestSpeed,
            Balanced,
            BestAccuracy
        }

        public static void StandSetting() {
            IStateManager manager = InstrumentServiceProvider.GetService<IStateManager>();
            if (manager != null) manager.Preset(PresetType.Meas);
        }
    }
}
