/*
 * Provides a sweep-control soft panel with one Pause/Resume key that toggles the "m_isPausing"
 * boolean parameter. The key label follows that parameter: "Resume" while pausing, "Pause"
 * otherwise. It is refreshed on a click, on any change to the parameter and whenever the panel
 * becomes the active context. Label updates are queued through the soft panel's control.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// This define the SoftPanel information, including panel name, title, help,
    /// as well as what is on the panel. It also defines the help context
    /// </summary>
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        #region Constructor
        /// <summary>
        /// Passes a one-element array holding null rather than a null array.
        /// </summary>
        public SweepControlPanelInfo(IDataDictionary data)
            : this(data, new object[1] { null })
        { 
        
        }
        
        public SweepControlPanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            Name = "SweepControlPanel";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SweepCtrl);
            HelpContext = WlanApplicationHelpContexts.SweepControlPanel;

            // Fetched before CreateKeys and before events connect, because ConnectEvents
            // subscribes to it and the click handler writes to it.
            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");

            // Add keys in this function call.
            CreateKeys();
            AddKeys();

        }
        #endregion

        #region Panel keys
        protected virtual void CreateKeys()
        {
            m_pauseButton = SoftKeyInfoFactory.CreateInstance(m_pauseButton);
            m_pauseButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_pauseButton.Enabled = true;
            m_pauseButton.HelpContext = WlanApplicationHelpContexts.PauseApplication;
            m_pauseButton.KeyState = SoftKeyStates.Normal;
            m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Pause);
            m_pauseButton.Name = "m_pauseButton";
            m_pauseButton.Position = 2;
            m_pauseButton.UserEnabled = false;
            m_pauseButton.Visible = true;
        }

        /// <summary>
        /// The null check allows a subclass whose CreateKeys override does not create the key.
        /// </summary>
        protected virtual void AddKeys()
        {
            if (m_pauseButton != null) Add(m_pauseButton);
        }

        #endregion

        /// <summary>
        /// All three subscriptions end in OnActiveContext, so the label is resynced on parameter
        /// changes, on clicks and on activation.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_isPausing.AfterValueChanged += OnActiveContext;
            m_pauseButton.Click += OnPauseButtonClick;
            ActiveContext += OnActiveContext;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_isPausing != null)
            {
                m_isPausing.AfterValueChanged -= OnActiveContext;
            }

            if (m_pauseButton != null)
            {
                m_pauseButton.Click -= OnPauseButtonClick;
            }

            if (ActiveContext != null)
            {
                ActiveContext -= OnActiveContext;
            }
        }

        #region Event Handlers
        /// <summary>
        /// The current label stands for the current state. If the label reads Resume, the panel is
        /// paused and the click clears pausing; otherwise the click sets it. The label refresh is
        /// then requested directly.
        /// </summary>
        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            string str = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Resume);

            if (m_pauseButton.LabelText1 == str)
            {
                m_isPausing.Value = false;
            }
            else
            {
                m_isPausing.Value = true;
            }

            OnActiveContext(this, null);
        }

        /// <summary>
        /// Queues the label change via SafeBeginInvoke on the soft panel's Control, so the update
        /// runs on that control's thread and this handler returns before the label changes. The
        /// label is chosen from the parameter's value when the queued delegate runs.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                if (m_isPausing.Value)
                {
                    m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Resume);
                }
                else
                {
                    m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Pause);
                }

            };
            ((Control)SoftPanel).SafeBeginInvoke(method);
        }
       
        #endregion

        #region Private variable

        private IBooleanParameter m_isPausing;
        /// <summary>
        /// Protected, so subclasses that override CreateKeys or AddKeys can create and register
        /// this key themselves.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_pauseButton;
        #endregion              
    }
}
