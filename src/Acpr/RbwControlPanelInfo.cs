/*
 * Builds the RBW control submenu, with two branch keys that open the filter-type and
 * filter-bandwidth panels. The constructor stores the measurement mode from args and creates the
 * keys, handing the mode to the filter-type panel. ConnectEvents binds the keys to the "Resolution
 * Bandwidth Shape" and "AcpFilterBandwidth" parameters. It subscribes to changes of the shape and
 * of the measurement method, then sets the initial key state. DisconnectEvents undoes the bindings
 * and subscriptions. OnParameterChanged works out which keys are enabled from the method and
 * shape.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.MAC;

using Agilent.SA.Application.ResourceCatalog;

using AppCommonEnumLib = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Acpr
{
	/// <summary>
	/// Create the RBW Control panel submenu. It extends the base panel info - SoftPanelInfo, which
	/// is an abstract class for creating panel infos.
	/// </summary>
	class RbwControlPanelInfo : SoftPanelInfo
	{
        public RbwControlPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Must run before InitializePanel, because the filter-type branch context captures
            // m_measurementMode. With null or empty args, the mode stays at default(MeasMode).
            ExtractArgs(args);

            // create the panel's softkeys
            InitializePanel();
        }

        private void ExtractArgs(object[] args)
        {
            if (args != null && args.Length > 0)
            {
                // Unboxed with a direct cast, so args[0] must be a boxed MeasMode, or the cast
                // throws.
                m_measurementMode = (MeasMode)args[0];
            }        
        }

		// create the panel's softkeys
        private void InitializePanel()
        {
            // Filter shape branch
            _filterType = SoftKeyInfoFactory.CreateInstance(_filterType);
            _filterType.ButtonStyle = AppCommonEnumLib.OneOfNBranchStyle.Normal;
            _filterType.SetMultilineLabels(SoftpanelResources.FilterType);
            // The mode is copied into the activation arguments here, at construction; a later
            // change to m_measurementMode does not reach this branch.
            _filterType.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo), new object[] { m_measurementMode });
            _filterType.Enabled = true;
            _filterType.KeyState = AppCommonEnumLib.SoftKeyStates.Normal;
            _filterType.Name = "_filterType";
            _filterType.Position = 0;
            _filterType.UserEnabled = true;
            _filterType.Visible = true;
            _filterType.HelpContext = 7012;

            // Filter bandwidth branch
            _filterBw = SoftKeyInfoFactory.CreateInstance(_filterBw);
            _filterBw.BranchContext = new SoftPanelActivationInfo(typeof(FilterBwPanelInfo));
            _filterBw.ButtonStyle = AppCommonEnumLib.OneOfNBranchStyle.Normal;
            _filterBw.SetMultilineLabels(SoftpanelResources.FilterBandwidth);
            _filterBw.Enabled = true;
            _filterBw.KeyState = AppCommonEnumLib.SoftKeyStates.Normal;
            _filterBw.Name = "_filterBw";
            _filterBw.Position = 1;
            _filterBw.UserEnabled = true;
            _filterBw.Visible = true;
            _filterBw.HelpContext = 7013;

            Add(_filterType);
            Add(_filterBw);
            Name = "RbwControlPanel";
            Title = SoftpanelResources.RbwControlTitle;
            HelpContext = 7083;
        }

        /// <summary>
        /// The shape parameter is both bound and watched, because it decides whether the bandwidth
        /// key is enabled. The bandwidth parameter is only bound.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            var filterTypeData = _dataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            if (filterTypeData != null)
            {
                _filterType.SelectedEnumParameter = filterTypeData;
                filterTypeData.AfterValueChanged += OnParameterChanged;
            }
            var filterBwData = _dataDictionary.SafeGet("AcpFilterBandwidth") as IEnumParameter;
            if (filterBwData != null)
            {
                _filterBw.SelectedEnumParameter = filterBwData;
            }

            var measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethod != null)
            {
                measMethod.AfterValueChanged += OnParameterChanged;
            }
            // Called once with null event args so the enabled state is correct as soon as the
            // panel connects, before any value changes.
            OnParameterChanged(this, null);
        }

        /// <summary>
        /// The handlers are removed from whatever SafeGet returns now, so the -= only detaches them
        /// if the dictionary returns the same parameter objects it returned in ConnectEvents.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _filterType.SelectedEnumParameter = null;
            _filterBw.SelectedEnumParameter = null;

            var filterTypeData = _dataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            if (filterTypeData != null)
            {
                filterTypeData.AfterValueChanged -= OnParameterChanged;
            }

            var measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethod != null)
            {
                measMethod.AfterValueChanged -= OnParameterChanged;
            }
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            IEnumParameter measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethod != null)
            {
                var measurementMethod = (AclrEnum.MeasurementMethod)measMethod.Value;
                // ResBandwidth and SweptSpectrum enable the type key, and the bandwidth key is off
                // only for Gaussian. BaseBand enables type and disables bandwidth, and
                // IntegrationBandwidth disables both. Fft depends on the radio standard below, and
                // unlisted methods leave both keys unchanged.
                switch (measurementMethod)
                {
                    // Use Rbw Setting
                    case AclrEnum.MeasurementMethod.ResBandwidth:
                    case AclrEnum.MeasurementMethod.SweptSpectrum:
                        _filterType.Enabled = true;
                        var filterTypeData = _dataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
                        // If the shape entry is missing, the bandwidth key keeps whatever state it
                        // had.
                        if (filterTypeData != null)
                        {
                            if ((FilterType)filterTypeData.Value == FilterType.ChannelFilter)
                            {
                                _filterBw.Enabled = true;
                            }
                            else if ((FilterType)filterTypeData.Value == FilterType.Gaussian)
                            {
                                _filterBw.Enabled = false;
                            }                            
                            else
                            {
                                _filterBw.Enabled = true;
                            }
                        }
                        break;
                    case AclrEnum.MeasurementMethod.BaseBand:
                        // filter shape and bw
                        _filterType.Enabled = true;
                        _filterBw.Enabled = false;
                        break;
                    case AclrEnum.MeasurementMethod.Fft:
                        // In Single mode the radio standard's value replaces the mode. MSR or
                        // Manual disables both keys, PSD keeps only the type key enabled, and any
                        // other standard changes nothing.
                        object radioStandard = m_measurementMode;
                        if (m_measurementMode == MeasMode.Single)
                            radioStandard = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                        if (radioStandard.Equals(MeasMode.MSR) || radioStandard.Equals(RadioStandard.Manual))
                        {
                            _filterType.Enabled = false;
                            _filterBw.Enabled = false;
                        }
                        else if (radioStandard.Equals(MeasMode.PSD) || radioStandard.Equals(RadioStandard.PSD))
                        {
                            _filterType.Enabled = true;
                            _filterBw.Enabled = false;
                        }
                        break;
                    case AclrEnum.MeasurementMethod.IntegrationBandwidth:
                        // filter shape and bw
                        _filterType.Enabled = false;
                        _filterBw.Enabled = false;
                        break;
                }
            }
        }
        /// <summary>
        /// Set only by ExtractArgs and read by the Fft case and the filter-type branch context.
        /// </summary>
        private MeasMode m_measurementMode;
        
        private IOneOfNBranchSoftKeyInfo _filterType;
        private IOneOfNBranchSoftKeyInfo _filterBw;
    }
}
