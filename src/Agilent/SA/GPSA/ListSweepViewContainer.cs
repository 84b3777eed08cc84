/*
 * Hosts a single ListSweepView inside the measurement view container and routes front-panel keys
 * for it. The constructor builds the view and makes it active. A mode preset and the Measure key
 * both bring up the parent application's measure panel, and the Input/Output key opens the I/O
 * soft panel. The View/Display key and the external-mixer view state are ignored.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.GPSA
{
    /// <summary>
    /// List sweep user control which appears on the display.
    /// </summary>
    [DesignerCategory("")]
    public class ListSweepViewContainer : MeasurementViewContainer
    {
        private System.ComponentModel.Container components;
        private ListSweepView m_listSweepView;
        private ApplicationView m_parent;

        public ListSweepViewContainer(Agilent.SA.Application.IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            InitializeComponent();

            DefaultPanel = null;

            // Null when parentView is not an ApplicationView; ProcessMeasureKey and ShowPanel
            // dereference it, so both need an ApplicationView parent.
            m_parent = parentView as ApplicationView;

            m_listSweepView = new ListSweepView();
            m_listSweepView.Name = "ListSweepView";
            // The view is registered with the base container first and then made the active view.
            AddView(m_listSweepView);
            ActiveView(m_listSweepView);
        }

        public override void DoModePreset()
        {
            base.DoModePreset();

            // The base preset runs first, and the panel is then shown through a queued call on
            // this control rather than inside the preset call itself.
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(ShowPanel));
        }

        protected override void ProcessMeasureKey()
        {
            m_parent.ShowMeasurePanel();
        }

        private void ShowPanel()
        {
            m_parent.ShowMeasurePanel();
        }
        
        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
                                                                this,
                                                                KeyState.FrontPanel,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                KeyState.Default));
        }

        protected override void ProcessViewDisplayKey()
        {
            // The View/Display key has no effect for this container.
            return;
        }
        
        public override void DoExtMixViewState(bool state)
        {
            // do nothing
        }
        
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose(true), not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
