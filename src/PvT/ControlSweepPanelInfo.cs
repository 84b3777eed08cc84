/*
 * Provides a "Sweep/Control" panel with one toggle key that pauses and resumes the measurement
 * through the shared boolean parameter "m_isPausing". A click writes the parameter, choosing the
 * value from the key's current label. While events are connected, the parameter's
 * AfterValueChanged handler sets the label to "Resume" when pausing and to "Pause" otherwise. The
 * label therefore follows the parameter, even when another source changes it. If the parameter is
 * missing, the key stays labelled "Pause" and clicks do nothing.
 */
namespace Agilent.SA.Measurements.PvT
{
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using System;
    
    public class ControlSweepPanelInfo : SoftPanelInfo
    {
        #region Protected Fields

        protected IImmediateActionSoftKeyInfo m_Pause_Btn;

        private IBooleanParameter m_IsPausing;
        protected MeasMode _measMode;

        #endregion

        #region Constructor

        public ControlSweepPanelInfo(IDataDictionary data, object[] args)
        : base(data, args)
        {
            m_IsPausing = data.SafeGet<IBooleanParameter>("m_isPausing");
            if (args != null)
            {
                // Unboxing requires args[0] to be a MeasMode. When args is null, _measMode keeps
                // its default value.
                _measMode = (MeasMode)args[0];
            }
            // AddKeys must run after _measMode is set, because its switch picks the help contexts
            // from it.
            AddKeys();
        }

        #endregion

        #region Protected Methods

        protected override void ConnectEvents()
        {
            if (m_IsPausing != null)
            {
                m_IsPausing.AfterValueChanged += new EventHandler(OnPausingValueChanged);
            }
            base.ConnectEvents();
        }

        private void OnPausingValueChanged(object sender,
                                             EventArgs e)
        {
            if (m_IsPausing.Value)
            {
                m_Pause_Btn.LabelText1 = "Resume";
            }
            else
            {
                m_Pause_Btn.LabelText1 = "Pause";
            }
        }

        protected override void DisconnectEvents()
        {
            if (m_IsPausing != null)
            {
                // Removing a new delegate detaches the earlier subscription, because delegates
                // compare equal by target and method.
                m_IsPausing.AfterValueChanged -= new EventHandler(OnPausingValueChanged);
            }
            base.DisconnectEvents();
        }

        private void AddKeys()
        {
            Title = "Sweep/Control";
            
            m_Pause_Btn = SoftKeyInfoFactory.CreateInstance(m_Pause_Btn);
            m_Pause_Btn.Name = "m_Pause_Btn";
            m_Pause_Btn.ButtonStyle =
                ImmediateActionStyle.ToggleControl;
            m_Pause_Btn.LabelText1 = "Pause";

            m_Pause_Btn.Click += ((sender, e) =>
            {
                if (m_IsPausing == null)
                {
                    return;
                }
                // The label, not the parameter, decides the value written. For example, with the
                // label "Resume" the click writes false, and the change handler then resets the
                // label to "Pause".
                if (m_Pause_Btn.LabelText1 == "Resume")
                {
                    m_IsPausing.Value = false;
                }
                else
                {
                    m_IsPausing.Value = true;
                }
            });
            m_Pause_Btn.Position = 2;
            this.Add(m_Pause_Btn);

            // Modes other than these three leave both help contexts unset.
            switch (_measMode)
            {
                case MeasMode.IQ:
                    HelpContext = 20772;
                    m_Pause_Btn.HelpContext = 20787;
                    break;
                case MeasMode.PvtMobileW:
                case MeasMode.DQPSK:
                    HelpContext = 3273;
                    m_Pause_Btn.HelpContext = 3290;
                    break;
            }
        }

        #endregion
    }
}
