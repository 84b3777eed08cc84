// Stand-in for the host's soft panel help topics.
namespace Agilent.SA.Measurements.LTE.Enum {
    public enum SoftPanelHelpTopics {
        Amplitude_Scale_Auto_Scale__Y,
        Amplitude_Scale_Copy_Y_Scale,
        Amplitude_Scale_Log_Ratio,
        Amplitude_Scale_Ref_Position,
        Amplitude_Scale_Ref_Value,
        Amplitude_Scale_Ref_to_Range,
        Amplitude_Scale_Reference_Line,
        Amplitude_Scale_Scale_per_Div_for_EVM,
        Amplitude_Scale_Select_Trace,
        Amplitude_Scale_Vector_Horiz_Center,
        Amplitude_Scale_Y_Scale,
        Amplitude_Scale_Y_Unit_Preference,
    }
}
