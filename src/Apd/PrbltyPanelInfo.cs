using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Apd;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Apd
{
	/// <summary>
	/// Die SoftPanel-Informationen für Probability Of Time top level 
	/// </summary>
	/// <remarks>
	/// Die SoftPanel-Informationen bilden einen Baum. Nach dem Erstellen der
	/// Klasse werden keine weiteren Properties dieses Objektes geändert.
	/// </remarks>
	public class PrbltyPanelInfo : SoftPanelInfo
	{
		#region variables
		/// <summary>
		/// The active-function key for entering the disturbance level at which probability is read.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo m_distLevel;
		#endregion

		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		/// <remarks>
		/// Der Konstruktor erzeugt das Objekt und initialisiert alle
		/// notwendigen SoftPanel Key. Nach dem Erstellen werden
		/// keine weiteren Properties geändert.
		/// </remarks>
		public PrbltyPanelInfo(IDataDictionary dic)
			: base(dic)
        {
            //Initialize
			Title = SoftpanelResources.PrbltyAtTitle;
			HelpContext = 48088;	//SFKY_Res_Probability_help.htm

			m_distLevel = SoftKeyInfoFactory.CreateInstance(m_distLevel);
			
			//Add SoftKeys
			//0
			m_distLevel = base.AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.DistLevel);
			// Initially bound to the whole parameter; UpdateContext narrows it to the selected
			// limit's entry.
			m_distLevel.SelectedDataParameter = _dataDictionary["Prblty At Dist Level"] as IAmplitudeParameter;
			m_distLevel.KeyState = SoftKeyStates.Active | SoftKeyStates.HighlightedText;
			m_distLevel.HelpContext = 48089;		//SFKY_A_E_help.htm
			m_distLevel.Position = 0;
			base.ActiveFunction = m_distLevel;

			//Initial Context 
            base.ActiveContext = new EventHandler(OnActiveContext);

			// Connect up the event info to the event delegate functions

			base.AddEventInfo(_dataDictionary["SelectedLimit"], OnSelectedLimitNumberChanged, "AfterValueChanged", true);

        }		
		#region event handler

		/// <summary>Event handler for ActiveContext</summary> 
		private void OnActiveContext(object sender, EventArgs e)
		{
			UpdateContext();
		}
		/// <summary>Event handler for SelectedLimitValueChanged</summary> 
		private void OnSelectedLimitNumberChanged(object sender, EventArgs e)
		{
			UpdateContext();
		}
		#endregion

		
		/// <summary>
		/// Points the level key at the entry of the currently selected limit, using the same
		/// one-based to zero-based shift as the other panels.
		/// </summary>
		protected virtual void UpdateContext()
		{
			Keysight.SA.Data.IIntParameter operateOnLimit = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedLimit");
			if (operateOnLimit != null)
			{
				int selectedLimit = ((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1;
				Keysight.SA.Data.IAmplitudeParameterArray probAtParam = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("Prblty At Dist Level");
				m_distLevel.SelectedDataParameter = probAtParam[selectedLimit];
			}
		
		}
	}
}
