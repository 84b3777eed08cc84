/*
 * Hosts the measurement setup control as a results view. The constructor stores the data
 * dictionary, the container cast to DanViewContainer and the measurement cast to DanMeasurement.
 * InitializeComponent then builds a MeasSetupControl from them and lays it out between the docking
 * manager's BeginInit and EndInit. getFocus moves keyboard focus to that control.
 */
#region NameSpace
using System.ComponentModel;
using System.Drawing;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;
using Keysight.SA.UI.ObjectModel;
using Keysight.SA.UI.ObjectModel.Measurements.Vsa;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Vsa;

#endregion

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class MeasSetupView : ResultsView
    {
        IDataDictionary m_data;
        MeasSetupControl m_measSetupControl;
        DanViewContainer parentView;
        DanMeasurement m_meas;

        public MeasSetupView(IDataDictionary data, MeasurementViewContainer view, IMeasurement meas)
        {
            // The `as` casts yield null for other types, and the setup control is then built with
            // those nulls.
            m_meas = meas as DanMeasurement;
            parentView = view as DanViewContainer;
            m_data = data;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_measSetupControl = new MeasSetupControl(m_data, parentView, m_meas);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
          
            this._dockingManager.AutoHideTabHeight = 0;
            this._dockingManager.DockLayoutStream = null; 
            this._dockingManager.EnableContextMenu = false; 
            // 
            // measSetupControl
            // 
            this.m_measSetupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_measSetupControl.Caption = "";
            this.m_measSetupControl.DefaultGraph = null;
            this.m_measSetupControl.DefaultMetrics = null;
            this.m_measSetupControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_measSetupControl.Font = new System.Drawing.Font("Microsoft Sans Serif",12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_measSetupControl.Location = new System.Drawing.Point(30, 1);
            this.m_measSetupControl.Name = "m_measSetupControl";
            this.m_measSetupControl.ResultName = "DUTSetupForm";
            this.m_measSetupControl.Size = new System.Drawing.Size(878, 568);
            this.m_measSetupControl.TabIndex = 0;
            this.m_measSetupControl.TabStop = false;
           
            // ScanTableSetupView
            // 
            this.AutoScroll = true;
           

            this.Controls.Add(this.m_measSetupControl);
            this.Name = "ScanTableSetupView";
            this.Size = new System.Drawing.Size(900, 560);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Activate()
        {
            base.Activate();


        }

        protected override void InActivate()
        {
            base.InActivate();

        }

        public void getFocus()
        {
            // Sends focus to the inner setup control.
            this.m_measSetupControl.Focus();
        }

        public void FocusFirstControl()
        {
        }
    }
}
