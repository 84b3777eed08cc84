/*
 * Hosts the measurement's result views and its measurement bar, and routes the front-panel keys to
 * soft panels chosen by the current view. The two-argument constructor does the set-up in a fixed
 * order. First it reads parameters from the measurement's data dictionary. Then it builds the
 * measurement bar from those parameters, and then it creates the views and the graph table, which
 * need the views to exist. Parameter-change events are queued onto the UI thread with
 * SafeBeginInvoke. DrawResults holds the measurement's SyncRoot lock, draws only the active view,
 * and then clears the shared "IsResultsUpdated" flag that SwitchView sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
//  Namespaces, alphabetically
using Agilent.Physics;
using Keysight.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.ProgrammingInterface;
using Agilent.SA.ProgrammingInterface.Data;
using Agilent.SA.ProgrammingInterface.UI;
using Agilent.SA.Types;
using Agilent.SA.AppCommon.DspCommunication.RF;
using Agilent.SA.AppCommon.DspCommunication.PowerOn;
using Agilent.SA.AppCommon.DspCommunication;
using Agilent.SA.AppCommon.DspCommunication.Comm.Request;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Vsa.ResultsInterfaces;
using Agilent.Vsa.DataLib.Interop;
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	using SystemColors = System.Drawing.SystemColors;
	/// <summary>
	/// Windows Forms container for this measurement's views. It keeps the measurement bar cells,
	/// the active view and the soft-panel bindings in step with parameters held in the
	/// measurement's data dictionary.
	/// </summary>
	[DesignerCategory("")]
	public class T2EVMViewContainer : MeasurementViewContainer
	{
		//===================================================================
		// Handle global labels and other global APIs.  Don't add anything
		// else to this class (and no need to create a new one).
	
		private IContainer components;
		/// <summary>
		/// Set only by the two-argument constructor. The designer constructor leaves it null, which
		/// is why DrawResults checks it before locking.
		/// </summary>
		private T2EVMMeasurement m_ParentMeas;
        public T2EVMMeasurement ParentMeas { get { return m_ParentMeas; } }
        /// <summary>
        /// Raised at the end of every DrawResults pass, while the measurement's SyncRoot lock is
        /// still held, so handlers run inside that lock.
        /// </summary>
        public event EventHandler TraceRefreshed;
	    /// <summary>
	    /// Filled by CreateGraphTables with the graphs of the views passed to it. The constructor
	    /// passes only the polar view.
	    /// </summary>
	    private Agilent.SA.Graph.DisplayBase[] m_Graphs;
	    /// <summary>
	    /// The measurement's data dictionary. Every parameter in this class is found by a string
	    /// key, so a key here must match the name it was registered under exactly.
	    /// </summary>
	    private IDataDictionary m_data;
	    private System.Collections.Hashtable m_Platform;
	    /// <summary>
	    /// Created in InitializeMBandAF. Its cells A3, E2 and G2 are rewritten from the event
	    /// handlers, from Activate and from DrawResults.
	    /// </summary>
	    private DigitalVideoCommonMeasBar m_MeasurementBar;
	    /// <summary>
	    /// Built over the data dictionary and handed to the base class as its TerminationProvider.
	    /// </summary>
	    protected DVBTerminationProvider m_soAppsTerminationProvider;
	    /// <summary>
	    /// Builds only the designer components. None of the data, view or bar fields are set here,
	    /// so the other methods depend on the two-argument constructor having run.
	    /// </summary>
	    public T2EVMViewContainer() : base()
	    {
		    // This call is required by the Windows.Forms Designer.
		    InitializeComponent();
	    }

		/// <summary>
		/// Runs the set-up steps in dependency order. Each later step reads fields that an earlier
		/// step assigned.
		/// </summary>
		public T2EVMViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
		
		{
			// The cast throws if the measurement passed in is not a T2EVMMeasurement.
			m_ParentMeas = (T2EVMMeasurement)theMeas;
		    m_data = m_ParentMeas.DataDictionary;
		    m_Platform = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

			m_soAppsTerminationProvider = new DVBTerminationProvider(m_data);   //For Display Color
            // Assigned before the views are created, so the views are built after the base class
            // already has this provider.
            base.TerminationProvider = m_soAppsTerminationProvider;
		    // For display color initialization
            OfdmaColorUtilities color = new OfdmaColorUtilities();

			InitializeComponent();
		    // Must come before InitializeMBandAF, which reads m_EQState, m_T2Version and m_profile
		    // to fill the bar's first cell values.
		    InitializeDataObjects();
		    InitializeMBandAF();
		    CreateSoftPanels();
		    SetupSoftPanelHelpContext();
		    // Must come before CreateGraphTables and the marker handler, because both use the view
		    // fields that CreateViews assigns.
		    CreateViews();
		    // Only the polar view's graphs go into m_Graphs. The other views are not part of this
		    // table.
		    CreateGraphTables(new IGraphContainer[] { m_PolarView });
            // Created last. ProcessMarkerKey and ProcessPeakSearchKey call it, so those keys
            // depend on this line having run.
            m_markerUiHandler = new MarkerUIHandler(m_data, this, m_ParentMeas.MarkerDataHandler);
		}
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "T2EVMViewContainer";
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			// Designer components are released only on an explicit dispose. The base class is
			// always called last, on both paths.
			if ( disposing )
			{
				if ( components != null )
				{   
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Binds the parameter fields by key. The profile uses the indexer with "as", so it is null
        /// when the stored object is not an IEnumParameter. The graticule subscription is skipped
        /// when that parameter is absent.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewType = m_data.SafeGet<IEnumParameter>("DispViewType");
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_SystemGraticuleOn = m_data.SafeGet<IBooleanParameter>("GraticuleState");
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_EnforceAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_EQState = m_data.SafeGet<IBooleanParameter>("BlindEqualizationFlag");
            m_radioStd = m_data.SafeGet<IEnumParameter>("Radio Std");
            m_T2Version = m_data.SafeGet<IEnumParameter>("Version");
            m_profile = m_data["T2Profile"] as IEnumParameter;

            // Every change to the view type goes through ViewSwitch_ValueChanged and then
            // SwitchView. This includes changes made from outside this container.
            EventConnectionManager.Add(m_ViewType, ViewSwitch_ValueChanged);
            if (m_SystemGraticuleOn != null)
            {
                EventConnectionManager.Add(m_SystemGraticuleOn, UpdateGraticuleState);
            }
        }
        /// <summary>
        /// Queues a UI-thread update of cell A3. It shows "EQ" when the flag is true and is blank
        /// otherwise or when the parameter is missing. It is also called directly, with no real
        /// event, at set-up and in Activate, to resync the cell.
        /// </summary>
        public void OnEQState_ValueChanged(object sender, EventArgs e)
        {            
            this.SafeBeginInvoke(delegate 
            {
                if (m_EQState != null)
                {
                    if (m_EQState.Value == true)
                    {
                        m_MeasurementBar.CellA3 = "EQ";
                    }
                    else
                    {
                        m_MeasurementBar.CellA3 = "";
                    }
                }
                else
                {
                    m_MeasurementBar.CellA3 = string.Empty;
                }


                return;
            });
        }
        /// <summary>
        /// Queued onto the UI thread. Cell G2 shows a profile only when the version is ATSC3 and a
        /// profile parameter exists. For example, ATSC3 with Base gives "Profile: Base", and ATSC3
        /// with any other profile value gives "Profile: Lite". Every other case blanks the cell.
        /// </summary>
        public void OnProfile_ValueChanged(object sender, EventArgs e) 
        {
            this.SafeBeginInvoke(delegate
            {
                if (m_T2Version.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.ATSC3) && m_profile != null)
                {
                    if (m_profile.Value.Equals(enumProfile.Base))
                    {
                        m_MeasurementBar.CellG2 = "Profile: Base";
                    }
                    else
                    {
                        m_MeasurementBar.CellG2 = "Profile: Lite";
                    }
                }
                else
                {
                    m_MeasurementBar.CellG2 = string.Empty;
                }
                return;
            });
            
        }
        /// <summary>
        /// Builds the measurement bar, fills its cells once synchronously, subscribes to the
        /// parameters that change them, and installs it as this container's MeasurementBar. It
        /// finishes by pointing the active function at the center frequency.
        /// </summary>
        private void InitializeMBandAF()
        {
            // The boolean arguments are passed through to DigitalVideoCommonMeasBar as they stand.
            m_MeasurementBar = new DigitalVideoCommonMeasBar(m_ParentMeas, "DVB", true, false, true, false, true, false);
            m_MeasurementBar.BackColor = SystemColors.Control;
            m_MeasurementBar.Dock = DockStyle.Top;
            m_MeasurementBar.Location = new Point(0, 0);
            m_MeasurementBar.Name = "DigitalVideoMeasBar";
            

            // decorate the measurement bar
            if (m_EQState != null)
            {
                // Same rule as OnEQState_ValueChanged, applied at once because that handler only
                // queues its update.
                if (m_EQState.Value == true)
                {
                    m_MeasurementBar.CellA3 = "EQ";
                }
                else
                {
                    m_MeasurementBar.CellA3 = "";
                }
            }
            else
            {
                m_MeasurementBar.CellA3 = string.Empty;
            }
            // Subscribes first and then fires the handler once, so the cell also catches up with a
            // value that changed between the synchronous fill above and the subscription.
            if(m_EQState != null)
            {
                EventConnectionManager.Add(m_EQState,OnEQState_ValueChanged);
                OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
            }

            // Initial G2 text, using the same version and profile rule as OnProfile_ValueChanged.
            if (m_T2Version.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.ATSC3) && m_profile != null)
            {
                if (m_profile.Value.Equals(enumProfile.Base))
                {
                    m_MeasurementBar.CellG2 = "Profile: Base";
                }
                else
                {
                    m_MeasurementBar.CellG2 = "Profile: Lite";
                }
            }
            else
            {
                m_MeasurementBar.CellA3 = string.Empty;
            }
            if (m_T2Version != null)
            {
                // A version change and a profile change both lead to OnProfile_ValueChanged,
                // because the G2 text depends on both values.
                EventConnectionManager.Add(m_T2Version, OnProfile_ValueChanged);
                OnEQState_ValueChanged(m_T2Version, EventArgs.Empty);
            }
            if (m_profile != null)
            {
                EventConnectionManager.Add(m_profile, OnProfile_ValueChanged);
                OnEQState_ValueChanged(m_profile, EventArgs.Empty);
            }
        
            // add measbar to multiple-view page
            Controls.Add(m_MeasurementBar);

            // initializes and connects up the value changed event handler to the
            // appropriate data objects so that if a change occurs, the controls
            // that may be visible are updated
             m_MeasurementBar.InitializeValueChangedEvents(EventConnectionManager);

            // refresh the measurement bar;
            MeasurementBar = m_MeasurementBar;

            // Refresh current associations
            UpdateAssociations();

            // start with the focus on the center frequency
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
      }
        #region Overriding methods
        /// <summary>
        /// Re-applies the EQ cell each time the container is activated, in case the flag changed
        /// while the container was inactive.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
        }
        #endregion

        private void CreateSoftPanels()
        {
            // The default soft panel is the frequency panel, the same one ProcessFrequencyKey
            // opens.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        private void SetupSoftPanelHelpContext()
        {
        }

        /// <summary>
        /// Creates the ten views and registers each with AddView, then watches "PeakTableOn" and
        /// starts on the polar view. The L1 signalling, MER vs. PLP and BER views get only the
        /// measurement, while the others also get this container.
        /// </summary>
        private void CreateViews()
        {
            m_PolarView = new PolarView(m_ParentMeas, this);
            m_PolarView.ViewName = "Polar View";
            m_PolarView.Dock = DockStyle.Fill;
            AddView(m_PolarView);

            m_QuadView = new QuadView(m_ParentMeas, this);
            m_QuadView.ViewName = "Quad View";
            m_QuadView.Dock = DockStyle.Fill;
            AddView(m_QuadView);

            m_FreqResponseView = new ChannelFreqResponseView(m_ParentMeas, this);
            m_FreqResponseView.ViewName = "Freq Response";
            m_FreqResponseView.Dock = DockStyle.Fill;
            AddView(m_FreqResponseView);

            m_ImpulseRespView = new ChannelImpulseRespView(m_ParentMeas, this);
            m_ImpulseRespView.ViewName = "Impulse Response";
            m_ImpulseRespView.Dock = DockStyle.Fill;
            AddView(m_ImpulseRespView);

            m_L1SignallingView = new L1SignallingView(m_ParentMeas);
            m_L1SignallingView.ViewName = "L1 Signalling";
            m_L1SignallingView.Dock = DockStyle.Fill;
            AddView(m_L1SignallingView);

            m_MERvsTimeView = new MERvsTimeView(m_ParentMeas, this);
            m_MERvsTimeView.ViewName = "MER vs Time";
            m_MERvsTimeView.Dock = DockStyle.Fill;
            AddView(m_MERvsTimeView);

            m_MERvsPLPView = new MERvsPLPView(m_ParentMeas);
            m_MERvsPLPView.ViewName = "MER vs. PLP";
            m_MERvsPLPView.Dock = DockStyle.Fill;
            AddView(m_MERvsPLPView);

            m_NumericResultView = new NumericResultView(m_ParentMeas, this);
            m_NumericResultView.ViewName = "Result Metircs";
            m_NumericResultView.Dock = DockStyle.Fill;
            AddView(m_NumericResultView);

            m_BERResultView = new BERResultView(m_ParentMeas);
            m_BERResultView.ViewName = "BER Results";
            m_BERResultView.Dock = DockStyle.Fill;
            AddView(m_BERResultView);

            // Unlike the other views it is not docked to fill. It is shown in place of the
            // impulse-response view when the peak table is on.
            m_PeakTableView = new PeakTableView(m_ParentMeas, this);
            m_PeakTableView.ViewName = "Peak Table";
            AddView(m_PeakTableView);

            // Looked up through the base-class dictionary field, _dataDictionary, not through
            // m_data.
            IBooleanParameter peakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            EventConnectionManager.Add(peakTableOn, PeakTableOnOffChanged);

            // The polar view is both the first active view and the default. It matches the
            // fallback branch in SwitchView.
            ActiveView(m_PolarView);
            DefaultView = m_PolarView;
        }

        /// <summary>
        /// Parameter events may arrive off the UI thread, so the view change is queued onto it.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                SwitchView();
                return;
            });
        }

        /// <summary>
        /// Activates the view that matches the view-type parameter. It sets "IsResultsUpdated" so
        /// that the next DrawResults redraws the newly shown view. Entering the MER-vs-time or BER
        /// view switches its background process on. That process is switched off on leaving only if
        /// this method switched it on.
        /// </summary>
        private void SwitchView()
        {
            IBooleanParameter resultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
            resultsUpdated.Value = true;
            IBooleanParameter merVsTimeState = m_data.SafeGet<IBooleanParameter>("MERvsTimeState");
            IBooleanParameter merMonitorAutoStart = m_data.SafeGet<IBooleanParameter>("MERMonitorAutoStart");
            IBooleanParameter decodingState = m_data.SafeGet<IBooleanParameter>("DecodingState");
            IBooleanParameter decodingAutoStart = m_data.SafeGet<IBooleanParameter>("DecodingStateAutoStart");

            // Compares against PreviousValue, meaning the view being left. For example, if
            // MERvsTime started the monitor and the user now picks Polar, both flags are cleared.
            // If the user started the monitor before entering the view, the auto-start flag was
            // never set and the monitor keeps running.
            if (merMonitorAutoStart.Value && m_ViewType.PreviousValue.Equals(ViewType.MERvsTime))
            {
                merVsTimeState.Value = false;
                merMonitorAutoStart.Value = false;
            }
            // Same rule for decoding when leaving the BER view, guarded by the
            // "DecodingStateAutoStart" flag.
            if (decodingAutoStart.Value && m_ViewType.PreviousValue.Equals(ViewType.BER_Measurement))
            {
                decodingState.Value = false;
                decodingAutoStart.Value = false;
            }

            switch (m_ViewType.Value)
            {
                case ViewType.PolarDiagram:
                    ActiveView(m_PolarView);
                    break;
                case ViewType.QuadDiagram:
                    ActiveView(m_QuadView);
                    break;
                case ViewType.FreqRespose:
                    ActiveView(m_FreqResponseView);
                    break;
                case ViewType.ImpulseResponse:
                    // When the peak table is on, the impulse-response slot shows the peak table.
                    // ActiveView runs now, and the queued SwitchToView runs after it.
                    if (_dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value)
                    {
                        SwitchToViewHandler(m_PeakTableView);
                        ActiveView(m_PeakTableView);
                    }
                    else
                    {
                        ActiveView(m_ImpulseRespView);
                    }
                    break;
                case ViewType.L1SignallingView:
                    ActiveView(m_L1SignallingView);
                    break;
                case ViewType.MERvsTime:
                    // Only an idle monitor is started here and marked as auto-started. A monitor
                    // that is already running is left unmarked.
                    if (!merVsTimeState.Value)
                    {
                        merVsTimeState.Value = true;
                        merMonitorAutoStart.Value = true;
                    }
                    ActiveView(m_MERvsTimeView);
                    break;
                case ViewType.MERvsPLP:
                    ActiveView(m_MERvsPLPView);
                    break;
                case ViewType.MER_Measurement:
                    ActiveView(m_NumericResultView);
                    break;
                case ViewType.BER_Measurement:
                    // Same rule for decoding. Only decoding started here is marked, so leaving the
                    // view stops only that.
                    if (!decodingState.Value)
                    {
                        decodingState.Value = true;
                        decodingAutoStart.Value = true;
                    }
                    ActiveView(m_BERResultView);
                    break;
                // Any view type not listed above shows the polar view.
                default:
                    ActiveView(m_PolarView);
                    break;
            }
        }

		protected override void ProcessFrequencyKey()
		{
            // The same panel type as DefaultPanel, activated without extra arguments.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
		}
		protected override void ProcessSpanKey()
		{
            // Help context id passed to the X-scale panel along with OnSpanPressed. The panel
            // calls that callback with itself as the sender, and the callback binds the panel's
            // buttons to the parameters of the current view.
            int iHelpContextId = 41485;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                        new object[] { new EventHandler(OnSpanPressed), iHelpContextId }));
		}

        /// <summary>
        /// Opens the Y-scale soft panel for the current view, or an empty panel where no Y-scale
        /// applies. eventArg is 0 unless the focused window changes it. The Quad MER-vs-subcarrier
        /// window gives 1, and the frequency-response amplitude, phase and group-delay windows give
        /// 3, 4 and 5.
        /// </summary>
        protected override void ProcessAmplitudeKey()
		{
            int iHelpContextId = 41401;
            int eventArg = 0;
            switch (m_ViewType.Value)
            {
                case ViewType.QuadDiagram:
                    if (m_QuadView.WindowFocus == QuadWindowTypeEnum.MERvsSubcarrierQuadogram)
                    {
                        eventArg = 1;
                    }
                    break;
                case ViewType.FreqRespose:
                    switch (m_FreqResponseView.WindowFocus)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmplitudeVsSubcarrier:
                            eventArg = 3;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarrier:
                            eventArg = 4;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelayVsSubcarrier:
                            eventArg = 5;
                            break;
                    }

                    break;
                default: break;
            
            }
            // The argument order, with the callback first, then two nulls, then the help id and
            // eventArg, is what the YScalePanelInfo activation receives. Do not reorder it.
            object [] soargs = {new EventHandler(OnAmplitudePressed),
                        null,
                        null,
                        iHelpContextId,
                        eventArg};

            // The L1 signalling view and any view type not listed fall to the empty panel. In the
            // Quad view, only the result-summary window gets the empty panel.
            switch(m_ViewType.Value)
            {
                case ViewType.PolarDiagram:
                case ViewType.FreqRespose:
                case ViewType.ImpulseResponse:
                case ViewType.MERvsTime:
                case ViewType.MERvsPLP:
                case ViewType.BER_Measurement:
                case ViewType.MER_Measurement:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), soargs));
                    break;
                case ViewType.QuadDiagram:
                    QuadWindowTypeEnum window = m_QuadView.WindowFocus;
                    if (window == QuadWindowTypeEnum.ResultSummaryQuadogram)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty),
                            new object[] { iHelpContextId }));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), soargs));
                    }
                    break;
                default:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty),
                        new object[] { iHelpContextId }));
                    break;
            }

		}
        protected override void ProcessBWKey()
        {
            // Lets the base class handle the key first, then replaces the context with a blank
            // panel titled with the bandwidth resource string.
            base.ProcessBWKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo),
                                                new object[] { SoftpanelResources.BandWidth,
                                                41427 }));
        }
        protected override void ProcessViewDisplayKey()
        {
            // Passes this container and three of its views, so the panel can act on them directly.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(T2EVMViewDisplayPanelInfo),
                                                    new object[] { this,m_QuadView, m_L1SignallingView, m_MERvsPLPView }));
        }
         protected override void ProcessTraceKey()
        {
            // Only the frequency-response view gets a trace/detector panel. Every other view gets
            // a blank panel with the trace/detector title.
            switch(m_ViewType.Value)
            {
                case ViewType.FreqRespose:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo),
                                                        new object[] { "DVB-T2", m_ParentMeas }));
                    break;
                default:
                     PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo),
                           new object[] { SoftpanelResources.TraceDetector,41511 }));
                    break;
            }
        }
         protected override void ProcessMarkerKey()
        {
            // Marker keys are handled by the MarkerUIHandler created at the end of the
            // constructor.
            m_markerUiHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerUiHandler.PeakSearchHKeyPressed();
        }
        protected override void ProcessNextMarkerKey()
        {
            // A blank panel titled with the "Marker To" resource. No marker-to functions are
            // offered here.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo),
                                                new object[] { SoftpanelResources.MarkerTo,
                                                41436 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            // A blank panel titled with the marker-function resource.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo),
                                                new object[] { SoftpanelResources.MarkerFunction,
                                                41435 }));
        }
        protected override void ProcessMeasSetupKey()
        {
            // Setup panel bound to the parent measurement.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMMeasSetupPanelInfo),
                                                new object[] { m_ParentMeas }));
        }
        protected override void ProcessTriggerKey()
        {
            // Trigger panel bound to the data dictionary, with the extra flag passed as true.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] {m_data, true }));

        }
        protected override void ProcessSweepKey()
        {
            // The sweep panel receives the dictionary and the key of the pause parameter, so it
            // reads and writes "m_isPausing" itself. The two integers are passed through
            // unchanged.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo),
                                                new object[] { _dataDictionary, "m_isPausing", 3273, 3290}));
        }

        /// <summary>
        /// The base class moves the window focus first, so the WindowFocus values read afterward
        /// belong to the newly focused window. If a Y-scale or X-scale panel is showing, it is
        /// reopened so that its buttons bind to the new window's parameters.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            
            switch (m_ViewType.Value)
            {
                case ViewType.QuadDiagram:
                    // Mirrors the Quad view's focused window into the dictionary, where other code
                    // can read it by the "WindowFocus_IQ" key.
                    m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value = m_QuadView.WindowFocus;
                    break;
                case ViewType.FreqRespose:
                    m_data.SafeGet<IEnumParameter>("WindowFocus_FR").Value = m_FreqResponseView.WindowFocus;
                    break;
                default:
                    break;

            }
            // The "as" cast yields null when the current context is not a CommonSoftPanel, and
            // then neither reopen branch runs.
            CommonSoftPanel panel = PanelBase.CurrentContext as CommonSoftPanel;
            if(panel != null && panel.CurrentSoftPanelInfo!=null)
            {
                if(panel.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo))||
                    panel.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo_empty)))
                {
                    ProcessAmplitudeKey();
                }
            }
            if(panel != null && panel.CurrentSoftPanelInfo!=null && panel.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo)))
            {
                ProcessSpanKey();
            }
            
        }

        #region SoftPanel for YScale
        /// <summary>
        /// Callback from YScalePanelInfo, with the panel as sender. It points the panel's reference
        /// value, scale/div, reference position and auto-scale buttons at the parameters of the
        /// focused window, and sets their help ids. Views and windows not handled here leave the
        /// buttons as they were.
        /// </summary>
        void OnAmplitudePressed(object sender, EventArgs e)
        {
            YScalePanelInfo panelInfo = sender as YScalePanelInfo;

            switch (m_ViewType.Value)
            {
                case ViewType.QuadDiagram:
                    if (panelInfo != null)
                        if (m_QuadView.WindowFocus == QuadWindowTypeEnum.MERvsSubcarrierQuadogram)
                        {
                            // Only the reference value and scale/div follow the Y scale type. A
                            // log scale binds the log MER keys and any other scale binds the
                            // linear EVM keys.
                            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                            {
                                panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                            }
                            else
                            {
                                panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                            }
                            // Reference position and auto-scale use the same log-named keys
                            // whatever the scale type.
                            panelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                            panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
                            panelInfo.YScaleRefValueButton.HelpContext = 41402;
                            panelInfo.YScaleDivButton.HelpContext = 41408;
                            panelInfo.YScaleRefPosButton.HelpContext = 41415;
                            panelInfo.AutoScalingButton.HelpContext = 41421;
                        }
                    break;
                case ViewType.FreqRespose:
                    // Each frequency-response window has its own parameter set. For example, with
                    // phase focused the buttons bind the "...LinPhaseVsSubcarr" parameters and get
                    // help ids 41404, 41410, 41417 and 41423.
                    if (panelInfo != null)
                        switch (m_FreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmplitudeVsSubcarrier:
                                panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                panelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                                panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
                                panelInfo.YScaleRefValueButton.HelpContext = 41403;
                                panelInfo.YScaleDivButton.HelpContext = 41409;
                                panelInfo.YScaleRefPosButton.HelpContext = 41416;
                                panelInfo.AutoScalingButton.HelpContext = 41422;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarrier:
                                panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                                panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                                panelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                                panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
                                panelInfo.YScaleRefValueButton.HelpContext = 41404;
                                panelInfo.YScaleDivButton.HelpContext = 41410;
                                panelInfo.YScaleRefPosButton.HelpContext = 41417;
                                panelInfo.AutoScalingButton.HelpContext = 41423;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelayVsSubcarrier:
                                panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                                panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                                panelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                                panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                                panelInfo.YScaleRefValueButton.HelpContext = 41405;
                                panelInfo.YScaleDivButton.HelpContext = 41411;
                                panelInfo.YScaleRefPosButton.HelpContext = 41418;
                                panelInfo.AutoScalingButton.HelpContext = 41424;
                                break;
                        }
                    break;

                case ViewType.ImpulseResponse:
                    if (panelInfo != null)
                    {
                        // The impulse response has a single window, so no window-focus check is
                        // needed.
                        panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                        panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                        panelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                        panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
                        panelInfo.YScaleRefValueButton.HelpContext = 41406;
                        panelInfo.YScaleDivButton.HelpContext = 41412;
                        panelInfo.YScaleRefPosButton.HelpContext = 41419;
                        panelInfo.AutoScalingButton.HelpContext = 41425;
                    }
                    break;
                case ViewType.MERvsTime:
                    if (panelInfo != null)
                    {
                        panelInfo.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
                        panelInfo.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
                        panelInfo.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
                        panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
                        panelInfo.YScaleRefValueButton.HelpContext = 41407;
                        panelInfo.YScaleDivButton.HelpContext = 41413;
                        panelInfo.YScaleRefPosButton.HelpContext = 41420;
                        panelInfo.AutoScalingButton.HelpContext = 41426;
                    }
                    break;
                default: break;
            }
        }
                
        #endregion


        #region SoftPanle for XScale
        /// <summary>
        /// Callback from XScalePanelInfo, with the panel as sender. It mirrors OnAmplitudePressed
        /// for the X axis, binding the buttons by the current view and focused window. Unhandled
        /// views leave the buttons unchanged.
        /// </summary>
        void OnSpanPressed(object sender, EventArgs e)
        {
            XScalePanelInfo panelInfo = sender as XScalePanelInfo;

            switch (m_ViewType.Value)
            {
                case ViewType.QuadDiagram:
                    if (panelInfo != null)
                        if (m_QuadView.WindowFocus == QuadWindowTypeEnum.MERvsSubcarrierQuadogram)
                        {
                            // A subcarrier axis binds double parameters, and otherwise frequency
                            // parameters are bound. Reference position and auto-scale are shared
                            // by both.
                            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
                            {
                                panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                                panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                            }
                            else     //XScaleType.Frequency
                            {
                                panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                                panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                            }
                            panelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                            panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
                            panelInfo.XScaleRefValueButton.HelpContext = 41486;
                            panelInfo.XScaleDivButton.HelpContext = 41492;
                            panelInfo.XScaleRefPosButton.HelpContext = 41498;
                            panelInfo.AutoScalingButton.HelpContext = 41504;
                        }
                    break;
                case ViewType.FreqRespose:
                    // One parameter set per frequency-response window, chosen the same way as on
                    // the Y axis.
                    if (panelInfo != null)
                        switch (m_FreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmplitudeVsSubcarrier:
                                panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                                panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                                panelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                                panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
                                panelInfo.XScaleRefValueButton.HelpContext = 41487;
                                panelInfo.XScaleDivButton.HelpContext = 41493;
                                panelInfo.XScaleRefPosButton.HelpContext = 41499;
                                panelInfo.AutoScalingButton.HelpContext = 41505;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarrier:
                                panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                                panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                                panelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                                panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                                panelInfo.XScaleRefValueButton.HelpContext = 41488;
                                panelInfo.XScaleDivButton.HelpContext = 41494;
                                panelInfo.XScaleRefPosButton.HelpContext = 41500;
                                panelInfo.AutoScalingButton.HelpContext = 41506;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelayVsSubcarrier:
                                panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                                panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                                panelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                                panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                                panelInfo.XScaleRefValueButton.HelpContext = 41489;
                                panelInfo.XScaleDivButton.HelpContext = 41495;
                                panelInfo.XScaleRefPosButton.HelpContext = 41501;
                                panelInfo.AutoScalingButton.HelpContext = 41507;
                                break;
                        }
                    break;
                case ViewType.ImpulseResponse:
                    if (panelInfo != null)
                    {
                        // A time axis binds time parameters, and otherwise the distance double
                        // parameters are bound. Reference position and auto-scale use the
                        // "AmpVsTime" keys in both cases.
                        if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {
                            panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<ITimeParameter>("XRefValueAmpVsTime");
                            panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<ITimeParameter>("XScaleDivAmpVsTime");
                        }
                        else     //XScaleType.Distance
                        {
                            panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                            panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                        }
                        panelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                        panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
                        panelInfo.XScaleRefValueButton.HelpContext = 41490;
                        panelInfo.XScaleDivButton.HelpContext = 41496;
                        panelInfo.XScaleRefPosButton.HelpContext = 41502;
                        panelInfo.AutoScalingButton.HelpContext = 41508;
                    }
                    break;
                case ViewType.MERvsTime:
                    if (panelInfo != null)
                    {
                        // MER vs time has a single X-axis parameter set.
                        panelInfo.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
                        panelInfo.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
                        panelInfo.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
                        panelInfo.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
                        panelInfo.XScaleRefValueButton.HelpContext = 41491;
                        panelInfo.XScaleDivButton.HelpContext = 41497;
                        panelInfo.XScaleRefPosButton.HelpContext = 41503;
                        panelInfo.AutoScalingButton.HelpContext = 41509;
                    }
                    break;
                default: break;
            }
        }
  
        #endregion

        #region Peak Table related
        /// <summary>
        /// Queued onto the UI thread and acts only while the impulse-response view is selected.
        /// ActiveView is called at once there, while SwitchToView is queued again and so runs after it.
        /// </summary>
        private void PeakTableOnOffChanged(object sender, EventArgs e)
        {
            // The view type is checked on the calling thread before anything is queued. A toggle
            // made while another view is showing is applied later by SwitchView, which reads
            // "PeakTableOn" itself when the impulse-response view is chosen.
            if (!m_ViewType.Value.Equals(ViewType.ImpulseResponse))
                return;
            this.SafeBeginInvoke(delegate
            {
                IBooleanParameter peakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
                if (peakTableOn.Value)
                {
                    SwitchToViewHandler(m_PeakTableView);
                    ActiveView(m_PeakTableView);
                }
                else
                {
                    ActiveView(m_ImpulseRespView);
                }
            });
        }
        protected delegate void SwitchViewDelegate(PeakTableView candidateView);

        /// <summary>
        /// Queues SwitchToView behind whatever the UI thread is doing now. That is why a caller's
        /// ActiveView, which runs at once, comes before it.
        /// </summary>
        protected void SwitchToViewHandler(PeakTableView candidateView)
        {
            this.SafeBeginInvoke(delegate()
            {
                SwitchToView(candidateView);
            });
        }

        /// <summary>
        /// Queues SwitchFromViewOff, which does nothing in this class and is there for derived
        /// classes to override.
        /// </summary>
        protected void SwitchFromViewOffHandler(PeakTableView candidateView)
        {
            this.SafeBeginInvoke(delegate()
            {
                SwitchFromViewOff(candidateView);
            });
        }

        /// <summary>
        /// Adds the peak table's data display and then makes this container its active parent, in
        /// that order.
        /// </summary>
        protected virtual void SwitchToView(PeakTableView candidateView)
        {
            candidateView.AddDataDisplay();

            candidateView.SetActiveView(this);
        }
        protected virtual void SwitchFromViewOff(PeakTableView candidateView)
        {
        }
        /// <summary>
        /// Queued onto the UI thread. It copies the system graticule state into this measurement's
        /// graticule parameter, so the EVM graticule follows the system setting. It is subscribed
        /// only when the system parameter exists.
        /// </summary>
        void UpdateGraticuleState(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                m_GraticuleOn.Value = m_SystemGraticuleOn.Value;
                return;
            });
        }

        /// <summary>
        /// Refreshes the bar cells and then, under the measurement's SyncRoot, draws only the
        /// active view. The Quad view is redrawn on every call, while the others redraw only when
        /// "IsResultsUpdated" is set. The flag is then cleared and TraceRefreshed is raised, all
        /// inside the lock.
        /// </summary>
        protected override void DrawResults()
        {
			if (m_EQState != null)
			{
				if (m_EQState.Value == true)
				{
					m_MeasurementBar.CellA3 = "EQ";
				}
				else
				{
					m_MeasurementBar.CellA3 = "";
				}
			}
			else
			{
				m_MeasurementBar.CellA3 = string.Empty;
			}


			if (m_radioStd != null)
            {
                // Cell E2 is the radio-standard prefix followed by the enum value's ToString text.
                m_MeasurementBar.CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
            }
            else
            {
                m_MeasurementBar.CellE2 = string.Empty;
            }
  
            T2EVMMeasurement theMeas = m_ParentMeas;
            if (theMeas != null)
            {
                // Drawing and clearing the flag happen under the measurement's lock, so other code
                // that holds the same lock sees them together.
                lock (theMeas.SyncRoot)
                {
                    IBooleanParameter resultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
                    switch (m_ViewType.Value)
                    {
                        default:
                        // Listed together with default, so an unrecognised view type draws the
                        // polar view under the same flag check.
                        case ViewType.PolarDiagram:
                            if (resultsUpdated.Value)
                            {
                                m_PolarView.DrawResults();
                            }
                            break;
                        case ViewType.QuadDiagram:
                            // No flag check here, so the Quad view repaints on every DrawResults
                            // call.
                            m_QuadView.DrawResults();
                            break;
                        case ViewType.FreqRespose:
                            if (resultsUpdated.Value)
                            {
                                m_FreqResponseView.DrawResults();
                            }
                            break;
                        case ViewType.ImpulseResponse:
                            if (resultsUpdated.Value)
                            {
                                // The "PeakTableOn" choice is read again on each draw, so the
                                // drawn view matches the current setting.
                                bool peakTableVisible = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn").Value;
                                if (!peakTableVisible)
                                    m_ImpulseRespView.DrawResults();
                                else
                                {
                                    m_PeakTableView.DrawResults();

                                    // After the data is drawn, the paint handler is invoked
                                    // directly, with this container as sender and null event
                                    // arguments.
                                    m_PeakTableView.RefreshPaintHandler(this, null);
                                }
                            }
                            break;
                        case ViewType.L1SignallingView:
                            if (resultsUpdated.Value)
                            {
                                m_L1SignallingView.DrawResults();
                            }
                            break;
                        case ViewType.MERvsTime:
                            if (resultsUpdated.Value)
                            {
                                m_MERvsTimeView.DrawResults();
                            }
                            break;
                        case ViewType.MERvsPLP:
                            if (resultsUpdated.Value)
                            {
                                m_MERvsPLPView.DrawResults();
                            }
                            break;
                        case ViewType.MER_Measurement:
                            if (resultsUpdated.Value)
                            {
                                m_NumericResultView.DrawResults();
                            }
                            break;
                        case ViewType.BER_Measurement:
                            if (resultsUpdated.Value)
                            {
                                m_BERResultView.DrawResults();
                            }
                            break;
                    }
                    // Cleared after any drawing. The next call redraws flag-gated views only after
                    // something, such as SwitchView, sets the flag again.
                    resultsUpdated.Value = false;
                    if (TraceRefreshed != null)
                        TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }
		/// <summary>
		/// Hiding the container releases view resources. Showing it again does not re-create them
		/// here.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if ( !Visible )
				ReleaseResources();
		}

		/// <summary>
		/// Release resources used by some views in this measurement
		/// </summary>
		private void ReleaseResources()
		{
			// Only five views are released: polar, quad, frequency response, impulse response and
			// MER vs time. The others keep their resources.
			m_PolarView.ReleaseResources();
			m_QuadView.ReleaseResources();
			m_FreqResponseView.ReleaseResources();
            m_ImpulseRespView.ReleaseResources();
            m_MERvsTimeView.ReleaseResources();
		}
        #endregion

		#region Graph initialization
		/// <summary>
		/// Collects the Graphs of every given view into one typed DisplayBase array. An empty views
		/// array gives an empty array, and ToArray throws if any graph is not a DisplayBase.
		/// </summary>
		private void CreateGraphTables(IGraphContainer[] views)
        {
            //get all the graphs from each of the views
        	ArrayList Grafs = new ArrayList();

            for (int i = 0; i < views.Length; ++i)
            {
                Grafs.AddRange(views[i].Graphs);
            }	

            m_Graphs = (Agilent.SA.Graph.DisplayBase[])Grafs.ToArray(typeof(Agilent.SA.Graph.DisplayBase));
        }
        #endregion

        #region Helper properties
        /// <summary>
        /// Returns the current view type
        /// </summary>
        public IEnumParameter ViewTypeValue
        {
            // Returns the parameter object, not its current value. Read Value for the view type.
            get
            {
                return m_ViewType;
            }
        }
        /// <summary>
        /// Returns PolarView
        /// </summary>
        public PolarView IqMeasuredPolarView
        {
            get
            {
                // Same field as the polar view created in CreateViews. It is null until
                // CreateViews has run, as are the other view properties.
                return m_PolarView;
            }
        }
        /// <summary>
        /// Returns QuadView
        /// </summary>
        public QuadView QuadView
        {
            get
            {
                return m_QuadView;
            }
        }
        /// <summary>
        /// Returns ChannelFreqResponse
        /// </summary>
        public ChannelFreqResponseView ChannelFreqResponseView
        {
            get
            {
                return m_FreqResponseView;
            }
        }
        /// <summary>
        /// Returns ChannelImpulseResp
        /// </summary>
        public ChannelImpulseRespView ChannelImpulseRespView
        {
            get
            {
                return m_ImpulseRespView;
            }
        }
        /// <summary>
        /// Returns ChannelL1SignallingView
        /// </summary>
        public L1SignallingView L1SignallingView
        {
            get
            {
                return m_L1SignallingView;
            }
        }
        /// <summary>
        /// Returns MERvsPLPView
        /// </summary>
        public MERvsPLPView MERvsPLPView
        {
            get
            {
                return m_MERvsPLPView;
            }
        }
        /// <summary>
        /// Returns NumericResultView
        /// </summary>
        public NumericResultView NumericResultView
        {
            get
            {
                return m_NumericResultView;
            }
        }

        /// <summary>
        /// Returns PeakTableView
        /// </summary>
        public PeakTableView PeakTableView
        {
            get
            {
                return m_PeakTableView;
            }
        }

        /// <summary>
        /// Returns MERvsTimeView
        /// </summary>
        public MERvsTimeView MERvsTimeView
        {
            get
            {
                return m_MERvsTimeView;
            }
        }
        /// <summary>
        /// Returns BERResultView
        /// </summary>
        public BERResultView BERResultView
        {
            get
            {
                return m_BERResultView;
            }
        }

        #endregion

		#region Variable declarations
        /// <summary>
        /// The sweep panel works on this parameter through its "m_isPausing" key, not through this
        /// field.
        /// </summary>
        IBooleanParameter m_isPausing;

        /// <summary>
        /// Drives SwitchView, DrawResults and every key handler that branches on the view. It stays
        /// null until InitializeDataObjects runs.
        /// </summary>
        IEnumParameter m_ViewType = null;

        // handles mainly global aspects such as the graticule, global labels, 
        // and the pause/unpause.  It should not be necessary to add anything to it.
        // You can probably leave it alone.
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// May be null when the dictionary has no "GraticuleState", in which case the graticule
        /// sync is never subscribed.
        /// </summary>
        protected IBooleanParameter m_SystemGraticuleOn;
        private IBooleanParameter m_EnforceAtten;
        private IFrequencyParameter m_centerFrequency;

        /// <summary>
        /// May be null. Every cell A3 update writes an empty string in that case.
        /// </summary>
        private IBooleanParameter m_EQState;
        /// <summary>
        /// May be null, in which case cell E2 is cleared on each draw.
        /// </summary>
        private IEnumParameter m_radioStd;

        /// <summary>
        /// Together with m_profile, decides the G2 text. Only the ATSC3 version shows a profile.
        /// </summary>
        private IEnumParameter m_T2Version;
        private IEnumParameter m_profile;

        private MarkerUIHandler m_markerUiHandler;

        /// <summary>
        /// All view fields are assigned in CreateViews and are null before it runs.
        /// </summary>
        private PolarView m_PolarView;
        private QuadView m_QuadView;
        private ChannelFreqResponseView m_FreqResponseView;
        private ChannelImpulseRespView m_ImpulseRespView;
        private PeakTableView m_PeakTableView;
        private L1SignallingView m_L1SignallingView;
        private MERvsTimeView m_MERvsTimeView;
        private MERvsPLPView m_MERvsPLPView;
        private NumericResultView m_NumericResultView;
        private BERResultView m_BERResultView;
        #endregion

        protected ManualResetEvent m_reset;
    }

}
