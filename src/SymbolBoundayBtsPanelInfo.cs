/*
 * Builds a paged soft-key panel in which every selection key writes one enumerated parameter,
 * "Symbol Boundary BTS", taken from the data dictionary. The constructor lays out the
 * symbol-boundary page and then six test-model pages, with page breaks between them. On each page
 * the keys are grouped into a one-of-N list bound to that parameter, and every key's branch
 * context is ReturnToPrevious. OnActivated picks the title and help context from the current page,
 * and on pages 1 and 2 it refreshes the readbacks of the six test-model branch keys from whichever
 * key matches the parameter's value. A home base-station flag is read once at construction; it
 * decides which keys are visible and how BindHelpContext maps a flat id array onto the keys.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements.TestModel;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	public partial class SymbolBoundayBtsPanelInfo : SoftPanelInfo
	{
		#region Private fields

		//BTS(downlink) parameters
		private IEnumParameter _SymbolBoundaryBs;
		private IBooleanParameter _HsdpaEnable;
		private IBooleanParameter _HspaPlusEnable;
		/// <summary>
		/// Copied once in the constructor, so key visibility and the help-id layout in
		/// BindHelpContext stay fixed for the life of this panel even if the dictionary value later
		/// changes.
		/// </summary>
		private bool _IsHomeBSEquiped;
		/// <summary>
		/// Index 0 holds the help id for the symbol-boundary pages and indices 1 to 6 hold those
		/// for the Test Model 1 to 6 pages; BindHelpContext fills the array and OnActivated reads
		/// it.
		/// </summary>
		private int[] PageHelpIDs = new int[7];

		// home page
		private IOneOfNSelectionSoftKeyInfo _AutoButton;
		private IOneOfNSelectionSoftKeyInfo _CustomButton;
		/// <summary>
		/// MoreSkeyInfo hands this key out only while pages 1 or 2 are current.
		/// </summary>
		private IMoreSoftKeyInfo _more;

		//Test Model-1 & 2 & 3 & 4 & 5 & 6
		private IOneOfNFanoutSoftKeyInfo _testModel1;
		/// <summary>
		/// Branch keys that reopen this panel type at one test-model page each;
		/// InitializeTestModelsComponent sets their target pages.
		/// </summary>
		private IOneOfNFanoutSoftKeyInfo _testModel2;
		private IOneOfNFanoutSoftKeyInfo _testModel3;
		private IOneOfNFanoutSoftKeyInfo _testModel4;
		private IOneOfNFanoutSoftKeyInfo _testModel5;
		private IOneOfNFanoutSoftKeyInfo _testModel6;

		//Test Model-1
		private IOneOfNSelectionSoftKeyInfo _W16DpcchWSccpch;
		private IOneOfNSelectionSoftKeyInfo _W32DpcchWSccpch;
		private IOneOfNSelectionSoftKeyInfo _W64DpcchWSccpch;
		private IOneOfNSelectionSoftKeyInfo _W4DpcchWSccpch;
		private IOneOfNSelectionSoftKeyInfo _W8DpcchWSccpch;

		//Test Model-2
		private IOneOfNSelectionSoftKeyInfo _Tm2wSccpch;

		//Test Model-3
		private IOneOfNSelectionSoftKeyInfo _TM3w16DpchwSccpch;
		private IOneOfNSelectionSoftKeyInfo _TM3w32DpchwSccpch;
		private IOneOfNSelectionSoftKeyInfo _TM3w4DpchwSccpch;
		private IOneOfNSelectionSoftKeyInfo _TM3w8DpchwSccpch;

		//Test Model-4
		private IOneOfNSelectionSoftKeyInfo _TM4wPCpich;
		private IOneOfNSelectionSoftKeyInfo _TM4;

		//Test Model-5
		private IOneOfNSelectionSoftKeyInfo _TM5w2HsPdschw6Dpch;
		private IOneOfNSelectionSoftKeyInfo _TM5w4HsPdschw14Dpch;
		private IOneOfNSelectionSoftKeyInfo _TM5w8HsPdschw30Dpch;
		private IOneOfNSelectionSoftKeyInfo _TM5wDpch4;

		//Test Model-6
		private IOneOfNSelectionSoftKeyInfo _TM6w8HsPdschw30Dpch;
		private IOneOfNSelectionSoftKeyInfo _TM6wDpch4;

		#endregion

		/// <summary>
		/// Constructor of SymbolBoundayBtsPanelInfo.
		/// </summary>
		/// <param name="data">The data dictionary for the application framework.</param>
		/// <param name="args">The arguments to the constructor consist of one element that is always the event handler(IOneOfNFanoutInfo.ActiveContext)</param>
		public SymbolBoundayBtsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args) : base(data, args)
		{
			_morePageAuto = false;
			// Every selection key on every page binds to this parameter; the as cast yields null
			// instead of throwing if the entry has another type.
			_SymbolBoundaryBs = data["Symbol Boundary BTS"] as IEnumParameter;
			_HsdpaEnable = data["Hsdpa Enable"] as IBooleanParameter;
			_HspaPlusEnable = data["Hspa Plus Enable"] as IBooleanParameter;
			// Defaults to false when the dictionary has no such entry, which hides the home
			// base-station keys and selects the shorter help-id layout.
			_IsHomeBSEquiped = false;
			if (data.Contains("IsHomeBsEquiped"))
			{
				_IsHomeBSEquiped = data.SafeGet<IBooleanParameter>("IsHomeBsEquiped").Value;
			}

			// OnActivated, attached here, chooses the title and help context from CurrentPage each
			// time this handler is raised.
			ActiveContext = new EventHandler(OnActivated);

			// init Symbol Boundary page
			InitializeSymbolBoundaryPanel();

			// Each page break starts a new page, so this call order sets the page numbers that
			// OnActivated switches on and that InitializeTestModelsComponent passes as targets (3
			// to 8 for Test Model 1 to 6); reordering these calls means changing both places.
			AddPageBreak();

			// init Test Model 1 page
			InitializeTestModel1Panel();

			AddPageBreak();

			// init Test Model 2 page
			InitializeTestModel2Panel();

			AddPageBreak();

			// init Test Model 3 page
			InitializeTestModel3Panel();

			AddPageBreak();

			// init Test Model 4 page
			InitializeTestModel4Panel();

			AddPageBreak();

			// init Test Model 5 page
			InitializeTestModel5Panel();

			AddPageBreak();

			// init Test Model 6 page
			InitializeTestModel6Panel();

			Name = "SymbolBoundayBtsPanelInfo";
			SkipLogging = true;


			// The optional first argument is invoked only after every page is built and the name
			// is set, so the handler sees the complete panel; a missing, null or non-EventHandler
			// argument is ignored.
			if (args != null && args.Length > 0 && args[0] != null)
			{
				EventHandler activate = args[0] as EventHandler;
				if (activate != null)
				{
					activate(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Pages 1 and 2 are the ones OnActivated treats as the symbol-boundary pages; every other
		/// page gets null.
		/// </summary>
		public override IMoreSoftKeyInfo MoreSkeyInfo
		{
			get
			{
				if (_currentPage == 1 || _currentPage == 2)
				{
					return _more;
				}
				return null;
			}
		}

		/// <summary>
		/// Finds the selection key whose ButtonData equals the parameter's current value, then
		/// copies that key's second and third label lines into the readbacks of each test-model
		/// branch key that is in Custom state.
		/// </summary>
		private void UpdateSymbolBoundaryLabel()
		{
			IOneOfNSelectionSoftKeyInfo selectedInfo = null;
			// The loop has no break, so if several keys in InfoList carry the same value, the last
			// one wins.
			foreach (object o in InfoList)
			{
				IOneOfNSelectionSoftKeyInfo info = o as IOneOfNSelectionSoftKeyInfo;
				if (info != null && _SymbolBoundaryBs.Value.Equals(info.ButtonData))
				{
					selectedInfo = info;
				}
			}
			// If the parameter holds a value that no key carries, the method returns and all
			// readbacks keep their old text.
			if (selectedInfo == null)
			{
				return;
			}

			IOneOfNFanoutSoftKeyInfo[] fanoutInfoList = new IOneOfNFanoutSoftKeyInfo[] { _testModel1, _testModel2, _testModel3, _testModel4, _testModel5, _testModel6 };
			foreach (IOneOfNFanoutSoftKeyInfo info in fanoutInfoList)
			{
				// Branch keys with no soft key attached are skipped; the others first take the
				// soft key's live state, so the Custom check below tests the state currently
				// shown.
				if (info.SoftKey != null)
				{
					info.KeyState = info.SoftKey.KeyState;
					if (info.KeyState == SoftKeyStates.Custom)
					{
						info.Readback1 = selectedInfo.LabelText2;
						info.Readback2 = selectedInfo.LabelText3;
					}
				}
			}
		}

		/// <summary>
		/// Creates the six branch keys, styles them as branches, turns off UserEnabled, labels them
		/// TestModel plus their number 1 to 6, and points each one at a page of a new instance of
		/// this panel type.
		/// </summary>
		private void InitializeTestModelsComponent()
		{
			_testModel1 = SoftKeyInfoFactory.CreateInstance(_testModel1);
			_testModel2 = SoftKeyInfoFactory.CreateInstance(_testModel2);
			_testModel3 = SoftKeyInfoFactory.CreateInstance(_testModel3);
			_testModel4 = SoftKeyInfoFactory.CreateInstance(_testModel4);
			_testModel5 = SoftKeyInfoFactory.CreateInstance(_testModel5);
			_testModel6 = SoftKeyInfoFactory.CreateInstance(_testModel6);

			_testModel1.ButtonStyle = OneOfNBranchStyle.Branch;
			_testModel1.KeyState = SoftKeyStates.PresetState;
			_testModel1.SetMultilineLabels(SoftpanelResources.TestModel + " 1");
			_testModel1.Name = "_testModel1";
			_testModel1.UserEnabled = false;

			_testModel2.ButtonStyle = OneOfNBranchStyle.Branch;
			_testModel2.KeyState = SoftKeyStates.PresetState;
			_testModel2.SetMultilineLabels(SoftpanelResources.TestModel + " 2");
			_testModel2.Name = "_testModel2";
			_testModel2.UserEnabled = false;

			_testModel3.ButtonStyle = OneOfNBranchStyle.Branch;
			_testModel3.KeyState = SoftKeyStates.PresetState;
			_testModel3.SetMultilineLabels(SoftpanelResources.TestModel + " 3");
			_testModel3.Name = "_testModel3";
			_testModel3.UserEnabled = false;

			_testModel4.ButtonStyle = OneOfNBranchStyle.Branch;
			_testModel4.KeyState = SoftKeyStates.PresetState;
			_testModel4.SetMultilineLabels(SoftpanelResources.TestModel + " 4");
			_testModel4.Name = "_testModel4";
			_testModel4.UserEnabled = false;

			_testModel5.ButtonStyle = OneOfNBranchStyle.Branch;
			_testModel5.KeyState = SoftKeyStates.PresetState;
			_testModel5.SetMultilineLabels(SoftpanelResources.TestModel + " 5");
			_testModel5.Name = "_testModel5";
			_testModel5.UserEnabled = false;

			_testModel6.ButtonStyle = OneOfNBranchStyle.Branch;
			_testModel6.KeyState = SoftKeyStates.PresetState;
			_testModel6.SetMultilineLabels(SoftpanelResources.TestModel + " 6");
			_testModel6.Name = "_testModel6";
			_testModel6.UserEnabled = false;

			// Targets 3 to 8 match the OnActivated cases titled Test Model 1 to 6, and
			// ConstructorArgs passes this panel's own constructor arguments to the new instance.
			_testModel1.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo), ConstructorArgs, 3);
			_testModel2.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo), ConstructorArgs, 4);
			_testModel3.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo), ConstructorArgs, 5);
			_testModel4.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo), ConstructorArgs, 6);
			_testModel5.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo), ConstructorArgs, 7);
			_testModel6.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo), ConstructorArgs, 8);
		}

		#region Test Model 1

		/// <summary>
		/// Builds the Test Model 1 page: five selection keys labelled from one format with model
		/// number 1 and a second number of 16, 32, 64, 4 or 8, all joined in one list bound to the
		/// symbol-boundary parameter.
		/// </summary>
		private void InitializeTestModel1Panel()
		{
			_W16DpcchWSccpch = SoftKeyInfoFactory.CreateInstance(_W16DpcchWSccpch);
			_W32DpcchWSccpch = SoftKeyInfoFactory.CreateInstance(_W32DpcchWSccpch);
			_W64DpcchWSccpch = SoftKeyInfoFactory.CreateInstance(_W64DpcchWSccpch);
			_W4DpcchWSccpch = SoftKeyInfoFactory.CreateInstance(_W4DpcchWSccpch);
			_W8DpcchWSccpch = SoftKeyInfoFactory.CreateInstance(_W8DpcchWSccpch);

			_W16DpcchWSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_W16DpcchWSccpch.KeyState = SoftKeyStates.PresetState;
			_W16DpcchWSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 1, 16));
			_W16DpcchWSccpch.Name = "_W16DpcchWSccpch";
			_W16DpcchWSccpch.SelectedKeyState = false;
			_W16DpcchWSccpch.UserEnabled = false;
			_W16DpcchWSccpch.Visible = true;


			_W32DpcchWSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_W32DpcchWSccpch.KeyState = SoftKeyStates.PresetState;
			_W32DpcchWSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 1, 32));
			_W32DpcchWSccpch.Name = "_W32DpcchWSccpch";
			_W32DpcchWSccpch.SelectedKeyState = false;
			_W32DpcchWSccpch.UserEnabled = false;
			_W32DpcchWSccpch.Visible = true;


			_W64DpcchWSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_W64DpcchWSccpch.KeyState = SoftKeyStates.PresetState;
			_W64DpcchWSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 1, 64));
			_W64DpcchWSccpch.Name = "_W64DpcchWSccpch";
			_W64DpcchWSccpch.SelectedKeyState = false;
			_W64DpcchWSccpch.UserEnabled = false;
			_W64DpcchWSccpch.Visible = true;

			_W4DpcchWSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_W4DpcchWSccpch.KeyState = SoftKeyStates.PresetState;
			_W4DpcchWSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 1, 4));
			_W4DpcchWSccpch.Name = "_W4DpcchWSccpch";
			_W4DpcchWSccpch.SelectedKeyState = false;
			_W4DpcchWSccpch.UserEnabled = false;
			// The 4 and 8 keys show only when the home base-station flag is set, yet they always
			// join the list below; BindHelpContext leaves them out when the flag is false so the
			// ids stay aligned.
			_W4DpcchWSccpch.Visible = _IsHomeBSEquiped;

			_W8DpcchWSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_W8DpcchWSccpch.KeyState = SoftKeyStates.PresetState;
			_W8DpcchWSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 1, 8));
			_W8DpcchWSccpch.Name = "_W8DpcchWSccpch";
			_W8DpcchWSccpch.SelectedKeyState = false;
			_W8DpcchWSccpch.UserEnabled = false;
			_W8DpcchWSccpch.Visible = _IsHomeBSEquiped;

			// Every key on every test-model page gets this same branch context.
			_W16DpcchWSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_W32DpcchWSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_W64DpcchWSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_W4DpcchWSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_W8DpcchWSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;

			// One OneOfNInfoList per page, bound to the shared parameter; each key's ButtonData is
			// the value that key stands for, and UpdateSymbolBoundaryLabel later matches the
			// parameter's value against these same ButtonData values.
			OneOfNInfoList infoList = new OneOfNInfoList(_W16DpcchWSccpch, _W32DpcchWSccpch, _W64DpcchWSccpch, _W4DpcchWSccpch, _W8DpcchWSccpch);
			infoList.BindParameter = _SymbolBoundaryBs;
			_W16DpcchWSccpch.ButtonData = TestModelWcdmaBsType.W16DpcchAndWSccpch;
			_W32DpcchWSccpch.ButtonData = TestModelWcdmaBsType.W32DpcchAndWSccpch;
			_W64DpcchWSccpch.ButtonData = TestModelWcdmaBsType.W64DpcchAndWSccpch;
			_W4DpcchWSccpch.ButtonData = TestModelWcdmaBsType.W4DpcchAndWSccpch;
			_W8DpcchWSccpch.ButtonData = TestModelWcdmaBsType.W8DpcchAndWSccpch;

			// The list is registered first, and then the keys are added to the page opened by the
			// latest page break in the constructor.
			OneOfNInfoListCollection.Add(infoList);

			Add(_W16DpcchWSccpch);
			Add(_W32DpcchWSccpch);
			Add(_W64DpcchWSccpch);
			Add(_W4DpcchWSccpch);
			Add(_W8DpcchWSccpch);


		}
		#endregion

		#region Test Model 2
		/// <summary>
		/// A one-key page whose key uses the ActivateState style, unlike the Normal style on the
		/// Test Model 1 and 3 keys.
		/// </summary>
		private void InitializeTestModel2Panel()
		{
			_Tm2wSccpch = SoftKeyInfoFactory.CreateInstance(_Tm2wSccpch);

			_Tm2wSccpch.ButtonStyle = ImmediateActionStyle.ActivateState;
			_Tm2wSccpch.KeyState = SoftKeyStates.PresetState;
			_Tm2wSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWSccpchFormat, 2));
			_Tm2wSccpch.Name = "_Tm2wSccpch";
			_Tm2wSccpch.SelectedKeyState = false;
			_Tm2wSccpch.UserEnabled = false;
			_Tm2wSccpch.Visible = true;

			_Tm2wSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Tm2wSccpch.ButtonData = TestModelWcdmaBsType.W2wSccpch;

			// The single key still gets its own list bound to the shared parameter, so selecting
			// it writes the same parameter as every other page.
			OneOfNInfoList infoList = new OneOfNInfoList();
			infoList.Add(_Tm2wSccpch);
			infoList.BindParameter = _SymbolBoundaryBs;
			OneOfNInfoListCollection.Add(infoList);
			Add(_Tm2wSccpch);
		}
		#endregion

		#region Test Model 3
		/// <summary>
		/// Same pattern as Test Model 1 but with four keys; the first format argument is 3, and the
		/// 4 and 8 keys again depend on the home base-station flag.
		/// </summary>
		private void InitializeTestModel3Panel()
		{
			_TM3w16DpchwSccpch = SoftKeyInfoFactory.CreateInstance(_TM3w16DpchwSccpch);
			_TM3w32DpchwSccpch = SoftKeyInfoFactory.CreateInstance(_TM3w32DpchwSccpch);
			_TM3w4DpchwSccpch = SoftKeyInfoFactory.CreateInstance(_TM3w4DpchwSccpch);
			_TM3w8DpchwSccpch = SoftKeyInfoFactory.CreateInstance(_TM3w8DpchwSccpch);

			_TM3w16DpchwSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM3w16DpchwSccpch.Enabled = true;
			_TM3w16DpchwSccpch.KeyState = SoftKeyStates.PresetState;
			_TM3w16DpchwSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 3, 16));
			_TM3w16DpchwSccpch.Name = "_TM3w16DpchwSccpch";
			_TM3w16DpchwSccpch.UserEnabled = false;
			_TM3w16DpchwSccpch.Visible = true;

			_TM3w32DpchwSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM3w32DpchwSccpch.Enabled = true;
			_TM3w32DpchwSccpch.KeyState = SoftKeyStates.PresetState;
			_TM3w32DpchwSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 3, 32));
			_TM3w32DpchwSccpch.Name = "_TM3w32DpchwSccpch";
			_TM3w32DpchwSccpch.UserEnabled = false;
			_TM3w32DpchwSccpch.Visible = true;

			_TM3w4DpchwSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM3w4DpchwSccpch.Enabled = true;
			_TM3w4DpchwSccpch.KeyState = SoftKeyStates.PresetState;
			_TM3w4DpchwSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 3, 4));
			_TM3w4DpchwSccpch.Name = "_TM3w4DpchwSccpch";
			_TM3w4DpchwSccpch.UserEnabled = false;
			_TM3w4DpchwSccpch.Visible = _IsHomeBSEquiped;

			_TM3w8DpchwSccpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM3w8DpchwSccpch.Enabled = true;
			_TM3w8DpchwSccpch.KeyState = SoftKeyStates.PresetState;
			_TM3w8DpchwSccpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelDpchWSccpchFormat, 3, 8));
			_TM3w8DpchwSccpch.Name = "_TM3w8DpchwSccpch";
			_TM3w8DpchwSccpch.UserEnabled = false;
			_TM3w8DpchwSccpch.Visible = _IsHomeBSEquiped;

			_TM3w16DpchwSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM3w32DpchwSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM3w4DpchwSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM3w8DpchwSccpch.BranchContext = SoftPanelInfo.ReturnToPrevious;

			OneOfNInfoList infoList = new OneOfNInfoList(_TM3w16DpchwSccpch, _TM3w32DpchwSccpch, _TM3w4DpchwSccpch, _TM3w8DpchwSccpch);
			infoList.BindParameter = _SymbolBoundaryBs;
			_TM3w16DpchwSccpch.ButtonData = TestModelWcdmaBsType.W16Dpch2AndWSccpch;
			_TM3w32DpchwSccpch.ButtonData = TestModelWcdmaBsType.W32Dpch2AndWSccpch;
			_TM3w4DpchwSccpch.ButtonData = TestModelWcdmaBsType.W4Dpch2AndWSccpch;
			_TM3w8DpchwSccpch.ButtonData = TestModelWcdmaBsType.W8Dpch2AndWSccpch;

			OneOfNInfoListCollection.Add(infoList);

			Add(_TM3w16DpchwSccpch);
			Add(_TM3w32DpchwSccpch);
			Add(_TM3w4DpchwSccpch);
			Add(_TM3w8DpchwSccpch);
		}
		#endregion

		#region Test Model 4
		/// <summary>
		/// Two keys that are always visible: _TM4wPCpich uses ActivateState and is given no
		/// KeyState here, while _TM4 is given no ButtonStyle and is labelled with TestModel and "4"
		/// alone.
		/// </summary>
		private void InitializeTestModel4Panel()
		{
			_TM4wPCpich = SoftKeyInfoFactory.CreateInstance(_TM4wPCpich);
			_TM4 = SoftKeyInfoFactory.CreateInstance(_TM4);

			_TM4wPCpich.ButtonStyle = ImmediateActionStyle.ActivateState;
			_TM4wPCpich.Enabled = true;
			_TM4wPCpich.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWPcpichFormat, 4));
			_TM4wPCpich.Name = "_TM4wPCpich";
			_TM4wPCpich.UserEnabled = false;
			_TM4wPCpich.Visible = true;

			_TM4.Enabled = true;
			_TM4.KeyState = SoftKeyStates.PresetState;
			_TM4.SetMultilineLabels(SoftpanelResources.TestModel + " " + "4");
			_TM4.Name = "_TM4";
			_TM4.UserEnabled = false;
			_TM4.Visible = true;

			_TM4wPCpich.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM4.BranchContext = SoftPanelInfo.ReturnToPrevious;

			OneOfNInfoList infoList = new OneOfNInfoList(_TM4wPCpich, _TM4);
			infoList.BindParameter = _SymbolBoundaryBs;
			_TM4wPCpich.ButtonData = TestModelWcdmaBsType.W12Cpich;
			_TM4.ButtonData = TestModelWcdmaBsType.W2Cpich;

			OneOfNInfoListCollection.Add(infoList);

			Add(_TM4wPCpich);
			Add(_TM4);
		}
		#endregion

		#region Test Model 5
		/// <summary>
		/// Four keys from a format that takes the model number and then two counts; the last one,
		/// formatted with 5, 4, 4, is visible only with the home base-station flag set.
		/// </summary>
		private void InitializeTestModel5Panel()
		{
			_TM5w2HsPdschw6Dpch = SoftKeyInfoFactory.CreateInstance(_TM5w2HsPdschw6Dpch);
			_TM5w4HsPdschw14Dpch = SoftKeyInfoFactory.CreateInstance(_TM5w4HsPdschw14Dpch);
			_TM5w8HsPdschw30Dpch = SoftKeyInfoFactory.CreateInstance(_TM5w8HsPdschw30Dpch);
			_TM5wDpch4 = SoftKeyInfoFactory.CreateInstance(_TM5wDpch4);

			_TM5w2HsPdschw6Dpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM5w2HsPdschw6Dpch.Enabled = true;
			_TM5w2HsPdschw6Dpch.KeyState = SoftKeyStates.PresetState;
			_TM5w2HsPdschw6Dpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWHspdschWDpchFormat, 5, 2, 6));
			_TM5w2HsPdschw6Dpch.Name = "_TM5w2HsPdschw6Dpch";
			_TM5w2HsPdschw6Dpch.UserEnabled = false;
			_TM5w2HsPdschw6Dpch.Visible = true;

			_TM5w4HsPdschw14Dpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM5w4HsPdschw14Dpch.Enabled = true;
			_TM5w4HsPdschw14Dpch.KeyState = SoftKeyStates.PresetState;
			_TM5w4HsPdschw14Dpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWHspdschWDpchFormat, 5, 4, 14));
			_TM5w4HsPdschw14Dpch.Name = "_TM5w4HsPdschw14Dpch";
			_TM5w4HsPdschw14Dpch.UserEnabled = false;
			_TM5w4HsPdschw14Dpch.Visible = true;

			_TM5w8HsPdschw30Dpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM5w8HsPdschw30Dpch.Enabled = true;
			_TM5w8HsPdschw30Dpch.KeyState = SoftKeyStates.PresetState;
			_TM5w8HsPdschw30Dpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWHspdschWDpchFormat, 5, 8, 30));
			// In BindHelpContext this key is the last of the three Test Model 5 keys that are
			// always present, so it is the last to take an id when the flag is off.
			_TM5w8HsPdschw30Dpch.Name = "_TM5w8HsPdschw30Dpch";
			_TM5w8HsPdschw30Dpch.UserEnabled = false;
			_TM5w8HsPdschw30Dpch.Visible = true;

			_TM5wDpch4.ButtonStyle = ImmediateActionStyle.Normal;
			_TM5wDpch4.Enabled = true;
			_TM5wDpch4.KeyState = SoftKeyStates.PresetState;
			_TM5wDpch4.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWHspdschWDpchFormat, 5, 4, 4));
			_TM5wDpch4.Name = "_TM5wDpch4";
			_TM5wDpch4.UserEnabled = false;
			_TM5wDpch4.Visible = _IsHomeBSEquiped;

			_TM5w2HsPdschw6Dpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM5w4HsPdschw14Dpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM5w8HsPdschw30Dpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM5wDpch4.BranchContext = SoftPanelInfo.ReturnToPrevious;

			OneOfNInfoList infoList = new OneOfNInfoList(_TM5w2HsPdschw6Dpch, _TM5w4HsPdschw14Dpch, _TM5w8HsPdschw30Dpch, _TM5wDpch4);
			infoList.BindParameter = _SymbolBoundaryBs;
			_TM5w2HsPdschw6Dpch.ButtonData = TestModelWcdmaBsType.W2HspdschW6Dpch;
			_TM5w4HsPdschw14Dpch.ButtonData = TestModelWcdmaBsType.W4HspdschW14Dpch;
			_TM5w8HsPdschw30Dpch.ButtonData = TestModelWcdmaBsType.W8HspdschWDpch30;
			_TM5wDpch4.ButtonData = TestModelWcdmaBsType.W4HspdschWDpch4;

			OneOfNInfoListCollection.Add(infoList);

			Add(_TM5w2HsPdschw6Dpch);
			Add(_TM5w4HsPdschw14Dpch);
			Add(_TM5w8HsPdschw30Dpch);
			Add(_TM5wDpch4);


		}
		#endregion

		#region Test Model 6
		/// <summary>
		/// Two keys; the one formatted with 6, 4, 4 is visible only with the home base-station
		/// flag, and BindHelpContext drops it from the id list when the flag is off.
		/// </summary>
		private void InitializeTestModel6Panel()
		{
			_TM6w8HsPdschw30Dpch = SoftKeyInfoFactory.CreateInstance(_TM6w8HsPdschw30Dpch);
			_TM6wDpch4 = SoftKeyInfoFactory.CreateInstance(_TM6wDpch4);

			_TM6w8HsPdschw30Dpch.ButtonStyle = ImmediateActionStyle.Normal;
			_TM6w8HsPdschw30Dpch.Enabled = true;
			_TM6w8HsPdschw30Dpch.KeyState = SoftKeyStates.PresetState;
			_TM6w8HsPdschw30Dpch.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWHspdschWDpchFormat, 6, 8, 30));
			_TM6w8HsPdschw30Dpch.Name = "_TM6w8HsPdschw30Dpch";
			_TM6w8HsPdschw30Dpch.UserEnabled = false;
			_TM6w8HsPdschw30Dpch.Visible = true;

			_TM6wDpch4.ButtonStyle = ImmediateActionStyle.Normal;
			_TM6wDpch4.Enabled = true;
			_TM6wDpch4.KeyState = SoftKeyStates.PresetState;
			_TM6wDpch4.SetMultilineLabels(string.Format(SoftpanelResources.TestModelWHspdschWDpchFormat, 6, 4, 4));
			_TM6wDpch4.Name = "_TM6wDpch4";
			_TM6wDpch4.UserEnabled = false;
			_TM6wDpch4.Visible = _IsHomeBSEquiped;

			_TM6w8HsPdschw30Dpch.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_TM6wDpch4.BranchContext = SoftPanelInfo.ReturnToPrevious;

			OneOfNInfoList infoList = new OneOfNInfoList(_TM6w8HsPdschw30Dpch, _TM6wDpch4);
			infoList.BindParameter = _SymbolBoundaryBs;
			_TM6w8HsPdschw30Dpch.ButtonData = TestModelWcdmaBsType.Tm6W8HspdschWDpch30;
			_TM6wDpch4.ButtonData = TestModelWcdmaBsType.Tm6W4HspdschWDpch4;

			OneOfNInfoListCollection.Add(infoList);

			Add(_TM6w8HsPdschw30Dpch);
			Add(_TM6wDpch4);

		}
		#endregion
		/// <summary>
		/// Event handler for OnActivated
		/// </summary>
		private void OnActivated(object sender, EventArgs ea)
		{
			// Page 0 sets nothing. Pages 1 and 2 share the symbol-boundary title, refresh the
			// branch readbacks and set help on SoftPanel. Pages 3 to 8 each read PageHelpIDs[page
			// - 2]: for example, page 5 shows Test Model 3 with PageHelpIDs[3].
			switch (CurrentPage)
			{
				case 0:
					break;

				case 1:
				case 2:
					Title = SoftpanelResources.SymbBoundaryTitle;
					UpdateSymbolBoundaryLabel();
					SoftPanel.HelpContext = PageHelpIDs[0];
					break;

				case 3:
					Title = SoftpanelResources.TestModelTitle + " 1";
					HelpContext = PageHelpIDs[1];
					break;

				case 4:
					Title = SoftpanelResources.TestModelTitle + " 2";
					HelpContext = PageHelpIDs[2];
					break;

				case 5:
					Title = SoftpanelResources.TestModelTitle + " 3";
					HelpContext = PageHelpIDs[3];
					break;

				case 6:
					Title = SoftpanelResources.TestModelTitle + " 4";
					HelpContext = PageHelpIDs[4];
					break;

				case 7:
					Title = SoftpanelResources.TestModelTitle + " 5";
					HelpContext = PageHelpIDs[5];
					break;

				case 8:
					Title = SoftpanelResources.TestModelTitle + " 6";
					HelpContext = PageHelpIDs[6];
					break;
			}
		}

		/// <summary>
		/// Hands out help ids from a flat array: ids[0] goes to the home page and the Auto key,
		/// then one id per key in the order of allKeyInfo, then the next id to the Custom key. A
		/// null array or one with 17 or fewer entries changes nothing.
		/// </summary>
		public virtual void BindHelpContext(int[] ids)
		{
			if (ids != null && ids.Length > 17)
			{
				ISoftKeyInfo[] allKeyInfo;
				// This list must follow the same flag as the Visible settings so that hidden home
				// base-station keys take no ids; without the flag it holds 18 keys, with it 24.
				if (!_IsHomeBSEquiped)
				{
					 allKeyInfo = new ISoftKeyInfo[]
					{ 
						_testModel1    , _W16DpcchWSccpch, _W32DpcchWSccpch, _W64DpcchWSccpch,
						_testModel2    , _Tm2wSccpch,
						_testModel3    ,   _TM3w16DpchwSccpch, _TM3w32DpchwSccpch,
						_testModel4    ,   _TM4wPCpich, _TM4,			

						_testModel5    , _TM5w2HsPdschw6Dpch, _TM5w4HsPdschw14Dpch, _TM5w8HsPdschw30Dpch,
						_testModel6    , _TM6w8HsPdschw30Dpch
					};
				}
				else
				{
					 allKeyInfo = new ISoftKeyInfo[]
					{ 
						_testModel1    , _W16DpcchWSccpch, _W32DpcchWSccpch, _W64DpcchWSccpch, _W4DpcchWSccpch, _W8DpcchWSccpch,
						_testModel2    , _Tm2wSccpch,
						_testModel3    ,   _TM3w16DpchwSccpch, _TM3w32DpchwSccpch, _TM3w4DpchwSccpch, _TM3w8DpchwSccpch,
						_testModel4    ,   _TM4wPCpich, _TM4,			

						_testModel5    , _TM5w2HsPdschw6Dpch, _TM5w4HsPdschw14Dpch, _TM5w8HsPdschw30Dpch, _TM5wDpch4,
						_testModel6    , _TM6w8HsPdschw30Dpch, _TM6wDpch4
					};
				}
				
				// ids[0]: home page
				// ids[1..]: one for each button, in the order above
				PageHelpIDs[0] = ids[0];
				_AutoButton.HelpContext = ids[0];
				// The Custom key takes the index just past the last key: 1 + 18 = 19 without the
				// home base-station flag, or 1 + 24 = 25 with it.
				_CustomButton.HelpContext = (_IsHomeBSEquiped)? ids[25] : ids[19];

				// Starts at 1 because ids[0] already went to the home page and the Auto key.
				int count = 1;
				
				// Each branch key takes the id before its page's keys, so with the flag off the
				// Test Model 1 to 6 branch keys take ids[1], ids[5], ids[7], ids[10], ids[13] and
				// ids[17].
				foreach (ISoftKeyInfo info in allKeyInfo)
				{
					info.HelpContext = ids[count++];
				}

				// first HelpContext for each page.
				PageHelpIDs[1] = _testModel1.HelpContext;
				// Each page's help is the id its branch key took in the loop, so with the flag on
				// Test Model 2 gets ids[7] and Test Model 6 gets ids[22]; OnActivated reads these
				// for pages 3 to 8.
				PageHelpIDs[2] = _testModel2.HelpContext;
				PageHelpIDs[3] = _testModel3.HelpContext;
				PageHelpIDs[4] = _testModel4.HelpContext;
				PageHelpIDs[5] = _testModel5.HelpContext;
				PageHelpIDs[6] = _testModel6.HelpContext;
			}
		}

	}
}
