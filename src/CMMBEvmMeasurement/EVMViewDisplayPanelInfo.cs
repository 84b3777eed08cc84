/*
 * Builds the two-page View/Display menu of the CMMB EVM measurement and ties its seven view keys
 * to the "DispViewType" enum parameter. The constructor fills page one, inserts a page break,
 * fills page two and sets help contexts. BindData then groups all seven keys into one one-of-N
 * list keyed by each key's ButtonData view type. Four page-one keys also branch to sub-panels:
 * carrier settings, impulse-response settings, frequency-response settings and a scroll panel for
 * the I/Q error view. When that scroll panel activates, its six buttons are wired to handlers that
 * scroll the LCH table of the QuadView found among the constructor arguments.
 */
using System;
using System.Data;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	public class EVMViewDisplayPanelInfo : ViewDisplayPanelInfo
	{
        private IDataDictionary m_data;

        /// <summary>
        /// Branch keys here both select a view type and open a sub-panel.
        /// </summary>
        protected IOneOfNSelectionBranchSoftKeyInfo m_IQPolarView;
        protected IOneOfNSelectionBranchSoftKeyInfo m_IQErrorView;
        protected IOneOfNSelectionBranchSoftKeyInfo m_ImpulseRespView;
        protected IOneOfNSelectionBranchSoftKeyInfo m_FreqResponseView;
        /// <summary>
        /// Immediate-action key: it only selects a view type and opens no sub-panel.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_SpecFlatView;

        /// <summary>
        /// Page-two keys, both immediate-action keys that only select a view type.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_TSMERView;
        protected IOneOfNSelectionSoftKeyInfo m_NumericResultView;

        /// <summary>
        /// Taken from the constructor arguments. The six scroll handlers reach the LCH table
        /// through it, so a QuadView must be among those arguments before any scroll button is
        /// pressed.
        /// </summary>
        QuadView m_QuadView;
        /// <summary>
        /// The constructor of the PanelInfo
        /// </summary>
        public EVMViewDisplayPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
            m_data = data;

            // The page break separates the keys added by InitializePage1 from those added by
            // InitializePage2, so this call order decides which keys share a page.
            InitializePage1();
            AddPageBreak();
            InitializePage2();

            // Help context of the inherited Display member, kept separate from the panel's own
            // help context set next.
            Display.HelpContext = 3440;
            HelpContext = 40200;

            // BindData reads all seven key fields, so it must run after both page initializers
            // have created them; earlier, the fields would still be null.
            BindData();

            // Only the first QuadView in args is kept, and any later ones are ignored. With null
            // args, or no QuadView among them, m_QuadView stays null.
            if (args != null)
            {
                for (int iCnt = 0; iCnt < args.Length; ++iCnt)
                {
                    QuadView quadView = args[iCnt] as QuadView;
                    if (null != quadView)
                    {
                        m_QuadView = quadView;
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Initialize the panel, including all the event handlers to each of the controls.
		/// </summary>
		public void InitializePage1()
		{
            #region ===== 1. Initial setting =====
            // Both page initializers load their strings from the resource set tied to this type.
            ResourceManager resourceManager = new ResourceManager(typeof(EVMViewDisplayPanelInfo));
            m_IQPolarView = SoftKeyInfoFactory.CreateInstance(m_IQPolarView);
            m_IQErrorView = SoftKeyInfoFactory.CreateInstance(m_IQErrorView);
            m_ImpulseRespView = SoftKeyInfoFactory.CreateInstance(m_ImpulseRespView);
            m_FreqResponseView = SoftKeyInfoFactory.CreateInstance(m_FreqResponseView);
            m_SpecFlatView = SoftKeyInfoFactory.CreateInstance(m_SpecFlatView);
            

            #endregion

            #region ===== 2. Attribute setting =====

            // Page one uses positions 1 to 5 and leaves position 0 unset.
            m_IQPolarView.ButtonStyle = BranchStyle.Breakline;
            m_IQPolarView.LabelText1 = resourceManager.GetString("IQMeasuredLabelText1");
            m_IQPolarView.LabelText2 = resourceManager.GetString("PolarGraphLabelText2");
            m_IQPolarView.Enabled = true;
            m_IQPolarView.KeyState = SoftKeyStates.Normal;
            m_IQPolarView.SelectedKeyState = false;
            m_IQPolarView.Name = "m_IQPolarButton";
            m_IQPolarView.UserEnabled = false;
            m_IQPolarView.Visible = true;
            // Opens the carrier settings panel with its start carrier, stop carrier and timeslot
            // index keys.
            m_IQPolarView.BranchContext = new SoftPanelActivationInfo(typeof(CarrierNumSettingsPanelInfo));
            m_IQPolarView.Position = 1;
            // ButtonData is the view type this key stands for in the one-of-N list that BindData
            // ties to "DispViewType".
            m_IQPolarView.ButtonData = ViewType.IQPolar;
            m_IQPolarView.HelpContext = 40202;


            m_IQErrorView.ButtonStyle = BranchStyle.PointToTree;
            m_IQErrorView.LabelText1 = resourceManager.GetString("IQErrorLabelText1");
            m_IQErrorView.SupplementalText = resourceManager.GetString("IQErrorSupplementalText");
            m_IQErrorView.Enabled = true;
            m_IQErrorView.KeyState = SoftKeyStates.Normal;
            m_IQErrorView.SelectedKeyState = false;
            m_IQErrorView.Name = "m_IQErrorButton";
            m_IQErrorView.UserEnabled = false;
            m_IQErrorView.Visible = true;
            // The scroll panel is given OnTableScrollMenuActivated and the "CMMB" argument. That
            // handler later wires the panel's buttons to scroll the LCH table.
            m_IQErrorView.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new object[] { new EventHandler(OnTableScrollMenuActivated), "CMMB" });
            m_IQErrorView.Position = 2;
            m_IQErrorView.ButtonData = ViewType.IQError;
            m_IQErrorView.HelpContext = 40205;
            
            
            // Overlaid branch with three label lines. It opens CIRPanelInfo, whose added key
            // toggles the bar graph.
            m_ImpulseRespView.ButtonStyle = BranchStyle.Overlaid;
            m_ImpulseRespView.LabelText1 = resourceManager.GetString("ImpulseRespLabelText1");
            m_ImpulseRespView.LabelText2 = resourceManager.GetString("ImpulseRespLabelText2");
            m_ImpulseRespView.LabelText3 = resourceManager.GetString("ImpulseRespLabelText3");
            m_ImpulseRespView.Enabled = true;
            m_ImpulseRespView.KeyState = SoftKeyStates.Normal;
            m_ImpulseRespView.SelectedKeyState = false;
            m_ImpulseRespView.Name = "m_ImpulseRespButton";
            m_ImpulseRespView.UserEnabled = false;
            m_ImpulseRespView.Visible = true;
            m_ImpulseRespView.Position = 4;
            m_ImpulseRespView.ButtonData = ViewType.CIR;
            m_ImpulseRespView.BranchContext = new SoftPanelActivationInfo(typeof(CIRPanelInfo));
            m_ImpulseRespView.HelpContext = 40213;

            // Opens CFRPanelInfo, whose single key edits the aperture value.
            m_FreqResponseView.ButtonStyle = BranchStyle.Overlaid;
            m_FreqResponseView.LabelText1 = resourceManager.GetString("FreqRespLabelText1");
            m_FreqResponseView.LabelText2 = resourceManager.GetString("FreqRespLabelText2");
            m_FreqResponseView.LabelText3 = resourceManager.GetString("FreqRespLabelText3");
            m_FreqResponseView.Enabled = true;
            m_FreqResponseView.KeyState = SoftKeyStates.Normal;
            m_FreqResponseView.SelectedKeyState = false;
            m_FreqResponseView.Name = "m_FreqRespButton";
            m_FreqResponseView.UserEnabled = false;
            m_FreqResponseView.Visible = true;
            m_FreqResponseView.Position = 3;
            m_FreqResponseView.BranchContext = new SoftPanelActivationInfo(typeof(CFRPanelInfo));
            m_FreqResponseView.ButtonData = ViewType.CFR;
            m_FreqResponseView.HelpContext = 40212;

            // Unlike the four keys above, this key has no BranchContext, so pressing it only
            // selects the spectral flatness view.
            m_SpecFlatView.ButtonStyle = ImmediateActionStyle.Normal;
            m_SpecFlatView.LabelText1 = resourceManager.GetString("SpecFlatLabelText1");
            m_SpecFlatView.LabelText2 = resourceManager.GetString("SpecFlatLabelText2");
            m_SpecFlatView.Enabled = true;
            m_SpecFlatView.KeyState = SoftKeyStates.Normal;
            m_SpecFlatView.SelectedKeyState = false;
            m_SpecFlatView.Name = "m_SpecFlatButton";
            m_SpecFlatView.UserEnabled = false;
            m_SpecFlatView.Visible = true;
            m_SpecFlatView.Position = 5;
            m_SpecFlatView.ButtonData = ViewType.SpecFlat;
            m_SpecFlatView.HelpContext = 40214;

            #endregion

            #region ===== 4. Add controls to the collection =====


            // The add order differs from the Position values: impulse response (position 4) is
            // added before frequency response (position 3).
            Add(m_IQPolarView);
            Add(m_IQErrorView);
            Add(m_ImpulseRespView);
            Add(m_FreqResponseView);
            Add(m_SpecFlatView);
            #endregion

            #region ===== 5. Panel default setting =====
            // InitializePage2 assigns the same Title and Name again, so both pages carry the same
            // panel title and name.
            this.Title = resourceManager.GetString("Title");
            this.Name = "View/Display";

            #endregion


        }

        /// <summary>
		/// Initialize the panel, including all the event handlers to each of the controls.
		/// </summary>
		public void InitializePage2()
		{
            #region ===== 1. Initial setting =====
            ResourceManager resourceManager = new ResourceManager(typeof(EVMViewDisplayPanelInfo));
            m_TSMERView = SoftKeyInfoFactory.CreateInstance(m_TSMERView);
            m_NumericResultView = SoftKeyInfoFactory.CreateInstance(m_NumericResultView);
            
            #endregion

            #region ===== 2. Attribute setting =====
            // Positions start again at 0 on page two, after the page break.
            m_TSMERView.ButtonStyle = ImmediateActionStyle.Normal;
            m_TSMERView.LabelText1 = resourceManager.GetString("TSMERLabelText1");
            m_TSMERView.LabelText2 = resourceManager.GetString("TSMERLabelText2");
            m_TSMERView.Enabled = true;
            m_TSMERView.KeyState = SoftKeyStates.Normal;
            m_TSMERView.SelectedKeyState = false;
            m_TSMERView.Name = "m_TSMERView";
            m_TSMERView.UserEnabled = false;
            m_TSMERView.Visible = true;
            m_TSMERView.Position = 0;
            m_TSMERView.ButtonData = ViewType.TimeSlotMER;
            m_TSMERView.HelpContext = 40230;


            m_NumericResultView.ButtonStyle = ImmediateActionStyle.Default;
            m_NumericResultView.LabelText1 = resourceManager.GetString("NumericResultLabelText1");
            m_NumericResultView.Enabled = true;
            m_NumericResultView.KeyState = SoftKeyStates.Normal;
            m_NumericResultView.SelectedKeyState = false;
            m_NumericResultView.Name = "m_NumericResultButton";
            m_NumericResultView.UserEnabled = false;
            m_NumericResultView.Visible = true;
            m_NumericResultView.Position = 1;
            // Selects the numeric CMMB EVM result display.
            m_NumericResultView.ButtonData = ViewType.CMMBEvmResultDisplay;
            m_NumericResultView.HelpContext = 40215;
            #endregion


            #region ===== 4. Add controls to the collection =====


            // These two keys are added after AddPageBreak, which places them on the second page.
            Add(m_TSMERView);
            Add(m_NumericResultView);
            #endregion

            #region ===== 5. Panel default setting =====
            this.Title = resourceManager.GetString("Title");
            this.Name = "View/Display";

            #endregion


        }

        private void BindData()
        {
            // All seven keys from both pages go into one list, so they form a single one-of-N
            // choice across the page break. The list order follows page order.
            OneOfNInfoList viewTypeList = new OneOfNInfoList(m_IQPolarView, m_IQErrorView, m_ImpulseRespView, m_FreqResponseView, m_SpecFlatView,
                                                              m_TSMERView, m_NumericResultView);

            // Ties the group to the "DispViewType" enum parameter, whose values are the ViewType
            // entries set as each key's ButtonData.
            viewTypeList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");

            OneOfNInfoListCollection.Add(viewTypeList);

        }

        /// <summary>
        /// Each of the six scroll handlers passes one ScrollType to the LCH table inside
        /// m_QuadView. They all depend on a QuadView having been found in the constructor
        /// arguments.
        /// </summary>
        private void m_PrevPage_Btn_Clicked(object sender, EventArgs e)
        {
            m_QuadView.LCHConfigControl.LCHConfigWindow.LCHTable.Scroll(ScrollType.PreviousPage);
        }

        private void m_NextPage_Btn_Clicked(object sender, EventArgs e)
        {
            m_QuadView.LCHConfigControl.LCHConfigWindow.LCHTable.Scroll(ScrollType.NextPage);
        }

        private void m_ScrollUp_Btn_Clicked(object sender, EventArgs e)
        {
            m_QuadView.LCHConfigControl.LCHConfigWindow.LCHTable.Scroll(ScrollType.ScrollUp);
        }

        private void m_ScrollDown_Btn_Clicked(object sender, EventArgs e)
        {
            m_QuadView.LCHConfigControl.LCHConfigWindow.LCHTable.Scroll(ScrollType.ScrollDown);
        }

        private void m_FirstPage_Btn_Clicked(object sender, EventArgs e)
        {
            m_QuadView.LCHConfigControl.LCHConfigWindow.LCHTable.Scroll(ScrollType.FirstPage);
        }

        private void m_LastPage_Btn_Clicked(object sender, EventArgs e)
        {
            m_QuadView.LCHConfigControl.LCHConfigWindow.LCHTable.Scroll(ScrollType.LastPage);
        }

        /// <summary>
        /// Runs when the scroll panel opened from the I/Q error key is activated; sender is that
        /// panel.
        /// </summary>
        private void OnTableScrollMenuActivated(object sender, EventArgs e)
        {
            // If sender is not a ScrollPanelInfo, no buttons are wired.
            ScrollPanelInfo panelInfo = sender as ScrollPanelInfo;
            if(panelInfo != null)
            {
                // Plain assignment rather than +=, so each activation replaces the previous
                // handler instead of adding a second one that would scroll twice.
                panelInfo.PrevPage_Btn.Click = new EventHandler(m_PrevPage_Btn_Clicked);
                panelInfo.NextPage_Btn.Click = new EventHandler(m_NextPage_Btn_Clicked);
                panelInfo.ScrollUp_Btn.Click = new EventHandler(m_ScrollUp_Btn_Clicked);
                panelInfo.ScrollDown_Btn.Click = new EventHandler(m_ScrollDown_Btn_Clicked);
                panelInfo.FirstPage_Btn.Click = new EventHandler(m_FirstPage_Btn_Clicked);
                panelInfo.LastPage_Btn.Click = new EventHandler(m_LastPage_Btn_Clicked);
            }
        }
        
    }
}
