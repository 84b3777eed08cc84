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
	/// Die SoftPanel-Informationen für Disturbance Level at
	/// </summary>
	/// <remarks>
	/// Die SoftPanel-Informationen bilden einen Baum. Nach dem Erstellen der
	/// Klasse werden keine weiteren Properties dieses Objektes geändert.
	/// </remarks>
	public class DistLevelPanelInfo : SoftPanelInfo
	{
		#region private variables
		/// <summary>
		/// Opens the probability picker for the selected limit's fixed probability, shown as
		/// supplemental text.
		/// </summary>
		private IBranchSoftKeyInfo m_probOfTime;
		#endregion

		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		/// <remarks>
		/// Der Konstruktor erzeugt das Objekt und initialisiert alle
		/// notwendigen SoftPanel Key. Nach dem Erstellen werden
		/// keine weiteren Properties geändert.
		/// </remarks>
		public DistLevelPanelInfo(IDataDictionary dic)
			: base(dic)
		{
			//Initialize
			Title = SoftpanelResources.DistAtTitle;
			HelpContext = 48079;	//SFKY_Res_Dist_Level_help.htm
			m_probOfTime = base.AddBranchKey(BranchStyle.Normal, "Probability\r\nof Time", null, null);
			m_probOfTime.Position = 0;
			// The "LimitMethod" argument makes the picker bind to the per-limit probability array
			// rather than the limit editor value.
			m_probOfTime.BranchContext = new SoftPanelActivationInfo(typeof(PrbltySelectPanelInfo), new object[] { "LimitMethod" });
			m_probOfTime.HelpContext = 48080; //SFKY_Res_Probability_Sel_help.htm

			base.ActiveContext = new EventHandler(OnActiveContext);

			Keysight.SA.Data.IIntParameter operateOnLimit = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedLimit");
			Keysight.SA.Data.IEnumParameterArray distAtParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("Dist Level At Prblty");
			base.AddEventInfo(operateOnLimit, OnSelectedLimitNumberChanged, "AfterValueChanged", true);
			// Subscribes only to the entry of the limit selected at construction; after the
			// selected limit changes, edits to the new limit's entry are picked up through the
			// selected-limit handler or on reactivation.
			base.AddEventInfo(distAtParam[((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1], OnDistAtPrbltyChanged, "AfterValueChanged", true);			
		}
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
		/// <summary>Event handler for Dist Level At Prblty Changed</summary> 
		private void OnDistAtPrbltyChanged(object sender, EventArgs e)
		{
			UpdateContext();
		}
		/// <summary>
		/// Update soft key status on change of the selected limit or its probability.
		/// </summary> 
		protected virtual void UpdateContext()
		{
			Keysight.SA.Data.IIntParameter operateOnLimit = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedLimit");
			// Without a selected limit there is nothing to index, so the key text is left as it
			// was.
			if (operateOnLimit != null)
			{
				int selectedLimit = ((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1;
				Keysight.SA.Data.IEnumParameterArray distAtParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("Dist Level At Prblty");
				
				// A value outside the seven cases leaves the previous supplemental text in place.
				switch ((Probability)(object)distAtParam[selectedLimit].Value)
				{ 
					case Probability.OneE1: 
						m_probOfTime.SupplementalText = "10<sup>-1<sup>";
						break;
					case Probability.OneE2:
						m_probOfTime.SupplementalText = "10<sup>-2<sup>";
						break;
					case Probability.OneE3:
						m_probOfTime.SupplementalText = "10<sup>-3<sup>";
						break;
					case Probability.OneE4:
						m_probOfTime.SupplementalText = "10<sup>-4<sup>";
						break;
					case Probability.OneE5:
						m_probOfTime.SupplementalText = "10<sup>-5<sup>";
						break;
					case Probability.OneE6:
						m_probOfTime.SupplementalText = "10<sup>-6<sup>";
						break;
					case Probability.OneE7:
						m_probOfTime.SupplementalText = "10<sup>-7<sup>";
						break;	
				}			
			}
		}	
	}
}
