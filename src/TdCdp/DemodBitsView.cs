/*
 * Hosts three docked result panes in one tabbed results view: a code domain power graph, a symbol
 * power graph and a demodulated-bits metrics panel. The two-argument constructor first runs the
 * parameterless one, which creates, orders and adds the panes, and then gives each pane the
 * measurement and container. The metrics pane subscribes to TraceUpdateEvent during its
 * Initialize, so a call to DrawResults refreshes its bit display. Graphs renames the two graph
 * adapters with marker trace names before returning them. PrepareResources and ReleaseResources
 * forward only to the two graph panes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngine;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Controls;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Utilities.Misc;
using Agilent.SA.Vsa.TdCdp.UI.Trace;
using Agilent.SA.Utilities.ErrorHandling;
using Agilent.SA.Utilities.Logging;
using Agilent.SA.Mathematics;
using Agilent.SA.Measurements.Controls.Result;
using Keysight.SA.Data;
using Keysight.SA.FrameworkPresentationCommon.Resources;
using Keysight.SA.MeasPresentationCommon;
using Keysight.SA.Measurements;
using Keysight.SA.Measurements.indep.MultiViewPresentation.TraceUpdate;
using Keysight.SA.Measurements.Misc;
using Keysight.SA.Utilities.Utils;
using Agilent.SA.Measurements.TdCdp.Properties;
using Keysight.SA.Vsa.WCdmaBase.UI.Trace;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application.Controls.Base;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Utilities.Diag;
using Agilent.SA.Vsa.UI.Controls.Result;

namespace Agilent.SA.Measurements.TdCdp
{
    [DesignerCategory("")]
    public class DemodBitsView : ResultsView, IGraphContainer, ITdscdmaCdpResultUpdateView
    {
        /// <summary>
        /// Set only by the two-argument constructor, so it stays null when the parameterless
        /// constructor is used on its own.
        /// </summary>
        private readonly ICdpMeasurement m_parentMeas;
        private readonly ICdpViewContainer m_parentDisplay;

        private TdCdpResultMetrics3 m_tdCdpResultMetrics3;
        private SymbolPowerResultControlBase m_symbolPowerResultControlBase;

        private CDPGraphResultControl m_cdpGraphResultControl;
        
        private Container components;
        
        /// <summary>
        /// Event fired when traces have been updated so the parent can force a redraw.
        /// </summary>
        public event EventHandler TraceUpdateEvent;
        
        /// <summary>
        /// preparing view before any adding or connection work
        /// </summary>
        public DemodBitsView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Each pane gets a distinct NextWindowOrder (1, 2, 3) before AddWindow registers it,
            // with the code domain graph first.
            m_cdpGraphResultControl.NextWindowOrder = 1;
            m_symbolPowerResultControlBase.NextWindowOrder = 2;
            m_tdCdpResultMetrics3.NextWindowOrder = 3;

            AddWindow(m_cdpGraphResultControl);
            AddWindow(m_symbolPowerResultControlBase);
            AddWindow(m_tdCdpResultMetrics3);


            // The code domain power graph is the pane selected when the view first opens.
            CurrentWindow = m_cdpGraphResultControl; //"Code Domain Power Graph";

            Name = "Demod Bits View"; // This name will appear as the tab for this view.
        }

        /// <summary>
        /// preparing view before any adding or connection work
        /// </summary>
        public DemodBitsView(ICdpMeasurement parent, ICdpViewContainer display):this( )
        {
            m_parentMeas = parent;
            m_parentDisplay = display;

            // Passing this lets each pane reach the view; the metrics pane uses it to subscribe to
            // TraceUpdateEvent, so DrawResults can reach it.
            m_cdpGraphResultControl.Initialize(m_parentMeas, m_parentDisplay, ViewSelect.ActiveOnly, this);
            m_symbolPowerResultControlBase.Initialize(m_parentMeas, m_parentDisplay, ViewSelect.ActiveOnly, this);
            m_tdCdpResultMetrics3.Initialize(m_parentMeas, m_parentDisplay, this);
        }

        /// <summary>
        /// Region for wiring items up
        /// </summary>
        #region Wire Up Section
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The three panes are disposed only on explicit disposal; the finalizer path goes
            // straight to the base class.
            if(disposing)
            {
                //free generic graph classes here
                m_cdpGraphResultControl.Dispose();
                m_symbolPowerResultControlBase.Dispose();
                m_tdCdpResultMetrics3.Dispose();

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        #endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var res_man = new ResourceManager(typeof (DemodBitsView));
            m_tdCdpResultMetrics3 = new TdCdpResultMetrics3();
            m_symbolPowerResultControlBase = new SymbolPowerResultControlBase();
            m_cdpGraphResultControl = new CDPGraphResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(res_man.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(m_tdCdpResultMetrics3, "TdCdpResultMetrics3");
            _dockingManager.SetDockLabel(m_symbolPowerResultControlBase, "ErrorResultControlBase");
            _dockingManager.SetDockLabel(m_cdpGraphResultControl, "CDPGraphResultControl");
            // 
            // m_tdCdpResultMetrics3
            // 
            m_tdCdpResultMetrics3.Caption = "";
            m_tdCdpResultMetrics3.DefaultGraph = null;
            m_tdCdpResultMetrics3.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(m_tdCdpResultMetrics3, true);
            m_tdCdpResultMetrics3.Location = new System.Drawing.Point(1, 21);
            m_tdCdpResultMetrics3.Name = "m_tdCdpResultMetrics3";
            m_tdCdpResultMetrics3.ResultName = "TdCdpResultMetrics3";
            m_tdCdpResultMetrics3.Size = new System.Drawing.Size(678, 218);
            m_tdCdpResultMetrics3.TabIndex = 0;
            // 
            // m_symbolPowerResultControlBase
            // 
            m_symbolPowerResultControlBase.AllowDrop = true;
            m_symbolPowerResultControlBase.BackColor = System.Drawing.Color.Black;
            m_symbolPowerResultControlBase.Caption = "";
            m_symbolPowerResultControlBase.DefaultMetrics = null;
            m_symbolPowerResultControlBase.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(m_symbolPowerResultControlBase, true);
            m_symbolPowerResultControlBase.Location = new System.Drawing.Point(1, 21);
            m_symbolPowerResultControlBase.Name = "m_symbolPowerResultControlBase";
            ((Keysight.SA.Measurements.Misc.IMeasurementViewPanel)(m_symbolPowerResultControlBase)).ParentDisplay = null;
            ((Keysight.SA.Measurements.Misc.IMeasurementViewPanel)(m_symbolPowerResultControlBase)).ParentMeas = null;

            m_symbolPowerResultControlBase.ResultName = "ErrorResultControlBase";
            m_symbolPowerResultControlBase.Size = new System.Drawing.Size(334, 222);

            m_symbolPowerResultControlBase.TabIndex = 1;
            // 
            // m_cdpGraphResultControl
            // 
            m_cdpGraphResultControl.AllowDrop = true;
            m_cdpGraphResultControl.BackColor = System.Drawing.Color.Black;
            m_cdpGraphResultControl.Caption = "";
            m_cdpGraphResultControl.DefaultMetrics = null;
            m_cdpGraphResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(m_cdpGraphResultControl, true);
            m_cdpGraphResultControl.Location = new System.Drawing.Point(1, 21);
            m_cdpGraphResultControl.Name = "m_cdpGraphResultControl";
            ((Keysight.SA.Measurements.Misc.IMeasurementViewPanel)(m_cdpGraphResultControl)).ParentDisplay = null;
            ((Keysight.SA.Measurements.Misc.IMeasurementViewPanel)(m_cdpGraphResultControl)).ParentMeas = null;
            m_cdpGraphResultControl.ResultName = "CDPGraphResultControl";
            m_cdpGraphResultControl.Size = new System.Drawing.Size(338, 222);
            m_cdpGraphResultControl.TabIndex = 0;
            // 
            // DemodBitsView
            // 
            Name = "DemodBitsView";
            Size = new System.Drawing.Size(680, 488);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        
        /// <summary>
        /// Region to handle any methods needed to handle view
        /// </summary>
        #region View Implementations

        /// <summary>
        /// draws graph or metrics
        /// </summary>
        public void DrawResults()
        {
            // With no subscriber, for example before the metrics pane is initialized, nothing
            // happens. The metrics handler only queues its work with SafeBeginInvoke, so its
            // repaint happens after this call returns.
            if(TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// returns the result metrics of the tdcdp view
        /// </summary>
        public TdCdpResultMetrics3 ResultMetrics
        {
            get
            {
                return m_tdCdpResultMetrics3;
            }
        }


        /// <summary>
        /// return the main CDP graph
        /// </summary>
        public CDPGraphResultControl CdpResultControl
        {
            get
            {
                return m_cdpGraphResultControl;
            }
        }


        /// <summary>
        /// returns the arraylist of graph
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                // A new list is built on every read. Each read also renames both adapters, and the
                // casts throw InvalidCastException unless both graphs are GTCDrawEngineAdapter
                // instances.
                ArrayList graphs = new ArrayList();
                ((GTCDrawEngineAdapter)m_symbolPowerResultControlBase.DefaultGraph).Name = MarkerTrace.TdCdpErrorGraph.ToString();
                ((GTCDrawEngineAdapter)m_cdpGraphResultControl.CodeDomainGraph).Name = MarkerTrace.TdCdpCodeGraph.ToString();


                // The order is fixed: the symbol power graph is at index 0 and the code domain
                // graph at index 1.
                graphs.Add(m_symbolPowerResultControlBase.DefaultGraph);
                graphs.Add(m_cdpGraphResultControl.CodeDomainGraph);


                return graphs;
            }
        }
        #endregion

        #region IGraph Members

        #region Resource Management

        /// <summary>
        /// allocate the resources
        /// </summary>
        public void PrepareResources()
        {
            // The metrics pane is not included; only the two graph panes allocate or release
            // resources here.
            m_cdpGraphResultControl.PrepareResources();
            m_symbolPowerResultControlBase.PrepareResources();
        }

        /// <summary>
        /// release the resources
        /// </summary>
        public void ReleaseResources()
        {
            m_cdpGraphResultControl.ReleaseResources();
            m_symbolPowerResultControlBase.ReleaseResources();
        }

        #endregion

        #endregion
    }
}
