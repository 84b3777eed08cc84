/*
 * Defines three signal-list soft panels that drive a table control and data-dictionary parameters.
 * The scroll panel pages and scrolls the table through the ISignalListControl passed in its
 * arguments, and it can also run a "Signal To Meters" action; each key hands focus back to the
 * grid afterwards. The sort panel binds four sort keys to "Sort Signals", a sort-order menu and an
 * auto-sort rotary. Two of its keys branch to the detector panel and show which detector they use,
 * refreshed on the UI thread when the detector parameters change. The detector panel uses the
 * title it receives to decide which of the two detector parameters it binds and which help IDs it
 * sets.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Data;
using Agilent.SA.GpsaTypes;

using Agilent.SA.AppCommon;

using Agilent.SA.InstInterfaces;

using Agilent.SA.Types;

using Agilent.SA.Graph;
using Agilent.SA.Instrument;

using Agilent.SA.Application;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SAPhysics;


namespace Agilent.SA.Measurements
{
    public class SignalListScrollPanelInfo : SoftPanelInfo
    {
        #region internal members
        private ISignalListControl m_signalListTableControl;
        #endregion

        #region protected members
        protected IImmediateActionSoftKeyInfo m_pageUp;
        protected IImmediateActionSoftKeyInfo m_pageDown;
        protected IImmediateActionSoftKeyInfo m_scrollLeft;
        protected IImmediateActionSoftKeyInfo m_scrollRight;
        protected IImmediateActionSoftKeyInfo m_signalToMeters;
        protected Boolean m_supportSignalToMeters { get; set; }
        #endregion
        public SignalListScrollPanelInfo(IDataDictionary data,object[] args)
            : base(data, args)
        {
            // args needs at least one element, and a non-null first element that is not an
            // ISignalListControl makes the cast throw InvalidCastException.
            m_signalListTableControl = (ISignalListControl)args[0];
            // Defaults to true, and only a non-null second element overrides it; for example
            // {ctrl} and {ctrl, null} give true, while {ctrl, false} gives false.
            m_supportSignalToMeters = true;
            if (args.Length > 1 && args[1] != null)
            {
                this.m_supportSignalToMeters = (Boolean)args[1];
            }
            // InitializePanel must run first because AddHelpMapID dereferences the keys it
            // creates.
            InitializePanel();
            AddHelpMapID();
        }//SignalListScrollPanelInfo
        private void InitializePanel()
        {
            //Add buttons for page up and page down of the signal table (especially for the Touch UI)
            m_pageUp = AddImmediateActionKey(ImmediateActionStyle.NormalButton, SoftpanelResources.PageUp);
            m_pageUp.KeyState = SoftKeyStates.Visible;
            m_pageUp.Click = new EventHandler(PageUpButtonClick);
            // Keys take positions 0 to 3 and the optional key takes 5, so position 4 has no key in
            // this panel.
            m_pageUp.Position = 0;

            m_pageDown = AddImmediateActionKey(ImmediateActionStyle.NormalButton, SoftpanelResources.PageDown);
            m_pageDown.KeyState = SoftKeyStates.Visible;
            m_pageDown.Click = new EventHandler(PageDownButtonClick);
            m_pageDown.Position = 1;

            m_scrollLeft = AddImmediateActionKey(ImmediateActionStyle.NormalButton, SoftpanelResources.ScrollLeft);
            m_scrollLeft.KeyState = SoftKeyStates.Visible;
            m_scrollLeft.Click = new EventHandler(ScrollLeftButtonClick);
            m_scrollLeft.Position = 2;

            m_scrollRight = AddImmediateActionKey(ImmediateActionStyle.NormalButton, SoftpanelResources.ScrollRight);
            m_scrollRight.KeyState = SoftKeyStates.Visible;
            m_scrollRight.Click = new EventHandler(ScrollRightButtonClick);
            m_scrollRight.Position = 3;

            // When this is false, m_signalToMeters stays null, so every later use checks the same
            // flag.
            if (m_supportSignalToMeters)
            {
                m_signalToMeters = AddImmediateActionKey(ImmediateActionStyle.MultilineLeftJustify, SoftpanelResources.SignalToMeters);
                m_signalToMeters.SetMultilineSupplemental(SoftpanelResources.MoveMeterstoCurrentSignal);
                m_signalToMeters.Click = new EventHandler(SignalToMeters_ButtonClick);
                m_signalToMeters.Position = 5;
            }

            //Define panel

            Name = "SignalListScrollPanelInfo";
            this.Title = SoftpanelResources.Navigate;

        }

        //Add help ID for the panel and its key info objects.
        protected virtual void AddHelpMapID()
        {
            // A subclass that overrides this must still handle m_signalToMeters being null when
            // the flag is off.
            this.HelpContext = 47529;
            m_pageUp.HelpContext = 47530;
            m_pageDown.HelpContext = 47531;
            m_scrollLeft.HelpContext = 47532;
            m_scrollRight.HelpContext = 47533;
            if (m_supportSignalToMeters)
            {
                m_signalToMeters.HelpContext = 47534;
            }
        }
        #region event handler

        private void PageUpButtonClick(object sender, EventArgs e)
        {
            // true pages up and false pages down; each handler then returns focus to the data grid
            // so the table stays the focused control.
            m_signalListTableControl.NextPageSignalList(true);
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }//PageUpButtonClick

        private void PageDownButtonClick(object sender, EventArgs e)
        {
            m_signalListTableControl.NextPageSignalList(false);
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        private void ScrollLeftButtonClick(object sender, EventArgs e)
        {
            // true scrolls left and false scrolls right.
            m_signalListTableControl.ScrollSignalList(true);
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }//ScrollLeftButtonClick

        private void ScrollRightButtonClick(object sender, EventArgs e)
        {
            m_signalListTableControl.ScrollSignalList(false);
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        private void SignalToMeters_ButtonClick(object sender, EventArgs e)
        { 
            // The action is looked up each time it is clicked rather than cached, and it runs only
            // if it and its callback both exist; focus returns to the grid in either case.
            ImmediateAction act = _dataDictionary.SafeGet<ImmediateAction>("Signal To Meters");
            if (act != null && act.CallbackDelegate != null)
            {
                // DynamicInvoke is given no arguments, so the stored delegate must take none or
                // the call throws.
                act.CallbackDelegate.DynamicInvoke();
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        #endregion
    } // SignalListScrollPanelInfo

    public class SignalListSortSignalsPanelInfo : SoftPanelInfo
    {
        #region protected members
        protected IOneOfNSelectionSoftKeyInfo m_byFreq;
        protected IOneOfNSelectionBranchSoftKeyInfo m_byDetAmptd;
        protected IOneOfNSelectionBranchSoftKeyInfo m_byDetDelta;
        protected IOneOfNSelectionSoftKeyInfo m_byTime;
        protected IOneOfNMenuSoftKeyInfo m_sortOrder;
        protected IRotarySoftKeyInfo m_autoSort;

        #endregion

        public SignalListSortSignalsPanelInfo(IDataDictionary data)
            : base(data)
        {
            // AddHelpMapID needs every key created in InitializePanel to exist first.
            InitializePanel();
            AddHelpMapID();
        }

        private void InitializePanel()
        {
            // This virtual call runs inside the constructor, so an override executes before any
            // constructor body of a derived class.
            AddEnumSelectionsKeys();

            m_sortOrder = SoftKeyInfoFactory.CreateInstance(m_sortOrder);
            m_sortOrder.ButtonStyle = OneOfNBranchStyle.MultilineLeftJustify;
            m_sortOrder.SetMultilineLabels(SoftpanelResources.SortOrder);
            m_sortOrder.MenuTitle = SoftpanelResources.SortOrder;
            // Each menu entry maps a SortOrder value to its label, and the chosen value is written
            // to the "Sort Order" parameter.
            m_sortOrder.Param = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("Sort Order");
            m_sortOrder.Add(SortOrder.Ascending, SoftpanelResources.Ascending, null, null, -1, null);
            m_sortOrder.Add(SortOrder.Descending, SoftpanelResources.Descending, null, null, -1, null);
            m_sortOrder.Position = 4;
            this.Add(m_sortOrder);

            m_autoSort = AddRotaryKey(RotaryStyle.MultilineLeftJustify, SoftpanelResources.AutoSort);
            // On stands for true and Off for false on the "Auto Sort" boolean parameter.
            m_autoSort.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Auto Sort");
            m_autoSort.AddElement(SoftpanelResources.On, true);
            m_autoSort.AddElement(SoftpanelResources.Off, false);
            m_autoSort.Position = 5;
            //define panel
            Name = "SortSignalsPanel";
            this.Title = SoftpanelResources.SortSignals;

            // These subscriptions keep each branch key's supplemental text in step with the
            // detector its parameter currently selects.
            AddEventInfo(_dataDictionary["Sort By Detector Amptd"], new EventHandler(this.OnSelectedDetAmptdChanged),
                "AfterValueChanged", true);
            AddEventInfo(_dataDictionary["Sort By Detector Delta"], new EventHandler(this.OnSelectedDetDeltaChanged),
                "AfterValueChanged", true);
        }

        protected virtual void AddHelpMapID()
        {
            this.HelpContext = 47548;
            m_byFreq.HelpContext = 47549;
            // Only the two branch keys are checked for null, so an override of
            // AddEnumSelectionsKeys may leave them out, while the other keys must still exist.
            if (m_byDetAmptd != null)
            {
                m_byDetAmptd.HelpContext = 47550;
            }
            if (m_byDetDelta != null)
            {
                m_byDetDelta.HelpContext = 47552;
            }
            m_byTime.HelpContext = 47554;
            m_sortOrder.HelpContext = 47555;
            m_autoSort.HelpContext = 47556;
        }

        protected virtual void AddEnumSelectionsKeys()
        {
            m_byFreq = AddOneOfnSelectionKey(ImmediateActionStyle.NormalButton, SoftpanelResources.ByFreq);
            m_byFreq.ButtonData = SortSignals.ByFreq;
            m_byFreq.Position = 0;

            m_byDetAmptd = AddOneOfNSelBranchKey(BranchStyle.MultilineLeftJustify, SoftpanelResources.ByDetectorAmptd, null, null);
            m_byDetAmptd.ButtonData = SortSignals.ByDetAmptd;            
            // The title passed as args[0] decides what the detector panel binds; any title other
            // than ByDetAmptdTitle, such as ByDeltaDetector here, selects "Sort By Detector
            // Delta".
            m_byDetAmptd.BranchContext = new SoftPanelActivationInfo(typeof(SignalListSortByDetectorPanelInfo),
                new object[] { SoftpanelResources.ByDetAmptdTitle });
            IEnumParameter detAmptd = _dataDictionary.SafeGet<IEnumParameter>("Sort By Detector Amptd");

            // Only this key gets its supplemental text at construction; the delta key's text is
            // set by OnSelectedDetDeltaChanged.
            m_byDetAmptd.SetMultilineSupplemental(GetDetectorSupplementalText(detAmptd.ToString()));
            m_byDetAmptd.Position = 1;

            m_byDetDelta = AddOneOfNSelBranchKey(BranchStyle.MultilineRightJustify, SoftpanelResources.ByDeltaDetector, null, null);
            m_byDetDelta.ButtonData = SortSignals.ByDetDelta;
            m_byDetDelta.BranchContext = new SoftPanelActivationInfo(typeof(SignalListSortByDetectorPanelInfo),
                new object[] { SoftpanelResources.ByDeltaDetector });            
            m_byDetDelta.Position = 2;

            m_byTime = AddOneOfnSelectionKey(ImmediateActionStyle.NormalButton, SoftpanelResources.ByTime);
            m_byTime.ButtonData = SortSignals.ByTime;
            m_byTime.Position = 3;

            // Binding the list to "Sort Signals" writes the selected key's SortSignals ButtonData
            // into that parameter.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_byFreq, m_byDetAmptd, m_byDetDelta, m_byTime});
            list.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("Sort Signals");
            this.OneOfNInfoListCollection.Add(list);

        }

        /// <summary>
        /// The parameter may change off the UI thread, so the update is queued on the parent
        /// control's thread; ParentControl must therefore be a Control.
        /// </summary>
        private void OnSelectedDetAmptdChanged(Object sender, System.EventArgs e)
        {
            ((Control)this.ParentControl).SafeBeginInvoke(new MethodInvoker(() =>
            {
                // The parameter is read again inside the queued call, so the text shows its value
                // when the call runs, not when the event fired.
                IEnumParameter detAmptd = _dataDictionary.SafeGet<IEnumParameter>("Sort By Detector Amptd");
                if (m_byDetAmptd != null)
                {
                    m_byDetAmptd.SetMultilineSupplemental(GetDetectorSupplementalText(detAmptd.ToString()));
                }
            }));
        }

        private void OnSelectedDetDeltaChanged(Object sender, System.EventArgs e)
        {
            ((Control)this.ParentControl).SafeBeginInvoke(new MethodInvoker(() =>
            {
                IEnumParameter deltaDet = _dataDictionary.SafeGet<IEnumParameter>("Sort By Detector Delta");
                if (m_byDetDelta != null)
                {
                    m_byDetDelta.SetMultilineSupplemental(GetDetectorSupplementalText(deltaDet.ToString()));
                }
            }));
        }

        /// <summary>
        /// Converts a detector choice string into "name - type" text; for example "Detector2" with
        /// MAMDetector[1] set to QPeak gives DetN formatted with 2, then " - ", then the QPeak
        /// label.
        /// </summary>
        private String GetDetectorSupplementalText(String selectedDet)
        {
            IEnumParameter selectedDetector = null;
            IEnumParameterArray enumParamArray = _dataDictionary.SafeGet<IEnumParameterArray>("MAMDetector");
            String detNam = "";
            String detStr = "";
            // Each of "Detector1" to "Detector3" maps to index 0 to 2 of the "MAMDetector" array
            // and to the matching DetN number.
            switch (selectedDet)
            { 
                case "Detector1":
                    selectedDetector = enumParamArray[0];
                    detNam = string.Format(SoftpanelResources.DetN, 1);
                    break;
                case "Detector2":

                    selectedDetector = enumParamArray[1];
                    detNam = string.Format(SoftpanelResources.DetN, 2);
                    break;
                case "Detector3":
                    selectedDetector = enumParamArray[2];
                    detNam = string.Format(SoftpanelResources.DetN, 3);
                    break;
            }

            // Four detector types get resource labels, and any other value falls back to its enum
            // name.
            switch ((DetectorMAM)selectedDetector.Value)
            {
                case DetectorMAM.NegPeak:
                    detStr = SoftpanelResources.NegPeak;
                    break;
                case DetectorMAM.QPeak:
                    detStr = SoftpanelResources.QPeak;
                    break;
                case DetectorMAM.EmiAvg:
                    detStr = SoftpanelResources.EMIAvg;
                    break;
                case DetectorMAM.RmsAvg:
                    detStr = SoftpanelResources.RMSAvg;
                    break;
                default:
                    detStr = selectedDetector.Value.ToString();
                    break;
            }
            return detNam + " - " + detStr;
        }
    }//SignalListSortSignalsPanelInfo

    public class SignalListSortByDetectorPanelInfo : SoftPanelInfo
    {
        #region protected members
        protected IOneOfNSelectionSoftKeyInfo m_detector1;
        protected IOneOfNSelectionSoftKeyInfo m_detector2;
        protected IOneOfNSelectionSoftKeyInfo m_detector3;
        #endregion

        public SignalListSortByDetectorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // A first argument that is not a string leaves Title null, which sends both binding
            // and help IDs down the delta branch.
            Title = args[0] as String;
            InitializePanel();
            AddHelpMapID();
        }

        private void InitializePanel()
        {
            m_detector1 = AddOneOfnSelectionKey(ImmediateActionStyle.MultilineRightJustify, string.Format(SoftpanelResources.DetectorN, 1));
            m_detector1.ButtonData = SelectDetector.Detector1;
            m_detector1.Click = new EventHandler(OnClick);
            m_detector1.Position = 0;

            m_detector2 = AddOneOfnSelectionKey(ImmediateActionStyle.MultilineRightJustify, string.Format(SoftpanelResources.DetectorN, 2));
            m_detector2.ButtonData = SelectDetector.Detector2;
            m_detector2.Click = new EventHandler(OnClick);
            m_detector2.Position = 1;

            m_detector3 = AddOneOfnSelectionKey(ImmediateActionStyle.MultilineRightJustify, string.Format(SoftpanelResources.DetectorN, 3));
            m_detector3.ButtonData = SelectDetector.Detector3;
            m_detector3.Click = new EventHandler(OnClick);
            m_detector3.Position = 2;

            // Supplemental text is read once here and is not refreshed by anything in this panel
            // afterwards.
            BindDetectorType();

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_detector1,
                m_detector2, m_detector3});
            // Comparing Title with ByDetAmptdTitle is what decides which parameter the three keys
            // write to; AddHelpMapID makes the same test.
            if (Title == SoftpanelResources.ByDetAmptdTitle)
            {
                list.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("Sort By Detector Amptd");
            }
            else
            {
                list.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("Sort By Detector Delta");
            }
            this.OneOfNInfoListCollection.Add(list);

            Name = "SortByDetectorPanel";
        }
        private void AddHelpMapID()
        {
            if (Title == SoftpanelResources.ByDetAmptdTitle)
            {
                this.HelpContext = 47550;
                m_detector1.HelpContext = 47551;
                m_detector2.HelpContext = 47551;
                m_detector3.HelpContext = 47551;
            }
            else
            {
                this.HelpContext = 47552;
                m_detector1.HelpContext = 47553;
                m_detector2.HelpContext = 47553;
                m_detector3.HelpContext = 47553;
            }
        }
        private void OnClick(Object sender, System.EventArgs e)
        {
            // Picking a detector returns straight to the sort panel, which then updates its key
            // text through its AfterValueChanged handlers.
            Previous();
        }
        private void BindDetectorType()
        {
            IEnumParameterArray enumParamArray = _dataDictionary.SafeGet<IEnumParameterArray>("MAMDetector");
            // Indexes 0 to 2 match Detector1 to Detector3, the same mapping
            // GetDetectorSupplementalText uses.
            m_detector1.SupplementalText = enumParamArray[0].ToString();
            m_detector2.SupplementalText = enumParamArray[1].ToString();
            m_detector3.SupplementalText = enumParamArray[2].ToString();
        }
    } //SignalListSortByDetectorPanelInfo

}//namespace
