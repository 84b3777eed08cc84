/*
 * In the digital video SEM mode, this offset limits key panel ties five keys (absolute and
 * relative limit start and stop, plus the fail branch) to the LimitTypeForISDBT parameter. The
 * constructor points the fail key at ISDBTDerivedOffsetFailPanelInfo, so the submenu reached from
 * here applies the same ISDBT gating. The event methods attach and detach the inherited
 * OnParameterChanged handler on that parameter. UpdateContextWithBS enables the five keys only
 * when the limit type is Standard, and UpdateContextWithMS enables them without checking it.
 */
using System;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.AppCommon;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Sem;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Summary description for OffsetLimitsKeyPanelInfo.
    /// </summary>
    public class ISDBTDerivedOffsetLimitsKeyPanelInfo : OffsetLimitsKeyPanelInfo
    {
        /// <summary>
        /// ISDBT Parameters
        /// </summary>
        private IEnumParameter m_limitTypeForISDBT;

        /// <summary>
        /// The constructor which does initialize and handle the IDataDictionary.
        /// </summary>
        public ISDBTDerivedOffsetLimitsKeyPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This body runs after the base constructor, so _fail already exists here. The
            // single-element array carries _semMeas as the argument list for the fail panel's
            // (dic, args) constructor.
            _fail.BranchContext = new SoftPanelActivationInfo(typeof(ISDBTDerivedOffsetFailPanelInfo), new object[] { _semMeas });
        }

        /// <summary>
        /// Base wiring comes first, matching the order used by the fail panel this one branches to.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // update softkey from derived bs&ms to standard bs&ms for ISDBT limit line when limit type change
            m_limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as IEnumParameter;
            // SafeGet followed by "as" yields null when the entry is absent or not an enum
            // parameter, and in that case no handler is attached.
            if (m_limitTypeForISDBT != null)
            {
                m_limitTypeForISDBT.AfterValueChanged +=
                    new EventHandler(this.OnParameterChanged);
            }
        }

        /// <summary>
        /// The parameter is fetched again rather than reusing the field, and an equal delegate is
        /// removed.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as IEnumParameter;
            if (m_limitTypeForISDBT != null)
            {
                m_limitTypeForISDBT.AfterValueChanged -=
                    new EventHandler(this.OnParameterChanged);
            }
        }

        /// <summary>
        /// The ISDBT gray-out is layered over whatever the base BS update set.
        /// </summary>
        protected override void UpdateContextWithBS()
        {
            // virtual function
            base.UpdateContextWithBS();

            // update grayed out keys for ISDBT
            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSem)
            {
                // UserEnabled is forced true on all five keys, and Enabled alone follows the limit
                // type below.
                _absLimitStart.UserEnabled = true;
                _absLimitStop.UserEnabled = true;
                _relLimitStart.UserEnabled = true;
                _relLimitStop.UserEnabled = true;
                _fail.UserEnabled = true;

                IEnumParameter limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as IEnumParameter;
                // For example, a limit type of Standard enables all five keys, including the fail
                // branch, while any other value disables all five.
                if ((LimitTypeForISDBT)limitTypeForISDBT.Value != LimitTypeForISDBT.Standard)
                {
                    // Disabled these keys for ISDBT when in Slot Mask mode
                    _absLimitStart.Enabled = false;
                    _absLimitStop.Enabled = false;
                    _relLimitStart.Enabled = false;
                    _relLimitStop.Enabled = false;
                    _fail.Enabled = false;
                }
                else
                {
                    // enable
                    _absLimitStart.Enabled = true;
                    _absLimitStop.Enabled = true;
                    _relLimitStart.Enabled = true;
                    _relLimitStop.Enabled = true;
                    _fail.Enabled = true;
                }
            }
        }

        /// <summary>
        /// In the MS context in DigitalVideoSem mode, the five keys are enabled regardless of limit
        /// type.
        /// </summary>
        protected override void UpdateContextWithMS()
        {
            // virtual function
            base.UpdateContextWithMS();

            // update grayed out keys for ISDBT
            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSem)
            {
                _absLimitStart.Enabled = true;
                _absLimitStop.Enabled = true;
                _relLimitStart.Enabled = true;
                _relLimitStop.Enabled = true;
                _fail.Enabled = true;
            }
        }
    }
} // end namespace
