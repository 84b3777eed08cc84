/*
 * Builds the bandwidth soft panel with two keys, resolution bandwidth (with an auto toggle) and
 * filter type, and each key branches to a sub-panel that shares the same data dictionary. The
 * constructor looks up four parameters, creates the keys, then installs an ActiveContext delegate
 * that refreshes every readback and visibility flag in one pass. ConnectEvents and
 * DisconnectEvents add and remove the same four AfterValueChanged handlers, so while connected
 * each key follows its parameter. The two calls must be paired, or handlers pile up on the shared
 * parameters.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SAPhysics;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaBWPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Created in AddKeys, so any handler that writes to it must not run before AddKeys has
        /// finished.
        /// </summary>
        private IAutoOneOfNSoftKeyInfo m_rbwBtn;
        private IOneOfNBranchSoftKeyInfo m_rbwFilterTypeBtn;
        private IFrequencyParameter m_rbw;
        private IEnumParameter m_rbwShape;
        private IBooleanParameter m_rbwAuto;
        /// <summary>
        /// Watched only as a trigger: its value is never read here, and a change just makes
        /// ActiveWindow_ValueChanged re-check visibility through RtsaCommon.
        /// </summary>
        private IStringParameter m_activeWindow;


        public RtsaBWPanelInfo(IDataDictionary data) : base(data, data)
        {
            m_rbw = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_rbwShape = data.SafeGet<IEnumParameter>("RtsaRBWShape");
            m_rbwAuto = data.SafeGet<IBooleanParameter>("RbwMode");
            m_activeWindow = data.SafeGet<IStringParameter>("ActiveWindowName");

            // AddKeys must run before ActiveContext is set, because every handler in that delegate
            // writes to keys that AddKeys creates.
            AddKeys();

            // Runs all four handlers together so the panel reflects the current parameter values
            // whenever it becomes active, not only after the next change event.
            ActiveContext = (sender, e) =>
            {
                RbwShape_ValueChanged(sender, e);
                RbwAuto_ValueChanged(sender, e);
                Rbw_ValueChanged(sender, e);
                ActiveWindow_ValueChanged(sender, e);
            };
        }

        protected override void ConnectEvents()
        {
            m_rbwShape.AfterValueChanged += RbwShape_ValueChanged;
            m_rbwAuto.AfterValueChanged += RbwAuto_ValueChanged;
            m_rbw.AfterValueChanged += Rbw_ValueChanged;
            m_activeWindow.AfterValueChanged += ActiveWindow_ValueChanged;
            // Handlers are attached before the base class connects its own events, and
            // DisconnectEvents detaches them in the same order.
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            m_rbwShape.AfterValueChanged -= RbwShape_ValueChanged;
            m_rbwAuto.AfterValueChanged -= RbwAuto_ValueChanged;
            m_rbw.AfterValueChanged -= Rbw_ValueChanged;
            m_activeWindow.AfterValueChanged -= ActiveWindow_ValueChanged;
            base.DisconnectEvents();
        }

        private void Rbw_ValueChanged(object sender, EventArgs e)
        {
            // Uses FormattedValue, so after the first change the readback shows the parameter's
            // own formatting instead of the raw Value.ToString() text set in AddKeys.
            m_rbwBtn.Readback1 = m_rbw.FormattedValue;
        }

        private void RbwShape_ValueChanged(object sender, EventArgs e)
        {
            // Each of the six listed types shows its own display name, for example Kaiser shows
            // the Kaiser name. Any other value falls back to the Gaussian display name, so the
            // readback is still set.
            switch ((RtsaFilterType)m_rbwShape.Value)
            {
                case RtsaFilterType.Flattop:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.Flattop).DisplayName;
                    break;
                case RtsaFilterType.Gaussian:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.Gaussian).DisplayName;
                    break;
                case RtsaFilterType.Hanning:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.Hanning).DisplayName;
                    break;
                case RtsaFilterType.Kaiser:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.Kaiser).DisplayName;
                    break;
                case RtsaFilterType.Rectangular:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.Rectangular).DisplayName;
                    break;
                case RtsaFilterType.BlackmannHarris:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.BlackmannHarris).DisplayName;
                    break;
                default:
                    m_rbwFilterTypeBtn.Readback1 = m_rbwShape.GetEnumMemberInfo(RtsaFilterType.Gaussian).DisplayName;
                    break;
            }
        }

        private void RbwAuto_ValueChanged(object sender, EventArgs e)
        {
            // Copies the RbwMode boolean onto the key's auto indicator; the key itself is bound to
            // the same parameter in AddKeys.
            m_rbwBtn.Auto = m_rbwAuto.Value;
        }

        private void ActiveWindow_ValueChanged(object sender, EventArgs e)
        {
            // When RtsaCommon.IsPvtWindow is true for the shared dictionary, both keys are hidden;
            // otherwise both are shown, so the two keys always share visibility.
            bool hideControl = RtsaCommon.IsPvtWindow(_dataDictionary);
            m_rbwBtn.Visible = !hideControl;
            m_rbwFilterTypeBtn.Visible = !hideControl;
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.BandWidth;
            Name = "bw";
            this.HelpContext = 52007;

            //Add RBW Key
            m_rbwBtn = SoftKeyInfoFactory.CreateInstance(m_rbwBtn);
            m_rbwBtn.Name = "m_rbwBtn";
            m_rbwBtn.ButtonStyle = OneOfNBranchStyle.DataSelection;

            m_rbwBtn.SetMultilineLabels(SoftpanelResources.ResBw);
            // Raw value text that only holds until Rbw_ValueChanged or ActiveContext writes the
            // formatted value.
            m_rbwBtn.Readback1 = m_rbw.Value.ToString();
            m_rbwBtn.Auto = m_rbwAuto.Value;
            // Binding RbwMode here lets the key toggle auto mode directly rather than through a
            // handler in this class.
            m_rbwBtn.SelectedBooleanParameter = m_rbwAuto;
            m_rbwBtn.HelpContext = 52008;

            // The sub-panel gets the same dictionary, so the values it edits are the parameters
            // this panel watches.
            m_rbwBtn.BranchContext = new SoftPanelActivationInfo(typeof(RtsaRbwEnumPanelInfo), _dataDictionary);
            this.Add(m_rbwBtn);

            //Add Filter Type Key
            m_rbwFilterTypeBtn = SoftKeyInfoFactory.CreateInstance(m_rbwFilterTypeBtn);
            m_rbwFilterTypeBtn.Name = "m_rbwFilterTypeBtn";
            m_rbwFilterTypeBtn.ButtonStyle = OneOfNBranchStyle.DataSelection;

            m_rbwFilterTypeBtn.SetMultilineLabels(SoftpanelResources.FilterType);
            m_rbwFilterTypeBtn.Position = 4;
            m_rbwFilterTypeBtn.HelpContext = 52015;

            m_rbwFilterTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(RtsaFilterTypePanelInfo), _dataDictionary);
            this.Add(m_rbwFilterTypeBtn);

            // Called once directly so the filter-type readback is filled before any change event
            // fires; the handler ignores both arguments, so passing this and null is harmless.
            RbwShape_ValueChanged(this, null);
        }
    }
}
