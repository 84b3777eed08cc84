/*
 * Binds the four reverse-link X-scale softkeys to the phase error scale parameters and gives them
 * their help IDs, all at construction time.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    class RlXScalePhaseErrorPanelInfo : RLCdp1xevXScalePanelInfo
    {

        // CONSTRUCTORS
        public RlXScalePhaseErrorPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The base constructor runs first and must already have created these softkeys and
            // parameter fields.
            RefValue.SelectedDataParameter = m_xScaleRefPhaseError;
            ScalePerDiv.SelectedDataParameter = m_xScaleDivPhaseError;
            RefPosition.SelectedEnumParameter = m_xScaleRefPosPhaseError;
            AutoScaling.SelectedBooleanParameter = m_xScaleAutoPhaseError;

            // These help contexts overwrite any that the base constructor set.
            RefValue.HelpContext = (int)HelpIdEnums.RLXScale_RefValue_GraphView__PhaseError_VS_Time;
            ScalePerDiv.HelpContext = (int)HelpIdEnums.RLXScale_ScalePerDiv_GraphView__PhaseError_VS_Time;
            RefPosition.HelpContext = (int)HelpIdEnums.RLXScale_RefPos_GraphView__PhaseError_VS_Time;
            AutoScaling.HelpContext = (int)HelpIdEnums.RLXScale_AutoScaling_GraphView__PhaseError_VS_Time;
        }
    }
}
