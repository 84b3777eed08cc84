/*
 * Binds the four X-scale softkeys to the chip power scale parameters and gives them their help
 * IDs, all at construction time.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    class XScaleChipPowerPanelInfo : Cdp1xevXScalePanelInfo
    {

        // CONSTRUCTORS
        public XScaleChipPowerPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The base constructor runs first and must already have created these softkeys and
            // parameter fields.
            RefValue.SelectedDataParameter = m_xScaleRefChipPower;
            ScalePerDiv.SelectedDataParameter = m_xScaleDivChipPower;
            RefPosition.SelectedEnumParameter = m_xScaleRefPosChipPower;
            AutoScaling.SelectedBooleanParameter = m_xScaleAutoChipPower;

            // These help contexts overwrite any that the base constructor set.
            RefValue.HelpContext = (int)HelpIdEnums.XScaleChipPower_RefValue;
            ScalePerDiv.HelpContext = (int)HelpIdEnums.XScaleChipPower_Div;
            RefPosition.HelpContext = (int)HelpIdEnums.XScaleChipPower_RefPosition;
            AutoScaling.HelpContext = (int)HelpIdEnums.XScaleChipPower_AutoScaling;
        }
    }
}
