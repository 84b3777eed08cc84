using System.Resources;
using System.Drawing;

namespace Agilent.SA.Measurements.Orfs {
    partial class MultiOffsetModTransView {

        #region Designer Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ResourceManager resources = new ResourceManager(typeof(MultiOffsetModTransView));
            this.m_orfsModTransResultMetricsControl = new Agilent.SA.Measurements.Orfs.MultiOffsetModTransMetricsControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 592);
            // 
            // _dockingManager
            // 
            this._dockingManager.SetEnableDocking(this._mainView, true);
            this._mainView.Name = "_mainView";
            this._mainView.Size = new System.Drawing.Size(854, 592);
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockIcon(this._subView, -1);
            this._dockingManager.SetFloatOnly(this._subView, false);
            this._dockingManager.SetAutoHideOnLoad(this._subView, false);
            this._dockingManager.SetHiddenOnLoad(this._subView, true);
            this._dockingManager.SetDockLabel(this._mainView, "_mainView");
            this._dockingManager.SetDockIcon(this._mainView, -1);
            this._dockingManager.SetFloatOnly(this._mainView, false);
            this._dockingManager.SetAutoHideOnLoad(this._mainView, false);
            this._dockingManager.SetHiddenOnLoad(this._mainView, false);
            // 
            // m_orfsModTransResultMetricsControl
            // 
            this.m_orfsModTransResultMetricsControl.Caption = "";
            this.m_orfsModTransResultMetricsControl.DefaultGraph = null;
            this.m_orfsModTransResultMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_orfsModTransResultMetricsControl.Location = new System.Drawing.Point(0, 0);
            this.m_orfsModTransResultMetricsControl.Name = "m_orfsModTransResultMetricsControl";
            this.m_orfsModTransResultMetricsControl.ResultName = "OrfsModTransResultMetricsControl";
            this.m_orfsModTransResultMetricsControl.Size = new System.Drawing.Size(880, 680);
            this.m_orfsModTransResultMetricsControl.TabIndex = 0;
            // 
            // MultiOffsetModTransView
            // 
            this.Name = "MultiOffsetModTransView";
            this.Size = new System.Drawing.Size(888, 672);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
