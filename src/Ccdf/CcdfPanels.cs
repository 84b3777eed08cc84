/*
 * Defines the softkey panels for a CCDF measurement: an amplitude Y-scale panel variant, a
 * view/display panel with a slot-view toggle, a Meas Setup panel, an information-bandwidth panel,
 * a count-multiplier panel and a marker-trace selection panel. Each panel builds its keys once and
 * binds each key to a named parameter fetched from the shared data dictionary, so edits and key
 * presses act on those parameter objects. The Meas Setup panel subscribes to IF gain parameter
 * changes in ConnectEvents, removes the subscription in DisconnectEvents, and refreshes its
 * readback on the soft panel's control. Branch panels (IF gain, atten/range) are adjusted by
 * activation callbacks after their defaults are set. The marker-trace panel reads and writes the
 * selected marker's entry in a per-marker enum array.
 */
using System;
using System.Reflection;

using Keysight.SA.Data;

using Agilent.TMFramework;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.Common;
using Agilent.SA.Warning;
using Agilent.SA.UI;
using Agilent.SA.UI.ObjectModel;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Ccdf
{
#region YScPanel
    /// <summary>
    /// Contains the tree of KeyInfo objects necessary to define the Ccdf Amplitude YScale panel.
    /// </summary>
    public class CcdfAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        #region Constructors

        /// <summary>
        /// The base constructor runs first, so _yAxisUnit is whatever the base built; when it
        /// exists it is hidden so the Y axis unit key does not appear for this measurement.
        /// </summary>
        [SADotNetTypeExport(HelpFile = IdpHelpFileNames.HelpFile)]
        public CcdfAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (_yAxisUnit != null)
            {
                _yAxisUnit.Visible = false;
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Used to differentiate behavior in the derived class.
        /// </summary>
        protected override void Initialize()
        {
            // Does not call the base Initialize; it only assigns help contexts to the panel and to
            // the internal preamp key.
            HelpContext = 7520;
            _internalPreamp.HelpContext = 7522;
        }

        #endregion

        #region SoftKeyInfo Objects
        /// <summary>
        /// Creates only the reference-offset key, and only when the dictionary's
        /// ReferenceLevelOffset entry is an IRelativeAmplitudeParameter; otherwise this override
        /// adds no Y-scale keys of its own, which is why BindPanel checks ReferenceOffset for null
        /// before binding it.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            IRelativeAmplitudeParameter RefOffset = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            if (RefOffset != null)
            {
                CreateAndInitRefOffset();
            }
        }
        #endregion

        #region Databinding

        /// <summary>
        /// Keys specific to this panel are bound before base.BindPanel runs, so the base binding
        /// sees the preselector and reference offset keys already set up.
        /// </summary>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            // RefPosition has a special set of behaviors
            IFrequencyParameter presel = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            System.Collections.Hashtable ht = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // The platform database must hold a boxed bool under PreselHwExists; the unboxing cast
            // needs exactly that type to succeed.
            bool presellHwExists = (bool)ht["PreselHwExists"];
            if (presellHwExists)
            {
                // With preselector hardware present, the key edits the Preselector Adjust
                // frequency parameter.
                PreselAdjust.SelectedDataParameter = presel;
            }
            else
            {
                // No preselector hardware present, hide soft key
                PreselAdjust.SelectedDataParameter = null;
                // The binding is cleared as well as the key hidden, so the hidden key is not tied
                // to any parameter.
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            //bind ampl ref offset state
            if (ReferenceOffset != null)
                ReferenceOffset.SelectedDataParameter = (_dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter) as IParameter;

            // Runs last so the base completes binding for the keys it owns after this class's
            // bindings are in place.
            base.BindPanel(sp, page);
        }

        #endregion

        #region Panel Management Methods

        /// <summary>
        /// Method that is called when the Atten/Range panel is created so the MaxMixerLevel button can be correctly set up
        /// for this measurement.
        /// </summary>
        /// <param name="sender">only type expected is AttenuationPanelInfo</param>
        /// <param name="ea">not used</param>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // Let the base do its thing first
            base.OnAttenOrRangePanelActivated(sender, ea);

            // ConstructorArgs[1] is read as the measurement's MeasMode; the length check skips the
            // adjustment when the panel was built with fewer than two arguments. Only MeasMode.SE
            // enables and shows the MaxMixerLevel key; for any other mode the key keeps whatever
            // state the base left it in.
            AttenuationPanelInfo attenpanel = sender as AttenuationPanelInfo;
            if (attenpanel != null && ConstructorArgs.Length > 1)
            {
                // If DUT input configuration is singled ended then enable the MaxMixerLevel button
                if ((MeasMode)ConstructorArgs[1] == MeasMode.SE)
                {
                    attenpanel.MaxMixerLvlBtn.UserEnabled = true;
                    attenpanel.MaxMixerLvlBtn.Visible = true;
                }
            }
        }
        #endregion
    }
#endregion
#region Meas Setup Panel
    /// <summary>
    /// View Setup panel
    /// </summary>
    public class CcdfViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Slot-view toggle key, created in InitializePanel and bound to the SlotViewState boolean
        /// parameter.
        /// </summary>
        private IRotarySoftKeyInfo m_slotViewButton;

        /// <summary>
        /// Creates the View Setup Panel
        /// </summary>
        /// <param name="data">The data dictionary</param>
        /// <param name="theMeasView">The MeasurementView container for this soft-panel</param>
        public CcdfViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theMeasView)
            : base(data, theMeasView)
        {
        }

        /// <summary>
        /// Creates the View Setup Panel
        /// </summary>
        /// <param name="data">The data dictionary</param>
        /// <param name="theView">The MeasurementView container for this soft-panel</param>
        /// <param name="pnlHelp">Help Context for this panel</param>
        /// <param name="displayKeyHelp">Help context for the Display soft key</param>
        public CcdfViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theView, int pnlHelp, int displayKeyHelp)
            : base(data, theView, pnlHelp, displayKeyHelp)
        {
        }

        protected override void InitializePanel()
        {
            // Base keys are created first, so the slot-view key is appended after them in the
            // panel.
            base.InitializePanel();
            IBooleanParameter slotViewState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            m_slotViewButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_slotViewButton);
            m_slotViewButton.Name = "m_slotViewButton";
            // A single-state rotary key with On and Off elements toggles the boolean parameter
            // each press rather than opening a list.
            m_slotViewButton.ButtonStyle = RotaryStyle.SingleState;
            m_slotViewButton.SetMultilineLabels(SoftpanelResources.SlotView);
            m_slotViewButton.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_slotViewButton.SelectedBooleanParameter = slotViewState;
            m_slotViewButton.HelpContext = 7540;
            Add(m_slotViewButton);
        }
    }
#endregion
#region Meas Panels
    /// <summary>
    /// Meas Setup panel of the Ccdf measurement.
    /// </summary>
    internal class TDMeasSetupPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Measurement taken from the constructor's first argument; used only to forward Meas
        /// Preset.
        /// </summary>
        private MeasurementBase _theMeas;
        protected IActiveFunctionSoftKeyInfo _measCounts;
        protected IActiveFunctionSoftKeyInfo _measCycles;
        protected IActiveFunctionSoftKeyInfo _measInterval;
        protected IAutoOneOfNSoftKeyInfo _IFGain;
        protected IGreenSoftKeyInfo _Preset;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor. Public explicitly for InstrumentConfigurator assembly/CheckBoxList class Reflection.
        /// </summary>
        /// <param name="data">The Measurement's DataDictionary</param>
        /// <param name="args"></param>
        [SADotNetTypeExport(HelpFile = IdpHelpFileNames.HelpFile)]
        public TDMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] must be a MeasurementBase or null; any other type makes the cast throw.
            // InitializePanel is called directly so every key exists before the framework connects
            // events or binds the panel.
            _theMeas = (MeasurementBase)args[0];
            InitializePanel();
        }
        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Create and populate
        /// </summary>
        private void InitializePanel()
        {
            // Keys are created, configured and then added; the Add order fixes their positions:
            // counts, cycles, interval, a blank, IF gain, a blank, then preset.
            HelpContext = 7529;

            _measCounts = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_measCounts);
            _measCycles = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_measCycles);
            _measInterval = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_measInterval);
            _IFGain = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(_IFGain);
            _Preset = SoftKeyInfoFactory.CreateInstance<IGreenSoftKeyInfo>(_Preset);

            _measCounts.ButtonStyle = ActiveFunctionStyle.Idle;
            _measCounts.SetMultilineLabels(SoftpanelResources.Counts);
            _measCounts.HelpContext = 7506;
            // Each active-function key edits the dictionary parameter it is bound to; this one
            // edits the TargetCounts parameter.
            _measCounts.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.TargetCounts);

            _measCycles.ButtonStyle = ActiveFunctionStyle.Idle;
            _measCycles.HelpContext = 7507;
            _measCycles.SetMultilineLabels(SoftpanelResources.MeasCycles);
            _measCycles.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.MeasCycles);

            _measInterval.ButtonStyle = ActiveFunctionStyle.Idle;
            _measInterval.HelpContext = 7508;
            _measInterval.SetMultilineLabels(SoftpanelResources.MeasInterval);
            // The interval key is bound to the parameter named by NameStrings.SlotNum.
            _measInterval.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SlotNum);

            _IFGain.HelpContext = 7530;
            // Initial readback text for the IF gain key; OnIfGainChanged recomputes it whenever an
            // IF gain parameter changes.
            _IFGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
            _IFGain.SetMultilineLabels(SoftpanelResources.IfGain);
            _IFGain.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("IFGainAuto");
            // Pressing the key branches to an IfGainPanelInfo whose activation arguments carry
            // OnIfGainPanelActivated, which is how that sub-panel's help contexts get set.
            _IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(OnIfGainPanelActivated) });

            _Preset.ButtonStyle = GreenButtonStyle.Available;
            _Preset.HelpContext = 7511;
            _Preset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            // Meas Preset is an action key; its click is forwarded to the measurement by
            // Preset_Clicked.
            _Preset.Click = Preset_Clicked;

            Add(_measCounts);
            Add(_measCycles);
            Add(_measInterval);
            AddBlankKey();
            Add(_IFGain);
            AddBlankKey();
            Add(_Preset);

            Name = "TDMeasSetupPanelInfo";
            Title = SoftpanelResources.MeasSetupTitle;
        }
        #endregion Protected Methods
        /// <summary>
        /// Overrides method to connect/disconnect events
        /// </summary>
        protected override void ConnectEvents()
        {
            // Both IFGainAuto and IFGain are watched so that a change to either refreshes the IF
            // gain readback; each subscription is skipped when that parameter is not found.
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
                if (ifGainAuto != null)
                    ifGainAuto.AfterValueChanged += OnIfGainChanged;

                IBooleanParameter ifGain = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
                if (ifGain != null)
                    ifGain.AfterValueChanged += OnIfGainChanged;
            }
        }

        /// <summary>
        /// Overrides method to connect/disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Must remove the same handler from the same two parameters ConnectEvents used; a
            // handler left attached keeps this panel referenced by the parameters and still
            // updating its readback.
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
                if (ifGainAuto != null)
                    ifGainAuto.AfterValueChanged -= OnIfGainChanged;

                IBooleanParameter ifGain = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
                if (ifGain != null)
                    ifGain.AfterValueChanged -= OnIfGainChanged;
            }
        }

        /// <summary>
        /// Event handler for IF gain (auto/high/low) changed
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            // The readback is not updated on the thread raising the event: this delegate is queued
            // to the SoftPanel control through SafeBeginInvoke, and it reads the dictionary when
            // it runs, so it shows the values current at that time.
            System.Windows.Forms.MethodInvoker ifGainDelegateInstance = delegate
                                                                  {
                                                                      _IFGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
                                                                  };
            ControlsHelper.SafeBeginInvoke(SoftPanel, ifGainDelegateInstance);
        }

        private delegate void ifGainDelegate(bool isAuto, bool isHighGain);

        /// <summary>
        /// Callback for clicks on the Meas Preset softkey.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void Preset_Clicked(object sender, EventArgs e)
        {
            // Pass it along
            if (_theMeas != null)
            {
                // _theMeas is null only if args[0] was null, in which case the preset press does
                // nothing.
                _theMeas.Preset();
            }
        }

        /// <summary>
        /// Callback for when the IfGainPanel activated. We use this callback to set up the HelpContext for the IfGainPanel and its
        /// keys.
        /// </summary>
        /// <param name="sender">Should be IfGainPanelInfo</param>
        /// <param name="ea">not used</param>
        private void OnIfGainPanelActivated(object sender, EventArgs ea)
        {
            // Any sender other than an IfGainPanelInfo is ignored. The auto key gets its own help
            // context, while the high and low gain keys share one.
            IfGainPanelInfo ifGainPanel = sender as IfGainPanelInfo;
            if (ifGainPanel != null)
            {
                // Set up the HelpContext for the panel and its keys
                ifGainPanel.HelpContext = 7530;
                ifGainPanel.IfGainAuto.HelpContext = 7509;
                ifGainPanel.HighGain.HelpContext = 7510;
                ifGainPanel.LowGain.HelpContext = 7510;
            }
        }
    }
#endregion
#region Bw Panel
    /// <summary>
    /// Implements spectrum specific behavior for the Bandwidth Panel.
    /// </summary>
    class BwPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Information bandwidth key; the ActiveContext handler makes it the active function every
        /// time the panel becomes active, so numeric entry goes straight to it without pressing the
        /// key first.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_infoBwBtn;
        public BwPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
            ActiveContext = new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    ActiveFunction = m_infoBwBtn;
                }
                );
        }
        private void AddKeys()
        {
            Title = SoftpanelResources.BandWidth;
            Name = "bwpanel";
            HelpContext = 7505;

            m_infoBwBtn = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_infoBwBtn);
            m_infoBwBtn.Name = "m_infoBwBtn";
            m_infoBwBtn.ButtonStyle = ActiveFunctionStyle.Idle;
            m_infoBwBtn.SetMultilineLabels(SoftpanelResources.InfoBw);
            // Bound to the InformationBw double parameter, passed as an IParameter for
            // SelectedDataParameter.
            m_infoBwBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.InformationBw) as IParameter;
            m_infoBwBtn.HelpContext = 7539;

            Add(m_infoBwBtn);
        }
    }
#endregion

#region Counts Unit Panel
    /// <summary>
    /// Implements spectrum specific behavior for the Counts Unit Panel.
    /// </summary>
    class CountsUnitPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The three keys finish a numeric entry with a multiplier string; each click forwards its
        /// string to ProcessKeyPress.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_gigaButton;
        private IImmediateActionSoftKeyInfo m_megaButton;
        private IImmediateActionSoftKeyInfo m_kiloButton;

        public CountsUnitPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            m_gigaButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_gigaButton);
            m_gigaButton.Name = "m_gigaButton";
            m_gigaButton.ButtonStyle = ImmediateActionStyle.Instant;
            m_gigaButton.SetMultilineLabels(SoftpanelResources.Gpt);
            m_gigaButton.Click = delegate(object sender, EventArgs e)
            {
                // "G", "M" and lowercase "k" are the terminator strings passed to TerminateInput.
                ProcessKeyPress("G");
            };
            Add(m_gigaButton);

            m_megaButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_megaButton);
            m_megaButton.Name = "m_megaButton";
            m_megaButton.ButtonStyle = ImmediateActionStyle.Instant;
            m_megaButton.SetMultilineLabels(SoftpanelResources.Mpt);
            m_megaButton.Click = delegate(object sender, EventArgs e)
            {
                ProcessKeyPress("M");
            };
            Add(m_megaButton);

            m_kiloButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_kiloButton);
            m_kiloButton.Name = "m_kiloButton";
            m_kiloButton.ButtonStyle = ImmediateActionStyle.Instant;
            m_kiloButton.SetMultilineLabels(SoftpanelResources.Kpt);
            m_kiloButton.Click = delegate(object sender, EventArgs e)
            {
                ProcessKeyPress("k");
            };

            Add(m_kiloButton);
        }

        /// <summary>
        /// Acts only when the soft panel container has an active function with input in progress;
        /// otherwise the press does nothing and the panel stays. When it acts it terminates input
        /// with the multiplier string, ends input, then steps back two panels with two Previous
        /// calls.
        /// </summary>
        private void ProcessKeyPress(string termstring)
        {
            SoftPanelContainer softPanel = ParentControl as SoftPanelContainer;
            if (softPanel.ActiveFunction != null && softPanel.ActiveFunction.InputInProgress())
            {
                softPanel.ActiveFunction.TerminateInput(termstring);
                softPanel.ActiveFunction.EndInput();
                Previous();
                Previous();
            }
        }
    }
#endregion
#region MarkerTrace Panel
    /// <summary>
    /// Implements spectrum specific behavior for the Marker Trace Panel.
    /// </summary>
    class MarkerTracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Three mutually exclusive keys set the trace used by the currently selected marker.
        /// m_markerTraceArray holds one enum parameter per marker, and m_selectedMarker is
        /// one-based: a value of 3 addresses element 2.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_measuredBtn;
        IOneOfNSelectionSoftKeyInfo m_gaussianBtn;
        IOneOfNSelectionSoftKeyInfo m_referenceBtn;
        IEnumParameterArray m_markerTraceArray;
        IIntParameter m_selectedMarker;
        
        public MarkerTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Both parameters are fetched once here; every click handler and OnActiveContext later
            // use these same instances.
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");

            AddKeys();
            // Every activation runs OnActiveContext so the highlighted key matches the selected
            // marker's current trace.
            ActiveContext = new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    OnActiveContext(sender, e);
                }
                );
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTrace;
            Name = "_markertrace";

            m_measuredBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_measuredBtn);
            m_measuredBtn.Name = "m_measuredBtn";
            m_measuredBtn.ButtonStyle = ImmediateActionStyle.Instant;
            m_measuredBtn.SetMultilineLabels(SoftpanelResources.Measured);
            // ButtonData ties the key to the MarkerTrace value it represents within the one-of-N
            // group.
            m_measuredBtn.ButtonData = MarkerTrace.Measured;
            // Writes Measured into the selected marker's entry (SelectedMarker 1 writes element
            // 0), then returns to the previous panel.
            m_measuredBtn.Click = new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    ((m_markerTraceArray[m_selectedMarker.Value-1]) as IEnumParameter).Value = MarkerTrace.Measured;                    
                    Previous();
                }
                );
            Add(m_measuredBtn);

            m_gaussianBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_gaussianBtn);
            m_gaussianBtn.Name = "m_gaussianBtn";
            m_gaussianBtn.ButtonStyle = ImmediateActionStyle.Instant;
            m_gaussianBtn.SetMultilineLabels(SoftpanelResources.Gaussian);
            m_gaussianBtn.ButtonData = MarkerTrace.Gaussian;
            // Same as the Measured key but stores Gaussian for the selected marker.
            m_gaussianBtn.Click = new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    ((m_markerTraceArray[m_selectedMarker.Value-1]) as IEnumParameter).Value = MarkerTrace.Gaussian;                    
                    Previous();
                }
                );
            Add(m_gaussianBtn);

            m_referenceBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_referenceBtn);
            m_referenceBtn.Name = "m_referenceBtn";
            m_referenceBtn.ButtonStyle = ImmediateActionStyle.Instant;
            m_referenceBtn.ButtonData = MarkerTrace.Reference;
            m_referenceBtn.SetMultilineLabels(SoftpanelResources.Reference);
            // Same as the Measured key but stores Reference for the selected marker.
            m_referenceBtn.Click = new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    ((m_markerTraceArray[m_selectedMarker.Value-1]) as IEnumParameter).Value =MarkerTrace.Reference;
                    Previous();
                }
                );
            Add(m_referenceBtn);

            HelpContext = 7517;
            m_measuredBtn.HelpContext = 7517;
            m_gaussianBtn.HelpContext = 7517;
            m_referenceBtn.HelpContext = 7517;

            // Registering the three keys as one OneOfNInfoList groups them as a one-of-N set.
            OneOfNInfoList keyslist = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_measuredBtn, m_gaussianBtn, m_referenceBtn });
            OneOfNInfoListCollection.Add(keyslist);
        }

        /// <summary>
        /// Clears the selection on all three keys, then selects the one matching the selected
        /// marker's stored value. For example, with SelectedMarker 2 and element 1 holding
        /// Gaussian, only the Gaussian key ends up selected. A value other than the three listed
        /// throws, so each array element must hold Measured, Gaussian or Reference.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            m_measuredBtn.SelectedKeyState = false;
            m_gaussianBtn.SelectedKeyState = false;
            m_referenceBtn.SelectedKeyState = false;


            // Each branch re-reads and casts the same element, indexed by the one-based selected
            // marker minus one.
            if ((MarkerTrace)((m_markerTraceArray[m_selectedMarker.Value-1] as IEnumParameter).Value) == MarkerTrace.Measured)
            {
                m_measuredBtn.SelectedKeyState = true;
                m_measuredBtn.KeyState = SoftKeyStates.Normal;
            }
            else if ((MarkerTrace)((m_markerTraceArray[m_selectedMarker.Value-1] as IEnumParameter).Value) == MarkerTrace.Gaussian)
            {
                m_gaussianBtn.SelectedKeyState = true;
                m_gaussianBtn.KeyState = SoftKeyStates.Normal;
            }
            else if ((MarkerTrace)((m_markerTraceArray[m_selectedMarker.Value-1] as IEnumParameter).Value) == MarkerTrace.Reference)
            {
                m_referenceBtn.SelectedKeyState = true;
                m_referenceBtn.KeyState = SoftKeyStates.Normal;
            }
            else
                throw new Exception("Ccdf MarkerHandler.cs: MarkerTrace does not exist.");


        }
    }
#endregion
}
