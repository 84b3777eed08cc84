/*
 * Measurement bar for the ORFS measurement, built on GsmMeasBar. InitializeDataObject looks up
 * four parameters by name from the data dictionary: pass/fail total, averaging state, average
 * count and percentage. DrawCounts writes averaging progress into CellF1, and UpdatePassFail
 * writes a pass or fail label into CellAB. Both read those fields, so they depend on
 * InitializeDataObject having run first.
 */
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentationCommon;
using Keysight.SA.Data;
using Agilent.SA.Types;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
  /// <summary>
  /// Summary description for OrfsMeasBar.
  /// </summary>
    [DesignerCategory("")]
    public class OrfsMeasBar : GsmMeasBar
    {
        /// <summary>
        /// Container created in InitializeComponent and released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.Container components;

        private IBooleanParameter m_passFailTotal;
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;


        public OrfsMeasBar(IMeasurement parentMeas)
            : base(parentMeas)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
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

        protected override void InitializeDataObject()
        {
            // The base runs first so its own dictionary setup is in place before these lookups.
            base.InitializeDataObject();

            m_passFailTotal = DataDictionary.SafeGet<IBooleanParameter>("PassFailTotal");
            m_averageState = DataDictionary.SafeGet<IBooleanParameter>("OrfsAverageState");
            m_averageNumber = DataDictionary.SafeGet<IIntParameter>("OrfsAverageNumber");
            m_averagePercentage = DataDictionary.SafeGet<IDoubleParameter>("OrfsAveragePercentage");
        }

        public override void DrawCounts()
        {
            // With averaging on, percentage "50" and count "10", CellF1 reads the Avg resource
            // followed by ": 50% of 10". With averaging off, the cell is cleared.
            if (m_averageState.Value)
                CellF1 = SoftpanelResources.Avg + ": " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            else
                CellF1 = "";
        }

        public void UpdatePassFail()
        {
            // True shows the pass label; false shows the fail label.
            if (m_passFailTotal.Value)
                CellAB = SoftpanelResources.AnnotBar_Pass;
            else
                CellAB = SoftpanelResources.AnnotBar_Fail;
        }
    }
}
