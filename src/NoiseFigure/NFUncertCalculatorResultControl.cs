/*
 * Wraps the WPF uncertainty calculator view in an ElementHost so it can be shown as a Windows
 * Forms result control, and links its input controls to soft panels. At construction it builds the
 * view model and view, takes the config, parameters and results sub-controls from the view, then
 * fills two lookup tables keyed by those control instances and hooks every listed control's
 * GotFocus to one handler. When a control gains focus, the handler looks up which panel-info type
 * to activate and any constructor arguments for it, and passes them to the parent view's panel.
 * Calculator change events are attached and detached through the view model when the base class
 * initializes and uninitializes events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Keysight.SA.Gpsa;
using Size = System.Drawing.Size;
using DockStyle = System.Windows.Forms.DockStyle;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Agilent.SA.Measurements.NoiseFigure
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for initializing control.")]
    [DesignerCategory("")]
    public class NFUncertCalculatorResultControl : ResultControl
    {
        #region Variables

        /// <summary>
        /// Created once in the constructor and shared with the hosted view as its DataContext; its
        /// event subscriptions follow InitializeEvents and UnInitializeEvents.
        /// </summary>
        readonly NFUncertCalculatorViewModel m_CalculatorViewModel;
        NFUncertCalculatorControl m_CalculatorControl;
        /// <summary>
        /// Bridges the WPF calculator control into this Windows Forms control tree.
        /// </summary>
        ElementHost host;
        NFUncertCalcConfigControl m_Config;
        NFUncertCalcParametersControl m_Parameters;
        /// <summary>
        /// Maps each focusable calculator control to the panel-info type activated when it gains
        /// focus; ControlGotFocused indexes it directly, so every control hooked in
        /// ConnectGotFocusEvents needs an entry here.
        /// </summary>
        Dictionary<object, Type> m_PanelInfoTable = new Dictionary<object, Type>();
        /// <summary>
        /// Optional constructor arguments for the panel-info type, keyed by the same control
        /// instances; controls absent here get a panel built from the type alone.
        /// </summary>
        Dictionary<object, Object[]> m_PanelInfoParamsTable = new Dictionary<object, Object[]>();
        /// <summary>
        /// Receives the activation info through its PanelBase when a control gains focus.
        /// </summary>
        IMeasurementViewContainer m_ParentView;
        INFUncertCalculator m_Calculator;
        NFUncertCalcResultsControl m_Results;
        IMessageService m_MessageService;
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calculator"></param>
        /// <param name="noiseFigureViewContainer"></param>
        public NFUncertCalculatorResultControl(INFUncertCalculator calculator, NoiseFigureViewContainer noiseFigureViewContainer)
        {
            m_ParentView = noiseFigureViewContainer;
            m_Calculator = calculator;
            // The view model reads the data dictionary from the container and wraps the
            // calculator; the view below binds to this same instance.
            m_CalculatorViewModel = new NFUncertCalculatorViewModel(noiseFigureViewContainer.DataDictionary, calculator);
            m_CalculatorControl = new NFUncertCalculatorControl(m_CalculatorViewModel);
            Size = new Size(850, 700);

            // Fill docking makes the WPF view resize with this control.
            host = new ElementHost
            {
                Dock = DockStyle.Fill,
                Child = m_CalculatorControl
            };
            Controls.Add(host);
            // May come back null; the disabled-option handler checks for that before posting.
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
            // These sub-controls come from the view created above, so they exist only after its
            // construction and must be read before the tables below are filled.
            m_Config = m_CalculatorControl.ConfigControl;
            m_Parameters = m_CalculatorControl.ParametersControl;
            m_Results = m_CalculatorControl.ResultsControl;

            // Both tables are filled before the focus handlers are attached, so a focus event
            // never reaches an empty table. Dictionary.Add throws on a repeated key, so each
            // control may be listed only once per table.
            InitializePanelTable();
            InitializePanelInfoParamsTable();

            ConnectGotFocusEvents();
            // Reports selection of a disabled option as an illegal parameter value error in the
            // instrument's message system.
            m_CalculatorViewModel.ConfigViewModel.SelectedDisabledSnsOptionEvent += ConfigViewModelSelectedDisabledSnsOptionEvent;
        }

        private void ConfigViewModelSelectedDisabledSnsOptionEvent(object sender, EventArgs args)
        {
            if (m_MessageService != null)
            {
                // The sender is inserted through its string form, so the message shows whatever
                // that object's ToString returns.
                var errMsg = "The value " + sender + " is disabled.";
                m_MessageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, errMsg);
            }
        }

        /// <summary>
        /// Set the params for panels to be invoked by
        /// control on a set focus event.
        /// </summary>
        private void InitializePanelInfoParamsTable()
        {
            // The three frequency-update controls share UpdatePanelInfo and all receive the
            // calculator as their only argument.
            m_PanelInfoParamsTable.Add(m_CalculatorControl.UpdateAtCFBtn, new object[] { m_Calculator });
            m_PanelInfoParamsTable.Add(m_CalculatorControl.UpdateAtSelectedFreqBtn, new object[] { m_Calculator });
            m_PanelInfoParamsTable.Add(m_CalculatorControl.SelectedFreq, new object[] { m_Calculator });

            // Each spec-style and distribution control gets a name string and a number; the panel
            // type comes from m_PanelInfoTable, where spec-style controls share SpecStylePanelInfo
            // and distribution controls share DistributionPanelInfo, so these arguments are what
            // tell the shared panels apart.
            m_PanelInfoParamsTable.Add(m_Parameters.DutInputMatchSpecStyle, new object[] { NameStrings.UncertaintyCalcDutInputMatchSpecStyle, 57010 });
            m_PanelInfoParamsTable.Add(m_Parameters.DutInputMatchDist, new object[] { NameStrings.UncertaintyCalcDutInputMatchDist, 57011 });
            m_PanelInfoParamsTable.Add(m_Parameters.DutOutputMatchSpecStyle, new object[] { NameStrings.UncertaintyCalcDutOutputMatchSpecStyle, 57012 });
            m_PanelInfoParamsTable.Add(m_Parameters.DutOutputMatchDist, new object[] { NameStrings.UncertaintyCalcDutOutputMatchDist, 57013 });
            m_PanelInfoParamsTable.Add(m_Parameters.NSMatchSpecStyle, new object[] { NameStrings.UncertaintyCalcNoiseSourceMatchSpecStyle, 57014 });
            m_PanelInfoParamsTable.Add(m_Parameters.NSMatchDist, new object[] { NameStrings.UncertaintyCalcNoiseSourceMatchDistribution, 57015 });
            m_PanelInfoParamsTable.Add(m_Parameters.InstMatchSpecStyle, new object[] { NameStrings.UncertaintyCalcInstMatchSpecSytle, 57016 });
            m_PanelInfoParamsTable.Add(m_Parameters.InstMatchDist, new object[] { NameStrings.UncertaintyCalcInstMatchDist, 57017 });
            m_PanelInfoParamsTable.Add(m_Parameters.ExtPreampMatchSpecStyle, new object[] { NameStrings.UncertaintyCalcExtPreampMatchSpecStyle, 57022 });
            m_PanelInfoParamsTable.Add(m_Parameters.ExtPreampMatchDist, new object[] { NameStrings.UncertaintyCalcExtPreampMatchDist, 57023 });

        }

        /// <summary>
        /// Initialize the panel table
        /// </summary>
        private void InitializePanelTable()
        {
            // Keys are the control instances themselves, which is how ControlGotFocused matches
            // the event sender to a panel.
            m_PanelInfoTable.Add(m_CalculatorControl.AutomateSettings, typeof(AutomateSettingsPanelInfo));
            m_PanelInfoTable.Add(m_CalculatorControl.UpdateAtCFBtn, typeof(UpdatePanelInfo));
            m_PanelInfoTable.Add(m_CalculatorControl.UpdateAtSelectedFreqBtn, typeof(UpdatePanelInfo));
            m_PanelInfoTable.Add(m_CalculatorControl.SelectedFreq, typeof(UpdatePanelInfo));
            m_PanelInfoTable.Add(m_Config.DutComboBox, typeof(UncertaintyCalcDutPanelInfo));
            m_PanelInfoTable.Add(m_Config.NSComboBox, typeof(UncertaintyCalcNoiseSourcePanelInfo));
            m_PanelInfoTable.Add(m_Config.InstComboBox, typeof(UncertaintyCalcInstPanelInfo));
            m_PanelInfoTable.Add(m_Config.ExtPreampComboBox, typeof(UncertCalcExtPreampPanelInfo));
            m_PanelInfoTable.Add(m_Config.NsFreqTextBox, typeof(UncertaintyCalcNSFreqPanelInfo));
            m_PanelInfoTable.Add(m_Config.InstFreqTextBox, typeof(UncertaintyCalcInstFreqPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutNF, typeof(DutNFPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutGain, typeof(DutGainPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutInputMatch, typeof(DutInputMatchPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutOutputMatch, typeof(DutOutputMatchPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutInputMatchDist, typeof(DistributionPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutInputMatchSpecStyle, typeof(SpecStylePanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutOutputMatchDist, typeof(DistributionPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.DutOutputMatchSpecStyle, typeof(SpecStylePanelInfo));
            m_PanelInfoTable.Add(m_Parameters.NSEnrUncertainty, typeof(NSEnrUncertaintyPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.NSMatch, typeof(NSMatchPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.NSMatchDist, typeof(DistributionPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.NSMatchSpecStyle, typeof(SpecStylePanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstNF, typeof(InstNFPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstNFUncert, typeof(InstNFUncertaintyPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstGainUncert, typeof(InstGainUncertaintyPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstMatch, typeof(InstMatchPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstMatchSpecStyle, typeof(SpecStylePanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstMatchDist, typeof(DistributionPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.InstNfeImprv, typeof(InstNfeImprvPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.ExtPreampNF, typeof(ExtPreampNFPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.ExtPreampGain, typeof(ExtPreampGainPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.ExtPreampMatch, typeof(ExtPreampMatchPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.ExtPreampMatchSpecStyle, typeof(SpecStylePanelInfo));
            m_PanelInfoTable.Add(m_Parameters.ExtPreampMatchDist, typeof(DistributionPanelInfo));
            m_PanelInfoTable.Add(m_Parameters.ExtPreampNfe, typeof(ExtPreampNfeImprvPanelInfo));
            // The results sub-control's sweep settings get their own panel types and no extra
            // arguments.
            m_PanelInfoTable.Add(m_Results.ParameterType, typeof(SweepParameterPanelInfo));
            m_PanelInfoTable.Add(m_Results.Lower, typeof(SweepLowerValuePanelInfo));
            m_PanelInfoTable.Add(m_Results.Upper, typeof(SweepUpperValuePanelInfo));
            m_PanelInfoTable.Add(m_Results.Points, typeof(SweepPointsPanelInfo));
        }

        /// <inheritdoc/>
        protected override void Activate()
        {
            base.Activate();
            // Focusing the DUT noise figure control raises its GotFocus, so ControlGotFocused
            // selects DutNFPanelInfo as the initial panel whenever the control accepts focus.
            m_Parameters.DutNF.Focus();
        }
        /// <inheritdoc/>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // The view model subscribes to the calculator's value changes and raises initial
            // property-change notifications so bindings refresh when the control becomes active.
            m_CalculatorViewModel.ConnectEvents();
        }

        /// <inheritdoc/>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            // Detaching here releases the calculator's references to the view model's handlers
            // while the control is inactive.
            m_CalculatorViewModel.DisconnectEvents();
        }


        #region GotFocus Events

        private void ConnectGotFocusEvents()
        {
            // One delegate instance serves every control; the sender argument identifies which
            // control gained focus.
            RoutedEventHandler onGotFocusEvent = ControlGotFocused;

            // The null checks guard each group, although the sub-controls are taken from the view
            // during construction before this runs.
            if (m_CalculatorControl != null)
            {
                m_CalculatorControl.AutomateSettings.GotFocus += onGotFocusEvent;
                m_CalculatorControl.UpdateAtCFBtn.GotFocus += onGotFocusEvent;
                m_CalculatorControl.UpdateAtSelectedFreqBtn.GotFocus += onGotFocusEvent;
                m_CalculatorControl.SelectedFreq.GotFocus += onGotFocusEvent;
            }

            if (m_Config != null)
            {
                m_Config.DutComboBox.GotFocus += onGotFocusEvent;
                m_Config.InstComboBox.GotFocus += onGotFocusEvent;
                m_Config.NSComboBox.GotFocus += onGotFocusEvent;
                m_Config.ExtPreampComboBox.GotFocus += onGotFocusEvent;
                m_Config.NsFreqTextBox.GotFocus += onGotFocusEvent;
                m_Config.InstFreqTextBox.GotFocus += onGotFocusEvent;
            }

            if (m_Parameters != null)
            {
                // Every control hooked below also has an entry in m_PanelInfoTable, which
                // ControlGotFocused relies on when it indexes the table.
                m_Parameters.DutNF.GotFocus += onGotFocusEvent;

                m_Parameters.DutGain.GotFocus += onGotFocusEvent;
                m_Parameters.DutInputMatch.GotFocus += onGotFocusEvent;
                m_Parameters.DutInputMatchDist.GotFocus += onGotFocusEvent;
                m_Parameters.DutInputMatchSpecStyle.GotFocus += onGotFocusEvent;
                m_Parameters.DutOutputMatch.GotFocus += onGotFocusEvent;
                m_Parameters.DutOutputMatchDist.GotFocus += onGotFocusEvent;
                m_Parameters.DutOutputMatchSpecStyle.GotFocus += onGotFocusEvent;
                m_Parameters.NSEnrUncertainty.GotFocus += onGotFocusEvent;
                m_Parameters.NSMatch.GotFocus += onGotFocusEvent;
                m_Parameters.NSMatchDist.GotFocus += onGotFocusEvent;
                m_Parameters.NSMatchSpecStyle.GotFocus += onGotFocusEvent;
                m_Parameters.InstNF.GotFocus += onGotFocusEvent;
                m_Parameters.InstNFUncert.GotFocus += onGotFocusEvent;
                m_Parameters.InstGainUncert.GotFocus += onGotFocusEvent;
                m_Parameters.InstMatch.GotFocus += onGotFocusEvent;
                m_Parameters.InstMatchSpecStyle.GotFocus += onGotFocusEvent;
                m_Parameters.InstMatchDist.GotFocus += onGotFocusEvent;
                m_Parameters.InstNfeImprv.GotFocus += onGotFocusEvent;
                m_Parameters.ExtPreampNF.GotFocus += onGotFocusEvent;
                m_Parameters.ExtPreampGain.GotFocus += onGotFocusEvent;
                m_Parameters.ExtPreampMatch.GotFocus += onGotFocusEvent;
                m_Parameters.ExtPreampMatchDist.GotFocus += onGotFocusEvent;
                m_Parameters.ExtPreampMatchSpecStyle.GotFocus += onGotFocusEvent;
                m_Parameters.ExtPreampNfe.GotFocus += onGotFocusEvent;
            }
            if (m_Results != null)
            {
                // The results sweep controls are hooked so selecting them also switches the soft
                // panel to the matching sweep setting.
                m_Results.ParameterType.GotFocus += onGotFocusEvent;
                m_Results.Lower.GotFocus += onGotFocusEvent;
                m_Results.Upper.GotFocus += onGotFocusEvent;
                m_Results.Points.GotFocus += onGotFocusEvent;
            }
        }

        /// <summary>
        /// When one of the calculator's controls gets the focus.
        /// </summary>
        private void ControlGotFocused(object sender, RoutedEventArgs e)
        {
            // Controls with stored arguments pass both the panel type and those arguments; the
            // rest fall to the else branch with the type alone.
            if (m_PanelInfoParamsTable.ContainsKey(sender))
            {
                var paramsObjArray = m_PanelInfoParamsTable[sender];
                // The arrays stored by InitializePanelInfoParamsTable are never null, so for
                // listed controls the argument-carrying constructor is the one used.
                var activationInfo = paramsObjArray is null
                                         ? new SoftPanelActivationInfo(m_PanelInfoTable[sender])
                                         : new SoftPanelActivationInfo(m_PanelInfoTable[sender], paramsObjArray);

                // SetContext switches the soft panel to the type and arguments chosen for the
                // focused control.
                m_ParentView.PanelBase.SetContext(activationInfo);
            }
            else
            {
                // Indexing throws if a focused control was hooked without a matching
                // m_PanelInfoTable entry.
                m_ParentView.PanelBase.SetContext(new SoftPanelActivationInfo(m_PanelInfoTable[sender]));
            }

        }
        #endregion
    }
}
