/*
 * Builds the PLCH settings softkey panel, which has a graphic rotary bound to the "PLCHType" enum
 * parameter (SLCH or CLCH) and an integer key bound to "SLCH Number". Its strings come from the
 * main setup panel's resource set. Whenever the panel becomes the active context, the index key is
 * enabled for SLCH and disabled for CLCH. The rotary's click handler also toggles the index key
 * and either makes it the current active function or clears that function.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	class EVMMeasSetupPLCHPanelInfo : SoftPanelInfo
	{
		IDataDictionary m_data;
		protected IRotarySoftKeyInfo m_PLCHType;
		protected IActiveFunctionSoftKeyInfo m_SLCHindex;
		public EVMMeasSetupPLCHPanelInfo(IDataDictionary data) : base(data)
		{
			m_data = data;
			InitializeComponent();
		}

		protected void InitializeComponent()
		{
			this.HelpContext = 40150;
			ResourceManager res = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

			m_PLCHType = SoftKeyInfoFactory.CreateInstance(m_PLCHType);
			m_SLCHindex = SoftKeyInfoFactory.CreateInstance(m_SLCHindex);

			m_PLCHType.SetPropertiesFromResource("EVMMeasSetup.PLCHType.", res);
			m_SLCHindex.SetPropertiesFromResource("EVMMeasSetup.SLCHindex.", res);

			m_PLCHType.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Graphic;
			m_PLCHType.AddElement("SLCH", enumPLCHType.SLCH);
			m_PLCHType.AddElement("CLCH", enumPLCHType.CLCH);
			m_PLCHType.UserEnabled = true;
			m_PLCHType.Enabled = true;
			m_PLCHType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PLCHType");
			m_PLCHType.Click += new EventHandler(OnPLCHTypePressed);
			m_PLCHType.Position = 0;
			m_PLCHType.HelpContext = 40151;

			m_SLCHindex.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Integer;
			m_SLCHindex.UserEnabled = true;
			m_SLCHindex.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SLCH Number");
			m_SLCHindex.Position = 1;
			m_SLCHindex.HelpContext = 40152;

			this.Add(m_PLCHType);
			this.Add(m_SLCHindex);
			this.Title = res.GetString("EVMMeasSetupPLCHSettingsPanel.Title");
			this.Name = "EVMMeasSetupPLCHPanelInfo";
			this.ActiveContext += new EventHandler(OnActiveContext);

			// set the panel's default active function to the SLCH index control if PLCH Type is SLCH 
			if (m_SLCHindex != null && _dataDictionary.SafeGet<IEnumParameter>("PLCHType").Value.Equals(enumPLCHType.SLCH))
				this.ActiveFunction = m_SLCHindex;
		}


		#region Callback methods invoked by the Main Soft Panel buttons for parameter updates

		/// <summary>
		/// Informs SoftKey about data context change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveContext(object sender, EventArgs e)
		{
			PLCHType_ValueChanged();
		}

		/// <summary>
		/// Informs Soft key about data parameter change
		/// </summary>
		private void PLCHType_ValueChanged()
		{
			IEnumParameter ParameterType = _dataDictionary.SafeGet<IEnumParameter>("PLCHType");
			// Only CLCH disables the index key; any other value, SLCH included, enables it.
			if (ParameterType.Value.Equals(enumPLCHType.CLCH))  // CLCH
			{
				this.m_SLCHindex.Enabled = false;
			}
			else                                                // SLCH
			{
				this.m_SLCHindex.Enabled = true;
			}
		}

		/// <summary>
		/// PLCH type Callback
		/// </summary>
		/// <param name="sender">Sender of the event</param>
		/// <param name="e">An EventArgs class</param>
		private void OnPLCHTypePressed(object sender, EventArgs e)
		{
			// This reads the parameter value at the moment the click is handled and sets both the
			// key's enabled state and the panel's current active function from it.
			IEnumParameter ParameterType = _dataDictionary.SafeGet<IEnumParameter>("PLCHType");
			if (ParameterType.Value.Equals(enumPLCHType.SLCH))  // SLCH
			{
				this.m_SLCHindex.Enabled = false;
				this.SoftPanel.CurrentActiveFunction = null;
			}
			else
			{
				this.m_SLCHindex.Enabled = true;
				this.SoftPanel.CurrentActiveFunction = m_SLCHindex.SoftKey as Agilent.SA.AppCommon.ActiveFunctionButton;
			}
		}
		#endregion
	}
	
	
}
