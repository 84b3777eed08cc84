/*
 * Builds the sweep control panel: a sweep-time key with auto/manual, a sweep-points key and, when
 * the licence flag is true at construction, manual-calibration and manual-measurement action keys.
 * Those two action keys call into the NoiseFigureMeasurement passed as args[0]. Each one is
 * disabled while the other's boolean parameter is true. ConnectEvents and DisconnectEvents add and
 * remove the same handlers under the same licence check, and the sweep-points key copies its
 * parameter's Enabled state.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using Keysight.SA.Framework.Scpi;
using Keysight.SA.Measurements.NoiseFigure;


namespace Agilent.SA.Measurements.NoiseFigure
{
    public class SweepPanelInfo : SoftPanelInfo
    {
        #region Constructors
        public SweepPanelInfo(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // These lookups must come before InitializeComponent, which reads m_2FPLicensed and
            // calls the handlers that read m_ManualMeas and m_ManualCal.
            m_ManualMeas = dd.SafeGet<IBooleanParameter>(NameStrings.NFManualMeas);
            m_ManualCal = dd.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);
            m_2FPLicensed = dd.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
            m_ManualStatus = dd.SafeGet<IEnumParameter>(NameStrings.NFManualStatus);
            
            InitializeComponent();
            // args[0] must be a NoiseFigureMeasurement, or the cast throws. It is read after the
            // keys are built because only the click handlers use it.
            m_Meas = (NoiseFigureMeasurement)args[0];
            Name = "Sweep Panel";
            Title = SoftpanelResources.SweepControlTitle;
            ActiveFunction = m_SweepTimeKey;
            HelpContext = 27551;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter sweepPoint = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            // This subscription is balanced by the matching removal in DisconnectEvents.
            // Connecting twice without a disconnect in between would attach the handler twice.
            sweepPoint.EnabledChanged += SweepPointsEnabledChanged;

            // DisconnectEvents assumes the licence flag still has the value it had here, so that
            // it removes exactly the handlers that were added.
            if (m_2FPLicensed.Value)
            {
                m_ManualCal.AfterValueChanged += ManualCalOnValueChanged;
                m_ManualMeas.AfterValueChanged += ManualMeasOnValueChanged;
            }
            
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter sweepPoint = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            sweepPoint.EnabledChanged -= SweepPointsEnabledChanged;

            if (m_2FPLicensed.Value)
            {
                m_ManualCal.AfterValueChanged -= ManualCalOnValueChanged;
                m_ManualMeas.AfterValueChanged -= ManualMeasOnValueChanged;
            }
        }
        #endregion

        /// <summary>
        /// Both manual keys are added before the two handlers run, so their null checks pass. For
        /// example, if m_ManualMeas is true, the manual-cal key starts disabled.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            AddSweepTimeKey();
            AddSweepPointsKey();
            if (m_2FPLicensed.Value)
            {
                AddManualCalKey();
                AddManualMeasKey();
                ManualCalOnValueChanged(m_ManualCal, null);
                ManualMeasOnValueChanged(m_ManualMeas, null);
            }
        }

        private void AddSweepTimeKey()
        {
            m_SweepTimeKey = SoftKeyInfoFactory.CreateInstance(m_SweepTimeKey);
            m_SweepTimeKey.Enabled = true;
            m_SweepTimeKey.KeyState = SoftKeyStates.Alt;
            m_SweepTimeKey.ButtonStyle = ActiveFunctionStyle.AutoManBoth;
            m_SweepTimeKey.SetMultilineLabels(SoftpanelResources.AverageTimePoint);
            m_SweepTimeKey.Name = "m_sweepTime";
            m_SweepTimeKey.BinaryVisible = true;
            // The boolean parameter drives the Auto/Man switch, and the time parameter holds the
            // manual value.
            m_SweepTimeKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            
            m_SweepTimeKey.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            m_SweepTimeKey.BinaryLeftText = SoftpanelResources.Auto;
            m_SweepTimeKey.BinaryRightText = SoftpanelResources.Man;

            m_SweepTimeKey.Position = 0;
            m_SweepTimeKey.UserEnabled = false;
            m_SweepTimeKey.Visible = true;
            m_SweepTimeKey.HelpContext = 27552;

            Add(m_SweepTimeKey);
        }

        private void AddSweepPointsKey()
        {
            m_SweepPointsKey = SoftKeyInfoFactory.CreateInstance(m_SweepPointsKey);
            m_SweepPointsKey.Enabled = true;
            m_SweepPointsKey.KeyState = SoftKeyStates.Default;
            m_SweepPointsKey.SetMultilineLabels(SoftpanelResources.Points);
            m_SweepPointsKey.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            // The points key is at position 5, apart from positions 0, 1 and 2 used by the
            // sweep-time and manual keys.
            m_SweepPointsKey.Position = 5;
            m_SweepPointsKey.UserEnabled = false;
            m_SweepPointsKey.Visible = true;
            m_SweepPointsKey.HelpContext = 27558;

            Add(m_SweepPointsKey);
        }

        private void AddManualCalKey()
        {
            m_ManualCalKey = SoftKeyInfoFactory.CreateInstance(m_ManualCalKey);
            m_ManualCalKey.Name = "m_ManualCal";
            m_ManualCalKey.ButtonStyle = ImmediateActionStyle.ButtonAndDisplayOnly;
            m_ManualCalKey.Position = 1;
            m_ManualCalKey.Enabled = true;
            m_ManualCalKey.Visible = true;
            m_ManualCalKey.SetMultilineLabels(SoftpanelResources.ManualCal);
            m_ManualCalKey.Click += ManualCalClicked;
            m_ManualCalKey.HelpContext = 28048;
            Add(m_ManualCalKey);

        }

        private void AddManualMeasKey()
        {
            m_ManualMeasKey = SoftKeyInfoFactory.CreateInstance(m_ManualMeasKey);
            m_ManualMeasKey.Name = "m_ManualMeas";
            m_ManualMeasKey.ButtonStyle = ImmediateActionStyle.ButtonAndDisplayOnly;
            m_ManualMeasKey.Position = 2;
            m_ManualMeasKey.Enabled = true;
            m_ManualMeasKey.Visible = true;
            m_ManualMeasKey.SetMultilineLabels(SoftpanelResources.ManualMeas);
            m_ManualMeasKey.Click += ManualMeasClicked;
            m_ManualMeasKey.HelpContext = 28049;
            Add(m_ManualMeasKey);
        }

        private void ManualMeasOnValueChanged(object sender, EventArgs eventArgs)
        {
            // The key is null when the licence flag was false at construction, so this check skips
            // it.
            if (m_ManualCalKey != null)
            {
                // The cal key is disabled while a manual measurement is active.
                m_ManualCalKey.Enabled = !m_ManualMeas.Value;
            }
        }

        private void ManualCalOnValueChanged(object sender, EventArgs eventArgs)
        {
            if (m_ManualMeasKey != null)
            {
                // The measurement key is disabled while a manual calibration is active.
                m_ManualMeasKey.Enabled = !m_ManualCal.Value;
            }
        }

        private void SweepPointsEnabledChanged(object sender, System.EventArgs e)
        {
            // The parameter is fetched from the dictionary again, not taken from sender.
            IIntParameter sweepPoint = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            m_SweepPointsKey.Enabled = sweepPoint.Enabled;
        }

        private void ManualMeasClicked (object sender, EventArgs e)
        {
            // A click forwards directly to the measurement object stored from args[0].
            m_Meas.DoManualMeas(false);
        }

        private void ManualCalClicked(object sender, EventArgs e)
        {
            m_Meas.DoManualCalNow();
        }

        protected IActiveFunctionSoftKeyInfo m_SweepTimeKey;
        protected IActiveFunctionSoftKeyInfo m_SweepPointsKey;
        protected IImmediateActionSoftKeyInfo m_ManualCalKey;
        protected IImmediateActionSoftKeyInfo m_ManualMeasKey;

        private IBooleanParameter m_ManualCal;
        private IBooleanParameter m_ManualMeas;
        private NoiseFigureMeasurement m_Meas;

        /// <summary>
        /// This flag is read both at construction and at each connect and disconnect.
        /// </summary>
        private IBooleanParameter m_2FPLicensed;

        private IEnumParameter m_ManualStatus;
    }
}
