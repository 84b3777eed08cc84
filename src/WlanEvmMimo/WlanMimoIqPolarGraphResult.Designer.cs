using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DataControls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Utils;
using Agilent.TM.Graph.DrawEngine.WinForms;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
	[DesignerCategory("")]
    public class WlanMimoIqPolarGraphResult : ResultControl
	{
		private System.ComponentModel.IContainer components;

        #region Member Variables

		private SpannedArray<float> m_iTrace;
        private SpannedArray<float> m_qTrace;
        private SpannedArray<float> m_iFullTrace;
        private SpannedArray<float> m_qFullTrace;

        private IMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private ConstellationGraph m_polarGraph;

        private IIntParameter m_viewPoints;
        private IIntParameter m_viewOffsets;
        private IEnumParameter m_radioStd;

        private IEnumParameter m_vecConstln;
        private IBooleanParameter m_degreeRotationState;
        private IDoubleParameter m_degreeRotation;
        private IBooleanParameter m_fullVector;
        private IBooleanParameter m_dirtyMarker;

        public int _fixedStreamIndex;
        private string _iqPolarName = string.Empty;
        private string _iqPolarTitle = string.Empty;
        private int _segmentIndex = 1;

        public int FixedStreamIndex 
        { 
            get
            {
                return _fixedStreamIndex;
            }

            set { _fixedStreamIndex = value; }
        }

        public int SegmentIndex
        {
            get
            {
                return _segmentIndex;
            }

            set { _segmentIndex = value; }
        }

        #endregion

        /// <summary>
        /// The constructor of the result.
        /// </summary>
        /// <param name="parent">The parent measurement.</param>
        public WlanMimoIqPolarGraphResult(IMeasurement parent)
        {
            _iqPolarName = NameStrings.EvmMeasuredDataVStrmArray;

            InitializeComponent();

            m_polarGraph.GraphTitleText.Name = _iqPolarTitle;

            m_parentMeas = parent;
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;

            m_viewPoints = m_data.SafeGet<IIntParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewIQPoints);
            m_viewOffsets = m_data.SafeGet<IIntParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewIQPointsOffset);
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_vecConstln = m_data.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.VecConstln);
            m_degreeRotationState = m_data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewIQRotationState);
            m_degreeRotation = m_data.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewIQRotation);
            m_fullVector = m_data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewFullVector);

            m_iTrace = new SpannedArray<float>(0); //use 0 space cause the memory saving
            m_qTrace = new SpannedArray<float>(0);
            m_iFullTrace = new SpannedArray<float>(0);
            m_qFullTrace = new SpannedArray<float>(0);

            InitializePolarGraph();
        }

        /// <summary>
        /// Control Activate the result for control event handling.
        /// </summary>
        public void ControlActivate()
        {

            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_degreeRotationState, DisplayChanged);
            EventConnectionManager.Add(m_degreeRotation, DisplayChanged);
            EventConnectionManager.Add(m_viewPoints, DisplayChanged);
            EventConnectionManager.Add(m_viewOffsets, DisplayChanged);
            EventConnectionManager.Add(m_vecConstln, DisplayChanged);

            DirtyMarkerValueChanged(this, EventArgs.Empty);
            DisplayChanged(this, EventArgs.Empty);
           
        }

        /// <summary>
        /// Control Inactivate the result for control event handling.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
            EventConnectionManager.Remove(m_degreeRotationState);
            EventConnectionManager.Remove(m_degreeRotation);
            EventConnectionManager.Remove(m_viewPoints);
            EventConnectionManager.Remove(m_viewOffsets);
            EventConnectionManager.Remove(m_vecConstln);
            m_iTrace = null;
            m_qTrace = null;
            m_iFullTrace = null;
            m_qFullTrace = null;            
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases the resources.
        /// Called when the measurement is reconfigured and display updates are paused.
        /// </summary>
        public void ReleaseResources()
        {
            m_iTrace = null;
            m_qTrace = null;
            m_iFullTrace = null;
            m_qFullTrace = null;
                        
            m_polarGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            m_polarGraph = new ConstellationGraph();
            SuspendLayout();
            // 
            // _border
            // 
            _border.Size = new Size(840, 616);
            // 
            // m_polarGraph
            // 
            m_polarGraph.AllowDrop = true;
            m_polarGraph.AnnIsLinesTopAuto = true;
            m_polarGraph.AnnotationOn = true;
            m_polarGraph.AnnXColor = Color.White;
            m_polarGraph.AnnXNumberType = NumberType.NoE;
            m_polarGraph.AnnXTitle = "";
            m_polarGraph.AnnXVisible = false;
            m_polarGraph.AnnXYIsForeColor = true;
            m_polarGraph.AnnYColor = Color.White;
            m_polarGraph.AnnYNumberType = NumberType.NoE;
            m_polarGraph.AnnYTitle = "";
            m_polarGraph.AnnYVisible = false;
            m_polarGraph.BackColor = Color.Black;
            m_polarGraph.BorderStyle = BorderType.None;
            m_polarGraph.DataAsStrings = new[] { "" };
            m_polarGraph.DataCount = 6;
            m_polarGraph.DataXUnit = "";
            m_polarGraph.DataYUnit = "";
            m_polarGraph.DebugMask = 0;
            m_polarGraph.DebugName = "";
            m_polarGraph.DirtyFlag = true;
            m_polarGraph.DirtyMarkerFont = new Font("Arial", 30F);
            m_polarGraph.DirtyMarkerXAdjust = 10;
            m_polarGraph.DirtyMarkerYAdjust = 0;
            m_polarGraph.Dock = DockStyle.Fill;
            m_polarGraph.DrawAltColor = Color.Red;
            m_polarGraph.DrawBarType = BarDrawType.NEG;
            m_polarGraph.DrawColor = Color.FromArgb(255, 255, 0);
            m_polarGraph.DrawGraphType = GraphDrawType.VECTOR;
            m_polarGraph.DrawLimit = DrawLimitType.NONE;
            m_polarGraph.DrawLineWidth = 0F;
            m_polarGraph.DrawPointType = PointDrawType.None;
            m_polarGraph.DrawShapeSize = 180;
            m_polarGraph.DrawShapeType = ShapeDrawType.LINES;
            m_polarGraph.DrawSymColor = Color.Lime;
            m_polarGraph.DrawSymPilotShape = StateType.NONE;
            m_polarGraph.DrawSymPilotSize = 15F;
            m_polarGraph.DrawSymStateShape = StateType.X;
            m_polarGraph.DrawSymStateSize = 15F;
            m_polarGraph.DrawSymType = SymbolDrawType.NONE;
            m_polarGraph.GraticuleOn = true;
            m_polarGraph.GridBackColor = Color.Black;
            m_polarGraph.GridBorderColor = Color.Gray;
            m_polarGraph.GridBorderLineWidth = 2F;
            m_polarGraph.GridBorderStyle = BorderType.None;
            m_polarGraph.GridColor = Color.Gray;
            m_polarGraph.GridLineWidth = 1F;
            m_polarGraph.GridText = new[] { "" };
            m_polarGraph.GridVisible = true;
            m_polarGraph.GridXLineType = GridDrawType.LINEAR;
            m_polarGraph.GridXMaxDecades = 10D;
            m_polarGraph.GridXTicks = 2;
            m_polarGraph.GridYLineType = GridDrawType.LINEAR;
            m_polarGraph.GridYTicks = 2;
            m_polarGraph.IsChanged = true;
            m_polarGraph.IsCustomerMarker = false;
            m_polarGraph.IsKeyTranslateEnable = false;
            m_polarGraph.IsLineOn = true;
            m_polarGraph.IsRefreshOnChanged = true;
            m_polarGraph.IsSymbolOn = false;
            m_polarGraph.Location = new Point(0, 0);
            m_polarGraph.MkrColor = Color.Red;
            m_polarGraph.MkrIsOnDataPoint = true;
            m_polarGraph.MkrsCount = 0;
            m_polarGraph.MkrShape = MkrShapeType.DIAMOND;
            m_polarGraph.MkrsIsAnnotVisible = true;
            m_polarGraph.MkrsIsCustom = true;
            m_polarGraph.MkrsIsKeyEnable = true;
            m_polarGraph.MkrsIsMouseEnable = true;
            m_polarGraph.MkrsLineWidth = 0F;
            m_polarGraph.MkrVisible = false;
            m_polarGraph.Name = "m_polarGraph";
            m_polarGraph.NumHDisplayLines = 2;
            m_polarGraph.SclXCoordinate = XCoordType.LINEAR;
            m_polarGraph.SclXDataMax = 255.75D;
            m_polarGraph.SclXDataMin = 0D;
            m_polarGraph.SclXStyle = XAxisType.SPARSE;
            m_polarGraph.SclYCoordinate = YCoordType.POLAR;
            m_polarGraph.SclYMax = 1.5D;
            m_polarGraph.SclYMin = -1.5D;
            m_polarGraph.SclYStyle = YAxisType.ZERO_AT_CENTER;
            m_polarGraph.SelectedMarker = 1;
            m_polarGraph.SelectedTrace = 1;
            m_polarGraph.Size = new Size(840, 616);
            m_polarGraph.TabIndex = 3;
            m_polarGraph.Title = "";
            m_polarGraph.TitleFont = new Font("Arial", 12F, FontStyle.Bold);
            m_polarGraph.ValueFont = new Font("Arial", 12F);
            m_polarGraph.YCenter = null;
            // 
            // WlanMimoIqPolarGraphResult
            // 
            AllowDrop = true;
            BackColor = Color.Black;
            Controls.Add(m_polarGraph);
            Name = "IqMeasuredPolarResultControl";
            Size = new Size(840, 616);
            Controls.SetChildIndex(m_polarGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

		}
        #endregion

        private void InitializePolarGraph()
        {
            m_polarGraph.SetUpXRange(0, 65535);
            m_polarGraph.SetUpYRange(-1.5, 1.5);
            
            m_polarGraph.CData.PointsPerSymbol = 1;
            m_polarGraph.CData.XPointsPerSymbol = 1;

            m_polarGraph.CDraw.SymType = SymbolDrawType.BUFFERED;
            m_polarGraph.CDraw.SymColor = Color.Blue;
            m_polarGraph.CDraw.ShapeSize = 1;
            m_polarGraph.CDraw.SymStateShape = StateType.NONE;

            //Adjust the scale
            m_polarGraph.Graticule.ShowScalePDiv = true;
            m_polarGraph.GraticuleOn = true;
            m_polarGraph.CScale.YCoordinate = YCoordType.POLAR;

            DefaultGraph = m_polarGraph;
        }

        /// <summary>
        /// Called to update the new IQ measured data to a copy of the data and update the display.
        /// </summary>
        public void UpdateIqTrace()
        {
            SAListParameter<float> iqMeasBufferParam = null;
            iqMeasBufferParam = m_data.SafeGet<SAListParameterArray<float>>(_iqPolarName)[FixedStreamIndex];
            if (null == iqMeasBufferParam)
                return;

            if (iqMeasBufferParam.Value.Length < 2)
                return;

            switch ((VecConstlnEnum)m_vecConstln.Value)
            {
                case VecConstlnEnum.line:
                    m_polarGraph.IsLineOn = true;
                    m_polarGraph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.sym:
                    m_polarGraph.IsLineOn = false;
                    m_polarGraph.IsSymbolOn = true;
                    break;
                default: // linesym
                    m_polarGraph.IsLineOn = true;
                    m_polarGraph.IsSymbolOn = true;
                    break;
            }


            SAListParameter<float> iBufferPram = null;
            SAListParameter<float> qBufferPram = null;
            SAListParameter<float> iFullVectorParam = null;
            SAListParameter<float> qFullVectorParam = null;

            iBufferPram = m_data.SafeGet<SAListParameterArray<float>>("I" + _iqPolarName)[FixedStreamIndex];
            qBufferPram = m_data.SafeGet<SAListParameterArray<float>>("Q" + _iqPolarName)[FixedStreamIndex];
            iFullVectorParam = m_data.SafeGet<SAListParameter<float>>(Agilent.SA.Measurements.WlanEvm.NameStrings.IFullPolarV);
            qFullVectorParam = m_data.SafeGet<SAListParameter<float>>(Agilent.SA.Measurements.WlanEvm.NameStrings.QFullPolarV);

            ListValueUtil.Copy(iBufferPram.Value, ref m_iTrace);
            ListValueUtil.Copy(qBufferPram.Value, ref m_qTrace);
            ListValueUtil.Copy(iFullVectorParam.Value, ref m_iFullTrace);
            ListValueUtil.Copy(qFullVectorParam.Value, ref m_qFullTrace);

            var trace = m_polarGraph.Traces[0];
            trace.NumValidPoints = m_iTrace.Length;
            if (m_iTrace.Length > 0)
            {
                trace.UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_iTrace.Length);
                trace.On = true;
            }
            else
            {
                trace.On = false;
            }

            var traceFull = m_polarGraph.Traces[1];

            if (traceFull != null)
            {
                traceFull.On = false;
                if (m_fullVector.Value == true)
                {
                    traceFull.NumValidPoints = m_iFullTrace.Length;
                    traceFull.On = true;
                    traceFull.NormalColor = Color.Gray;
                    traceFull.ViewColor = Color.Gray;

                    if (m_iFullTrace.Length == m_qFullTrace.Length && m_iFullTrace.Length > 0)
                    {
                        traceFull.UpdateComplexTrace(0, 1, m_iFullTrace, m_qFullTrace, m_iFullTrace.Length);
                        traceFull.On = true;
                    }
                    else
                    {
                        traceFull.On = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called to update the IQ reference data and update the display.
        /// </summary>
        public void UpdateIqRefTrace()
        {
            if (((WlanEvmMeasurement)m_parentMeas).Ofdm11nStatePos == null || ((WlanEvmMeasurement)m_parentMeas).Ofdm11nStatePos.Count < 2)
                return;

            float[] stateArray = ((WlanEvmMeasurement)m_parentMeas).Ofdm11nStatePos.ToArray();

            float[] rotatedArray = !m_degreeRotationState.Value ? stateArray : RotateIqRefArray(stateArray);

            m_polarGraph.CDraw.SymStateShape = StateType.X;            
            m_polarGraph.CData.SymStates = rotatedArray;
            if (rotatedArray.Length >= 2048)
            {
                m_polarGraph.CDraw.SymStateSize = 3f;
            }
            else
            {
                m_polarGraph.CDraw.SymStateSize = 5f;
            }
        }

        private float[] RotateIqRefArray(float[] refArray)
        {
            var cos = Math.Cos(Math.PI / (180 / m_degreeRotation.Value));
            var sin = Math.Sin(Math.PI / (180 / m_degreeRotation.Value));
            float[] rotatedArray = new float[refArray.Length];
            for (int i = 0, size = refArray.Length / 2; i < size; i++)
            {
                float I = refArray[2 * i];
                float Q = refArray[2 * i + 1];
                rotatedArray[2 * i] = (float)(cos * I - sin * Q);
                rotatedArray[2 * i + 1] = (float)(sin * I + cos * Q);
            }

            return rotatedArray;
        }

        /// <summary>
        /// Update the IQ compressed data
        /// </summary>
        /// <param name="resultIndex">Current selected result index</param>
        /// <param name="segment">the segment for this result</param>
        public void DrawResults(int resultIndex, int segment)
        {
            _fixedStreamIndex = resultIndex;
            _segmentIndex = segment;
            _iqPolarName = _segmentIndex == 2 ? NameStrings.EvmMeasuredDataVStrmSeg2Array : NameStrings.EvmMeasuredDataVStrmArray;
            if ( !m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_polarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                if (_segmentIndex == 2)
                {
                    m_polarGraph.LeftBottomInfo.Name = "Segment 2 Stream " + (FixedStreamIndex + 1).ToString();
                }
                else
                {
                    if (Utilities.IsTwo80(m_radioStd))
                    {
                        m_polarGraph.LeftBottomInfo.Name = "Segment 1 Stream " + (FixedStreamIndex + 1).ToString();
                    }
                    else
                    {
                        m_polarGraph.LeftBottomInfo.Name = "Stream " + (FixedStreamIndex + 1).ToString();
                    }
                }
                m_polarGraph.LeftBottomInfo.X = m_polarGraph.Width / 2 - 60;
                m_polarGraph.LeftBottomInfo.Visible = true;
                m_polarGraph.GraphTitleText.Visible = true;
            }

            UpdateIqRefTrace();
            UpdateIqTrace();

            m_polarGraph.Refresh(RefreshType.Remove);
            m_polarGraph.Refresh(RefreshType.Initialize);
        }

        public ConstellationGraph PolarGraph
        {
            get { return m_polarGraph; }
        }

        private void DisplayChanged(object sender, EventArgs e)
        {
            DrawResults(_fixedStreamIndex, _segmentIndex);
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_polarGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_polarGraph.Invalidate(false);
            });
        }
    }
}
