/*
 * Builds the time slot settings panel, with integer keys for "Time Slot Start" and "Time Slot Len"
 * and a graphic branch bound to "ModType" that opens the modulation type panel. The start key is
 * the default active function. On each activation the "TriggerSource" parameter decides the key
 * states: free-run disables both integer keys and clears the active function, and any other source
 * enables them.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	/// <summary>
	/// Implements EVM meas setup time slot settings panel
	/// </summary>
	public class EVMMeasSetupTimeSlotPanelInfo : SoftPanelInfo
	{
		IDataDictionary m_data;
		protected IActiveFunctionSoftKeyInfo m_TimeSlotStart;
		protected IActiveFunctionSoftKeyInfo m_TimeSlotLen;
		protected IOneOfNBranchSoftKeyInfo m_ModType;
		
		public EVMMeasSetupTimeSlotPanelInfo(IDataDictionary data)
			: base(data)
		{
			m_data = data;
			InitializeComponent();
		}

		protected void InitializeComponent()
		{
			this.HelpContext = 40153;
			ResourceManager res = new ResourceManager(typeof(EVMMeasSetupPanelInfo));
			
			m_TimeSlotStart = SoftKeyInfoFactory.CreateInstance(m_TimeSlotStart);
			m_TimeSlotLen = SoftKeyInfoFactory.CreateInstance(m_TimeSlotLen);
			m_ModType = SoftKeyInfoFactory.CreateInstance(m_ModType);

			m_TimeSlotStart.SetPropertiesFromResource("EVMMeasSetup.TimeSlotStart.", res);
			m_TimeSlotLen.SetPropertiesFromResource("EVMMeasSetup.TimeSlotLen.", res);
			m_ModType.SetPropertiesFromResource("EVMMeasSetup.ModType.", res);

			m_TimeSlotStart.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Integer;
			m_TimeSlotStart.UserEnabled = true;
			m_TimeSlotStart.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Time Slot Start");
			m_TimeSlotStart.Position = 0;
			m_TimeSlotStart.HelpContext = 40154;

			m_TimeSlotLen.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Integer;
			m_TimeSlotLen.UserEnabled = true;
			m_TimeSlotLen.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Time Slot Len");
			m_TimeSlotLen.Position = 1;
			m_TimeSlotLen.HelpContext = 40155;

			m_ModType.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Graphic;
			m_ModType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("ModType");
			// set up rpm menu for Mod Type
			m_ModType.BranchContext = new SoftPanelActivationInfo(typeof(ModTypePanelInfo));

			m_ModType.Position = 2;
			m_ModType.HelpContext = 40156;

			this.Add(m_TimeSlotStart);
			this.Add(m_TimeSlotLen);
			this.Add(m_ModType);
			this.Title = res.GetString("EVMMeasSetupTimeSlotPanel.Title");
			this.Name = "EVMMeasSetupTimeSlotPanelInfo"; 
			if (m_TimeSlotStart != null)
				this.ActiveFunction = m_TimeSlotStart;
			this.ActiveContext += new EventHandler(OnActiveContext);
		}

		/// <summary>
		/// Enable or disable time slot settings based on trigger source
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveContext(object sender, EventArgs e)
		{
			IEnumParameter ParameterType = _dataDictionary.SafeGet<IEnumParameter>("TriggerSource");
			if (ParameterType.Value.Equals(TriggerSource.FreeRun))  // Free Run
			{
				m_TimeSlotStart.Enabled = false;
				m_TimeSlotLen.Enabled = false;
				this.SoftPanel.CurrentActiveFunction = null;
			}
			else
			{
				m_TimeSlotStart.Enabled = true;
				m_TimeSlotLen.Enabled = true;
				// The start key is restored as the active function only when none is set, for
				// example after a free-run activation cleared it; an existing choice is kept.
				if (this.SoftPanel.CurrentActiveFunction == null)  // in case we come from the Measurement panel 
					this.SoftPanel.CurrentActiveFunction = m_TimeSlotStart.SoftKey as Agilent.SA.AppCommon.ActiveFunctionButton;
			}
		}
	}
	
			
}
