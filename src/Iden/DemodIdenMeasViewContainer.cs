/*
 * Drives the display for an iDEN demodulation measurement by turning the three test switches (EVM,
 * PvT, BER) into a display layout, the data result shown in each trace, and each trace's
 * limit-line visibility. View presets arrive through the PresetView action parameter, are
 * dispatched through ControlsHelper.SafeBeginInvoke, and are applied by PresetView, which writes
 * the layout and per-trace data-name parameters in the DataDictionary. Every trace data-name
 * change and every test switch change reruns UpdateLimitStatus, so limit visibility follows what
 * each trace shows. Two flags coordinate with the application: _presetting blocks view presets
 * while the dictionary is presetting, and _needsInit defers layout and limit setup until this
 * measurement is current after construction or a preset.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;

using Agilent.SA.Application;
using Agilent.SAPhysics;
using Agilent.SA.Dsp;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.Model.VSA;
using Agilent.SA.Measurements.VSA.DataGraph;
using Agilent.SA.Measurements.VSA.Display;
using Agilent.Vsa.Steps.Interop;
using Keysight.SA.Data;
using Keysight.SA.DisplayEngine;
using Keysight.SA.MeasCommon;
using Keysight.SA.Measurement.Spectrum;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;
using MeasurementSwappedEventArgs = Agilent.SA.Application.MeasurementSwappedEventArgs;

namespace Agilent.SA.Measurements.Iden
{
    /// <summary>
    /// The container keeps its view state in DataDictionary parameters (layout, per-trace data
    /// names, limit visibility), which it writes directly. Its own state is only the two flags and
    /// three lookup tables below.
    /// </summary>
    [DesignerCategory( "" )]
    public class DemodIdenMeasViewContainer : VsaMeasViewContainer
    {
        /// <summary>
        /// Selects whether XMin and XMax return the turn-on or the turn-off time window used by the
        /// PvT rise/fall preset.
        /// </summary>
        private enum DisplayRegion { TurnOn, TurnOff }

        /// <summary>
        /// Data result names written into trace data-name parameters. The same strings are the keys
        /// of the limit tables, so a trace gets limit lines only when its data name matches one of
        /// them exactly.
        /// </summary>
        const string IQ_MEAS_TIME = "Overlaid IQ Meas Time1";
        const string COMP_ERR_SUM = "Comp Error Summary1";
        const string SPECTRUM = "Spectrum1";
        const string PVT_TIME = "PvT Time1";
        const string PVT_SUMMARY = "PvT Summary1";
        const string BER_SLOT_SUM = "BER Slot Summary Errors1";
        const string BER_COMP_SUM = "BER Overall Summary1";
        const string ERR_VECT_TIME = "Overlaid Error Vector Time1";
        const string MQAM_DEMOD_SUM = "MQAM Summary1";
        const string COMP_SYMS = "Comp Syms1";
        const string WIDEN_PVT0 = "PvT WIDEN CARR0 Time1";
        const string WIDEN_PVT1 = "PvT WIDEN CARR1 Time1";
        const string WIDEN_PVT2 = "PvT WIDEN CARR2 Time1";
        const string WIDEN_PVT3 = "PvT WIDEN CARR3 Time1";
        /// <summary>
        /// Written to every trace that a preset leaves unused.
        /// </summary>
        const string NO_DATA = "No Data";
        /// <summary>
        /// True between the dictionary's Presetting and Presetted events; PresetView returns
        /// immediately while it is set.
        /// </summary>
        bool _presetting;
        /// <summary>
        /// Starts true so the first swap to this measurement sets layout and limits. OnPresetted
        /// sets it again, and PresetView or OnMeasurementSwapped clear it.
        /// </summary>
        bool _needsInit = true;
        /// <summary>
        /// Maps data names to true for results that carry limits under each test. Every stored
        /// value is true, so only membership decides. MQAM_DEMOD_SUM is in all three tables, so its
        /// limits show when any test is on.
        /// </summary>
        System.Collections.Hashtable _pvtLimitTraces;
        System.Collections.Hashtable _evmLimitTraces;
        System.Collections.Hashtable _berLimitTraces;
        /// <summary>
        /// Cached test switches read by UpdateLimitStatus. They are assigned in the constructor
        /// before its first UpdateLimitStatus call.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter _TestBer;
        Keysight.SA.Data.IBooleanParameter _TestEvm;
        Keysight.SA.Data.IBooleanParameter _TestPvt;
        private Container components = null;

        /// <summary>
        /// Sets the default panel, subscribes to swap and preset events and to the PresetView
        /// action, caches the test switches, builds the limit tables, and then watches every trace
        /// data name.
        /// </summary>
        public DemodIdenMeasViewContainer( IMeasurement theMeas, IApplicationView parentView ) : base( theMeas, parentView )
        {
            InitializeComponent();

            //This line sets the PanelBase.DefaultPanel to the MeasSetupPanel 
            DefaultPanel =
                new SoftPanelActivationInfo(
                    typeof( Agilent.SA.Measurements.IdenDemod.MeasSetupPanel ) );

            //Subscribe to the measurement swapped event, so that it 
            // can initialize the instrument view.
            theMeas.ParentApplication.MeasurementSwappedEvent += OnMeasurementSwapped;

            // This pair brackets a dictionary preset: the first sets _presetting and the second
            // clears it and re-arms _needsInit.
            this.DataDictionary.Presetting += OnPresetting;
            this.DataDictionary.Presetted += OnPresetted;

            // PresetView is an immediate action, so selecting a value fires OnAction with the
            // chosen view instead of storing state here.
            VsaImmediateActionEnum<IdenDemodPresetViewEnum> presetViewAction = (DataDictionary[NameStringDemodIden.PresetView] as VsaImmediateActionEnum<IdenDemodPresetViewEnum>);
            presetViewAction.OnAction += OnPresetView;

            _TestBer = DataDictionary[NameStringDemodIden.TestBer] as IBooleanParameter;
            _TestEvm = DataDictionary[NameStringDemodIden.TestEvm] as IBooleanParameter;
            _TestPvt = DataDictionary[NameStringDemodIden.TestPvt] as IBooleanParameter;

            // The limit tables must exist before the trace-name handlers below are attached,
            // because each handler calls UpdateLimitStatus, which reads them.
            _pvtLimitTraces = new Hashtable();
            _pvtLimitTraces.Add( PVT_TIME, true );
            _pvtLimitTraces.Add( WIDEN_PVT0, true );
            _pvtLimitTraces.Add( WIDEN_PVT1, true );
            _pvtLimitTraces.Add( WIDEN_PVT2, true );
            _pvtLimitTraces.Add( WIDEN_PVT3, true );
            _pvtLimitTraces.Add( PVT_SUMMARY, true );
            _pvtLimitTraces.Add( MQAM_DEMOD_SUM, true );

            _evmLimitTraces = new Hashtable();
            _evmLimitTraces.Add( MQAM_DEMOD_SUM, true );
            _evmLimitTraces.Add( COMP_ERR_SUM, true );

            _berLimitTraces = new Hashtable();
            _berLimitTraces.Add( BER_COMP_SUM, true );
            _berLimitTraces.Add( MQAM_DEMOD_SUM, true );

            // Trace keys are 1-based while the loop index is 0-based, hence i + 1. Any later
            // change to a trace's data name re-evaluates limit visibility for all traces.
            int maxTraces = (int) DataDictionary[NameStringTrace.NumTraces];
            for ( int i = 0; i < maxTraces; i++ )
            {
                string key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, i + 1, "" );
                IStringParameter dataTrace = DataDictionary[key] as IStringParameter;
                dataTrace.AfterValueChanged += traceName_ValueChanged;
            }

            // Sets the initial limit visibility from the current trace names and test switches.
            UpdateLimitStatus();

            // Lets this view edit soft-key menus as they are built; see
            // PanelBase_PanelInfoCreated.
            this.PanelBase.PanelInfoCreated += PanelBase_PanelInfoCreated;

        }

        /// <summary>
        /// The test switch handlers are attached only once the view is first shown, so switch
        /// changes made before that do not trigger a preset view.
        /// </summary>
        protected override void OnFirstShowing()
        {
            base.OnFirstShowing();

            IBooleanParameter bp = DataDictionary[NameStringDemodIden.TestEvm] as IBooleanParameter;
            bp.AfterValueChanged += TestEvm_ValueChanged;
            bp = DataDictionary[NameStringDemodIden.TestPvt] as IBooleanParameter;
            bp.AfterValueChanged += TestPvt_ValueChanged;
            bp = DataDictionary[NameStringDemodIden.TestBer] as IBooleanParameter;
            bp.AfterValueChanged += TestBer_ValueChanged;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // DemodIdenMeasViewContainer
            //
            this.Name = "DemodIdenMeasViewContainer";
            this.Size = new System.Drawing.Size(856, 528);
            this.ResumeLayout( false );
        }
        #endregion

        /// <summary>
        /// Supplies the iDEN measurement bar in place of the base class default.
        /// </summary>
        protected override VsaMeasBar CreateMeasurementBar()
        {
            return new IdenMeasBar( EventConnectionManager, false, true, true );
        }

        delegate void DelegateEnumParm( IdenDemodPresetViewEnum theValue );

        /// <summary>
        /// Handler for the PresetView action. It maps the iDEN preset enum onto the matching
        /// ViewPresets value and applies it through ControlsHelper.SafeBeginInvoke on this control
        /// instead of running inline. Enum values not listed are ignored.
        /// </summary>
        void OnPresetView( IdenDemodPresetViewEnum viewName )
        {
            ControlsHelper.SafeBeginInvoke( this, ( MethodInvoker ) delegate 
            { 
                switch ( viewName )
                { 
                    case IdenDemodPresetViewEnum.Standard:
                        PresetView( ViewPresets.Standard );
                        break;
                    case IdenDemodPresetViewEnum.PvTRiseFall:
                        PresetView( ViewPresets.PvtRiseFall );
                        break;
                    case IdenDemodPresetViewEnum.EvmQuad:
                        PresetView( ViewPresets.EvmQuad );
                        break;
                    case IdenDemodPresetViewEnum.EvmSym:
                        PresetView( ViewPresets.EvmSym );
                        break;
                    case IdenDemodPresetViewEnum.WiDENPvT:
                        PresetView( ViewPresets.WiDENPvT );
                        break;
                    default:
                        break;
                }
            } );
        }

        /// <summary>
        /// Rewrites the display in a fixed order: it sets the layout, assigns data names to traces
        /// 1..cnt, fills the remaining traces with NO_DATA, selects trace 1, and then recomputes
        /// limit visibility. It does nothing during a preset, and only clears _needsInit when all
        /// three tests are off.
        /// </summary>
        private void PresetView( ViewPresets whichOne )
        {
            VsaMeasurementBase meas = Measurement as VsaMeasurementBase;

            if ( _presetting )
            {
                return;
            }

            int maxTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            IEnumParameter layoutList = (IEnumParameter)DataDictionary[NameStringMeas.DisplayLayout];

            bool testEvm = ( DataDictionary.SafeGet<IBooleanParameter>( NameStringDemodIden.TestEvm ) ).Value;
            bool testPvt = ( DataDictionary.SafeGet<IBooleanParameter>( NameStringDemodIden.TestPvt ) ).Value;
            bool testBer = ( DataDictionary.SafeGet<IBooleanParameter>( NameStringDemodIden.TestBer ) ).Value;


            int cnt = 0;
            // _needsInit is cleared before the all-tests-off check, so even a skipped preset
            // counts as initialization and a later swap will not reset layout or limits.
            _needsInit = false;

            if ( !( testEvm || testPvt || testBer ) )
            {
                return;
            }

            string key;
            IStringParameter dataParm;

            // Every trace gets XScaleTrace(i, true) before any data is assigned. The rise/fall
            // preset then overrides the x range of its two PvT traces.
            for ( int i = 1; i <= maxTraces; i++ )
            {
                XScaleTrace( i, true );
            }

            switch ( whichOne )
            {
                case ViewPresets.Standard:
                    // The layout follows the count of enabled tests, and each test adds two
                    // traces. For example, with EVM and BER on, options = 2 gives Layout1x2: trace
                    // 1 is IQ meas time, 2 is the composite error summary, 3 is the BER slot
                    // summary and 4 is the BER overall summary. A count of zero cannot reach here
                    // because of the early return.
                    int options = 0;
                    if ( testEvm )
                    {
                        options++;
                    }
                    if ( testPvt )
                    {
                        options++;
                    }
                    if ( testBer )
                    {
                        options++;
                    }
                    switch ( options )
                    {
                        case 1:
                            layoutList.Value = DisplayLayoutType.Layout1;
                            break;
                        case 2:
                            layoutList.Value = DisplayLayoutType.Layout1x2;
                            break;
                        case 3:
                            layoutList.Value = DisplayLayoutType.Layout1x3;
                            break;
                        default:
                            break;
                    }

                    // cnt is pre-incremented, so traces fill from 1 upward in EVM, PvT, BER order
                    // with no gaps.
                    if ( testEvm )
                    {
                        key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                        dataParm = DataDictionary[key] as IStringParameter;
                        dataParm.Value = IQ_MEAS_TIME;

                        key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                        dataParm = DataDictionary[key] as IStringParameter;
                        dataParm.Value = COMP_ERR_SUM;
                    }

                    if ( testPvt )
                    {
                        key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                        dataParm = DataDictionary[key] as IStringParameter;
                        dataParm.Value = PVT_TIME;

                        key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                        dataParm = DataDictionary[key] as IStringParameter;
                        dataParm.Value = PVT_SUMMARY;
                    }

                    if ( testBer )
                    {
                        key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                        dataParm = DataDictionary[key] as IStringParameter;
                        dataParm.Value = BER_SLOT_SUM;

                        key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                        dataParm = DataDictionary[key] as IStringParameter;
                        dataParm.Value = BER_COMP_SUM;
                    }
                    break;
                // Shows the same PvT time result twice: trace 1 is scaled to the turn-on window
                // and trace 3 to the turn-off window. Traces 2 and 4 hold the PvT summary and
                // spectrum. This preset ignores which tests are on.
                case ViewPresets.PvtRiseFall:
                    layoutList.Value = DisplayLayoutType.Layout1x2;
                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = PVT_TIME;
                    // cnt is 1 here, so the turn-on window goes to trace 1. With the default slot
                    // format it runs from -0.002 to 0.001.
                    XScaleTrace( cnt, XMin( DisplayRegion.TurnOn ), XMax( DisplayRegion.TurnOn ) );

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = PVT_SUMMARY;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = PVT_TIME;
                    // cnt is 3 here. For the WCDMA slot format the turn-off window runs from
                    // 0.0055 to 0.0085.
                    XScaleTrace( cnt, XMin( DisplayRegion.TurnOff ), XMax( DisplayRegion.TurnOff ) );

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = SPECTRUM;
                    break;
                case ViewPresets.EvmQuad:
                    layoutList.Value = DisplayLayoutType.Layout1x2;
                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = IQ_MEAS_TIME;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = SPECTRUM;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = ERR_VECT_TIME;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = COMP_ERR_SUM;
                    break;
                case ViewPresets.EvmSym:
                    layoutList.Value = DisplayLayoutType.Layout1x2;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = IQ_MEAS_TIME;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = COMP_ERR_SUM;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = ERR_VECT_TIME;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = COMP_SYMS;
                    break;
                // Uses six traces: the four per-carrier PvT results, then the overall PvT time and
                // summary.
                case ViewPresets.WiDENPvT:
                    layoutList.Value = DisplayLayoutType.Layout1x3;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = WIDEN_PVT0;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = WIDEN_PVT1;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = WIDEN_PVT2;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = WIDEN_PVT3;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = PVT_TIME;

                    key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, ++cnt, "" );
                    dataParm = DataDictionary[key] as IStringParameter;
                    dataParm.Value = PVT_SUMMARY;
                    break;
                // Custom assigns nothing and leaves cnt at 0, so the loop below sets every trace
                // to NO_DATA.
                case ViewPresets.Custom:
                    break;
                default:
                    break;
            }

            // Make rest No Data
            for ( int i = ++cnt; i <= maxTraces; i++ )
            {
                // cnt holds the last trace assigned, so ++cnt starts at the first free trace. For
                // example, after EvmQuad cnt is 4 and traces 5..maxTraces become NO_DATA.
                key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, i, "" );
                dataParm = DataDictionary[key] as IStringParameter;
                dataParm.Value = NO_DATA;
            }

            // Makes the first preset trace the active one.
            IIntParameter activeTrace = DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
            activeTrace.Value = 1;

            //update limits for each trace
            for ( int i = 0; i < maxTraces; i++ )
            {
                // Calls the trace-name handler directly for each trace. The handler ignores its
                // arguments and rescans all traces, so limit visibility is recomputed maxTraces
                // times.
                key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, i + 1, "" );
                dataParm = DataDictionary[key] as IStringParameter;
                traceName_ValueChanged( dataParm, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Sets the layout's factory default from the measurement's EvmTestOn, PvtTestOn and
        /// BerTestOn flags, not the dictionary switches PresetView reads, and then applies it.
        /// Three tests give Layout1x3, two give Layout1x2, and one or none give Layout1.
        /// </summary>
        void ResetDefaultLayout()
        {
            IEnumParameter layoutList = (IEnumParameter)DataDictionary[NameStringMeas.DisplayLayout];

            //set the factory default for this measurement
            DemodIdenMeasurement meas = Measurement as DemodIdenMeasurement;
            int ntests = 0;
            if ( meas.EvmTestOn )
            {
                ntests++;
            }
            if ( meas.PvtTestOn )
            {
                ntests++;
            }
            if ( meas.BerTestOn )
            {
                ntests++;
            }
            if ( ntests == 3 )
            {
                layoutList.DefaultValue = DisplayLayoutType.Layout1x3;
            }
            else if ( ntests == 2 )
            {
                layoutList.DefaultValue = DisplayLayoutType.Layout1x2;
            }
            else
            {
                layoutList.DefaultValue = DisplayLayoutType.Layout1;
            }
            layoutList.Value = layoutList.DefaultValue;
        }

        /// <summary>
        /// Current slot format, read from the shared iDEN SlotFormat parameter on each access.
        /// </summary>
        IdenSlotFormat SlotFmt
        {
            get
            {
                IEnumParameter enumParameter = DataDictionary[NameStringSharedIden.SlotFormat] as IEnumParameter;
                return (IdenSlotFormat)enumParameter.Value;
            }
        }

        /// <summary>
        /// Returns the window start as a table value times 0.001. Turn-on uses -1.0 for WCDMA and
        /// -2.0 otherwise. Turn-off uses 12, 5.5, 4.5 or 3.75 for the listed formats and 14
        /// otherwise, so the default turn-off start is 0.014.
        /// </summary>
        double XMin( DisplayRegion which )
        {

            double xmin;
            if ( which == DisplayRegion.TurnOn )
            {
                switch ( SlotFmt )
                {
                    case IdenSlotFormat.WCDMA:
                        xmin = -1.0;
                        break;
                    default:
                        xmin = -2.0;
                        break;
                }
            }
            else
            {
                switch ( SlotFmt )
                {
                    case IdenSlotFormat.DWPCh:
                    case IdenSlotFormat.DWSCh:
                    case IdenSlotFormat.DWUCt:
                        xmin = 12;
                        break;
                    case IdenSlotFormat.WCDMA:
                        xmin = 5.5;
                        break;
                    case IdenSlotFormat.DWPCpich:
                        xmin = 4.5;
                        break;
                    case IdenSlotFormat.DWBcast:
                        xmin = 3.75;
                        break;
                    default:
                        xmin = 14;
                        break;
                }
            }
            return 0.001 * xmin;
        }

        /// <summary>
        /// The window end is always XMin plus 3.0 / 1000 = 0.003, so every window has the same
        /// width. For example, the default turn-off window runs from 0.014 to 0.017.
        /// </summary>
        double XMax( DisplayRegion which )
        {
            const double SPAN = 3.0;
            return ( XMin( which ) + SPAN / 1000 );
        }


        /// <summary>
        /// Each key override points the soft panel at the iDEN panel for that key. Only the
        /// view/display panel also receives this container as its context.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof( Agilent.SA.Measurements.IdenDemod.MeasSetupPanel ) ) );
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof( Agilent.SA.Measurements.IdenDemod.ViewDisplayPanel ), this ) );
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof( Agilent.SA.Measurements.IdenDemod.TraceDetectorPanel ) ) );
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof( Agilent.SA.Measurements.IdenDemod.SpanPanel ) ) );
        }

        /// <summary>
        /// Any test switch change re-applies the Standard preset, resets the default layout from
        /// the measurement's test flags, and refreshes limit visibility. The three switch handlers
        /// are identical.
        /// </summary>
        void TestEvm_ValueChanged( object sender, EventArgs e )
        {
            ControlsHelper.SafeBeginInvoke( this, ( MethodInvoker ) delegate
            {
                OnPresetView( IdenDemodPresetViewEnum.Standard );
                ResetDefaultLayout();
                UpdateLimitStatus();
            } );
        }
        void TestPvt_ValueChanged( object sender, EventArgs e )
        {
            ControlsHelper.SafeBeginInvoke( this, ( MethodInvoker ) delegate
            {
                OnPresetView( IdenDemodPresetViewEnum.Standard );
                ResetDefaultLayout();
                UpdateLimitStatus();
            } );
        }
        void TestBer_ValueChanged( object sender, EventArgs e )
        {
            ControlsHelper.SafeBeginInvoke( this, ( MethodInvoker ) delegate
            {
                OnPresetView( IdenDemodPresetViewEnum.Standard );
                ResetDefaultLayout();
                UpdateLimitStatus();
            } );
        }

        /// <summary>
        /// Layout and limit initialization is done on the first swap to this measurement after
        /// construction or a preset, and only when no preset view has been applied since.
        /// </summary>
        void OnMeasurementSwapped( object sender, EventArgs e )
        {
            // The sender is expected to be the application. OnPresetted passes ParentApplication
            // with null event args to reuse this path.
            ApplicationBase appBase = sender as ApplicationBase;
            MeasurementBase currentMeasurement = appBase.CurrentMeasurement as MeasurementBase;

            // Runs only when this container's measurement is the current one, so swaps to other
            // measurements leave _needsInit set for later.
            if ( _needsInit && currentMeasurement == Measurement )
            {
                UpdateLimitStatus();
                ResetDefaultLayout();
                _needsInit = false;
            }
        }

        /// <summary>
        /// Set before the dictionary preset so that preset-view requests fired during it are
        /// ignored.
        /// </summary>
        void OnPresetting( object sender, EventArgs e )
        {
            _presetting = true;
        }

        /// <summary>
        /// Clears the preset block and re-arms initialization. If this measurement is already
        /// current, the swap handler is called directly, since this is the case the swap-driven
        /// path would otherwise need.
        /// </summary>
        void OnPresetted( object sender, EventArgs e )
        {
            IMeasurement curMeas = Measurement.ParentApplication.CurrentMeasurement;
            _presetting = false;
            _needsInit = true;

            if ( curMeas == Measurement )
            {
                OnMeasurementSwapped( curMeas.ParentApplication, null );
            }
        }

        /// <summary>
        /// For each trace, turns its limit lines on when its data name is in a limit table whose
        /// test switch is on. Tables are checked PvT, then EVM, then BER, and a later table is
        /// consulted only while the result is still false. For example, COMP_ERR_SUM with EVM on
        /// gives true, and PVT_TIME with PvT off gives false.
        /// </summary>
        private void UpdateLimitStatus()
        {
            int maxTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            for ( int tr = 0; tr < maxTraces; tr++ )
            {
                string key = TraceStateFactory.KeyTrc( NameStringTrace.DataName, tr + 1, "" );
                IStringParameter dataTrace = DataDictionary[key] as IStringParameter;
                // LimVisibleArray is indexed from 0 while trace keys start at 1, so index tr pairs
                // with trace tr + 1.
                IBooleanParameter traceLimit = DataDictionary[NameStringMeas.LimVisibleArray[tr]] as IBooleanParameter;

                bool value = false;
                if ( _pvtLimitTraces.ContainsKey( dataTrace.Value ) )
                {
                    bool isPvtLimitTrace = (bool)_pvtLimitTraces[dataTrace.Value];
                    value = isPvtLimitTrace && _TestPvt.Value;
                }
                if ( !value && _evmLimitTraces.ContainsKey( dataTrace.Value ) )
                {
                    bool isEvmLimitTrace = (bool)_evmLimitTraces[dataTrace.Value];
                    value = isEvmLimitTrace && _TestEvm.Value;
                }
                if ( !value && _berLimitTraces.ContainsKey( dataTrace.Value ) )
                {
                    bool isBerLimitTrace = (bool)_berLimitTraces[dataTrace.Value];
                    value = isBerLimitTrace && _TestBer.Value;
                }
                // Writes only on a change, so unchanged traces get no redundant assignment.
                if ( value != traceLimit.Value )
                {
                    traceLimit.Value = value;
                }
            }
        }

        /// <summary>
        /// Sender and args are ignored; any trace name change rescans all traces.
        /// </summary>
        private void traceName_ValueChanged( object sender, EventArgs e )
        {
            UpdateLimitStatus();
        }

        /// <summary>
        /// Hides the CompositeEvmAllOrNothing averaging choice from one-of-N soft-key menus as they
        /// are created.
        /// </summary>
        void PanelBase_PanelInfoCreated( object sender, Agilent.SA.Application.PanelInfoCreatedEventArgs ea )
        {
            SoftPanelInfo panelInfo = ea.SoftPanelInfo;

            // This is an exact type match, so subclasses of OneOfNMenuPanelInfo are left alone.
            // Items that are not selection keys, or whose button data is not an AvgType, are
            // skipped.
            if ( panelInfo.GetType().Equals( typeof( OneOfNMenuPanelInfo ) ) )
            {
                foreach ( object item in panelInfo.InfoList )
                {
                    if ( item is IOneOfNSelectionSoftKeyInfo )
                    {
                        IOneOfNSelectionSoftKeyInfo infoItem = item as IOneOfNSelectionSoftKeyInfo;

                        if ( infoItem.ButtonData is AvgType )
                        {
                            if ( (AvgType)infoItem.ButtonData == AvgType.CompositeEvmAllOrNothing )
                            {
                                infoItem.Visible = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
