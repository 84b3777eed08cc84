using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using System.Windows.Forms;
using Agilent.SA.Units;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// A SoftPanel listing the LXI LAN trigger events, each with an entry point to its setup.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class LanTriggerPanel : LanPanel
    {

        /// <summary>
        /// First page: starts at event index zero and has no first panel to wrap to, so the base
        /// treats it as the first.
        /// </summary>
        public LanTriggerPanel(IDataDictionary state, AppCommon.SoftPanelContainer container, string eventListKey, string keyedEnableKey)
            :
            base(state, 0, container, null, eventListKey, keyedEnableKey)
        {
            HelpContext = 3579;
        }

        public LanTriggerPanel(IDataDictionary state, int startIndex, AppCommon.SoftPanelContainer container, LanPanel first, string eventListKey, string keyedEnableKey)
            :
            base(state, startIndex, container, first, eventListKey, keyedEnableKey)
        {
            HelpContext = 3579;
        }
        
        /// <summary>
        /// Specific field during panel buttons initialization: The SetupButton click event handler
        /// I.e. from the super class LANPanel Constructor call
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void InitSetupButton(object sender, EventArgs args)
        {
            BranchButton button = sender as AppCommon.BranchButton;
            if (button != null)
            {
                // Setup keys carry their own branch context, so the click just switches to it;
                // senders that are not branch buttons are ignored.
                _panelContainer.SetContext(button.BranchContext);
            }
        }

        LanTriggerPanel m_nextPanel;
        /// <summary>
        /// Specific for LanTriggerPanel on the MORE key: A handler to proceed to the next panel
        /// Handle MORE and EntryPointButtons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void m_more_Click(object sender, EventArgs e)
        {
            // Target is fixed by BuildMoreButtonEntryPoint or UpdateMoreButtonEntryPoint; before
            // either runs it is null.
            _panelContainer.SetContext(m_nextPanel);
        }


        #region Component Designer generated code
        /// <summary>
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LanPanel
            // 
            this.Name = "LanPanel";
            this.Size = new System.Drawing.Size(156, 688);
            this.Title = "LXI LAN Trigger";
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// override in subclass
        /// </summary>
        protected override void BuildDisableAllButton()
        {
            base.BuildDisableAllButton();

            _disableAll.HelpContext = 3578;
        }
        /// <summary>
        /// override in subclass
        /// 
        /// This builds our entry point for our SW/HW trigger
        /// </summary>
        /// <param name="aButton"></param>
        /// <param name="element"></param>
        protected override void BuildOneButtonEntryPoint(BranchButton aButton, string element)
        {
            base.BuildOneButtonEntryPoint(aButton, element);

            aButton.HelpContext = 3579;

            // Each event key branches to a setup panel bound to that event's name.
            aButton.BranchContext = new LanTriggerSetup(_state, element, _panelContainer);            
        }

        protected override void BuildMoreButtonEntryPoint(MoreButton button)
        {
            base.BuildMoreButtonEntryPoint(button);
            // Six is the number of event keys per page; more events than fit after this page's
            // start get a further page, otherwise More wraps to the first panel.
            if (_start + 6 < _lanEvents.Value.Length)
            {
                // The next page starts where this one ends, and every page keeps a reference to
                // the first so the last can wrap back.
                m_nextPanel = new LanTriggerPanel(_state, _start + _numButtons, _panelContainer, _firstLanTriggerPanel, _eventListKey, _keyedEnableKey);
            }
            else
            {
                m_nextPanel = (LanTriggerPanel)_firstLanTriggerPanel;
            }
            button.MoreContext = m_nextPanel;
        }
        protected override void UpdateMoreButtonEntryPoint(MoreButton button)
        {
            // Called when the event list changes: a page is added if events now overflow a list
            // that used to wrap.
            if (_start + 6 < _lanEvents.Value.Length && m_nextPanel == _firstLanTriggerPanel)
            {
                m_nextPanel = new LanTriggerPanel(_state, _start + _numButtons, _panelContainer, _firstLanTriggerPanel, _eventListKey, _keyedEnableKey);
            }
            else if(_start + 6 >= _lanEvents.Value.Length && m_nextPanel != _firstLanTriggerPanel)
            {
                if (m_nextPanel is LanPanel panel)
                    panel.BuildButtonList(_lanEvents); // Force the next panel to dispose of its controls and rebuild
                m_nextPanel = (LanTriggerPanel)_firstLanTriggerPanel;
            }
            button.MoreContext = m_nextPanel;
        }
    }
}
