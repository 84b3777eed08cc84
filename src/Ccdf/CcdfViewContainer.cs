using System;
using System.Windows.Forms;

using Xsa.Presentation.DrawEngineBase;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.Common.MemoryManager;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Ccdf
{
	/// <summary>
	/// This is the main Container for all Front End Views for the Ccdf Measurement
	/// It provides the basic framework for adding and removing Views for the CcdfViewContainer
	/// This class derives from  based View Container that provides title and
	/// menu bar capabilities that are inherent for all Agilent Spectrum Analyzer measurements
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class CcdfViewContainer : MeasurementViewContainer
    {
        #region Member Variables
	    /// <summary>
		/// Var that contains the object representation of the base measurement
		/// This Value will be downcast from IMeasurement 
		/// The MeasurementName property on this object will dicate which Front View View will be created
		/// </summary>
		protected CcdfMeasurement m_ccdfMeasurement;

	    /// <summary>
	    /// The 64-bit CCDF trace array
	    /// </summary>
	    protected SpannedArray<float> m_ccdfTrace;

        private MeasMode m_measMode;

		/// <summary>
		/// Instance of the Trace Graph Window
		/// </summary>
		private CcdfGraphResultControl m_ccdfGraphResult;

		/// <summary>
		/// Instance of the Metrics Graph Window
		/// </summary>
		private CcdfTextResultControl m_ccdfTextResult;

		/// <summary>
		/// GTC DataDictionary of similar platform Data objects
		/// </summary>
		protected IDataDictionary m_data;

	    private IFrequencyParameter m_infoBw;
	    private IRelativeAmplitudeParameter m_xScalePerDiv;
	    private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// The PropVisible variable controls Reference Trace On/Off display
        /// </summary>
	    private IBooleanParameter m_refTraceVisible;

        /// <summary>
        /// The PropVisible variable controls Gaussian Trace On/Off display        
        /// </summary>
        private IBooleanParameter m_gaussTraceVisible;

        /// <summary>
        /// m_trace[0] is active trace array
        /// m_trace[1] is gaussian trace array
        /// m_trace[2] is reference trace array
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// DataDictionary variable for Average Power of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IAmplitudeParameter m_avgPowDbmValue;

        /// <summary>
        /// DataDictionary variable for Average Power of the trace. 
        /// It contains the host Percent value and its fomatter.
        /// </summary>
        private IDoubleParameter m_avgPowDbmPercent;

        /// <summary>
        /// DataDictionary variable for .01% value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_oneHundredthPerValue;

        /// <summary>
        /// DataDictionary variable for 1% value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_onePerValue;

        /// <summary>
        /// DataDictionary variable for 0.1% value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_oneTenthPerValue;

        /// <summary>
        /// DataDictionary variable for 0.0001% value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_tenThousandthPerValue;

        /// <summary>
        /// DataDictionary variable for 0.001% value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_oneThousandthPerValue;

        /// <summary>
        /// DataDictionary variable for Peak absolute value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_peakAbsValue;

        /// <summary>
        /// DataDictionary variable for Peak relative value of the trace. 
        /// It contains the host dBm value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_peakRelValue;

        /// <summary>
        /// DataDictionary variable for 10% value of the trace. 
        /// It contains the host percent value and the its fomatter.
        /// </summary>
        private IDoubleParameter m_tenPerValue;

        /// <summary>
        /// Instance of the Marker Handler
        /// </summary>
        protected CcdfMarkerUIHandler m_markerHandler;

        /// <summary>
        /// The Measurement Bar instance
        /// </summary>
        protected CcdfMeasBar m_measBar;

		#endregion
	    #region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// This is a constructor used to create the front end view from outside the context of a managed control framework
		/// </summary>
		public CcdfViewContainer()
		{
			InitializeComponent();
		}

        /// <summary>
        /// This is the acceptable constructor which requires a parent calling frame instance be passed in which enforces
        /// all instances of Front Views are contained within a WindowHost
        /// </summary>
        /// <param name="theMeas">Current Measurement</param>
        /// <param name="parentView">Parent calling frame</param>
        public CcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {

            // The cast requires the measurement passed in to be a CcdfMeasurement; any other type
            // throws here, before anything else is built.
            m_ccdfMeasurement = (CcdfMeasurement)theMeas;
            // The mode is read once and kept, so the measurement bar, default panel and key
            // handlers all follow the mode in force when this view was built.
            m_measMode = m_ccdfMeasurement.MeasurementMode;
            // InitializeComponent creates m_measBar according to the mode, so it has to run before
            // m_measBar is assigned or used below.
            InitializeComponent(); // Must call. Init visual designer

            MeasurementBar = m_measBar;
            // The data dictionary is read from Measurement right after this call, so the
            // associations are updated first.
            UpdateAssociations();
            m_data = ((IDataContainer)Measurement).DataDictionary;

            // Every parameter below is looked up by name in the measurement's data dictionary. The
            // handlers and UpdateResults read them later without null checks, so each name has to
            // exist there.
            InfoBw = m_data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
            XScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
            DirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            RefTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.RefTraceVisible);
            GaussTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.GaussTraceVisible);
            // The result trace array holds slot 0 as the measured trace, slot 1 as the Gaussian
            // trace and slot 2 as the reference trace. The graph uses the same indices.
            TraceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            AvgPowDbmValue = m_data.SafeGet<IAmplitudeParameter>(NameStrings.AveragePowDbm);
            AvgPowDbmPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.AveragePowPercent);
            OneHundredthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneHundredthPerValue);
            OnePerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OnePerValue);
            OneTenthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneTenthPerValue);
            TenThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenThousandthPerValue);
            OneThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneThousandthPerValue);
            PeakAbsValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakAbsValue);
            PeakRelValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakRelValue);
            TenPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenPerValue);

            // Only slots 1 and 2 (Gaussian and reference) get change events. Slot 0 is drawn from
            // DrawResults when the measurement flags new results. Dispose removes the same range,
            // so both loops must change together.
            for (int i = 1; i < 3; i++)
                m_traceArray[i].AfterValueChanged += TraceData_ValueChanged;

            // Connections made through EventConnectionManager are not removed by hand in Dispose,
            // unlike the trace-array events above.
            EventConnectionManager.Add(DirtyFlag, m_dirtyFlag_ValueChanged);
            EventConnectionManager.Add(InfoBw, m_infoBw_ValueChanged);
            EventConnectionManager.Add(XScalePerDiv, m_xScalePerDiv_ValueChanged);
            EventConnectionManager.Add(RefTraceVisible, m_refTraceVisible_ValueChanged);
            EventConnectionManager.Add(GaussTraceVisible, m_gaussTraceVisible_ValueChanged);

            // Soft panels are set up before the splitter layout and the views are created.
            CreateSoftPanels();

            //  Set this container to be based on a Splitter layout
            UseSplitterLayout();

            // The result controls have to exist before UpdateLayout, because the layout is filled
            // with them and SetSize sizes them.
            CreateView();
            UpdateLayout();

            MeasurementBar = m_measBar;
            // The bar is initialised with the same connection manager that holds the parameter
            // events above.
            m_measBar.InitializeMeasurementBar(EventConnectionManager);
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            // The marker handler is given this container, so it is created only after the graph
            // and text controls exist.
            CreateMarkerHandler();

            SetHelpID();
            TerminationProvider = new SOAppsTerminationProvider(m_data);
            // The default panel takes the same arguments as ProcessFrequencyKey: the first flag is
            // false only in Wlan mode, and the second is true only in BasicCcdf mode.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, (m_measMode != MeasMode.Wlan), (m_measMode == MeasMode.BasicCcdf));
            // IsDynamic is set as the last step, after all views, bars and handlers are in place.
            IsDynamic = true;
        }

        #endregion Constructor and Destructor

	    #region Innovative code
		/// <summary>
		/// This is where we create the layout and content within the Splitter layout
		/// In this implementation we have a text block and a trace block
		/// </summary>
		protected virtual void CreateView()
		{
            m_ccdfGraphResult = new CcdfGraphResultControl();
            // Name and ResultName are given the same string; the layout and result lookups use it
            // to identify the control.
            m_ccdfGraphResult.Name = m_ccdfGraphResult.ResultName = "m_ccdfGraphResult";

            // The text result control reads its own values from the shared data dictionary.
            m_ccdfTextResult = new CcdfTextResultControl(m_data);
            m_ccdfTextResult.Name = m_ccdfTextResult.ResultName = "m_ccdfTextResult";
		}

		/// <summary>
		/// Updates or makes new layouts fills them with the proper contents 
		/// Activates the "CcdfLayout" by default
		/// </summary>
		protected virtual void UpdateLayout()
		{
			var controlList = new System.Collections.Generic.List<Control>();

            // The layout is added only once. Later calls, for example on reactivation, only
            // reactivate and resize the existing layout.
            if (FindLayout("CcdfLayout") == false)
            {
                // The text result is added first, so it takes the first pane of the horizontal
                // split and the graph takes the second.
                controlList.Add(m_ccdfTextResult);
                controlList.Add(m_ccdfGraphResult);

                AddLayout("CcdfLayout", LayoutType.HorizontalSplit, controlList);
            }
            
            // The 2 is passed along with the layout name and matches the two panes added above.
            ActiveLayout("CcdfLayout", 2);
			SetSize();
		}


        /// <summary>
        /// Change the size on controls
        /// </summary>
        protected override void SetSize()
        {
            int w = ViewClientSize.Width;
            int h = ViewClientSize.Height;
            // The text pane gets 30% of the width and the graph gets the rest. For example, at the
            // designer width of 883, the text pane is 264 and the graph is 619.
            int textSize = (int)(w * 0.3);

            // SetSize can be called by the base class before CreateView has run, so each control
            // is checked for null.
            if (m_ccdfTextResult != null)
            {
                m_ccdfTextResult.DesiredSize = new System.Drawing.Size(textSize, h);
            }
            if (m_ccdfGraphResult != null)
            {
                m_ccdfGraphResult.DesiredSize = new System.Drawing.Size(w - textSize, h);
            }
            SizeLayout();
        }

        /// <summary>
        /// Creates a new instance of the MarkerUIHandler
        /// </summary>
        protected virtual void CreateMarkerHandler()
        {
            m_markerHandler = new CcdfMarkerUIHandler(m_ccdfMeasurement, this);
        }

        /// <summary>
        /// Creates the softpanels. For those software panels that require rich UI control
        /// always create in the derived class and defer to the AttachComponent() method to
        /// do the actual initialization of the softpanel to the underlying view
        /// </summary>
        protected virtual void CreateSoftPanels()
        {
            SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// This is where we call the Dispose on all softpanels
        /// </summary>
        protected virtual void DisposePanels()
        {
        }

        /// <summary>
        /// This sets the help ID to be used in Measurement.  This help ID is used
        /// when the help key is pressed or the Help softkey is pressed.
        /// </summary>
        private void SetHelpID()
        {
        }

        /// <summary>
        /// Resets the shown results and refreshes the graph texts
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            // Every result is cleared to NaN so that values from an earlier activation are not
            // shown before new results arrive.
            m_ccdfTextResult.CcdfResultWindow.AvgPowDbmValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.AvgPowPercentValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneHundredthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OnePerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneTenthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneTenThousandthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneThousandthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.TenPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.PeakRelValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.PeakAbsValue = Double.NaN;

            // The handlers are called directly because their events fire only when a value
            // changes. This brings the InfoBw text and the visibility of the Gaussian and
            // reference traces in line with the current parameter values.
            m_infoBw_ValueChanged(this, EventArgs.Empty);
            m_gaussTraceVisible_ValueChanged(this, EventArgs.Empty);
            m_refTraceVisible_ValueChanged(this, EventArgs.Empty);
            // The dirty marker is shown on activation until the DirtyMarker parameter reports
            // otherwise.
            m_ccdfGraphResult.CcdfGraph.DirtyMarker.Visible = true;
            // The InfoBw text uses the formatted string that m_infoBw_ValueChanged supplies.
            m_ccdfGraphResult.CcdfGraph.InfoBwText.UseExternalFormat = true;

            Invalidate(false);
        }

        /// <summary>
        /// Dispose the CcdfViewContainer and its contents 
        /// This also disposes all of the Softpanels and Measurements bar items
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The marker handler is set to null after disposal so later calls cannot reach a
                // disposed handler.
                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }

                DisposePanels();

                if (m_measBar != null)
                {
                    // The bar's selected object is cleared before the bar is disposed, so it no
                    // longer refers to a parameter.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }

                if (null != TraceArray)
                {
                    // This removes exactly the handlers added in the constructor for slots 1 and
                    // 2.
                    for (int i = 1; i < 3; i++)
                        m_traceArray[i].AfterValueChanged -= TraceData_ValueChanged;
                }
            }
            // The base class is disposed last, after this class has released the objects it owns.
            base.Dispose(disposing);
        }
        #endregion

        #region User Code Region
        /// <summary>
        /// Initializes all Measurement Bar elements and positions them on the view
        /// </summary>
        protected virtual void InitializeComponent()
		{
		    if (m_ccdfMeasurement != null)
		    switch (m_ccdfMeasurement.MeasurementMode)
		    {
			    case MeasMode.BasicCcdf:
			    default:
				    m_measBar = new CcdfMeasBar(Measurement, true, false, false, true, true);
				    break;
			    case MeasMode.W3g:
				    m_measBar = new CcdfMeasBar(Measurement, false, true, true);
				    break;
			    case MeasMode.Tdsscdma:
				    m_measBar = new CcdfMeasBar(Measurement, false, true, false);
				    break;
			    case MeasMode.Wlan:
				    m_measBar = new CcdfMeasBar(Measurement, false, true, true);
				    m_measBar.DeviceStrBs = NameStringMeasBar.DeviceBS;
				    break;
			    case MeasMode.CdmaEgt:
				    m_measBar = new CcdfMeasBar(Measurement, true, true, true);
				    m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "cdma2000";
				    break;
			    case MeasMode.FourG:
				    m_measBar = new CcdfMeasBar(Measurement, true, true, true);
				    m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "1xEV-DO";
				    break;
				case MeasMode.Fdd:
				    m_measBar = new CcdfMeasBarLteAdv(Measurement);
				    break;
			    case MeasMode.FourGFdd:
				    m_measBar = new WLANCCdfMeasBar(Measurement);
				    break;
			    case MeasMode.Wimax:
			    case MeasMode.Tdd:
			    case MeasMode.Dvbt:
			    case MeasMode.Dtmb:
			    case MeasMode.Isdbt:
			    case MeasMode.Cmmb:
				    break;
		    }

            SuspendLayout();
            // 
            // m_measBar
            // 
	        Controls.Add(m_measBar);
		    Name = "CcdfViewContainer";
            Size = new System.Drawing.Size(883, 350);
            ResumeLayout(false);
		}

		/// <summary>
		/// Releases the graph and result resources when the view gets hidden
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			// Hiding the view drops the copied trace and graph data and clears the results. A view
			// that is hidden and shown again waits for the next results before it shows values.
			if (Visible == false)
			{
				ReleaseResources(); 
			}
			base.OnVisibleChanged(e);
		}

        /// <summary>
        /// Release resources
        /// </summary>
        public void ReleaseResources()
        {
            // The cached trace is released here. UpdateResults copies into it again when the next
            // results arrive.
            m_ccdfTrace = null;

            m_ccdfGraphResult.CcdfGraph.Traces.ReleaseResources();

            // NaN marks each result as having no value, the same state that Activate sets.
            m_ccdfTextResult.CcdfResultWindow.AvgPowDbmValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.AvgPowPercentValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneHundredthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OnePerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneTenthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneTenThousandthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.OneThousandthPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.TenPerValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.PeakRelValue = Double.NaN;
            m_ccdfTextResult.CcdfResultWindow.PeakAbsValue = Double.NaN;
        }

        #region "SoftKey Methods"

        /// <summary>
        /// Frequency key pressed
        /// bring up the authoritative parent frequency PropPanel
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // The first flag is false only in Wlan mode, and the second is true only in BasicCcdf
            // mode.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, (m_measMode != MeasMode.Wlan), (m_measMode == MeasMode.BasicCcdf)));
        }

        /// <summary>
        /// Span key pressed
        /// bring up the authoritative parent Span PropPanel
        /// </summary>
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanelInfo)));
        }

        /// <summary>
        /// Amplitude Key Pressed
        /// bring up the authoritative parent Amplitude PropPanel
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The amplitude panel gets this view and the mode so that it can adjust to the
            // measurement variant.
            object[] args = { this, m_measMode };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CcdfAmplitudeYScalePanelInfo), args));
        }

        /// <summary>
        /// The Trace key was pressed
        /// bring up the authoritative parent Trace PropPanel
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetPanelInfo), m_data, Measurement as CcdfMeasurement));
        }

        /// <summary>
        /// BW/Avg Key Pressed
        /// bring up the authoritative parent BW Avg PropPanel
        /// </summary>
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
        }

        /// <summary>
        /// Trigger Key Pressed
        /// bring up the authoritative parent Trigger PropPanel
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, true));
        }

        /// <summary>
        /// The Sweep key was pressed
        /// bring up the authoritative parent Sweep Control PropPanel
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo)));
        }

        /// <summary>
        /// The MeasSetup key was pressed
        /// bring up the authoritative parent MeasSetup PropPanel
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_data, Measurement, m_measMode));
        }

        /// <summary>
        /// The Marker key was pressed
        /// we need to increment the marker tracking on each press of Marker, until we hit no markers
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }

        /// <summary>
        /// Peak Search key pressed
        /// Note special for CCDF: This one raises the blank peakSearch panel intentionally.  That was part
        /// of the CCDF requirements.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            // The blank panel is titled PeakSearch and gets the number 7535.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo),
                                                             SoftpanelResources.PeakSearch, 7535));
        }

        /// <summary>
        /// Next Peak key pressed
        /// Note special for CCDF: This one raises the blank MarkerTo panel intentionally.  That was part
        /// of the CCDF requirements.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            // The blank panel is titled MarkerTo and gets the number 7536.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo),
                                                             SoftpanelResources.MarkerTo, 7536));
        }

        /// <summary>
        /// Marker function key pressed
        /// Note special for CCDF: This one raises the blank MarkerFunction panel intentionally.  That was part
        /// of the CCDF requirements.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            // The blank panel is titled MarkerFunction and gets the number 7537.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                             SoftpanelResources.MarkerFunction, 7537));
        }

        /// <summary>
        /// Display key pressed
        /// just bring up the PropPanel that was passed in        
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), DataDictionary, this, 7523, 3440));
        }

        protected override void ProcessNextWindowKey()
        {
            // The base class moves the window selection first, so SelectedWindow already holds the
            // new window below.
            base.ProcessNextWindowKey();

            // The exact type is compared, so a panel derived from SpanPanelInfo is left unchanged.
            if (PanelBase.CurrentContextInfo.GetType() == typeof (SpanPanelInfo))
            {
                // The X scale/div key is hidden while window 1 is selected and shown for any other
                // window.
                if (SelectedWindow == 1) ((SpanPanelInfo)PanelBase.CurrentContextInfo).XScalePerDiv.Visible = false;
                else ((SpanPanelInfo)PanelBase.CurrentContextInfo).XScalePerDiv.Visible = true;
            }
        }

        /// <summary>
        ///  When a specific numeric key is pressed version call this factory to let the derived measurement tell
        ///  the UI what propPanel to launch 
        /// </summary>
        /// <param name="keyData"></param>
        protected override void ProcessNumericKeys(Keys keyData)
        {
            // The base class handles the entry first. This override only redirects the panel
            // afterwards.
            base.ProcessNumericKeys(keyData);

            // if a param was selected and is visible and it was the target counts, set the context to the units selection that it pops up
            if (this.ActiveFunction.SelectedObject != null &&
                this.ActiveFunction.ParameterVisible &&
                ActiveFunction.SelectedObject.Equals(this.m_data[NameStrings.TargetCounts]))
            {
                // This applies only when the selected, visible parameter is the target counts
                // entry, so its units panel comes up.
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CountsUnitPanelInfo)));
            }
        }

        protected override void ProcessInputOutputKey()
        {
            // BasicCcdf passes KeyState.Absent in the fifth argument where the other modes pass
            // null. All other arguments are the same.
            if (m_measMode == MeasMode.BasicCcdf)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
                                                           this,
                                                           AmplitudeCorrectionKeyState,
                                                           null,
                                                           KeyState.Absent,
                                                           KeyState.Absent,
                                                           KeyState.Absent,
                                                           KeyState.Present));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
                                                          this,
                                                          AmplitudeCorrectionKeyState,
                                                          null,
                                                          null,
                                                          KeyState.Absent,
                                                          KeyState.Absent,
                                                          KeyState.Present));
            }
        }

        #endregion

        #endregion


		private void StoreRefButton_Click(object sender, System.EventArgs e)
		{
			((CcdfMeasurement)Measurement).StoreRefTrace();
		}

	    protected override void DrawResults()
	    {
	        // A measurement that is not a CcdfMeasurement produces no drawing at all, not even
	        // markers.
	        if ((Measurement as CcdfMeasurement) == null)
	            return;

            // The lock on SyncRoot keeps the measurement from changing its results while they are
            // read and the flag is cleared.
            lock (((CcdfMeasurement)Measurement).SyncRoot)
	        {
                // Counts and results are redrawn only once per published result set. Clearing the
                // flag makes later calls update only the markers.
                if (((CcdfMeasurement)Measurement).ResultsUpdated)
                {
                    m_measBar.DrawCounts();
                    UpdateResults();
                    ((CcdfMeasurement)Measurement).ResultsUpdated = false;
                }

                // Markers are updated on every draw, whether or not new results arrived.
                m_markerHandler.UpdateMarkers();
            }

	    }

        /// <summary>
        /// When the measurements publish their data, I use the data to update the Graph and the number box
        /// </summary>
        public void UpdateResults()
        {
            // An empty measured trace switches trace 0 off instead of drawing zero points. The
            // table values are still copied below.
            if (TraceArray[0].Value.Length != 0)
            {
                m_ccdfGraphResult.CcdfGraph.Traces[0].On = true;
                // The copy goes into the cached m_ccdfTrace by reference, so ReleaseResources can
                // drop it while the view is hidden.
                ListValueUtil.Copy(TraceArray[0].Value, ref m_ccdfTrace);
                // The x step is 50 divided by the point count, so the trace always spans 0 to 50
                // on the x axis. For example, 1000 points give a step of 0.05.
                m_ccdfGraphResult.CcdfGraph.Traces[0].Update(0, 50.0 / m_ccdfTrace.Length, m_ccdfTrace, m_ccdfTrace.Length, m_ccdfTrace.Length);
            }
            else
            {
                m_ccdfGraphResult.CcdfGraph.Traces[0].On = false;
            }

            m_ccdfTextResult.CcdfResultWindow.AvgPowDbmValue = AvgPowDbmValue.Value;
            m_ccdfTextResult.CcdfResultWindow.AvgPowPercentValue = AvgPowDbmPercent.Value;
            m_ccdfTextResult.CcdfResultWindow.OneHundredthPerValue = OneHundredthPerValue.Value;
            m_ccdfTextResult.CcdfResultWindow.OnePerValue = OnePerValue.Value;
            m_ccdfTextResult.CcdfResultWindow.OneTenthPerValue = OneTenthPerValue.Value;
            // The source parameter is TenThousandthPerValue and the window property is
            // OneTenThousandthPerValue. Both refer to the 0.0001% result.
            m_ccdfTextResult.CcdfResultWindow.OneTenThousandthPerValue = TenThousandthPerValue.Value;
            m_ccdfTextResult.CcdfResultWindow.OneThousandthPerValue = OneThousandthPerValue.Value;
            m_ccdfTextResult.CcdfResultWindow.TenPerValue = TenPerValue.Value;
            m_ccdfTextResult.CcdfResultWindow.PeakRelValue = PeakRelValue.Value;
            m_ccdfTextResult.CcdfResultWindow.PeakAbsValue = PeakAbsValue.Value;

            // Components are refreshed so the new trace is drawn, then both windows are
            // invalidated to repaint.
            m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Components);
            m_ccdfGraphResult.CcdfGraph.Invalidate(false);
            m_ccdfTextResult.CcdfResultWindow.Invalidate(false);
        }

        #region Trace Data
        private void TraceData_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events can be raised off the UI thread, so the graph work is posted to
            // this control's thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The sender is the changed trace parameter. Its position in the array selects the
                // matching graph trace, 1 for Gaussian and 2 for reference.
                int index = TraceArray.FindIndex(sender);
                double[] traceData = (double[])TraceArray[index].Value.ToArray();

                // The same x step as the measured trace is used, so all three curves span 0 to 50.
                m_ccdfGraphResult.CcdfGraph.Traces[index].Update(0, 50.0 / traceData.Length, traceData, traceData.Length, traceData.Length);
                m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Components);
            });
        }

        private void m_refTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Trace 2 is the reference trace. Its label is shown or hidden along with it, and
                // that needs a Special refresh besides the Components refresh.
                m_ccdfGraphResult.CcdfGraph.Traces[2].On = RefTraceVisible.Value;
                m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Components);

                m_ccdfGraphResult.CcdfGraph.ReferenceText.Visible = RefTraceVisible.Value;
                m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Special);
            });
	    }

        private void m_gaussTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Trace 1 is the Gaussian trace. Its label follows its visibility, in the same way
                // as the reference trace.
                m_ccdfGraphResult.CcdfGraph.Traces[1].On = GaussTraceVisible.Value;
                m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Components);

                m_ccdfGraphResult.CcdfGraph.GaussianText.Visible = GaussTraceVisible.Value;
                m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Special);
            });
        }

        private void m_infoBw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The text shows the parameter's own formatted value, which is why Activate sets
                // UseExternalFormat.
                m_ccdfGraphResult.CcdfGraph.InfoBwText.FormatedString = InfoBw.FormattedValue;
                m_ccdfGraphResult.CcdfGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Special);
            });
        }

        private void m_xScalePerDiv_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The graph is taken to have 10 x divisions. For example, 2 dB/div gives an x
                // range of 0 to 20.
                double maxX = XScalePerDiv.Value * 10.0;
                m_ccdfGraphResult.CcdfGraph.SetUpXRange(0, maxX);
                m_ccdfGraphResult.CcdfGraph.XRightText.Value = maxX;
                m_ccdfGraphResult.CcdfGraph.Invalidate(false);
            });
        }

        private void m_dirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The dirty marker is shown or hidden on both the graph and the text window, so
                // they always agree.
                m_ccdfGraphResult.CcdfGraph.DirtyMarker.Visible = DirtyFlag.Value;
                m_ccdfGraphResult.CcdfGraph.Invalidate(false);
                m_ccdfTextResult.CcdfResultWindow.DirtyMarker.Visible = DirtyFlag.Value;
                m_ccdfTextResult.CcdfResultWindow.Invalidate(false);
            });
        }
        #endregion
        #region properties
        /// <summary>
        /// Gives the UI Handler access to the graph result control
        /// </summary>
        public CcdfGraphResultControl CcdfGraphResultControl
        {
            get { return m_ccdfGraphResult; }
        }

        /// <summary>
        /// Gives the UI Handler access to the text result control
        /// </summary>
        public CcdfTextResultControl CcdfTextResultControl
        {
            get { return m_ccdfTextResult; }
        }

        public IFrequencyParameter InfoBw
        {
            get { return m_infoBw; }
            set { m_infoBw = value; }
        }

        public IRelativeAmplitudeParameter XScalePerDiv
        {
            get { return m_xScalePerDiv; }
            set { m_xScalePerDiv = value; }
        }

        public IBooleanParameter DirtyFlag
        {
            get { return m_dirtyFlag; }
            set { m_dirtyFlag = value; }
        }

        public IBooleanParameter RefTraceVisible
	    {
	        get { return m_refTraceVisible;}
	        set { m_refTraceVisible = value;}    
	    }

        public IBooleanParameter GaussTraceVisible
        {
            get { return m_gaussTraceVisible; }
            set { m_gaussTraceVisible = value; }
        }

        public SAListParameterArray<double> TraceArray
	    {
	        get { return m_traceArray; }
	        set { m_traceArray = value;}
	    }

        public IAmplitudeParameter AvgPowDbmValue
	    {
	        get { return m_avgPowDbmValue; }
	        set { m_avgPowDbmValue = value; } 
	    }

        public IDoubleParameter AvgPowDbmPercent
	    {
	        get { return m_avgPowDbmPercent; }
	        set { m_avgPowDbmPercent = value;}
	    }

        public IDoubleParameter OneHundredthPerValue
        {
            get { return m_oneHundredthPerValue; }
            set { m_oneHundredthPerValue = value; }
        }

        public IDoubleParameter OnePerValue
        {
            get { return m_onePerValue; }
            set { m_onePerValue = value; }
        }

        public IDoubleParameter OneTenthPerValue
	    {
	        get { return m_oneTenthPerValue; }
	        set { m_oneTenthPerValue = value; }
	    }

        public IDoubleParameter TenThousandthPerValue
	    {
	        get { return m_tenThousandthPerValue; }
	        set { m_tenThousandthPerValue = value; }
	    }

        public IDoubleParameter OneThousandthPerValue
	    {
	        get { return m_oneThousandthPerValue; }
	        set { m_oneThousandthPerValue = value; }
	    }

        public IDoubleParameter PeakAbsValue
	    {
	        get { return m_peakAbsValue; }
	        set { m_peakAbsValue = value; }
	    }

        public IDoubleParameter PeakRelValue
	    {
	        get { return m_peakRelValue; }
	        set { m_peakRelValue = value; }
	    }

        public IDoubleParameter TenPerValue
	    {
	        get { return m_tenPerValue; }
	        set { m_tenPerValue = value; }
	    }
		#endregion

	}
}
