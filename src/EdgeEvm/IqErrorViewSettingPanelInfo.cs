/*
 * Builds the IQ error view settings panel that the view-display panel's IQ error branch key opens.
 * It holds two rotary keys, each tied directly to a dictionary parameter, followed by five blank
 * keys. The symbol-dots key maps "On"/"Off" to true/false on the "SymbolDots" boolean parameter.
 * The time-offset-unit key maps "symbols"/"sec" to TimeOffsetUnitType values on the
 * "TimeOffsetUnit" enum parameter. All setup happens once, from the constructor.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.EdgeEvm
{
	public class IqErrorViewSettingPanelInfo : SoftPanelInfo
	{
		private IRotarySoftKeyInfo _symbolDots;
		private IRotarySoftKeyInfo _timeOffsetUnit;

		#region Constructor / Initialize
		public IqErrorViewSettingPanelInfo(IDataDictionary dic) : base(dic)
		{
			InitializePanel();
		}

		private void InitializePanel()
		{
            ResourceManager resourceMgr = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.IqErrorViewSettingPanelInfo", Assembly.GetExecutingAssembly());
            _symbolDots = SoftKeyInfoFactory.CreateInstance(_symbolDots);
            _timeOffsetUnit = SoftKeyInfoFactory.CreateInstance(_timeOffsetUnit);

            _symbolDots.SetPropertiesFromResource("IqErrorViewSetting.SymbolDots.", resourceMgr);
            _timeOffsetUnit.SetPropertiesFromResource("IqErrorViewSetting.TimeOffsetUnit.", resourceMgr);

		    // symbol dots
			_symbolDots.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Normal;
			_symbolDots.Enabled = true;
			_symbolDots.HelpContext = 10564;
			_symbolDots.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_symbolDots.Name = "_symbolDots";
			_symbolDots.UserEnabled = false;
			_symbolDots.Visible = true;
			_symbolDots.AddElement("On", true);
			_symbolDots.AddElement("Off", false);
			// The as-cast gives null rather than an exception when the entry has another type,
			// which leaves the key without a bound parameter.
			_symbolDots.SelectedBooleanParameter = _dataDictionary["SymbolDots"] as Keysight.SA.Data.IBooleanParameter;

		    // _timeOffsetUnit
			_timeOffsetUnit.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Ripple;
			_timeOffsetUnit.Enabled = true;
			_timeOffsetUnit.HelpContext = 10516;
			_timeOffsetUnit.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_timeOffsetUnit.Name = "_timeOffsetUnit";
			_timeOffsetUnit.UserEnabled = false;
			_timeOffsetUnit.Visible = true;
			_timeOffsetUnit.AddElement("symbols", TimeOffsetUnitType.Symbols);
			_timeOffsetUnit.AddElement("sec", TimeOffsetUnitType.Second);
			// This key uses the same parameter name and choices as the IQ polar panel's unit key,
			// so when both panels share a dictionary they show and edit one setting.
			_timeOffsetUnit.SelectedEnumParameter = _dataDictionary["TimeOffsetUnit"] as Keysight.SA.Data.IEnumParameter;

		    //IqErrorViewSettingPanel PlanarComposite
			Add(_symbolDots);
			Add(_timeOffsetUnit);
			// Five blank keys after the two rotary keys fill seven slots, the same total as the
			// burst-sync panel.
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			Title = resourceMgr.GetString("IqErrorViewSetting.Title");
			Name = "IqErrorViewSettingPanel";
			HelpContext = 10578;
		}
		#endregion

		#region Properties
        public IRotarySoftKeyInfo TimeOffsetUnit
        {
            get
            { return _timeOffsetUnit; }
        }

		#endregion
	}
}
