// Stand-in for the host's SCPI error table: the error numbers a posted message carries.
namespace Agilent.SA.InstInterfaces {
    public static class ScpiErrors {
        public static class Constants {
            public const int GenericSettingConflict = Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict;
        }
    }
}
