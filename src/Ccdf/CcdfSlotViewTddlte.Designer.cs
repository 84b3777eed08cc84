namespace Agilent.SA.Measurements.Ccdf
{
    partial class CcdfSlotViewTddlte
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.Container components = null;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override  void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (m_traceArray != null)
                {
                    for (int _i = 1; _i < 3; _i++)
                    {
                        (m_traceArray[_i]).AfterValueChanged -= new System.EventHandler(this.TraceData_ValueChanged);
                    }
                }

                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            m_ccdfTrace = null;
            m_GraphResult.CcdfGraph.Traces.ReleaseResources();
            m_WaveResult.CcdfWaveWindow.Traces.ReleaseResources();

            m_TextResult.CcdfResultWindow.AvgPowDbmValue = double.NaN;
            m_TextResult.CcdfResultWindow.AvgPowPercentValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneHundredthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OnePerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneTenthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneTenThousandthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneThousandthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.TenPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.PeakRelValue = double.NaN;
            m_TextResult.CcdfResultWindow.PeakAbsValue = double.NaN;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CcdfSlotViewTddlte));
        }
        #endregion
    }
}
