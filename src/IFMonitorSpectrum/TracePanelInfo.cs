/*
 * Builds the trace soft panel for the monitor spectrum measurement. It holds a trace selector
 * menu, four mutually exclusive trace-type keys, a view/blank branch key, and, on a second page,
 * two keys that copy trace 1 into trace 2 or trace 3. The constructor fetches the trace parameters
 * from the data dictionary and then calls InitializePanel, which creates and configures every key,
 * binds the trace-type group and runs UpdateContext once. The trace-type handlers and
 * UpdateContext index the per-trace arrays with SelectedTrace minus one, so selected trace 1 to 3
 * maps to array index 0 to 2. ConnectEvents hooks UpdateContext to the selected trace and to each
 * Trace Update and Trace Display entry, and DisconnectEvents removes those same handlers, so the
 * two lists must be kept matched.
 */
namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    using System;
    using System.Windows;

    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;

    /// <summary>
    /// Trace panel for MonitorSpectrum measurement
    /// </summary>
    public class TracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Measurement taken from the first constructor argument; it stays null when args is null,
        /// empty or holds another type, and it is used only by the two copy-trace handlers.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;
        /// <summary>
        /// Resource manager for "EMIReceiver", used here only to look up the advisory message
        /// posted when a disabled trace-type key is pressed.
        /// </summary>
        private ISAResourceManager m_SARes;
        private ISAResourceManagerFactory m_factory;

        #region Private Fields

        /// <summary>
        /// Per-trace arrays indexed by zero-based trace number, that is SelectedTrace.Value minus
        /// one.
        /// </summary>
        private IEnumParameterArray m_traceType;
        private IIntParameter m_selectedTrace;
        private IBooleanParameterArray m_traceUpdate;
        private IBooleanParameterArray m_traceDisplay;

        /// <summary>
        /// Group that makes the four trace-type keys act as one choice bound to the selected
        /// trace's entry in m_traceType; UpdateContext rebinds it whenever the context changes.
        /// </summary>
        OneOfNInfoList selections;

        #endregion

        #region Softkey Fields

        /// <summary>
        /// The copy keys are declared separately because they sit on the page after AddPageBreak.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo m_selectTrace;
        private IOneOfNSelectionSoftKeyInfo m_clearWrite;
        private IOneOfNSelectionSoftKeyInfo m_average;
        private IOneOfNSelectionSoftKeyInfo m_maxHold;
        private IOneOfNSelectionSoftKeyInfo m_minHold;
        private IBranchSoftKeyInfo m_viewBlank;

        private IImmediateActionSoftKeyInfo m_copyT1toT2;
        private IImmediateActionSoftKeyInfo m_copyT1toT3;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TracePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            HelpContext = 47623;

            // The measurement argument is optional; without it m_meas keeps its default null.
            if (args != null && args.Length > 0)
            {
                m_meas = args[0] as MonitorSpectrumMeasurement;
            }

            // The factory is resolved from the instrument services and asked for the "EMIReceiver"
            // resource manager, whose messages feed OnButton_DisabledClick.
            m_factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_SARes = m_factory.GetResourceManager("EMIReceiver");

            // Parameters are looked up by their dictionary names; the indexing code below assumes
            // each array has an entry for every trace the menu offers.
            m_traceType = _dataDictionary.SafeGet<IEnumParameterArray>("Trace Type");
            m_selectedTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            m_traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            m_traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");

            InitializePanel();
        }
        #endregion

        #region private methods

        /// <summary>
        /// called to initialize the softpanel for Monitor Spectrum
        /// </summary>
        private void InitializePanel()
        {
            // Every key is created through the factory before any of its properties are set, so
            // the configuration blocks below rely on this order.
            m_selectTrace = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_selectTrace);
            m_clearWrite = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_clearWrite);
            m_average = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_average);
            m_maxHold = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_maxHold);
            m_minHold = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_minHold);
            m_viewBlank = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_viewBlank);
            m_copyT1toT2 = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_copyT1toT2);
            m_copyT1toT3 = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_copyT1toT3);

            m_selectTrace.ButtonStyle = OneOfNBranchStyle.Menu;
            m_selectTrace.MenuTitle = SoftpanelResources.SelectTraceTitle;
            m_selectTrace.SetMultilineLabels(SoftpanelResources.SelectTrace);
            m_selectTrace.Param = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            // The menu values 1, 2 and 3 are the values SelectedTrace takes, which is why every
            // array access subtracts one.
            m_selectTrace.Add(1, string.Format(SoftpanelResources.TraceFormat, 1));
            m_selectTrace.Add(2, string.Format(SoftpanelResources.TraceFormat, 2));
            m_selectTrace.Add(3, string.Format(SoftpanelResources.TraceFormat, 3));
            m_selectTrace.Position = 0;
            m_selectTrace.HelpContext = 47624;

            m_clearWrite.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_clearWrite.SetMultilineLabels(SoftpanelResources.ClearWrite);
            // ButtonData ties each selection key to the TraceType value it stands for inside the
            // OneOfN group built in BindData.
            m_clearWrite.ButtonData = TraceType.Normal;
            m_clearWrite.Click += new EventHandler(OnClearWriteClick);
            // All four trace-type keys share one disabled-click handler that posts an advisory
            // message instead of changing the trace type.
            m_clearWrite.DisabledClick += new EventHandler(OnButton_DisabledClick);
            m_clearWrite.Position = 1;
            m_clearWrite.HelpContext = 47625;

            m_average.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_average.SetMultilineLabels(SoftpanelResources.TraceAverage);
            m_average.ButtonData = TraceType.Average;
            m_average.Click += new EventHandler(OnAverageClick);
            m_average.DisabledClick += new EventHandler(OnButton_DisabledClick);
            m_average.Position = 2;
            m_average.HelpContext = 47626;

            m_maxHold.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_maxHold.SetMultilineLabels(SoftpanelResources.MaxHold);
            m_maxHold.ButtonData = TraceType.MaximumHold;
            m_maxHold.Click += new EventHandler(OnMaxHoldClick);
            m_maxHold.DisabledClick += new EventHandler(OnButton_DisabledClick);
            m_maxHold.Position = 3;
            m_maxHold.HelpContext = 47627;

            m_minHold.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_minHold.SetMultilineLabels(SoftpanelResources.MinHold);
            m_minHold.ButtonData = TraceType.MinimumHold;
            m_minHold.Click += new EventHandler(OnMinHoldClick);
            m_minHold.DisabledClick += new EventHandler(OnButton_DisabledClick);
            m_minHold.Position = 4;
            m_minHold.HelpContext = 47628;

            m_viewBlank.ButtonStyle = BranchStyle.Bordered;
            m_viewBlank.SetMultilineLabels(SoftpanelResources.ViewBlankTitle);
            // Pressing this key opens ViewBlankPanelInfo; its supplemental text is kept current by
            // UpdateContext.
            m_viewBlank.BranchContext = new SoftPanelActivationInfo(typeof(ViewBlankPanelInfo));
            m_viewBlank.Position = 5;
            m_viewBlank.HelpContext = 47629;

            m_copyT1toT2.ButtonStyle = ImmediateActionStyle.Bordered;
            m_copyT1toT2.SetMultilineLabels(SoftpanelResources.CopyTrace1ToTrace2);
            m_copyT1toT2.Name = "m_copyT1toT2";
            m_copyT1toT2.Click += new EventHandler(OnCopyT1toT2Click);
            // Positions restart at 0 here because this key is added after the page break and so
            // lands on the second page.
            m_copyT1toT2.Position = 0;
            m_copyT1toT2.HelpContext = 47630;

            m_copyT1toT3.ButtonStyle = ImmediateActionStyle.Bordered;
            m_copyT1toT3.SetMultilineLabels(SoftpanelResources.CopyTrace1ToTrace3);
            m_copyT1toT3.Name = "m_copyT1toT3";
            m_copyT1toT3.Click += new EventHandler(OnCopyT1toT3Click);
            m_copyT1toT3.Position = 1;
            m_copyT1toT3.HelpContext = 47631;

            Add(m_selectTrace);
            Add(m_clearWrite);
            Add(m_average);
            Add(m_maxHold);
            Add(m_minHold);
            Add(m_viewBlank);
            // BindData wraps the four selection keys, so it has to run after they are created and
            // configured above.
            BindData();
            // Everything added after this break goes onto a second page: the two copy keys.
            AddPageBreak();
            Add(m_copyT1toT2);
            Add(m_copyT1toT3);

            Name = "TracePanel";
            Title = SoftpanelResources.TraceDet;

            // Runs once at start-up so the group binding and the view/blank supplemental are set
            // before any parameter event fires; neither sender nor the null EventArgs is read.
            UpdateContext(this, null);
        }

        /// <summary>
        /// Groups the four trace-type keys and binds them to the trace type of the selected trace;
        /// for example, SelectedTrace 2 binds m_traceType[1].
        /// </summary>
        private void BindData()
        {
            // Initialize OneOfNInfoList and bind it to data dictionary
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_clearWrite, m_average, m_maxHold, m_minHold });

            // bind the parameter to the currently selected Trace
            selections.BindParameter = m_traceType[m_selectedTrace.Value - 1];

            // Add OneOfNInfoList to collection
            OneOfNInfoListCollection.Add(selections);
        }

        /// <summary>
        /// The arrays are fetched again from the dictionary here instead of reusing the fields, and
        /// each element gets its own handler, so a change to any trace triggers UpdateContext.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Changing the selected trace rebinds the trace-type group and refreshes the
            // view/blank text.
            m_selectedTrace.AfterValueChanged += UpdateContext;

            var traceUpdate = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            foreach (IBooleanParameter entry in traceUpdate)
            {
                entry.AfterValueChanged += UpdateContext;
            }

            var traceDisplay = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;
            foreach (IBooleanParameter entry in traceDisplay)
            {
                entry.AfterValueChanged += UpdateContext;
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents handler for handler; a subscription added there without a matching
        /// removal here would stay attached after disconnect.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_selectedTrace.AfterValueChanged -= UpdateContext;

            var traceUpdate = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            foreach (IBooleanParameter entry in traceUpdate)
            {
                entry.AfterValueChanged -= UpdateContext;
            }

            var traceDisplay = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;
            foreach (IBooleanParameter entry in traceDisplay)
            {
                entry.AfterValueChanged -= UpdateContext;
            }
        }

        /// <summary>
        /// Updates the context of various softkeys when the selected trace changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateContext(object sender, EventArgs e)
        {
            // Rebind param to selected Trace
            if (null != m_selectedTrace)
            {
                // Example: SelectedTrace 3 gives index 2, so the trace-type keys then show and
                // edit m_traceType[2].
                int index = m_selectedTrace.Value - 1;
                selections.BindParameter = m_traceType[index];
            }

            // Update ViewBlank supplementals
            if (m_traceUpdate[m_selectedTrace.Value - 1].Value)
            {
                // Updating trace: it shows as TraceOn when it is also displayed, otherwise as
                // Background.
                if (m_traceDisplay[m_selectedTrace.Value - 1].Value)
                {
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.TraceOn);
                }
                else
                {
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.Background);
                }
            }
            else
            {
                // Trace that is not updating: it shows as View when displayed, otherwise as Blank.
                if (m_traceDisplay[m_selectedTrace.Value - 1].Value)
                {
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.View);
                }
                else
                {
                    m_viewBlank.SetMultilineSupplemental(SoftpanelResources.Blank);
                }
            }
        }

        private void OnClearWriteClick(object sender, EventArgs e)
        {            
            // Writes to the selected trace's entry, which is the same parameter the selection
            // group is bound to, so the latched key follows the new value.
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.Normal;
        }

        private void OnAverageClick(object sender, EventArgs e)
        {
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.Average;
        }

        private void OnMinHoldClick(object sender, EventArgs e)
        {            
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.MinimumHold;
        }

        private void OnMaxHoldClick(object sender, EventArgs e)
        {           
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.MaximumHold;
        }

        /// <summary>
        /// Handles the behavior of the softkey when clicked and it is disabled. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // When no message service is available, the disabled click does nothing.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(m_SARes.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        private void OnCopyT1toT2Click(object sender, EventArgs e)
        {
            // Copies from trace 1 to trace 2 on the measurement, whichever trace is currently
            // selected.
            m_meas.CopyTrace(MarkerTraceEnum.T1, MarkerTraceEnum.T2);
        }

        private void OnCopyT1toT3Click(object sender, EventArgs e)
        {
            // Same as the trace 2 copy, but with trace 3 as the destination.
            m_meas.CopyTrace(MarkerTraceEnum.T1, MarkerTraceEnum.T3);
        }

        #endregion private methods

    }
}
