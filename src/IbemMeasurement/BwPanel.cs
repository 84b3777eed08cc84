/*
 * Builds a bandwidth soft panel with resolution bandwidth, video bandwidth and filter-type keys
 * bound to data-dictionary parameters. The two bandwidth keys are enabled or disabled according to
 * the MeasMethod parameter. The constructor reads MeasMethod, creates the keys, applies the enable
 * rule once and makes resolution bandwidth the active function. ConnectEvents and DisconnectEvents
 * attach and detach that rule on MeasMethod's AfterValueChanged event.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.IbemMeasurement
{
	public class BwPanel: SoftPanelInfo
	{
		// Keys.
		IActiveFunctionSoftKeyInfo		m_rbw;
		IActiveFunctionSoftKeyInfo		m_vbw;
		IOneOfNMenuSoftKeyInfo		m_filterTypeButton;
		/// <summary>
		/// Cached for event subscription; the handler reads MeasMethod again through SafeGet.
		/// </summary>
		IEnumParameter				m_measMethod;

		public BwPanel(IDataDictionary dd) : base(dd)
		{

			// m_measMethod must be set here before ConnectEvents subscribes to it.
			InitializeObjests();
			//create and add filter shape key
			InitializeKeys();

			// Set the default active function key.
			MeasMethodChanged(this,null);
			// The call above has already replaced the disabled state the keys were created with,
			// using the current MeasMethod.
			ActiveFunction = m_rbw;
			
			Name	= "BwPanel";
			Title	= SoftpanelResources.BandWidth;
			HelpContext	= 42606;
		}

		private void InitializeObjests()
		{
			m_measMethod = _dataDictionary["MeasMethod"] as IEnumParameter; ;
		}

		private void InitializeKeys()
		{
			m_rbw = SoftKeyInfoFactory.CreateInstance(m_rbw);
			m_rbw.ButtonStyle = ActiveFunctionStyle.Value;
			m_rbw.HelpContext = 42607;
			m_rbw.LabelText1 = SoftpanelResources.ResBw;
			m_rbw.Position = 0;

            m_rbw.UserEnabled = true;
            // Created disabled; MeasMethodChanged sets the real state.
            m_rbw.Enabled = false;
            m_rbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Resolution Band Width");
			m_rbw.ApplyProperties();
			this.Add(m_rbw);

			m_vbw = SoftKeyInfoFactory.CreateInstance(m_vbw);
			m_vbw.ButtonStyle = ActiveFunctionStyle.Value;
			m_vbw.HelpContext = 42608;
			m_vbw.LabelText1 = SoftpanelResources.VideoBw;
			m_vbw.Position =1;

			m_vbw.UserEnabled = true;
			m_vbw.Enabled = false;
            m_vbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Video Bandwidth");
			m_vbw.ApplyProperties();
			this.Add(m_vbw);
		
			m_filterTypeButton = SoftKeyInfoFactory.CreateInstance(m_filterTypeButton);
			m_filterTypeButton.Name = "filterTypeButton ";
			m_filterTypeButton.ButtonStyle = OneOfNBranchStyle.Long;
			m_filterTypeButton.LabelText1 = "Filter Type";
			m_filterTypeButton.HelpContext = 42609;
			m_filterTypeButton.Position = 4;
			m_filterTypeButton.AutoReturn = 1;
            // Bound to the bandwidth shape enum with two choices; Gaussian also carries the extra
            // label "(Normal)".
            m_filterTypeButton.Param = _dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
			m_filterTypeButton.Add(FilterType.Gaussian, "Gaussian", "(Normal)", 42610);
			m_filterTypeButton.Add(FilterType.Flattop, 42611);
			m_filterTypeButton.ApplyProperties();
			this.Add(m_filterTypeButton);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents ();
			m_measMethod.AfterValueChanged += new EventHandler(MeasMethodChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents ();
			// A new delegate for the same target and method compares equal, so this removes the
			// handler added in ConnectEvents.
			m_measMethod.AfterValueChanged -= new EventHandler(MeasMethodChanged);
		}

		private void MeasMethodChanged(object sender, EventArgs e)
		{
			IEnumParameter	enumParam = (IEnumParameter)_dataDictionary.SafeGet("MeasMethod");

			// Ibwa disables both bandwidth keys, and every other method enables them. The cast
			// above throws if the entry is not an IEnumParameter.
			if ((BluetoothEnums.MeasureMethod)enumParam.Value == BluetoothEnums.MeasureMethod.Ibwa)
			{
				m_vbw.Enabled = false;
				m_rbw.Enabled = false;
			}
			else
			{
				m_vbw.Enabled = true;
				m_rbw.Enabled = true;
			}
		}
	}
}
