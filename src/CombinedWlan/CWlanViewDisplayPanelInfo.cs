/*
 * Extends the generic view-display panel with view keys for the combined-WLAN measurement. Each
 * key carries a ViewSelect value as its ButtonData. The constructor groups the keys into a
 * one-of-N list bound to the "View Selection" enum parameter and registers that list with the
 * panel. The keys must exist before the list is built, so InitializePanelCWlan runs first and
 * HelpContext is set after the base constructor.
 */
using Keysight.SA;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCommon.Data;
using Agilent.SA.Application.SwitchService;
using Agilent.SA.Utils;
using Agilent.SA.FrameworkPresentation.Application.Switching;
using System.Collections.Generic;
using Keysight.SA.Graph.DrawEngine;
using KS = Keysight.SA;
using Logger = Agilent.SA.Utils.Logger;



namespace Agilent.SA.Measurements.CombinedWlan
{
	public class CWlanViewDisplayPanelInfo : ViewDisplayPanelInfo
	{

		#region Fields
		IOneOfNSelectionSoftKeyInfo m_RFEnvelope;
		IOneOfNSelectionSoftKeyInfo m_PowerResult;
		IOneOfNSelectionSoftKeyInfo m_DemodResult;
		IOneOfNSelectionSoftKeyInfo m_ParamList;
		
		#endregion

		#region Constructor
		/// <summary>
		/// CWlanViewDisplayPanelInfo constructor
		/// </summary>
		/// <param name="dic">data dictionary</param>
		public CWlanViewDisplayPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// Must run before the list below is built, because the list captures the key instances
			// created here.
			InitializePanelCWlan();
			OneOfNInfoList viewInfo = new OneOfNInfoList(m_RFEnvelope, m_PowerResult, m_DemodResult, m_ParamList);
			// The 'as' cast leaves BindParameter null if "View Selection" is not an
			// IEnumParameter.
			viewInfo.BindParameter = _dataDictionary["View Selection"] as IEnumParameter;
			OneOfNInfoListCollection.Add(viewInfo);
			this.HelpContext = 31375;
		}

		/// <summary>
		/// Creates the key instances through the factory, sets their style, label, name, help
		/// context and ViewSelect value, and adds those that appear on the panel.
		/// </summary>
		private void InitializePanelCWlan()
		{
			m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
			m_PowerResult = SoftKeyInfoFactory.CreateInstance(m_PowerResult);
			m_DemodResult = SoftKeyInfoFactory.CreateInstance(m_DemodResult);
			m_ParamList = SoftKeyInfoFactory.CreateInstance(m_ParamList);

			m_RFEnvelope.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.CommonA;
			m_RFEnvelope.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			// This ViewSelect value is what the one-of-N list associates with the key when the
			// bound "View Selection" parameter is set.
			m_RFEnvelope.ButtonData = ViewSelect.AMPTime;
			m_RFEnvelope.LabelText1 = "RF Envelope";
			m_RFEnvelope.Name = "m_RFEnvelope";
			m_RFEnvelope.HelpContext = 31376;

			m_PowerResult.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.CommonA;
			m_PowerResult.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_PowerResult.ButtonData = ViewSelect.PowerList;
			m_PowerResult.LabelText1 = "Result List";
			m_PowerResult.Name = "m_PowerResult";
			m_PowerResult.HelpContext = 31377;

			m_ParamList.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.CommonA;
			m_ParamList.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_ParamList.ButtonData = ViewSelect.ParamList;
			m_ParamList.LabelText1 = "Param List";
			m_ParamList.Name = "m_ParamList";
			m_ParamList.HelpContext = 31378;

			this.Add(m_RFEnvelope);
			this.Add(m_PowerResult);
			this.Add(m_ParamList);
		}
		#endregion

	}

}
