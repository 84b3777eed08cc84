/*
 * Builds the Sub01 predefined soft panel, with all work done once in the constructor. It loads
 * display strings from the Cdma1xev_PanelInfo resource set, names the panel and creates four
 * rotary keys in Boolean style. Each key is tied to a Boolean parameter fetched from the data
 * dictionary and offers the same two elements, On paired with true and Off with false. Each key is
 * handed to the panel through Add. There are no event handlers, so nothing here reacts to later
 * parameter changes.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Sub01 predefine shortcut
    /// </summary>
    public class Sub01PredefinedActivePanelInfo : SoftPanelInfo
    {
        #region member variables
		
		// Button IDs
        protected IRotarySoftKeyInfo m_ACKChan;
        protected IRotarySoftKeyInfo m_PilotRRIChan;
        protected IRotarySoftKeyInfo m_DataChan;
        protected IRotarySoftKeyInfo m_DRCChan;
        
        #endregion

        #region Construction

        /// <summary>
        /// Only read inside the constructor. Every label and supplemental text on this panel comes
        /// from it.
        /// </summary>
        ResourceManager _res;

		public Sub01PredefinedActivePanelInfo(IDataDictionary dict) : base(dict)
        {
			// Find our executing assembly, and get the file we need to retrieve strings from
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			// Initialize the panel's properties
            Name = _res.GetString("Predefined");
            Title = _res.GetString("Predefined");
            HelpContext = 28571;

			// Initialize Buttons
            //PilotRRIChan
            m_PilotRRIChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PilotRRIChan);
            // Labels and supplemental texts are resource keys looked up by exact name.
            // ResourceManager.GetString returns null for a key that is not in the resource set.
            m_PilotRRIChan.SetMultilineLabels(_res.GetString("PilotRRIChan"));
            m_PilotRRIChan.SetMultilineSupplemental(_res.GetString("W160ISupp"));
            m_PilotRRIChan.ButtonStyle = RotaryStyle.Boolean;
            // Only this key's parameter is named through ParameterNames. The other three use
            // string literals, which must match the names registered in the dictionary character
            // for character.
            m_PilotRRIChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.PilotRRIChan);
            // The element order pairs the On label with true and the Off label with false. Every
            // Boolean key in these panels repeats the same pair.
            m_PilotRRIChan.AddElement(SoftpanelResources.On, true);
            m_PilotRRIChan.AddElement(SoftpanelResources.Off, false);
            m_PilotRRIChan.HelpContext = 28459;
            m_PilotRRIChan.Position = 0;
            Add(m_PilotRRIChan);

            //ACKChan
            m_ACKChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_ACKChan);
            m_ACKChan.SetMultilineLabels(_res.GetString("ACKChan"));
            m_ACKChan.SetMultilineSupplemental(_res.GetString("W84ISupp"));
            m_ACKChan.ButtonStyle = RotaryStyle.Boolean;
            m_ACKChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sub01ACKChan");
            m_ACKChan.AddElement(SoftpanelResources.On, true);
            m_ACKChan.AddElement(SoftpanelResources.Off, false);
            m_ACKChan.HelpContext = 28461;
            // Add order and Position differ here: the keys are added as PilotRRI, ACK, DRC, Data
            // but carry Positions 0, 2, 1, 3. Reordering the statements does not change where a
            // key is placed; its Position value must be edited.
            m_ACKChan.Position = 2;
            Add(m_ACKChan);

            //DRCChan
            m_DRCChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_DRCChan);
            m_DRCChan.SetMultilineLabels(_res.GetString("DRCChan"));
            m_DRCChan.SetMultilineSupplemental(_res.GetString("W168QSupp"));
            m_DRCChan.ButtonStyle = RotaryStyle.Boolean;
            m_DRCChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sub01DRCChan");
            m_DRCChan.AddElement(SoftpanelResources.On, true);
            m_DRCChan.AddElement(SoftpanelResources.Off, false);
            m_DRCChan.HelpContext = 28460;
            m_DRCChan.Position = 1;
            Add(m_DRCChan);

            //DataChan
            m_DataChan = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_DataChan);
            m_DataChan.SetMultilineLabels(_res.GetString("DataChan"));
            m_DataChan.SetMultilineSupplemental(_res.GetString("W42QSupp"));
            m_DataChan.ButtonStyle = RotaryStyle.Boolean;
            m_DataChan.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sub01DataChan");
            m_DataChan.AddElement(SoftpanelResources.On, true);
            m_DataChan.AddElement(SoftpanelResources.Off, false);
            m_DataChan.HelpContext = 28462;
            m_DataChan.Position = 3;
            Add(m_DataChan);
        }
        #endregion
	}
}
