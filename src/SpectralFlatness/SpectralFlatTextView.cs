/*
 * Shows the spectral flatness metrics table by copying values from the measurement's data
 * dictionary into a WlanSpectralFlatnessResultMetrics control. Initialize resolves every parameter
 * once and subscribes to the DirtyMarker flag, so it must be called before UpdateResults, which
 * reads those cached parameters. For each of the two limit regions, A and B, UpdateResults pushes
 * the extreme value, its delta to the limit, its index and a pass flag. DirtyMarker changes are
 * marshalled to the UI thread and only toggle the dirty-marker indicator and repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using MeasLib = Agilent.SA.Measurements.Library;

namespace Agilent.SA.Measurements.SpectralFlatness

{
    [
         DesignerCategory("")
    ]
    public class SpectralFlatTextView : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// Created in InitializeComponent and also installed as DefaultMetrics by the constructor.
        /// </summary>
        public Agilent.SA.Graph.WlanSpectralFlatnessResultMetrics m_SpectralFlatnessResultMetrics;
        private System.ComponentModel.Container components;
        private IDataDictionary m_data;
        SpectralFlatnessMeasurement m_parentMeas;

        /// <summary>
        /// Region A results: the upper maximum and lower minimum in dB, their deltas to the limits,
        /// and the indices where they occur.
        /// </summary>
        private IDoubleParameter m_MaxValueInUpperA;
        private IDoubleParameter m_MinValueInLowerA;
        private IDoubleParameter m_MaxDeltaToUpperA;
        private IDoubleParameter m_MinDeltaToLowerA;
        private IIntParameter m_MaxIndexInUpperA;
        private IIntParameter m_MinIndexInLowerA;

        /// <summary>
        /// Region B results, laid out the same way as region A.
        /// </summary>
        private IDoubleParameter m_MaxValueInUpperB;
        private IDoubleParameter m_MinValueInLowerB;
        private IDoubleParameter m_MaxDeltaToUpperB;
        private IDoubleParameter m_MinDeltaToLowerB;
        private IIntParameter m_MaxIndexInUpperB;
        private IIntParameter m_MinIndexInLowerB;

        private IBooleanParameter m_MaxAPass;
        private IBooleanParameter m_MinAPass;
        private IBooleanParameter m_MaxBPass;
        private IBooleanParameter m_MinBPass;

        /// <summary>
        /// Radio format code passed to the metrics control unless the deviation result is invalid.
        /// </summary>
        private IIntParameter m_RaidoInfo;
        /// <summary>
        /// Kept in a field so the same delegate instance is the one attached to DirtyMarker.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// InitializeComponent must run first because it creates the metrics control that
        /// DefaultMetrics receives.
        /// </summary>
        public SpectralFlatTextView()
        {
            InitializeComponent();
            this.DefaultMetrics = m_SpectralFlatnessResultMetrics;
        }

        #region Windows Form Designer generated code


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SpectralFlatnessResultMetrics = new WlanSpectralFlatnessResultMetrics();
            this.SuspendLayout();
            
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(680, 240);

            // 
            // m_SpectralFlatnessResultMetrics
            // 

            this.m_SpectralFlatnessResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_SpectralFlatnessResultMetrics.Dock = DockStyle.Fill;
            this.m_SpectralFlatnessResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.Controls.Add(this.m_SpectralFlatnessResultMetrics);
            
            // 
            // SpectralFlatTextResult
            // 
            this.Name = "SpectralFlatTextResult";
            this.Size = new System.Drawing.Size(680, 240);

            this.Controls.SetChildIndex(this.m_SpectralFlatnessResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        public void Initialize(Agilent.SA.Application.IMeasurement theMeas)
        {
            // theMeas must be a SpectralFlatnessMeasurement; otherwise the `as` yields null and
            // the DataDictionary read that follows cannot succeed.
            m_parentMeas = theMeas as SpectralFlatnessMeasurement;

            InitializeDataObject();
        }

        private void InitializeDataObject()
        {
            var meas = m_parentMeas as IDataContainer;
            m_data = meas.DataDictionary;

            m_MaxValueInUpperA = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxValueInUpperA);
            m_MinValueInLowerA = m_data.SafeGet<IDoubleParameter>(NameStrings.MinValueInLowerA);
            m_MaxDeltaToUpperA = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxDeltaToUpperA);
            m_MinDeltaToLowerA = m_data.SafeGet<IDoubleParameter>(NameStrings.MinDeltaToLowerA);

            m_MaxValueInUpperB = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxValueInUpperB);
            m_MinValueInLowerB = m_data.SafeGet<IDoubleParameter>(NameStrings.MinValueInLowerB);
            m_MaxDeltaToUpperB = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxDeltaToUpperB);
            m_MinDeltaToLowerB = m_data.SafeGet<IDoubleParameter>(NameStrings.MinDeltaToLowerB);

            m_MaxIndexInUpperA = m_data.SafeGet<IIntParameter>(NameStrings.MaxIndexInUpperA);
            m_MaxIndexInUpperB = m_data.SafeGet<IIntParameter>(NameStrings.MaxIndexInUpperB);
            m_MinIndexInLowerA = m_data.SafeGet<IIntParameter>(NameStrings.MinIndexInLowerA);
            m_MinIndexInLowerB = m_data.SafeGet<IIntParameter>(NameStrings.MinIndexInLowerB);

            m_MaxAPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MaxAPass);
            m_MaxBPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MaxBPass);
            m_MinAPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MinAPass);
            m_MinBPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MinBPass);

            m_RaidoInfo = m_data.SafeGet<IIntParameter>(NameStrings.OFDMRaidoInfo);

            var markerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
            // After subscribing, the handler is called once so the indicator matches the flag's
            // current value instead of waiting for the next change.
            markerParam.AfterValueChanged += m_dirtyMarkerHandler;

            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the parameter values at call time; the caller in the container does this under the
        /// measurement's SyncRoot lock, so all values come from one result set.
        /// </summary>
        public void UpdateResults()
        {
            var deviation = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxDeviation).Value;
            
            // A MaxDeviation of -999 or NaN marks no valid result, so the radio format is forced
            // to -1; for example, a deviation of 0.8 passes the stored code through, while -999
            // sends -1.
            if (deviation == -999 || Double.IsNaN(deviation))
            {
                m_SpectralFlatnessResultMetrics.SetRadioFormatInfo = -1;
            }
            else
            {
                m_SpectralFlatnessResultMetrics.SetRadioFormatInfo = m_RaidoInfo.Value;
            }

            m_SpectralFlatnessResultMetrics.SetMaxAValueIndB = m_MaxValueInUpperA.Value;
            m_SpectralFlatnessResultMetrics.SetMaxDeltaAIndB = m_MaxDeltaToUpperA.Value;
            m_SpectralFlatnessResultMetrics.SetMaxAIndex = m_MaxIndexInUpperA.Value;
            m_SpectralFlatnessResultMetrics.SetMaxAPass = m_MaxAPass.Value;

            m_SpectralFlatnessResultMetrics.SetMinAValueIndB = m_MinValueInLowerA.Value;
            m_SpectralFlatnessResultMetrics.SetMinDeltaAIndB = m_MinDeltaToLowerA.Value;
            m_SpectralFlatnessResultMetrics.SetMinAIndex = m_MinIndexInLowerA.Value;
            m_SpectralFlatnessResultMetrics.SetMinAPass = m_MinAPass.Value;

            m_SpectralFlatnessResultMetrics.SetMaxBValueIndB = m_MaxValueInUpperB.Value;
            m_SpectralFlatnessResultMetrics.SetMaxDeltaBIndB = m_MaxDeltaToUpperB.Value;
            m_SpectralFlatnessResultMetrics.SetMaxBIndex = m_MaxIndexInUpperB.Value;
            m_SpectralFlatnessResultMetrics.SetMaxBPass = m_MaxBPass.Value;

            m_SpectralFlatnessResultMetrics.SetMinBValueIndB = m_MinValueInLowerB.Value;
            m_SpectralFlatnessResultMetrics.SetMinDeltaBIndB = m_MinDeltaToLowerB.Value;
            m_SpectralFlatnessResultMetrics.SetMinBIndex = m_MinIndexInLowerB.Value;
            m_SpectralFlatnessResultMetrics.SetMinBPass = m_MinBPass.Value;
            // These two elements are made visible on every update, whatever the pass flags say.
            m_SpectralFlatnessResultMetrics.MaxBFail.Visible = true;
            m_SpectralFlatnessResultMetrics.MinBTest.Visible = true;
        }

        /// <summary>
        /// The parameter event may be raised on a non-UI thread, so the work is queued onto the
        /// control's thread with SafeBeginInvoke.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Re-reads the flag instead of relying on sender, because the handler is also
                // called directly with this as sender.
                var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_SpectralFlatnessResultMetrics.DirtyMarker.Visible = dirtyMarkerParam.Value;
                // Passing false repaints only the metrics control and not its child controls.
                m_SpectralFlatnessResultMetrics.Invalidate(false);
            }));
        }
    }
}
