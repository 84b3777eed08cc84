/*
 * Builds a one-of-N menu for choosing the pre-FFT filter shape: each key carries a
 * ChannelFilterType, and the keys are grouped in a list bound to SPEC_IFFilterShape. After
 * creating and adding the keys, the constructor runs UpdateIFPathSelection once so the first
 * display matches the IF path state. The same refresh then runs when the panel becomes active and,
 * while events are connected, when IFPathSelection or the input port changes. The refresh shows or
 * hides the four Nyquist and raised-cosine shapes and enables them only while the channel filter
 * is active.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Reflection;
using System.Resources;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.SA.Utils.Localization;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    internal class PreFftFilterPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Groups the shape keys into a single choice; the list is registered with the panel at the
        /// start of AddKeys.
        /// </summary>
        protected OneOfNInfoList selections;

        protected IOneOfNSelectionSoftKeyInfo _Gaussian = null;
        protected IOneOfNSelectionSoftKeyInfo _Flattop = null;
        protected IOneOfNSelectionSoftKeyInfo _ShortNyquist = null;
        protected IOneOfNSelectionSoftKeyInfo _RootShortNyquist = null;
        protected IOneOfNSelectionSoftKeyInfo _RaisedCosine = null;
        protected IOneOfNSelectionSoftKeyInfo _RootRaisedCosine = null;
        /// <summary>
        /// Pre-FFT bandwidth parameter, passed to IsChannelFilterActive when the refresh decides
        /// whether the four switchable shapes are enabled.
        /// </summary>
        private IFrequencyParameter _ifBw;

        protected IDataDictionary m_data;

        public PreFftFilterPanelInfo(IDataDictionary data) : base(data)
        {
            m_data = data;

            _ifBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");

            ResourceManager res_mgr = new ResourceManager(typeof(PreFftFilterPanelInfo));

            this.Name = "PreFftFilter";
            this.Title = SoftpanelResources.FilterTypeTitle;
            this.HelpContext = 10017;

            this.CreateKeys(res_mgr);
            this.AddKeys();
            // Activation uses the same handler as the parameter events, so reopening the panel
            // re-evaluates visibility and enablement.
            this.ActiveContext += OnIfPathSelection_ValueChanged;

            // Called directly here because no event has fired yet when the panel is first built.
            UpdateIFPathSelection();
        }

        // Allow useful derivation
        protected virtual void CreateKeys(ResourceManager res)
        {
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[]{
                _Flattop,
                _Gaussian,
                _ShortNyquist,
                _RootShortNyquist,
                _RaisedCosine,
                _RootRaisedCosine });

            selections.BindParameter = _dataDictionary.SafeGet<IParameter>("SPEC_IFFilterShape");

            // One shared handler for the four shapes that the refresh can disable; pressing one of
            // them posts the feature-not-available-in-narrowband error. Gaussian and Flattop get
            // no such handler because the refresh never touches them.
            EventHandler disabledClickHandler = new EventHandler(OnChannelFilterDisabledClick);

            _Gaussian = SoftKeyInfoFactory.CreateInstance(_Gaussian);
            _Gaussian.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _Gaussian.SetMultilineLabels(SoftpanelResources.Gaussian);
            // The Position values (Gaussian 0, Flattop 1, raised cosine 2, root raised cosine 3,
            // short Nyquist 4, root short Nyquist 5) differ from the order in which AddKeys adds
            // the keys.
            _Gaussian.Position = 0;
            _Gaussian.HelpContext = 10017;
            _Gaussian.ButtonData = Agilent.SA.Types.ChannelFilterType.Gaussian;
            _Gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;

            selections.Add(_Gaussian);

            _Flattop = SoftKeyInfoFactory.CreateInstance(_Flattop);
            _Flattop.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _Flattop.SetMultilineLabels(SoftpanelResources.Flattop);
            _Flattop.Position = 1;
            _Flattop.HelpContext = 10017;
            _Flattop.ButtonData = Agilent.SA.Types.ChannelFilterType.Flattop;
            _Flattop.BranchContext = SoftPanelInfo.ReturnToPrevious;

            selections.Add(_Flattop);

            _RaisedCosine = SoftKeyInfoFactory.CreateInstance(_RaisedCosine);
            _RaisedCosine.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _RaisedCosine.SetMultilineLabels(SoftpanelResources.RaisedCosine);
            _RaisedCosine.Position = 2;
            _RaisedCosine.HelpContext = 10017;
            _RaisedCosine.ButtonData = Agilent.SA.Types.ChannelFilterType.RaisedCosine;
            _RaisedCosine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _RaisedCosine.DisabledClick += disabledClickHandler;

            selections.Add(_RaisedCosine);

            _RootRaisedCosine = SoftKeyInfoFactory.CreateInstance(_RootRaisedCosine);
            _RootRaisedCosine.ButtonStyle = ImmediateActionStyle.HighlightWhenOn;
            _RootRaisedCosine.SetMultilineLabels(SoftpanelResources.RootRaisedCosine);
            _RootRaisedCosine.Position = 3;
            _RootRaisedCosine.HelpContext = 10017;
            _RootRaisedCosine.ButtonData = Agilent.SA.Types.ChannelFilterType.RootRaisedCosine;
            _RootRaisedCosine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _RootRaisedCosine.DisabledClick += disabledClickHandler;

            selections.Add(_RootRaisedCosine);

            _ShortNyquist = SoftKeyInfoFactory.CreateInstance(_ShortNyquist);
            _ShortNyquist.ButtonStyle = ImmediateActionStyle.NoHighlight;
            _ShortNyquist.SetMultilineLabels(SoftpanelResources.ShortNyquist);
            _ShortNyquist.Position = 4;
            _ShortNyquist.HelpContext = 10017;
            _ShortNyquist.ButtonData = Agilent.SA.Types.ChannelFilterType.ShortNyquist;
            _ShortNyquist.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _ShortNyquist.DisabledClick += disabledClickHandler;

            selections.Add(_ShortNyquist);

            _RootShortNyquist = SoftKeyInfoFactory.CreateInstance(_RootShortNyquist);
            _RootShortNyquist.ButtonStyle = ImmediateActionStyle.HighlightWhenOn;
            _RootShortNyquist.SetMultilineLabels(SoftpanelResources.RootShortNyquist);
            _RootShortNyquist.Position = 5;
            _RootShortNyquist.HelpContext = 10017;
            _RootShortNyquist.ButtonData = Agilent.SA.Types.ChannelFilterType.RootShortNyquist;
            _RootShortNyquist.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _RootShortNyquist.DisabledClick += disabledClickHandler;

            selections.Add(_RootShortNyquist);
        }

        /// <summary>
        /// The null checks let a derived CreateKeys omit a key here, but UpdateIFPathSelection uses
        /// the four switchable keys without null checks, so those four must still be created.
        /// </summary>
        protected virtual void AddKeys()
        {
            // Add the selection list to the collection
            base.OneOfNInfoListCollection.Add(selections);

            // Add keys in the order that you want them to appear, top to bottom
            if (_Flattop != null)
            {
                base.Add(_Flattop);
            }

            if (_Gaussian != null)
            {
                base.Add(_Gaussian);
            }

            if (_ShortNyquist != null)
            {
                base.Add(_ShortNyquist);
            }

            if (_RootShortNyquist != null)
            {
                base.Add(_RootShortNyquist);
            }

            if (_RaisedCosine != null)
            {
                base.Add(_RaisedCosine);
            }

            if (_RootRaisedCosine != null)
            {
                base.Add(_RootRaisedCosine);
            }
        }

        private void OnChannelFilterDisabledClick(object sender, EventArgs e)
        {
            IFPathStateHelpers.PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand();
        }

        /// <summary>
        /// Subscribes one handler to both the IFPathSelection parameter and the global input port.
        /// DisconnectEvents removes that same handler from the same two sources, so the two methods
        /// must stay paired, or the handler keeps firing after a disconnect or gets added twice.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            var ifPathSelection = m_data.SafeGet<IEnumParameter>("IFPathSelection");
            ifPathSelection.AfterValueChanged += OnIfPathSelection_ValueChanged;
            IoUtils.InputPort.AfterValueChanged += OnIfPathSelection_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var ifPathSelection = m_data.SafeGet<IEnumParameter>("IFPathSelection");
            ifPathSelection.AfterValueChanged -= OnIfPathSelection_ValueChanged;
            IoUtils.InputPort.AfterValueChanged -= OnIfPathSelection_ValueChanged;
        }

        /// <summary>
        /// Ignores the sender and arguments and defers the refresh through
        /// ControlsHelper.SafeBeginInvoke on the soft panel, so activation, IF path changes and
        /// input port changes all reach the same update.
        /// </summary>
        void OnIfPathSelection_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker action = () =>
            {
                UpdateIFPathSelection();
            };

            ControlsHelper.SafeBeginInvoke(base.SoftPanel, action);
        }

        void UpdateIFPathSelection()
        {
            // When baseband IQ or channel filtering is available in the RF path, the four shapes
            // are shown and are enabled only if IsChannelFilterActive reports the channel filter
            // active for the current pre-FFT bandwidth. Otherwise they are hidden, and their
            // Enabled state is left as it was last set.
            if (FilterUtilities.IsBbiqOrChanFilterAvailInRF(_dataDictionary))
            {
                // Allow remote to see all selections
                _ShortNyquist.Visible = true;
                _RootShortNyquist.Visible = true;
                _RaisedCosine.Visible = true;
                _RootRaisedCosine.Visible = true;

                var enabled = IFPathStateHelpers.IsChannelFilterActive(m_data, _ifBw);
                // Finally apply actual state for just the UI.
                _ShortNyquist.Enabled = enabled;
                _RootShortNyquist.Enabled = enabled;
                _RaisedCosine.Enabled = enabled;
                _RootRaisedCosine.Enabled = enabled;
            }
            else
            {
                _ShortNyquist.Visible = false;
                _RootShortNyquist.Visible = false;
                _RaisedCosine.Visible = false;
                _RootRaisedCosine.Visible = false;
            }
        }
    }
}
