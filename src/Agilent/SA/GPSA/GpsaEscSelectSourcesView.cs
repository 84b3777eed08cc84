using System.ComponentModel;
using Agilent.SA.Application.SourceControlWindows;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// A view for the ESC Select Sources measurement.
    /// </summary>
    [DesignerCategory("")]
    public class GpsaEscSelectSourcesView : EscSelectSourcesView, IGpsaResultsView, ICommonResultsView
    {
        #region private fields
        /// <summary>
        /// This container holds no components; it is only created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        public GpsaEscSelectSourcesView(IDataDictionary data)
        : base(data)
        {
            // The base constructor has already run with data before this point, so the base view
            // is set up by then.
            InitializeComponent();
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

        #region IGpsaResultsView implementation
        /// <summary>
        /// Draw results.
        /// </summary>
        public void DrawResults()
        {
        }

        /// <summary>
        /// Add data display.
        /// </summary>
        public override void AddDataDisplay()
        {
            // This only forwards to the base. It is restated here as part of the IGpsaResultsView
            // implementation.
            base.AddDataDisplay();
        }

        /// <summary>
        /// Setup view.
        /// </summary>
        public override void SetupView()
        {
            base.SetupView();
        }
        #endregion
    }
}
