/*
 * Builds the soft-key panel for demodulation trace display settings and rebinds it on every
 * active-trace change. InitializePanel configures rotary keys that map text labels onto enum
 * values: symbol and state shape, symbol table format, and time and frequency units. It also adds
 * numeric keys for state size and eye length and a toggle for the 2D average line. A page break
 * splits the keys across two pages. OnActiveTraceChanged binds every key to the parameter that
 * TrcKeyArray returns for the matching NameStringTrace name. It then resets the active function.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.UI.VSA.Common
{
#pragma warning disable 1591

    #region DemodTraceSetupPanel Implementation
    internal class DemodTraceSetupPanel : TraceDependentPanel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data dictionary</param>
        public DemodTraceSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Initialize Panel. Called by base class constructor.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager r = ResourceMgr;
            HelpContext = 25894;

            // The elements cycle in the order added here, so Right comes first, then Center, then
            // Left.
            _symShape.ButtonStyle = RotaryStyle.RightedRotaryStyle;
            _symShape.AddElement(ResString(r, "_symShape_RightLabel"), SymbolShape.Right);
            _symShape.AddElement(ResString(r, "_symShape_CtrLabel"), SymbolShape.Center);
            _symShape.AddElement(ResString(r, "_symShape_LeftLabel"), SymbolShape.Left);
            _symShape.HelpContext = 25800;
            Add(_symShape);

            // Same three positions as the symbol shape, but in a circular rotary style.
            _stateShape.ButtonStyle = RotaryStyle.RightedCircularRotaryStyle;
            _stateShape.AddElement(ResString(r, "_stateShape_RightLabel"), StateShape.Right);
            _stateShape.AddElement(ResString(r, "_stateShape_CtrLabel"), StateShape.Center);
            _stateShape.AddElement(ResString(r, "_stateShape_LeftLabel"), StateShape.Left);
            _stateShape.HelpContext = 25801;
            Add(_stateShape);

            // State size is edited as a numeric value on a log-scale control.
            _stateSize.ButtonStyle = ActiveFunctionStyle.LogScaleStyle;
            _stateSize.HelpContext = 25802;
            Add(_stateSize);

            _symTblFmt.ButtonStyle = RotaryStyle.CircularRotaryStyle;
            // Two elements map to the Octal and Hex table formats.
            _symTblFmt.AddElement(ResString(r, "_symTblFmt_LeftLabel"), TableFormat.Octal);
            _symTblFmt.AddElement(ResString(r, "_symTblFmt_RightLabel"), TableFormat.Hex);
            _symTblFmt.HelpContext = 25803;
            Add(_symTblFmt);

            _timeUnit.ButtonStyle = RotaryStyle.LeftRightRotaryStyle;
            // Time can be shown in symbols or in seconds.
            _timeUnit.AddElement(ResString(r, "_timeUnit_LeftLabel"), TimeUnit.Symbols);
            _timeUnit.AddElement(ResString(r, "_timeUnit_RightLabel"), TimeUnit.Seconds);
            _timeUnit.HelpContext = 25805;
            Add(_timeUnit);

            _freqUnit.ButtonStyle = RotaryStyle.LeftRightRotaryStyle;
            // Frequency can be shown in kilohertz or in hertz.
            _freqUnit.AddElement(ResString(r, "_freqUnit_LeftLabel"), FrequencyUnit.KiloHertz);
            _freqUnit.AddElement(ResString(r, "_freqUnit_RightLabel"), FrequencyUnit.Hertz);
            _freqUnit.HelpContext = 25714;
            Add(_freqUnit);

            // Eye length and the 2D average toggle are placed on the page that follows this break.
            AddPageBreak();

            // Eye length is edited on a linear scale, unlike the log-scale state size.
            _eyeLength.ButtonStyle = ActiveFunctionStyle.LinearStyle;
            _eyeLength.HelpContext = 25804;
            Add(_eyeLength);

            _show2DAvg.ButtonStyle = RotaryStyle.LeftRightRotaryStyle;
            // Two text labels without values make this an on/off toggle, bound to a boolean
            // parameter in OnActiveTraceChanged.
            _show2DAvg.AddElement(ResString(r, "_show2DAvg_LeftLabel"), ResString(r, "_show2DAvg_RightLabel"));
            _show2DAvg.HelpContext = 30226;
            Add(_show2DAvg);
        }

        /// <summary>
        /// Gets resource manager for this panel.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            // A new manager is created on each read, reading TraceDetectorPanel's resources.
            get { return new ResourceManager(typeof(TraceDetectorPanel)); }
        }

        /// <summary>
        /// This public method is called when the current trace changes.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">events</param>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);

            // Each 'as' cast gives null when the looked-up parameter is not of the expected
            // interface.
            _symShape.SelectedEnumParameter = TrcKeyArray(NameStringTrace.DemodSymbolShape) as IEnumParameter;
            _stateShape.SelectedEnumParameter = TrcKeyArray(NameStringTrace.DemodStateShape) as IEnumParameter;
            _stateSize.SelectedDataParameter = TrcKeyArray(NameStringTrace.DemodStateSize) as INumericParameter;
            _symTblFmt.SelectedEnumParameter = TrcKeyArray(NameStringTrace.DemodTblFormat) as IEnumParameter;
            _timeUnit.SelectedEnumParameter = TrcKeyArray(NameStringTrace.DemodTimeUnit) as IEnumParameter;
            _freqUnit.SelectedEnumParameter = TrcKeyArray(NameStringTrace.DemodFreqUnit) as IEnumParameter;
            _eyeLength.SelectedDataParameter = TrcKeyArray(NameStringTrace.XEyeLength) as INumericParameter;
            _show2DAvg.SelectedBooleanParameter = TrcKeyArray(NameStringTrace.DemodShow2DAvgLine) as IBooleanParameter;

            //Reset active function to allow info list change
            ResetActiveFunction();
        }

        /// <summary>
        /// The rotary fields below are bound to enum parameters, except _show2DAvg, which is bound
        /// to a boolean.
        /// </summary>
        private IRotarySoftKeyInfo _symShape;
        private IRotarySoftKeyInfo _stateShape;
        private IActiveFunctionSoftKeyInfo _stateSize;
        private IRotarySoftKeyInfo _symTblFmt;
        private IRotarySoftKeyInfo _timeUnit;
        private IRotarySoftKeyInfo _freqUnit;
        private IActiveFunctionSoftKeyInfo _eyeLength;
        private IRotarySoftKeyInfo _show2DAvg;

    }
    #endregion // DemodTraceSetupPanel Implementation
#pragma warning restore 1591
}
