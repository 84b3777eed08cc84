/*
 * Binds the four reverse-link X-scale softkeys to the Symbol EVM scale parameters and gives them
 * their help IDs, all at construction time.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    class RlXScaleEvmPanelInfo : RLCdp1xevXScalePanelInfo
    {

        // CONSTRUCTORS
        public RlXScaleEvmPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The base constructor runs first and must already have created these softkeys and
            // parameter fields.
            RefValue.SelectedDataParameter = m_xScaleRefSymbolEvm;
            ScalePerDiv.SelectedDataParameter = m_xScaleDivSymbolEvm;
            RefPosition.SelectedEnumParameter = m_xScaleRefPosSymbolEvm;
            AutoScaling.SelectedBooleanParameter = m_xScaleAutoSymbolEvm;

            // These help contexts overwrite any that the base constructor set.
            RefValue.HelpContext = (int)HelpIdEnums.RLXScale_RefValue_GraphView__SymbolEVM_VS_Time;
            ScalePerDiv.HelpContext = (int)HelpIdEnums.RLXScale_ScalePerDiv_GraphView__SymbolEVM_VS_Time;
            RefPosition.HelpContext = (int)HelpIdEnums.RLXScale_RefPos_GraphView__SymbolEVM_VS_Time;
            AutoScaling.HelpContext = (int)HelpIdEnums.RLXScale_AutoScaling_GraphView__SymbolEVM_VS_Time;
        }
    }
}
