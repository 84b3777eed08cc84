/*
 * Builds the View/Display soft-key panel of the noise figure measurement and keeps its keys in
 * step with data-dictionary parameters. The constructor reads parameters from the dictionary,
 * creates up to six keys through the Init methods, and then applies the current layout.
 * ConnectEvents and DisconnectEvents attach and detach handlers that react to parameter changes by
 * updating key state. Those handlers cover the layout readback and table-position enable, the
 * overlaid-traces enable and, with the two-FP license, the memory-trace keys. Those two
 * license-gated keys and their handlers exist only when the license parameter is true.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;



namespace Agilent.SA.Measurements.NoiseFigure
{
 
    internal class ViewDisplayPanelInfo : SoftPanelInfo
    {
        #region private object references

        IBranchSoftKeyInfo m_Display;
        IAutoOneOfNSoftKeyInfo m_LayoutSelection;
        /// <summary>
        /// Numeric key bound to the DisplayTablePosition integer parameter.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_TablePosition;

        IRotarySoftKeyInfo m_OverLayedTraces;
        
        // Reference Trace controls
        IBranchSoftKeyInfo m_DataDisplay;
        /// <summary>
        /// Stays null when the two-FP license is off, like m_DataDisplay, because InitRefTraceKeys
        /// returns before creating either.
        /// </summary>
        IImmediateActionSoftKeyInfo m_TraceToMemory;

        MeasurementViewContainer m_MeasViewContainer;

        /// <summary>
        /// Null when the container's measurement is not a NoiseFigureMeasurement;
        /// TraceToMemoryClicked checks for that.
        /// </summary>
        NoiseFigureMeasurement m_Meas;

        IEnumParameter m_Layout;
        IOnOffParameter m_OverlayedTracesParam;

        IBooleanParameter m_ResultsReady;
        IEnumParameter m_DataDisplayParam;
        /// <summary>
        /// Read at construction and again in ConnectEvents and DisconnectEvents; it decides whether
        /// the memory-trace keys and their handlers exist.
        /// </summary>
        IBooleanParameter m_2FPLicense;
        #endregion

        #region constructor

        public ViewDisplayPanelInfo(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // args[0] must be the MeasurementViewContainer, since any other type makes this cast
            // throw. The same container is passed on to the Display branch.
            m_MeasViewContainer = (MeasurementViewContainer)args[0];
            m_Meas = m_MeasViewContainer.Measurement as NoiseFigureMeasurement;

            m_Layout = dd.SafeGet<IEnumParameter>(NameStrings.Layout);
            m_OverlayedTracesParam = dd.SafeGet<IOnOffParameter>(NameStrings.OverlayedTraces);

            m_ResultsReady = dd.SafeGet<IBooleanParameter>(NameStrings.ResultsReady);
            m_DataDisplayParam = dd.SafeGet<IEnumParameter>(NameStrings.DataDisplay);
            m_2FPLicense = dd.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);

            // Key creation must come before ChangeLayout, which writes to m_LayoutSelection and
            // m_TablePosition. InitRefTraceKeys also relies on the license, results-ready and
            // data-display parameters fetched above.
            this.InitActiveFunctionKeyInfo();
            this.InitBranchKeyInfo();
            this.InitOneOfNBranchKeyInfo();
            this.InitOverlayedTraces();
            this.InitRefTraceKeys();

            // Replaces the Graph readback set in InitOneOfNBranchKeyInfo with the name of the
            // current layout value.
            ChangeLayout((NoiseFigureEnums.Layout)m_Layout.Value);

            Name = "ViewDisplayPanel";
            Title = Application.ResourceCatalog.SoftpanelResources.ViewDisplayTitle;
            this.HelpContext = 27565;

        }
        #endregion

        #region Connect/Disconnect events
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                if (m_Layout != null)
                {
                    m_Layout.AfterValueChanged += LayoutValueChanged;
                }
                m_OverlayedTracesParam.EnabledChanged += new EventHandler(OverlayedTracesParamEnabledChanged);
                // Uses the same license test as InitRefTraceKeys, so the handlers that touch the
                // memory-trace keys are attached only in the case where those keys were created.
                if (m_2FPLicense.Value)
                {
                    m_ResultsReady.AfterValueChanged += new EventHandler(RefTraceValidValueChanged);
                    m_DataDisplayParam.AfterValueChanged += new EventHandler(DataDisplayValueChanged);
                }
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                // Detachment mirrors ConnectEvents, including the license condition on the
                // memory-trace handlers.
                m_Layout.AfterValueChanged -= LayoutValueChanged;
                m_OverlayedTracesParam.EnabledChanged -= new EventHandler(OverlayedTracesParamEnabledChanged);
                if (m_2FPLicense.Value)
                {
                    m_ResultsReady.AfterValueChanged -= new EventHandler(RefTraceValidValueChanged);
                    m_DataDisplayParam.AfterValueChanged -= new EventHandler(DataDisplayValueChanged);
                }
            }
        }
        #endregion

        #region Initializer functions

        void InitActiveFunctionKeyInfo()
        {

            m_TablePosition = SoftKeyInfoFactory.CreateInstance(m_TablePosition);
            m_TablePosition.Name = "TablePosition";
            m_TablePosition.ButtonStyle = AppCommon.ActiveFunctionStyle.Numeric;
            // Keys occupy positions 0 through 5: Display, Layout, this key, Overlaid Traces, then
            // the two license-gated keys.
            m_TablePosition.Position = 2;
            m_TablePosition.SetMultilineLabels(SoftpanelResources.TablePosition);
            m_TablePosition.SelectedDataParameter =
                (IParameter)_dataDictionary.SafeGet<IIntParameter>(NameStrings.DisplayTablePosition);
            m_TablePosition.HelpContext = 27569;
            m_TablePosition.UserEnabled = true;
            Add(m_TablePosition);
        }

        void InitBranchKeyInfo()
        {
            m_Display = SoftKeyInfoFactory.CreateInstance(m_Display);
            m_Display.Name = "Display";
            m_Display.ButtonStyle = AppCommon.BranchStyle.Normal;
            m_Display.Position = 0;
            m_Display.SetMultilineLabels(SoftpanelResources.Display);
            // Activating this branch opens DisplayPanelInfo, passing the dictionary and the
            // measurement view container as its arguments.
            m_Display.BranchContext = 
              new SoftPanelActivationInfo(typeof(DisplayPanelInfo), 
              new object[] { _dataDictionary, m_MeasViewContainer});
            m_Display.HelpContext = 3439;
            Add(m_Display);
        }

        void InitOneOfNBranchKeyInfo()
        {
            m_LayoutSelection = SoftKeyInfoFactory.CreateInstance(m_LayoutSelection);
            m_LayoutSelection.Name = "Layout";
            m_LayoutSelection.Position = 1;
            m_LayoutSelection.SetMultilineLabels(SoftpanelResources.Layout);
            m_LayoutSelection.Readback1 = SoftpanelResources.Graph;
            m_LayoutSelection.BranchContext = new SoftPanelActivationInfo(typeof(LayoutPanelInfo));
            // The auto state of the layout comes from the LayoutAuto entry; the explicit cast
            // throws if that entry holds another parameter type.
            m_LayoutSelection.SelectedBooleanParameter = 
                (IBooleanParameter)_dataDictionary[NameStrings.LayoutAuto];
            m_LayoutSelection.HelpContext = 27566;
            Add(m_LayoutSelection);
        }

        #endregion

        void ChangeLayout(NoiseFigureEnums.Layout val)
        {
            // The readback shows the enum member name itself, for example Table, rather than a
            // resource string.
            m_LayoutSelection.Readback1 = val.ToString();
            // The table-position key is enabled only while the Table layout is shown.
            this.m_TablePosition.Enabled = (val == NoiseFigureEnums.Layout.Table);
        }

        void InitOverlayedTraces()
        {
            m_OverLayedTraces = SoftKeyInfoFactory.CreateInstance(m_OverLayedTraces);
            m_OverLayedTraces.Name = "m_overLayedTraces";
            m_OverLayedTraces.ButtonStyle = AppCommon.RotaryStyle.Binary;
            m_OverLayedTraces.Position = 3;
            m_OverLayedTraces.SetMultilineLabels(SoftpanelResources.OverlaidTraces);
            m_OverLayedTraces.HelpContext = 27567;

            // With exactly these two elements, the binary rotary toggles the OverlayedTraces
            // parameter between On and Off.
            m_OverLayedTraces.AddElement(SoftpanelResources.On, OnOffValue.On);
            m_OverLayedTraces.AddElement(SoftpanelResources.Off, OnOffValue.Off);


            m_OverLayedTraces.SelectedEnumParameter = 
                _dataDictionary.SafeGet<IEnumParameter>(NameStrings.OverlayedTraces);
            // Starts enabled; afterwards OverlayedTracesParamEnabledChanged copies the parameter's
            // own enabled state onto the key.
            m_OverLayedTraces.Enabled = true;
            m_OverLayedTraces.Visible = true;

            Add(m_OverLayedTraces);
        }
        void InitRefTraceKeys()
        {
            // Without the license neither memory-trace key is created, leaving both fields null.
            if (!m_2FPLicense.Value)
                return;
            // Initialize the Branch for "Data Display"
            m_DataDisplay = SoftKeyInfoFactory.CreateInstance(m_DataDisplay);
            m_DataDisplay.Name = "Data Display";
            m_DataDisplay.ButtonStyle = AppCommon.BranchStyle.Multiline;
            m_DataDisplay.Position = 4; 
            m_DataDisplay.SetMultilineLabels("Data Display");
            m_DataDisplay.BranchContext = new SoftPanelActivationInfo(typeof(DataDisplayPanelInfo));    
            // Placeholder text; the call at the end of this method replaces it for the three known
            // DataDisplay values.
            m_DataDisplay.SetMultilineSupplemental("Trace");
            m_DataDisplay.ButtonStyle = AppCommon.BranchStyle.MultilineBreadCrumb;
            m_DataDisplay.HelpContext = 28076;
            Add(m_DataDisplay);

            // Initialize "Trace To Memory"
            m_TraceToMemory = SoftKeyInfoFactory.CreateInstance(m_TraceToMemory);
            m_TraceToMemory.Name = "Trace To Memory";
            m_TraceToMemory.ButtonStyle = AppCommon.ImmediateActionStyle.Multiline;
            m_TraceToMemory.Position = 5;
            m_TraceToMemory.SetMultilineLabels("Current Trace\n-> Memory");
            m_TraceToMemory.Click += TraceToMemoryClicked;            
            // Saving to memory needs finished results, so the key starts disabled until
            // ResultsReady is true; RefTraceValidValueChanged keeps it in step afterwards.
            m_TraceToMemory.Enabled = m_ResultsReady.Value;            
            m_TraceToMemory.HelpContext = 28077;
            Add(m_TraceToMemory);

            // set the value of the m_DataDisplay label
            DataDisplayValueChanged(this, EventArgs.Empty);
        }
        private void LayoutValueChanged(object sender, EventArgs e)
        {
            // Re-reads the parameter rather than using the event arguments, so the current value
            // is always applied.
            NoiseFigureEnums.Layout val = (NoiseFigureEnums.Layout)m_Layout.Value;
            ChangeLayout(val);            
        }
        void OverlayedTracesParamEnabledChanged(object sender, EventArgs e)
        {
            this.m_OverLayedTraces.Enabled = m_OverlayedTracesParam.Enabled;
        }
        void TraceToMemoryClicked(object sender, EventArgs e)
        {
            // Nothing is saved when the measurement is not a noise figure measurement.
            if (m_Meas != null)
                m_Meas.ReferenceTrace.Save();
        }

        void RefTraceValidValueChanged(object sender, EventArgs e)
        {
            // Runs only when the license handlers were attached, which is also when
            // m_TraceToMemory exists.
            m_TraceToMemory.Enabled = m_ResultsReady.Value;
        }
        void DataDisplayValueChanged(object sender, EventArgs e)
        {
            // Maps the DataDisplay value to the branch key's second label line, for example Memory
            // gives "Memory". An unlisted value falls to default and keeps whatever text was shown
            // before.
            switch ((NoiseFigureEnums.DataDisplay)m_DataDisplayParam.Value)
            {
                case NoiseFigureEnums.DataDisplay.Trace:
                    m_DataDisplay.SetMultilineSupplemental("Current Trace");
                    break;
                case NoiseFigureEnums.DataDisplay.Memory:
                    m_DataDisplay.SetMultilineSupplemental("Memory");
                    break;
                case NoiseFigureEnums.DataDisplay.TraceAndMemory:
                    m_DataDisplay.SetMultilineSupplemental("Current Trace+\nMemory");
                    break;
                default:
                    break;
            }
        }
    }
}
