/*
 * Shows one segment's worst-spur and marker readings as text, for a transmit-band spur
 * measurement, reading them from a shared data dictionary. DrawResults reads the view selection
 * and fills the graph's segment title and mean power. It then fills the worst-spur offset, limit
 * margin and carrier delta from per-segment lists indexed by that selection, and ends by calling
 * DrawMarkerResults. DrawMarkerResults can also run alone to refresh only the three marker fields.
 * All displayed text lives in the designer-built GsmTxSpurTextGraph, which is also registered as
 * the control's default metrics.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using Control = System.Windows.Forms.Control;
using Agilent.SA.Exceptions;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.TxSpur
{
    [DesignerCategory("")]
    public class TxSpurTextResultControl : ResultControl
    {
        #region Private members

        private GsmTxSpurTextGraph m_gsmTxSpurTextGraph;
        private System.ComponentModel.IContainer components;
        private readonly IDataDictionary m_data;
        #endregion

        public TxSpurTextResultControl(IDataDictionary data)
            : base()
        {
            InitializeComponent();
            m_data = data;
            // This must follow InitializeComponent, which is where the graph is created; before
            // that call TextGraph would return null.
            this.DefaultMetrics = (MetricsDisplayBase)this.TextGraph;
        }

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
        /// The order matters: the selection is read first because its value picks both the title
        /// and the list entry used by every worst-spur field below.
        /// </summary>
        public void DrawResults()
        {
            var viewSelection = (IEnumParameter)m_data.SafeGet("ViewSelection");
            var measType = (IEnumParameter)m_data.SafeGet("SetupMeasType");
            // The enum value serves both as the segment number for the title and as the index into
            // each per-segment result list read below.
            int viewNumber = (int)viewSelection.Value;
            m_gsmTxSpurTextGraph.Segment = getSegmentTitle(viewNumber);

            // Mean power is a single value, not per segment, so it is the same whichever segment
            // is selected.
            var powerParam = (IDoubleParameter) m_data.SafeGet("ResMeanPower");
            m_gsmTxSpurTextGraph.MeanPower = string.Format("{0:F2} dBm", powerParam.Value);

            var resOffsetFreq = m_data.SafeGet<SAListParameter<double>>("ResWorstSpurFreqOffset");
            // The stored offset is divided by 1e6 before formatting, so an entry of 2,500,000 is
            // shown as "2.50 MHz".
            m_gsmTxSpurTextGraph.SpurOffsetFreq = string.Format("{0:F2} MHz", resOffsetFreq.Value[viewNumber] / 1e6);

            var resSpurDeltaLimit = m_data.SafeGet<SAListParameter<double>>("ResWorstSpurDeltaLimit");
            m_gsmTxSpurTextGraph.SpurFromLimit = string.Format("{0:F2} dB", resSpurDeltaLimit.Value[viewNumber]);
            // A negative margin means the spur sits below the limit: -3.25 shows as "-3.25 dB" and
            // sets PassFail true, while 0 or any positive margin sets it false.
            if (resSpurDeltaLimit.Value[viewNumber] < 0)
                m_gsmTxSpurTextGraph.PassFail = true;
            else
                m_gsmTxSpurTextGraph.PassFail = false;

            var resSpurDeltaCarr = m_data.SafeGet<SAListParameter<double>>("ResWorstSpurDeltaCarrier");
            m_gsmTxSpurTextGraph.SpurFromCarr = string.Format("{0:F2} dBc", resSpurDeltaCarr.Value[viewNumber]);

            // Marker fields are refreshed last, after all the worst-spur fields for the segment
            // are set.
            DrawMarkerResults();
        }

        public void DrawMarkerResults()
        {
            double frequency, deltaFromLimit, deltaFromCarr;
            // The final false is passed to CalcMarkerResults, which returns the three marker
            // values through out parameters.
            TxBandSpurUtils.CalcMarkerResults(m_data, out frequency, out deltaFromLimit, out deltaFromCarr, false);
            // A NaN frequency blanks all three marker fields instead of formatting NaN.
            if (double.IsNaN(frequency))
            {
                m_gsmTxSpurTextGraph.MarkerOffsetFreq = "";
                m_gsmTxSpurTextGraph.MarkerFromLimit = "";
                m_gsmTxSpurTextGraph.MarkerFromCarr = "";
                return;
            }
            // Unlike the worst-spur offset, the marker frequency is formatted as returned, with no
            // division.
            m_gsmTxSpurTextGraph.MarkerOffsetFreq = string.Format("{0:F2} MHz", frequency);
            m_gsmTxSpurTextGraph.MarkerFromLimit = string.Format("{0:F2} dB", deltaFromLimit);
            m_gsmTxSpurTextGraph.MarkerFromCarr = string.Format("{0:F2} dBc", deltaFromCarr);
        }

        /// <summary>
        /// Maps 0 to 3 onto segment names; any other value gives "Unknown" rather than throwing.
        /// </summary>
        private string getSegmentTitle(int regNumber)
        {
            string title;
            switch (regNumber)
            {
                case 0:
                    title = "Lower";
                    break;
                case 1:
                    title = "Lower Adjacent";
                    break;
                case 2:
                    title = "Upper Adjacent";
                    break;
                case 3:
                    title = "Upper";
                    break;
                default:
                    title = "Unknown";
                    break;
            }
            return title;
        }

        public GsmTxSpurTextGraph TextGraph
        {
            get { return m_gsmTxSpurTextGraph; }
        }

        #region Designer created code

        private void InitializeComponent()
        {
            m_gsmTxSpurTextGraph = new GsmTxSpurTextGraph();
            SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(896, 264);
            // 
            // m_gsmTxSpurTextGraph
            // 
            this.m_gsmTxSpurTextGraph.BackColor = System.Drawing.Color.Black;
            this.m_gsmTxSpurTextGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_gsmTxSpurTextGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gsmTxSpurTextGraph.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_gsmTxSpurTextGraph.Location = new System.Drawing.Point(0, 0);
            this.m_gsmTxSpurTextGraph.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_gsmTxSpurTextGraph.MetricsBackColor = System.Drawing.Color.Black;
            this.m_gsmTxSpurTextGraph.MetricsRedColor = System.Drawing.Color.Red;
            this.m_gsmTxSpurTextGraph.MetricsTextColor = System.Drawing.Color.White;
            this.m_gsmTxSpurTextGraph.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_gsmTxSpurTextGraph.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_gsmTxSpurTextGraph.Name = "m_gsmTxSpurTextGraph";
            this.m_gsmTxSpurTextGraph.Size = new System.Drawing.Size(896, 264);
            this.m_gsmTxSpurTextGraph.TabIndex = 1;
            this.m_gsmTxSpurTextGraph.Theme = Agilent.SA.Types.Themes.Native;
            // 
            // TxSpurTextResultControl
            // 
            this.Controls.Add(this.m_gsmTxSpurTextGraph);
            this.Name = "TxSpurTextResultControl";
            this.Size = new System.Drawing.Size(896, 264);
            this.Controls.SetChildIndex(this.m_gsmTxSpurTextGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
