/*
 * Hosts the ADemod measurement's result windows and switches among quad, single-graph, attack and
 * marker-table layouts as the View and MarkerTableState parameters change. The constructor builds
 * the measurement bar and then, through Initialize, creates the result controls before any layout,
 * sizing or theme code casts them. A change to either parameter posts UpdateLayout, which
 * activates a named layout that is built once and cached. SetSize then splits ViewClientSize among
 * that layout's controls, and SizeLayout applies the sizes. WindowChanged turns the active control
 * into the numeric CurrentWindow value and raises ResultWindowChanged when that value moves. The
 * front-panel key overrides open the matching soft panel, and DrawResults redraws every control
 * under the data lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.RemoteDisplay.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Microwave.Graph.DrawEngine.Util;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Data.ReadOnly;
using Keysight.SA.InstSrv.Digitizers;

namespace Agilent.SA.Measurements.ADemod
{
    using MarkerMode = Agilent.SA.Types.MarkerMode;
    /// <summary>
    /// The base class supplies the layout registry (FindLayout, AddLayout, ActiveLayout,
    /// SizeLayout), _resultsView, _activeView and _windowState. This class owns the result
    /// controls, the layout names and the CurrentWindow parameter that the rest of the measurement
    /// reads.
    /// </summary>
    [DesignerCategory("")]
    public class ADemodViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// These are keys into the base layout registry, and each names one arrangement of
        /// controls. An Update...Layout method builds a layout on first use and reuses it
        /// afterwards, so its control list is fixed by whichever call created it.
        /// </summary>
        private const string QuadViewLayout = "QuadViewLayout";
        private const string RfSpectrumDualLayout = "RfSpectrumDualLayout";
        private const string DemodWaveformDualLayout = "DemodWaveformDualLayout";
        private const string AfSpectrumDualLayout = "AfSpectrumDualLayout";
        private const string AttackViewLayout = "AttackViewLayout";
        /// <summary>
        /// The marker-table variants are used only when IsOptionAFPLicensed is true and
        /// MarkerTableState is on. Each is a DualRightStacked layout with the marker table as its
        /// third control.
        /// </summary>
        private const string RfSpectrumMarkerTableLayout = "RfSpectrumMarkerTableLayout";
        private const string DemodWaveformMarkerTableLayout = "DemodWaveformMarkerTableLayout";
        private const string AfSpectrumMarkerTableLayout = "AfSpectrumMarkerTableLayout";
        private const string AttackViewMarkerTableLayout = "AttackViewMarkerTableLayout";
        /// <summary>
        /// This is the same object as the base measurement, cast once in the constructor. The cast
        /// throws if another measurement type is passed, and the DemodType read from this object
        /// decides which controls exist and how windows are numbered.
        /// </summary>
        private ADemodMeasurement m_aDemodMeasurement = null;
        private IDataDictionary m_data;
        /// <summary>
        /// Holds the 1-based index of the active result window. Only WindowChanged writes it here,
        /// and its numbering depends on DemodType.
        /// </summary>
        private IIntParameter m_currentWindow;
        private ADemodMeasBar m_measBar;
        /// <summary>
        /// Holds the Themes parameter from ISystemDataService. It stays null when that service is
        /// unavailable, and ThemeChanged then passes null to SetThemes.
        /// </summary>
        private IEnumParameter m_themes;
        /// <summary>
        /// These controls are stored as ResultControl but cast to their concrete types wherever a
        /// graph, DrawResults or Initialize is needed. Swapping one for a different type would make
        /// those casts throw.
        /// </summary>
        private ResultControl m_rfSpectrumControl;
        private ResultControl m_afSpectrumControl;
        private ResultControl m_demodWaveformControl;
        private ResultControl m_metricsControl;
        /// <summary>
        /// The envelope and raw-waveform controls are created only when DemodType is Analog and
        /// stay null otherwise. The null checks in the size methods skip them in that case.
        /// </summary>
        private ResultControl m_rfEnvelopControl;
        private ResultControl m_fmDemodWaveformControl;
        /// <summary>
        /// The marker table is created for every DemodType. It is placed in a layout and refreshed
        /// in DrawResults only when IsOptionAFPLicensed is true.
        /// </summary>
        private MarkerTableControl m_markerTableControl;
        /// <summary>
        /// Built in Initialize from the graph controls. For non-Analog types it receives null for
        /// the envelope and raw-waveform controls.
        /// </summary>
        private MarkerAdapter m_markerAdapter;

        /// <summary>
        /// Holds the last panel type passed to SetContext.
        /// </summary>
        private Type m_context;

        /// <summary>
        /// The order of steps matters. m_data and m_currentWindow are read before Initialize runs,
        /// and Initialize creates the metrics control that ThemeChanged casts, so the final
        /// ThemeChanged call must stay after Initialize.
        /// </summary>
        public ADemodViewContainer(
            IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_aDemodMeasurement = (ADemodMeasurement)theMeas;
            m_data = theMeas.DataDictionary;
            m_currentWindow = m_data.SafeGet<IIntParameter>("CurrentWindow");
            InitializeComponent();
            // The measurement bar is docked at the top, added to Controls and registered with the
            // base as MeasurementBar before the layouts are built.
            m_measBar = new ADemodMeasBar(m_data, m_aDemodMeasurement);
            m_measBar.Dock = DockStyle.Top;
            Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            UpdateAssociations();
            Initialize();

            // Theme tracking is optional. Without ISystemDataService no handler is attached, and
            // the single ThemeChanged call below still runs.
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (systemDataService != null)
            {
                m_themes = (IEnumParameter)systemDataService["Themes"];
                EventConnectionManager.Add(m_themes, new EventHandler(ThemeChanged));
            }

            // Applies the theme once at construction instead of waiting for a change on the Themes
            // parameter.
            ThemeChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// WindowChanged raises this only when the CurrentWindow index differs from its previous
        /// value, not on every activation.
        /// </summary>
        public event EventHandler ResultWindowChanged;

        /// <summary>
        /// Only the metrics control takes the theme here. The sender and arguments are ignored,
        /// which lets the constructor call this with null.
        /// </summary>
        private void ThemeChanged(System.Object sender, System.EventArgs e)
        {
            ((MetricsControl)m_metricsControl).SetThemes(m_themes);
        }

        /// <summary>
        /// Returns the index that WindowChanged last stored. For example, it is 3 while the AF
        /// spectrum control is active, for any DemodType.
        /// </summary>
        public int CurrentWindow
        {
            get { return m_currentWindow.Value; }
        }

        public string MeasurementName
        {
            get { return m_aDemodMeasurement.Name; }
        }

        /// <summary>
        /// Runs in dependency order. UseSplitterLayout comes before the first UpdateLayout.
        /// CreateResultControls must precede UpdateLayout because UpdateLayout casts the controls
        /// to reach their graphs. The MarkerAdapter is built last, from the controls already
        /// created.
        /// </summary>
        void Initialize()
        {
            TerminationProvider = new ADemodTerminationProvider(m_data);
            CreateSoftPanels();
            UseSplitterLayout();
            CreateResultControls();
            UpdateLayout();

            // Analog passes the envelope and raw-waveform controls to the adapter. Other types
            // pass null for both, matching the fields that CreateResultControls left unset.
            if (m_aDemodMeasurement.DemodType == DemodType.Analog)
            {
                m_markerAdapter = new MarkerAdapter(DataDictionary, m_aDemodMeasurement, m_aDemodMeasurement.DemodType,
                (RFSpectrumControl)m_rfSpectrumControl, (AFSpectrumControl)m_afSpectrumControl, (DemodWaveformControl)m_demodWaveformControl, (RFEnvelopControl)m_rfEnvelopControl, (DemodRawDataWaveformControl)m_fmDemodWaveformControl);
            }
            else
            {
                m_markerAdapter = new MarkerAdapter(DataDictionary, m_aDemodMeasurement, m_aDemodMeasurement.DemodType,
                (RFSpectrumControl)m_rfSpectrumControl, (AFSpectrumControl)m_afSpectrumControl, (DemodWaveformControl)m_demodWaveformControl, null, null);
            }

            // Subscribed here and removed in Dispose. Each change of the active result window
            // re-runs WindowChanged.
            _resultsView.ActiveResultWindowChanged += WindowChanged;

            // Makes the frequency panel this container's default soft panel.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanel), this);
        }

        /// <summary>
        /// Every DemodType gets the RF spectrum, AF spectrum, demod waveform, metrics and marker
        /// table controls. The AF, waveform and metrics controls also receive DemodType.
        /// </summary>
        private void CreateResultControls()
        {
            m_rfSpectrumControl = new RFSpectrumControl(DataDictionary);
            m_afSpectrumControl = new AFSpectrumControl(DataDictionary, m_aDemodMeasurement.DemodType);
            m_demodWaveformControl = new DemodWaveformControl(DataDictionary, m_aDemodMeasurement.DemodType);

            m_metricsControl = new MetricsControl(DataDictionary, m_aDemodMeasurement.DemodType);
            m_markerTableControl = new MarkerTableControl(DataDictionary);
            // Analog alone adds two more controls. They are built with parameterless constructors
            // and then bound to the measurement through their own Initialize calls.
            if (m_aDemodMeasurement.DemodType == DemodType.Analog)
            {
                m_rfEnvelopControl = new RFEnvelopControl();
                ((RFEnvelopControl)m_rfEnvelopControl).Initialize(m_aDemodMeasurement);
                m_fmDemodWaveformControl = new DemodRawDataWaveformControl();
                ((DemodRawDataWaveformControl)m_fmDemodWaveformControl).Initialize(m_aDemodMeasurement);
            }
        }

        /// <summary>
        /// View and MarkerTableState both route to the same handler because either change can
        /// select a different layout name. The marker table control connects its own events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter viewEnumParam = m_data.SafeGet<IEnumParameter>("View");
            // If a parameter is missing from the data dictionary, it simply gets no subscription.
            if (viewEnumParam != null)
            {
                EventConnectionManager.Add(viewEnumParam, new EventHandler(SplitterLayoutViewChanged));
            }
            IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
            if (markerTableState != null)
            {
                EventConnectionManager.Add(markerTableState, new EventHandler(SplitterLayoutViewChanged));
            }

            if(m_markerTableControl != null)
            {
                m_markerTableControl.ConnectEvents();
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents. It removes SplitterLayoutViewChanged from the same two parameters
        /// by the ValueChanged event name and lets the marker table drop its own handlers.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter viewEnumParam = m_data.SafeGet<IEnumParameter>("View");
            if (viewEnumParam != null)
            {
                EventConnectionManager.Remove(viewEnumParam, new EventHandler(SplitterLayoutViewChanged), "ValueChanged");
            }

            IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
            if (markerTableState != null)
            {
                EventConnectionManager.Remove(markerTableState, new EventHandler(SplitterLayoutViewChanged), "ValueChanged");
            }

            if (m_markerTableControl != null)
            {
                m_markerTableControl.DisconnectEvents();
            }
        }

        private delegate void delegate_ADemodViews(ADemodViews view);
        /// <summary>
        /// The relayout is handed to ControlsHelper.SafeBeginInvoke with this control instead of
        /// running directly inside the parameter's change notification. WindowChanged runs after
        /// UpdateLayout so that CurrentWindow is recomputed against the newly active layout. The
        /// null arguments are harmless because WindowChanged ignores them.
        /// </summary>
        private void SplitterLayoutViewChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                UpdateLayout();
                WindowChanged(null, null);
            }));
        }

        //
        // Controls Layout
        //
        private void UpdateLayout()
        {
            // These casts assume CreateResultControls has already run. In the quad view each graph
            // gets about a quarter of the area, so marker annotation is reduced on all three
            // graphs. A single-graph view increases annotation only on the graph it shows.
            ChpGraph rfSpectrumGraph = ((RFSpectrumControl)m_rfSpectrumControl).ADemodGraph;
            ChpGraph demodWaveformGraph = ((DemodWaveformControl)m_demodWaveformControl).ADemodGraph;
            ChpGraph afSpectrumGraph = ((AFSpectrumControl)m_afSpectrumControl).ADemodGraph;
            IEnumParameter viewEnumParam = m_data.SafeGet<IEnumParameter>("View");
            // The parameter value is cast straight to ADemodViews. A value that matches no case
            // falls to default, which leaves the active layout unchanged while SetSize still runs.
            ADemodViews view = (ADemodViews)viewEnumParam.Value;
            switch (view)
            {
                case ADemodViews.QuadView:
                    rfSpectrumGraph.DecreaseMarkerAnnotation();
                    demodWaveformGraph.DecreaseMarkerAnnotation();
                    afSpectrumGraph.DecreaseMarkerAnnotation();
                    UpdateQuadViewLayout();
                    break;
                case ADemodViews.RFSpectrumView:
                    rfSpectrumGraph.IncreaseMarkerAnnotation();
                    UpdateRfSpectrumViewLayout(LicenseUtils.IsOptionAFPLicensed);
                    break;
                case ADemodViews.DemodWaveformView:
                    demodWaveformGraph.IncreaseMarkerAnnotation();
                    UpdateDemodWaveformViewLayout(LicenseUtils.IsOptionAFPLicensed);
                    break;
                case ADemodViews.AFSpectrumView:
                    afSpectrumGraph.IncreaseMarkerAnnotation();
                    UpdateAfSpectrumViewLayout(LicenseUtils.IsOptionAFPLicensed);
                    break;
                // The attack view does not change marker annotation on any of the three graphs.
                case ADemodViews.AttackView:
                    UpdateAttackViewLayout(LicenseUtils.IsOptionAFPLicensed);
                    break;
                default:
                    break;
            }

            // SetSize must follow, because the DesiredSize values depend on which layout is now
            // active.
            SetSize();
        }

        /// <summary>
        /// The quad order is RF spectrum, demod waveform, AF spectrum, then metrics.
        /// SetQuadViewLayoutSize matches that order: the first two share halfViewHeight and the
        /// last two take the remaining height.
        /// </summary>
        private void UpdateQuadViewLayout()
        {
            bool isAFPLicensed = LicenseUtils.IsOptionAFPLicensed;
            List<Control> controlList = new List<Control>();

            // The list is filled only when the layout is new. Once registered, the layout is
            // reactivated by name and its controls are not added again.
            if (!FindLayout(QuadViewLayout))
            {
                controlList.Add(m_rfSpectrumControl);
                controlList.Add(m_demodWaveformControl);
                controlList.Add(m_afSpectrumControl);
                controlList.Add(m_metricsControl);

                AddLayout(QuadViewLayout, LayoutType.Quad, controlList);
            }

            ActiveLayout(QuadViewLayout);
        }

        /// <summary>
        /// Three cases collapse into two layouts. Licensed with MarkerTableState on uses the
        /// three-control stacked layout. Licensed with the table off, and unlicensed, both use
        /// RfSpectrumDualLayout, so one cached layout serves both.
        /// </summary>
        private void UpdateRfSpectrumViewLayout(bool isAFPLicensed)
        {
            List<Control> controlList = new List<Control>();
            if (isAFPLicensed)
            {   
                // MarkerTableState is read only when licensed, so an unlicensed instrument never
                // shows the table, whatever the parameter holds.
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (!FindLayout(RfSpectrumMarkerTableLayout))
                    {
                        controlList.Add(m_rfSpectrumControl);
                        controlList.Add(m_metricsControl);
                        controlList.Add(m_markerTableControl);
                        AddLayout(RfSpectrumMarkerTableLayout, LayoutType.DualRightStacked, controlList);//stacked vert
                    }

                    ActiveLayout(RfSpectrumMarkerTableLayout);
                }
                else
                {
                    if (!FindLayout(RfSpectrumDualLayout))
                    {
                        controlList.Add(m_rfSpectrumControl);
                        controlList.Add(m_metricsControl);
                        AddLayout(RfSpectrumDualLayout, LayoutType.Dual, controlList);
                    }

                    ActiveLayout(RfSpectrumDualLayout);
                }
            }
            else
            {
                if (!FindLayout(RfSpectrumDualLayout))
                {
                    controlList.Add(m_rfSpectrumControl);
                    controlList.Add(m_metricsControl);
                    AddLayout(RfSpectrumDualLayout, LayoutType.Dual, controlList);
                }

                ActiveLayout(RfSpectrumDualLayout);
            }  
        }

        /// <summary>
        /// Makes the same three-way choice as UpdateRfSpectrumViewLayout, with the demod waveform
        /// control in the first slot and the same sharing of the dual layout.
        /// </summary>
        private void UpdateDemodWaveformViewLayout(bool isAFPLicensed)
        {
            List<Control> controlList = new List<Control>();
            if (isAFPLicensed)
            {
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (!FindLayout(DemodWaveformMarkerTableLayout))
                    {
                        controlList.Add(m_demodWaveformControl);
                        controlList.Add(m_metricsControl);
                        controlList.Add(m_markerTableControl);

                        AddLayout(DemodWaveformMarkerTableLayout, LayoutType.DualRightStacked, controlList);//stacked vert
                    }

                    ActiveLayout(DemodWaveformMarkerTableLayout);
                }
                else
                {
                    if (!FindLayout(DemodWaveformDualLayout))
                    {
                        controlList.Add(m_demodWaveformControl);
                        controlList.Add(m_metricsControl);
                        AddLayout(DemodWaveformDualLayout, LayoutType.Dual, controlList);
                    }

                    ActiveLayout(DemodWaveformDualLayout);
                }
            }
            else
            {
                if (!FindLayout(DemodWaveformDualLayout))
                {
                    controlList.Add(m_demodWaveformControl);
                    controlList.Add(m_metricsControl);
                    AddLayout(DemodWaveformDualLayout, LayoutType.Dual, controlList);
                }

                ActiveLayout(DemodWaveformDualLayout);
            }
        }

        /// <summary>
        /// Makes the same three-way choice as UpdateRfSpectrumViewLayout, with the AF spectrum
        /// control in the first slot.
        /// </summary>
        private void UpdateAfSpectrumViewLayout(bool isAFPLicensed)
        {
            List<Control> controlList = new List<Control>();
            if (isAFPLicensed)
            {
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (!FindLayout(AfSpectrumMarkerTableLayout))
                    {
                        controlList.Add(m_afSpectrumControl);
                        controlList.Add(m_metricsControl);
                        controlList.Add(m_markerTableControl);

                        AddLayout(AfSpectrumMarkerTableLayout, LayoutType.DualRightStacked, controlList);//stacked vert
                    }

                    ActiveLayout(AfSpectrumMarkerTableLayout);
                }
                else
                {
                    if (!FindLayout(AfSpectrumDualLayout))
                    {
                        controlList.Add(m_afSpectrumControl);
                        controlList.Add(m_metricsControl);
                        AddLayout(AfSpectrumDualLayout, LayoutType.Dual, controlList);
                    }

                    ActiveLayout(AfSpectrumDualLayout);
                }
            }
            else
            {
                if (!FindLayout(AfSpectrumDualLayout))
                {
                    controlList.Add(m_afSpectrumControl);
                    controlList.Add(m_metricsControl);
                    AddLayout(AfSpectrumDualLayout, LayoutType.Dual, controlList);
                }

                ActiveLayout(AfSpectrumDualLayout);
            }            
        }

        /// <summary>
        /// Pairs the RF envelope and raw waveform controls, which CreateResultControls creates only
        /// for Analog. Only the licensed branch exists. Without the license no layout is activated
        /// here, so the previously active layout remains.
        /// </summary>
        private void UpdateAttackViewLayout(bool isAFPLicensed)
        {
            List<Control> controlList = new List<Control>();
            if (isAFPLicensed)
            {
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (!FindLayout(AttackViewMarkerTableLayout))
                    {
                        controlList.Add(m_rfEnvelopControl);
                        controlList.Add(m_fmDemodWaveformControl);
                        controlList.Add(m_markerTableControl);

                        AddLayout(AttackViewMarkerTableLayout, LayoutType.DualRightStacked, controlList);//stacked vert
                    }

                    ActiveLayout(AttackViewMarkerTableLayout);
                }
                else
                {
                    if (!FindLayout(AttackViewLayout))
                    {
                        controlList.Add(m_rfEnvelopControl);
                        controlList.Add(m_fmDemodWaveformControl);
                        AddLayout(AttackViewLayout, LayoutType.Dual, controlList);
                    }

                    ActiveLayout(AttackViewLayout);
                }
            }
        }

        /// <summary>
        /// Chooses the size method from the same View value and license flag that UpdateLayout
        /// uses, so the DesiredSize values go to the controls of the active layout. SizeLayout then
        /// applies them. A view with no case sets no sizes and only calls SizeLayout.
        /// </summary>
        protected override void SetSize()
        {
            IEnumParameter viewEnumParam = m_data.SafeGet<IEnumParameter>("View");
            ADemodViews view = (ADemodViews)viewEnumParam.Value;
            switch (view)
            {
                case ADemodViews.QuadView:
                    SetQuadViewLayoutSize();
                    break;
                case ADemodViews.RFSpectrumView:
                    SetRfSpectrumLayoutSize(LicenseUtils.IsOptionAFPLicensed);
                    break;
                case ADemodViews.DemodWaveformView:
                    SetDemodWaveformLayoutSize(LicenseUtils.IsOptionAFPLicensed);
                    break;
                case ADemodViews.AFSpectrumView:
                    SetAfSpectrumLayoutSize(LicenseUtils.IsOptionAFPLicensed);
                    break;
                case ADemodViews.AttackView:
                    SetAttackViewLayoutSize(LicenseUtils.IsOptionAFPLicensed);
                    break;
                default:
                    break;
            }

            SizeLayout();
        }

        /// <summary>
        /// Integer halves go to the first column and row, and the remainders go to the second, so
        /// an odd size loses no pixel. For an 801 x 601 client area the sizes are RF spectrum 400 x
        /// 300, demod waveform 401 x 300, AF spectrum 400 x 301 and metrics 401 x 301.
        /// </summary>
        private void SetQuadViewLayoutSize()
        {
            int viewWidth = ViewClientSize.Width;
            int viewHeight = ViewClientSize.Height;
            int halfViewWidth = viewWidth / 2;
            int halfViewHeight = viewHeight / 2;

            if (m_rfSpectrumControl != null)
            {
                m_rfSpectrumControl.DesiredSize = new Size(halfViewWidth, halfViewHeight);
            }

            if (m_demodWaveformControl != null)
            {
                m_demodWaveformControl.DesiredSize = new Size(viewWidth - halfViewWidth, halfViewHeight);
            }

            if (m_afSpectrumControl != null)
            {
                m_afSpectrumControl.DesiredSize = new Size(halfViewWidth, viewHeight - halfViewHeight);
            }

            if (m_metricsControl != null)
            {
                m_metricsControl.DesiredSize = new Size(viewWidth - halfViewWidth, viewHeight - halfViewHeight);
            }
        }

        /// <summary>
        /// Each control gets the full viewWidth, and every height is truncated to int. Without the
        /// table the graph takes 72% and metrics takes the rest, so a height of 1000 gives 720 and
        /// 280. With the table, graph and metrics split 80% of the height 72/28 and the table takes
        /// 20%, giving 576, 224 and 200.
        /// </summary>
        private void SetRfSpectrumLayoutSize(bool isAFPLicensed)
        {
            int viewWidth = ViewClientSize.Width;
            int viewHeight = ViewClientSize.Height;
            int rfSpectrumControlHeight = (int)(viewHeight * 0.72);
            int markerTableControlHeight = (int)(viewHeight * 0.2);
            int rfSpectrumControlHeight_afp = (int)(viewHeight * 0.8 * 0.72);
            int metricsControlHeight_afp = (int)(viewHeight * 0.8 * 0.28);

            if (isAFPLicensed)
            {
                // This branch mirrors the choice in UpdateRfSpectrumViewLayout, so sizes are set
                // for the controls that the active layout actually holds.
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (m_rfSpectrumControl != null)
                    {
                        m_rfSpectrumControl.DesiredSize = new Size(viewWidth, rfSpectrumControlHeight_afp);
                    }

                    if(m_metricsControl != null)
                    {
                        m_metricsControl.DesiredSize = new Size(viewWidth, metricsControlHeight_afp);
                    }

                    if (m_markerTableControl != null)
                    {
                        m_markerTableControl.DesiredSize = new Size(viewWidth, markerTableControlHeight);
                    }
                }
                else
                {
                    if (m_rfSpectrumControl != null)
                    {
                        m_rfSpectrumControl.DesiredSize = new Size(viewWidth, rfSpectrumControlHeight);
                    }
                    if (m_metricsControl != null)
                    {
                        // Metrics takes the remainder rather than 28%, so the two heights always
                        // add up to viewHeight.
                        m_metricsControl.DesiredSize = new Size(viewWidth, viewHeight - rfSpectrumControlHeight);
                    }
                }
            }
            else
            {
                if (m_rfSpectrumControl != null)
                {
                    m_rfSpectrumControl.DesiredSize = new Size(viewWidth, rfSpectrumControlHeight);
                }

                if (m_metricsControl != null)
                {
                    m_metricsControl.DesiredSize = new Size(viewWidth, viewHeight - rfSpectrumControlHeight);
                }
            }
        }

        /// <summary>
        /// Uses the same proportions as SetRfSpectrumLayoutSize, with the demod waveform control as
        /// the graph. A height of 1000 gives 720 and 280 without the table, and 576, 224 and 200
        /// with it.
        /// </summary>
        private void SetDemodWaveformLayoutSize(bool isAFPLicensed)
        {
            int viewWidth = ViewClientSize.Width;
            int viewHeight = ViewClientSize.Height;
            int demodWaveformControlHeight = (int)(viewHeight * 0.72);
            int markerTableControlHeight = (int)(viewHeight * 0.2);
            int demodWaveformControlHeight_afp = (int)(viewHeight * 0.8 * 0.72);
            int metricsControlHeight_afp = (int)(viewHeight * 0.8 * 0.28);

            if (isAFPLicensed)
            {
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (m_demodWaveformControl != null)
                    {
                        m_demodWaveformControl.DesiredSize = new Size(viewWidth, demodWaveformControlHeight_afp);
                    }

                    if(m_metricsControl != null)
                    {
                        m_metricsControl.DesiredSize = new Size(viewWidth, metricsControlHeight_afp);
                    }

                    if (m_markerTableControl != null)
                    {
                        m_markerTableControl.DesiredSize = new Size(viewWidth, markerTableControlHeight);
                    }
                }
                else
                {
                    if (m_demodWaveformControl != null)
                    {
                        m_demodWaveformControl.DesiredSize = new Size(viewWidth, demodWaveformControlHeight);
                    }
                    if (m_metricsControl != null)
                    {
                        m_metricsControl.DesiredSize = new Size(viewWidth, viewHeight - demodWaveformControlHeight);
                    }
                }
            }
            else
            {             
                if (m_demodWaveformControl != null)
                {
                    m_demodWaveformControl.DesiredSize = new Size(viewWidth, demodWaveformControlHeight);
                }
                if (m_metricsControl != null)
                {
                    m_metricsControl.DesiredSize = new Size(viewWidth, viewHeight - demodWaveformControlHeight);
                }
            }
        }

        /// <summary>
        /// Uses the same proportions as SetRfSpectrumLayoutSize, with the AF spectrum control as
        /// the graph.
        /// </summary>
        private void SetAfSpectrumLayoutSize(bool isAFPLicensed)
        {
            int viewWidth = ViewClientSize.Width;
            int viewHeight = ViewClientSize.Height;
            int afSpectrumControlHeight = (int)(viewHeight * 0.72);
            int markerTableControlHeight = (int)(viewHeight * 0.2);
            int afSpectrumControlHeight_afp = (int)(viewHeight * 0.8 * 0.72);
            int metricsControlHeight_afp = (int)(viewHeight * 0.8 * 0.28);

            if (isAFPLicensed)
            {
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (m_afSpectrumControl != null)
                    {
                        m_afSpectrumControl.DesiredSize = new Size(viewWidth, afSpectrumControlHeight_afp);
                    }

                    if (m_metricsControl != null)
                    {
                        m_metricsControl.DesiredSize = new Size(viewWidth, metricsControlHeight_afp);
                    }

                    if (m_markerTableControl != null)
                    {
                        m_markerTableControl.DesiredSize = new Size(viewWidth, markerTableControlHeight);
                    }
                }
                else
                {
                    if (m_afSpectrumControl != null)
                    {
                        m_afSpectrumControl.DesiredSize = new Size(viewWidth, afSpectrumControlHeight);
                    }
                    if (m_metricsControl != null)
                    {
                        m_metricsControl.DesiredSize = new Size(viewWidth, viewHeight - afSpectrumControlHeight);
                    }
                }
            }
            else
            {               
                if (m_afSpectrumControl != null)
                {
                    m_afSpectrumControl.DesiredSize = new Size(viewWidth, afSpectrumControlHeight);
                }
                if (m_metricsControl != null)
                {
                    m_metricsControl.DesiredSize = new Size(viewWidth, viewHeight - afSpectrumControlHeight);
                }
            }
        }

        /// <summary>
        /// The envelope and raw waveform controls share the height equally. Without the table the
        /// envelope gets the truncated half and the waveform the remainder, so 601 rows give 300
        /// and 301. With the table each gets 40% and the table 20%, so 1000 rows give 400, 400 and
        /// 200. Without the license nothing is sized, matching UpdateAttackViewLayout.
        /// </summary>
        private void SetAttackViewLayoutSize(bool isAFPLicensed)
        {
            int viewWidth = ViewClientSize.Width;
            int viewHeight = ViewClientSize.Height;
            int rfEnvelopControlHeight = (int)(viewHeight * 0.5);
            int markerTableControlHeight = (int)(viewHeight * 0.2);
            int rfEnvelopControlHeight_afp = (int)(viewHeight * 0.8 * 0.5);
            int fmDemodWaveformControlHeight_afp = (int)(viewHeight * 0.8 * 0.5);

            if (isAFPLicensed)
            {
                IBooleanParameter markerTableState = m_data.SafeGet<IBooleanParameter>("MarkerTableState");
                if (markerTableState.Value)//AFP marker table show or hidden
                {
                    if (m_rfEnvelopControl != null)
                    {
                        m_rfEnvelopControl.DesiredSize = new Size(viewWidth, rfEnvelopControlHeight_afp);
                    }

                    if (m_fmDemodWaveformControl != null)
                    {
                        m_fmDemodWaveformControl.DesiredSize = new Size(viewWidth, fmDemodWaveformControlHeight_afp);
                    }

                    if (m_markerTableControl != null)
                    {
                        m_markerTableControl.DesiredSize = new Size(viewWidth, markerTableControlHeight);
                    }
                }
                else
                {
                    if (m_rfEnvelopControl != null)
                    {
                        m_rfEnvelopControl.DesiredSize = new Size(viewWidth, rfEnvelopControlHeight);
                    }

                    if (m_fmDemodWaveformControl != null)
                    {
                        m_fmDemodWaveformControl.DesiredSize = new Size(viewWidth, viewHeight - rfEnvelopControlHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the base view's active control by reference against each result control to pick
        /// an index. The numbering differs by DemodType: metrics is 4 for non-Analog types but 6
        /// for Analog, where 4 and 5 are the envelope and raw waveform.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            // The old value is captured first so the event fires only on a real change. For
            // example, activating the AF spectrum twice sets 3 both times and raises nothing the
            // second time.
            int existingWindow = m_currentWindow.Value;
            IResultControl activeControl = _activeView.CurrentWindow;
            // Set display parameter to index of current window
            if (m_aDemodMeasurement.DemodType != DemodType.Analog)
            {
                if (activeControl == m_rfSpectrumControl)
                {
                    m_currentWindow.Value = 1;
                }
                else if (activeControl == m_demodWaveformControl)
                {
                    m_currentWindow.Value = 2;
                }
                else if (activeControl == m_afSpectrumControl)
                {
                    m_currentWindow.Value = 3;
                }
                else if (activeControl == m_metricsControl)
                {
                    m_currentWindow.Value = 4;
                }
                else
                {
                    // Any other active control, such as the marker table, returns early. The
                    // index, the event and the panel context are all left untouched.
                    return;
                }
            }
            else
            {
                if (activeControl == m_rfSpectrumControl)
                {
                    m_currentWindow.Value = 1;
                }
                else if (activeControl == m_demodWaveformControl)
                {
                    m_currentWindow.Value = 2;
                }
                else if (activeControl == m_afSpectrumControl)
                {
                    m_currentWindow.Value = 3;
                }
                else if (activeControl == m_rfEnvelopControl)
                {
                    m_currentWindow.Value = 4;
                }
                else if (activeControl == m_fmDemodWaveformControl)
                {
                    m_currentWindow.Value = 5;
                }
                else if (activeControl == m_metricsControl)
                {
                    m_currentWindow.Value = 6;
                }
                else
                {
                    return;
                }
            }

            if (existingWindow != m_currentWindow.Value)
            {
                if (ResultWindowChanged != null)
                {
                    ResultWindowChanged(this, EventArgs.Empty);
                }
            }

            // Re-applies the current soft-panel context after every recognized activation, even
            // when the index did not change.
            PanelBase.SetContext(PanelBase.CurrentContext);
        }

        private void CreateSoftPanels()
        {
        }

        /// <summary>
        /// After base handling, opens the Y-scale panel with a four-element argument array. Slot 0
        /// holds this container, slot 3 holds 0, and slots 1 and 2 stay null.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();
            object[] yArgs = new object[4];
            yArgs[0] = this;
            yArgs[3] = 0;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo),yArgs));                     
        }

        /// <summary>
        /// This and most of the key overrides below let the base handle the key first, then open
        /// their panel through SetContext so that m_context records the panel type.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            SetContext(typeof(BandwidthPanel));
        }

        protected override void ProcessMarkerKey()
        {
            IIntParameter selectedMarkerParameter = m_data.SafeGet<IIntParameter>("SelectedMarker");
            // SelectedMarker is 1-based while the MarkerMode array is 0-based, so marker 1 reads
            // markerModes[0].
            int marker = selectedMarkerParameter.Value - 1;
            IEnumParameterArray markerModes = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            // A marker that is Off is switched to Normal before base processing and before the
            // marker panel opens. A marker in any other mode keeps that mode.
            if ((MarkerMode)markerModes[marker].Value == MarkerMode.Off)
            {
                markerModes[marker].Value = MarkerMode.Normal;
            }

            base.ProcessMarkerKey();
            SetContext(typeof(MarkerPanel));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            base.ProcessMarkerFunctionKey();
            SetContext(typeof(MarkerFunctionPanel));
        }

        protected override void ProcessNextMarkerKey()
        {
            base.ProcessNextMarkerKey();
            SetContext(typeof(MarkerToPanel));
        }

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            SetContext(typeof(ADemodMeasSetupPanel));
        }

        /// <summary>
        /// The search runs after the panel context is set. It uses the marker number from
        /// GetSelectedMarkerNum, which is 1-based and falls back to 1.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            SetContext(typeof(PeakSearchPanel));
            ExecutePeakSearch peakSearch = new ExecutePeakSearch(m_data);
            peakSearch.ExecuteMaxMinSearchFixed(GetSelectedMarkerNum(), true, false);
        }

        protected override void ProcessFrequencyKey()
        {
            base.ProcessFrequencyKey();
            SetContext(typeof(FrequencyPanel));
        }

        protected override void ProcessSourceKey()
        {
            base.ProcessSourceKey();
            SetContext(typeof(SourcePanel));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();
            SetContext(typeof(XScalePanelInfo));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            SetContext(typeof(SweepControlPanel));
        }

        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            SetContext(typeof(TraceDetPanel));
        }

        /// <summary>
        /// Bypasses both base.ProcessTriggerKey and SetContext. The trigger panel receives the data
        /// dictionary instead of this container, and m_context is not updated.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, false));
        }

        /// <summary>
        /// Reads _windowState only after base.ProcessZoomKey returns, so the annotation follows
        /// whatever state the base handling leaves. All three graphs are adjusted even when the
        /// current layout does not show them.
        /// </summary>
        protected override void ProcessZoomKey()
        {
            base.ProcessZoomKey();
            ChpGraph rfSpectrumGraph = ((RFSpectrumControl)m_rfSpectrumControl).ADemodGraph;
            ChpGraph demodWaveformGraph = ((DemodWaveformControl)m_demodWaveformControl).ADemodGraph;
            ChpGraph afSpectrumGraph = ((AFSpectrumControl)m_afSpectrumControl).ADemodGraph;
            WindowState windowState = (WindowState)_windowState.Value;
            IEnumParameter viewEnumParam = m_data.SafeGet<IEnumParameter>("View");
            ADemodViews view = (ADemodViews)viewEnumParam.Value;
            // A zoomed window enlarges the annotation on all three graphs. At normal size it is
            // reduced only when the quad view is shown.
            if (windowState != WindowState.Normal)
            {
                rfSpectrumGraph.IncreaseMarkerAnnotation();
                demodWaveformGraph.IncreaseMarkerAnnotation();
                afSpectrumGraph.IncreaseMarkerAnnotation();
            }
            else
            {
                if (view == ADemodViews.QuadView)
                {
                    rfSpectrumGraph.DecreaseMarkerAnnotation();
                    demodWaveformGraph.DecreaseMarkerAnnotation();
                    afSpectrumGraph.DecreaseMarkerAnnotation();
                }
                else
                {
                    rfSpectrumGraph.IncreaseMarkerAnnotation();
                    demodWaveformGraph.IncreaseMarkerAnnotation();
                    afSpectrumGraph.IncreaseMarkerAnnotation();
                }
            }
        }

        /// <summary>
        /// Opens the display panel without calling base.ProcessViewDisplayKey.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            SetContext(typeof(ADemodViewDisplayPanel));
        }

        /// <summary>
        /// Records the type in m_context, then activates the panel with this container as its
        /// argument. Every SetContext caller in this class uses that form.
        /// </summary>
        public void SetContext(Type type)
        {
            m_context = type;
            PanelBase.SetContext(new SoftPanelActivationInfo(type, this));
        }

        /// <summary>
        /// Falls back to 1 when the SelectedMarker parameter is missing. Otherwise it returns the
        /// parameter's value unchanged, still 1-based.
        /// </summary>
        private int GetSelectedMarkerNum()
        {
            int marker = 0;
            IIntParameter selectedMarkerPara = m_data.SafeGet<IIntParameter>("SelectedMarker");
            if (selectedMarkerPara == null)
            {
                marker = 1;
            }
            else
            {
                marker = selectedMarkerPara.Value;
            }
            return marker;
        }

        public override int AutoCoupleHelpContext
        {
            get { return 27135; }
        }

        /// <summary>
        /// Holds DataObject.SyncRoot for the whole redraw so that every control draws from the same
        /// data state. The casts require the controls created in CreateResultControls.
        /// </summary>
        protected override void DrawResults()
        {
            lock (DataObject.SyncRoot)
            {
                // Call InstViewContainer to execute its Results. Always, call the IResultControl.Execute
                // for each of the IResultControls having some Result to display.
                base.DrawResults();
                ((RFSpectrumControl)m_rfSpectrumControl).DrawResults();
                ((DemodWaveformControl)m_demodWaveformControl).DrawResults();
                ((AFSpectrumControl)m_afSpectrumControl).DrawResults();
                ((MetricsControl)m_metricsControl).DrawResults();
                // The envelope and raw waveform controls exist only for Analog, so they are drawn
                // only then.
                if (m_aDemodMeasurement.DemodType == DemodType.Analog)
                {
                    ((RFEnvelopControl)m_rfEnvelopControl).DrawResults();
                    ((DemodRawDataWaveformControl)m_fmDemodWaveformControl).DrawResults();
                }

                // The marker table is refreshed only when licensed, the same condition under which
                // a layout includes it.
                if(LicenseUtils.IsOptionAFPLicensed)
                {
                    m_markerTableControl.UpdateMarkerTable(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Disposes the four result controls that every DemodType creates. It also detaches
        /// WindowChanged from _resultsView so that later active-window changes no longer reach this
        /// container. components is disposed just before the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_metricsControl != null)
                {
                    m_metricsControl.Dispose();
                }
                if (m_demodWaveformControl != null)
                {
                    m_demodWaveformControl.Dispose();
                }
                if (m_afSpectrumControl != null)
                {
                    m_afSpectrumControl.Dispose();
                }
                if (m_rfSpectrumControl != null)
                {
                    m_rfSpectrumControl.Dispose();
                }

                if (_resultsView != null)
                { 
                    _resultsView.ActiveResultWindowChanged -= WindowChanged;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose when it is
        /// not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
