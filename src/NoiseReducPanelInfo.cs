using System;
using System.Windows.Forms;
using Keysight.SA.Buttons;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Graph.Presentation;
using Keysight.SA.Data;
using Agilent.SA.Graph.Presentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.SoftPanelFactory;
using Agilent.SA.FunctionInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;
using FrameworkPresentation;
using System.Windows;
using Xsa.Presentation;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Provides information necessary for running the noise reduction softpanel
    /// </summary>
    internal partial class NoiseReducPanelInfo : SoftPanelInfo
    {

        #region Private declarations

        /// <summary>
        /// Noise Floor Extension.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _nfeInfo;

        /// <summary>
        /// PN compensation.
        /// </summary>
        private IRotarySoftKeyInfo _pnCompensationInfo;

        private IOnOffParameter _noiseFloorExtension;
        private IOnOffParameter _pnCompensation;
        private IEnumParameter _nfeGui;

        #endregion

        /// <summary>
        /// Constructor sets version of the softpanel, provides connection to license handler, 
        /// constructs both softkeys and adds them to the softpanel
        /// </summary>
        /// <param name="data">Instrument data dictionary</param>
        public NoiseReducPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Initialize must run before BindButtons, because it creates the softkey info objects
            // that BindButtons fills in.
            Initialize();
            // The license handler is read in ConnectEvents and DisconnectEvents as well as in
            // BindButtons, so it has to be set before those run.
            _licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
            BindButtons();
            HelpContext = 4032;
        }

        /// <summary>
        /// License Handler
        /// </summary>
        private LicenseHandlerInterfaces.ILogicalLicenseHandler _licenseHandler;

        /// <summary>
        /// The overrides necessary to wire the softpanel buttons to their action.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Noise Floor Extension
            if (_licenseHandler.GetLicenseInfo("NoiseFloorExtension").State
                && _nfeInfo.SoftKey != null)
            {
                // NFE watches the parameter value rather than the key's enabled state, because the
                // advisory message and alignment check depend on On or Off.
                _noiseFloorExtension.AfterValueChanged += OnNoiseFloorOnOffChanged;

            }
            // Phase Noise Compensation
            if (_licenseHandler.GetLicenseInfo("PhaseNoiseCompensation").State
                && _pnCompensationInfo.SoftKey != null)
            {
                // PN compensation follows the parameter's EnabledChanged, and the handler is then called
                // once so that the key matches the parameter before any change arrives.
                _pnCompensation.EnabledChanged += OnPhaseNoiseOnOffChanged;
                OnPhaseNoiseOnOffChanged( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Noise Floor Extension
            if (_licenseHandler.GetLicenseInfo("NoiseFloorExtension").State
                && _nfeInfo.SoftKey != null)
            {
                // The conditions here repeat those in ConnectEvents so that each handler is
                // removed only where it was added.
                _noiseFloorExtension.AfterValueChanged -= OnNoiseFloorOnOffChanged;

            }

            // Phase Noise Compensation
            if (_licenseHandler.GetLicenseInfo("PhaseNoiseCompensation").State
                && _pnCompensationInfo.SoftKey != null)
            {
                _pnCompensation.EnabledChanged -= OnPhaseNoiseOnOffChanged;
            }

            base.DisconnectEvents();
        }

        /// <summary>
        /// Initializes panel.
        /// </summary>
        private void Initialize()
        {
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof(NoiseReducPanelInfo));

            Title = _this_Title;
            Name = typeof(NoiseReducPanelInfo).Name;

            // construction
            _nfeInfo = SoftKeyInfoFactory.CreateInstance(_nfeInfo);
            _pnCompensationInfo = SoftKeyInfoFactory.CreateInstance(_pnCompensationInfo);

            // configuration  
            _nfeInfo.ButtonStyle = OneOfNBranchStyle.OnOffWithStatus;

            // The NFE key's labels come from SoftpanelResources, unlike the PN key, which uses
            // this class's own resource labels.
            _nfeInfo.SetMultilineLabels(SoftpanelResources.NoiseFloorExtension);
            // Pressing the NFE key branches to the NFE GUI panel.
            _nfeInfo.BranchContext = new SoftPanelActivationInfo(typeof(NfeGuiPanelInfo));

            _pnCompensationInfo.Enabled = true;
            _pnCompensationInfo.HelpContext = -1;
            _pnCompensationInfo.KeyState = SoftKeyStates.None;
            _pnCompensationInfo.LabelText1 = _pnCompensation_LabelText1;
            _pnCompensationInfo.LabelText2 = _pnCompensation_LabelText2;
            _pnCompensationInfo.Name = "_pnCompensation";
            _pnCompensationInfo.SelectedKeyState = false;
            _pnCompensationInfo.SupplementalText = "(Supplemental)";
            _pnCompensationInfo.UserEnabled = false;


            // assembly
            Add(_nfeInfo);
            Add(_pnCompensationInfo);


        }

        /// <summary>
        /// Binds structures to buttons.
        /// </summary>
        private void BindButtons()
        {
            CreateNoiseFloorExtension();
            CreatePhaseNoiseCompensation();
        }

        #region Noise Floor Extension
        /// <summary>
        /// Create Noise Floor Extension button.
        /// </summary>
        /// <remarks>
        /// This button is always labeled "Noise Floor Extension" but "On/Off" is
        /// changed to "Off/On"
        /// </remarks>
        private void CreateNoiseFloorExtension()
        {
            // NoiseFloorExtension
            if ( _licenseHandler.GetLicenseInfo("NoiseFloorExtension").State )
            {
                _noiseFloorExtension =
                    _dataDictionary["NoiseCorrections"] as IOnOffParameter;
                _nfeGui = _dataDictionary["NoiseCorrectionsGui"] as IEnumParameter;
                // When the NoiseCorrectionsGui entry exists it drives the key, otherwise the
                // on/off parameter does; the cast needs IOnOffParameter to also be an
                // IEnumParameter.
                _nfeInfo.SelectedEnumParameter = _nfeGui ?? (IEnumParameter)_noiseFloorExtension;
                if ( _nfeInfo.SoftKey == null )
                {
                    // The softkey is created only once, because a second BindButtons call must not
                    // replace a key that already has handlers attached.
                    _nfeInfo.CreateSoftKey();
                }
            }
            else
            {
                // Without a license the key is hidden, and _noiseFloorExtension stays null; the
                // license checks in ConnectEvents keep the handler from reading it.
                _nfeInfo.Visible = false;
            }
        }
        #endregion

        #region Phase Noise Compensation
        /// <summary>
        /// Create PN Compensation button.
        /// </summary>
        private void CreatePhaseNoiseCompensation()
        {
            // PhaseNoiseCompensation
            if ( _licenseHandler.GetLicenseInfo("PhaseNoiseCompensation").State )
            {
                _pnCompensation =
                    _dataDictionary["PhaseNoiseCompensation"] as IOnOffParameter;
                // The parameter is added as an element so that the rotary key can show its value,
                // and it is also set as the selection.
                _pnCompensationInfo.AddElement(_pnCompensation);
                _pnCompensationInfo.SelectedEnumParameter = _pnCompensation;
                if ( _pnCompensationInfo.SoftKey == null )
                {
                    _pnCompensationInfo.CreateSoftKey();
                }
            }
            else
            {
                // Unlicensed, _pnCompensation stays null, so OnPhaseNoiseOnOffChanged must only
                // run behind the same license check.
                _pnCompensationInfo.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// Send a message to RH if NFE is on.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void OnNoiseFloorOnOffChanged(object sender, EventArgs e)
        {
            IMessageService messageService =
                InstrumentServiceProvider.GetService<IMessageService>();

            if (messageService != null)
            {
                if (_noiseFloorExtension.Value == OnOffValue.On)
                {
                    // The advisory text reads "OFF" but is posted when the value is On, and it is
                    // cleared when the value is Off; the message string is the key that
                    // PostAdvisoryMsg and ClearAdvisoryMsg share.
                    messageService.PostAdvisoryMsg("Noise Floor Extension OFF");
                }
                else
                {
                    messageService.ClearAdvisoryMsg("Noise Floor Extension OFF");
                    // Factory accounts are never prompted for a noise floor alignment.
                    if (!AccountUtils.IsFactory)
                    {
                        CheckIfNoiseFloorAlignmentIsNeeded();
                    }
                }
            }
        }

        private static void CheckIfNoiseFloorAlignmentIsNeeded()
        {
            var alignService = InstrumentServiceProvider.GetService<IAlignmentService>();

            // A postponement holds off the prompt for 7 days. For example, if the user postponed 3
            // days ago, no dialog appears even when the alignment has expired.
            bool moreThan7Days = DateTime.Now.Subtract(alignService.NoiseFloorPostponedTime).TotalDays > 7;

            // This member not thread-safe and is only needed for the UI warning, so no locking mechanism is used
            if (alignService.CheckNoiseFloorAlignExpired() && moreThan7Days)
            {
                var resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                var resourceManager = resourceManagerFactory.GetResourceManager("BaseInstrument");

                var result = new MessageBoxOkCancelPostpone(resourceManager.GetMessage("SystemApp.Alignments_NoiseFloor_Title")
                    , resourceManager.GetMessage("SystemApp.Alignments_NoiseFloor_Auto"));
                // The dialog is modal, so this handler blocks the UI thread until the user
                // answers.
                result.ShowDialog();
                if (result.Result == MessageBoxOkCancelPostpone.ButtonResult.OK)
                {
                    if (alignService != null)
                    {
                        var alignExecutor = new AlignmentExecutor(alignService);
                        // The alignment runs through AlignmentExecutor rather than being called
                        // directly; Cancel does nothing, so the user is asked again on the next
                        // change to Off.
                        alignExecutor.Start(alignService.CharacterizeNoiseFloorAlignment);
                    }
                }
                else if (result.Result == MessageBoxOkCancelPostpone.ButtonResult.Postpone)
                {
                    // Postpone records the current time, which restarts the 7-day quiet period.
                    alignService.NoiseFloorPostponedTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Update softkey according to underlying structure.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void OnPhaseNoiseOnOffChanged( object sender, EventArgs e )
        {
            // The softkey copies the parameter's Enabled state; it does not track the On or Off
            // value.
            _pnCompensationInfo.Enabled = _pnCompensation.Enabled;
        }
    }
}
