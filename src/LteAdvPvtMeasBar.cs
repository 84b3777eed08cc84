/*
 * Extends the TDD LTE measurement bar for a power-versus-time view: the constructor looks up link
 * type, demod bandwidths, carrier reference frequency and component-carrier count, and
 * InitializeValueChangedEvents hooks them to two UI-thread handlers that refresh cells E0 and G2.
 * It also overrides the inherited bandwidth and center-frequency handlers, so no bandwidth text is
 * drawn and a center-frequency change only refreshes preamp and path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class LteAdvPvtMeasBar : LteTddMeasBar
    {
        public LteAdvPvtMeasBar(IMeasurement meas) : base(meas)
        {
            _linkType = meas.DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            _modeLteDemodBw = meas.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            _refCF = meas.DataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            _numCC = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        /// <summary>
        /// Calls the base first so the inherited time-slot hooks exist, then subscribes this bar's
        /// parameters and runs both handlers once so cells E0 and G2 are filled before any
        /// parameter changes.
        /// </summary>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            eventConnectManager.Add(_linkType, CCInformation_ValueChanged);
            eventConnectManager.Add(_numCC, CCInformation_ValueChanged);
            // Each bandwidth entry of the array is subscribed separately, so a change on any
            // carrier refreshes the component-carrier cell.
            foreach (IEnumParameter bw in _modeLteDemodBw)
                eventConnectManager.Add(bw, CCInformation_ValueChanged);
            eventConnectManager.Add(_refCF, CarrierRefCF_ValueChanged);

            CCInformation_ValueChanged(null, EventArgs.Empty);
            CarrierRefCF_ValueChanged(null, EventArgs.Empty);
        }

        private void CarrierRefCF_ValueChanged(object sender, EventArgs e)
        {
            // Like the other handlers, this one marshals the cell update to the UI thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                CellE0 = "Carrier Ref Freq: " + _refCF.FormattedValue;
            });
        }

        /// <summary>
        /// Shared by the link-type, carrier-count and bandwidth subscriptions. Whichever one fires,
        /// it rewrites CellG2 with only the current carrier count.
        /// </summary>
        private void CCInformation_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                CellG2 = NameStringMeasBarLte.NumberOfComponentCarrier + _numCC.Value;
            });
        }

        /// <summary>
        /// Replaces the inherited bandwidth handling with nothing, so bandwidth changes leave the
        /// bar unchanged.
        /// </summary>
        protected override void OnLteBw_ValueChanged(object sender, EventArgs e)
        {
            return;
        }

        /// <summary>
        /// Instead of the inherited center-frequency handling, only UpdatePreampAndPath runs,
        /// queued to the UI thread with the original sender and arguments.
        /// </summary>
        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker method = new MethodInvoker(
                delegate
                {
                    UpdatePreampAndPath(sender, e);
                });
            ControlsHelper.SafeBeginInvoke(this, method);
        }

        #region private fields
        private IEnumParameter _linkType;
        private IEnumParameterArray _modeLteDemodBw;
        private IFrequencyParameter _refCF;
        private IIntParameter _numCC;
        #endregion
    }
}
