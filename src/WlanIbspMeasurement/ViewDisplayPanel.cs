/*
 * Builds the View/Display panel. A branch key opens the display panel, and two one-of-N keys
 * choose between the RF envelope and RF spectrum views through the ViewSelect parameter. The
 * constructor reads the MeasMethod parameter, builds the keys, runs MeasMethodChanged once, and
 * then groups the two view keys into one list bound to ViewSelect. While events are connected,
 * each change to MeasMethod runs MeasMethodChanged again, and that handler disables the envelope
 * key.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.IbspMeasurement;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	public class ViewDisplayPanel : SoftPanelInfo
	{
		private IBranchSoftKeyInfo m_Display;

		private IOneOfNSelectionSoftKeyInfo m_RFEnvelope;

		private IOneOfNSelectionSoftKeyInfo m_RfSpectrum;

		private IEnumParameter m_measMethod;

		private MeasurementViewContainer m_viewContainer;

		public ViewDisplayPanel(IDataDictionary dd, object[] args)
			: base(dd, args)
		{
			// args itself must be non-null. A null first element just leaves m_viewContainer null,
			// and the as-cast also gives null for an object that is not a
			// MeasurementViewContainer.
			if (args[0] != null)
			{
				m_viewContainer = (args[0] as MeasurementViewContainer);
			}
			// MeasMethod is read first because ConnectEvents subscribes to it.
			InitializeObjests();
			InitializePanel();
			MeasMethodChanged(this, null);
			// Grouping both view keys in one list bound to ViewSelect ties their ButtonData values
			// to that single parameter.
			OneOfNInfoList item = new OneOfNInfoList(new IOneOfNSelectionInfo[2] { m_RFEnvelope, m_RfSpectrum })
			{
				BindParameter = (IParameter)(_dataDictionary["ViewSelect"] as IEnumParameter)
			};
			base.OneOfNInfoListCollection.Add(item);
			base.Name = "ViewDisplayPanel";
			base.Title = SoftpanelResources.ViewDisplayTitle;
			base.HelpContext = 42370;
		}

		private void InitializeObjests()
		{
			m_measMethod = (_dataDictionary["MeasMethod"] as IEnumParameter);
		}

		private void InitializePanel()
		{
			// The display branch passes the data dictionary and the view container, which may be
			// null, as constructor arguments to DisplayPanelInfo.
			m_Display = SoftKeyInfoFactory.CreateInstance(m_Display);
			m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
			m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);
			((IBranchInfo)m_Display).BranchContext = new SoftPanelActivationInfo(typeof(DisplayPanelInfo), new object[2] { _dataDictionary, m_viewContainer });
			m_Display.ButtonStyle = BranchStyle.Standard;
			((ISoftKeyInfo)m_Display).Enabled = true;
			m_Display.LabelText1 = "Display";
			((ISoftKeyInfo)m_Display).Name = "m_Display";
			((ISoftKeyInfo)m_Display).Position = 0;
			((ISoftKeyInfo)m_Display).Visible = true;
			((ISoftKeyInfo)m_Display).HelpContext = 3440;
			((IImmediateActionSoftKeyInfo)m_RFEnvelope).ButtonStyle = ImmediateActionStyle.OneOfN;
			((ISoftKeyInfo)m_RFEnvelope).KeyState = SoftKeyStates.NotSelect;
			((IOneOfNSelectionInfo)m_RFEnvelope).ButtonData = ViewSelect.RFEnvelope;
			((IImmediateActionSoftKeyInfo)m_RFEnvelope).LabelText1 = IbspResources.RFEnvelope;
			((ISoftKeyInfo)m_RFEnvelope).Name = "m_RFEnvelope";
			((ISoftKeyInfo)m_RFEnvelope).HelpContext = 59044;
			((ISoftKeyInfo)m_RFEnvelope).UserEnabled = true;
			((ISoftKeyInfo)m_RFEnvelope).Enabled = false;
			((IImmediateActionSoftKeyInfo)m_RfSpectrum).ButtonStyle = ImmediateActionStyle.OneOfN;
			((ISoftKeyInfo)m_RfSpectrum).KeyState = SoftKeyStates.NotSelect;
			((IOneOfNSelectionInfo)m_RfSpectrum).ButtonData = ViewSelect.RfSpectrum;
			((IImmediateActionSoftKeyInfo)m_RfSpectrum).LabelText1 = IbspResources.RfSpectrum;
			((ISoftKeyInfo)m_RfSpectrum).Name = "m_RfSpectrum";
			((ISoftKeyInfo)m_RfSpectrum).HelpContext = 59045;
			// Unlike the display key at position 0, the two view keys are given no Position.
			Add((ISoftKeyInfo)m_Display);
			Add((ISoftKeyInfo)m_RFEnvelope);
			Add((ISoftKeyInfo)m_RfSpectrum);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			((IDataObject)m_measMethod).AfterValueChanged += MeasMethodChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			((IDataObject)m_measMethod).AfterValueChanged -= MeasMethodChanged;
		}

		/// <summary>
		/// Whatever the method value, the envelope key ends disabled, matching the state set when
		/// it was built.
		/// </summary>
		private void MeasMethodChanged(object sender, EventArgs e)
		{
			IEnumParameter enumParameter = (IEnumParameter)_dataDictionary.SafeGet("MeasMethod");
			((ISoftKeyInfo)m_RFEnvelope).Enabled = false;
		}
	}
}
