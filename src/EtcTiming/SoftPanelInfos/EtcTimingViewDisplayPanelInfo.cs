/*
 * Builds the View/Display soft panel for the timing measurement. It has one branch key, Timing,
 * which opens the Timing View Setup panel. BindData puts that key in a one-of-N list bound to the
 * TIM_ViewType parameter, which EtcTimingViewContainer subscribes to. The constructor must call
 * Init before BindData, because BindData wraps the key that Init creates.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Interfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

// This namespace contains everything needed to build soft panels.
namespace Agilent.SA.Measurements.EtcTiming.SoftPanelInfos
{
	public class EtcTimingViewDisplayPanelInfo : ViewDisplayPanelInfo

	{
        private IDataDictionary m_data;
        protected IOneOfNSelectionBranchSoftKeyInfo m_TimingView;

		public EtcTimingViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
		{
            this.m_data = data;
            this.Init();
            // The display and the panel have separate help contexts, and the Timing key has a
            // third one.
            this.Display.HelpContext = 43511;
            this.HelpContext = 43510;
            this.BindData();
		}
        public void Init()
        {
            // TIMING VIEW SOFTKEY
            this.m_TimingView = SoftKeyInfoFactory.CreateInstance(this.m_TimingView);
            this.m_TimingView.ButtonStyle = BranchStyle.BranchWithoutPages;
            this.m_TimingView.LabelText1 = "Timing";
            this.m_TimingView.UserEnabled = true;
            this.m_TimingView.Enabled = true;
            this.m_TimingView.KeyState = SoftKeyStates.Normal;
            this.m_TimingView.SelectedKeyState = false;
            this.m_TimingView.Name = "m_TimingViewButton";
            this.m_TimingView.Visible = true;
            // Pressing Timing branches to TimingViewSetupPanelInfo.
            this.m_TimingView.BranchContext = new SoftPanelActivationInfo(typeof(Measurements.EtcTiming.SoftPanelInfos.TimingViewSetupPanelInfo));
            this.m_TimingView.Position = 1;
            this.m_TimingView.HelpContext = 43512;
            this.Add(this.m_TimingView);


            //softpanel
            base.Title = "View/Display";
            base.Name = "View/Display";
        }

        private void BindData()
        {
            // bind Timing View Softkeys
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_TimingView });
            // The list is bound through the inherited _dataDictionary, not the m_data copy.
            // Selecting the key writes TIM_ViewType, and the parameter value in turn marks the
            // selected key.
            oneOfNList.BindParameter = this._dataDictionary.SafeGet<IEnumParameter>("TIM_ViewType");
            this.OneOfNInfoListCollection.Add(oneOfNList);
        }

        public IOneOfNSelectionBranchSoftKeyInfo TimingView
        {
            get { return m_TimingView; }
        }
    }
}
