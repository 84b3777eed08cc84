/*
 * Builds the SymEVM compensation soft panel with two rotary keys: frequency at position 0 and
 * phase at position 1. Each key is tied to a Boolean parameter from the data dictionary, with On
 * mapped to true and Off to false. Its strings come from the same Cdma1xev_PanelInfo resource set
 * as the other panels. All setup happens in the constructor, and nothing reacts to later parameter
 * changes.
 */
using System.Text;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// SymEVM Compensation Soft Panel
    /// </summary>
    public class SymEvmCompensationPanelInfo : SoftPanelInfo
    {
        #region member variables
		
		// Button IDs
        protected IRotarySoftKeyInfo m_PhaseCompensation;
        protected IRotarySoftKeyInfo m_FreqCompensation;
        
        #endregion

        #region Construction

        /// <summary>
        /// Only read inside the constructor.
        /// </summary>
        ResourceManager _res;
        public SymEvmCompensationPanelInfo(IDataDictionary dict) : base(dict)
        {
			// Find our executing assembly, and get the file we need to retrieve strings from
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			// Initialize the panel's properties
            Name = _res.GetString("SymEVMComp");
            Title = _res.GetString("SymEVMComp");
            HelpContext = 28471;

			// Initialize Buttons
            //FreqCompensation
            m_FreqCompensation = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_FreqCompensation);
            m_FreqCompensation.SetMultilineLabels(_res.GetString("FrequencyCompensation"));
            // ButtonStyle is left as created here, whereas the Boolean keys on the predefined
            // panels set RotaryStyle.Boolean explicitly.
            m_FreqCompensation.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.FreqCompensation);
            m_FreqCompensation.AddElement(SoftpanelResources.On, true);
            m_FreqCompensation.AddElement(SoftpanelResources.Off, false);
            m_FreqCompensation.HelpContext = 28472;
            m_FreqCompensation.Position = 0;
            Add(m_FreqCompensation);

            //PhaseCompensation
            m_PhaseCompensation = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PhaseCompensation);
            // The label is a resource key looked up by exact name, and a missing key gives a null
            // string.
            m_PhaseCompensation.SetMultilineLabels(_res.GetString("PhaseCompensation"));
            m_PhaseCompensation.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.PhaseCompensation);
            m_PhaseCompensation.AddElement(SoftpanelResources.On, true);
            m_PhaseCompensation.AddElement(SoftpanelResources.Off, false);
            m_PhaseCompensation.HelpContext = 28572;
            // Added after the frequency key and placed after it, so Add order and Position agree
            // on this panel.
            m_PhaseCompensation.Position = 1;
            Add(m_PhaseCompensation);
        }
        #endregion
	}
}
