/*
 * Shows two result controls for a WLAN measurement, burst information on top and the AH signal
 * field below, in equal shares. The constructor reads the parent's data dictionary, builds both
 * controls, then places them. Activate, InActivate and DrawResults are passed on to both controls,
 * top first.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Vsa;
namespace Agilent.SA.Measurements.WlanEvm
{	
	/// <summary>
	/// Result view showing the burst information above the AH signal field.
	/// </summary>
	[DesignerCategory("")]
	public class AhBurstInfoView : DualHorzResultView, IGraphContainer
	{
        private IContainer components;
        private WlanBurstInfoControl m_WlanBurstInfoControl;
        private AhSigControl m_ahSigControl;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        #region Constructor
        /// <summary>
        /// parent must implement IDataContainer, or the cast throws InvalidCastException. The
        /// controls must be built before AssignResultControls places them.
        /// </summary>
        public AhBurstInfoView(IMeasurement parent)
        {
            m_ParentMeas = parent;
            m_data = (IDataDictionary)((IDataContainer)m_ParentMeas).DataDictionary;
            InitializeComponent();
            AssignResultControls();
		}
		#endregion //Constructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
                components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Builds both controls from the parent measurement with the same sizes. Burst info takes
        /// window order 1 and tab index 0; the AH signal control takes order 2 and tab index 1. The
        /// setup is bracketed by BeginInit and EndInit on the docking manager.
        /// </summary>
        private void InitializeComponent()
        {

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqPolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // m_WlanBurstInfoControl
            // 
            this.m_WlanBurstInfoControl = new WlanBurstInfoControl(m_ParentMeas);
            this.m_WlanBurstInfoControl.Caption = "";
            this.m_WlanBurstInfoControl.DesiredSize = new System.Drawing.Size(120, 100);
            this.m_WlanBurstInfoControl.Location = new System.Drawing.Point(0, 0);
            this.m_WlanBurstInfoControl.Name = "Burst Info Control";
            this.m_WlanBurstInfoControl.NextWindowOrder = 1;
            this.m_WlanBurstInfoControl.ResultName = "Burst Info Control";
            this.m_WlanBurstInfoControl.Size = new System.Drawing.Size(750, 302);
            this.m_WlanBurstInfoControl.TabIndex = 0;

            // 
            // AHSigControl
            // 
            this.m_ahSigControl = new AhSigControl(m_ParentMeas);
            this.m_ahSigControl.Caption = "";
            this.m_ahSigControl.DesiredSize = new System.Drawing.Size(120, 100);
            this.m_ahSigControl.Location = new System.Drawing.Point(0, 0);
            this.m_ahSigControl.Name = "ahSigControl";
            this.m_ahSigControl.NextWindowOrder = 2;
            this.m_ahSigControl.ResultName = "ahSigControl";
            this.m_ahSigControl.Size = new System.Drawing.Size(750, 302);
            this.m_ahSigControl.TabIndex = 1;
            // 
            // AhBurstInfoView
            // 
            this.Name = "AhBurstInfoView";
            this.Size = new System.Drawing.Size(882, 440);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        /// <summary>
        /// Puts burst info on top and the AH signal control below, splits the space equally, and
        /// makes the top control the current window.
        /// </summary>
        private void AssignResultControls()
        {
            this.TopResult = m_WlanBurstInfoControl;
            this.BottomResult = m_ahSigControl;
            m_WlanBurstInfoControl.BackColor = System.Drawing.SystemColors.ControlText;
            m_ahSigControl.BackColor = System.Drawing.SystemColors.ControlText;

            m_WlanBurstInfoControl.Dock = DockStyle.Fill;
            Proportion = WindowProportion.EqualHorz;
            CurrentWindow = m_WlanBurstInfoControl;
        }

		/// <summary>
		/// overridden Activate for when view is selected
		/// </summary>
		protected override void Activate()
		{
			// The base view is activated first, then each control; InActivate follows the same
			// order.
			base.Activate();
            m_WlanBurstInfoControl.ControlActivate();
            m_ahSigControl.ControlActivate();
		}
		/// <summary>
		/// overridden Inactivate for when the view is de-selected
		/// </summary>
		protected override void InActivate()
		{
			base.InActivate();
            m_WlanBurstInfoControl.ControlInactivate();
            m_ahSigControl.ControlInactivate();
		}
		#region IGraphContainer Members
        public void DrawResults()
        {
            m_WlanBurstInfoControl.DrawResults();
            m_ahSigControl.DrawResults();
        }

        public System.Collections.ArrayList Graphs
		{
			get
			{
				// A new empty list is returned on every read, so this view exposes no graphs, and
				// changes to the returned list are not kept.
				ArrayList graphList = new ArrayList();
				return graphList;
			}
		}
        public WlanBurstInfoControl WlanBurstInfoControl
        {
            get
            {
                return this.m_WlanBurstInfoControl;
            }
        }
        public AhSigControl AHSigControl
        {
            get
            {
                return this.m_ahSigControl;
            }
        }
		#endregion
	}
}
