/*
 * Builds the Tdscdma PvT view/display soft panel. Four on/off toggle keys at positions 1 to 4 are
 * bound to the trigger line, burst line, ramp line and limit mask boolean parameters. A Scroll
 * branch key at position 5 opens the summary view settings panel. The view container taken from
 * the constructor arguments is passed on to that branch panel, so it has to be set before the keys
 * are built.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.TdPvT
{
    class TdscdmaPvTViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        IRotarySoftKeyInfo m_triggerLine;
        IRotarySoftKeyInfo m_burstLine;
		IRotarySoftKeyInfo m_rampLine;
		IRotarySoftKeyInfo m_limitMask;
        IBranchSoftKeyInfo m_scroll;
		TdscdmaPvTViewContainer _vc;

        public TdscdmaPvTViewDisplayPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict, object[] args)
            : base(dict, args)
        {

            // The first argument is read as the view container. If it is missing or of another
            // type, _vc stays null and the Scroll branch receives null.
            if (args != null && args.Length != 0 && args[0] != null)
            {
				_vc = args[0] as TdscdmaPvTViewContainer;
            }

            // This call must come after _vc is assigned, because the Scroll branch context
            // captures _vc when it is built.
            InitializePanelInfo(dict);
        }   

        void InitializePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict)
        {
            
            m_triggerLine = SoftKeyInfoFactory.CreateInstance(m_triggerLine);
            m_burstLine = SoftKeyInfoFactory.CreateInstance(m_burstLine);
			m_rampLine = SoftKeyInfoFactory.CreateInstance(m_rampLine);
			m_limitMask = SoftKeyInfoFactory.CreateInstance(m_limitMask);
            m_scroll = SoftKeyInfoFactory.CreateInstance(m_scroll);

            // Trigger Line
            m_triggerLine.ButtonStyle = RotaryStyle.OnOffToggle;      
            m_triggerLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_triggerLine.Enabled = true;
            m_triggerLine.Position = 1;
            m_triggerLine.Name = m_triggerLine.ToString();
            m_triggerLine.Visible = true;
            m_triggerLine.HelpContext = 26433;
            m_triggerLine.LabelText1 = "Trigger Line";
            // SafeGet with an as-cast leaves the binding null when the entry is absent or is not a
            // boolean parameter; the same holds for the burst line, ramp line and limit mask keys.
            m_triggerLine.SelectedBooleanParameter = dict.SafeGet("PVT_TriggerLineState") as Keysight.SA.Data.IBooleanParameter;

            // Burst Line
            m_burstLine.ButtonStyle = RotaryStyle.OnOffToggle;           
			m_burstLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_burstLine.Enabled = true;
            m_burstLine.Position = 2;
            m_burstLine.Name = m_burstLine.ToString();
            m_burstLine.Visible = true;
            m_burstLine.HelpContext = 26434;
            m_burstLine.LabelText1 = "Burst Line";
            m_burstLine.SelectedBooleanParameter = dict.SafeGet("PVT_BurstLineState") as Keysight.SA.Data.IBooleanParameter;

            // Ramp Line
            m_rampLine.ButtonStyle = RotaryStyle.OnOffToggle;        
			m_rampLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_rampLine.Enabled = true;
            m_rampLine.Position = 3;
            m_rampLine.Name = m_rampLine.ToString();
            m_rampLine.Visible = true;
            m_rampLine.HelpContext = 26435;
            m_rampLine.LabelText1 = "Ramp Line";
            m_rampLine.SelectedBooleanParameter = dict.SafeGet("PVT_RampLineState") as Keysight.SA.Data.IBooleanParameter;

            // Limit Mask
            m_limitMask.ButtonStyle = RotaryStyle.OnOffToggle;     
            m_limitMask.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_limitMask.Enabled = true;
            m_limitMask.Position = 4;
            m_limitMask.Name = m_limitMask.ToString();
            m_limitMask.Visible = true;
            m_limitMask.HelpContext = 26436;
			m_limitMask.LabelText1 = SoftpanelResources.LimitMask;
            m_limitMask.SelectedBooleanParameter = dict.SafeGet("PVT_LimitMaskState") as Keysight.SA.Data.IBooleanParameter;

            // Scroll
            m_scroll.ButtonStyle = BranchStyle.Branch;
			m_scroll.LabelText1 = SoftpanelResources.Scroll;
            m_scroll.Enabled = true;
            m_scroll.Visible = true;
            m_scroll.Position = 5;
			// The branch panel receives the view container, an array of help context numbers and
			// the label "Scroll". The array includes 26437, the same help context this key gets
			// below.
			m_scroll.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), new object[] { _vc, new object[] { 26438, 26439, 26440, 26441, 26442, 26443, 26437, "Scroll" } });
            m_scroll.HelpContext = 26437;

            // _display is inherited from the base panel and gets its own help context, separate
            // from the panel's.
            _display.HelpContext = 26431;

            base.HelpContext = 26430;
            // The keys are added in the same order as their Position values, 1 to 5.
            Add(m_triggerLine);
            Add(m_burstLine);
            Add(m_rampLine);
            Add(m_limitMask);
            Add(m_scroll);
        }
	}
}
