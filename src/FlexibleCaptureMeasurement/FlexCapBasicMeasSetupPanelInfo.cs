/*
 * Builds the basic measurement setup panel: six branch keys, each opening its own setup soft
 * panel. Each branch passes this panel's ConstructorArgs to the child panel, so each child is
 * built with the arguments this panel received. No events are subscribed, so every key state is
 * fixed when the panel is built. The EVM key's enabled state comes from a one-time licence check
 * in InitializeSoftkeys and is not re-evaluated afterwards by this code.
 */
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	internal class FlexCapBasicMeasSetupPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Supplies the localized panel title and the two-part key labels, looked up by resource
		/// key.
		/// </summary>
		private ResourceManager m_ResourceManager;
		
		// Soft Key properties; these objects provide support for the control
		// manipulated by the softkey; they hold the value and limits for
		// the control, notifiy listeners when the control changes,
		// map between remote strings and enum values, etc.

		private IBranchSoftKeyInfo m_BasicTransmitPowerSetupSoftPanel;
		/// <summary>
		/// All six fields are branch keys; none is bound to a data parameter, since each only opens
		/// another panel.
		/// </summary>
		private IBranchSoftKeyInfo m_BasicPhaseFreqErrorSetupSoftPanel;
		private IBranchSoftKeyInfo m_BasicDiscretePAvTSoftPanel;
		private IBranchSoftKeyInfo m_BasicIQDataSetupSoftPanel;
		private IBranchSoftKeyInfo m_BasicEVMSetupSoftPanel;
		private IBranchSoftKeyInfo m_BasicPSDSetupSoftPanel;
		
		/// <summary>
		/// Constructor used to create the softpanel given data dictionary
		/// which is given by the constructorArgs property of SoftPanelInfo
		/// </summary>
		/// <param name="dd"></param>
		public FlexCapBasicMeasSetupPanelInfo(IDataDictionary dd)
			: base(dd)
		{
			m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
			
			// Creates and adds the keys; nothing in this panel changes them after construction.
			InitializeSoftkeys();
			
			// Panel properties
			Name = "BasicMeasSetupPanel";
			Title = m_ResourceManager.GetString("BasicMeas");

			// Assigned after InitializeSoftkeys, which sets the same value, so this assignment is
			// the one that stands.
			HelpContext = 35150; 

		}
		
		/// <summary>
		/// Create the soft keys for the panel
		/// </summary>
		private void InitializeSoftkeys()
		{

			// Transmit Power Setup Panel (constructorArgs)
			m_BasicTransmitPowerSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicTransmitPowerSetupSoftPanel);
			// LabelText1 and LabelText2 give the key's two label parts.
			m_BasicTransmitPowerSetupSoftPanel.ButtonStyle = BranchStyle.TextValue;
			m_BasicTransmitPowerSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicTransmit");
			m_BasicTransmitPowerSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("PowerSetup");
			((IBranchInfo)m_BasicTransmitPowerSetupSoftPanel).BranchContext = new SoftPanelActivationInfo(typeof (BasicTransmitPowerSoftPanelInfo), ConstructorArgs);
			((ISoftKeyInfo)m_BasicTransmitPowerSetupSoftPanel).Position = 0;
			((ISoftKeyInfo)m_BasicTransmitPowerSetupSoftPanel).HelpContext = 35151; 
			// Positions 0 to 5 place the six keys in order on one page.
			base.Add(m_BasicTransmitPowerSetupSoftPanel as ISoftKeyInfo);

			// Phase Freq Error Setup Panel
			m_BasicPhaseFreqErrorSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicPhaseFreqErrorSetupSoftPanel);
			m_BasicPhaseFreqErrorSetupSoftPanel.ButtonStyle = BranchStyle.TextValue;
			m_BasicPhaseFreqErrorSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicPhaseFreq"); 
			m_BasicPhaseFreqErrorSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("ErrorSetup"); 
			((IBranchInfo)m_BasicPhaseFreqErrorSetupSoftPanel).BranchContext = new SoftPanelActivationInfo(typeof (BasicPhaseFreqErrorSoftPanelInfo), ConstructorArgs);
			((ISoftKeyInfo)m_BasicPhaseFreqErrorSetupSoftPanel).Position = 1;
			((ISoftKeyInfo)m_BasicPhaseFreqErrorSetupSoftPanel).HelpContext = 35189; 				
			base.Add(m_BasicPhaseFreqErrorSetupSoftPanel as ISoftKeyInfo);

			// Discrete power-versus-time setup branch, built the same way as the others and given
			// help context 35279.
			m_BasicDiscretePAvTSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicDiscretePAvTSoftPanel);
			m_BasicDiscretePAvTSoftPanel.ButtonStyle = BranchStyle.TextValue;
			m_BasicDiscretePAvTSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicDiscrete"); 
			m_BasicDiscretePAvTSoftPanel.LabelText2 = m_ResourceManager.GetString("PAvTSetup");  
			((IBranchInfo)m_BasicDiscretePAvTSoftPanel).BranchContext = new SoftPanelActivationInfo(typeof (BasicDiscretePAvTSoftPanelInfo), ConstructorArgs);
			((ISoftKeyInfo)m_BasicDiscretePAvTSoftPanel).Position = 2;
			((ISoftKeyInfo)m_BasicDiscretePAvTSoftPanel).HelpContext = 35279;
			base.Add(m_BasicDiscretePAvTSoftPanel as ISoftKeyInfo);

			// IQ data setup branch, placed in slot 3.
			m_BasicIQDataSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicIQDataSetupSoftPanel);
			m_BasicIQDataSetupSoftPanel.ButtonStyle = BranchStyle.TextValue;
			m_BasicIQDataSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicIQ"); 
			m_BasicIQDataSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("DataSetup"); 
			((IBranchInfo)m_BasicIQDataSetupSoftPanel).BranchContext = new SoftPanelActivationInfo(typeof (BasicIQDataSoftPanelInfo), ConstructorArgs);
			((ISoftKeyInfo)m_BasicIQDataSetupSoftPanel).Position = 3;
			((ISoftKeyInfo)m_BasicIQDataSetupSoftPanel).HelpContext = 35179; 
			base.Add(m_BasicIQDataSetupSoftPanel as ISoftKeyInfo);

			// EVM Setup Panel
			m_BasicEVMSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicEVMSetupSoftPanel);
			// This is the only key whose enabled state is set from a condition.
			m_BasicEVMSetupSoftPanel.ButtonStyle = BranchStyle.TextValue;
			m_BasicEVMSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicEvm"); 
			m_BasicEVMSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("Setup"); 
			((IBranchInfo)m_BasicEVMSetupSoftPanel).BranchContext = new SoftPanelActivationInfo(typeof (BasicEVMSoftPanelInfo), ConstructorArgs);
			((ISoftKeyInfo)m_BasicEVMSetupSoftPanel).UserEnabled = true;
			((ISoftKeyInfo)m_BasicEVMSetupSoftPanel).Enabled = FlexCapCommonFunctions.isSeqAnZigBeeLicensed() || FlexCapCommonFunctions.isSeqAnZWaveLicensed();
			((ISoftKeyInfo)m_BasicEVMSetupSoftPanel).Position = 4;
			((ISoftKeyInfo)m_BasicEVMSetupSoftPanel).HelpContext = 10000;
			// Added with UserEnabled true, but Enabled is true only if the ZigBee or Z-Wave
			// licence check passed when the keys were built.
			base.Add(m_BasicEVMSetupSoftPanel as ISoftKeyInfo);

			// PSD Setup Panel
			m_BasicPSDSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicPSDSetupSoftPanel);
			// No Enabled or UserEnabled value is set here, so this key keeps the defaults
			// CreateInstance gives it.
			m_BasicPSDSetupSoftPanel.ButtonStyle = BranchStyle.TextValue;
			m_BasicPSDSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicPsd"); 
			m_BasicPSDSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("Setup");
			((IBranchInfo)m_BasicPSDSetupSoftPanel).BranchContext = new SoftPanelActivationInfo(typeof (BasicPSDSoftPanelInfo), ConstructorArgs);
			((ISoftKeyInfo)m_BasicPSDSetupSoftPanel).Position = 5;
			((ISoftKeyInfo)m_BasicPSDSetupSoftPanel).HelpContext = 10000;
			// Shares help context 10000 with the EVM key, so both open the same help topic.
			base.Add(m_BasicPSDSetupSoftPanel as ISoftKeyInfo);
			
			// Help context of the panel
			HelpContext = 35150;
		}		
	}
}
