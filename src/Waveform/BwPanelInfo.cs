/*
 * Builds the bandwidth soft panel with four keys: a digital IF bandwidth key, a filter-type key
 * that branches to the IF filter panel, a channel filter bandwidth key with an Auto/Man toggle,
 * and a filter alpha key. The constructor caches the info bandwidth parameter, creates and adds
 * the keys, and makes the IF bandwidth key the active function. It then refreshes channel filter
 * visibility, and on every activation it refreshes the filter type label and that visibility.
 * ConnectEvents and DisconnectEvents pair subscriptions to filter shape, IF path selection and
 * input port changes. Each handler queues its update through ControlsHelper.SafeBeginInvoke on the
 * panel's control instead of touching keys directly.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Summary description for WAV_BwPanel.
    /// </summary>
    public class BwPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Action key bound to m_infoBw; it is also the panel's active function once construction
        /// finishes.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _DigitalIFBw;
        protected IBranchSoftKeyInfo _FilterType;
        protected IActiveFunctionSoftKeyInfo _ChannelFilterBw;
        protected IActiveFunctionSoftKeyInfo _FilterAlpha;
        /// <summary>
        /// Cached in the constructor before CreateKeys runs, then used both as the IF bandwidth
        /// key's parameter and as input to the disabled-click error message.
        /// </summary>
        private IFrequencyParameter m_infoBw;



        /// <summary>
        /// Forwards a one-element array holding null, so the base class and AddKeys always receive
        /// a non-null args array.
        /// </summary>
        public BwPanelInfo(IDataDictionary data)
            : this(data, new object[1])
        {}

        public BwPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must stay ahead of CreateKeys, which assigns m_infoBw to _DigitalIFBw; reordering
            // would bind that key to null.
            m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");

            Name = "BwPanel";
            Title = SoftpanelResources.BWTitle; // BW Settings
            HelpContext = 9514;

            ResourceManager res = new ResourceManager(typeof(BwPanelInfo));

            // AddKeys depends on CreateKeys having run first, because it silently skips any key
            // that is still null.
            CreateKeys(res);

            AddKeys(args);

            ActiveFunction = _DigitalIFBw;

            // Both refresh handlers fire when the panel becomes active, so the filter type text
            // and channel filter states are rebuilt from current parameter values each time it is
            // shown.
            ActiveContext += new EventHandler(OnIfFilterShapeChanged); 
            ActiveContext += new EventHandler(OnIfPathSelection_ValueChanged);

            // Set ChannelFilterBw and FilterAlgpha visible and enabled states
            UpdateIFPathSelection();
        }


        /// <summary>
        /// Virtual so a derived panel can build different keys; a key left null here is simply not
        /// added by AddKeys.
        /// </summary>
        protected virtual void CreateKeys(ResourceManager res)
        {
            //------------------------------------------------------------------
            //
            //                 SET UP SOFT KEY INFORMATION
            //
            //------------------------------------------------------------------

            _DigitalIFBw = SoftKeyInfoFactory.CreateInstance(_DigitalIFBw);
            _DigitalIFBw.ButtonStyle = ActiveFunctionStyle.Action;
            _DigitalIFBw.SetMultilineLabels(SoftpanelResources.DigitalIFBw);
            _DigitalIFBw.Position = 0;
            // The key edits the same frequency parameter that UpdateIFPathSelection reads back
            // under "WAV_InfoBw" to decide whether the channel filter is active.
            _DigitalIFBw.SelectedDataParameter = m_infoBw;
            _DigitalIFBw.HelpContext = 9515;

            _FilterType = SoftKeyInfoFactory.CreateInstance(_FilterType);
            _FilterType.ButtonStyle = BranchStyle.Indirect;
            _FilterType.SetMultilineLabels(SoftpanelResources.FilterType);
            _FilterType.Position = 1;
            _FilterType.HelpContext = 9516;
            // Pressing this key opens IFFilterPanelInfo, whose selection writes
            // "WAV_IFFilterShape"; that change comes back here through OnIfFilterShapeChanged to
            // update the label.
            _FilterType.BranchContext = new SoftPanelActivationInfo(typeof(IFFilterPanelInfo));

            _ChannelFilterBw = SoftKeyInfoFactory.CreateInstance(_ChannelFilterBw);
            // Combined style pairs the numeric bandwidth with the boolean auto flag, shown with
            // the Auto and Man texts below.
            _ChannelFilterBw.ButtonStyle = ActiveFunctionStyle.CombinedNumericState;
            _ChannelFilterBw.SetMultilineLabels(SoftpanelResources.FilterBandwidth);
            _ChannelFilterBw.Position = 2;
            _ChannelFilterBw.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("WAV_ChannelFilterBw");
            _ChannelFilterBw.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WAV_ChannelFilterBwAuto");
            _ChannelFilterBw.BinaryLeftText = SoftpanelResources.Auto;
            _ChannelFilterBw.BinaryRightText = SoftpanelResources.Man;
            // Only the initial value; the constructor's closing UpdateIFPathSelection call and
            // every later refresh overwrite it.
            _ChannelFilterBw.Visible = IFPathStateHelpers.IsChannelFilterAvailable;
            _ChannelFilterBw.HelpContext = 9569;
            // Both channel filter keys share one handler, so clicking either while disabled posts
            // the same error.
            _ChannelFilterBw.DisabledClick += OnFilterAlphaDisabledClick;

            _FilterAlpha = SoftKeyInfoFactory.CreateInstance(_FilterAlpha);
            _FilterAlpha.ButtonStyle = ActiveFunctionStyle.Action;
            _FilterAlpha.SetMultilineLabels(SoftpanelResources.FilterAlpha);
            _FilterAlpha.Position = 3;
            _FilterAlpha.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("FilterAlpha");
            _FilterAlpha.Visible = IFPathStateHelpers.IsChannelFilterAvailable;
            _FilterAlpha.HelpContext = 9570;
            _FilterAlpha.DisabledClick += OnFilterAlphaDisabledClick;
        }

        /// <summary>
        /// The null checks let an overriding CreateKeys omit keys; placement on the panel comes
        /// from each key's Position, set in CreateKeys.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            //---------------------------------------------------------
            //
            //           Add InfoKeys to the softPanel
            //
            //---------------------------------------------------------
            if (_ChannelFilterBw != null)
            {
                Add(_ChannelFilterBw);
            }
            if (_DigitalIFBw != null)
            {
                Add(_DigitalIFBw);
            }
            if (_FilterType != null)
            {
                Add(_FilterType);
            }
            if (_FilterAlpha != null)
            {
                Add(_FilterAlpha);
            }
            
        }

        /// <summary>
        /// Reads the current filter shape and passes it with the cached info bandwidth, so the
        /// posted message reflects the state at the time of the click.
        /// </summary>
        private void OnFilterAlphaDisabledClick(object sender, EventArgs e)
        {
            IEnumParameter filterShape = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            IFPathStateHelpers.PostErrorMsg_ChannelFilterFeature(_dataDictionary, filterShape, m_infoBw);
        }


        /// <summary>
        /// InputPort is subscribed twice, once per handler, so an input change refreshes both the
        /// filter type label and the channel filter states.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter wav_IFFilterShape = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            wav_IFFilterShape.AfterValueChanged += new EventHandler(OnIfFilterShapeChanged);
            IoUtils.InputPort.AfterValueChanged += new EventHandler(OnIfFilterShapeChanged);

            IEnumParameter ifPathSelection = _dataDictionary.SafeGet<IEnumParameter>("IFPathSelection");
            ifPathSelection.AfterValueChanged += new EventHandler(OnIfPathSelection_ValueChanged);
            IoUtils.InputPort.AfterValueChanged += new EventHandler(OnIfPathSelection_ValueChanged);
        }

        /// <summary>
        /// Removing with new delegate instances works because C# delegates compare equal when
        /// target and method match, so each subscription made in ConnectEvents is undone here.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter wav_IFFilterShape = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            wav_IFFilterShape.AfterValueChanged -= new EventHandler(OnIfFilterShapeChanged);
            IoUtils.InputPort.AfterValueChanged -= new EventHandler(OnIfFilterShapeChanged);

            IEnumParameter ifPathSelection = _dataDictionary.SafeGet<IEnumParameter>("IFPathSelection");
            ifPathSelection.AfterValueChanged -= new EventHandler(OnIfPathSelection_ValueChanged);
            IoUtils.InputPort.AfterValueChanged -= new EventHandler(OnIfPathSelection_ValueChanged);
        }

        /// <summary>
        /// Returns at once; the label update runs later on the panel's control, so the label can
        /// briefly lag the parameter.
        /// </summary>
        private void OnIfFilterShapeChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.MethodInvoker action = () =>
                {
                    UpdateIFFilterShape();
                };
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, action);
        }

        /// <summary>
        /// Do not call directly, use OnIfFilterShapeChanged as this should be called
        /// on the GUI thread.
        /// 
        /// Updates the text label for the channel filter type in the BW panel.
        /// </summary>
        private void UpdateIFFilterShape()
        {
            IEnumParameter filterShape = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            // Shows the formatted current shape on the branch key, e.g. the Gaussian entry's text
            // after that key is chosen in the filter panel.
            _FilterType.IndirectText = filterShape.FormattedValue;
        }


        /// <summary>
        /// Queued like the filter shape handler, because UpdateIFPathSelection sets key states that
        /// belong to the GUI.
        /// </summary>
        private void OnIfPathSelection_ValueChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.MethodInvoker action = () =>
            {
                UpdateIFPathSelection();
            };
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, action);
        }

        /// <summary>
        /// Do not call directly, use OnIfPathSelection_ValueChanged as this should be called
        /// on the GUI thread.
        /// 
        /// Updates the "visibility" and "enabled" status of the channel filter controls in the BW panel.
        /// </summary>
        private void UpdateIFPathSelection()
        {
            // When unavailable, both keys are only hidden; their Enabled values are left as they
            // were and matter again once they become visible.
            if (FilterUtilities.IsBbiqOrChanFilterAvailInRF(_dataDictionary))
            {
                _ChannelFilterBw.Visible = true;
                _FilterAlpha.Visible = true;

                IFrequencyParameter infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");
                // Visible but disabled keys route clicks to OnFilterAlphaDisabledClick, which
                // explains why the feature is off instead of ignoring the press.
                bool channelFilterActive = IFPathStateHelpers.IsChannelFilterActive(_dataDictionary, infoBw);

                _ChannelFilterBw.Enabled = channelFilterActive;
                _FilterAlpha.Enabled = channelFilterActive;
            }
            else
            {
                _ChannelFilterBw.Visible = false;
                _FilterAlpha.Visible = false;
            }
        }


    }
}
