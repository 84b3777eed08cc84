/*
 * Builds the sweep control soft panel with a pause/resume key and a hidden LO mode menu, and keeps
 * the pause key's label in step with the boolean parameter "m_isPausing". A click flips that
 * parameter based on the label currently shown. The label is refreshed whenever the parameter
 * changes, when the panel raises ActiveContext, and right after a click. Label writes are queued
 * through SafeBeginInvoke on the soft panel. ConnectEvents subscribes to m_isPausing and
 * m_pauseButton without null checks, so both must be set before events are connected.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Applications.DialogEditor.SoftPanel;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Localization;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.ApplicationFramework.Datadictionary;

using Agilent.SA.PhysicsInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Utility;
using Agilent.SA.MAC.PhysicsEnums;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ComplexSpectrum 
{
    public class SweepControlPanelInfo : SoftPanelInfo 
    {
        protected IOneOfNMenuSoftKeyInfo _LoMode;
        protected IImmediateActionSoftKeyInfo m_pauseButton;

        /// <summary>
        /// Shared pause state: its value decides the label, and the label decides the value written
        /// on the next click.
        /// </summary>
        IBooleanParameter m_isPausing;

		/// <summary>
		/// Initializes a new instance of the <see cref="SweepControlPanelInfo"/> class.
		/// </summary>
		/// <param name="data">DataUnitStore associated with the measurement.</param>
        public SweepControlPanelInfo(IDataDictionary data)
            : this(data, new object[1]) { }

        public SweepControlPanelInfo(IDataDictionary data, object[] constructorArgs )
            : base(data, constructorArgs) 
        {

            Name = "SweepControlPanel";
            Title = SoftpanelResources.SweepControlTitle;
            HelpContext = 3273;

            // Fetched before the keys are created so the event handlers have the parameter to read
            // and write.
            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");

            CreateKeys();

            AddKeys();
        }
        #region Base Override Methods
        virtual protected void CreateKeys() 
        {
            // The pause key sits at position 2 and starts with the Pause label; OnActiveContext
            // later swaps the label to Resume.
            m_pauseButton = SoftKeyInfoFactory.CreateInstance(m_pauseButton);
            m_pauseButton.ButtonStyle = ImmediateActionStyle.NoElements;
            m_pauseButton.Enabled = true;
            m_pauseButton.HelpContext = 3290;
            m_pauseButton.KeyState = SoftKeyStates.Normal;
            m_pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            m_pauseButton.Name = "m_pauseButton";
            m_pauseButton.Position = 2;
            m_pauseButton.UserEnabled = false;
            m_pauseButton.Visible = true;
            

            _LoMode = SoftKeyInfoFactory.CreateInstance(_LoMode);
            _LoMode.ButtonStyle = OneOfNBranchStyle.None;
            _LoMode.SetMultilineLabels(SoftpanelResources.LOMode);
            _LoMode.MenuTitle = SoftpanelResources.LOModeTitle;
            _LoMode.Position = 0;
           
            // The menu's entries map LOMode values to labels and short strings for the
            // "SPEC_LoMode" parameter.
            _LoMode.Param = (_dataDictionary.SafeGet<IParameter>("SPEC_LoMode"));
            // Add LO mode values
            _LoMode.Add(LOMode.CR164SNarrow, SoftpanelResources.SingleLoop, SoftpanelResources.Narrow, "SLN", -1, null);
            _LoMode.Add(LOMode.CR164SWide, SoftpanelResources.SingleLoop, SoftpanelResources.Wide, "SLW", -1, null);
            _LoMode.Add(LOMode.CR300DNarrow, SoftpanelResources.DualLoop, SoftpanelResources.Narrow, "DLN", -1, null);
            // This and the following six entries use the two-argument overload, giving only the
            // enum value and a short string. The first three entries also supply two label
            // resources.
            _LoMode.Add(LOMode.Manual, "SLM");
            _LoMode.Add(LOMode.LowNoiseWide, "LNW");
            _LoMode.Add(LOMode.FastLock, "FLL");
            _LoMode.Add(LOMode.WideBandwidthManual, "WBM");
            _LoMode.Add(LOMode.WideBandwidthWide, "WBW");
            _LoMode.Add(LOMode.XO, "XO");
            _LoMode.Add(LOMode.CIA, "CIA");
            // Hidden, but AddKeys still adds it to the panel, so the key and its parameter binding
            // exist while not shown.
            _LoMode.Visible = false;
		}

        virtual protected void AddKeys() 
        {
            if (m_pauseButton != null)
                this.Add(m_pauseButton);

            if (_LoMode != null)
                this.Add(_LoMode);
        }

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
                m_isPausing.AfterValueChanged -= OnActiveContext;

            if (m_pauseButton != null)
                m_pauseButton.Click -= OnPauseButtonClick;

            if (ActiveContext != null)
                ActiveContext -= OnActiveContext;
        }

        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            String strResume = SoftpanelResources.Resume;

            // The decision reads the label, not m_isPausing. Example: the label shows "Pause", so
            // Value becomes true, and OnActiveContext then switches the label to "Resume".
            if (m_pauseButton.LabelText1 == strResume)
                m_isPausing.Value = false;
            else
                m_isPausing.Value = true;

            // Refreshes the label at once instead of relying on AfterValueChanged, so the label
            // follows the click even if no change event fires.
            OnActiveContext(this, EventArgs.Empty);
        }

        /// <summary>
        /// A single handler serves three triggers: parameter change, panel activation and button
        /// click.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            //Handle the resume button
            MethodInvoker method = delegate
            {
                if (m_isPausing.Value)
                {
                    m_pauseButton.LabelText1 = SoftpanelResources.Resume;
                }
                else
                {
                    m_pauseButton.LabelText1 = SoftpanelResources.Pause;
                }
            };

            //The control is on the same thread as this object, so dont use BegininvokeIfRequired
            this.SoftPanel.SafeBeginInvoke(method);
        }
        #endregion
	}
}
