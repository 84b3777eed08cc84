/*
 * Builds a sweep-control soft panel with one pause key that toggles the boolean parameter
 * m_isPausing and relabels itself between Pause and Resume. The constructor fetches that
 * parameter, then calls the overridable CreateKeys and AddKeys. ConnectEvents wires three sources
 * (the parameter's AfterValueChanged, the key's Click and the panel's ActiveContext) to one
 * label-refresh handler, OnActiveContext. The key label is both what the user sees and the state
 * the click handler reads to decide which way to toggle.
 */
#region Using directives
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// Summary description for SweepControlPanelInfo.
    /// </summary>
    public class SpectralFlatnessSweepControl : SoftPanelInfo
    {
        private IBooleanParameter m_isPausing;
        /// <summary>
        /// Protected so subclasses overriding CreateKeys or AddKeys can create, replace or leave
        /// out the pause key; AddKeys accepts it being null.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_pauseButton = null;
        /// <summary>
        /// Constructor for sweepcontrol Panel
        /// </summary>
        /// <param name="data">
        /// IDataDictionary
        /// </param>
        public SpectralFlatnessSweepControl(IDataDictionary data)
            : this(data, new object[1])
        {
            
        }

        /// <summary>
        /// Constructor for sweepcontrol Panel
        /// </summary>
        /// <param name="data">
        /// IDataDictionary
        /// </param>
        /// <param name="constructorArgs">
        /// constructor parameters
        /// </param>
        public SpectralFlatnessSweepControl(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            this.Name = "SweepControlPanel";
            this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SweepCtrl);
            this.HelpContext = (int)HelpCatalog.SweepControlHelp;

            // The parameter is fetched before CreateKeys and AddKeys because both are virtual and
            // run from this constructor; a subclass override runs before that subclass's own
            // constructor body, so it can rely on base state set here but not on its own fields.
            m_isPausing = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("m_isPausing");
            CreateKeys();
            AddKeys();


            
        }

        /// <summary>
        /// Creates encapsulated soft keys.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected virtual void CreateKeys()
        {
            // Create SoftKeys
            m_pauseButton = SoftKeyInfoFactory.CreateInstance(m_pauseButton);

            // PauseButton
            m_pauseButton.ButtonStyle = ImmediateActionStyle.OneTimeAction;
            m_pauseButton.Enabled = true;
            m_pauseButton.HelpContext = (int)HelpCatalog.SweepPause;
            m_pauseButton.KeyState = SoftKeyStates.Key_Normal; // normal key
            m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(
                ApplicationResourceHelper.SoftpanelKeys.Pause);
            m_pauseButton.Name = "m_pauseButton";
            m_pauseButton.Position = 2;
            m_pauseButton.UserEnabled = false;
            m_pauseButton.Visible = true;


        }

        /// <summary>
        /// Adds all keys to the SoftPanelInfo object
        /// </summary>
        protected virtual void AddKeys()
        {
            // The null check covers a subclass CreateKeys that does not create the pause key.
            if (m_pauseButton != null)
            {
                this.Add(m_pauseButton);
            }
            
        }
        /// <summary>
        /// Connect the events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // A parameter change and panel activation both route to OnActiveContext, so the label
            // is refreshed whenever m_isPausing changes, whatever changed it, and again each time
            // the panel becomes active.
            m_isPausing.AfterValueChanged += OnActiveContext;
            m_pauseButton.Click += OnPauseButtonClick;
            this.ActiveContext += OnActiveContext;
        }
        /// <summary>
        /// Disconnect the events
        /// </summary>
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

        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            var strResume = ApplicationResourceHelper.GetMessage(
                ApplicationResourceHelper.SoftpanelKeys.Resume);
            // The current label decides the new state: a key reading Resume clears m_isPausing,
            // and any other label sets it. Example: the label reads Pause, a click sets Value to
            // true, and the refresh then switches the label to Resume.
            if (m_pauseButton.LabelText1 == strResume)
                m_isPausing.Value = false;
            else
                m_isPausing.Value = true;
            // Refreshes the label directly after the write instead of relying only on the
            // AfterValueChanged subscription.
            OnActiveContext(this, null);
        }
        private void OnActiveContext(object sender, EventArgs e)
        {
            MethodInvoker method = () =>
            {
                if (m_isPausing.Value)
                    m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(
                                                ApplicationResourceHelper.SoftpanelKeys.Resume);
                else
                    m_pauseButton.LabelText1 = ApplicationResourceHelper.GetMessage(
                                                ApplicationResourceHelper.SoftpanelKeys.Pause);
            };
            // The label update is wrapped in a MethodInvoker and handed to
            // ControlsHelper.SafeBeginInvoke with the SoftPanel control instead of running inline;
            // m_isPausing is read when the delegate runs, not when it is handed over.
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, method);
        }
    }
}
