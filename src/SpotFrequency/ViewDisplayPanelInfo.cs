/*
 * View panel for spot frequency with Graphical and Numerical one-of-N keys bound to the ViewSelect
 * enum parameter. The constructor fetches the parameter and then builds the keys.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Common;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.SpotFrequency
{
    // define ViewDisplayPanelInfo class for SpotFrequency
    internal class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_graphicalButton;
        private IOneOfNSelectionSoftKeyInfo m_numericalButton;
        private Keysight.SA.Data.IEnumParameter _viewSelect;

        public ViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer view) : base(data, view)
        {
            // Fetched before AddKeys, which binds the key list to it.
            _viewSelect = data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.ViewSelect);

            AddKeys();
        }

        private void AddKeys()
        {
            HelpContext = 19527;
            // The blank key takes the first slot, so Graphical and Numerical follow it.
            AddBlankKey();

            // Add "Graphical"
            m_graphicalButton = AddOneOfnSelectionKey(ImmediateActionStyle.SoftKey, "Graphical");
            // ButtonData is the ViewSelect value this key stands for within the bound list.
            m_graphicalButton.ButtonData = ViewSelect.Graphical;
            m_graphicalButton.HelpContext = 19536;

            // Add "Numerical"
            m_numericalButton = AddOneOfnSelectionKey(ImmediateActionStyle.SoftKey, "Numerical");
            m_numericalButton.ButtonData = ViewSelect.Numerical;
            m_numericalButton.HelpContext = 19537;

            // Bind the OneOfN list to the parameter
            OneOfNInfoList measType = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_graphicalButton, m_numericalButton });
            measType.BindParameter = _viewSelect;
            OneOfNInfoListCollection.Add(measType);
        }
    }
}
