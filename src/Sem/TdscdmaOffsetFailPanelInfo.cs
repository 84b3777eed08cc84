/*
 * Provides the TD-SCDMA version of the offset fail-condition panel. It also watches the
 * "LimitState" parameter and passes its changes to the base handler OnParameterChanged. In BS mode
 * it greys out the absolute, relative, AND and OR keys while fixed limits are in force. In MS mode
 * it always leaves those keys enabled. The subscription exists only between ConnectEvents and
 * DisconnectEvents.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using ProgramLimitState = Agilent.SA.MAC.Sem.LimitState;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Adds LimitState-dependent enabling to the inherited fail keys.
    /// </summary>
    public class TdscdmaOffsetFailPanelInfo : OffsetFailPanelInfo
    {
        #region private member variable
        //! The user limit state parameter
        private IEnumParameter m_limitState;
        #endregion

        #region public member function

        public TdscdmaOffsetFailPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // variables that must be initialized for each constructor call
            m_limitState = _dataDictionary.SafeGet("LimitState") as IEnumParameter;
        }
        #endregion 

        #region override function

        /// <summary>
        /// Connect events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (m_limitState != null)
            {
                m_limitState.AfterValueChanged += new EventHandler(OnParameterChanged);
            }
            // Called after subscribing, so the keys reflect the current limit state as soon as the
            // panel connects.
            UpdateContext();
        }
        
        /// <summary>
        /// Disconnect Events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (m_limitState != null)
            {
                // Removing with a new delegate works because C# delegates compare equal when their
                // target and method match.
                m_limitState.AfterValueChanged -= new EventHandler(OnParameterChanged);
            }
        }
        
        /// <summary>
        /// Update the soft keys for BS Test
        /// </summary>
        protected override void UpdateContextWithBS()
        {
            // The base runs first, so the settings below overwrite whatever it set for these four
            // keys.
            base.UpdateContextWithBS();
            
            //The upper limit line state
            if (((ProgramLimitState)m_limitState.Value) == ProgramLimitState.FixedLimits)
            {
                _absolute.UserEnabled = true;
                _absolute.Enabled = false;
                _relative.UserEnabled = true;
                _relative.Enabled = false;
                _and.UserEnabled = true;
                _and.Enabled = false;
                _or.UserEnabled = true;
                _or.Enabled = false;
            }
            else
            {
                _absolute.UserEnabled = true;
                _absolute.Enabled = true;
                _relative.UserEnabled = true;
                _relative.Enabled = true;
                _and.UserEnabled = true;
                _and.Enabled = true;
                _or.UserEnabled = true;
                _or.Enabled = true;
            }
        }

        /// <summary>
        /// Update the soft keys for MS Test
        /// </summary>
        protected override void UpdateContextWithMS()
        {
            // MS mode ignores LimitState and always enables all four keys.
            base.UpdateContextWithMS();
            _absolute.UserEnabled = true;
            _absolute.Enabled = true;
            _relative.UserEnabled = true;
            _relative.Enabled = true;
            _and.UserEnabled = true;
            _and.Enabled = true;
            _or.UserEnabled = true;
            _or.Enabled = true;
        }
        #endregion
    }
}
