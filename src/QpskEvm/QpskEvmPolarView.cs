/*
 * Builds a two-pane result tab with the QPSK EVM scalar metrics on the left and the I/Q polar
 * graph on the right. Both result controls are created here, but they are stored on the view
 * container through two pass-through properties, so this view and the container share the same
 * instances. The graph list it exposes for IGraphContainer holds only the polar control's default
 * graph.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Common;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.Utilities;
using Agilent.SA.Graph.Utilities.SCPI;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa.LTE.UI;
using Agilent.SA.InstInterfaceT;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Utils;
using Agilent.SA.Step;
using Agilent.SA.DSP;
using Agilent.SA.DSP.Plugin;
using Agilent.SA.InstConfiguration;
using Agilent.SA.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.SCPI;
using Agilent.SA.SCPI.Interfaces;
using Agilent.SA.Data;
using System.Windows.Forms.Integration;
using System.Windows;
using Keysight.SA.Data;
using SAType = Keysight.SA.Data;
using DataType = Agilent.SA.Data;
using Keysight.Ccl.Api.UI;
using Xsa.Presentation.DrawEngineBase;
namespace Agilent.SA.Measurements.QpskEvm
{
	/// <summary>
	/// View showing the QPSK EVM metrics beside the I/Q polar result.
	/// </summary>
	[DesignerCategory("")]
	public class QpskEvmPolarView : DualVerticalResultsView, IGraphContainer
	{
		private IEvmMeasurement m_ParentMeas = null;
		private IEvmViewContainer m_ParentDisplay = null;
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Refers to the same object as m_ParentDisplay, kept as its concrete type because the two
        /// result-control properties read and write its fields.
        /// </summary>
        private QpskEvmViewContainer _viewContainer;
		public QpskEvmPolarView(IEvmMeasurement parent, IEvmViewContainer display)
		{
			m_ParentMeas = parent;
			m_ParentDisplay = display;
            // The cast throws InvalidCastException for any other IEvmViewContainer implementation.
            // It must run before AssignResultControls, because the property setters that method
            // uses write through _viewContainer.
            _viewContainer = (QpskEvmViewContainer)display;
			InitializeComponent();

			// Creates both result controls, places them in the panes and sets the initial focus.
			AssignResultControls();
            // Give the tab a Name
            Name = "QPSK EVM I/Q Polar View";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Disposing through the properties also clears the container's references, since
				// each setter writes null back into _viewContainer.
				if (QpskEvmPolarResultControl != null)
				{
					QpskEvmPolarResultControl.Dispose();
					QpskEvmPolarResultControl = null;
				}
				
				if (QpskEvmResultMetrics1 != null)
				{
					QpskEvmResultMetrics1.Dispose();
					QpskEvmResultMetrics1 = null;
				}
				
				m_ParentDisplay = null;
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
			this.components = new System.ComponentModel.Container();
		}

		#endregion

        private void AssignResultControls()
        {
            //
            //QpskEvmPolarResultControl
            //
            QpskEvmPolarResultControl = new QpskEvmPolarResultControl(m_ParentMeas, m_ParentDisplay);
            // Named after Trace1, the same name that Graphs gives this control's default graph.
            this.QpskEvmPolarResultControl.Name = MarkerTrace.Trace1.ToString();
            //
            //QpskEvmResultMetrics1
            //
            QpskEvmResultMetrics1 = new QpskEvmResultMetrics1(m_ParentMeas, m_ParentDisplay);
            // The metrics go in the left pane and the polar graph in the right; the polar control
            // starts as the focused window.
            LeftResult = QpskEvmResultMetrics1;
            RightResult = QpskEvmPolarResultControl;
            // set initial focused result
            CurrentWindow = QpskEvmPolarResultControl;
        }

        #region IGraphContainer Members

        public System.Collections.ArrayList Graphs
        {
            get
            {
                // The list is built fresh on every read with a single entry. The default graph is
                // renamed to Trace1 each time, and the cast throws if that graph is not a
                // GTCDrawEngineAdapter.
                ArrayList graphList = new ArrayList();
                ((GTCDrawEngineAdapter)this.QpskEvmPolarResultControl.DefaultGraph).Name = MarkerTrace.Trace1.ToString();
                graphList.Add(this.QpskEvmPolarResultControl.DefaultGraph);
                return (graphList);
            }
        }
        #endregion
        /// <summary>
        /// Has no field of its own and is backed by the view container, so getting or setting this
        /// reads or replaces the container's instance.
        /// </summary>
        public QpskEvmPolarResultControl QpskEvmPolarResultControl
        {
            get
            {
                return _viewContainer.QpskEvmPolarResultControl;
            }
            set
            {
                _viewContainer.QpskEvmPolarResultControl = value;
            }
        }
        public QpskEvmResultMetrics1 QpskEvmResultMetrics1
        {
            get
            {
                return _viewContainer.QpskEvmResultMetrics1;
            }
            set
            {
                _viewContainer.QpskEvmResultMetrics1 = value;
            }
        }

        public void PrepareResources()
        {
            //Empty
        }

        public void ReleaseResources()
        {
            //Empty
        }
	}
}
