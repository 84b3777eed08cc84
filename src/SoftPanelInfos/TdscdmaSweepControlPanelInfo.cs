/*
 * Builds a Sweep/Control panel with one key that pauses and resumes through the boolean data
 * dictionary parameter m_isPausing. A click sets the parameter from the key's current label. Each
 * change to the parameter, and each panel activation, queues a label refresh through
 * SoftPanel.SafeBeginInvoke. The label and the parameter stay paired this way, showing Resume
 * while pausing and Pause otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Resource;
using Keysight.SA;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.PlugIn;

namespace Agilent.SA.Measurements.SoftPanelInfos
{
    /// <summary>
    /// Represents a Sweep/Control Panel.
    /// </summary>
    public class TdscdmaSweepControlPanelInfo : SoftPanelInfo
    {
        private IBooleanParameter _dataIsPausing;

        protected IImmediateActionSoftKeyInfo _pause;

        /// <summary>
        /// Initializes an instance of the Sweep/Control class.
        /// </summary>
        /// <param name="data">Reference  to the data dictionary</param>
        /// <param name="args">Optional arguments</param>
        public TdscdmaSweepControlPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            _pause = SoftKeyInfoFactory.CreateInstance(_pause);
            _pause.ButtonStyle = ImmediateActionStyle.HARDKEY;
            _pause.Enabled     = true;
            _pause.HelpContext = -1;
            _pause.KeyState    = SoftKeyStates.NOT_SELECTED;
            _pause.LabelText1  = @"Pause";
            _pause.Name        = @"m_pauseButton";
            _pause.Position    = 2;
            _pause.UserEnabled = false;
            _pause.Visible     = true;

            _dataIsPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");

            Add(_pause);

            Name     = @"SweepControlPanel";
            Title    = @"Sweep/Control";
            HelpContext = -1;

            // Only a two-element args array is used: args[0] becomes the key's help context and
            // args[1] the panel's, and each must be a boxed int or the cast throws. Null args or
            // any other length keep both at -1.
            if (args != null)
            {
                if (args.Length == 2)
                {
                    _pause.HelpContext = (int)args[0];

                    HelpContext = (int)args[1];
                }
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _dataIsPausing.AfterValueChanged += OnActiveContext;

            _pause.Click += OnPauseButtonClick;

            // OnActiveContext serves both the parameter change and panel activation, so the label
            // is also refreshed whenever the panel becomes active.
            ActiveContext += OnActiveContext;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataIsPausing != null)
            {
                _dataIsPausing.AfterValueChanged -= OnActiveContext;
            }
            if (_pause != null)
            {
                _pause.Click -= OnPauseButtonClick;
            }
            if (ActiveContext != null)
            {
                ActiveContext -= OnActiveContext;
            }
        }

        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            // The new value is chosen from the label, not from the parameter: Resume means the
            // panel is currently paused, so the click clears m_isPausing, and any other label sets
            // it.
            if (_pause.LabelText1 == "Resume")
            {
                _dataIsPausing.Value = false;
            }
            else
            {
                _dataIsPausing.Value = true;
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // The label update runs through SoftPanel.SafeBeginInvoke instead of directly on the
            // caller's thread.
            MethodInvoker updateHandler = delegate
            {
                if (_dataIsPausing.Value == true)
                {
                    _pause.LabelText1 = "Resume";
                }
                else
                {
                    _pause.LabelText1 = "Pause";
                }
            };

            SoftPanel.SafeBeginInvoke(updateHandler);
        }
    }
}
