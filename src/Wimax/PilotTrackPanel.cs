/*
 * Builds a soft-key panel of three on/off toggles that switch pilot tracking of amplitude, phase
 * and timing, each key bound directly to a boolean parameter in the shared data dictionary.
 * InitializePanel runs the base setup first, then configures and adds the keys in display order,
 * taking their left and right labels from the measurement-setup panel's resources.
 */
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Wimax
{
    class PilotTrackPanel : VsaPanelBase
    {
        public PilotTrackPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            // The property builds a new ResourceManager on every read, so it is fetched once here
            // and reused for all six label lookups.
            System.Resources.ResourceManager resourceMgr = ResourceMgr;
            HelpContext = -1;
            _trackAmpl.ButtonStyle = RotaryStyle.ToggleButton;
            _trackAmpl.AddElement(ResString(resourceMgr, "_trackAmpl_LeftLabel"),
                ResString(resourceMgr, "_trackAmpl_RightLabel"));
            // Binding the parameter lets the toggle read and write the dictionary value itself;
            // the as cast gives null rather than throwing when the entry has another type.
            _trackAmpl.SelectedBooleanParameter = _dataDictionary[NameStringDemodWMAN.PilotTrackAmpl]
                as Keysight.SA.Data.IBooleanParameter;
            _trackAmpl.HelpContext = -1;
            this.Add(_trackAmpl);

            _trackPhase.ButtonStyle = RotaryStyle.ToggleButton;
            _trackPhase.AddElement(ResString(resourceMgr, "_trackPhase_LeftLabel"),
                ResString(resourceMgr, "_trackPhase_RightLabel"));
            _trackPhase.SelectedBooleanParameter = _dataDictionary[NameStringDemodWMAN.PilotTrackPhase]
                as Keysight.SA.Data.IBooleanParameter;
            _trackPhase.HelpContext = -1;
            this.Add(_trackPhase);

            _trackTiming.ButtonStyle = RotaryStyle.ToggleButton;
            _trackTiming.AddElement(ResString(resourceMgr, "_trackTiming_LeftLabel"),
                ResString(resourceMgr, "_trackTiming_RightLabel"));
            _trackTiming.SelectedBooleanParameter = _dataDictionary[NameStringDemodWMAN.PilotTrackTiming]
                as Keysight.SA.Data.IBooleanParameter;
            _trackTiming.HelpContext = -1;
            this.Add(_trackTiming);
        }

        protected System.Resources.ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager
                    (typeof(SoftPanels.MeasSetupPanel)); }
        }

        private IRotarySoftKeyInfo _trackAmpl;
        private IRotarySoftKeyInfo _trackPhase;
        private IRotarySoftKeyInfo _trackTiming;        
    }
}
