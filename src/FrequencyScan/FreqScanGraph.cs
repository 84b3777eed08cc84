using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.FrameworkCore;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Vsa;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.TMFramework.FrontPanel.Interop;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.Vsa.Diagnostics;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// fsl MAMDisplay
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class FreqScanGraph : Agilent.SA.Graph.FreqScanSpectrum
	{
        private MAMDisplayControl m_mamDisplay = null;

        /// <summary>The peak excursion above the peak threshold, drawn over the traces.</summary>
        public PeakExcursionDisplay PeakExcDisplay { get; private set; }
		
		#region Constructor

        public FreqScanGraph(SignalListAnnotation signalListAnnotation)
			: base(signalListAnnotation)
		{
			// The overlay takes the first trace's normal color. It starts hidden and is drawn
			// later.
			m_mamDisplay = new MAMDisplayControl(Traces[0].NormalColor);
			m_mamDisplay.Visible = false;

			// The overlay starts at the upper-left spot, using the same offsets that
			// SetMamPosition uses for UpperLeft.
			m_mamDisplay.Top = Graticule.DrawArea.Top + 41;
			m_mamDisplay.Left = Graticule.XMarginLeft + 5;

			// Dragging on the graph moves markers.
			DragMode = MkrDragMode.Marker;

			Add(m_mamDisplay);
			PeakExcDisplay = new PeakExcursionDisplay(this);
		}
		#endregion

		protected override void OnDrawAfterData(DrawTraceEventArgs e)
		{
			base.OnDrawAfterData(e);
			PeakExcDisplay.Draw(e.Graphics);
		}

		#region Graph color, shading and etc

		/// <summary>
		/// Override of graph display colors.  
		/// </summary>
		public override void SetGraphThemes(Themes themes)
		{
			base.SetGraphThemes(themes);
			
			//Back Color
			m_mamDisplay.MamBackColor = Themes.BackColor;
			//ForeColor 
			m_mamDisplay.MamForeColor = Themes.NormalAnnotColor;

			// The overlay is marked dirty so that it redraws with the new theme colors.
			m_mamDisplay.DirtyBit = true;
		}
		#endregion

		#region Setters

		/// <summary>
		/// Sets the MAMWindow position on the graph
		/// </summary>
		/// <param name="mamPosition">UpperLeft, UpperRight, LowerLeft, LowerRight</param>
		public void SetMamPosition(MAMWindowPosition mamPosition)
		{
			// For now, since m_mamDisplay is just parented by this graph 
			//		(MAMDisplay position is in client coordinates and not similar to marker text box position - which is in graph coordinates)
			// just use the drawarea as a starting point to set its position

			switch(mamPosition)
			{
				case MAMWindowPosition.UpperLeft:
					m_mamDisplay.MamXPosition = Graticule.DrawArea.X + 5;
					m_mamDisplay.MamYPosition = Graticule.DrawArea.Top + 41;
					break;
				case MAMWindowPosition.UpperRight:
					// The right edge is inset by a net 3 pixels. For example, with Right=600 and
					// Width=150, X = 600-150-5+2 = 447.
					m_mamDisplay.MamXPosition = Graticule.DrawArea.Right - m_mamDisplay.Width - 5 + 2;
					m_mamDisplay.MamYPosition = Graticule.DrawArea.Top + 41;
					break;
				case MAMWindowPosition.LowerLeft:
					m_mamDisplay.MamXPosition = Graticule.DrawArea.X+5;
					// Bottom placement leaves 20 pixels below the overlay. For example, with
					// Bottom=400 and Height=80, Y = 400-80-20 = 300.
					m_mamDisplay.MamYPosition = Graticule.DrawArea.Bottom - m_mamDisplay.Height - 20;
					break;
				case MAMWindowPosition.LowerRight:					
					m_mamDisplay.MamXPosition = Graticule.DrawArea.Right - m_mamDisplay.Width-5 + 2;
					m_mamDisplay.MamYPosition = Graticule.DrawArea.Bottom - m_mamDisplay.Height - 20;
					break;
				// An unknown position leaves X and Y unchanged, but it is still passed on to
				// SetMamPosition2.
				default:
					break;
			}

			SetMamPosition2(mamPosition);

		}

		/// <summary>
		/// Sets the detector type - see MAMDisplayControl for valid types and limits.
		/// </summary>
		/// <param name="detectorType">Search, Global, Local, Val.</param>
		/// <param name="limitNum">Dependent on the detector type - see MAMDisplayControl.</param>
		/// <param name="i">index of the MAM to update based on position.</param>
		public void SetDetectorTypes(DetectorMAM detectorType, int limitNum, int i)
		{

			// Only indices 0 to 2 are handled. Any other index is ignored without an error.
			switch (i)
			{
				case 0:					
					m_mamDisplay.Detector0 = detectorType;
					m_mamDisplay.LimitForDelta0 = limitNum;
					break;
				case 1:
					m_mamDisplay.Detector1 = detectorType;
					m_mamDisplay.LimitForDelta1 = limitNum;
					break;
				case 2:
					m_mamDisplay.Detector2 = detectorType;
					m_mamDisplay.LimitForDelta2 = limitNum;
					break;
			}
		}

		public void SetDetectorValues(string detectorValue, int i)
		{

			switch (i)
			{
				case 0:					
					m_mamDisplay.DetectorVal0 = detectorValue;
					break;
				case 1:					
					m_mamDisplay.DetectorVal1 = detectorValue;
					break;
				case 2:					
					m_mamDisplay.DetectorVal2 = detectorValue;
					break;
			}
		}

		public void SetDetectorValues2(double detectorValue, int i)
		{

			switch (i)
			{
				case 0:		
					m_mamDisplay.DetectorVal0_ = detectorValue;					
					break;
				case 1:
					m_mamDisplay.DetectorVal1_ = detectorValue;					
					break;
				case 2:
					m_mamDisplay.DetectorVal2_ = detectorValue;					
					break;
			}
		}

		#region detector delta setters
		public void SetDetectorDelta(string detectorDelta, int i)
		{

			switch (i)
			{
				case 0:					
					m_mamDisplay.DetectorDelta0 = detectorDelta;
					break;
				case 1:
					m_mamDisplay.DetectorDelta1 = detectorDelta;
					break;
				case 2:					
					m_mamDisplay.DetectorDelta2 = detectorDelta;
					break;				
			}
		}

		public void SetDetectorDelta2(double detectorDelta, int i)
		{

			switch (i)
			{
				case 0:		
					m_mamDisplay.DetectorDelta0_  = detectorDelta;						
					break;
				case 1:					
					m_mamDisplay.DetectorDelta1_  = detectorDelta;						
					break;
				case 2:					
					m_mamDisplay.DetectorDelta2_  = detectorDelta;						
					break;
			}			
		}
		#endregion

		/// <summary>
		/// Sets the value of the frequency.
		/// </summary>
		/// <param name="mamFrequency">Frequency.</param>
		public void SetFrequency(string mamFrequency)
		{
			m_mamDisplay.MamFrequency = mamFrequency;
		}

		/// <summary>
		/// Sets the value of the phase head.
		/// </summary>
		/// <param name="mamPhase">Phase head.</param>
		public void SetPhase(string mamPhase)
		{
			m_mamDisplay.MamPhase = mamPhase;
		}

		/// <summary>
		/// Sets the value of the phase noise.
		/// </summary>
		/// <param name="mamPE">Phase Noise.</param>
		public void SetPE(string mamPE)
		{
			m_mamDisplay.MamPE = mamPE;
		}
		#endregion

		#region Updates

		public void UpdateMAM( bool blnWindow)
		{
			// Marshals the update onto the control's UI thread, so this method can be called from
			// other threads.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {this.UpdateMAMHandler(blnWindow);}));
		}

		/// <summary>
		/// forces window updates when setting mam position
		/// </summary>
		/// <param name="mamPosition"></param>
		private void SetMamPosition2(MAMWindowPosition mamPosition)
		{
            m_mamDisplay.MamPosition2 = mamPosition;
		} 

		private void UpdateMAMHandler(bool blnWindow)
		{
			m_mamDisplay.UpdateMAM( blnWindow );
		}

		private void UpdateMAMDirtyMarkerHandler(bool blnDirtyMarker)
		{
			// The dirty flag must be set before the update call that reads it.
			m_mamDisplay.DirtyMarker = blnDirtyMarker; 
			m_mamDisplay.UpdateMAMDirtyMarker();
		}

		#endregion

	}
}
