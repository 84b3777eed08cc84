/*
 * Presents four mutually exclusive keys that set how the selected trace is shown and updated. Each
 * click writes a display flag and an update flag for the selected trace index, records the choice
 * in that trace's element of the view/blank selection array, then returns to the previous panel. A
 * one-of-N list binds the four keys to that element. While events are connected, a change of
 * selected trace rebinds the list to the new trace's element.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
	using System;

    using Keysight.SA.Data;
    
    using Agilent.SA.InstInterfaces;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Utils;

	internal class ViewBlankPanelInfo : SoftPanelInfo
	{
		#region Soft key info definitions
		protected IImmediateActionSoftKeyInfo m_TraceOnKey;
		protected IImmediateActionSoftKeyInfo m_ViewKey;
		protected IImmediateActionSoftKeyInfo m_BlankKey;
		protected IImmediateActionSoftKeyInfo m_BackgroundKey;

        #endregion

        #region fields
        /// <summary>
        /// Per-trace boolean arrays indexed by the selected trace index. Each click handler writes
        /// one display flag and one update flag.
        /// </summary>
        IBooleanParameterArray m_TraceDisplayState;
        IBooleanParameterArray m_TraceUpdateState;
        /// <summary>
        /// The selection element for the selected trace, not the whole array. It is replaced
        /// whenever the selected trace changes.
        /// </summary>
        IEnumParameter m_ViewBlankSelection;
        OneOfNInfoList m_ViewBlankList;
        #endregion

		#region Constructor

		public ViewBlankPanelInfo(IDataDictionary dd)
			: base(dd)
		{
            m_TraceDisplayState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            m_TraceUpdateState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);

            // Must run before the one-of-N list is created below, because the list's BindParameter
            // is set from m_ViewBlankSelection.
            GetCurrentViewBlankSelection();

            

			InitializeComponents();

            // Array order matches key positions 0 to 3.
            OneOfNInfoList viewBlankList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_TraceOnKey, m_ViewKey, m_BlankKey, m_BackgroundKey });
            viewBlankList.BindParameter = m_ViewBlankSelection;
            this.OneOfNInfoListCollection.Add(viewBlankList);
            m_ViewBlankList = viewBlankList;
            
            // ButtonData pairs each key with the enum value it represents in the one-of-N list
            // bound to the selection parameter.
            m_TraceOnKey.ButtonData= NoiseFigureEnums.ViewBlankSelections.TraceOn;
            m_ViewKey.ButtonData = NoiseFigureEnums.ViewBlankSelections.View;
            m_BlankKey.ButtonData = NoiseFigureEnums.ViewBlankSelections.Blank; 
            m_BackgroundKey.ButtonData = NoiseFigureEnums.ViewBlankSelections.Background;

			this.Name = "ViewBlankPanel";
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ViewBlankTitle;
			HelpContext = 3319;
		}
		#endregion

        #region Event handlers and methods

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter selectedTrace = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            // Only the selected-trace parameter is watched here. The flag arrays need no
            // subscription because the click handlers write them directly.
            selectedTrace.AfterValueChanged += new EventHandler(SelectedTraceValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter selectedTrace = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            // Removal works with a fresh delegate because delegates built from the same instance
            // method compare equal.
            selectedTrace.AfterValueChanged -= new EventHandler(SelectedTraceValueChanged);           
        }


        #endregion


        #region InitializeComponent

		private void InitializeComponents()
		{
			this.m_TraceOnKey = SoftKeyInfoFactory.CreateInstance(m_TraceOnKey);
			this.m_ViewKey = SoftKeyInfoFactory.CreateInstance(m_ViewKey);
			this.m_BlankKey = SoftKeyInfoFactory.CreateInstance(m_BlankKey);
			this.m_BackgroundKey = SoftKeyInfoFactory.CreateInstance(m_BackgroundKey);

			this.m_TraceOnKey.ButtonStyle = ImmediateActionStyle.Selectable;
			this.m_TraceOnKey.Enabled = true;
			this.m_TraceOnKey.Name = "m_TraceOnKey";
			this.m_TraceOnKey.Position = 0;
            this.m_TraceOnKey.SetMultilineLabels(SoftpanelResources.TraceOn);
            // The supplemental text summarises the flag pair this key writes. Here update and
            // display are both on, matching TraceOnBtnClick.
            this.m_TraceOnKey.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOn);
			this.m_TraceOnKey.Click += new EventHandler(this.TraceOnBtnClick);
            // All four keys share the panel's help context.
            this.m_TraceOnKey.HelpContext = 3319;
			this.Add(this.m_TraceOnKey);

			this.m_ViewKey.ButtonStyle = ImmediateActionStyle.Selectable;
			this.m_ViewKey.Enabled = true;
			this.m_ViewKey.Name = "m_ViewKey";
			this.m_ViewKey.Position = 1;
            this.m_ViewKey.SetMultilineLabels(SoftpanelResources.View);
            this.m_ViewKey.SetMultilineSupplemental(SoftpanelResources.UpdateOffDisplayOn);
			this.m_ViewKey.Click += new EventHandler(this.ViewBtnClick);
            this.m_ViewKey.HelpContext = 3319;
			this.Add(this.m_ViewKey);

			this.m_BlankKey.ButtonStyle = ImmediateActionStyle.Selectable;
			this.m_BlankKey.Enabled = true;
			this.m_BlankKey.Name = "m_BlankKey";
			this.m_BlankKey.Position = 2;
            this.m_BlankKey.SetMultilineLabels(SoftpanelResources.Blank);
            this.m_BlankKey.SetMultilineSupplemental(SoftpanelResources.UpdateOffDisplayOff);
			this.m_BlankKey.Click += new EventHandler(this.BlankBtnClick);
            this.m_BlankKey.HelpContext = 3319;
			this.Add(this.m_BlankKey);

			this.m_BackgroundKey.ButtonStyle = ImmediateActionStyle.Selectable;
			this.m_BackgroundKey.Enabled = true;
			this.m_BackgroundKey.Name = "m_BackgroundKey";
			this.m_BackgroundKey.Position = 3;
            this.m_BackgroundKey.SetMultilineLabels(SoftpanelResources.Background);
            this.m_BackgroundKey.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOff);
			this.m_BackgroundKey.Click += new EventHandler(this.BackgroundBtnClick);
            this.m_BackgroundKey.HelpContext = 3319;
			this.Add(this.m_BackgroundKey);
		}

        /// <summary>
        /// Rebinds m_ViewBlankSelection to the selected trace's element. The one-of-N list is
        /// rebound to it when the selected trace changes.
        /// </summary>
        private void GetCurrentViewBlankSelection()
        {
            IEnumParameterArray viewBlankSelection = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.ViewBlankSelection);
            int index = NoiseFigureFunctions.GetSelectedTraceIndex(this._dataDictionary);
            // Takes one element of the array by the current trace index. For example, with trace
            // index 2 selected, the list and the handlers work on viewBlankSelection[2].
            m_ViewBlankSelection = viewBlankSelection[index];
        }

        void SelectedTraceValueChanged(object sender, EventArgs e)
        {
            GetCurrentViewBlankSelection();
            // The list holds the element it was given, not the array, so it must be reassigned
            // after the element changes.
            m_ViewBlankList.BindParameter = m_ViewBlankSelection;
        }
        #endregion

        #region Soft Key Handlers
        private void BackgroundBtnClick(object sender, EventArgs e)
        {
            // The index is read again at click time. For trace index 1, Background leaves trace 1
            // hidden but still updating.
            int index = NoiseFigureFunctions.GetSelectedTraceIndex(this._dataDictionary);
            m_TraceDisplayState[index].Value = false;
            m_TraceUpdateState[index].Value = true;
            m_ViewBlankSelection.Value = NoiseFigureEnums.ViewBlankSelections.Background;
            this.Previous();
        }

		private void BlankBtnClick(object sender, EventArgs e)
		{
            int index = NoiseFigureFunctions.GetSelectedTraceIndex(this._dataDictionary);
            // Blank clears both flags, so the trace neither shows nor updates.
            m_TraceDisplayState[index].Value = false;
            m_TraceUpdateState[index].Value = false;
            m_ViewBlankSelection.Value = NoiseFigureEnums.ViewBlankSelections.Blank;
            this.Previous();
		}

		private void ViewBtnClick(object sender, EventArgs e)
		{
            int index = NoiseFigureFunctions.GetSelectedTraceIndex(this._dataDictionary);
            // View shows the trace but stops updating it.
            m_TraceDisplayState[index].Value = true;
            m_TraceUpdateState[index].Value = false;
            m_ViewBlankSelection.Value = NoiseFigureEnums.ViewBlankSelections.View;
            this.Previous();
		}

        private void TraceOnBtnClick(object sender, EventArgs e)
        {
            int index = NoiseFigureFunctions.GetSelectedTraceIndex(this._dataDictionary);
            // Trace On sets both flags. Across the four handlers, every combination of the two
            // flags is used exactly once.
            m_TraceDisplayState[index].Value = true;
            m_TraceUpdateState[index].Value = true;
            m_ViewBlankSelection.Value = NoiseFigureEnums.ViewBlankSelections.TraceOn;
            this.Previous();
        }

		#endregion

	}
}
