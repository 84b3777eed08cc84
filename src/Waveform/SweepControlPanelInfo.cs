/*
 * Builds a sweep control soft panel with a pause/resume key and an LO mode selector bound to
 * WAV_LoMode, which is created disabled and hidden. Clicking the pause key toggles a boolean
 * pausing parameter. The key's label is then set from that parameter, showing Resume while paused
 * and Pause otherwise, and this happens on the parameter's change event, on panel activation and
 * directly after each click. Label updates are queued onto the soft panel's UI thread.
 * ConnectEvents wires these three sources and DisconnectEvents removes them.
 */
using System;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Waveform
{
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        #region Fields
        private IBooleanParameter m_isPausing;

        protected IOneOfNMenuSoftKeyInfo _LoMode;
        protected IImmediateActionSoftKeyInfo m_pauseButton;
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the base class an argument array that holds a single null element.
        /// </summary>
        public SweepControlPanelInfo(IDataDictionary data)
            : this(data, new object[1])
        {
        }

        public SweepControlPanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            Name = "SweepControlPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SweepControlTitle;
            HelpContext = 3273;
            // The dictionary entry is literally named "m_isPausing"; both the label and the click
            // handler depend on this lookup succeeding.
            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");
            CreateKeys();
            AddKeys();
        }

        #endregion

        #region Methods for the Softpanels

        protected virtual void CreateKeys()
        {
            m_pauseButton = SoftKeyInfoFactory.CreateInstance(m_pauseButton);
            m_pauseButton.ButtonStyle = ImmediateActionStyle.Universal;
            m_pauseButton.Enabled = true;
            m_pauseButton.HelpContext = 3290;
            m_pauseButton.KeyState = SoftKeyStates.Active;
            m_pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            m_pauseButton.Name = "m_pauseButton";
            m_pauseButton.Position = 2;
            m_pauseButton.UserEnabled = false;
            m_pauseButton.Visible = true;


            _LoMode = SoftKeyInfoFactory.CreateInstance(_LoMode) as IOneOfNMenuSoftKeyInfo;
            _LoMode.ButtonStyle = OneOfNBranchStyle.OneOfNBranch;
            _LoMode.SetMultilineLabels(SoftpanelResources.LOMode);
            _LoMode.MenuTitle = SoftpanelResources.LOModeTitle;
            _LoMode.Position = 0;
            _LoMode.Param = _dataDictionary.SafeGet<IParameter>("WAV_LoMode");
            // Each entry maps an LOMode value to a two-part label and a short code string.
            _LoMode.Add(PhysicsEnums.LOMode.SingleLoopNarrow, SoftpanelResources.SingleLoop, SoftpanelResources.Narrow, "SLN");
            _LoMode.Add(PhysicsEnums.LOMode.SingleLoopWide, SoftpanelResources.SingleLoop, SoftpanelResources.Wide, "SLW");
            _LoMode.Add(PhysicsEnums.LOMode.DualLoopNarrow, SoftpanelResources.DualLoop, SoftpanelResources.Narrow, "DLN");
            _LoMode.Add(PhysicsEnums.LOMode.DualLoopWide, SoftpanelResources.DualLoop, SoftpanelResources.Wide, "DLW");
            // Nothing in this class enables or shows the key again.
            _LoMode.Enabled = false;
            _LoMode.Visible = false;
        }

        protected virtual void AddKeys()
        {
            if (m_pauseButton != null)
                Add(m_pauseButton);

            if (_LoMode != null)
                Add(_LoMode);

        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Parameter changes and panel activation share one handler, because both only need the
            // label recomputed.
            m_isPausing.AfterValueChanged += OnActiveContext;
            m_pauseButton.Click += OnPauseButtonClick;
            ActiveContext += OnActiveContext;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_isPausing != null)
                m_isPausing.AfterValueChanged -= OnActiveContext;
            if (m_pauseButton != null)
                m_pauseButton.Click -= OnPauseButtonClick;
            if (ActiveContext != null)
                ActiveContext -= OnActiveContext;
        }


        /// <summary>
        /// Event handler for Pause Button Click
        /// Toggle the value of m_isPausing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            // The direct call refreshes the label without relying on the parameter's change event.
            // If that event also fires, the label is simply set twice to the same text.
            m_isPausing.Value = !m_isPausing.Value;
            OnActiveContext(this, EventArgs.Empty);
        }

        /// <summary>
        /// The pausing value is read inside the queued delegate, so the label matches the value at
        /// the time the delegate runs.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            MethodInvoker safeDelegate = delegate
            {
                if (m_isPausing.Value)
                    m_pauseButton.SetMultilineLabels(SoftpanelResources.Resume);
                else
                    m_pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            };

            ControlsHelper.SafeBeginInvoke(SoftPanel, safeDelegate);
        }
        #endregion
    }
}
