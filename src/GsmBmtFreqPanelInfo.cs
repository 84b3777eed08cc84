using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Implementation of the BMT Freq panel information for the GSM measurement.
    /// </summary>
    class GsmBmtFreqPanelInfo : SoftPanelInfo
    {
        #region member variables

        /// <summary>
        /// The three buttons map to BmtARFCN entries in reverse: top uses index 2, middle 1, bottom
        /// 0.
        /// </summary>
        IImmediateActionSoftKeyInfo _topButton = null;
        IImmediateActionSoftKeyInfo _middleButton = null;
        IImmediateActionSoftKeyInfo _bottomButton = null;

        BmtFreqImmActions _bmtFreqImmActions = null;

        private IIntParameterArray _bmtArfcnArray;
        private IIntParameter _arfcn;

        #endregion
        /// <summary>
        /// Constructor.  Create the page GUI and bind the controls to data items. 
        /// </summary>
        /// <param name="dic"></param>
        public GsmBmtFreqPanelInfo(IDataDictionary dic)
            :base(dic)
        {
            //Create gui
            InitializePanel();
            IFrequencyParameter centerFrequencyParameter = dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IDoubleParameterArray centerFrequencies = dic.SafeGet<IDoubleParameterArray>("BmtFrequency");
            // Parameters may be null if absent, since SafeGet is used; the action helper receives
            // them as they are.
            _bmtFreqImmActions = new BmtFreqImmActions(centerFrequencyParameter, centerFrequencies);

            //do the one of N data management
            OneOfNInfoList oneOfNList = new OneOfNInfoList(_topButton, _middleButton, _bottomButton);
            // Grouping the three buttons as one-of-N so at most one is shown selected.
            OneOfNInfoListCollection.Add(oneOfNList);
            _bmtArfcnArray = dic.SafeGet<IIntParameterArray>("BmtARFCN");
            _arfcn = dic.SafeGet<IIntParameter>("ARFCN");

            //notification that this panel is Activated
            ActiveContext = new EventHandler(OnActivated);
        }


        /// <summary>
        /// Create and Initialize the SoftPanel, using lists
        /// </summary>
        private void InitializePanel()
        {
            _topButton    = SoftKeyInfoFactory.CreateInstance(_topButton);
            _middleButton = SoftKeyInfoFactory.CreateInstance(_middleButton);
            _bottomButton = SoftKeyInfoFactory.CreateInstance(_bottomButton);

            ResourceManager manager = new System.Resources.ResourceManager(
                "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmFrequencyPanelInfo",
                Assembly.GetExecutingAssembly());

            HelpContext = 5512;

            _topButton.SetPropertiesFromResource("GsmBmtFreq.Top.", manager);
            _middleButton.SetPropertiesFromResource("GsmBmtFreq.Middle.", manager);
            _bottomButton.SetPropertiesFromResource("GsmBmtFreq.Bottom.", manager);

            InitializeSofkeyInfo(_topButton, 5513);
            InitializeSofkeyInfo(_middleButton, 5514);
            InitializeSofkeyInfo(_bottomButton, 5515);

            // Pressing any button tunes and then returns to the previous panel.
            _topButton.BranchContext = ReturnToPrevious;
            _topButton.ButtonStyle = ImmediateActionStyle.RightArrow;
            _middleButton.BranchContext = ReturnToPrevious;
            _middleButton.ButtonStyle = ImmediateActionStyle.RightArrow;
            _bottomButton.BranchContext = ReturnToPrevious;
            _bottomButton.ButtonStyle = ImmediateActionStyle.RightArrow;
            Add(_topButton);
            Add(_middleButton);
            Add(_bottomButton);
            Title = SoftpanelResources.BMTFreq;
        }

        /// <summary>
        /// Initialize the SoftKeyInfo to standard button
        /// </summary>
        /// <param name="info"></param>
        private void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext)
        {
            info.KeyState = SoftKeyStates.None;
            info.HelpContext = helpContext;
            info.UserEnabled = true;
            info.Enabled = true;
            info.Visible = true;
            info.SelectedKeyState = false;
        }

        /// <summary>
        /// Connect any events that will be handled by this panel
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _topButton.Click += OnTop_Clicked;
            _middleButton.Click += OnMiddle_Clicked;
            _bottomButton.Click += OnBottom_Clicked;
        }

        /// <summary>
        /// Remove any events that are currently connected in this panel
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _topButton.Click -= OnTop_Clicked;
            _middleButton.Click -= OnMiddle_Clicked;
            _bottomButton.Click -= OnBottom_Clicked;
        }

        #region EventHandlers
        /// <summary>
        /// Send the top button frequency to center
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void OnTop_Clicked(object s, EventArgs e)
        {
            MethodInvoker del = (() =>
            {
                _bmtFreqImmActions.SetTopFrequencyToCenter();
            });
            // Work is posted to the UI control's thread rather than run on the clicking thread.
            ControlsHelper.SafeBeginInvoke(ParentControl, del);
        }

        /// <summary>
        /// Send the middle button frequency to center
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void OnMiddle_Clicked(object s, EventArgs e)
        {
            MethodInvoker del = (() =>
            {
                _bmtFreqImmActions.SetMiddleFrequencyToCenter();
            });
            ControlsHelper.SafeBeginInvoke(ParentControl, del);
        }

        /// <summary>
        /// Send the bottom button frequency to center
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void OnBottom_Clicked(object s, EventArgs e)
        {
            MethodInvoker del = (() =>
            {
                _bmtFreqImmActions.SetBottomFrequencyToCenter();
            });
            ControlsHelper.SafeBeginInvoke(ParentControl, del);
        }
        #endregion

        #region Update Methods

        /// <summary>
        /// update the button supplemental text to show the ARFCN that each button will correspond to when pressed
        /// </summary>
        private void SetBmtFreqPanelSupplementalText()
        {
            string supplementalText = SoftpanelResources.ARFCN + ": ";

            //We have a hard dependency on the order of  all three ARFCN parameters in the migration dictionary
            //e.g. ConnDlArfcnParameter, BmtArfcnArray[0], BmtArfcnArray[1], BmtArfcnArray[2]

            _topButton.SupplementalText = supplementalText + _bmtArfcnArray[2].Value.ToString();
            // Reads all three array entries, so the BmtARFCN array needs at least three elements
            // or indexing fails.
            _middleButton.SupplementalText = supplementalText + _bmtArfcnArray[1].Value.ToString();
            _bottomButton.SupplementalText = supplementalText + _bmtArfcnArray[0].Value.ToString();
        }

        /// <summary>
        /// Updates the key states to show which frequency button in the panel corresponds to the 
        /// connected ARF - uses effective ARFCN from the array not connected
        /// </summary>
        private void SetBmtFreqPanelKeyStates()
        {
            // Clear all marks first so only the matching button stays highlighted. If ARFCN
            // matches none, all stay cleared.
            _topButton.KeyState = SoftKeyStates.None;
            _middleButton.KeyState = SoftKeyStates.None;
            _bottomButton.KeyState = SoftKeyStates.None;


            // Checked bottom first, so when entries repeat the lowest index wins. For example
            // ARFCN 62 against entries 62, 62, 124 marks only the bottom button.
            if (_arfcn.Value == _bmtArfcnArray[0].Value)
            {
                _bottomButton.UserEnabled = true;
                _bottomButton.KeyState = SoftKeyStates.Selected3;
            }
            else if (_arfcn.Value == _bmtArfcnArray[1].Value)
            {
                _middleButton.KeyState = SoftKeyStates.Selected3;
            }
            else if (_arfcn.Value == _bmtArfcnArray[2].Value)
            {
                _topButton.KeyState = SoftKeyStates.Selected3;
            }
            
        }
        #endregion


        /// <summary>
        /// Perform any updates on panel activation
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void OnActivated(object s, EventArgs e)
        {
            MethodInvoker del = (() =>
            {
                // Text is refreshed before key states on every activation, so values reflect the
                // current array contents.
                SetBmtFreqPanelSupplementalText();
                SetBmtFreqPanelKeyStates();
            });
            ControlsHelper.SafeBeginInvoke(ParentControl, del);
        }
    }
}
