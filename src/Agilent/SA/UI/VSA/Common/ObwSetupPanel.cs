/*
 * Builds the OBW setup soft keys: percent power, a jump that sets the center frequency to the OBW
 * centroid, and an OBW limit. On each active-trace change, the panel clears any active function
 * still editing the old percent-power parameter. It then moves its value-changed subscription onto
 * the new trace's OBW visible flag and runs the handler once to sync. After that it binds the
 * percent-power and limit parameters. The visibility handler enables centroid and limit only when
 * OBW is allowed and visible. DisconnectEvents drops the subscription and the binding.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.UI.VSA.Common
{
    using SoftPanel = Agilent.SA.AppCommon.SoftPanel;
#pragma warning disable 1591

    #region ObwSetupPanel Implementation
    internal partial class ObwSetupPanel : TraceDependentPanel
    {
        public ObwSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        #region Properties/Methods

        protected ResourceManager ResourceMgr
        {
            // Strings come from TraceDetectorPanel's resources, through a new manager on each
            // read.
            get { return new ResourceManager(typeof(TraceDetectorPanel)); }
        }

        #endregion // Properties/Methods

        #region Implementation

        /// <summary>
        /// Initialize Panel. Called by base class constructor.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager r = ResourceMgr;
            HelpContext = 25825;

            _pctPower.ButtonStyle = ActiveFunctionStyle.PercentStyle;
            _pctPower.HelpContext = 25780;
            Add(_pctPower);

            _centroid.ButtonStyle = ImmediateActionStyle.JumpStyle;
            // Clicking runs btnToCentroid_Click right away rather than opening a value entry.
            _centroid.Click = btnToCentroid_Click;
            _centroid.HelpContext = 30233;
            Add(_centroid);

            _obwLimit.ButtonStyle = ActiveFunctionStyle.PercentStyle;
            _obwLimit.HelpContext = 25826;
            Add(_obwLimit);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // The null check allows for the binding being cleared below, so a later disconnect
            // does not dereference null.
            if (null != _pctPower.SelectedBooleanParameter)
                _pctPower.SelectedBooleanParameter.AfterValueChanged -= new EventHandler(ObwVisible_ValueChanged);
            // After this the key has no boolean parameter until OnActiveTraceChanged binds one
            // again.
            _pctPower.SelectedBooleanParameter = null;
        }

        /// <summary>
        /// OnActiveTraceChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">events</param>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);

            // Clear active function states
            int index = ActiveTrcInx - 1;

            if (null != ((SoftPanel)SoftPanel).ActiveFunction)
            {
                // This compares against the old trace's percent-power parameter, before it is
                // rebound below.
                if (((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _pctPower.SelectedDataParameter)
                {
                    ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject = null;
                    ((SoftPanel)SoftPanel).ResetActiveFunction();
                }
            }

            // Unsubscribing from the old trace's flag first keeps the handler off the old
            // parameter and prevents double subscription.
            if (null != _pctPower.SelectedBooleanParameter)
                _pctPower.SelectedBooleanParameter.AfterValueChanged -= new EventHandler(ObwVisible_ValueChanged);
            _pctPower.SelectedBooleanParameter = _dataDictionary[NameStringMeas.ObwVisibleArray[index]] as IBooleanParameter;
            // No null check here, so the ObwVisibleArray entry must exist and be an
            // IBooleanParameter.
            _pctPower.SelectedBooleanParameter.AfterValueChanged += new EventHandler(ObwVisible_ValueChanged);
            // One direct call brings the key states into line with the new flag's current value;
            // the handler ignores the null EventArgs.
            ObwVisible_ValueChanged(_pctPower.SelectedBooleanParameter, null);

            _pctPower.SelectedDataParameter = _dataDictionary[MeasUtil.KeyArray(NameStringTrace.ObwPower, index)] as INumericParameter;
            _obwLimit.SelectedDataParameter = _dataDictionary[NameStringMeas.ObwThresholdArray[index]] as INumericParameter;
            _obwLimit.SelectedBooleanParameter = _dataDictionary[NameStringMeas.ObwThresholdOnArray[index]] as IBooleanParameter;

            // Percent power depends only on ObwAllowed, while centroid and limit also need the
            // visible flag.
            _pctPower.Enabled = ObwAllowed;
        }

        private void ObwVisible_ValueChanged(object sender, EventArgs e)
        {
            // The sender must be an IBooleanParameter, because param.Value is read without a null
            // check.
            IBooleanParameter param = sender as IBooleanParameter;

            // make sure panel still in sync with values
            if (!param.Value)
            {
                if (null != ((SoftPanel)SoftPanel).ActiveFunction)
                    ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject = null;
                // When OBW is turned off, any active function selection is dropped, not just
                // percent power, and the key falls back to an info display.
                _pctPower.KeyState = SoftKeyStates.InfoDisplay;
            }
            // For example, if ObwAllowed is true but the flag is false, both keys are disabled.
            _centroid.Enabled = ObwAllowed && param.Value;
            _obwLimit.Enabled = ObwAllowed && param.Value;
        }

        #endregion // Implementation

        #region Other Events

        private void btnToCentroid_Click(object sender, EventArgs e)
        {
            IFrequencyParameter ctrFreq = _dataDictionary[NameStringMeas.InputCenter] as IFrequencyParameter;
            // Unboxing needs the header value to be a boxed double; any other type throws
            // InvalidCastException.
            double cent = (double)ActiveTrc.HeaderValue("ObwCentroid");
            // Writing the centroid into the center-frequency parameter moves the center frequency
            // to it.
            ctrFreq.Value = cent;
        }

        #endregion // Other Events

        private IActiveFunctionSoftKeyInfo _pctPower;
        private IImmediateActionSoftKeyInfo _centroid;
        private IActiveFunctionSoftKeyInfo _obwLimit;

    }
    #endregion // ObwSetupPanel Implementation
#pragma warning restore 1591
}
