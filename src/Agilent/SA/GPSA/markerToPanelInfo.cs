using System;

using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;  // for FlyoutUIinfo
using Agilent.SA.GPSA;

using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// This class loads the MarkerTo softpanel
    /// </summary>
    public class MarkerToPanelInfo : SoftPanelInfo
    {

        protected IImmediateActionSoftKeyInfo m_markerToCFBtn;
        protected IImmediateActionSoftKeyInfo m_markerToCFStepBtn;
        protected IImmediateActionSoftKeyInfo m_markerToStartBtn;
        protected IImmediateActionSoftKeyInfo m_markerToStopBtn;
        protected IImmediateActionSoftKeyInfo m_markerToRefLvlBtn;
        protected IImmediateActionSoftKeyInfo m_markerToCenterKey;
        protected IImmediateActionSoftKeyInfo m_markerDeltaToSpanBtn;
        protected IImmediateActionSoftKeyInfo m_markerDeltaToCFBtn;
        
        private SoftPanelContainer m_softPanelBase;

        private MarkerToGroup m_markerToParam;
        private MarkerGroup m_markerParam;

        private IIntParameter m_selectMarker;
        private IEnumParameterArray m_markerModes;
        private IBooleanParameter m_zeroSpan;
        private IEnumParameter m_viewType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public MarkerToPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must run first: the panel builders dereference m_markerToParam and m_markerParam set
            // here, and with fewer than two constructor arguments they stay null and
            // InitializePanel1 throws.
            ExtractArgs();

            m_zeroSpan = _dataDictionary.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            m_selectMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerModes = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerMode");
            m_viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewType");
            
            // The keys must exist before AfterViewTypeChanged and UpdateMarkerToBtns run, since
            // both write to them; the page break splits the two groups onto separate pages.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();

            // Sets the center key's label, help, click handler and visibility for the current view
            // before the span and marker checks run.
            AfterViewTypeChanged(this, EventArgs.Empty);
            // Brings every key in line with the current zero span, selected marker and mode, since
            // no change events fire for the starting state.
            UpdateMarkerToBtns();
            HelpContext = 3192;

        }

        /// <summary>
        /// Extracts the Marker and MarkerTo parameters.
        /// </summary>
        private void ExtractArgs()
        {
            if (ConstructorArgs != null && ConstructorArgs.Length > 1)
            {
                m_softPanelBase = ConstructorArgs[0] as SoftPanelContainer;
                Hashtable h = ConstructorArgs[1] as Hashtable;

                m_markerToParam = h["MarkerToGroup"] as MarkerToGroup;
                m_markerParam = h["MarkerGroup"] as MarkerGroup;
            }
        }

        /// <summary>
        /// Initializes the first MarkerTo panel and inserts all the 
        /// associated MarkerTo button softkeys.
        /// </summary>
        protected virtual void InitializePanel1()
        {
            // Makes sure the selected marker is on before the keys act on it.
            m_markerToParam.AffirmMarkerOn(m_markerParam.SelectMarker.Value);

            // One handler shared by step, start, stop and center keys, so all post the same
            // refusal message.
            EventHandler mtAffirm = new EventHandler(MkrToDisabledClick);

            m_markerToCFBtn = SoftKeyInfoFactory.CreateInstance(m_markerToCFBtn);
            m_markerToCFBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerToCFBtn.KeyState = SoftKeyStates.Normal;
            m_markerToCFBtn.SetMultilineLabels(SoftpanelResources.MarkerToCF);
            m_markerToCFBtn.Name = "m_markerToCFBtn";
            m_markerToCFBtn.HelpContext = 3193;
            m_markerToCFBtn.Click += new EventHandler(MarkerToCFClick);
            // CF gets its own refusal message, unlike the other keys, which share mtAffirm.
            m_markerToCFBtn.DisabledClick = new EventHandler(MkrToCFDisabledClick);

            m_markerToCFStepBtn = SoftKeyInfoFactory.CreateInstance(m_markerToCFStepBtn);
            m_markerToCFStepBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerToCFStepBtn.KeyState = SoftKeyStates.Normal;
            m_markerToCFStepBtn.SetMultilineLabels(SoftpanelResources.MarkerToCFStep);
            m_markerToCFStepBtn.Name = "m_markerToCFStepBtn";
            m_markerToCFStepBtn.HelpContext = 3194;
            m_markerToCFStepBtn.Click += new EventHandler(MarkerToCFStepClick);
            m_markerToCFStepBtn.DisabledClick += mtAffirm;

            m_markerToStartBtn = SoftKeyInfoFactory.CreateInstance(m_markerToStartBtn);
            m_markerToStartBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerToStartBtn.KeyState = SoftKeyStates.Normal;
            m_markerToStartBtn.SetMultilineLabels(SoftpanelResources.MarkerToStart);
            m_markerToStartBtn.Name = "m_markerToStartBtn";
            m_markerToStartBtn.HelpContext = 3195;
            m_markerToStartBtn.Click += new EventHandler(MarkerToStartClick);
            m_markerToStartBtn.DisabledClick += mtAffirm;

            m_markerToStopBtn = SoftKeyInfoFactory.CreateInstance(m_markerToStopBtn);
            m_markerToStopBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerToStopBtn.HelpContext = 3196;
            m_markerToStopBtn.KeyState = SoftKeyStates.Normal;
            m_markerToStopBtn.SetMultilineLabels(SoftpanelResources.MarkerToStop);
            m_markerToStopBtn.Name = "m_markerToStopBtn";
            m_markerToStopBtn.Click += new EventHandler(MarkerToStopClick);
            m_markerToStopBtn.DisabledClick += mtAffirm;

            m_markerToRefLvlBtn = SoftKeyInfoFactory.CreateInstance(m_markerToRefLvlBtn);
            m_markerToRefLvlBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerToRefLvlBtn.HelpContext = 3199;
            m_markerToRefLvlBtn.KeyState = SoftKeyStates.Normal;
            m_markerToRefLvlBtn.SetMultilineLabels(SoftpanelResources.MarkerToRefLvl);
            m_markerToRefLvlBtn.Name = "m_markerToRefLvlBtn";
            // Reference level has no disabled-click handler and UpdateMarkerToBtns never disables
            // it, so it stays usable in zero span.
            m_markerToRefLvlBtn.Click += new EventHandler(MarkerToRefLvlClick);

            m_markerToCenterKey = SoftKeyInfoFactory.CreateInstance(m_markerToCenterKey);
            // Its label, help and click handler are chosen later by view type; it starts hidden so
            // no view shows it until AfterViewTypeChanged decides.
            m_markerToCenterKey.ButtonStyle = ImmediateActionStyle.Stepper;
            m_markerToCenterKey.SetMultilineLabels(SoftpanelResources.MarkerToZoomCenter);
            // Fixed at position 5 so it takes the same slot whether it shows the zoom or zone
            // label.
            m_markerToCenterKey.Position = 5;
            m_markerToCenterKey.Enabled = true;
            m_markerToCenterKey.KeyState = SoftKeyStates.Normal;
            m_markerToCenterKey.Visible = false;
            m_markerToCenterKey.HelpContext = 3831;
            m_markerToCenterKey.DisabledClick += mtAffirm;

            Add(m_markerToCFBtn);
            Add(m_markerToCFStepBtn);
            Add(m_markerToStartBtn);
            Add(m_markerToStopBtn);
            Add(m_markerToRefLvlBtn);
            Add(m_markerToCenterKey);

            this.Name = "MarkerToPanel";
            this.Title = SoftpanelResources.MarkerToTitle;
        }

        /// <summary>
        /// Initializes the second MarkerTo panel and inserts all the 
        /// associated MarkerTo button softkeys.
        /// </summary>
        protected virtual void InitializePanel2()
        {
            m_markerDeltaToSpanBtn = SoftKeyInfoFactory.CreateInstance(m_markerDeltaToSpanBtn);
            m_markerDeltaToSpanBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerDeltaToSpanBtn.HelpContext = 3197;
            m_markerDeltaToSpanBtn.KeyState = SoftKeyStates.Normal;
            m_markerDeltaToSpanBtn.SetMultilineLabels(SoftpanelResources.MarkerDeltaToSpan);
            m_markerDeltaToSpanBtn.Name = "m_markerDeltaToSpanBtn";
            // Uses assignment rather than +=, so any handler set earlier is replaced.
            m_markerDeltaToSpanBtn.Click = new EventHandler(MarkerDeltaToSpanClick);
            m_markerDeltaToSpanBtn.DisabledClick = new EventHandler(MkrDeltaToDisabledClick);

            m_markerDeltaToCFBtn = SoftKeyInfoFactory.CreateInstance(m_markerDeltaToCFBtn);
            m_markerDeltaToCFBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_markerDeltaToCFBtn.HelpContext = 3198;
            m_markerDeltaToCFBtn.KeyState = SoftKeyStates.Normal;
            m_markerDeltaToCFBtn.SetMultilineLabels(SoftpanelResources.MarkerDeltaToCF);
            m_markerDeltaToCFBtn.Name = "m_markerDeltaToCFBtn";
            m_markerDeltaToCFBtn.Click = new EventHandler(MarkerDeltaToCFClick);
            m_markerDeltaToCFBtn.DisabledClick = new EventHandler(MkrDeltaToDisabledClick);

            // Delta to CF is added before delta to span, the reverse of the order they were built
            // in, which sets their order on the page.
            Add(m_markerDeltaToCFBtn);
            Add(m_markerDeltaToSpanBtn);

            this.Name = "MarkerToPanel2";
            this.Title = SoftpanelResources.MarkerToTitle;
        }


        /// <summary>
        /// Connects events to event handlers.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Every subscription here has a matching removal in DisconnectEvents; add them in
            // pairs to avoid handlers that outlive the panel.
            m_zeroSpan.AfterValueChanged += new EventHandler(AfterZerospanTransition);
            m_selectMarker.AfterValueChanged += new EventHandler(AfterSelectMarkerChanged);

            // One handler per marker slot, so a mode change on any marker, not only the selected
            // one, refreshes the keys.
            for (int i = 0; i < m_markerModes.Size; i++)
                m_markerModes[i].AfterValueChanged += new EventHandler(AfterMarkerModeChanged);

            m_viewType.AfterValueChanged += new EventHandler(AfterViewTypeChanged);
        }


        /// <summary>
        /// Disconnects event handlers from the events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Removal with a new delegate works because delegates compare by target and method,
            // not by instance.
            m_zeroSpan.AfterValueChanged -= new EventHandler(AfterZerospanTransition);
            m_selectMarker.AfterValueChanged -= new EventHandler(AfterSelectMarkerChanged);

            for (int i = 0; i < m_markerModes.Size; i++)
                m_markerModes[i].AfterValueChanged -= new EventHandler(AfterMarkerModeChanged);

            m_viewType.AfterValueChanged -= new EventHandler(AfterViewTypeChanged);
        }


        /// <summary>
        /// Event handler for the Marker To CF softkey. Moves 
        /// the selected marker to the center frequency of the instrument.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerToCFClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrToCF(m_selectMarker.Value);
        }

        /// <summary>
        /// Event handler for the Marker To CF Step softkey. Moves 
        /// the selected marker to the control the selected delta marker
        /// to the center frequency of the instrument.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerToCFStepClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrToCFStep(m_selectMarker.Value);
        }

        /// <summary>
        /// Event handler for the Marker To Start softkey. Moves 
        /// the selected marker to the start of display for the selected 
        /// measurement.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerToStartClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrToStart(m_selectMarker.Value);
        }

        /// <summary>
        /// Event handler for the Marker To Stop softkey. Moves 
        /// the selected marker to the stop of display for the selected 
        /// measurement.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerToStopClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrToStop(m_selectMarker.Value);
        }
        
        /// <summary>
        /// Event handler for the Marker To Ref Lvl softkey. Moves 
        /// the selected marker to the reference level of the instrument,
        /// on the Y axis.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerToRefLvlClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrToRefLvl(m_selectMarker.Value);
        }

        /// <summary>
        /// Event handler for Marker to Zoom Center SoftKey
        /// Moves the selected Marker to the center of the zoomed area
        /// Applicable for GSM
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MkrToZoomCenterClick(object sender, EventArgs e)
        {
            // The view type is read again at click time, so the action follows the current view
            // even if the label has not caught up yet.
            IEnumParameter vTypeParam = _dataDictionary.SafeGet<IEnumParameter>("ViewType");
            GpsaViewType vType = (GpsaViewType)vTypeParam.Value;
            // In any other view the click does nothing; the key is hidden there anyway.
            if (vType == GpsaViewType.Spectrum)
            {
                m_markerToParam.MkrToZoomCF(m_selectMarker.Value);
            }
            else if (vType == GpsaViewType.SpectrumModulation)
            {
                // in Spectrum with Modulation, Zone Center occurs at the center
                // frequency of the Modulation Zone
                m_markerToParam.MkrToCF(m_selectMarker.Value, "ZoneCenter");
            }
        }

        /// <summary>
        /// Event handler for the Marker to Delta Span softkey. Moves 
        /// the selected marker to the span value of the instrument.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerDeltaToSpanClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrDeltaToSpan(m_selectMarker.Value);
        }

        /// <summary>
        /// Event handler for the Marker To Delta CF softkey. Moves 
        /// the selected marker to the center frequency instrument.
        /// </summary>
        /// <param name="sender">softkey button</param>
        /// <param name="e">event args</param>
        public void MarkerDeltaToCFClick(object sender, EventArgs e)
        {
            m_markerToParam.MkrDeltaToCF(m_selectMarker.Value);
        }

        /// <summary>
        /// Event handler for view type changed event
        /// </summary>
        /// <param name="sender">Object sending events</param>
        /// <param name="e">Event args </param>
        private void AfterViewTypeChanged(object sender, EventArgs e)
        {
            // Only Spectrum and Spectrum with Modulation show the center key; both share one click
            // handler that branches on view again.
            if ((GpsaViewType)m_viewType.Value == GpsaViewType.Spectrum)
            {
                m_markerToCenterKey.SetMultilineLabels(SoftpanelResources.MarkerToZoomCenter);
                m_markerToCenterKey.HelpContext = 3831;
                m_markerToCenterKey.Click = new EventHandler(MkrToZoomCenterClick);
                m_markerToCenterKey.Enabled = true;
                m_markerToCenterKey.Visible = true;
            }
            else if ((GpsaViewType)m_viewType.Value == GpsaViewType.SpectrumModulation)
            {
                m_markerToCenterKey.SetMultilineLabels(SoftpanelResources.MarkerToZoneCenter);
                m_markerToCenterKey.HelpContext = 3875; 
                m_markerToCenterKey.Click = new EventHandler(MkrToZoomCenterClick);
                m_markerToCenterKey.Enabled = true;
                m_markerToCenterKey.Visible = true;
            }
            else
            {
                // In other views the key is both hidden and disabled, so a stray click cannot
                // reach the handler.
                m_markerToCenterKey.Visible = false;
                m_markerToCenterKey.Enabled = false;
            }
        }


        /// <summary>
        /// Event handler for zero span toggle.
        /// </summary>
        /// <param name="sender">zero span parameter</param>
        /// <param name="e">event args</param>
        private void AfterZerospanTransition(object sender, EventArgs e)
        {
            UpdateMarkerToBtns();
        }

        /// <summary>
        /// Event handler for marker softkey press.
        /// </summary>
        /// <param name="sender">marker</param>
        /// <param name="e">event args</param>
        private void AfterSelectMarkerChanged(object sender, EventArgs e)
        {
            UpdateMarkerToBtns();
        }

        /// <summary>
        /// Any marker's mode change can alter whether the selected marker is a delta, so all keys
        /// are re-evaluated.
        /// </summary>
        private void AfterMarkerModeChanged(object sender, EventArgs e)
        {
            UpdateMarkerToBtns();
        }



        /// <summary>
        /// Event handler for disabled Marker to CF softkey messaging.
        /// </summary>
        /// <param name="sender">marker</param>
        /// <param name="e">event args</param>
        private void MkrToCFDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.ExecutionErrorSettingsDisablesCommand,
                                    ApplicationResourceHelper.GetMessage(CommonResources.Msg_CMKeyNotValidOnDelta));
        }


        /// <summary>
        /// Event handler for disabled Marker to any softkey messaging.
        /// </summary>
        /// <param name="sender">marker</param>
        /// <param name="e">event args</param>
        private void MkrToDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.ExecutionErrorSettingsDisablesCommand,
                                    ApplicationResourceHelper.GetMessage(CommonResources.Msg_CMKeyNotValidOnOff));
        }


        /// <summary>
        /// Event handler for disabled Marker to Delta CF and Delta to Span
        /// softkey messaging.
        /// </summary>
        /// <param name="sender">marker</param>
        /// <param name="e">event args</param>
        private void MkrDeltaToDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

            // In zero span the refusal cites the span state; otherwise the key is off only because
            // the selected marker is not a delta, so the delta message is posted.
            if (m_zeroSpan.Value == true)
            {
                msgService.PostErrorMsg(ScpiStatusNumber.ExecutionErrorSettingsDisablesCommand,
                                    ApplicationResourceHelper.GetMessage(CommonResources.Msg_CMKeyNotValidOnOff));
            }
            else
            {
                msgService.PostErrorMsg(ScpiStatusNumber.ExecutionErrorSettingsDisablesCommand,
                                    ApplicationResourceHelper.GetMessage(CommonResources.Msg_DKeyNotValidOnOff));
            }
        }


        /// <summary>
        /// Determines whether transition back from zero span is 
        /// valid, based on the type of marker selected to transition.
        /// </summary>
        /// <param name="zeroSpan">zero span indicator for determining whether 
        /// Delta keys are to be disabled</param>
        /// <returns>is the select marker a delta marker</returns>
        private bool CheckSelectMkrDelta(bool zeroSpan)
        {
            bool isSelMkrDelta = false;
            // check mode of selected marker
            int markerToAffect = m_selectMarker.Value;

            // Marker numbers are 1-based while the mode array is 0-based, so marker 1 reads
            // m_markerModes[0]; a selected value of 0 or above the array size would index out of
            // range.
            if (m_markerModes[markerToAffect - 1].Value.Equals(Agilent.SA.InstInterfaces.MarkerMode.DELTA))
            {
                isSelMkrDelta = true;

                // Delta keys are enabled only for a delta marker outside zero span; in zero span
                // they stay disabled even when the selected marker is a delta.
                m_markerDeltaToSpanBtn.Enabled = zeroSpan ? false : true;
                m_markerDeltaToCFBtn.Enabled = zeroSpan ? false : true;
            }
            else
            {
                // A non-delta marker always disables both delta keys, whatever the span state.
                m_markerDeltaToSpanBtn.Enabled = false;
                m_markerDeltaToCFBtn.Enabled = false;
            }

            // The returned flag reflects only the marker mode, not zero span, so callers still
            // pass zeroSpan separately to the parameter update.
            return isSelMkrDelta;
        }

        /// <summary>
        /// Updates the Marker To softkey buttons according to the 
        /// current marker state.
        /// </summary>
        protected void UpdateMarkerToBtns()
        {
            UpdateMarkerToBtns(false);
        }

        /// <summary>
        /// Updates the Marker To softkey buttons according to the 
        /// current marker state, or can force softkey disabling based 
        /// based on the input parameter.  Forcing disabled is used by
        /// softpanels which inherit from this one, for disabling when 
        /// a state other than zero span is in effect.
        /// </summary>
        /// <param name="forceDisable">indicates whether to disable
        /// the markerTo softkeys, in the case of softpanels which 
        /// inherit from this one.</param>
        protected void UpdateMarkerToBtns(bool forceDisable)
        {
            // zeroSpan here also goes true when forceDisable is set, so derived panels get the
            // same key state as real zero span.
            bool zeroSpan = false, isSelMkrDelta = false;

            // check zero span also
            if (m_zeroSpan.Value.Equals(true) || forceDisable)
            {
                zeroSpan = true;
                m_markerToCFBtn.Enabled = false;
                m_markerToCFStepBtn.Enabled = false;
                m_markerToStartBtn.Enabled = false;
                m_markerToStopBtn.Enabled = false;
                // The center key is only switched off here and never hidden, so its view-dependent
                // label stays; in the else branch AfterViewTypeChanged restores it by view type.
                if (m_markerToCenterKey.Enabled != false)
                    m_markerToCenterKey.Enabled = false;
            }
            else
            {
                m_markerToCFBtn.Enabled = true;
                m_markerToCFStepBtn.Enabled = true;
                m_markerToStartBtn.Enabled = true;
                m_markerToStopBtn.Enabled = true;
                // Re-running the view logic is what re-enables the zoom or zone center key on
                // leaving zero span; without it the key would stay disabled after the zero span
                // branch turned it off.
                AfterViewTypeChanged(this, null);
            }

            // Must run after the zeroSpan flag is settled above, because the delta keys depend on
            // it.
            isSelMkrDelta = CheckSelectMkrDelta(zeroSpan);

            // update params
            if (forceDisable)
                m_markerToParam.UpdateEnabled(true, false);
            else
                m_markerToParam.UpdateEnabled(zeroSpan, isSelMkrDelta);
        }

    }   // class MarkerToPanelInfo

}   // namespace Agilent.SA.GPSA
