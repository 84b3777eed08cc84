/*
 * Builds the sweep control soft panel with an acquisition-time key bound to BTModeAcqTime and a
 * pause key that toggles the m_isPausing boolean parameter. A click flips the parameter according
 * to the key's current label. OnActiveContext then relabels the key from the parameter, queued
 * onto the soft panel's control. The same relabeling runs when the parameter changes elsewhere and
 * when the panel raises ActiveContext, so once events are connected the label follows the
 * parameter.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    public class SweepControlPanel : SoftPanelInfo
    {
        #region Fields

        private IActiveFunctionSoftKeyInfo m_sweepTimeKey;

        protected IImmediateActionSoftKeyInfo m_pauseButton;        

        private IBooleanParameter m_isPausing;        
        #endregion

        #region Constructor

        public SweepControlPanel(Agilent.SA.InstInterfaces.IDataDictionary dd)
            : base(dd)
        {           
            InitializeKeys();
            base.ActiveFunction = m_sweepTimeKey;
            Name = "SweepControlPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SweepControl;
            HelpContext = (int)HelpContextMap.SweepControlPanel;
            // Looked up after InitializeKeys but before any event wiring, because ConnectEvents
            // and both handlers dereference it.
            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");
        }
        #endregion

        #region Private Method        

        //Init all softkeys
        private void InitializeKeys()
        {
            //sweep control
            m_sweepTimeKey = SoftKeyInfoFactory.CreateInstance(m_sweepTimeKey);
            m_sweepTimeKey.Name = "m_sweepTimeKey";
            m_sweepTimeKey.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_sweepTimeKey.Position = 1;
            m_sweepTimeKey.LabelText1 = TaResources.AcquisitionTime;
            m_sweepTimeKey.HelpContext = (int)HelpContextMap.SweepTimeKey;
            m_sweepTimeKey.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("BTModeAcqTime");
            Add(m_sweepTimeKey);

            // Pause softkey
            m_pauseButton = SoftKeyInfoFactory.CreateInstance(m_pauseButton);
            m_pauseButton.ButtonStyle = ImmediateActionStyle.Default;
            m_pauseButton.Enabled = true;
            m_pauseButton.HelpContext = (int)HelpContextMap.PauseButton;
            m_pauseButton.KeyState = SoftKeyStates.Default;
            // The key starts labelled Pause, and OnPauseButtonClick compares its label with the
            // Resume text to decide the next state.
            m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Pause);
            m_pauseButton.Name = "m_pauseButton";
            m_pauseButton.Position = 2;
            m_pauseButton.UserEnabled = false;
            m_pauseButton.Visible = true;            
            if (m_pauseButton != null)
            {
                Add(m_pauseButton);
            }
        }
                    
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_isPausing.AfterValueChanged += OnActiveContext;
            m_pauseButton.Click += OnPauseButtonClick;
            base.ActiveContext += OnActiveContext;            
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

            if (base.ActiveContext != null)
            {
                base.ActiveContext -= OnActiveContext;
            }
        }

        /// <summary>
        /// Call back function once Pause button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            string resumeString = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Resume);
            // The label, not the parameter, decides the new state: a key reading Resume sets
            // m_isPausing to false, and any other label sets it to true.
            if (m_pauseButton.LabelText1 == resumeString)
                m_isPausing.Value = false;
            else
                m_isPausing.Value = true;
            // Called directly as well as through AfterValueChanged, which is also wired to
            // OnActiveContext. Queuing the update twice gives the same label.
            OnActiveContext(this,null);
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // A parameter value of true shows Resume, and false shows Pause.
            MethodInvoker m = new MethodInvoker(delegate
            {
                if (m_isPausing.Value == true)
                {
                    m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Resume);
                }
                else
                {
                    m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Pause);
                }
            });
            // SafeBeginInvoke queues the update onto the soft panel's control, so handlers raised
            // off the UI thread do not touch the key directly. The label changes only when the
            // queued delegate runs.
            ControlsHelper.SafeBeginInvoke((Control)SoftPanel, m);
        }
        #endregion
    }
}
