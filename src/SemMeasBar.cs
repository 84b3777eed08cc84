/*
 * Measurement bar for the SEM measurement. The constructor stores the measurement, then reads its
 * averaging state, count and percentage parameters from its data dictionary. DrawCounts turns
 * those into the CellF1 averaging text.
 */
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Measurement bar for the SEM measurement.
	/// </summary>
	[DesignerCategory("")]
	public class SemMeasBar : CommonMeasBar
	{
		private System.ComponentModel.Container components = null;

        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;

        private IMeasurement m_parentMeas;

        /// <summary>
        /// Chains to the full constructor with frequencyOffsetSupport set to false.
        /// </summary>
        public SemMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq)
            : this(meas, radioStandard, radioDevice, chFreq, false)
        {
        }

        public SemMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq, bool frequencyOffsetSupport)
            : base(meas, radioStandard, radioDevice, chFreq, true, frequencyOffsetSupport)
        {
            // Stored before InitializeMeasurementBar, which reads its DataDictionary.
            m_parentMeas = meas;

            InitializeComponent();
            InitializeMeasurementBar();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

        private void InitializeMeasurementBar()
        {
            // Each "as" cast yields null if the entry has a different parameter type.
            m_averageState = m_parentMeas.DataDictionary["SemAverageState"] as IBooleanParameter;
            m_averageNumber = m_parentMeas.DataDictionary["SemAverageNumber"] as IIntParameter;
            m_averagePercentage = m_parentMeas.DataDictionary["SemAveragePercentage"] as IDoubleParameter;
        }

        public override void DrawCounts()
        {
            // With averaging on, percentage "75" and count "20" give "Avg: 75% of 20"; otherwise
            // CellF1 is emptied.
            if (m_averageState.Value)
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            else
                CellF1 = "";
        }
    }
}
