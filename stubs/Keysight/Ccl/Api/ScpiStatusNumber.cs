// Stand-in for the host's SCPI status numbers: the error numbers a posted message carries (SCPI -200 execution error, -221 settings conflict).
namespace Keysight.Ccl.Api {
    public static class ScpiStatusNumber {
        public const int ExecutionError = -200;
        public const int SettingsConflict = -221;
        public const int SETTINGS_CONFLICT = SettingsConflict;
        public const int settings_conflict = SettingsConflict;
        public const int ExecutionErrorSettingsDisablesCommand = SettingsConflict;
        public const int ExecutionError_131 = ExecutionError;
        public const int execution_error = ExecutionError;
        public const int Settings_Conflict = SettingsConflict;
        public const int Settings_conflict = SettingsConflict;
        /// <summary>-224: a value outside the allowed choices.</summary>
        public const int IllegalParameterValue = -224;
        /// <summary>-200: a direction the application cannot complete (an execution error).</summary>
        public const int ApplicationErrorDirectionCannotBeCompleted = ExecutionError;
        /// <summary>A measurement whose configuration does not allow the action: an execution error.</summary>
        public const int MEASUREMENT_CONFIGURATION_PROBLEM = ExecutionError;
    }
}
