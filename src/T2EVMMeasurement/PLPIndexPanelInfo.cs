/*
 * Shows a two-key panel: an active-function key editing the "PLPID" integer parameter, which
 * starts as the active function, and a menu key that opens ScrollPanelInfo. The scroll panel gets
 * OnTableScrollMenuActivated and the "T2_QuadView" string as arguments; when it calls back, the
 * handler points its six page and line buttons at the PLP table inside the QuadView passed as
 * args[0].
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    public class PLPIndexPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_data;
        private QuadView m_QuadView;

        protected IActiveFunctionSoftKeyInfo m_PLPIndex;
        protected IBranchSoftKeyInfo m_Scroll;

        public PLPIndexPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Stored before InitializeComponent, which reads "PLPID" through it.
            m_data = data;

            if (null != args && 1 <= args.Length)
            {
                // Stays null if args[0] is missing or not a QuadView; the scroll handlers need it
                // set.
                m_QuadView = args[0] as QuadView;
            }

            InitializeComponent();
        }

        public void InitializeComponent()
        {
            ResourceManager resource = new ResourceManager(typeof(CarrierNumSettingsPanelInfo));

            this.HelpContext = 41517;
            this.m_PLPIndex = SoftKeyInfoFactory.CreateInstance(this.m_PLPIndex);
            this.m_Scroll = SoftKeyInfoFactory.CreateInstance(this.m_Scroll);
            // 
            // PLPIndexInfo
            //
            m_PLPIndex.ButtonStyle = ActiveFunctionStyle.Settings;
            m_PLPIndex.LabelText1 = resource.GetString("PLPIndexLabelText1");
            m_PLPIndex.SelectedDataParameter = m_data.SafeGet<IIntParameter>("PLPID");
            m_PLPIndex.UserEnabled = true;
            m_PLPIndex.Position = 2;
            m_PLPIndex.HelpContext = 41525;

            // 
            // ScrollInfo
            // 
            m_Scroll.ButtonStyle = BranchStyle.Menu;
            m_Scroll.LabelText1 = resource.GetString("ScrollLabelText1");
            m_Scroll.UserEnabled = true;
            m_Scroll.BranchContext = new SoftPanelActivationInfo(
                typeof(ScrollPanelInfo), new object[] {new System.EventHandler(this.OnTableScrollMenuActivated), "T2_QuadView" });
            m_Scroll.Position = 3;
            m_Scroll.HelpContext = 41526;

            // Add contained SoftInfo's.
            this.Add(m_PLPIndex);
            this.Add(m_Scroll);

            // Set the panel title.
            this.Title = resource.GetString("Title");

            this.Name = "Display Settings";
            //Bind first SoftKey
            if (this.m_PLPIndex != null)
                this.ActiveFunction = this.m_PLPIndex;
        }
        /// <summary>
        /// Each of the six handlers forwards one scroll panel button to the matching ScrollType on
        /// the PLP table.
        /// </summary>
        private void m_PrevPage_Btn_Clicked(object sender, System.EventArgs e)
        {
            m_QuadView.PLPConfigControl.PLPConfig.PLPTable.Scroll(Agilent.SA.Graph.ScrollType.ScrollUpPage);
        }

        private void m_NextPage_Btn_Clicked(object sender, System.EventArgs e)
        {
            m_QuadView.PLPConfigControl.PLPConfig.PLPTable.Scroll(Agilent.SA.Graph.ScrollType.ScrollDownPage);
        }

        private void m_ScrollUp_Btn_Clicked(object sender, System.EventArgs e)
        {
            m_QuadView.PLPConfigControl.PLPConfig.PLPTable.Scroll(Agilent.SA.Graph.ScrollType.ScrollUp);
        }

        private void m_ScrollDown_Btn_Clicked(object sender, System.EventArgs e)
        {
            m_QuadView.PLPConfigControl.PLPConfig.PLPTable.Scroll(Agilent.SA.Graph.ScrollType.ScrollDown);
        }

        private void m_FirstPage_Btn_Clicked(object sender, System.EventArgs e)
        {
            m_QuadView.PLPConfigControl.PLPConfig.PLPTable.Scroll(Agilent.SA.Graph.ScrollType.ScrollTop);
        }

        private void m_LastPage_Btn_Clicked(object sender, System.EventArgs e)
        {
            m_QuadView.PLPConfigControl.PLPConfig.PLPTable.Scroll(Agilent.SA.Graph.ScrollType.ScrollBottom);
        }

        private void OnTableScrollMenuActivated(object sender, System.EventArgs e)
        {
            // Any sender other than a ScrollPanelInfo is ignored.
            Agilent.SA.Measurements.ScrollPanelInfo scrollPanelInfo = sender as Agilent.SA.Measurements.ScrollPanelInfo;
            if (null != scrollPanelInfo)
            {

                // Click is assigned rather than added to, so activating the scroll menu again
                // replaces the handlers instead of stacking them.
                scrollPanelInfo.PrevPage_Btn.Click = new System.EventHandler(this.m_PrevPage_Btn_Clicked);
                scrollPanelInfo.NextPage_Btn.Click = new System.EventHandler(this.m_NextPage_Btn_Clicked);
                scrollPanelInfo.ScrollUp_Btn.Click = new System.EventHandler(this.m_ScrollUp_Btn_Clicked);
                scrollPanelInfo.ScrollDown_Btn.Click = new System.EventHandler(this.m_ScrollDown_Btn_Clicked);
                scrollPanelInfo.FirstPage_Btn.Click = new System.EventHandler(this.m_FirstPage_Btn_Clicked);
                scrollPanelInfo.LastPage_Btn.Click = new System.EventHandler(this.m_LastPage_Btn_Clicked);

            }
        }

    }
}
