/*
 * Shows SEM averaging progress in cell F1 of a measurement bar for the CMMB digital video
 * standard. The constructor does three things in order: it passes the standard name and option
 * flags to the shared digital video bar, stores the measurement, and then looks up three averaging
 * parameters by key in the measurement's data dictionary. DrawCounts reads those stored parameters
 * each time it runs, so the lookup must be finished in the constructor before any drawing happens.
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
    public class CMMBSemMeasBar : DigitalVideoCommonMeasBar
    {
        private System.ComponentModel.Container components = null;

        // outside counts
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;

        /// <summary>
        /// Kept so that InitializeMeasurementBar can reach the measurement's data dictionary after
        /// the base constructor has finished.
        /// </summary>
        private IMeasurement m_parentMeas;

        public CMMBSemMeasBar(IMeasurement meas, string dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq,
            bool radioDevice, bool ifGain, bool deviceType) 
            : base(meas, dtvStd, radioStandard, useExtGainBtsMs, chFreq, radioDevice, ifGain, deviceType)
        {
            m_parentMeas = meas;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must run after m_parentMeas is assigned, because the lookup casts that field to
            // IDataContainer. If these two lines were swapped, the cast would work on a null
            // field.
            InitializeMeasurementBar();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

            // Each entry is fetched with an as cast, so an entry of some other parameter type
            // leaves the field null here instead of throwing.
            m_averageState = ((IDataContainer)m_parentMeas).DataDictionary["SemAverageState"] as IBooleanParameter;
            m_averageNumber = ((IDataContainer)m_parentMeas).DataDictionary["SemAverageNumber"] as IIntParameter;
            m_averagePercentage = ((IDataContainer)m_parentMeas).DataDictionary["SemAveragePercentage"] as IDoubleParameter; 
        }

        #endregion
        
        public override void DrawCounts() 
        {
            // When averaging is off, no progress is shown, and the cell is emptied rather than
            // left holding the last average text.
            if (m_averageState.Value)
            {
                // The text is built from the parameters' formatted values. For example, if they
                // format as "40" and "10", the cell reads "Avg: 40% of 10".
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
    }
}
