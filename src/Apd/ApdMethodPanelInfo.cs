/*
 * Builds the APD Method soft panel. It has two one-of-N branch keys: one selects the
 * disturbance-level method and one selects the probability method, and each leads to its own
 * sub-panel. Both keys sit in one selection list, bound to the selected limit's entry in the "APD
 * Method" parameter array. Panel activation, a change of the selected limit, and edits to any
 * limit's probability or level setting all call UpdateContext. UpdateContext rebinds the list and
 * refreshes the bracketed value text shown on each key.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.SoftkeyGroup;
using Agilent.SA.ComponentModel;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Licensing;
using Agilent.SA.MeasurementCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Apd
{
	/// <summary>
	/// The SoftPanel Info class for APD Measurement.
	/// </summary>
	public class ApdMethodPanelInfo : SoftPanelInfo
	{
		//Soft Keys
		private IOneOfNSelectionBranchSoftKeyInfo m_distLevel;
		private IOneOfNSelectionBranchSoftKeyInfo m_probability;
		/// <summary>
		/// Held so UpdateContext can rebind this same list, created once in the constructor,
		/// whenever the selected limit changes.
		/// </summary>
		private OneOfNInfoList m_methodList;
		
		public ApdMethodPanelInfo(IDataDictionary data)
			: base(data)
		{
			//Initialize
			Title = "APD Method";
			HelpContext = 48078;	//APD Method_panel_help.htm.
			// ButtonData below is the APDMethod value this key represents in the one-of-N list, so
			// selecting it writes that value to the bound parameter.
			m_distLevel = base.AddOneOfNSelBranchKey(BranchStyle.ScreenOpen, SoftpanelResources.DisturbanceLevel, null, null);
			m_distLevel.ButtonData = APDMethod.DisturbanceLevel;
			m_distLevel.UserEnabled = true;
			// Names the panel this key branches to, DistLevelPanelInfo, which is built from the
			// dictionary like this one.
			m_distLevel.BranchContext = new SoftPanelActivationInfo(typeof(DistLevelPanelInfo));
			m_distLevel.HelpContext = 48079; //SFKY_Res_Dist_Level_help.htm
			m_distLevel.Position = 0;
			
			m_probability = base.AddOneOfNSelBranchKey(BranchStyle.ScreenOpen, SoftpanelResources.ProbabilityOfTime, null, null);
			m_probability.ButtonData = APDMethod.Probability;
			m_probability.UserEnabled = true;
			m_probability.BranchContext = new SoftPanelActivationInfo(typeof(PrbltyPanelInfo));	
			m_probability.HelpContext = 48088; //SFKY_Res_Probability_help.htm
			m_probability.Position = 1;
			
			// "SelectedLimit" is 1-based, so each array lookup subtracts one: limit 1 reads
			// element 0, limit 2 reads element 1. Its value must lie between 1 and the array
			// length, or the indexer is given an out-of-range index.
			Keysight.SA.Data.IIntParameter operateOnLimit = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedLimit");
			OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_distLevel, m_probability });
			list.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("APD Method")[((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1];
			// Registering the list with the base class is what ties the two keys to the bound
			// parameter.
			base.OneOfNInfoListCollection.Add(list);
			m_methodList = list;

			// The active-context handler runs UpdateContext, so key texts are refreshed each time
			// the panel becomes active.
			base.ActiveContext = new EventHandler(OnActiveContext);
			base.AddEventInfo(_dataDictionary["SelectedLimit"], OnSelectedLimitParamChanged, "AfterValueChanged", true);

			Keysight.SA.Data.IEnumParameterArray distParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("Dist Level At Prblty");
			Keysight.SA.Data.IAmplitudeParameterArray probParam = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("Prblty At Dist Level");
			// Every limit's entries are watched, not just the selected one. A change to any of
			// them reruns UpdateContext, which still shows only the selected limit's values.
			for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
			{
				base.AddEventInfo(distParam[i], OnSelectedLimitParamChanged, "AfterValueChanged", true);
				base.AddEventInfo(probParam[i], OnSelectedLimitParamChanged, "AfterValueChanged", true);
			}
		}
		/// <summary>Event handler for ActiveContext</summary> 
		private void OnActiveContext(object sender, EventArgs e)
		{
			UpdateContext();
		}
		/// <summary>Event handler for SelectedLimitValueChanged</summary> 
		private void OnSelectedLimitParamChanged(object sender, EventArgs e)
		{
			UpdateContext();
		}
		/// <summary>
		/// Update soft key status on change of the selected limit.
		/// </summary> 
		private void UpdateContext()
		{
			Keysight.SA.Data.IIntParameter operateOnLimit = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedLimit");
			Keysight.SA.Data.IEnumParameterArray distParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("Dist Level At Prblty");
			Keysight.SA.Data.IAmplitudeParameterArray probParam = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("Prblty At Dist Level");

			Keysight.SA.Data.IEnumParameterArray apdMethodParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("APD Method");
			// Rebinds the method keys to the newly selected limit; the existing list is
			// reused on each refresh.
			m_methodList.BindParameter = apdMethodParam[((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1];
			
			// Stays empty when the enum matches none of the seven cases, which leaves the key text
			// as "[ρ=]".
			string distAtPrbltyValue = "";
			switch ((Probability)(object)distParam[((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1].Value)
			{
				case Probability.OneE1:
					distAtPrbltyValue = "10<sup>-1<sup>";
					break;
				case Probability.OneE2:
					distAtPrbltyValue = "10<sup>-2<sup>";
					break;
				case Probability.OneE3:
					distAtPrbltyValue = "10<sup>-3<sup>";
					break;
				case Probability.OneE4:
					distAtPrbltyValue = "10<sup>-4<sup>";
					break;
				case Probability.OneE5:
					distAtPrbltyValue = "10<sup>-5<sup>";
					break;
				case Probability.OneE6:
					distAtPrbltyValue = "10<sup>-6<sup>";
					break;
				case Probability.OneE7:
					distAtPrbltyValue = "10<sup>-7<sup>";
					break;
			}
			// For example, with OneE3 stored for the selected limit, the key shows
			// "[ρ=10<sup>-3<sup>]".
			m_distLevel.SupplementalText = "[ρ=" + distAtPrbltyValue + "]";
			// Uses the parameter's own FormattedValue, so units and precision follow that
			// amplitude parameter.
			m_probability.SupplementalText = "[E=" + (probParam[((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1].FormattedValue) + "]";
		}
	}
}
