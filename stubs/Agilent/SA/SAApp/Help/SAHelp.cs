// Stand-in for the host's help-file topic numbers of the analyzer application (SAHelp.HelpFiles): the help contexts soft keys carry.
namespace Agilent.SA.SAApp.Help {
    public static class SAHelp {
        public enum HelpFiles {
            Trace_Analysis_Next_PeakHelp = 5000,
            Trace_Analysis_Peak_Search_CriteriaHelp = 5001,
            Window_Display_Avg_TypeHelp = 5002,
            Window_Display_Avg_Type_AutoHelp = 5003,
            Window_Display_Avg_Type_Log_VideoHelp = 5004,
            Window_Display_Avg_Type_Pwr_RMSHelp = 5005,
            Window_Display_Avg_Type_VoltageHelp = 5006,
            Window_Normalize_LTEHelp = 5007,
            Window_Normalize_Norm_Ref_LvlHelp = 5008,
            Window_Normalize_Norm_Ref_PosHelp = 5009,
            Window_Normalize_Normalize_LTEHelp = 5010,
            Window_Normalize_Open_Short_CalHelp = 5011,
            Window_Normalize_Show_Ref_StateHelp = 5012,
            Window_Normalize_Store_Ref_StateHelp = 5013,
            Window_System_Setup_ADC_DitherHelp = 5014,
            Window_System_Setup_ADC_Dither_AutoHelp = 5015,
            Window_System_Setup_ADC_Dither_HighHelp = 5016,
            Window_System_Setup_ADC_Dither_LowHelp = 5017,
            Window_System_Setup_ADC_Dither_OffHelp = 5018
        }
    }
}
