using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.PowerStatCcdf;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// This class defines the ISDB-T Spectrum Emission Mask (SEM) MeasBar.  
    /// For most pieces, the implementation is similar to LTE Sem. 
    /// </summary>
    public class ISDBTSemMeasBar : DigitalVideoCommonMeasBar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Dynamic Parameters and bind to measBar
        /// </summary>
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;


        /// <summary>
        /// Measurement
        /// </summary>
        private IMeasurement m_parentMeas;

        /// <summary>
        /// Constructor for ISDBTSemMeasBar.
        /// </summary>
        /// <param name="meas">The parent IMeasurement.</param>
        public ISDBTSemMeasBar(IMeasurement meas, string dtvStd, bool radioStandard, bool useExtGainBtsMs,
            bool chFreq, bool radioDevice, bool ifGain, bool deviceType)
            : base(meas, dtvStd, radioStandard, useExtGainBtsMs, chFreq, radioDevice, ifGain, deviceType)
        {
            // The measurement must be stored before InitializeMeasurementBar runs, because that
            // method reads its data dictionary.
            m_parentMeas = meas;
            InitializeComponent();
            InitializeMeasurementBar();
        } // Constructor

        /// <summary>
        /// The C# generated dispose function.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        } // Dispose()

        /// <summary>
        /// C# generated method for visual studio designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Initialize the measurement bar.
        /// </summary>
        private void InitializeMeasurementBar()
        {
            // The three parameters are looked up once by name; if a name is missing or has another
            // type, the field is null and DrawCounts throws on first use.
            m_averageState = (m_parentMeas as IDataContainer).DataDictionary["SemAverageState"] as IBooleanParameter;
            m_averageNumber = (m_parentMeas as IDataContainer).DataDictionary["SemAverageNumber"] as IIntParameter;
            m_averagePercentage = (m_parentMeas as IDataContainer).DataDictionary["SemAveragePercentage"] as IDoubleParameter;
        }

        /// <summary>
        /// With averaging on, cell F1 shows progress, for example "Avg: 40% of 10" when the
        /// percentage is 40 and the count is 10; with averaging off, the cell is blanked so no
        /// stale progress stays on screen.
        /// </summary>
        public override void DrawCounts()
        {
            if (m_averageState.Value)
            {
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";//clear
            }
        }
    } // ISDBTSemMeasBar class
} // namespace
