/*
 * Builds a trace detector soft panel with two on/off toggle keys, Max Hold at position 0 and Min
 * Hold at position 1. Each key is bound to its own boolean parameter from the data dictionary. The
 * panel's title, name and help context are set after both keys are added.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TdPvT
{
	internal class TraceDetectorPanelInfo : SoftPanelInfo
	{
		IRotarySoftKeyInfo _maxHold;
		IRotarySoftKeyInfo _minHold;

		public TraceDetectorPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict)
			: base(dict)
		{
			InitializePanelInfo(dict);
		}

		void InitializePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict)
		{
			_maxHold = SoftKeyInfoFactory.CreateInstance(_maxHold);
			_minHold = SoftKeyInfoFactory.CreateInstance(_minHold);

			// Max Hold
			_maxHold.ButtonStyle = AppCommon.RotaryStyle.OnOffToggle;
			_maxHold.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			_maxHold.Enabled = true;
			_maxHold.Position = 0;
			_maxHold.Name = _maxHold.ToString();
			_maxHold.Visible = true;
			_maxHold.HelpContext = 26467;
			_maxHold.LabelText1 = SoftpanelResources.MaxHoldTrace;
			// The as-cast leaves this binding null when "PVT_MaxHoldState" is missing or is not a
			// boolean parameter; Min Hold below behaves the same way.
			_maxHold.SelectedBooleanParameter = dict.SafeGet("PVT_MaxHoldState") as Keysight.SA.Data.IBooleanParameter;

			// Min Hold
			_minHold.ButtonStyle = AppCommon.RotaryStyle.OnOffToggle;
			_minHold.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			_minHold.Enabled = true;
			_minHold.Position = 1;
			_minHold.Name = _minHold.ToString();
			_minHold.Visible = true;
			_minHold.HelpContext = 26468;
			_minHold.LabelText1 = SoftpanelResources.MinHoldTrace;
			_minHold.SelectedBooleanParameter = dict.SafeGet("PVT_MinHoldState") as Keysight.SA.Data.IBooleanParameter;

			Add(_maxHold);
			Add(_minHold);

			Title = SoftpanelResources.TraceDetectorTitle;
			Name = "TraceDetectorPanel";
			HelpContext = 26466;
		}
	}
}
