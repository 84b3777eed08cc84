/*
 * Builds the soft-key panel for the adaptive equalizer: an on/off rotary key, filter-length and
 * convergence entry keys, a run/hold rotary key and a reset-coefficients action. Each key is bound
 * to its parameter from the shared data dictionary during InitializePanel, so edits on the panel
 * act directly on those parameters.
 */
namespace Agilent.SA.Measurements.DemodDig
{
    #region Using directives
    using System;
    using System.Resources;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;

    #endregion

    internal class AdaptiveEqSetupPanel
        : VsaPanelBase
    {
        private IRotarySoftKeyInfo          _filter;
        private IActiveFunctionSoftKeyInfo  _filterLen;
        private IActiveFunctionSoftKeyInfo  _convergence;
        private IRotarySoftKeyInfo          _runHold;
        private IImmediateActionSoftKeyInfo _resetCoeff;

        public AdaptiveEqSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager res = ResourceMgr;
            HelpContext = 22244;

            _filter.ButtonStyle = default(RotaryStyle);
            _filter.AddElement(ResString(res, "_filter_LeftLabel"), ResString(res, "_filter_RightLabel"));
            // The 'as' cast yields null when the entry is missing or is not a Boolean parameter,
            // so the key receives null here instead of an exception being thrown.
            _filter.SelectedBooleanParameter = _dataDictionary[NameStringDemod.EqualizerState] as IBooleanParameter;
            _filter.HelpContext = 22245;
            Add(_filter);

            _filterLen.ButtonStyle = ActiveFunctionStyle.StatusBlock;
            _filterLen.SelectedDataParameter = _dataDictionary[NameStringDemod.EqualizerFilterLength] as INumericParameter;
            _filterLen.HelpContext = 22246;
            Add(_filterLen);

            _convergence.ButtonStyle = ActiveFunctionStyle.StatusBlock;
            _convergence.SelectedDataParameter = _dataDictionary[NameStringDemod.NormEqConvergence] as INumericParameter;
            _convergence.HelpContext = 22247;
            Add(_convergence);

            _runHold.ButtonStyle = default(RotaryStyle);
            _runHold.AddElement(ResString(res, "_runHold_LeftLabel"), ResString(res, "_runHold_RightLabel"));
            _runHold.SelectedBooleanParameter = _dataDictionary[NameStringDemod.EqualizerRunHold] as IBooleanParameter;
            _runHold.HelpContext = 22248;
            Add(_runHold);

            _resetCoeff.ButtonStyle = ImmediateActionStyle.TextNoBackground;
            _resetCoeff.Click = OnResetCoeffClick;
            _resetCoeff.HelpContext = 22249;
            Add(_resetCoeff);
        }

        /// <summary>
        /// A new ResourceManager is built on every access, reading the resources tied to
        /// MeasSetupPanel, so labels here come from the same resource set as the other setup
        /// panels.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

        /// <summary>
        /// Resetting the coefficients goes through the equalizer reset strobe entry; if that entry
        /// is absent or is not a VsaImmediateAction, the click does nothing.
        /// </summary>
        private void OnResetCoeffClick(object sender, EventArgs e)
        {
            VsaImmediateAction _action = _dataDictionary[NameStringDemod.EqualizerResetStrobe] as VsaImmediateAction;
            if (_action != null)
                _action.DoCallback();
        }
    }
}
