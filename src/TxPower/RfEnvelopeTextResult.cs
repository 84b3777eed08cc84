using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.TxPowerDependent;

namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    /// The text result for RF Envelope display.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class RfEnvelopeTextResult : ResultControl
    {
        #region Private Members
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Text graph that shows every result. It is the default metrics and the target of all
        /// updates.
        /// </summary>
        public Agilent.SA.Graph.TxPowerTextGraph m_RfEnvelopeTextGraph;
        private IAmplitudeParameter m_OutputPower;
        private IAmplitudeParameter m_CurrentOutputPwr;
        private ITimeParameter m_FullBurstWidth;
        private ITimeParameter m_BurstWidthUI;
        private IAmplitudeParameter m_AbsAmpThreshold;
        private IRelativeAmplitudeParameter m_RelAmpThreshold;
        private IIntParameter m_AboveThresholdPts;
        private IIntParameter m_MeasuredBurstPts;
        private IIntParameter m_SingleTimeSlotPts;
        
        private IAmplitudeParameter m_CurrentMaxPwr;
        private IAmplitudeParameter m_CurrentMinPwr;
        
        private TxPowerMeas m_parentMeas = null;
        private EventConnectionManager m_EventConnectionMgr = null;
        private IDataDictionary m_data;
        private IEnumParameter m_MeasMethod;
        /// <summary>
        /// The first constructor leaves the mode at GSM_EDGE.
        /// </summary>
        private MeasMode m_measMode = MeasMode.GSM_EDGE;
        #endregion
        
        #region Constructors
         
        /// <summary>
        /// Constructor for this control.
        /// </summary>
        /// <param name="eventConnectionMgr"></param>
        public RfEnvelopeTextResult(EventConnectionManager eventConnectionMgr) 
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //This is used to attach event handler for data object changed event                       
            m_EventConnectionMgr = eventConnectionMgr;

            // This must come after InitializeComponent, which creates the text graph.
            DefaultMetrics = m_RfEnvelopeTextGraph;
        }

        /// <summary>
        /// Constructor for this control.
        /// </summary>
        /// <param name="eventConnectionMgr"></param>
        public RfEnvelopeTextResult(EventConnectionManager eventConnectionMgr, MeasMode measMode)
        {
            // The mode is stored before InitializeComponent runs.
            m_measMode = measMode;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //This is used to attach event handler for data object changed event                       
            m_EventConnectionMgr = eventConnectionMgr;

            DefaultMetrics = m_RfEnvelopeTextGraph;
        }

        #region IMeasurementUI Members

        public void Initialize(IMeasurement theMeas)
        {
            // The "as" cast yields null for anything that is not a TxPowerMeas, and
            // InitializeDataObject reads through it. Initialize therefore requires a TxPowerMeas.
            m_parentMeas = theMeas as TxPowerMeas;

            InitializeDataObject();
            // Data objects are fetched first because InitializeOthers registers handlers on them.
            InitializeOthers();
        }

        #endregion
        #endregion	// Constructors

        #region Overloaded methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion	// Overloaded methods

        #region Private methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTextGraph = new Agilent.SA.Graph.TxPowerTextGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(680, 240);
            // 
            // m_RfEnvelopeTextGraph
            // 
            this.m_RfEnvelopeTextGraph.BackColor = System.Drawing.Color.Black;            
            this.m_RfEnvelopeTextGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTextGraph.Location = new System.Drawing.Point(0, 0);            
            this.m_RfEnvelopeTextGraph.Name = "m_RfEnvelopeTextGraph";
            this.m_RfEnvelopeTextGraph.FullBurstWidth = 0;
            this.m_RfEnvelopeTextGraph.Size = new System.Drawing.Size(680, 240);
            this.m_RfEnvelopeTextGraph.TabIndex = 0;
            // 
            // RfEnvelopeTextResult
            // 
            this.Controls.Add(this.m_RfEnvelopeTextGraph);
            this.Name = "RfEnvelopeTextResult";            
            this.Size = new System.Drawing.Size(680, 240);
            this.Controls.SetChildIndex(this.m_RfEnvelopeTextGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// This method initialize the data objects that are used by this measurement 
        /// 
        /// </summary>
        private void InitializeDataObject()
        {
            IDataContainer dataContainer = m_parentMeas as IDataContainer;

            m_data = dataContainer.DataDictionary;

            m_OutputPower = m_data.SafeGet<IAmplitudeParameter>("TXP_OutputPwr");
            m_CurrentOutputPwr = m_data.SafeGet<IAmplitudeParameter>("TXP_CurrentOutputPwr");
            m_CurrentMaxPwr = m_data.SafeGet<IAmplitudeParameter>("TXP_CurrentMaxPoint");
            m_CurrentMinPwr = m_data.SafeGet<IAmplitudeParameter>("TXP_CurrentMinPoint");
            m_FullBurstWidth = m_data.SafeGet<ITimeParameter>("TXP_FullBurstWidth");
            m_BurstWidthUI = m_data.SafeGet<ITimeParameter>("TXP_BurstWidth");
            m_AbsAmpThreshold = m_data.SafeGet<IAmplitudeParameter>("TXP_AbsAmpThreshold");
            m_RelAmpThreshold = m_data.SafeGet<IRelativeAmplitudeParameter>("TXP_RelAmpThreshold");
            m_AboveThresholdPts = m_data.SafeGet<IIntParameter>("TXP_AboveThresholdPts");
            m_MeasuredBurstPts = m_data.SafeGet<IIntParameter>("TXP_MeasuredBurstPts");
            m_SingleTimeSlotPts = m_data.SafeGet<IIntParameter>("TXP_SingleTimeSlotPts");
            m_MeasMethod = m_data.SafeGet<IEnumParameter>("TXP_MeasMethod");

            // DirtyMarker drives the visibility of the dirty indicator on the text graph.
            m_IsDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");             
        }
        
        /// <summary>
        /// This method intialize the graphs
        /// </summary>
        private void InitializeGraph()
        {
            // The handler is called directly with null arguments. It does not read them, and it
            // only queues the label update.
            OnMeasMethod_ValueChanged(this, null);
        }

        private IBooleanParameter m_IsDirty;

        /// <summary>
        /// This method initializes the event handles, the Porperty pages etc.               
        /// </summary>
        private void InitializeOthers()
        {            
            // The handlers are registered through the shared connection manager. Each one marshals
            // its work onto this control with SafeBeginInvoke.
            m_EventConnectionMgr.Add(m_MeasMethod, OnMeasMethod_ValueChanged);
            m_EventConnectionMgr.Add(m_IsDirty, DirtyMarker_ValueChanged); 
        }

        #endregion		// Private methods

        #region Event Handlers

        /// <summary>
		/// This method gets called when the measurement is switched back to this view.
		/// It will be the only mechansim to refresh graph in offline mode, so controls need 
        /// refresh initiated by this method in this situation.       
		/// </summary>
		protected override void Activate()
		{
			base.Activate();

			// Reactivation re-applies the method label, because no value change may have fired
			// while the view was hidden.
			InitializeGraph();
		}

        /// <summary>
        /// This method updates all the results.
        /// </summary>
        public void UpdateResults()
        {
            String valueText;

            //Mean Power
            valueText = m_OutputPower.FormattedValue;
            // Power values are copied as formatted text, so units and precision come from each
            // parameter.
            m_RfEnvelopeTextGraph.MeanPower.FormatedString = valueText;

            //Power ref
            valueText = m_CurrentOutputPwr.FormattedValue;
            m_RfEnvelopeTextGraph.OutputPwr.FormatedString = valueText;

            // Measured Width
            m_RfEnvelopeTextGraph.FullBurstWidth = m_FullBurstWidth.Value;

            // Width
            m_RfEnvelopeTextGraph.MeasuredWidth = m_BurstWidthUI.Value;
            
            // Above Thresh Level
            valueText = m_AbsAmpThreshold.FormattedValue;
            m_RfEnvelopeTextGraph.AbsAmpThreshold.FormatedString = valueText;

            // Rel Above Thresh Level
            m_RfEnvelopeTextGraph.RelAmpThreshold = m_RelAmpThreshold.Value;        

            // Threshold pts
            if ((MeasMethod)m_MeasMethod.Value == MeasMethod.MEAS_BURST)
            {
                // Measured burst width method
                m_RfEnvelopeTextGraph.ThreshPts = m_MeasuredBurstPts.Value;
            }
            else if ((MeasMethod)m_MeasMethod.Value != MeasMethod.ABOVE_TESH)
            {
                // Single Time Slot method
                m_RfEnvelopeTextGraph.ThreshPts = m_SingleTimeSlotPts.Value;
            }
            else
            {
                // Above threshold method
                m_RfEnvelopeTextGraph.ThreshPts = m_AboveThresholdPts.Value;
            }

            // Power range

            valueText = m_CurrentMaxPwr.FormattedValue;
            // The power range shows the current maximum and minimum points as formatted text.
            m_RfEnvelopeTextGraph.MaxPower.FormatedString = valueText;

            valueText = m_CurrentMinPwr.FormattedValue;
            m_RfEnvelopeTextGraph.MinPower.FormatedString = valueText;

            // Update graph            
            m_RfEnvelopeTextGraph.Refresh();            
        }

        #region IMeasurement GUI Interface Implementation

        private void OnMeasMethod_ValueChanged(object sender, EventArgs e)
        {
            // The delegate runs later on the control's thread and reads m_MeasMethod at that time,
            // so it uses the latest value rather than the one when the event was raised.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                MeasMethod ruleType = (MeasMethod)m_MeasMethod.Value;

                if (ruleType == MeasMethod.MEAS_BURST)
                {
                    m_RfEnvelopeTextGraph.AboveThresholdLvlText = "(Measured Burst Width)";
                }
                else if (ruleType == MeasMethod.ABOVE_TESH)
                {
                    m_RfEnvelopeTextGraph.AboveThresholdLvlText = "(Above Threshold Lvl)";
                }
                else
                {
                    // Any method value other than the two above falls through to the Single
                    // TimeSlot label.
                    m_RfEnvelopeTextGraph.AboveThresholdLvlText = "(Single TimeSlot)";
                }

                m_RfEnvelopeTextGraph.Refresh();
            });
        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Indicator visibility follows the DirtyMarker flag as read when the delegate
                // runs.
                if (m_IsDirty.Value)
                {
                    m_RfEnvelopeTextGraph.DirtyMarker.Visible = true;
                }
                else
                {
                    m_RfEnvelopeTextGraph.DirtyMarker.Visible = false;
                }
            });
        }
        #endregion

        #endregion		// Event Handlers
    }
}
