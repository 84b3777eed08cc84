/*
 * Extends the video normalize soft panel for ISDBTEvmMeasurement. It binds the inherited normalize
 * keys to named entries in the data dictionary. The store-reference key copies the trace through
 * the measurement passed at construction. The NormalizeState parameter's enabled flag is mirrored
 * onto the normalize-state key, and ConnectEvents and DisconnectEvents attach and detach that
 * mirroring as a pair.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ModAccuracyMeasurement;


namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    public class NormalizePanelInfo : VideoNormalizePanelInfo
    {

        #region Variable
        /// <summary>
        /// Used only by StoreRefClick; stays null unless args[1] is an ISDBTEvmMeasurement.
        /// </summary>
        ISDBTEvmMeasurement m_meas = null;

        #endregion

        #region Constructor
        public NormalizePanelInfo(IDataDictionary data, object[] args)
           : base(data, args)
        {
            if (args != null)
            {
                // If the second argument contains the measurement, get that reference.
                if (args.Length > 1)
                {
                    try
                    {
                        // The as-cast does not throw; any other type yields null, which leaves the
                        // field null.
                        ISDBTEvmMeasurement meas = args[1] as ISDBTEvmMeasurement;
                        if (meas != null)
                        {
                            m_meas = meas;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Routes the ActiveContext callback to the same handler used for EnabledChanged, so
            // each time it fires the key's enabled state is refreshed from NormalizeState.
            this.ActiveContext = delegate(object sender, EventArgs e) { NormalizeEnabledChanged(sender, e); };
        }
        #endregion

        #region Protected Methods
        protected override void BindParameters()
        {
            base.BindParameters();

            // Normalize State Button
            IBooleanParameter m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");

            m_normState.SelectedBooleanParameter = m_normalizeStatePara;
            // The lambda captures the parameter object, so its DisabledErrorMessage is read when
            // the disabled key is clicked, not when the panel is bound.
            m_normState.DisabledClick = delegate(object sender, EventArgs e) { PostMessage(m_normalizeStatePara.DisabledErrorMessage); };


            // Store Ref Trace Button            
            m_storeRef.Click += new EventHandler(StoreRefClick);


            // Show Ref Trace Button
            m_showRefTrace.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("RefTraceDisplay");

            //Normalize Level
            m_normRLvl.SelectedDataParameter = m_data.SafeGet<IRelativeAmplitudeParameter>("NormalizeRefLevel");
            m_refPos.SelectedDataParameter = m_data.SafeGet<IIntParameter>("NormalizeRefPosition");
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IBooleanParameter normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            // DisconnectEvents must remove this handler from the same dictionary entry; while
            // subscribed, the parameter's event holds a reference to this panel.
            normalizeStatePara.EnabledChanged += NormalizeEnabledChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IBooleanParameter normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            normalizeStatePara.EnabledChanged -= NormalizeEnabledChanged;
        }

        #endregion

        #region Private EventHandlers

        
        private void NormalizeEnabledChanged(object sender, EventArgs e)
        {
            // Copies the parameter's Enabled flag onto the key, so the key follows whatever
            // enables or disables the parameter.
            m_normState.Enabled = m_data.SafeGet<IBooleanParameter>("NormalizeState").Enabled;
        }

        private void StoreRefClick(object sender, EventArgs e)
        {
            // Depends on m_meas having been set from args[1] in the constructor; the measurement
            // does the actual trace copy.
            m_meas.DoCopyTrace();
        }
        #endregion

        #region Private Methods
        void PostMessage(string msg)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // With no message service available, the advisory message is dropped without notice.
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(msg);
            }
        }
        #endregion
    }
}
