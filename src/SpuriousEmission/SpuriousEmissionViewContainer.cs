/*
 * Hosts the spurious-emission measurement screen: a measurement bar chosen by the measurement's
 * mode, a spectrum graph, a text results table and, when the gate view parameter is on, a
 * time-domain gate trace above them. The constructor builds the bar, then the result controls,
 * layouts and marker wiring, and only then subscribes to parameter changes. Results flow from the
 * SpuriousEmissionMeasurement through DrawResults, which consumes its IsResultsReady flag under
 * the measurement's display lock and then refreshes all twelve graph markers. Marker positions
 * pass between the graph and the measurement's marker handler, with the frequency offset
 * subtracted for display and added back on input. Front-panel key overrides point the soft panel
 * at the matching panel for this measurement's mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Dialogs;
using Agilent.SA.Dsp.Processing;
using Agilent.SA.Graph;
using Agilent.SA.GraphControl;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Specgram;
using Agilent.SA.Specgram.TraceSource;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.Graph.Util;
using Agilent.SA.startUp;
using GraphRuntime.Interface;

using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Measurements.SpuriousEmission
{
	using MarkerMode = Agilent.SA.Graph.MarkerMode;
	/// <summary>
	/// Summary description for SpuriousEmissionView.
	/// </summary>
	[DesignerCategory("")] // Prevent the VS WinForm design editor from trying to instantiate this class
	public class SpuriousEmissionViewContainer : MeasurementViewContainer
	{
		#region Fields

		/// <summary>
		/// Designer component container; it is disposed with the view only when it has been set.
		/// </summary>
		private Container components;

		/// <summary>
		/// Measurement control bar.
		/// </summary>
		protected CommonMeasBar m_measBar;
		/// <summary>
		/// Number of graph markers this view drives; the marker setup loop and UpdateMarkers both
		/// walk indexes 0 to 11.
		/// </summary>
		protected const int MARKER_NUM = 12;

		/// <summary>
		/// Spurious Emission Measurement class
		/// </summary>
		private SpuriousEmissionMeasurement m_spurMeasurement;

		/// <summary>
		/// Graph Result window
		/// </summary>
		private SpuriousEmissionGraphResultControl m_graphResultWindow;

		/// <summary>
		/// Metrics Results window
		/// </summary>
		private SpuriousEmissionTextResultControl m_textMetricWindow;

		/// <summary>
		/// Gate view control
		/// </summary>
		private CommonGateResultControl m_commonGateControl;

		// markers
		protected IBooleanParameter m_dirtyMarkerFlag;

		/// <summary>
		/// Y Axis Unit parameter
		/// </summary>
		private IEnumParameter m_yAxisUnit;
		#endregion

		/// <summary>
		/// Set at the end of Dispose; later calls to Dispose return early, and the event handlers
		/// and DrawResults throw ObjectDisposedException once it is true.
		/// </summary>
		protected bool m_isDisposed;
		
		// parameters
		IBooleanParameter gateView;

		#region Constructor

		/// <summary>
		/// Order matters here. gateView must be fetched before Initialize, because UpdateLayout and
		/// SetSize read it to pick between the gated and ungated layouts. Parameter subscriptions
		/// come last, so their handlers can only run once the graph, text and gate controls exist.
		/// </summary>
		public SpuriousEmissionViewContainer(IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView)
			: base(theMeas, parentView)
		{
			m_spurMeasurement = ((SpuriousEmissionMeasurement)theMeas);
			gateView = DataDictionary.SafeGet<IBooleanParameter>("GateView");

			InitializeComponent();

			UpdateAssociations();

			Initialize();

			SubscribeEvents();

			IsDynamic = true;
		}

        /// <summary>
        /// Hooks the selected-range and gate-view parameters through EventConnectionManager; a
        /// parameter missing from the dictionary is just not hooked.
        /// </summary>
        private void SubscribeEvents()
        {
            IIntParameter selectedRangeNumber = DataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;
            if (selectedRangeNumber != null)
            {
                EventConnectionManager.Add(selectedRangeNumber, OnSelectedRangeNumberChanged);
            }

            if (gateView != null)
            {
                EventConnectionManager.Add(gateView, OnGateViewChanged);
            }
        }
		#endregion

		#region Methods

		/// <summary>
		/// Unhooks the graph's marker event before the graph window is disposed, and clears the
		/// bar's active function before the bar goes. The result-window references are nulled even
		/// when disposing is false. The flag is set only after base.Dispose, so a second call
		/// returns immediately.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_isDisposed)
			{
				return;
			}

			if (disposing)
			{
				GraphResultWindow.m_spuriousEmissionGraph.SelectMarkerXChanged -= Graph_SelectMarkerXChanged;
				if (components != null)
				{
					components.Dispose();					
				}

				// Clear the active function from the measurement bar.
				if (m_measBar != null)
				{
					m_measBar.ActiveFunction.SelectedObject = null;				
					m_measBar.Dispose();
				}

				if (GraphResultWindow != null)
				{
					GraphResultWindow.Dispose();
				}

				if (TextMetricWindow != null)
				{
					TextMetricWindow.Dispose();
				}
				
				if (CommonGateControl!=null)
					CommonGateControl.Dispose();
			}
			GraphResultWindow = null;
			TextMetricWindow = null;
			CommonGateControl = null;

			base.Dispose( disposing );
			m_isDisposed = true;			
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{            	
            CreateMeasurementBar();
				
			this.SuspendLayout();

			this.Controls.Add(m_measBar);
			this.Name = "SpuriousEmissionViewContainer";
			
			this.Size = new System.Drawing.Size(840, 608);
			this.ResumeLayout(false);

			this.MeasurementBar = m_measBar;
			m_measBar.InitializeValueChangedEvents(EventConnectionManager);
			m_measBar.AddGateState(EventConnectionManager);
			
		}

        /// <summary>
        /// Picks the bar class from the measurement's mode. GSM and WIMAX get dutMode false with
        /// mixer and preamp on. SPECTRUM, ZEROSPAN and any unlisted mode fall to the default, a
        /// CommonMeasBar with dutMode, tg and auxIf on and mixer and preamp off. It is virtual, so
        /// a derived view can supply its own bar; m_measBar must be non-null afterwards, because
        /// InitializeComponent uses it at once.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            switch (((SpuriousEmissionMeasurement)Measurement).MeasurementMode)
            {
                case MeasMode.GSM:
                    m_measBar = new CommonMeasBar(Measurement, false/*dutMode*/, true/*mixer*/, true/*preamp*/);
                    break;
                case MeasMode.WIMAX:
                    m_measBar = new WimaxMeasBar(Measurement, false/*dutMode*/, true/*mixer*/, true/*preamp*/);
                    break;
                case MeasMode.CDMA:
                    m_measBar = new Cdma2kMeasBar(Measurement, true, true, true);
                    break;
                case MeasMode.CDMA1XEVDO:
                    m_measBar = new Cdma1xEVDOMeasBar(Measurement, true, true, true);
                    break;
                case MeasMode.WLAN:
                    m_measBar = new WlanMeasBar(Measurement);
                    break;
                case MeasMode.X6:
                    m_measBar = new MsrMeasBar(Measurement);
                    break;
                case MeasMode.LTEADV:
                    m_measBar = new LteAdvMeasBar(Measurement, true, false);
                    break;
                case MeasMode.TDDLTEADV:
                    m_measBar = new TddLteAdvMeasBar(Measurement, true, false);
                    break;
                case MeasMode.SPECTRUM:
                case MeasMode.ZEROSPAN:
                default:
                    m_measBar = new CommonMeasBar(Measurement, true/*dutMode*/, false/*mixer*/, false/*preamp*/, true/*tg*/, true/*auxIf*/);
                    break;
            }
        }

		/// <summary>
		/// Builds the three result controls before UpdateLayout, because the layouts are made from
		/// them. SetupMarkerRelated needs GraphResultWindow to exist.
		/// </summary>
		protected virtual void Initialize()
		{
			CreateSoftPanels();
			UseSplitterLayout();

			m_graphResultWindow = new SpuriousEmissionGraphResultControl(DataDictionary, this);
			m_graphResultWindow.Name = "m_graphResultWindow";
			m_graphResultWindow.ResultName = "SpuriousEmissionGraphResult";

			m_textMetricWindow = new SpuriousEmissionTextResultControl(DataDictionary, this);
			m_textMetricWindow.Name = "m_textMetricWindow";
			m_textMetricWindow.ResultName = "TextMetricWindow";

			CommonGateControl = new CommonGateResultControl(DataDictionary);
			CommonGateControl.Name = "m_commonGateControl";
			CommonGateControl.ResultName = "GateControl";

			UpdateLayout();

			SetupMarkerRelated();

			TerminationProvider = new SOAppsTerminationProvider(DataDictionary);

			m_dirtyMarkerFlag = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

			// this MeasViewContainer  has 2 similar results ... but they shouldn't ever be of different units
			// so we really don't need to show both
			// however, in the future, there may be changes to this measurement.
			// so let's just add an eventhandler here anyway and show the correct results
			// for that Y axis unit
			m_yAxisUnit = DataDictionary.SafeGetIfExists<IEnumParameter>("Y Axis Unit");
			// The Y-axis-unit hook marks results ready and redraws, so existing records are shown
			// again in the new unit without waiting for a new sweep.
			if (m_yAxisUnit != null)
			{
				EventConnectionManager.Add(m_yAxisUnit, delegate
				{
					ControlsHelper.SafeBeginInvoke(this, delegate
					{
						((SpuriousEmissionMeasurement)Measurement).IsResultsReady = true;
						DrawResults();
					});
				});
			}

			// The third argument is true for every mode except WIMAX, and the fourth only for
			// SPECTRUM; ProcessFrequencyKey builds the same activation info.
			DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo),
													   Measurement,
													   !(((SpuriousEmissionMeasurement)Measurement).MeasurementMode == MeasMode.WIMAX),
													   ((SpuriousEmissionMeasurement)Measurement).MeasurementMode == MeasMode.SPECTRUM);
		}

		/// <summary>
		/// Each layout is registered once by name and reused on later calls, so the control list is
		/// only filled when the layout is missing. With gating on, the gate control comes first,
		/// ahead of the graph and the text table.
		/// </summary>
		private void UpdateLayout()
		{
			List<Control> controls = new List<Control>();

			if (gateView != null && gateView.Value)
			{
				if (!FindLayout("SpurGateLayout"))
				{
					controls.Add(CommonGateControl);
					controls.Add(GraphResultWindow);
					controls.Add(TextMetricWindow);
					AddLayout("SpurGateLayout", LayoutType.GeneralCommonMeas, controls);
				}
				ActiveLayout("SpurGateLayout", 2);
			}
			else
			{
				if (!FindLayout("SpurNoGateLayout"))
				{
					controls.Add(GraphResultWindow);
					controls.Add(TextMetricWindow);
					AddLayout("SpurNoGateLayout", LayoutType.CommonMeas, controls);
				}
				ActiveLayout("SpurNoGateLayout");
			}
			SetSize();

		}

		/// <summary>
		/// Splits the client height between the panes. With gating on and a height of 600, the gate
		/// gets 180, the graph gets (600-180)*0.62 = 260 after truncation, and the text gets the
		/// remaining 160. Without gating, the graph gets 372 and the text 228. Computing the last
		/// pane as the remainder keeps the heights summing exactly to the client height.
		/// </summary>
		protected override void SetSize()
		{
			int clientWidth = ViewClientSize.Width;
			int clientHeight = ViewClientSize.Height;

			if (gateView != null && gateView.Value)
			{
				int gateControlHeight = (int)(clientHeight * 0.3);
				int graphHeight = (int)((clientHeight - gateControlHeight) * 0.62);
				if (CommonGateControl != null)
				{
					CommonGateControl.DesiredSize = new Size(clientWidth, gateControlHeight);
				}
				if (GraphResultWindow != null)
				{
					GraphResultWindow.DesiredSize = new Size(clientWidth, graphHeight);
				}
				if (TextMetricWindow != null)
				{
					TextMetricWindow.DesiredSize = new Size(clientWidth, clientHeight - gateControlHeight - graphHeight);
				}
			}
			else
			{
				int graphHeight = (int)(clientHeight * 0.62);
				int textHeight = (clientHeight - graphHeight);
				if (GraphResultWindow != null)
				{
					GraphResultWindow.DesiredSize = new Size(clientWidth, graphHeight);
				}
				if (TextMetricWindow != null)
				{
					TextMetricWindow.DesiredSize = new Size(clientWidth, textHeight);
				}
			}
			SizeLayout();
		}


        /// <summary>
        /// Only turns on automatic soft-panel control; a derived view can override this to build
        /// its own panels.
        /// </summary>
        protected virtual void CreateSoftPanels()
        {
            SetSoftPanelAutoControl(true);
        }

		#region Marker Related

		/// <summary>
		/// Binds every marker to trace 0 and gives each a default reference number one above its
		/// own marker number. Index 0 (marker 1) refers to 2, index 10 (marker 11) refers to 12,
		/// and index 11 (marker 12) wraps back to 1. The readout lines are set to external format
		/// because UpdateMarkers writes their strings itself.
		/// </summary>
		private void SetupMarkerRelated()
		{
			GraphResultWindow.m_spuriousEmissionGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			GraphResultWindow.m_spuriousEmissionGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			for (int i = 0; i < MARKER_NUM; i++)
			{
				GraphResultWindow.m_spuriousEmissionGraph.Markers[i].TraceData = GraphResultWindow.m_spuriousEmissionGraph.Traces[0];
				// Index 11 is the last of MARKER_NUM markers; i + 2 would give 13, so it wraps to
				// 1.
				if (i != 11)
				{
					GraphResultWindow.m_spuriousEmissionGraph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					GraphResultWindow.m_spuriousEmissionGraph.Markers[i].RefNumber = 1;
				}
			}

			GraphResultWindow.m_spuriousEmissionGraph.SelectMarkerXChanged += Graph_SelectMarkerXChanged;
			GraphResultWindow.m_spuriousEmissionGraph.SelectMarkerNumChanged +=GraphOnSelectMarkerNumChanged;
		}

        /// <summary>
        /// Called when View is Hidden, dispose of resources so that if other
        /// measurement resizes window our controls are preped for resizing
        /// </summary>
        /// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Only the hide transition releases graph resources; becoming visible needs no work
			// here.
			if (!Visible)
			{
				GraphResultWindow.ReleaseResources();
			}
		}
		#endregion


        #region Soft Panel Key Handler
      
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                Measurement,
                !(((SpuriousEmissionMeasurement)Measurement).MeasurementMode == MeasMode.WIMAX),
                ((SpuriousEmissionMeasurement)Measurement).MeasurementMode == MeasMode.SPECTRUM));
        }
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.Span, (int)SoftpanelKeys.Softkeys.KeySpan));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudeYScalePanels), ((SpuriousEmissionMeasurement)this.Measurement).MeasurementMode));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.TraceDetector, (int)SoftpanelKeys.Softkeys.KeyTrace));
        }
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.BandWidth, (int)SoftpanelKeys.Softkeys.KeyBW));
        }
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), this));
        }
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true));
        }
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo), this._dataDictionary, ((SpuriousEmissionMeasurement)this.Measurement).MeasurementMode));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), this, new int[] { (int)SoftpanelKeys.Softkeys.KeyViewDisplay, (int)SoftpanelKeys.Softkeys.KeyViewDisplayLayout }));
        }

        /// <summary>
        /// After opening the marker panel, the selected marker (stored 1-based, so marker 3 is
        /// index 2) is switched on if it was off. The active function then targets its X value, so
        /// the knob or entry edits that marker at once.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                new int[] { 
                          (int)SoftpanelKeys.Softkeys.KeyMkrSelectMarker12, 
                          (int)SoftpanelKeys.Softkeys.KeyMarker, 
                          (int)SoftpanelKeys.Softkeys.KeyMarker,    
                          (int)SoftpanelKeys.Softkeys.KeyMarker, 
                          (int)SoftpanelKeys.Softkeys.KeyMkrFilterMode, 
                          (int)SoftpanelKeys.Softkeys.KeyMkrFilterDataPts
    },                    
                new int[]{ (int)SoftpanelKeys.Softkeys.KeyMkrAllOff }, 
                new int[]{ (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget, (int)SoftpanelKeys.Softkeys.KeyMkrTarget},
                new int[]{(int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm, (int)SoftpanelKeys.Softkeys.KeyMkrNorm}
            ));

            int markerNumSelected = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker() - 1;
            IBooleanParameterArray markerStateArray;

            markerStateArray = DataDictionary["MarkerState"] as IBooleanParameterArray;

            if (markerStateArray != null && !markerStateArray[markerNumSelected].Value)
            {
                markerStateArray[markerNumSelected].Value = true;
            }

            IDoubleParameterArray markerXArray;
            markerXArray = DataDictionary["MarkerXValue"] as IDoubleParameterArray;
            if (markerXArray != null)
            {
                ActiveFunction.SelectedObject = markerXArray[markerNumSelected];
            }
        }

        /// <summary>
        /// Besides showing the peak-search panel with its handlers, pressing the key also runs a
        /// peak search on the selected marker right away.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {          
            PanelBase.SetContext(new SoftPanelActivationInfo( typeof(PeakSearchPanelInfo),
                                new Object[] 
	                                {
		                                (int) SoftpanelKeys.Softkeys.KeyMkrPeakSearch,
		                                (int) SoftpanelKeys.Softkeys.KeyMkrNextPeak,
		                                (int) SoftpanelKeys.Softkeys.KeyMkrNextPeakRight,
		                                (int) SoftpanelKeys.Softkeys.KeyMkrNextPeakLeft,
		                                (int) SoftpanelKeys.Softkeys.KeyMkrContPeakSearch,
		                                0,
		                                (int) SoftpanelKeys.Softkeys.KeyMkrPkSearchUp,
		                                (int) SoftpanelKeys.Softkeys.KeyMkrPkSearchDown,
		                                new EventHandler(OnNextLower_Button),		// NEXT_LOWER
		                                new EventHandler(OnNextRight_Button),		// NEXT_RIGHT
		                                new EventHandler(OnNextLeft_Button),		// NEXT_LEFT
		                                new EventHandler(OnMarkerDelta_Button),		// MARKER_DELTA
														null,
		                                new EventHandler(OnPkToPkSearch_Button),    // PK_TO_PK
		                                new EventHandler(OnMinSearch_Button)		// MIN_OR_CENTER
	                                }));
                                      // call the current peak search routine.
            ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerMax(((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker());

        }

        protected override void ProcessNextMarkerKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerTo, (int)SoftpanelKeys.Softkeys.KeyMarkerTo));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerFunction, (int)SoftpanelKeys.Softkeys.KeyMarkerFunction));
        }

        /// <summary>
        /// SPECTRUM mode passes a different set of key states to the input/output panel than every
        /// other mode.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            // To turn off RF vs. EXT module for analysis mode
            if (((SpuriousEmissionMeasurement)Measurement).MeasurementMode == MeasMode.SPECTRUM)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, AmplitudeCorrectionKeyState, null/*SourcePowerState*/, KeyState.Unsupported, KeyState.Off, KeyState.Unsupported, KeyState.On));
            } else {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, AmplitudeCorrectionKeyState, null/*SourcePowerState*/, null, KeyState.Unsupported, KeyState.Unsupported, KeyState.On));
            }
        }
        /// <summary>
        /// Update soft panel and connect to ESCPanelbase for source key.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            // To turn on tracking generator for analysis mode
            if (((SpuriousEmissionMeasurement)Measurement).MeasurementMode == MeasMode.SPECTRUM)
            {
                // Any one of the swept TG, stepped TG or ESC licences is enough to open the source
                // panel; with none of them, only an advisory message is posted.
                if (EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed || EscUtils.EscLicensed)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo), this, KeyState.On));
                }
                else
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostAdvisoryMsg(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.UnsupportedOptionForBashMode);
                }
            }
            else
                base.ProcessSourceKey(); //continue original implementation for Measurement Mode SourceKey
        }

	    #endregion

		#region UIEventHandlers

		/// <summary>
		/// Each of these button handlers passes the 1-based selected marker number to the matching
		/// marker-handler search.
		/// </summary>
		private void OnNextLower_Button(object sender, EventArgs e)
		{
			((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerNextLower(((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker());
		}

		private void OnNextLeft_Button(object sender, EventArgs e)
		{
			((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerNextLeft(((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker());
		}

		private void OnNextRight_Button(object sender, EventArgs e)
		{
			((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerNextRight(((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker());
		}

		/// <summary>
		/// Makes the selected marker a Reference (delta) marker by writing its 0-based slot in
		/// MarkerTypeEnum; UpdateMarkers later shows it in Ref mode against its reference number.
		/// </summary>
		private void OnMarkerDelta_Button(object sender, EventArgs e)
		{
			IEnumParameterArray markerType = DataDictionary["MarkerTypeEnum"] as IEnumParameterArray;
			if (markerType != null)
			{
				markerType[((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker() - 1].Value = MarkerDepInfos.MarkerType.Reference;
			}
		}

		private void OnPkToPkSearch_Button(object sender, EventArgs e)
		{
			((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerPkToPk(((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker());
		}

		private void OnMinSearch_Button(object sender, EventArgs e)
		{
			((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerMin(((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker());
		}

        /// <summary>
        /// Does not redraw by itself. It only sets IsResultsReady when the newly selected range is
        /// enabled, so the next DrawResults call shows that range. SelectedRangeNumber is 1-based:
        /// a value of 3 reads RangeStateArray[2].
        /// </summary>
        private void OnSelectedRangeNumberChanged(object sender, EventArgs e)
        {
            MethodInvoker del = () =>
            {
                if (m_isDisposed)
                    throw new ObjectDisposedException("SpuriousEmissionViewContainer");

                IIntParameter selRangeNumParam = DataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;
                IBooleanParameterArray rangeStateArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStateArray) as IBooleanParameterArray;
                if (selRangeNumParam == null || rangeStateArray == null)
                    return;

                if (rangeStateArray[selRangeNumParam.Value - 1].Value)
                {
                    ((SpuriousEmissionMeasurement)Measurement).IsResultsReady = true;
                }
            };
            ControlsHelper.SafeBeginInvoke(this, del);
        }

        /// <summary>
        /// Switching gate view rebuilds or reselects the layout, which also recomputes pane sizes
        /// through SetSize.
        /// </summary>
        private void OnGateViewChanged(object sender, EventArgs e)
        {
            MethodInvoker del = () =>
            {
                if (gateView != null)
                {
                    UpdateLayout();
                }
            };
            ControlsHelper.SafeBeginInvoke(this, del);
        }

		/// <summary>
		/// Event handler called when the marker is repositioned.
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguements</param>
		private void Graph_SelectMarkerXChanged(object sender, EventArgs e)
		{
			// The graph's marker X is offset-relative, so the frequency offset is added back
			// before it is stored. For example, with a 10 MHz offset, a marker dragged to 1 GHz is
			// stored as 1.01 GHz.
			if (m_isDisposed) throw new ObjectDisposedException("SpuriousEmissionViewContainer");
			IIntParameter selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			double x = GraphResultWindow.m_spuriousEmissionGraph.Markers[selectedMarker.Value - 1].X + GetFrequencyOffset();

			((SpuriousEmissionMeasurement)_measurement).MarkerDataHandler.SetMarkerAbsXPosition(selectedMarker.Value - 1, x);
		}

		/// <summary>
		/// Event handler called when marker num is changed outside.
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="eventArgs">Event arguements</param>
		private void GraphOnSelectMarkerNumChanged(object sender, EventArgs eventArgs)
		{
			// Copies the graph's own selection into the SelectedMarker parameter, so the
			// measurement's marker handler and the panels follow a selection made on the graph.
			IIntParameter selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			selectedMarker.Value = GraphResultWindow.m_spuriousEmissionGraph.SelectedMarker;
		}
		#endregion

		#region Private Methods

		private void Graph_TraceRefreshed()
		{
			UpdateMarkers();
		}	
		#endregion

		#region Results
		/// <summary>
		/// Responsible for drawing results when they are ready.
		/// </summary>
		protected override void DrawResults()
		{
			// The lock on DisplaySyncRoot keeps the measurement from changing its results while
			// they are read. Clearing IsResultsReady means each batch of results is drawn once.
			// Markers are refreshed on every call, even when there are no new results.
			if (m_isDisposed) throw new ObjectDisposedException("SpuriousEmissionViewContainer");

			lock (((MeasurementBase)Measurement).DisplaySyncRoot)
			{
				if (((SpuriousEmissionMeasurement)Measurement).IsResultsReady)
				{
					((SpuriousEmissionMeasurement)Measurement).IsResultsReady = false;
					int yFormatUnitIdx = UpdateResultUtils.GetDisplayNumber(DataDictionary);
					// A display number of -1 skips drawing the graph and text results, but the
					// PASS/FAIL cell is still updated from the limit test.
					if (yFormatUnitIdx == -1)
					{
						AssertUtil.DebugAssert("SpuriousEmissionViewContainer::DrawResults", false, "displayNumber was not assigned");
					}
					else
					{
						UpdateResults(yFormatUnitIdx, ((SpuriousEmissionMeasurement)Measurement).ResultRecords);
					}

					if (((SpuriousEmissionMeasurement)Measurement).LimitTestResult.Value)
						m_measBar.CellAB = "PASS";
					else
						m_measBar.CellAB = "FAIL";
				}

				Graph_TraceRefreshed();
			}
		}

        /// <summary>
        /// Responsible for refreshing the graph when there are no new results.
        /// </summary>
        private void UpdateMarkers()
        {
            // MarkerDataHandler getters take 0-based indexes, while MarkerMax takes a 1-based
            // marker number, hence i + 1. Continuous peak search moves every enabled marker that
            // is not Fixed onto the maximum before it is drawn. Marker types other than Normal and
            // Reference leave the graph marker's mode as it was. Displayed X is the absolute
            // position minus the frequency offset, the reverse of Graph_SelectMarkerXChanged.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                if (((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerState(i))
                {
                    if (((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerType(i) != MarkerDepInfos.MarkerType.Fixed &&
                        ((SpuriousEmissionMeasurement)Measurement).MarkerContinuousPeakSearch[i].Value)
                    {
                        ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.MarkerMax(i + 1);
                    }

                    switch (((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerType(i))
                    {
                        case MarkerDepInfos.MarkerType.Normal:
                            GraphResultWindow.m_spuriousEmissionGraph.Markers[i].Mode = MarkerMode.Normal;
                            break;
                        case MarkerDepInfos.MarkerType.Reference:
                            GraphResultWindow.m_spuriousEmissionGraph.Markers[i].RefNumber = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerReference(i);
                            GraphResultWindow.m_spuriousEmissionGraph.Markers[i].Mode = MarkerMode.Ref;
                            break;
                    }

                    GraphResultWindow.m_spuriousEmissionGraph.Markers[i].X = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerAbsXPosition(i) - GetFrequencyOffset();
                    GraphResultWindow.m_spuriousEmissionGraph.Markers[i].Y = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerAbsYPosition(i);
                }
                else
                {
                    GraphResultWindow.m_spuriousEmissionGraph.Markers[i].Mode = MarkerMode.Off;
                }

            }

            // Ends any pending active-function entry unless input is still in progress.
            if (!ActiveFunction.InputInProgress())
            {
                ActiveFunction.EndInput();
            }

            GraphResultWindow.m_spuriousEmissionGraph.SelectedMarker = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker();

            // Marker coupled to 'active' function when available for output markers.....
            if (((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.IsAnyMarkerOn)
            {
                int mnum = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetSelectedMarker() - 1;
                IDoubleParameterArray mx = DataDictionary.SafeGet("MarkerXValue") as IDoubleParameterArray;
                GraphResultWindow.m_spuriousEmissionGraph.SelectedMarker = mnum + 1;
                if (ActiveFunction != null)
                {
                    foreach (IParameter par in mx)
                    {
                        if (ActiveFunction.SelectedObject != null && ActiveFunction.SelectedObject.Equals(par))
                        {
                            ActiveFunction.SelectedObject = mx[mnum];
                            break;
                        }
                    }
                }

                GraphResultWindow.m_spuriousEmissionGraph.MarkerReadOut.FirstLineText.FormatedString = mx[mnum].FormattedValue;

                IAmplitudeParameterArray my = DataDictionary.SafeGet("MarkerYValue") as IAmplitudeParameterArray;
                TextDisplay line2Text = GraphResultWindow.m_spuriousEmissionGraph.MarkerReadOut.SecondLineText;
                IAmplitudeParameter amp = my[mnum];
                MarkerDepInfos.MarkerType type = ((SpuriousEmissionMeasurement)Measurement).MarkerDataHandler.GetMarkerType(mnum);
                line2Text.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(amp, type.Equals(MarkerDepInfos.MarkerType.Reference));
            }
            GraphResultWindow.m_spuriousEmissionGraph.Invalidate(false);
        }

		/// <summary>
		/// Returns 0 when "Frequency Offset" is absent or is not a frequency parameter, so marker
		/// positions are then used unshifted.
		/// </summary>
		private double GetFrequencyOffset()
		{
			IFrequencyParameter freqOffsetParam = DataDictionary["Frequency Offset"] as IFrequencyParameter;
			if (freqOffsetParam != null)
			{
				return freqOffsetParam.Value;
			}
			else
			return 0;
		}

		/// <summary>
		/// Responsible for rendering the result of the specified display number
		/// </summary>
		/// <param name="displayNumber"></param>
		/// <param name="resultRecords"></param>
		public void UpdateResults(int displayNumber, ArrayList resultRecords)
		{
			// Draws the graph for the given display number and hands the raw records to the text
			// table; the gate trace is redrawn only while gate view is on.
			if (m_isDisposed) throw new ObjectDisposedException("SpuriousEmissionMeasurementView");

			GraphResultWindow.DrawResults(displayNumber);
			TextMetricWindow.DrawResult(resultRecords);

			if (gateView != null && gateView.Value)
			{
				UpdateGateTrace();
			}
		}

		/// <summary>
		/// Spreads DataAmount points evenly over the sweep time, starting at GateViewStartTime. For
		/// example, a 1 ms sweep with 1001 points gives a 1 µs step, so the last point lands
		/// exactly at start + sweep time. Trace 1 carries the sync trace and is shown only when
		/// EnableUnseenTrace is set; it passes DataAmount as its valid-point count, while trace 0
		/// passes NumberOfValidPoints.
		/// </summary>
		private void UpdateGateTrace()
		{
			CommonGateControl.m_gateGraph.SweepTime = SpurMeasurement.ZeroSpanTrace.SweepTime;
			CommonGateControl.m_gateGraph.SelectedTraceData.Update(((IDoubleParameter)DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime")).Value, // xStart
																	SpurMeasurement.ZeroSpanTrace.SweepTime / (SpurMeasurement.ZeroSpanTrace.DataAmount - 1),		// xDelta
																	DataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>(SpuriousEmissionNameStrings.ZeroSpanTrace).Value,	// y
																	SpurMeasurement.ZeroSpanTrace.DataAmount,							// arraySize points
																	SpurMeasurement.ZeroSpanTrace.NumberOfValidPoints);					// validPoints ? not really!	

			// Update Unseen Trace
			if (SpurMeasurement.ZeroSpanTrace.EnableUnseenTrace)
			{
				CommonGateControl.m_gateGraph.Traces[1].On = true;
				CommonGateControl.m_gateGraph.Traces[1].Update( ((IDoubleParameter)DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime")).Value, // xStart
																SpurMeasurement.ZeroSpanTrace.SweepTime / (SpurMeasurement.ZeroSpanTrace.DataAmount - 1),					// xDelta
																DataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>(SpuriousEmissionNameStrings.ZeroSpanSyncTrace).Value,					// y
																SpurMeasurement.ZeroSpanTrace.DataAmount,										// arraySize points
																SpurMeasurement.ZeroSpanTrace.DataAmount);										// validPoints ? not really!
				
			}
			else
			{
				CommonGateControl.m_gateGraph.Traces[1].On = false;
			}
            CommonGateControl.m_gateGraph.Invalidate(false);
		}

		#endregion
		#endregion

		#region Public Properties

		/// <summary>
		/// Passes straight through to the text result control's default metrics.
		/// </summary>
		public MetricsDisplayBase LowerDefaultMetrics
		{
			set
			{
				TextMetricWindow.DefaultMetrics = value;
			}

			get
			{
				return TextMetricWindow.DefaultMetrics;
			}
		}

		/// <summary>
		/// Settable because Dispose sets it to null; other members read it without a null check, so
		/// it must be set while the view is live.
		/// </summary>
		public SpuriousEmissionGraphResultControl GraphResultWindow
		{
			get { return m_graphResultWindow; }
			set { m_graphResultWindow = value; }
		}

		/// <summary>
		/// Holds the same object as Measurement, cast to SpuriousEmissionMeasurement in the
		/// constructor; UpdateGateTrace reads the zero-span trace through it.
		/// </summary>
		public SpuriousEmissionMeasurement SpurMeasurement
		{
			get { return m_spurMeasurement; }
			set { m_spurMeasurement = value; }
		}

		public SpuriousEmissionTextResultControl TextMetricWindow
		{
			get { return m_textMetricWindow; }
			set { m_textMetricWindow = value; }
		}

		/// <summary>
		/// Created in Initialize whether or not gating is on, so toggling gate view never has to
		/// create it later.
		/// </summary>
		public CommonGateResultControl CommonGateControl
		{
			get { return m_commonGateControl; }
			set { m_commonGateControl = value; }
		}

		#endregion



    }
}
