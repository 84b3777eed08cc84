/*
 * Shows the averaging progress in cell F1 of a measurement bar built on the common digital video
 * bar. The constructor stores the measurement, creates the designer container, and then looks up
 * three averaging parameters in the measurement's data dictionary. DrawCounts reads those cached
 * parameters each time it runs and writes either the progress text or an empty string into CellF1.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Instrument;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Trace;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared.SAPhysics;
using Agilent.SA.Measurements.Components;

using Agilent.SA.Measurements.Sem;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    #region DTMBSemMeasBar control
    
    public class DTMBSemMeasBar : DigitalVideoCommonMeasBar
    {

        #region Construcor

        /// <summary>
        /// m_parentMeas must be set before InitializeMeasurementBar runs, because that method reads
        /// the data dictionary through it. All eight arguments go to the base bar unchanged.
        /// </summary>
        public DTMBSemMeasBar(IMeasurement meas, string dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq, bool radioDevice, bool ifGain, bool deviceType)
            : base(meas, dtvStd, radioStandard, useExtGainBtsMs, chFreq, radioDevice, ifGain, deviceType)
        {
            //
            // Required for Windows Form Designer support
            //
            m_parentMeas = meas;
            InitializeComponent();
            InitializeMeasurementBar();
        }
        #endregion//Construcor

        #region Dispose

        /// <summary>
        /// Cleanup any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose (disposing true) releases the designer container. The base
            // Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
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

        #endregion//Dispose

        #region intialize

        private void InitializeMeasurementBar()
        {

            // The parameters are fetched once here and kept, so DrawCounts reads their current
            // values without repeating the dictionary lookups.
            m_averageState = m_parentMeas.DataDictionary["SemAverageState"] as IBooleanParameter;
            m_averageNumber = m_parentMeas.DataDictionary["SemAverageNumber"] as IIntParameter;
            m_averagePercentage = m_parentMeas.DataDictionary["SemAveragePercentage"] as IDoubleParameter;
        }

        #endregion//Initialization

        #region Draw overall Meas BW

        public override void DrawCounts()
        {
            // With averaging on, a percentage formatted as 40 and a count formatted as 10 give
            // "Avg: 40% of 10". With averaging off the cell is cleared rather than left showing
            // the last count.
            if (m_averageState.Value)
            {
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
        #endregion//Draw overall Meas BW

        private System.ComponentModel.Container components;


        private IBooleanParameter m_averageState;

        private IIntParameter m_averageNumber;

        private IDoubleParameter m_averagePercentage;

        private IMeasurement m_parentMeas;


    }
    #endregion//DTMBSemMeasBar control
}
