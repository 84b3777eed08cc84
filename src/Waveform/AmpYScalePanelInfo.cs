/*
 * Provides the waveform measurement's Amplitude Y Scale panel on top of AmplitudeYScalePanelInfo,
 * hiding the Y-axis unit key and adding a Range key that branches to the RF input power range
 * panel. The reference value, scale per division, reference position and auto-scaling keys are
 * built once and bound to either the IQ or the RF envelope parameter set, depending on
 * WAV_ViewType. While events are connected, a view change only rebinds those four keys. When the
 * range panel activates, auto-ranging, the adjust-attenuation buttons and the peak-to-average key
 * are adjusted.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.IntWindow;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Interfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Waveform
{
    public class AmpYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        #region Ctors
        public AmpYScalePanelInfo(IDataDictionary data)
            : this(data, new object[] { })
        { }

        public AmpYScalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        { }
        #endregion

        #region Overrides
        protected override void Initialize()
        {
            // Only the Y-axis unit key is hidden here; no other initialization is done in this
            // override.
            _yAxisUnit.Visible = false;
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            // The view type is read when the keys are built; later changes are handled by
            // OnViewChanged.
            var viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType");
            if ((ViewType)viewType.Value == ViewType.IQ)
                CreateIQYScaleSoftkeyInfo();
            else
                CreateRfEnvViewYScaleSoftkeyInfo();
        }

        protected override void CreateAndInitPowerRange()
        {
            _rfPowerRange = SoftKeyInfoFactory.CreateInstance(_rfPowerRange);
            _rfPowerRange.ButtonStyle = BranchStyle.Complete;
            _rfPowerRange.SetMultilineLabels(SoftpanelResources.Range);
            // Enabled and Visible use different tests: external mixing greys the key out, while an
            // active baseband IQ input hides it; both also require front-end gain or RF input
            // power ranging.
            _rfPowerRange.Enabled = !ExtMixActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
            _rfPowerRange.KeyState = SoftKeyStates.None;
            _rfPowerRange.Name = "_rfPowerRange";
            _rfPowerRange.UserEnabled = false;
            _rfPowerRange.Visible = !BbiqActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
            // Passing the handler with the branch lets OnAttenOrRangePanelActivated adjust the
            // range panel each time it opens.
            _rfPowerRange.BranchContext = new SoftPanelActivationInfo(typeof(RFInputPowerRangePanel), new EventHandler(OnAttenOrRangePanelActivated));
        }

        #endregion

        #region RfEnvView or IQView selection methods
        protected void CreateRfEnvViewYScaleSoftkeyInfo()
        {
            CommonInit();
            BindRFEnvView();
            SetHelpID();
        }

        protected void CreateIQYScaleSoftkeyInfo()
        {
            CommonInit();
            BindIQView();
            SetHelpID();
        }
        #endregion

        #region Common Init methods
        /// <summary>
        /// Creates the four keys shared by both views; the reference position offers Bottom, Center
        /// and Top.
        /// </summary>
        private void CommonInit()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos(YRefPosition.Bottom, YRefPosition.Center, YRefPosition.Top);
            CreateAndInitAutoScaling();
        }

        private void BindRFEnvView()
        {
            // BindIQView mirrors this with the _IQ parameters; either can run again to switch
            // views without recreating the keys.
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("WAV_YRefLevel_RfEnv");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("WAV_YScalePerDiv_RfEnv");
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("WAV_YRefPosition_RfEnv");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WAV_YAutoScale_RfEnv");
        }

        private void BindIQView()
        {
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("WAV_YRefLevel_IQ");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("WAV_YScalePerDiv_IQ");
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("WAV_YRefPosition_IQ");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WAV_YAutoScale_IQ");
        }

        #endregion

        #region Set Help ID

        /// <summary>
        /// Help IDs do not depend on the view, so both creation paths assign the same values.
        /// </summary>
        private void SetHelpID()
        {
            this.HelpContext = 9506;
            _refValue.HelpContext = 9507;
            _scalePerDiv.HelpContext = 9509;
            _refPosition.HelpContext = 9511;
            _autoScaling.HelpContext = 9513;
        }

        #endregion

        #region Event Handlers
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            var _viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType"); ;
            _viewType.AfterValueChanged += OnViewChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var _viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType"); ;
            _viewType.AfterValueChanged -= OnViewChanged;
        }

        private void OnViewChanged(object sender, EventArgs e)
        {
            // Rebinds the existing keys instead of rebuilding them; for example, switching
            // WAV_ViewType to IQ points the reference level key at WAV_YRefLevel_IQ.
            MethodInvoker inv = () =>
            {
                var viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType"); ;

                if ((ViewType)viewType.Value == ViewType.IQ)
                    BindIQView();
                else
                    BindRFEnvView();
            };

            SoftPanel.SafeBeginInvoke(inv);
        }

        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);
            // The lookup uses as, so a missing or differently typed entry gives null and the
            // adjust buttons stay visible.
            var disableAdjustMinClip = _dataDictionary["DisableAdjustMinClip"] as IBooleanParameter;
            var autoRangingPanelInfo = sender as IRFInputPowerAutoRangingPanelInfo;
            if (autoRangingPanelInfo != null)
            {
                // Auto ranging is switched off whenever the activated panel supports it.
                autoRangingPanelInfo.IsAutoRangingEnabled = false;
                if (disableAdjustMinClip != null && disableAdjustMinClip.Value)
                {
                    autoRangingPanelInfo.PreAdjustAttenBtn.Visible = false;
                    autoRangingPanelInfo.AdjustAttenBtn.Visible = false;
                }
            }

            var container = InstrumentServiceProvider.GetService<IApplicationContainer>();
            var rfInputPowerRangeInfo = sender as RFInputPowerRangePanelInfo;
            // Nothing more is done without an application container or when the sender is not an
            // RFInputPowerRangePanelInfo.
            if (container == null || rfInputPowerRangeInfo == null)
            {
                return;
            }

            var app = container.CurrentApplication as IApplication;
            // Trace: outside IQAnalyzer the peak-to-average key is disabled, then re-enabled if
            // SupportPeakToMeanRatioSet is true; inside IQAnalyzer its state is left unchanged
            // unless that flag turns it on.
            if (app.ApplicationInfo.Name != "IQAnalyzer")
            {
                rfInputPowerRangeInfo.PeakToAverage.Enabled = false;
            }

            var platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Contains is checked first so the bool cast only runs when the entry exists.
            if (platformDatabase.Contains("SupportPeakToMeanRatioSet") && (bool)platformDatabase["SupportPeakToMeanRatioSet"])
            {
                rfInputPowerRangeInfo.PeakToAverage.Enabled = true;
            }
        }

        #endregion
    }
}
