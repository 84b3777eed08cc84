/*
 * Describes a "Trace/Detector" soft panel with two half-height On/Off rotary keys, one for the max
 * hold trace and one for the min hold trace. Each key is bound to a boolean parameter that is
 * looked up by name in the data dictionary given to the constructor. The constructor does all of
 * the setup, so both keys exist and are added before the panel is used.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	public class FlexCapRFEnvelopeTraceDetectorPanelInfo : SoftPanelInfo
	{
		private IRotarySoftKeyInfo m_MaxHoldButton;
		private IRotarySoftKeyInfo m_MinHoldButton;

		public FlexCapRFEnvelopeTraceDetectorPanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeTracesPanel();
		}

		private void InitializeTracesPanel()
		{
			// Both fields are null until the factory results are assigned here, so every property
			// set below must come after these two lines.
			m_MaxHoldButton = SoftKeyInfoFactory.CreateInstance(m_MaxHoldButton);
			m_MinHoldButton = SoftKeyInfoFactory.CreateInstance(m_MinHoldButton);

			m_MaxHoldButton.ButtonStyle = RotaryStyle.HalfHeight;
			m_MaxHoldButton.LabelText1 = "Max Hold Trace";
			m_MaxHoldButton.Name = "m_MaxHoldButton";

			// Both keys start with UserEnabled false; nothing in this class turns them back on.
			m_MaxHoldButton.UserEnabled = false;
			m_MaxHoldButton.AddElement("On", "Off");
			// If the dictionary entry is not an IBooleanParameter, the as cast leaves the binding
			// null.
			m_MaxHoldButton.SelectedBooleanParameter = _dataDictionary["RF Env MaxHoldState"] as IBooleanParameter;
			m_MaxHoldButton.HelpContext = 35262;

			m_MinHoldButton.ButtonStyle = RotaryStyle.HalfHeight;
			m_MinHoldButton.LabelText1 = "Min Hold Trace";
			m_MinHoldButton.Name = "m_MinHoldButton";

			m_MinHoldButton.UserEnabled = false;
			m_MinHoldButton.AddElement("On", "Off");
			m_MinHoldButton.SelectedBooleanParameter = _dataDictionary["RF Env MinHoldState"] as IBooleanParameter;
			m_MinHoldButton.HelpContext = 35263;


			// No Position is set on either key, so the order of these Add calls is the only
			// ordering given here.
			this.Add(m_MaxHoldButton);
			this.Add(m_MinHoldButton);

			// Sets this panel to not provide help (Presentation.Application will use the HelpContext for the
			// panel it comes from).
			this.HelpContext = -1;

			// Set the panel name and title
			this.Name = "FlexCapRFEnvelopeTraceDetectorPanelInfo";
			this.Title = "Trace/Detector";
		}
	}

}
