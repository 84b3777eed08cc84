/*
 * Hosts the CCDF results as two docked windows: a graph window and a text window. The constructor
 * fetches the measurement's parameters and subscribes to their changes. The visibility,
 * information-bandwidth, scale and dirty-flag handlers each repaint one part of the graph or text
 * window. Trace elements 1 and 2 redraw whenever they change, while the main trace and the numeric
 * results are pushed only when UpdateResults is called. Activate and ReleaseResources reset the
 * text values to NaN.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using System.Resources;

using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;

namespace Agilent.SA.Measurements.Ccdf
{
    /// <summary>
    /// An empty designer category stops the Windows Forms designer from opening this class as a
    /// design surface.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("")]
    public class CcdfGraphView : ResultsView
    {
        private CcdfGraphResultControl m_ccdfGraphResult;

        //Measurement
        private CcdfMeasurement m_ccdfMeasurement;
        private IDataDictionary m_data;
        /// <summary>
        /// Buffer that UpdateResults reuses between calls by passing it by ref to
        /// ListValueUtil.Copy; ReleaseResources drops it.
        /// </summary>
        private SpannedArray<float> m_ccdfTrace = null;
        //Text Window
        private CcdfTextResultControl m_ccdfTextResult;

        //API Parameters
        private IFrequencyParameter m_infoBw;
        private IRelativeAmplitudeParameter m_xScalePerDiv;
        private IBooleanParameter m_dirtyFlag;

        private IBooleanParameter m_refTraceVisible;
        private IBooleanParameter m_gaussTraceVisible;

        /// <summary>
        /// Element 0 is the measured trace drawn by UpdateResults. Elements 1 and 2 match graph
        /// traces 1 and 2, which the Gaussian and reference visibility handlers switch on and off.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        private IAmplitudeParameter m_avgPowDbmValue;
        private IDoubleParameter m_avgPowDbmPercent;
        private IDoubleParameter m_oneHundredthPerValue;
        private IDoubleParameter m_onePerValue;
        private IDoubleParameter m_oneTenthPerValue;
        private IDoubleParameter m_tenThousandthPerValue;
        private IDoubleParameter m_oneThousandthPerValue;
        private IDoubleParameter m_peakAbsValue;
        private IDoubleParameter m_peakRelValue;
        private IDoubleParameter m_tenPerValue;

        private System.ComponentModel.Container components = null;


        /// <summary>
        /// Builds only the controls; m_traceArray stays null here, which is why Dispose checks it
        /// before unsubscribing.
        /// </summary>
        public CcdfGraphView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="theMeas">Measurement containing the trace data.</param>
        public CcdfGraphView(IMeasurement theMeas, EventConnectionManager manager)
        {
            InitializeComponent();

            // The controls exist only after InitializeComponent, so they can only be added as
            // windows after it runs.
            AddWindow(m_ccdfGraphResult);
            AddWindow(m_ccdfTextResult);

            this.CurrentWindow = m_ccdfGraphResult;

            //measurement variables.
            m_ccdfMeasurement = (CcdfMeasurement)theMeas;
            m_data = ((IDataContainer)m_ccdfMeasurement).DataDictionary;

            m_infoBw = m_data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
            m_xScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_refTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.RefTraceVisible);
            m_gaussTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.GaussTraceVisible);

            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_avgPowDbmValue = m_data.SafeGet<IAmplitudeParameter>(NameStrings.AveragePowDbm);
            m_avgPowDbmPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.AveragePowPercent);
            m_oneHundredthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneHundredthPerValue);
            m_onePerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OnePerValue);
            m_oneTenthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneTenthPerValue);
            m_tenThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenThousandthPerValue);
            m_oneThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneThousandthPerValue);
            m_peakAbsValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakAbsValue);
            m_peakRelValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakRelValue);
            m_tenPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenPerValue);

            // Only elements 1 and 2 redraw on their own when they change. Element 0 waits for
            // UpdateResults.
            for (int i = 1; i < 3; i++)
            {
                m_traceArray[i].AfterValueChanged += new EventHandler(TraceData_ValueChanged);

            }

            // These handlers are registered through the caller's connection manager, unlike the
            // trace elements, which Dispose unsubscribes itself.
            manager.Add(m_dirtyFlag, new EventHandler(m_dirtyFlag_ValueChanged));
            manager.Add(m_infoBw, new EventHandler(m_infoBw_ValueChanged));
            manager.Add(m_xScalePerDiv, new EventHandler(m_xScalePerDiv_ValueChanged));

            manager.Add(m_refTraceVisible, new EventHandler(m_refTraceVisible_ValueChanged));
            manager.Add(m_gaussTraceVisible, new EventHandler(m_gaussTraceVisible_ValueChanged));
        }


        #region Dispose
        /// <summary>
        /// Removes the handlers for the same trace elements, 1 and 2, that the constructor
        /// subscribed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if(m_traceArray != null)
                {
                    for (int i = 1; i < 3; i++)
                    {
                        m_traceArray[i].AfterValueChanged -= new EventHandler(TraceData_ValueChanged);
                    }
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CcdfGraphView));
            this.m_ccdfGraphResult = new Agilent.SA.Measurements.CcdfGraphResultControl();
            this.m_ccdfTextResult = new Agilent.SA.Measurements.Ccdf.CcdfTextResultControl(m_data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ccdfGraphResult, "m_ccdfGraphResult");
            this._dockingManager.SetDockLabel(this.m_ccdfTextResult, "m_ccdTextResult");
            // 
            // m_ccdfGraphResult
            // 
            this.m_ccdfGraphResult.Caption = "";
            this.m_ccdfGraphResult.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_ccdfGraphResult, true);
            this.m_ccdfGraphResult.Location = new System.Drawing.Point(1, 21);
            this.m_ccdfGraphResult.Name = "m_ccdfGraphResult";
            this.m_ccdfGraphResult.NextWindowOrder = 1;
            this.m_ccdfGraphResult.ResultName = "m_ccdfGraphResult";
            this.m_ccdfGraphResult.Size = new System.Drawing.Size(388, 402);
            this.m_ccdfGraphResult.TabIndex = 0;
            // 
            // m_ccdfTextResult
            // 
            this.m_ccdfTextResult.Caption = "";
            this.m_ccdfTextResult.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_ccdfTextResult, true);
            this.m_ccdfTextResult.Location = new System.Drawing.Point(1, 21);
            this.m_ccdfTextResult.Name = "m_ccdfTextResult";
            this.m_ccdfTextResult.NextWindowOrder = 2;
            this.m_ccdfTextResult.ResultName = "m_ccdfTextResult";
            this.m_ccdfTextResult.Size = new System.Drawing.Size(220, 402);
            this.m_ccdfTextResult.TabIndex = 1;
            // 
            // CcdfGraphView
            // 
            this.Name = "CcdfGraphView";
            this.Size = new System.Drawing.Size(616, 424);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }

        #region GET SET Block
        /// <summary>
        /// Exposes the graph window so callers can reach its CcdfGraph.
        /// </summary>
        public CcdfGraphResultControl CcdfGraphResultControl
        {
            get { return m_ccdfGraphResult; }
        }

        //End get Get Block
        #endregion //GET SET Block

        #region SWEEPSS RELATED Method

        public void ReleaseResources()
        {
            // Drops the cached trace buffer and clears the graph traces. The text values are
            // blanked with NaN until the next UpdateResults.
            m_ccdfTrace = null;

            this.m_ccdfGraphResult.CcdfGraph.Traces.ReleaseResources();
            this.m_ccdfTextResult.CcdfResultWindow.AvgPowDbmValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.AvgPowPercentValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneHundredthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OnePerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneTenthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneTenThousandthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneThousandthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.TenPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.PeakRelValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.PeakAbsValue = double.NaN;
        }
        #endregion

        #region Activate

        protected override void Activate()
        {
            base.Activate();

            // Clears values left over from earlier results, so the text window stays blank until
            // UpdateResults supplies new ones.
            this.m_ccdfTextResult.CcdfResultWindow.AvgPowDbmValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.AvgPowPercentValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneHundredthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OnePerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneTenthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneTenThousandthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.OneThousandthPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.TenPerValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.PeakRelValue = double.NaN;
            this.m_ccdfTextResult.CcdfResultWindow.PeakAbsValue = double.NaN;



            // The handlers are called directly, so the graph shows the current bandwidth, scale
            // and trace visibility without waiting for a change event.
            this.m_infoBw_ValueChanged(this, EventArgs.Empty);
            this.m_xScalePerDiv_ValueChanged(this, EventArgs.Empty);
            this.m_gaussTraceVisible_ValueChanged(this, EventArgs.Empty);
            this.m_refTraceVisible_ValueChanged(this, EventArgs.Empty);

            // The dirty marker starts visible each time the view is activated. The dirty flag
            // handler hides it again when the flag is false.
            this.m_ccdfGraphResult.CcdfGraph.DirtyMarker.Visible = true;
            this.m_ccdfGraphResult.CcdfGraph.InfoBwText.UseExternalFormat = true;
            this.Invalidate(false);
        }

        #endregion //Activate

        #region Event Handling

        /// <summary>
        /// The trace's position in the parameter array chooses the graph trace it draws into, so
        /// element 2 updates Traces[2]. Values are read inside the delegate, so it draws the data
        /// present when it runs, not when the event fired.
        /// </summary>
        private void TraceData_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                int index = m_traceArray.FindIndex(sender);
                double[] data = (double[])m_traceArray[index].Value.ToArray();

                // Points are spread evenly from 0 to 50 on X; with 500 points the step is 0.1.
                this.m_ccdfGraphResult.CcdfGraph.Traces[index].Update(0, 50d / data.Length, data, data.Length, data.Length);

                this.m_ccdfGraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Immediate);
            });
        }

        private void m_refTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Trace 2 and the reference label are shown or hidden together from the same flag.
                this.m_ccdfGraphResult.CcdfGraph.Traces[2].On = m_refTraceVisible.Value;
                this.m_ccdfGraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Immediate);

                this.m_ccdfGraphResult.CcdfGraph.ReferenceText.Visible = m_refTraceVisible.Value;
                this.m_ccdfGraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Normal);
            });
        }

        private void m_gaussTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Trace 1 and the Gaussian label are shown or hidden together from the same flag.
                this.m_ccdfGraphResult.CcdfGraph.Traces[1].On = m_gaussTraceVisible.Value;
                this.m_ccdfGraphResult.m_ccdfGraph.Refresh(DrawEngine.RefreshType.Immediate);

                this.m_ccdfGraphResult.m_ccdfGraph.GaussianText.Visible = m_gaussTraceVisible.Value;
                this.m_ccdfGraphResult.m_ccdfGraph.Refresh(DrawEngine.RefreshType.Normal);
            });
        }

        private void m_infoBw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.m_ccdfGraphResult.CcdfGraph.InfoBwText.FormatedString = m_infoBw.FormattedValue;
                this.m_ccdfGraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Normal);
            });
        }

        private void m_xScalePerDiv_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The X axis spans ten divisions, so 2 dB per division gives a range of 0 to 20,
                // and 20 is also the right-hand label.
                double div = this.m_xScalePerDiv.Value * 10d;
                this.m_ccdfGraphResult.CcdfGraph.SetUpXRange(0, div);
                this.m_ccdfGraphResult.CcdfGraph.XRightText.Value = div;
                this.m_ccdfGraphResult.CcdfGraph.Invalidate(false);
            });
        }

        private void m_dirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The same flag shows or hides the dirty marker in both the graph window and the
                // text window.
                this.m_ccdfGraphResult.CcdfGraph.DirtyMarker.Visible = this.m_dirtyFlag.Value;
                this.m_ccdfGraphResult.CcdfGraph.Invalidate(false);

                this.m_ccdfTextResult.CcdfResultWindow.DirtyMarker.Visible = this.m_dirtyFlag.Value;
                this.m_ccdfTextResult.CcdfResultWindow.Invalidate(false);
            });
        }


        #endregion //EventHandling

        #region UpdateResults

        public void UpdateResults()
        {
            // An empty main trace is switched off instead of being drawn, so its step of 50
            // divided by the length is never used.
            if (this.m_traceArray[0].Value.Length != 0)
            {
                this.m_ccdfGraphResult.CcdfGraph.Traces[0].On = true;
                // Copies into the cached buffer, which the copy may allocate or replace through
                // the ref argument. The buffer's length then sets the point count and the step.
                ListValueUtil.Copy(this.m_traceArray[0].Value, ref m_ccdfTrace);//does data conversion as well                
                this.m_ccdfGraphResult.CcdfGraph.Traces[0].Update(0, 50d / m_ccdfTrace.Length, m_ccdfTrace, m_ccdfTrace.Length, m_ccdfTrace.Length);
            }
            else
            {
                this.m_ccdfGraphResult.CcdfGraph.Traces[0].On = false;
            }

            // Every text value is overwritten on each call, including any NaN set by Activate or
            // ReleaseResources.
            this.m_ccdfTextResult.CcdfResultWindow.AvgPowDbmValue = this.m_avgPowDbmValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.AvgPowPercentValue = this.m_avgPowDbmPercent.Value;
            this.m_ccdfTextResult.CcdfResultWindow.OneHundredthPerValue = this.m_oneHundredthPerValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.OnePerValue = this.m_onePerValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.OneTenthPerValue = this.m_oneTenthPerValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.OneTenThousandthPerValue = this.m_tenThousandthPerValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.OneThousandthPerValue = this.m_oneThousandthPerValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.TenPerValue = this.m_tenPerValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.PeakRelValue = this.m_peakRelValue.Value;
            this.m_ccdfTextResult.CcdfResultWindow.PeakAbsValue = this.m_peakAbsValue.Value;

            // An immediate refresh draws the new trace data, and the invalidations repaint both
            // windows with the new text values.
            this.m_ccdfGraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Immediate);
            this.m_ccdfGraphResult.CcdfGraph.Invalidate(false);
            this.m_ccdfTextResult.CcdfResultWindow.Invalidate(false);
        }

        #endregion //UpdateResults
    }
}
