/*
 * Shows the PvT scalar results (mean power, burst width, ramp times and the four power levels) in
 * a PvTNumericResultDisplayWlan that fills the control. The constructor takes the shared event
 * connection manager and builds the display. Initialize must come next: it binds the parameters
 * from the measurement's data dictionary and registers the DirtyMarker handler. UpdateResults
 * copies the eight bound values into the display's annotations. Activate and DirtyMarker changes
 * set the display's dirty-marker indicator on the UI thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Utils.UI.EventBridging;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// Result control showing the PvT numeric results.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class PvTNumericResultControl : ResultControl
	{
		#region Private data
        private System.ComponentModel.Container components;
        private PvTNumericResultDisplayWlan m_PvTNumericResultWindow;

        private IDataDictionary m_data;
        private WlanPvTMeasurement m_parentMeas;

        // Connection Manager for Event Bridging infrastructure
        private EventConnectionManager m_EventConnectionMgr;

        // Parameter objects
        private IBooleanParameter m_dirtyMarkerFlag;

        private IAmplitudeParameter m_MeanPower;
        private ITimeParameter m_BurstWidthTime;
        private ITimeParameter m_RampUpTime;
        private ITimeParameter m_RampDownTime;
        private IAmplitudeParameter m_PowerOnStartLevel;
        private IAmplitudeParameter m_PowerOnStopLevel;
        private IAmplitudeParameter m_PowerDownStartLevel;
        private IAmplitudeParameter m_PowerDownStopLevel;
		
		#endregion

        #region Methods

        public PvTNumericResultControl(EventConnectionManager eventConnectionMgr)
        {
            m_EventConnectionMgr = eventConnectionMgr;
            InitializeComponent();
            // Runs after InitializeComponent, because the display window only exists once that
            // method has created it.
            DefaultMetrics = m_PvTNumericResultWindow;
        }
		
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
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.m_PvTNumericResultWindow = new Agilent.SA.Graph.PvTNumericResultDisplayWlan();
            this.SuspendLayout();
            // 
            // m_PvTNumericResultWindow
            // 
            this.m_PvTNumericResultWindow.BackColor = System.Drawing.Color.Black;
            this.m_PvTNumericResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTNumericResultWindow.Location = new System.Drawing.Point(0, 0);
            this.m_PvTNumericResultWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PvTNumericResultWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PvTNumericResultWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PvTNumericResultWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_PvTNumericResultWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PvTNumericResultWindow.Name = "m_PvTNumericResultWindow";
            this.m_PvTNumericResultWindow.Size = new System.Drawing.Size(528, 300);
            this.m_PvTNumericResultWindow.TabIndex = 0;
            // 
            // PvTNumericResultControl
            // 
            this.Controls.Add(this.m_PvTNumericResultWindow);
            this.Name = "PvTNumericResultControl";
            this.Size = new System.Drawing.Size(528, 300);
            this.ResumeLayout(false);

		}
		#endregion
		
		#endregion

        #region Initialize/Bind
        /// <summary>
        /// The measurement must be a WlanPvTMeasurement: otherwise m_parentMeas is null and the
        /// data dictionary lookup in BindData fails.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            // Capture reference to parent measurement
            m_parentMeas = theMeas as WlanPvTMeasurement;

            // Bind data
            BindData();

            // Hook up event connection manager
            InitializeEventConnectionMgr();
        }
        private void BindData()
        {
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;

            // Read through the indexer with an `as` cast, so an entry of another type gives null
            // here.
            m_dirtyMarkerFlag = m_data["DirtyMarker"] as IBooleanParameter;

            m_MeanPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MeanPower");
            m_BurstWidthTime = m_data.SafeGet<ITimeParameter>("PVT_BurstWidthTime");
            m_RampUpTime = m_data.SafeGet<ITimeParameter>("PVT_RampUp");
            m_RampDownTime = m_data.SafeGet<ITimeParameter>("PVT_RampDown");
            m_PowerOnStartLevel = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerOnStartLevel");
            m_PowerOnStopLevel = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerOnStopLevel");
            m_PowerDownStartLevel = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerDownStartLevel");
            m_PowerDownStopLevel = m_data.SafeGet<IAmplitudeParameter>("PVT_PowerDownStopLevel");
        }

        /// <summary>
        /// Registers only the DirtyMarker handler; the result values are read when UpdateResults is
        /// called rather than on change.
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // DirtyMarker
            m_EventConnectionMgr.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

        }
        #endregion

        #region Update Results
        /// <summary>
        /// Writes on the caller's thread, unlike the DirtyMarker handler, and needs Initialize to
        /// have bound all eight parameters first.
        /// </summary>
        public void UpdateResults()
        {
            // Updating Pvt trace results
            m_PvTNumericResultWindow.MeanPowerAnnotValue = m_MeanPower.Value;
            m_PvTNumericResultWindow.BurstWidthTimeAnnotValue = m_BurstWidthTime.Value;
            m_PvTNumericResultWindow.RampUpTimeAnnotValue = m_RampUpTime.Value;
            m_PvTNumericResultWindow.RampDownTimeAnnotValue = m_RampDownTime.Value;
            m_PvTNumericResultWindow.PowerOnStartLevelAnnotValue = m_PowerOnStartLevel.Value;
            m_PvTNumericResultWindow.PowerOnStopLevelAnnotValue = m_PowerOnStopLevel.Value;
            m_PvTNumericResultWindow.PowerDownStartLevelAnnotValue = m_PowerDownStartLevel.Value;
            m_PvTNumericResultWindow.PowerDownStopLevelAnnotValue = m_PowerDownStopLevel.Value;
        }
        #endregion

        #region shown event
        /// <summary>
        /// Calls the handler directly with null arguments, so the indicator matches the flag's
        /// current value when the control is activated.
        /// </summary>
        protected override void Activate()
        {
            OnDirtyMarkerFlag_ValueChanged(this, null);
        }

        #endregion
        #region Event Handlers - EventBridging
        private void OnDirtyMarkerFlag_ValueChanged(Object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                // The indicator is visible exactly when the DirtyMarker flag is true.
                m_PvTNumericResultWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Passing false repaints the display without also invalidating its child controls.
                m_PvTNumericResultWindow.Invalidate(false);
            });
        }
        #endregion
        /// <summary>
        /// Gives callers direct access to the hosted display that this control sets up and updates.
        /// </summary>
        public PvTNumericResultDisplayWlan PvTNumericResultWindow
        {
            get
            {
                return m_PvTNumericResultWindow;
            }
        }
    }
}
