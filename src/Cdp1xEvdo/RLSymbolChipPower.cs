/*
 * Builds a view-settings soft panel holding one On/Off rotary key bound to the
 * chip-power-composite boolean parameter from the data dictionary. The key is placed at slot 1,
 * and the panel's name and title are taken from the ViewSetting resource string.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System.Resources;
    using System.Reflection;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstConfDisplay;
    using System.Windows.Forms;
    using System.Data;
    using Agilent.SA.Types;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;

    using Agilent.SA.InstInterfaces;
    public class RLSymbolChipPower : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_ChipPowerComposite = null;
        ResourceManager _res;

        public RLSymbolChipPower(IDataDictionary data)                  : base(data)
        {
            InitializePanel();
        }

        private void InitializePanel()
        {
            // Created first in InitializePanel because every label, name and title set below reads
            // from it.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                Assembly.GetExecutingAssembly());

            m_ChipPowerComposite = SoftKeyInfoFactory.CreateInstance(m_ChipPowerComposite);

            m_ChipPowerComposite.SetMultilineLabels(_res.GetString("CompositeChipPower"));
            m_ChipPowerComposite.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(RLNameStringDisplay.ChipPowerComposite);

            // The element values true and false pair with the On and Off labels, in that order,
            // against the bound boolean parameter.
            m_ChipPowerComposite.AddElement(ResourceCatalog.SoftpanelResources.On, true);
            m_ChipPowerComposite.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            m_ChipPowerComposite.HelpContext = 28442;
            m_ChipPowerComposite.Position = 1;
            this.Add(m_ChipPowerComposite);

            this.Name = _res.GetString("ViewSetting");
            this.Title = _res.GetString("ViewSetting");
        }
    }
}
