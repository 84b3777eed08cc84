/*
 * Builds the View/Display soft-key menu for the T2 EVM measurement: nine keys, each tagged with a
 * ViewType, laid out over two pages and bound as one group to the "DispViewType" enum parameter
 * from the data dictionary. Five keys branch to submenus. Two of those open a ScrollPanelInfo and
 * hand it a callback from this class; the callback wires that panel's six scroll buttons to either
 * the L1 signalling PLP table or the MER vs PLP table. The views those scroll handlers reach come
 * from the constructor's args. The constructor runs InitializePanelInfo1 before BindData because
 * BindData groups the key objects that InitializePanelInfo1 creates.
 */
using System;
using System.Text;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Panel description for the View/Display menu; the base class receives the same data and args
	/// before this constructor reads them.
	/// </summary>
	internal class T2EVMViewDisplayPanelInfo : ViewDisplayPanelInfo
	{
		/// <summary>
		/// Kept so BindData can fetch the DispViewType parameter after the keys exist.
		/// </summary>
		private IDataDictionary m_data;
		/// <summary>
		/// Taken from args[1]; stays null when args is null, shorter than four, or holds another
		/// type there, and is then passed as null to the IQ error key's submenu.
		/// </summary>
		private QuadView m_QuadView;
		/// <summary>
		/// Taken from args[2]; every L1 signalling scroll handler walks from this object down to
		/// the PLP table without a null check.
		/// </summary>
		private L1SignallingView m_L1SigView;
		/// <summary>
		/// Taken from args[3]; every MER vs PLP scroll handler walks from this object down to its
		/// table without a null check.
		/// </summary>
		private MERvsPLPView m_PLPMERView;

		#region Panel Components
		//button group items
		protected IOneOfNSelectionBranchSoftKeyInfo m_IQPolarConstView;
		/// <summary>
		/// Branch keys open a submenu through BranchContext when pressed; the first five keys all
		/// use this type.
		/// </summary>
		protected IOneOfNSelectionBranchSoftKeyInfo m_IQErrorView;
		protected IOneOfNSelectionBranchSoftKeyInfo m_FreqResponseView;
		protected IOneOfNSelectionBranchSoftKeyInfo m_ImpulseRespView;
		protected IOneOfNSelectionBranchSoftKeyInfo m_L1SignallingView;

		/// <summary>
		/// A plain selection key rather than a branch key, so it carries no BranchContext and opens
		/// no submenu.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo m_MERvsTimeView;

		protected IOneOfNSelectionBranchSoftKeyInfo m_MERvsPLPView;

		protected IOneOfNSelectionSoftKeyInfo m_NumericResultView;
		protected IOneOfNSelectionSoftKeyInfo m_BERResultView;

		#endregion Panel Components

		//******************************************************************

		#region Panel Events, Methods, Control Handlers
		/// <summary>
		/// Constructor
		/// </summary>
		public T2EVMViewDisplayPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			m_data = data;

			// All three views are read only when at least four elements are present; for example,
			// an args of length 3 leaves all three fields null, and args[0] is not read here.
			if (args != null && args.Length >= 4)
			{
				m_QuadView = args[1] as QuadView;
				m_L1SigView = args[2] as L1SignallingView;
				m_PLPMERView = args[3] as MERvsPLPView;
			}

			// Must precede BindData, which puts the key fields into the one-of-N group and would
			// otherwise group nulls.
			InitializePanelInfo1();
			this.Display.HelpContext = 3440;
			this.HelpContext = 41512;
			BindData();
		}

		/// <summary>
		/// Initialize the SoftKeyInfo objects and Collections for this panel</summary>
		public void InitializePanelInfo1()
		{
			ResourceManager rm = new ResourceManager(typeof(T2EVMViewDisplayPanelInfo));

			//button group items
			m_IQPolarConstView = SoftKeyInfoFactory.CreateInstance(m_IQPolarConstView);
			m_IQErrorView = SoftKeyInfoFactory.CreateInstance(m_IQErrorView);
			m_FreqResponseView = SoftKeyInfoFactory.CreateInstance(m_FreqResponseView);
			m_ImpulseRespView = SoftKeyInfoFactory.CreateInstance(m_ImpulseRespView);
			m_L1SignallingView = SoftKeyInfoFactory.CreateInstance(m_L1SignallingView);

			m_MERvsTimeView = SoftKeyInfoFactory.CreateInstance(m_MERvsTimeView);

			m_MERvsPLPView = SoftKeyInfoFactory.CreateInstance(m_MERvsPLPView);

			m_NumericResultView = SoftKeyInfoFactory.CreateInstance(m_NumericResultView);
			m_BERResultView = SoftKeyInfoFactory.CreateInstance(m_BERResultView);

			//button group items
			m_IQPolarConstView.ButtonStyle = BranchStyle.Type2;
			m_IQPolarConstView.LabelText1 = rm.GetString("IQPolarConstLabelText1");
			m_IQPolarConstView.LabelText2 = rm.GetString("IQPolarConstLabelText2");
			m_IQPolarConstView.UserEnabled = true;
			m_IQPolarConstView.Enabled = true;
			m_IQPolarConstView.KeyState = SoftKeyStates.Off;
			m_IQPolarConstView.SelectedKeyState = false;
			m_IQPolarConstView.Name = "m_IQPolarButton";
			m_IQPolarConstView.Visible = true;
			// Pressing this key activates CarrierNumSettingsPanelInfo with no arguments.
			m_IQPolarConstView.BranchContext = new SoftPanelActivationInfo(typeof(CarrierNumSettingsPanelInfo));
			m_IQPolarConstView.Position = 1;
			m_IQPolarConstView.ButtonData = ViewType.IQPolarDiagram;
			m_IQPolarConstView.HelpContext = 41513;

			m_IQErrorView.ButtonStyle = BranchStyle.Type4;
			m_IQErrorView.LabelText1 = rm.GetString("IQErrorLabelText1");
			m_IQErrorView.SupplementalText = rm.GetString("IQErrorSupplementalText");
			m_IQErrorView.UserEnabled = true;
			m_IQErrorView.Enabled = true;
			m_IQErrorView.KeyState = SoftKeyStates.Off;
			m_IQErrorView.SelectedKeyState = false;
			m_IQErrorView.Name = "m_IQErrorButton";
			m_IQErrorView.Visible = true;
			// The quad view taken from args[1] is the only argument handed to the PLP index
			// submenu.
			m_IQErrorView.BranchContext = new SoftPanelActivationInfo(typeof(PLPIndexPanelInfo), new object[] { m_QuadView });
			m_IQErrorView.Position = 2;
			m_IQErrorView.ButtonData = ViewType.IQError;
			m_IQErrorView.HelpContext = 41517;

			m_FreqResponseView.ButtonStyle = BranchStyle.Type3;
			m_FreqResponseView.LabelText1 = rm.GetString("FreqRespLabelText1");
			m_FreqResponseView.LabelText2 = rm.GetString("FreqRespLabelText2");
			m_FreqResponseView.LabelText3 = rm.GetString("FreqRespLabelText3");
			m_FreqResponseView.UserEnabled = true;
			m_FreqResponseView.Enabled = true;
			m_FreqResponseView.KeyState = SoftKeyStates.Off;
			m_FreqResponseView.SelectedKeyState = false;
			m_FreqResponseView.Name = "m_FreqRespButton";
			m_FreqResponseView.Visible = true;
			m_FreqResponseView.BranchContext = new SoftPanelActivationInfo(typeof(CFRPanelInfo));
			m_FreqResponseView.Position = 3;
			m_FreqResponseView.ButtonData = ViewType.CFR;
			m_FreqResponseView.HelpContext = 41518;

			m_ImpulseRespView.ButtonStyle = BranchStyle.Type3;
			m_ImpulseRespView.LabelText1 = rm.GetString("ImpulseRespLabelText1");
			m_ImpulseRespView.LabelText2 = rm.GetString("ImpulseRespLabelText2");
			m_ImpulseRespView.LabelText3 = rm.GetString("ImpulseRespLabelText3");
			m_ImpulseRespView.UserEnabled = true;
			m_ImpulseRespView.Enabled = true;
			m_ImpulseRespView.KeyState = SoftKeyStates.Off;
			m_ImpulseRespView.SelectedKeyState = false;
			m_ImpulseRespView.Name = "m_ImpulseRespButton";
			m_ImpulseRespView.Visible = true;
			m_ImpulseRespView.BranchContext = new SoftPanelActivationInfo(typeof(CIRPanelInfo));
			m_ImpulseRespView.Position = 4;
			m_ImpulseRespView.ButtonData = ViewType.CIR;
			m_ImpulseRespView.HelpContext = 41519;

			m_L1SignallingView.ButtonStyle = BranchStyle.Type1;
			m_L1SignallingView.LabelText1 = rm.GetString("L1SignallingLabelText1");
			m_L1SignallingView.KeyState = SoftKeyStates.Off;
			m_L1SignallingView.SelectedKeyState = false;
			m_L1SignallingView.Name = "L1SignallingView";
			m_L1SignallingView.UserEnabled = true;
			m_L1SignallingView.Enabled = true;
			m_L1SignallingView.Visible = true;
			// The ScrollPanelInfo gets a callback plus a string naming this view; the callback
			// decides which table its buttons scroll.
			m_L1SignallingView.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new object[] { new EventHandler(this.OnTableScrollMenuActivated), "T2_L1SignallingView" });
			m_L1SignallingView.Position = 5;
			m_L1SignallingView.ButtonData = ViewType.L1Signalling;
			m_L1SignallingView.HelpContext = 41521;

			// Immediate-action keys select their view directly; none of the four second-page keys
			// after this one has a submenu except MER vs PLP.
			m_MERvsTimeView.ButtonStyle = ImmediateActionStyle.Type1;
			m_MERvsTimeView.LabelText1 = rm.GetString("MERvsTimeLabelText1");
			m_MERvsTimeView.KeyState = SoftKeyStates.Off;
			m_MERvsTimeView.SelectedKeyState = false;
			m_MERvsTimeView.Name = "m_MERvsTimeView";
			m_MERvsTimeView.UserEnabled = true;
			m_MERvsTimeView.Enabled = true;
			m_MERvsTimeView.Visible = true;
			// Positions restart after the page break: the first page uses 1 to 5 and the second
			// page 0 to 3.
			m_MERvsTimeView.Position = 0;
			m_MERvsTimeView.ButtonData = ViewType.MERvsTime;
			m_MERvsTimeView.HelpContext = 41522;

			m_MERvsPLPView.ButtonStyle = BranchStyle.Type1;
			m_MERvsPLPView.LabelText1 = rm.GetString("MERvsPLPLabelText1");
			m_MERvsPLPView.KeyState = SoftKeyStates.Off;
			m_MERvsPLPView.SelectedKeyState = false;
			m_MERvsPLPView.Name = "MERvsPLPView";
			m_MERvsPLPView.UserEnabled = true;
			m_MERvsPLPView.Enabled = true;
			m_MERvsPLPView.Visible = true;
			// Same ScrollPanelInfo type as the L1 signalling key, but with the PLP MER callback
			// and its own view name string.
			m_MERvsPLPView.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new object[] { new EventHandler(this.OnTableScrollMenuActivated_PLPMER), "T2_MERvsPLPView" });
			m_MERvsPLPView.Position = 1;
			m_MERvsPLPView.ButtonData = ViewType.MERvsPLP;
			m_MERvsPLPView.HelpContext = 41548;

			m_NumericResultView.ButtonStyle = ImmediateActionStyle.Type1;
			m_NumericResultView.LabelText1 = rm.GetString("NumericResultLabelText1");
			m_NumericResultView.UserEnabled = true;
			m_NumericResultView.Enabled = true;
			m_NumericResultView.KeyState = SoftKeyStates.Off;
			m_NumericResultView.SelectedKeyState = false;
			m_NumericResultView.Name = "m_NumericResultView";
			m_NumericResultView.Visible = true;
			m_NumericResultView.Position = 2;
			m_NumericResultView.ButtonData = ViewType.Summary;
			m_NumericResultView.HelpContext = 41523;

			m_BERResultView.ButtonStyle = ImmediateActionStyle.Type1;
			m_BERResultView.LabelText1 = rm.GetString("BERResultLabelText1");
			m_BERResultView.UserEnabled = true;
			m_BERResultView.Enabled = true;
			m_BERResultView.KeyState = SoftKeyStates.Off;
			m_BERResultView.SelectedKeyState = false;
			m_BERResultView.Name = "m_BERResultView";
			m_BERResultView.Visible = true;
			m_BERResultView.Position = 3;
			m_BERResultView.ButtonData = ViewType.BER;
			m_BERResultView.HelpContext = 41576;

			// Add order sets layout: the five branch-style view keys fill the first page and
			// AddPageBreak starts a second page for the remaining four.
			Add(m_IQPolarConstView);
			Add(m_IQErrorView);
			Add(m_FreqResponseView);
			Add(m_ImpulseRespView);
			Add(m_L1SignallingView);
			AddPageBreak();
			Add(m_MERvsTimeView);
			Add(m_MERvsPLPView);
			Add(m_NumericResultView);
			Add(m_BERResultView);

			// The title is a localized resource string while Name is a fixed literal.
			Title = rm.GetString("Title");
			Name = "View/Display";
		}

		//******************************************************************
		private void BindData()
		{
			// All nine keys, on both pages, form one group, so the selection spans the page break.
			IOneOfNSelectionInfo[] oneOfNGroup ={
					this.m_IQPolarConstView,
					this.m_IQErrorView,
					this.m_FreqResponseView,
					this.m_ImpulseRespView,
					this.m_L1SignallingView,
					this.m_MERvsTimeView,
					this.m_MERvsPLPView,
					this.m_NumericResultView,
					this.m_BERResultView
			};
			OneOfNInfoList oneOfNList = new OneOfNInfoList(oneOfNGroup);
			// The group follows the DispViewType enum parameter looked up by that name in the
			// panel's data dictionary.
			oneOfNList.BindParameter = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("DispViewType");
			// Registering the list with the panel is what makes the group take effect.
			this.OneOfNInfoListCollection.Add(oneOfNList);
		}
		#endregion Panel Events, Methods, Control Handlers

		#region TableScroll

		#region SearchResult_L1Signalling
		/// <summary>
		/// Each of these six handlers scrolls the L1 signalling PLP table by one ScrollType: page
		/// back, page forward, line up, line down, first or last.
		/// </summary>
		private void m_PrevPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_L1SigView.L1SignallingControl.L1SignallingWindow.L1Signalling_PLPTable.Scroll(ScrollType.PrevPage);
		}
		private void m_NextPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_L1SigView.L1SignallingControl.L1SignallingWindow.L1Signalling_PLPTable.Scroll(ScrollType.NextPage);
		}
		private void m_ScrollUp_Btn_Clicked(object sender, EventArgs e)
		{
			m_L1SigView.L1SignallingControl.L1SignallingWindow.L1Signalling_PLPTable.Scroll(ScrollType.LineUp);
		}
		private void m_ScrollDown_Btn_Clicked(object sender, EventArgs e)
		{
			m_L1SigView.L1SignallingControl.L1SignallingWindow.L1Signalling_PLPTable.Scroll(ScrollType.LineDown);
		}
		private void m_FirstPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_L1SigView.L1SignallingControl.L1SignallingWindow.L1Signalling_PLPTable.Scroll(ScrollType.First);
		}
		private void m_LastPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_L1SigView.L1SignallingControl.L1SignallingWindow.L1Signalling_PLPTable.Scroll(ScrollType.Last);
		}

		/// <summary>
		/// Runs with the scroll panel as sender; any other sender type is ignored and no buttons
		/// are wired.
		/// </summary>
		private void OnTableScrollMenuActivated(object sender, EventArgs e)
		{
			ScrollPanelInfo tableScrollMenuInfo = sender as ScrollPanelInfo;
			if (tableScrollMenuInfo != null)
			{
				// Click is assigned, not added to, so a repeated activation replaces the previous
				// handler instead of stacking a second one.
				tableScrollMenuInfo.PrevPage_Btn.Click = new EventHandler(m_PrevPage_Btn_Clicked);
				tableScrollMenuInfo.NextPage_Btn.Click = new EventHandler(m_NextPage_Btn_Clicked);
				tableScrollMenuInfo.ScrollUp_Btn.Click = new EventHandler(m_ScrollUp_Btn_Clicked);
				tableScrollMenuInfo.ScrollDown_Btn.Click = new EventHandler(m_ScrollDown_Btn_Clicked);
				tableScrollMenuInfo.FirstPage_Btn.Click = new EventHandler(m_FirstPage_Btn_Clicked);
				tableScrollMenuInfo.LastPage_Btn.Click = new EventHandler(m_LastPage_Btn_Clicked);
			}
		}

		#endregion SearchResult_L1Signalling

		#region SearchResult_PLPMER
		/// <summary>
		/// Mirror of the L1 signalling handlers, aimed at the MER vs PLP table of the view taken
		/// from args[3].
		/// </summary>
		private void m_PLPMERPrevPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_PLPMERView.MERvsPLPControl.MERvsPLPWindow.MERvsPLPTable.Scroll(ScrollType.PrevPage);
		}
		private void m_PLPMERNextPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_PLPMERView.MERvsPLPControl.MERvsPLPWindow.MERvsPLPTable.Scroll(ScrollType.NextPage);
		}
		private void m_PLPMERScrollUp_Btn_Clicked(object sender, EventArgs e)
		{
			m_PLPMERView.MERvsPLPControl.MERvsPLPWindow.MERvsPLPTable.Scroll(ScrollType.LineUp);
		}
		private void m_PLPMERScrollDown_Btn_Clicked(object sender, EventArgs e)
		{
			m_PLPMERView.MERvsPLPControl.MERvsPLPWindow.MERvsPLPTable.Scroll(ScrollType.LineDown);
		}
		private void m_PLPMERFirstPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_PLPMERView.MERvsPLPControl.MERvsPLPWindow.MERvsPLPTable.Scroll(ScrollType.First);
		}
		private void m_PLPMERLastPage_Btn_Clicked(object sender, EventArgs e)
		{
			m_PLPMERView.MERvsPLPControl.MERvsPLPWindow.MERvsPLPTable.Scroll(ScrollType.Last);
		}

		/// <summary>
		/// Identical to OnTableScrollMenuActivated except for the table its handlers target; since
		/// both branch keys open the same panel type, this wiring alone decides which table
		/// scrolls.
		/// </summary>
		private void OnTableScrollMenuActivated_PLPMER(object sender, EventArgs e)
		{
			ScrollPanelInfo tableScrollMenuInfo = sender as ScrollPanelInfo;
			if (tableScrollMenuInfo != null)
			{
				tableScrollMenuInfo.PrevPage_Btn.Click = new EventHandler(m_PLPMERPrevPage_Btn_Clicked);
				tableScrollMenuInfo.NextPage_Btn.Click = new EventHandler(m_PLPMERNextPage_Btn_Clicked);
				tableScrollMenuInfo.ScrollUp_Btn.Click = new EventHandler(m_PLPMERScrollUp_Btn_Clicked);
				tableScrollMenuInfo.ScrollDown_Btn.Click = new EventHandler(m_PLPMERScrollDown_Btn_Clicked);
				tableScrollMenuInfo.FirstPage_Btn.Click = new EventHandler(m_PLPMERFirstPage_Btn_Clicked);
				tableScrollMenuInfo.LastPage_Btn.Click = new EventHandler(m_PLPMERLastPage_Btn_Clicked);
			}
		}

		#endregion SearchResult_PLPMER

		#endregion TableScroll
	} //end - T2EVMViewDisplayPanelInfo
} //end namespace
