/*
 * Overlays a MAM readout control on a spectrum graph with meters and gives callers setters that
 * forward values into it. The constructor creates the control hidden and adds it to the graph. The
 * Set* methods write detector, delta, frequency, phase and position data into the one shared
 * _mamDisplay, using an index from 0 to 2 to pick one of three detector slots. UpdateMAM is the
 * separate step that asks the control to refresh, so values are set first and UpdateMAM is called
 * after them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Xsa.Presentation;
using Xsa.Presentation.Common.BlockConfigurations;
using Xsa.Presentation.DrawEngine.Elements;
using Xsa.Presentation.DrawEngine.Events;
using Xsa.Presentation.DrawEngine.ToolKitGraphic;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    using MkrDragMode = Agilent.SA.Graph.DrawEngine.MkrDragMode;
    /// <summary>
    /// The empty DesignerCategory keeps Visual Studio from opening this class in the forms
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class SpectrumGraphMetMAM : SpectrumGraphwithMeters
    {
        public SpectrumGraphMetMAM(IDataDictionary data)
          : base(data)
        {
            // The readout takes trace 0's normal color, so Traces must already hold an entry once
            // the base constructor returns. It starts hidden, 41 pixels below the top of the draw
            // area and 5 pixels right of the left margin, the same vertical offset that Upper_Left
            // uses in SetMamPosition.
            _mamDisplay = new MAMDisplayControl(Traces[0].NormalColor);
            _mamDisplay.Visible = false;
            _mamDisplay.Top = Graticule.DrawArea.Top + 41;
            _mamDisplay.Left = Graticule.XMarginLeft + 5;
            DragMode = MkrDragMode.OffDragMode;
            Add(_mamDisplay);
        }

        /// <summary>
        /// Reads the two colors through Themes.BackColor and Themes.NormalAnnotColor, then sets
        /// DirtyBit after both are assigned.
        /// </summary>
        public void SetGraphThemes(Themes themes)
        {
            _mamDisplay.MamBackColor = Themes.BackColor;
            _mamDisplay.MamForeColor = Themes.NormalAnnotColor;
            _mamDisplay.DirtyBit = true;
        }

        /// <summary>
        /// Places the readout in one of four corners of the graticule draw area. It is inset 5
        /// pixels from the left, 3 pixels (5 minus 2) from the right, 41 from the top and 20 from
        /// the bottom, measured against the control's own width and height. Example: with
        /// DrawArea.Right 600 and a width of 200, Upper_Right gives X = 600 - 200 - 5 + 2 = 397.
        /// </summary>
        public void SetMamPosition(MAMWindowPosition mamPosition)
        {
            switch (mamPosition)
            {
                case MAMWindowPosition.Upper_Left:
                    _mamDisplay.MamXPosition = Graticule.DrawArea.X + 5;
                    _mamDisplay.MamYPosition = Graticule.DrawArea.Top + 41;
                    break;
                case MAMWindowPosition.Upper_Right:
                    _mamDisplay.MamXPosition = Graticule.DrawArea.Right - _mamDisplay.Width - 5 + 2;
                    _mamDisplay.MamYPosition = Graticule.DrawArea.Top + 41;
                    break;
                case MAMWindowPosition.Lower_Left:
                    _mamDisplay.MamXPosition = Graticule.DrawArea.X + 5;
                    _mamDisplay.MamYPosition = Graticule.DrawArea.Bottom - _mamDisplay.Height - 20;
                    break;
                case MAMWindowPosition.Lower_Right:
                    _mamDisplay.MamXPosition = Graticule.DrawArea.Right - _mamDisplay.Width - 5 + 2;
                    _mamDisplay.MamYPosition = Graticule.DrawArea.Bottom - _mamDisplay.Height - 20;
                    break;
            }
            // This runs for every value, so a position outside the four cases is still stored in
            // MamPosition2 while X and Y keep their previous values.
            SetMamPosition2(mamPosition);
        }

        /// <summary>
        /// Index i selects detector slot 0, 1 or 2, and the detector type and its delta limit
        /// number are set together. Any other index changes nothing.
        /// </summary>
        public void SetDetectorTypes(DetectorMAM detectorType, int limitNum, int i)
        {
            switch (i)
            {
                case 0:
                    _mamDisplay.Detector0 = detectorType;
                    _mamDisplay.LimitForDelta0 = limitNum;
                    break;
                case 1:
                    _mamDisplay.Detector1 = detectorType;
                    _mamDisplay.LimitForDelta1 = limitNum;
                    break;
                case 2:
                    _mamDisplay.Detector2 = detectorType;
                    _mamDisplay.LimitForDelta2 = limitNum;
                    break;
            }
        }

        /// <summary>
        /// Uses the same slot selection as SetDetectorTypes, here for the text of each detector
        /// reading. SetDetectorValues2 carries the numeric value into the parallel
        /// underscore-suffixed fields, and both ignore indexes outside 0 to 2.
        /// </summary>
        public void SetDetectorValues(string detectorValue, int i)
        {
            switch (i)
            {
                case 0:
                    _mamDisplay.DetectorVal0 = detectorValue;
                    break;
                case 1:
                    _mamDisplay.DetectorVal1 = detectorValue;
                    break;
                case 2:
                    _mamDisplay.DetectorVal2 = detectorValue;
                    break;
            }
        }

        public void SetDetectorValues2(double detectorValue, int i)
        {
            switch (i)
            {
                case 0:
                    _mamDisplay.DetectorVal0_ = detectorValue;
                    break;
                case 1:
                    _mamDisplay.DetectorVal1_ = detectorValue;
                    break;
                case 2:
                    _mamDisplay.DetectorVal2_ = detectorValue;
                    break;
            }
        }

        /// <summary>
        /// Delta counterparts of the value setters: the string form goes to DetectorDelta0 to
        /// DetectorDelta2, and SetDetectorDelta2 fills the numeric underscore-suffixed fields.
        /// Indexes outside 0 to 2 are ignored here as well.
        /// </summary>
        public void SetDetectorDelta(string detectorDelta, int i)
        {
            switch (i)
            {
                case 0:
                    _mamDisplay.DetectorDelta0 = detectorDelta;
                    break;
                case 1:
                    _mamDisplay.DetectorDelta1 = detectorDelta;
                    break;
                case 2:
                    _mamDisplay.DetectorDelta2 = detectorDelta;
                    break;
            }
        }

        public void SetDetectorDelta2(double detectorDelta, int i)
        {
            switch (i)
            {
                case 0:
                    _mamDisplay.DetectorDelta0_ = detectorDelta;
                    break;
                case 1:
                    _mamDisplay.DetectorDelta1_ = detectorDelta;
                    break;
                case 2:
                    _mamDisplay.DetectorDelta2_ = detectorDelta;
                    break;
            }
        }

        /// <summary>
        /// The frequency, phase and PE setters store their strings on the control unchanged, with
        /// no formatting done here.
        /// </summary>
        public void SetFrequency(string mamFrequency)
        {
            _mamDisplay.MamFrequency = mamFrequency;
        }

        public void SetPhase(string mamPhase)
        {
            _mamDisplay.MamPhase = mamPhase;
        }

        public void SetPE(string mamPE)
        {
            _mamDisplay.MamPE = mamPE;
        }

        /// <summary>
        /// Rather than refreshing directly, this passes UpdateMAMHandler to SafeBeginInvoke, so the
        /// control's UpdateMAM is reached through this graph's begin-invoke path. That is the usual
        /// way to reach a WinForms control when values arrive from another thread.
        /// </summary>
        public void UpdateMAM(bool blnWindow)
        {
            this.SafeBeginInvoke(() => { this.UpdateMAMHandler(blnWindow); });
        }

        /// <summary>
        /// Keeps the last requested corner on the control alongside the computed coordinates.
        /// </summary>
        private void SetMamPosition2(MAMWindowPosition mamPosition)
        {
            _mamDisplay.MamPosition2 = mamPosition;
        }

        private void UpdateMAMHandler(bool blnWindow)
        {
            _mamDisplay.UpdateMAM(blnWindow);
        }
        /// <summary>
        /// The single readout control, created once in the constructor, shared by every setter and
        /// added to the graph's children.
        /// </summary>
        private MAMDisplayControl _mamDisplay;
    }
}
