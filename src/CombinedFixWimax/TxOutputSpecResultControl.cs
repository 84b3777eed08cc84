/*
 * Builds a spectrum-emission offset table for a range of bursts and hands it to the
 * CWlanTxOutputSpecResultMetric child, which is docked to fill the control. InitializeParameters
 * stores the data dictionary, and it must run before any update. Each UpdateResults call allocates
 * a fresh 108-row array and, only when "TXOutputEnable" is true, fills it from the
 * "TXP_OutputSemPwr" array and passes it to AddOffsetPower. Each burst in the range yields three
 * rows, one per frequency segment.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;

using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
    [DesignerCategory("")]
    public class TxOutputSpecResultControl : ResultControl
    {
        // control
        public CWlanTxOutputSpecResultMetric m_MetricsWindow;
        private IDataDictionary m_data;
        CWLanSemOffsetTableMember[] dataList;
        private IDoubleParameterArray m_semPowerTrace;
        private System.ComponentModel.Container components;

        public TxOutputSpecResultControl()
        {
            InitializeComponent();
            DefaultMetrics = m_MetricsWindow;

        }


        private void InitializeComponent()
        {
            this.m_MetricsWindow = new Agilent.SA.Graph.CWlanTxOutputSpecResultMetric();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(874, 330);
            // 
            // m_MetricsWindow
            // 
            this.m_MetricsWindow.AnnotationOn = true;
            this.m_MetricsWindow.BackColor = System.Drawing.Color.Black;
            this.m_MetricsWindow.CausesValidation = false;
            this.m_MetricsWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MetricsWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MetricsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_MetricsWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_MetricsWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_MetricsWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_MetricsWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_MetricsWindow.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_MetricsWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_MetricsWindow.Name = "m_MetricsWindow";
            this.m_MetricsWindow.Size = new System.Drawing.Size(874, 330);
            this.m_MetricsWindow.TabIndex = 0;
            this.m_MetricsWindow.Theme = Agilent.SA.Types.Themes.Agilent;
            // 
            // TxOutputSpecResultControl
            // 
            this.Controls.Add(this.m_MetricsWindow);
            this.Name = "TxOutputSpecResultControl";
            this.Size = new System.Drawing.Size(874, 330);
            this.Controls.SetChildIndex(this.m_MetricsWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;
        }

        public void UpdateResults()
        {
            // A new array is allocated on each call, so rows from an earlier update never carry
            // over. With three rows per burst, 108 rows hold at most 36 bursts, and a wider range
            // would index past the end.
            dataList = new CWLanSemOffsetTableMember[108];
            // When this flag is false, AddOffsetPower is not called at all.
            bool resultsPending = DDUtil.ExtractBoolVal(m_data, "TXOutputEnable");
            if (resultsPending)
            {
                FormResultData();
                m_MetricsWindow.AddOffsetPower(dataList);
            }

        }

        private void FormResultData()
        {
            IDoubleParameterArray limits = (IDoubleParameterArray)m_data.SafeGet("TXP_OutputSemPwr");
            double[] MCREnd = { 0.475, 0.545, 0.975, 1.445 };
            m_semPowerTrace = (IDoubleParameterArray)m_data.SafeGet("TXP_OutputSemPwr");
            // The dictionary holds 1-based burst numbers, which become 0-based indexes here.
            // RefBurstNo below adds the 1 back.
            int startBurst = DDUtil.ExtractIntVal(m_data, "TxOutputStartBurst") - 1;
            int stopBurst = DDUtil.ExtractIntVal(m_data, "TxOutputStopBurst") - 1;
            int numOfBurstInAverage = stopBurst - startBurst + 1;
            double deltaF = DDUtil.ExtractDoubleVal(m_data, "CFWiMAX_Mode_PresetProfile_double");
            // Each burst owns 28 consecutive trace entries. Entry 0 feeds the peak PSD, entry 1
            // the total power, and segment j reads an 8-entry block starting at 4 + 8*j. Example:
            // with startBurst 0, burst i = 2 and j = 1 fill row 7, and Column4 reads entry 2*28 +
            // 4 + 8 = 68, its margin 69, Column5 70, Column6 72, Column6_Margin 73 and Column7 74.
            for (int i = startBurst; i < stopBurst + 1; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    dataList[3*(i-startBurst) + j].RefBurstNo = (i+1).ToString();
                    dataList[3 * (i - startBurst) + j].RefTotalPower = ((IDoubleParameter)m_semPowerTrace[i * 28 + 1]).Value.ToString("F2") + " dBm";
                    dataList[3 * (i - startBurst) + j].RefPeakPSD = ((IDoubleParameter)m_semPowerTrace[i * 28]).Value.ToString("F2") + " dBm/Hz";
                    // Segment j spans MCREnd[j] to MCREnd[j+1] times deltaF, so j = 0 with deltaF
                    // 10 gives 4.75MHz to 5.45MHz.
                    dataList[3 * (i - startBurst) + j].StartFreq = (MCREnd[j] * deltaF).ToString() + "MHz";
                    dataList[3 * (i - startBurst) + j].StopFreq = (MCREnd[j + 1] * deltaF).ToString() + "MHz";
                    dataList[3*(i-startBurst) + j].LimitStart = limits[j].ToString() + "dB";
                    dataList[3*(i-startBurst) + j].LimitStop = limits[j + 1].ToString() + "dB";
                    dataList[3 * (i - startBurst) + j].Column4 = ((IDoubleParameter)m_semPowerTrace[i * 28 + 4 + 8 * j]).Value.ToString("F1") + "dB";
                    dataList[3 * (i - startBurst) + j].Column4_Margin = ((IDoubleParameter)m_semPowerTrace[i * 28 + 4 + 8 * j + 1]).Value.ToString();
                    dataList[3 * (i - startBurst) + j].Column5 = ((IDoubleParameter)m_semPowerTrace[i * 28 + 4 + 8 * j + 2]).Value.ToString();
                    dataList[3 * (i - startBurst) + j].Column6 = ((IDoubleParameter)m_semPowerTrace[i * 28 + 4 + 8 * j + 4]).Value.ToString();
                    dataList[3 * (i - startBurst) + j].Column6_Margin = ((IDoubleParameter)m_semPowerTrace[i * 28 + 4 + 8 * j + 5]).Value.ToString();
                    dataList[3 * (i - startBurst) + j].Column7 = ((IDoubleParameter)m_semPowerTrace[i * 28 + 4 + 8 * j + 6]).Value.ToString();

                }
            }
        }

    }
}
