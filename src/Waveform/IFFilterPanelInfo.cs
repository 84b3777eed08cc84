/*
 * Builds the filter type panel: six one-of-N keys bound as a group to the "WAV_IFFilterShape"
 * parameter, each returning to the previous panel after a press. Gaussian and Flattop keep the
 * state set when they are created. The raised cosine and short Nyquist keys, with their root
 * variants, are shown only when FilterUtilities reports the channel filter available and enabled
 * only when IFPathStateHelpers reports it active. Clicking one of those four while disabled posts
 * a narrowband error. The constructor runs one refresh, then repeats it whenever the panel becomes
 * active and, while events are connected, on IF path selection or input port changes, each time
 * queued through ControlsHelper.SafeBeginInvoke.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Application;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Summary description for IFFilterPanel.
    /// </summary>
    internal class IFFilterPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Groups the six keys so their selection tracks the single filter shape parameter bound in
        /// CreateKeys.
        /// </summary>
        protected Agilent.SA.Application.OneOfNInfoList selections;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _Gaussian;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _Flattop;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _ShortNyquist;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _RootShortNyquist;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _RaisedCosine;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _RootRaisedCosine;
        /// <summary>
        /// The same dictionary passed to the base class, kept here for the one-argument
        /// IsChannelFilterActive call.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// Unlike BwPanelInfo, no args array is passed on, and AddKeys takes no arguments.
        /// </summary>
        public IFFilterPanelInfo(IDataDictionary data) :
            base(data)
        {
            m_data = data;
            ResourceManager res = new ResourceManager(typeof(IFFilterPanelInfo));

            Name = "IFFilter";
            Title = SoftpanelResources.FilterTypeTitle; // Filter Type
            HelpContext = 9516;

            // CreateKeys must run before AddKeys, which registers selections and skips keys that
            // are still null.
            CreateKeys(res);

            AddKeys();
            // Only the IF path handler is hooked here, because this panel shows no filter shape
            // label that would need refreshing on activation.
            ActiveContext += new EventHandler(OnIfPathSelection_ValueChanged);

            // Set ShortNyquist, RootShortNyquist, RaisedCosine, and RootRaisedCosine enabled/visible, as necessary
            UpdateIFPathSelection();
        }

        protected virtual void CreateKeys(ResourceManager res)
        {
            //------------------------------------------------------------------
            //
            //                 SET UP SOFT KEY INFORMATION
            //
            //------------------------------------------------------------------
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] {_Flattop, _Gaussian, _ShortNyquist, _RootShortNyquist,
                            _RaisedCosine, _RootRaisedCosine});

            // When the list is constructed just above, the six key fields are still unassigned, so
            // the keys reach the list through the selections.Add calls below; all six share this
            // bound parameter.
            selections.BindParameter = _dataDictionary.SafeGet<IParameter>("WAV_IFFilterShape");

            // One delegate instance serves all four channel filter keys, so each posts the same
            // message.
            EventHandler disabledClickHandler = new EventHandler(OnChannelFilterDisabledClick);
            // Gaussian button
            _Gaussian = SoftKeyInfoFactory.CreateInstance(_Gaussian);
            _Gaussian.Position = 0;
            _Gaussian.HelpContext = 9516;
            _Gaussian.ButtonStyle = ImmediateActionStyle.Select;
            _Gaussian.SetMultilineLabels(SoftpanelResources.Gaussian);
            // ButtonData is the value this key stands for within the group bound to
            // "WAV_IFFilterShape".
            _Gaussian.ButtonData = ChannelFilterType.Gaussian;
            // After a selection the user is sent back to the panel that branched here, such as the
            // BW panel's filter type key.
            _Gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Gaussian and Flattop get no DisabledClick handler, and UpdateIFPathSelection never
            // changes them, so this class never hides or disables them.
            selections.Add(_Gaussian);

            // Flattop button
            _Flattop = SoftKeyInfoFactory.CreateInstance(_Flattop);
            _Flattop.Position = 1;
            _Flattop.HelpContext = 9516;
            _Flattop.ButtonStyle = ImmediateActionStyle.Select;
            _Flattop.SetMultilineLabels(SoftpanelResources.Flattop);
            _Flattop.ButtonData = ChannelFilterType.Flattop;
            _Flattop.BranchContext = SoftPanelInfo.ReturnToPrevious;
            selections.Add(_Flattop);

            // RaisedCosine button
            _RaisedCosine = SoftKeyInfoFactory.CreateInstance(_RaisedCosine);
            _RaisedCosine.Position = 2;
            _RaisedCosine.HelpContext = 9516;
            _RaisedCosine.ButtonStyle = ImmediateActionStyle.Select;
            _RaisedCosine.SetMultilineLabels(SoftpanelResources.RaisedCosine);
            _RaisedCosine.ButtonData = ChannelFilterType.RaisedCosine;
            _RaisedCosine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // The four channel filter keys below each get the shared handler, matching the four
            // keys UpdateIFPathSelection switches.
            _RaisedCosine.DisabledClick += disabledClickHandler;
            selections.Add(_RaisedCosine);

            // RootRaisedCosine button
            _RootRaisedCosine = SoftKeyInfoFactory.CreateInstance(_RootRaisedCosine);
            _RootRaisedCosine.SetMultilineLabels(SoftpanelResources.RootRaisedCosine);
            _RootRaisedCosine.Position = 3;
            _RootRaisedCosine.HelpContext = 9516;
            _RootRaisedCosine.ButtonStyle = ImmediateActionStyle.Action;
            _RootRaisedCosine.ButtonData = ChannelFilterType.RootRaisedCosine;
            _RootRaisedCosine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _RootRaisedCosine.DisabledClick += disabledClickHandler;
            selections.Add(_RootRaisedCosine);

            // Short Nyquist button
            _ShortNyquist = SoftKeyInfoFactory.CreateInstance(_ShortNyquist);
            _ShortNyquist.Position = 4;
            _ShortNyquist.HelpContext = 9516;
            _ShortNyquist.ButtonStyle = ImmediateActionStyle.Select;
            _ShortNyquist.SetMultilineLabels(SoftpanelResources.ShortNyquist);
            _ShortNyquist.ButtonData = ChannelFilterType.ShortNyquist;
            _ShortNyquist.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _ShortNyquist.DisabledClick += disabledClickHandler;
            selections.Add(_ShortNyquist);

            // Root Short Nyquist button
            _RootShortNyquist = SoftKeyInfoFactory.CreateInstance(_RootShortNyquist);
            _RootShortNyquist.SetMultilineLabels(SoftpanelResources.RootShortNyquist);
            _RootShortNyquist.Position = 5;
            _RootShortNyquist.HelpContext = 9516;
            _RootShortNyquist.ButtonStyle = ImmediateActionStyle.Action;
            _RootShortNyquist.ButtonData = ChannelFilterType.RootShortNyquist;
            _RootShortNyquist.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _RootShortNyquist.DisabledClick += disabledClickHandler;
            selections.Add(_RootShortNyquist);

        }

        /// <summary>
        /// Registers the group before adding keys; the add order differs from the Position values,
        /// which set where each key appears.
        /// </summary>
        protected virtual void AddKeys()
        {
            OneOfNInfoListCollection.Add(selections);

            //---------------------------------------------------------
            //
            //           Add InfoKeys to the SoftPanel
            //
            //---------------------------------------------------------
            if (_Flattop != null)
            {
                Add(_Flattop);
            }

            if (_Gaussian != null)
            {
                Add(_Gaussian);
            }

            if (_ShortNyquist != null)
            {
                Add(_ShortNyquist);
            }

            if (_RootShortNyquist != null)
            {
                Add(_RootShortNyquist);
            }

            if (_RaisedCosine != null)
            {
                Add(_RaisedCosine);
            }

            if (_RootRaisedCosine != null)
            {
                Add(_RootRaisedCosine);
            }
        }

        /// <summary>
        /// Ignores which key was clicked; any of the four disabled channel filter keys gives the
        /// same narrowband error.
        /// </summary>
        private void OnChannelFilterDisabledClick(object sender, EventArgs e)
        {
            IFPathStateHelpers.PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand();

        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Subscribes to IF path selection and input port changes, which can change channel
            // filter availability.
            IEnumParameter ifPathSelection = _dataDictionary.SafeGet<IEnumParameter>("IFPathSelection");
            ifPathSelection.AfterValueChanged += new EventHandler(OnIfPathSelection_ValueChanged);
            IoUtils.InputPort.AfterValueChanged += new EventHandler(OnIfPathSelection_ValueChanged);
        }

        /// <summary>
        /// Mirrors ConnectEvents exactly; delegate equality by target and method lets the new
        /// instances remove the earlier subscriptions.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter ifPathSelection = _dataDictionary.SafeGet<IEnumParameter>("IFPathSelection");
            ifPathSelection.AfterValueChanged -= new EventHandler(OnIfPathSelection_ValueChanged);
            IoUtils.InputPort.AfterValueChanged -= new EventHandler(OnIfPathSelection_ValueChanged);
        }

        /// <summary>
        /// Queues the refresh on the panel's control and returns immediately.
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
        /// Updates the "visibility" and "enabled" status of the channel filter controls in the filter type panel.
        /// </summary>
        private void UpdateIFPathSelection()
        {
            // Uses the same availability test as BwPanelInfo, so both panels show or hide their
            // channel filter keys together.
            if (FilterUtilities.IsBbiqOrChanFilterAvailInRF(_dataDictionary))
            {
                _ShortNyquist.Visible = true;
                _RootShortNyquist.Visible = true;
                _RaisedCosine.Visible = true;
                _RootRaisedCosine.Visible = true;

                // Uses the overload without the info bandwidth argument, unlike the BW panel, so
                // the enabled result comes from the dictionary alone.
                bool channelFilterActive = IFPathStateHelpers.IsChannelFilterActive(m_data);

                _ShortNyquist.Enabled = channelFilterActive;
                _RootShortNyquist.Enabled = channelFilterActive;
                _RaisedCosine.Enabled = channelFilterActive;
                _RootRaisedCosine.Enabled = channelFilterActive;
            }
            else
            {
                // When hidden, the four keys keep their last Enabled values.
                _ShortNyquist.Visible = false;
                _RootShortNyquist.Visible = false;
                _RaisedCosine.Visible = false;
                _RootRaisedCosine.Visible = false;
            }
        }
    }
}
