/*
 * Binds the four reverse-link X-scale softkeys to the SymbolPower1 scale parameters and gives them
 * their help IDs, all at construction time.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    class RlXScaleQuadViewPanelInfo : RLCdp1xevXScalePanelInfo
    {

        // CONSTRUCTORS
        public RlXScaleQuadViewPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The base constructor runs first and must already have created these softkeys and the
            // m_xScale parameter fields.
            RefValue.SelectedDataParameter = m_xScaleRefSymbolPower1;
            ScalePerDiv.SelectedDataParameter = m_xScaleDivSymbolPower1;
            RefPosition.SelectedEnumParameter = m_xScaleRefPosSymbolPower1;
            AutoScaling.SelectedBooleanParameter = m_xScaleAutoSymbolPower1;

            // These help contexts overwrite any that the base constructor set.
            RefValue.HelpContext = (int)HelpIdEnums.RLXScale_RefValue_GraphView__SymbolPower_VS_Time_ABS_BITS;
            ScalePerDiv.HelpContext = (int)HelpIdEnums.RLXScale_ScalePerDiv_GraphView__SymbolPower_VS_Time_ABS_BITS;
            RefPosition.HelpContext = (int)HelpIdEnums.RLXScale_RefPos_GraphView__SymbolPower_VS_Time_ABS_BITS;
            AutoScaling.HelpContext = (int)HelpIdEnums.RLXScale_AutoScaling_GraphView__SymbolEVM_VS_Time;
        }
    }
}
