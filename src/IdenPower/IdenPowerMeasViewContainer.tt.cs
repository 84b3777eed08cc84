/*
 * Hosts the iDEN power measurement's result windows and keeps the display layout and trace
 * assignments in step with whether the OBW and ACP tests are enabled. Preset-view actions and
 * changes to either test flag are marshaled to the UI thread and end in PresetView. PresetView
 * assigns result data to traces and picks a 1x1 or 2x2 layout and the active trace. The data
 * dictionary's Presetting and Presetted events bracket a preset with the _presetting flag, during
 * which PresetView does nothing. Presetted then arms _needsInit so the default layout is
 * recomputed once this measurement is current. Hardware keys for setup, view, trace and span open
 * the matching soft panels.
 */
namespace   Agilent.SA.Measurements.IdenPower 
{
	using System;
	using Agilent.SA.Graph.MarketData;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.Settings;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Application;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.Measurements.VSA.Display;
    using Agilent.SA.Utils;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;

	/// <summary>
	/// Summary description for IdenPowerMeasViewContainer.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IdenPowerMeasViewContainer : VsaMeasViewContainer
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="parentView"></param>
        public IdenPowerMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) : 
            base(theMeas, parentView)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The measurement setup panel is the soft panel shown by default for this view.
            DefaultPanel = new SoftPanelActivationInfo(typeof(MeasSetupPanel));

            // Application swap notifications and the dictionary's preset bracket events drive the
            // one-time layout reset handled in OnMeasurementSwapped and OnPresetted.
            theMeas.ParentApplication.MeasurementSwappedEvent += OnMeasurementSwapped;
            DataDictionary.Presetting += OnPresetting;
            DataDictionary.Presetted += OnPresetted;

            // setup default presets
            var actOnp = DataDictionary[NameStringPowerIden.PresetView] as VsaImmediateActionEnum<IdenPowerPresetViewEnum>;
            // The preset-view action hands its enum value to OnPresetView, which defers the work
            // to the UI thread.
            actOnp.OnAction += OnPresetView;
        }

     
       

        /// <summary>
        /// The test-flag handlers are hooked only once the view is first shown, so flag changes
        /// before then do not re-preset the view.
        /// </summary>
        protected override void OnFirstShowing()
        {
            base.OnFirstShowing();
            var booleanParameter = DataDictionary[NameStringPowerIden.TestObw] as Keysight.SA.Data.IBooleanParameter;
            booleanParameter.AfterValueChanged += TestObw_ValueChanged;

            booleanParameter = DataDictionary[NameStringPowerIden.TestAcp] as Keysight.SA.Data.IBooleanParameter;
            booleanParameter.AfterValueChanged += TestAcp_ValueChanged;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IdenPowerMeasViewContainer
            // 
            this.Name = "IdenPowerMeasViewContainer";
            this.Size = new System.Drawing.Size(856, 528);
            this.ResumeLayout(false);

        }
        #endregion

        protected override VsaMeasBar CreateMeasurementBar()
        {
            return new IdenMeasBar(EventConnectionManager, false, false, false);
        }

        /// <summary>
        /// These are the trace indices made active by the ACP and OBW presets, read from
        /// IdenPowerHelper.
        /// </summary>
        private int AcpTrc { get { return IdenPowerHelper.AcpTrc; } }

        private int ObwTrc { get { return IdenPowerHelper.ObwTrc; } }

        /// <summary>
        /// Runs the switch through SafeBeginInvoke and maps the public enum to the internal
        /// ViewPresets value. Enum values with no case fall to default and leave the view
        /// unchanged.
        /// </summary>
        private void OnPresetView(IdenPowerPresetViewEnum viewName)
        {
            ControlsHelper.SafeBeginInvoke(this,
                    new MethodInvoker(delegate
                    {
                        switch (viewName)
                        {
                            default:
                                // do nothing
                                break;
                            case IdenPowerPresetViewEnum.Standard:
                                PresetView(ViewPresets.Standard);
                                break;
                            case IdenPowerPresetViewEnum.Acp:
                                PresetView(ViewPresets.Acp);
                                break;
                            case IdenPowerPresetViewEnum.ObwAcp:
                                PresetView(ViewPresets.ObwAcp);
                                break;
                            case IdenPowerPresetViewEnum.AcpBurst:
                                PresetView(ViewPresets.AcpBurst);
                                break;
                        }
                    }));
            
        }

        /// <summary>
        /// Rewrites trace data names, layout and active trace for the chosen preset. It returns at
        /// once while a preset is in progress. If neither OBW nor ACP testing is on, it returns
        /// after clearing _needsInit and leaves the traces untouched.
        /// </summary>
        internal void PresetView(ViewPresets whichOne)
        {
            VsaMeasurementBase myMeas = Measurement as VsaMeasurementBase;
            if (_presetting)
                return;

            int numTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            var dispLayoutEnum = DataDictionary[NameStringMeas.DisplayLayout] as Keysight.SA.Data.IEnumParameter;
            var testObw = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStringPowerIden.TestObw).Value;
            var testAcp = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStringPowerIden.TestAcp).Value;
            var activeTraceInt = DataDictionary[NameStringTraces.ActiveTrace] as Keysight.SA.Data.IIntParameter;

            // This is cleared before the test check, so even a call that changes nothing cancels
            // the pending one-time layout reset in OnMeasurementSwapped.
            _needsInit = false;

            if (!(testObw || testAcp))
                return;

            // make all visible and write to all display
            for (int i = 1; i <= numTraces; i++)
            {
                XScaleTrace(i, true);
            }

            int traceCount = 0;
            // Trace data names 1 to 4 are set inside one change group. Traces 1 and 3 show
            // Spectrum1 and trace 2 the OBW summary. Trace 4 shows the ACP summary, or Main Time1
            // for AcpBurst. traceCount ends at 4.
            using (myMeas.NewChangeGroup())
            {
                string parmName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++traceCount);
                var stringTrace = DataDictionary[parmName] as Keysight.SA.Data.IStringParameter;
                stringTrace.Value = "Spectrum1";

                parmName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++traceCount);
                stringTrace = DataDictionary[parmName] as Keysight.SA.Data.IStringParameter;
                stringTrace.Value = "Obw Summary TrcA";

                parmName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++traceCount);
                stringTrace = DataDictionary[parmName] as Keysight.SA.Data.IStringParameter;
                stringTrace.Value = "Spectrum1";

                parmName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++traceCount);
                stringTrace = DataDictionary[parmName] as Keysight.SA.Data.IStringParameter;
                if (whichOne == ViewPresets.AcpBurst)
                    stringTrace.Value = "Main Time1";
                else
                    stringTrace.Value = "Acp Summary TrcC";
            }

            // Standard depends on the flags: both on gives 2x2 with the OBW trace active, OBW only
            // gives 1x1 with OBW active, and ACP only gives 1x1 with ACP active. Acp and AcpBurst
            // use 1x1 on the ACP trace, and ObwAcp uses 2x2 on the OBW trace.
            switch (whichOne)
            {
                case ViewPresets.Standard:
                    if (testObw && testAcp)
                    {
                        dispLayoutEnum.Value = DisplayLayoutType.Layout2x2;
                    }
                    else
                    {
                        dispLayoutEnum.Value = DisplayLayoutType.Layout1x1;
                    }
                    if (testObw)
                    {
                        activeTraceInt.Value = ObwTrc;
                    }
                    else
                    {
                        activeTraceInt.Value = AcpTrc;
                    }
                    break;
                case ViewPresets.Acp:
                case ViewPresets.AcpBurst:
                    dispLayoutEnum.Value = DisplayLayoutType.Layout1x1;
                    activeTraceInt.Value = AcpTrc;
                    break;
                case ViewPresets.ObwAcp:
                    dispLayoutEnum.Value = DisplayLayoutType.Layout2x2;
                    activeTraceInt.Value = ObwTrc;
                    break;
            }

            // write no data to the other traces
            for (int i = ++traceCount; i <= numTraces; i++)
            {
                // traceCount was 4, so the pre-increment starts at trace 5. With 6 traces, traces
                // 5 and 6 get No Data; with 4 or fewer the loop body never runs.
                string parmName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, i);
                var stringTrace = DataDictionary[parmName] as Keysight.SA.Data.IStringParameter;
                stringTrace.Value = "No Data";
            }
        }

        /// <summary>
        /// Sets the layout's default and current value from how many of the ACP and OBW tests are
        /// on: two gives 2x2, one or none gives 1x1. Unlike PresetView, it does not check
        /// _presetting and does not touch the traces.
        /// </summary>
        private void ResetDefaultLayout()
        {
            var dispLayoutEnum = DataDictionary[NameStringMeas.DisplayLayout] as Keysight.SA.Data.IEnumParameter;
            int temp = 0;

            if (IdenPowerHelper.AcpTestOn(DataDictionary)) temp++;
            if (IdenPowerHelper.ObwTestOn(DataDictionary)) temp++;
            if (temp == 2)
            {
                dispLayoutEnum.DefaultValue = DisplayLayoutType.Layout2x2;
            }
            else
            {
                dispLayoutEnum.DefaultValue = DisplayLayoutType.Layout1x1;
            }
            dispLayoutEnum.Value = dispLayoutEnum.DefaultValue;
        }

        /// <summary>
        /// Both flag handlers queue the same work on the UI thread: re-apply the Standard preset,
        /// then reset the default layout.
        /// </summary>
        private void TestObw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(delegate
                    {
                        OnPresetView(IdenPowerPresetViewEnum.Standard);
                        ResetDefaultLayout();
                    }));

        }

        private void TestAcp_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(delegate
                {
                    OnPresetView(IdenPowerPresetViewEnum.Standard);
                    ResetDefaultLayout();
                }));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
        }

        /// <summary>
        /// Only the view display panel receives this container as its argument; the other key
        /// handlers pass none.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), this));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanel)));
        }

        // one time check to be sure the default initial layout is based on whether we have either
        // OBW or ACP on
        private void OnMeasurementSwapped(object sender, EventArgs e)
        {
            // Casts sender to ApplicationBase, so any direct caller must pass the application as
            // sender, as OnPresetted does.
            ApplicationBase app = sender as ApplicationBase;
            MeasurementBase newMeas = app.CurrentMeasurement as MeasurementBase;
            // Acts once per arming, and only when this container's measurement is the one now
            // current.
            if (_needsInit && newMeas == Measurement)
            {
                ResetDefaultLayout();
                _needsInit = false;
            }
        }

        private void OnPresetting(object sender, EventArgs e)
        {
            _presetting = true;
        }

        /// <summary>
        /// Clears the preset guard and arms the one-time reset. If this measurement is already
        /// current, it calls the swap handler directly so the reset does not wait for a swap event.
        /// </summary>
        private void OnPresetted(object sender, EventArgs e)
        {
            IMeasurement newMeas = Measurement.ParentApplication.CurrentMeasurement;
            _presetting = false;
            _needsInit = true;
            if (newMeas == Measurement)
                OnMeasurementSwapped(newMeas.ParentApplication, null);
        }
        #endregion

        /// <summary>
        /// True between Presetting and Presetted; PresetView returns immediately while it is set.
        /// </summary>
        private bool _presetting;
        #region Private Members

        private System.ComponentModel.Container components = null;

        private delegate void DelegateEnumParm(IdenPowerPresetViewEnum theValue);

        
        /// <summary>
        /// Starts true so the first time this measurement becomes current the layout default is
        /// recomputed. PresetView and OnMeasurementSwapped clear it; OnPresetted sets it again.
        /// </summary>
        private bool _needsInit = true;

        #endregion
    }
}
