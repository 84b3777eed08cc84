/*
 * Binds the four X-scale softkeys to the SlotPower2 scale parameters and gives them their help
 * IDs, all at construction time.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    class XScaleSlotPower2PanelInfo :   Cdp1xevXScalePanelInfo
    {

        // CONSTRUCTORS
        public XScaleSlotPower2PanelInfo(IDataDictionary data)
            : base(data)
        {
            // The base constructor runs first and must already have created these softkeys and
            // parameter fields.
            RefValue.SelectedDataParameter = m_xScaleRefSlotPower2;
            ScalePerDiv.SelectedDataParameter = m_xScaleDivSlotPower2;
            RefPosition.SelectedEnumParameter = m_xScaleRefPosSlotPower2;
            AutoScaling.SelectedBooleanParameter = m_xScaleAutoSlotPower2;

            // These help contexts overwrite any that the base constructor set.
            RefValue.HelpContext = (int)HelpIdEnums.XScaleSlotPower2_RefValue;
            ScalePerDiv.HelpContext = (int)HelpIdEnums.XScaleSlotPower2_Div;
            RefPosition.HelpContext = (int)HelpIdEnums.XScaleSlotPower2_RefPosition;
            AutoScaling.HelpContext = (int)HelpIdEnums.XScaleSlotPower2_AutoScaling;
        }   
    }
}
