/*
 * Shows one demodulated-bits results control inside a docking results view. The constructor gets
 * the measurement's data dictionary, builds the control, passes the dictionary to it, and
 * subscribes it to TraceUpdateEvent. It then registers the control as the view's current window.
 * DrawResults and UpdateResults raise that event so the control refreshes. Activate and InActivate
 * pass the view's activation state on to the control.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.IO;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Axis;
using Agilent.SA.Graph.DrawEngine.Grid;
using Agilent.SA.Graph.DrawEngine.Markers;
using Agilent.SA.Graph.DrawEngine.Traces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Carries one PagingType value, set at construction and read-only afterwards.
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        public enum PagingType
        {
            PrevPage,
            NextPage,
            ScrollUp,
            ScrollDown,
            FirstPage,
            LastPage
        }

        private PagingType m_pagingType;

        public PagingType PagingTypeValue
        {
            get{return m_pagingType;}
        }

        public PagingEventArgs(PagingType pagingType)
        {
            m_pagingType = pagingType;
        }
    }

    [System.ComponentModel.DesignerCategory("")]
    public class WlanDemodBitsView : ResultsView
    {
        private System.ComponentModel.IContainer components = null;

        private WlanDemodBitsResults m_DemodBitsTable;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        public event EventHandler TraceUpdateEvent;

        public WlanDemodBitsView (IMeasurement parent):base()
        {
            m_ParentMeas = parent;
            IDataContainer dataContainerParent = m_ParentMeas;
            m_data = dataContainerParent.DataDictionary;

            InitializeComponent();

            // This call must come after InitializeComponent, which creates m_DemodBitsTable;
            // called earlier, the field would still be null.
            m_DemodBitsTable.InitializeParameters(m_data);// pass in Data Dictionary

            // Once subscribed, every UpdateResults call reaches the table's OnTraceDataUpdate
            // handler.
            TraceUpdateEvent += new EventHandler(m_DemodBitsTable.OnTraceDataUpdate);

            AddWindow(m_DemodBitsTable);
            
            CurrentWindow = m_DemodBitsTable;

        } // end of constructor

        #region Intialization of GUI
        /// <summary>
        /// Creates the table and loads the docking layout from this class's embedded resources
        /// between BeginInit and EndInit. It docks the table to fill the view and names it with a
        /// dock label.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(WlanDemodBitsView));
            this.m_DemodBitsTable = new WlanDemodBitsResults();

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_DemodBitsTable, "WlanDemodBitsResult");

            //
            // DemodBitsResults
            //
            this.m_DemodBitsTable.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_DemodBitsTable.Location = new System.Drawing.Point(-3, -3);
            this.m_DemodBitsTable.Name = "m_DemodBitsTable";
            this.m_DemodBitsTable.TabIndex = 0;
            this.m_DemodBitsTable.Dock = System.Windows.Forms.DockStyle.Fill;

            // Add user control
            this.Controls.Add(this.m_DemodBitsTable);

            // WLanDemodBitsView 
            this.Name = "WlanDemodBitsView";
            this.Size = new System.Drawing.Size(888, 688);

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

            this.ResumeLayout(false);

        }
        #endregion Intialization of GUI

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

        #region Activate and InActivate ResultView
        /// <summary>
        /// Called when Demodulated bits results view is Activated.
        /// <para>Enables all user events</para>
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // The table is resized before ControlActive, so it is laid out for the current size
            // when its events are turned back on.
            m_DemodBitsTable.CheckAndResizeDemodBitsTable();

            m_DemodBitsTable.ControlActive();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_DemodBitsTable.ControlInactive();
        }

        #endregion Activate and InActivate ResultView


		public void DrawResults()
		{
			UpdateResults();

		} // end of DrawResults

		public void UpdateResults()
		{
			// Invoking an event with no subscribers throws a NullReferenceException. The
			// constructor always subscribes, so this guard only matters if that subscription is
			// removed.
			if(TraceUpdateEvent != null)
			{
				TraceUpdateEvent(this, EventArgs.Empty);
			}
		}

        public WlanDemodBitsResults DemodBitsGraphResult
        {
            get{return m_DemodBitsTable;}
        }

	} // end of class WlanDemodBitsView

} // end of namespace Agilent.SA.Measurements.WlanEvm
