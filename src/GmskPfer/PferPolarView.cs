using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Xsa.Presentation.DrawEngineBase;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.GmskPfer
{
    [DesignerCategory("")]
    public class PferPolarView : DualVerticalResultsView
    {
        #region Members
        private IContainer components;
        private PferViewContainer _viewContainer;
        #endregion


        #region Public methods
        /// <summary>
        /// Constructor for this class.
        /// </summary>
        public PferPolarView(IDataDictionary data, PferViewContainer viewContainer)
        {
            // The view container must be stored before AssignResultControls runs, since the
            // PolarGraphControl and ResultMetricsControlForPolarView properties read and write
            // through it.
            _viewContainer = viewContainer;
            InitializeComponent();
            AssignResultControls(data);
            // This name is also assigned to the polar graph's draw engine adapter in the next
            // line. The graph control has to exist by then, so this must come after
            // AssignResultControls.
            this.Name = "I/Q Measured Polar Vector";
            ((GTCDrawEngineAdapter)PolarGraphControl.PolarGraph).Name = "GraphIqMeasuredPolarVector";
        }

        /// <summary>
        /// The graph control belongs to the view container, not to this view. Setting this property
        /// replaces the container's instance.
        /// </summary>
        public PferPolarGraphControl PolarGraphControl
        {
            get
            {
                return _viewContainer.PolarGraphControl;
            }
            set
            {
                _viewContainer.PolarGraphControl = value;
            }
        }

        /// <summary>
        /// As with the graph, the metrics control is stored on the shared view container, so other
        /// users of that container see the same instance.
        /// </summary>
        public PferPolarResultControl ResultMetricsControlForPolarView
        {
            get
            {
                return _viewContainer.ResultMetricsControlForPolarView;
            }
            set
            {
                _viewContainer.ResultMetricsControlForPolarView = value;
            }
        }
        #endregion


        #region Protected/Private methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - attempt to load the visual designer.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// This method is called to instantiate the graphs and display metrics on
        /// the view.  
        /// </summary>
        private void AssignResultControls(IDataDictionary data)
        {
            // Both controls are created from the same data dictionary, so the graph and the
            // metrics read one common set of results.
            PolarGraphControl = new PferPolarGraphControl(data);
            ResultMetricsControlForPolarView = new PferPolarResultControl(data);

            // The metrics go in the left pane and the polar graph in the right pane.
            base.LeftResult = ResultMetricsControlForPolarView;
            base.RightResult = PolarGraphControl;

            // The polar graph becomes the current window, rather than the metrics pane.
            CurrentWindow = PolarGraphControl;
        }

        public void PrepareResources()
        { }
#endregion
    }
}
