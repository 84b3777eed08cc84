/*
 * Fills cell F1 of a digital cable TV SEM measurement bar with averaging progress. Construction
 * hands the standard and option flags to the shared digital video bar and remembers the
 * measurement. It then creates the designer container and stores the averaging state, count and
 * percentage parameters, which it finds by key in the measurement's data dictionary. DrawCounts
 * only reads these stored references: it turns them into text when averaging is on and leaves an
 * empty cell when it is off.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.TriggerLibrary;
using Agilent.SA.FrameworkCommon.AppControl;
using Agilent.SA.FrameworkCommon.Core;
using Agilent.SA.FrameworkCommon.Properties;
using Agilent.SA.FrameworkCommon.Utilities;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.AppCommon;
using Agilent.SA.Vsa.MeasCommon;
using Agilent.SA.Vsa.Presentation;
using Agilent.Trace;
using Keysight.Common;
using Keysight.SA.Application;
using Keysight.SA.Data;
using Keysight.SA.DataList;
using Keysight.SA.Graphics;
using Keysight.SA.Vsa.RegionLib;
using Keysight.SA.Graphics.DrawEngine;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Summary description for DigitalCATVSemMeasBar.
    /// </summary>
    public class DigitalCATVSemMeasBar : DigitalVideoCommonMeasBar
    {
        /// <summary>
        /// Created in InitializeComponent, and released by Dispose only on the disposing path.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // outside counts
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;

        private IMeasurement m_parentMeas;

        public DigitalCATVSemMeasBar(IMeasurement meas, string dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq,
            bool radioDevice, bool ifGain, bool deviceType) 
            : base(meas, dtvStd, radioStandard, useExtGainBtsMs, chFreq, radioDevice, ifGain, deviceType)
        {
            m_parentMeas = meas;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must follow the assignment of m_parentMeas, since every dictionary lookup goes
            // through that field.
            InitializeMeasurementBar();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, while the base class is called
            // in both cases.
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

        #region private methods

        /// <summary>
        /// Initializes the measurement bar. Gets references to needed data objects.
        /// </summary>
        private void InitializeMeasurementBar()
        {

            m_averageState = ((IDataContainer)m_parentMeas).DataDictionary["SemAverageState"] as IBooleanParameter;
            m_averageNumber = ((IDataContainer)m_parentMeas).DataDictionary["SemAverageNumber"] as IIntParameter;
            // The as casts give null for an entry of a different parameter type instead of raising
            // an error, and DrawCounts expects all three fields to be set.
            m_averagePercentage = ((IDataContainer)m_parentMeas).DataDictionary["SemAveragePercentage"] as IDoubleParameter;
        }
        #endregion

        public override void DrawCounts() 
        {
            if (m_averageState.Value)
            {
                // For example, formatted values "75" and "20" make the cell read "Avg: 75% of 20".
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
    }
}
