/*
 * Provides the TD-SCDMA version of the offset-limits key panel, which follows the same pattern as
 * TdscdmaOffsetFailPanelInfo. While connected, it watches "LimitState" and passes changes to the
 * base OnParameterChanged. In BS mode the absolute and relative start and stop limit keys are
 * disabled under fixed limits and enabled otherwise. In MS mode those keys are always enabled. The
 * constructor also sends the Fail key to TdscdmaOffsetFailPanelInfo, so that submenu gets the same
 * TD-SCDMA handling.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using ProgramLimitState = Agilent.SA.MAC.Sem.LimitState;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Summary description for OffsetLimitsKeyPanelInfo.
    /// </summary>
    public class TdscdmaOffsetLimitsKeyPanelInfo : OffsetLimitsKeyPanelInfo
    {
        #region protected member variable

        /// <summary>
        /// The Limit State
        /// </summary>
        protected IEnumParameter m_limitState;
        #endregion

        #region public member function

        /// <summary>
        /// Constructor
        /// </summary>
        public TdscdmaOffsetLimitsKeyPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // variables that must be initialized for each constructor call
            m_limitState = _dataDictionary.SafeGet("LimitState") as IEnumParameter;

            // Replaces the Fail key's branch target, handing the new panel _semMeas as its
            // argument.
            _fail.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaOffsetFailPanelInfo), new object[] { _semMeas });
        }
        #endregion

        #region override function

        /// <summary>
        /// Connect events
        /// </summary>
        protected override void ConnectEvents()
        {
            // Unlike TdscdmaOffsetFailPanelInfo, this override does not call UpdateContext after
            // subscribing.
            base.ConnectEvents();
            if (m_limitState != null)
            {
                m_limitState.AfterValueChanged += new EventHandler(OnParameterChanged);
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (m_limitState != null)
            {
                // A new delegate with the same target and method removes the handler added in
                // ConnectEvents.
                m_limitState.AfterValueChanged -= new EventHandler(OnParameterChanged);
            }
        }

        /// <summary>
        /// Update the Soft Keys for BS Test
        /// </summary>
        protected override void UpdateContextWithBS()
        {
            // The base runs first; the four limit keys are then overwritten according to the limit
            // state.
            base.UpdateContextWithBS();
            //The upper limit line state
            if (((ProgramLimitState)m_limitState.Value) == ProgramLimitState.FixedLimits)
            {
                _absLimitStart.UserEnabled = true;
                _absLimitStart.Enabled = false;
                _absLimitStop.UserEnabled = true;
                _absLimitStop.Enabled = false;
                _relLimitStart.UserEnabled = true;
                _relLimitStart.Enabled = false;
                _relLimitStop.UserEnabled = true;
                _relLimitStop.Enabled = false;

            }
            else
            {
                _absLimitStart.UserEnabled = true;
                _absLimitStart.Enabled = true;
                _absLimitStop.UserEnabled = true;
                _absLimitStop.Enabled = true;
                _relLimitStart.UserEnabled = true;
                _relLimitStart.Enabled = true;
                _relLimitStop.UserEnabled = true;
                _relLimitStop.Enabled = true;
            }
        }

        /// <summary>
        /// Update the Soft Keys for MS Test
        /// </summary>
        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();
            // MS mode does not read LimitState, so all four limit keys are enabled here regardless
            // of its value.
            _absLimitStart.UserEnabled = true;
            _absLimitStart.Enabled = true;
            _absLimitStop.UserEnabled = true;
            _absLimitStop.Enabled = true;
            _relLimitStart.UserEnabled = true;
            _relLimitStart.Enabled = true;
            _relLimitStop.UserEnabled = true;
            _relLimitStop.Enabled = true;
        }
        #endregion
    }
}
