/*
 * Shows a WLAN MIMO channel matrix as a grid of complex numbers, one "re±jim" text cell per stream
 * and channel pair, with row, column and segment labels around it. The constructor builds a
 * ChanMatrixResultDisplayRemote grid that is _maxChan by _maxChan and caches the radio standard,
 * MIMO type and dirty-marker parameters from the parent measurement's data dictionary. DrawResults
 * first calls StreamChannel_ViewSelected_ValueChanged to colour the active cells and labels. It
 * then sets every cell to a placeholder and writes formatted values from flat float lists of
 * interleaved real and imaginary parts. For 80+80 standards a second list holds the second
 * segment; it goes into columns shifted by 2 for 2x2 and 2x1, while for 4x4 the _isWin2 flag picks
 * which segment this instance shows. ControlActivate and ControlInactivate connect and disconnect
 * the dirty-marker handler, which updates the marker's visibility on the control's thread.
 */
namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;

    using Agilent.SA.Measurements.WlanEvm;

    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    public class WlanChanMatrixResultsMimo : ResultControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The constructor casts this to IDataContainer, so any parent passed in must implement
        /// that interface.
        /// </summary>
        private IMeasurement _ParentMeas;


        /// <summary>
        /// Cells are indexed [row, column], with rows as streams and columns as channels. The 80+80
        /// branches also address columns 2 and 3, so those paths need a grid at least 4 wide.
        /// </summary>
        private ChanMatrixResultDisplayRemote _channelMatrixMimoGraph;
        private Agilent.SA.InstInterfaces.IDataDictionary _data;

        private IBooleanParameter _dirtyMarker;

        private IEnumParameter _radioStd;

        private IEnumParameter _mimoType;

        /// <summary>
        /// Sets both grid dimensions and bounds the loops that reset every cell and label, so it
        /// must not exceed the size the grid was built with.
        /// </summary>
        private int _maxChan; //Store MaxChan Value
        /// <summary>
        /// Only matters for 80+80 4x4, where it chooses between the two segment lists and between
        /// the "Segment 1" and "Segment 2" labels.
        /// </summary>
        private bool _isWin2;


        public WlanChanMatrixResultsMimo(IMeasurement parent, int maxChan, bool isWin2 = false)
        {
            // Both fields must be set before InitializeComponent runs, because it passes them into
            // the grid's constructor.
            _maxChan = maxChan;
            _isWin2 = isWin2;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this._ParentMeas = parent;

            this._data = ((Agilent.SA.InstInterfaces.IDataContainer)(this._ParentMeas)).DataDictionary;
            this._radioStd = this._data.SafeGet<IEnumParameter>("WLANRadioStd");

            this._mimoType = this._data.SafeGet<IEnumParameter>(NameStrings.MimoType);

            this._dirtyMarker = this._data.SafeGet<IBooleanParameter>("DirtyMarker");

            // The channel-matrix grid becomes this panel's default metrics view.
            this.DefaultMetrics = this._channelMatrixMimoGraph;
        }


        /// <summary>
        /// Recolours the grid for the current standard and MIMO type. Everything is set to black
        /// first and then only the active region is highlighted, so cells and labels from an
        /// earlier, larger configuration do not stay visible. It reads both parameters again from
        /// the dictionary instead of using the cached fields.
        /// </summary>
        private void StreamChannel_ViewSelected_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            IEnumParameter mimoType = this._data.SafeGet<IEnumParameter>(NameStrings.MimoType);

            // The returned count sets the side of the square highlighted in the non-80+80 case.
            int streamNum = WlanEvmMimo.GetChannelStreamNumber(mimoType);

            for (int i = 0; i < _maxChan; i++)
            {
                _channelMatrixMimoGraph.StreamXLabel[i].ForeColor = System.Drawing.Color.Black;
                _channelMatrixMimoGraph.ChannelXLabel[i].ForeColor = System.Drawing.Color.Black;
            }
            // Only two segment labels exist to reset.
            for (int i = 0; i < 2; i++)
            {
                _channelMatrixMimoGraph.SegmentXLabel[i].ForeColor = System.Drawing.Color.Black;
            }


            for (int i = 0; i < _maxChan; i++)
            {
                for (int j = 0; j < _maxChan; j++)
                {
                    _channelMatrixMimoGraph[i, j].ForeColor = System.Drawing.Color.Black;
                }
            }


            // For a single segment, the top-left streamNum by streamNum square is shown in white.
            // For example, 3 streams light cells [0..2, 0..2] and the first three stream and
            // channel labels. The font is reassigned on each call along with the colour.
            if (!(Agilent.SA.Measurements.WlanEvm.Utilities.IsTwo80(radioStd)))
            {
                for (int i = 0; i < streamNum; i++)	//The number of streams
                {
                    for (int j = 0; j < streamNum; j++) //The number of channels
                    {
                        _channelMatrixMimoGraph[i, j].ForeColor = System.Drawing.Color.White;
                        _channelMatrixMimoGraph[i, j].Font = new Font("Arial", ChanMatrixResultDisplayRemote.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    }
                }
                for (int i = 0; i < streamNum; i++)
                {
                    _channelMatrixMimoGraph.StreamXLabel[i].ForeColor = System.Drawing.Color.LightGreen;
                    _channelMatrixMimoGraph.ChannelXLabel[i].ForeColor = System.Drawing.Color.LightGreen;
                }
            }
            else		//80+80 measurement
            {
                // 2x2 in 80+80 uses two side-by-side 2x2 blocks: columns 0 and 1 hold segment 1
                // and columns 2 and 3 hold segment 2. This matches where DrawResults writes
                // dataValue and dataValue2. For example, stream 1, channel 0 lights [1,1] and
                // [1,3].
                if ((Agilent.SA.Types.WlanMimoType)mimoType.Value == Agilent.SA.Types.WlanMimoType.Mimo2x2) // 2x2
                {
                    for (int stream = 0; stream < 2; stream++)	//The number of streams
                    {
                        for (int chan = 0; chan < 2; chan++) //The number of channels
                        {
                            _channelMatrixMimoGraph[stream, chan].ForeColor = System.Drawing.Color.White;
                            _channelMatrixMimoGraph[stream, chan].Font = new Font("Arial", ChanMatrixResultDisplayRemote.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

                            _channelMatrixMimoGraph[stream, chan + 2].ForeColor = System.Drawing.Color.White;
                            _channelMatrixMimoGraph[stream, chan + 2].Font = new Font("Arial", ChanMatrixResultDisplayRemote.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));


                        }
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        _channelMatrixMimoGraph.SegmentXLabel[i].ForeColor = System.Drawing.Color.LightGreen;
                    }
                    // The four stream labels alternate "Stream 1" and "Stream 2", so each of the
                    // two column blocks gets its own pair of headings.
                    for (int i = 0; i < 4; i++)
                    {
                        if (i % 2 == 0)
                        {
                            _channelMatrixMimoGraph.StreamXLabel[i].Text = "Stream 1";
                        }
                        else
                        {
                            _channelMatrixMimoGraph.StreamXLabel[i].Text = "Stream 2";
                        }

                        _channelMatrixMimoGraph.StreamXLabel[i].ForeColor = System.Drawing.Color.LightGreen;

                    }
                    for (int i = 0; i < 2; i++)
                    {

                        _channelMatrixMimoGraph.ChannelXLabel[i].ForeColor = System.Drawing.Color.LightGreen;
                    }
                }
                else if ((Agilent.SA.Types.WlanMimoType)mimoType.Value == Agilent.SA.Types.WlanMimoType.Mimo2x1) // 2x1
                {
                    // 2x1 in 80+80 has one coefficient per segment, in [0,0] for segment 1 and
                    // [0,2] for segment 2, with "Stream 1" over each block.
                    _channelMatrixMimoGraph[0, 0].ForeColor = System.Drawing.Color.White;
                    _channelMatrixMimoGraph[0, 0].Font = new Font("Arial", ChanMatrixResultDisplayRemote.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    _channelMatrixMimoGraph[0, 2].ForeColor = System.Drawing.Color.White;
                    _channelMatrixMimoGraph[0, 2].Font = new Font("Arial", ChanMatrixResultDisplayRemote.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

                    _channelMatrixMimoGraph.SegmentXLabel[0].ForeColor = System.Drawing.Color.LightGreen;
                    _channelMatrixMimoGraph.SegmentXLabel[1].ForeColor = System.Drawing.Color.LightGreen;
                    _channelMatrixMimoGraph.StreamXLabel[0].Text = "Stream 1";
                    _channelMatrixMimoGraph.StreamXLabel[0].ForeColor = System.Drawing.Color.LightGreen;

                    _channelMatrixMimoGraph.StreamXLabel[2].Text = "Stream 1";
                    _channelMatrixMimoGraph.StreamXLabel[2].ForeColor = System.Drawing.Color.LightGreen;

                    _channelMatrixMimoGraph.ChannelXLabel[0].Text = "Channel 1";
                    _channelMatrixMimoGraph.ChannelXLabel[0].ForeColor = System.Drawing.Color.LightGreen;
                }
                else if ((Agilent.SA.Types.WlanMimoType)mimoType.Value == Agilent.SA.Types.WlanMimoType.Mimo4x4) // 4x4
                {
                    // 4x4 in 80+80 fills the whole 4x4 grid with one segment, so two instances are
                    // needed to show both. _isWin2 decides which segment name appears here.
                    for (int stream = 0; stream < 4; stream++)	//The number of streams
                    {
                        for (int chan = 0; chan < 4; chan++) //The number of channels
                        {
                            _channelMatrixMimoGraph[stream, chan].ForeColor = System.Drawing.Color.White;
                            _channelMatrixMimoGraph[stream, chan].Font = new Font("Arial", ChanMatrixResultDisplayRemote.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                        }
                    }
                    if (_isWin2)
                    {
                        _channelMatrixMimoGraph.SegmentXLabel[0].Text = "Segment 2";
                        _channelMatrixMimoGraph.SegmentXLabel[0].ForeColor = System.Drawing.Color.LightGreen;
                    }
                    else
                    {
                        _channelMatrixMimoGraph.SegmentXLabel[0].Text = "Segment 1";
                        _channelMatrixMimoGraph.SegmentXLabel[0].ForeColor = System.Drawing.Color.LightGreen;
                    }


                    for (int i = 0; i < 4; i++)
                    {        
                        _channelMatrixMimoGraph.StreamXLabel[i].Text = "Stream" + (i + 1).ToString();
                        _channelMatrixMimoGraph.StreamXLabel[i].ForeColor = System.Drawing.Color.LightGreen;
                        _channelMatrixMimoGraph.ChannelXLabel[i].Text = "Channel " + (i + 1).ToString();
                        _channelMatrixMimoGraph.ChannelXLabel[i].ForeColor = System.Drawing.Color.LightGreen;
                    }              
                }
            }


        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        // NOTE: The following procedure is required by the Windows Form Designer.
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this._channelMatrixMimoGraph = new ChanMatrixResultDisplayRemote(_maxChan, _maxChan,_isWin2);
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(1050, 616);
            this._channelMatrixMimoGraph.AnnotationOn = true;
            this._channelMatrixMimoGraph.BackColor = System.Drawing.SystemColors.ControlText;
            this._channelMatrixMimoGraph.CausesValidation = false;
            this._channelMatrixMimoGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this._channelMatrixMimoGraph.Location = new System.Drawing.Point(0, 0);
            this._channelMatrixMimoGraph.MetricsAquaColor = System.Drawing.Color.Aqua;
            this._channelMatrixMimoGraph.MetricsBackColor = System.Drawing.Color.Black;
            this._channelMatrixMimoGraph.MetricsRedColor = System.Drawing.Color.Red;
            this._channelMatrixMimoGraph.MetricsTextColor = System.Drawing.Color.White;
            this._channelMatrixMimoGraph.MetricsWhiteColor = System.Drawing.Color.White;
            this._channelMatrixMimoGraph.MetricsYellowColor = System.Drawing.Color.Yellow;
            this._channelMatrixMimoGraph.Name = "_channelMatrixMimoGraph";
            this._channelMatrixMimoGraph.Size = new System.Drawing.Size(1050, 616);
            this._channelMatrixMimoGraph.TabIndex = 1;
            this._channelMatrixMimoGraph.Theme = Agilent.SA.Types.Themes.Blue;
            // 
            // WlanChanMatrixResultsMimo
            // 
            this.Controls.Add(this._channelMatrixMimoGraph);
            this.Name = "WlanChanMatrixResultsMimo";
            this.Size = new System.Drawing.Size(1050, 616);
            this.Controls.SetChildIndex(this._channelMatrixMimoGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Control Activate and Inactivate

        /// <summary>
        /// Calls the handler once right after subscribing, so the marker's visibility matches the
        /// current value without waiting for the next change. It should be paired with
        /// ControlInactivate so the subscription does not outlive the active view.
        /// </summary>
        public void ControlActivate()
        {
            this.EventConnectionManager.Add(this._dirtyMarker, new EventHandler(this.DirtyMarkerValueChanged));
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            this.EventConnectionManager.Remove(this._dirtyMarker);
        }
        #endregion

        /// <summary>
        /// Formats a real and imaginary pair as "a+jb" or "a-jb" with two decimals. Each part is
        /// scaled by 100, rounded to an Int64 and divided back, and the absolute value is printed
        /// while the sign is taken from the unrounded input. For example, (1.234, -0.567) gives 123
        /// and -57, which produces "1.23-j0.57". A value that rounds to 0 prints "0.00", so -0.004
        /// as the real part yields "-0.00". Convert.ToInt64 throws OverflowException for NaN or
        /// values out of range.
        /// </summary>
        private string ConvertFloatTo2Numbers(float fValue1, float fValue2)
        {
            float fTmp = fValue1;
            long lTmp = Convert.ToInt64(fTmp * 100.0);
            fTmp = (float)((double)lTmp / 100.0);
            string sValue1 = "0.00";
            if (lTmp != 0)
                sValue1
                             = Math.Abs(fTmp).ToString("0.00");

            fTmp = fValue2;
            lTmp = Convert.ToInt64(fTmp * 100.0);
            fTmp = (float)((double)lTmp / 100.0);
            string sValue2 = "0.00";
            if (lTmp != 0)
                sValue2
                             = Math.Abs(fTmp).ToString("0.00");

            return ((fValue1 < 0) ? "-" : "") + sValue1
                + ((fValue2 >= 0) ? "+" : "-") + "j" + sValue2;
        }

        /// <summary>
        /// Refreshes the whole grid from the data dictionary. The highlight pass runs first, then
        /// every cell gets the placeholder, then the active cells are overwritten. The chained "as"
        /// casts assume the dictionary holds these entries with exactly these types.
        /// </summary>
        public void DrawResults()
        {
            this.BackColor = _channelMatrixMimoGraph.MetricsBackColor;          

            StreamChannel_ViewSelected_ValueChanged(null, null);
            
            IIntParameter streamsOut = this._data[Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut] as IIntParameter;

            SAListParameter<float> dataValueList = this._data[NameStrings.ChanMatrixList] as SAListParameter<float>;
            SAListValue<float> dataValue = dataValueList.Value;
            int i = 0;
            // The stream-out count is the row stride of the flat list, that is, the number of
            // channel pairs stored per stream.
            int totalChan = streamsOut.Value;

            int streamNum = WlanEvmMimo.GetChannelStreamNumber(_mimoType);

            for (int j = 0; j < _maxChan; j++)
            {
                for (int k = 0; k < _maxChan; k++)
                {
                    // "-999-j999" marks a cell with no data; any cell not overwritten below keeps
                    // it.
                    _channelMatrixMimoGraph[j, k].Text = "-999-j999";
                }
            }

            if (!(Agilent.SA.Measurements.WlanEvm.Utilities.IsTwo80(_radioStd)))
            {
                for (int j = 0; j < streamNum; j++)
                {
                    for (int k = 0; k < totalChan; k++)
                    {
                        // Each cell takes two floats, so row j, column k starts at
                        // ((j*totalChan)+k)*2. For example, with totalChan 2, row 1, column 0
                        // gives i = 4 and reads elements 4 and 5.
                        i = ((j * totalChan) + k) * 2;
                        if (dataValue == null)
                        {
                            _channelMatrixMimoGraph[j, k].Text = "-999-j999";
                        }
                        else if (i >= dataValue.Length)
                        {
                            _channelMatrixMimoGraph[j, k].Text = "-999-j999";
                        }
                        else
                            _channelMatrixMimoGraph[j, k].Text = ConvertFloatTo2Numbers(dataValue[i], dataValue[i + 1]);
                    }
                }

            }
            else
            {
                // The second-segment list is fetched only for 80+80 standards.
                SAListParameter<float> dataValueList2 = this._data[NameStrings.ChanMatrixSeg2List] as SAListParameter<float>;
                SAListValue<float> dataValue2 = dataValueList2.Value;
                if ((Agilent.SA.Types.WlanMimoType)_mimoType.Value == Agilent.SA.Types.WlanMimoType.Mimo2x2) // 2x2
                {
                    for (int j = 0; j < 2; j++)
                    {
                        for (int k = 0; k < totalChan; k++)
                        {
                            // The same offset indexes both segment lists, with segment 2 written
                            // two columns to the right to match the 2x2 highlight layout.
                            i = ((j * totalChan) + k) * 2;
                            if (dataValue == null)
                            {
                                _channelMatrixMimoGraph[j, k].Text = "-999-j999";
                            }

                            else if (i >= dataValue.Length)
                            {
                                _channelMatrixMimoGraph[j, k].Text = "-999-j999";
                            }
                            else
                            {
                                _channelMatrixMimoGraph[j, k].Text = ConvertFloatTo2Numbers(dataValue[i], dataValue[i + 1]);
                            }
                            if (dataValue2 == null)
                            {
                                _channelMatrixMimoGraph[j, k + 2].Text = "-999-j999";
                            }
                            else if (i >= dataValue2.Length)
                            {
                                _channelMatrixMimoGraph[j, k + 2].Text = "-999-j999";
                            }
                            else
                                _channelMatrixMimoGraph[j, k + 2].Text = ConvertFloatTo2Numbers(dataValue2[i], dataValue2[i + 1]);
                        }
                    }
                }
                else if ((Agilent.SA.Types.WlanMimoType)_mimoType.Value == Agilent.SA.Types.WlanMimoType.Mimo2x1) // 2x1
                {
                    // 2x1 needs only the first pair of each list, so a length of at least 2 is the
                    // only bound checked.
                    if (dataValue == null)
                    {
                        _channelMatrixMimoGraph[0, 0].Text = "-999-j999";
                    }
                    else if (dataValue.Length < 2)
                    {
                        _channelMatrixMimoGraph[0, 0].Text = "-999-j999";
                    }
                    else
                    {
                        _channelMatrixMimoGraph[0, 0].Text = ConvertFloatTo2Numbers(dataValue[0], dataValue[1]);
                    }
                    if (dataValue2 == null)
                    {
                        _channelMatrixMimoGraph[0, 2].Text = "-999-j999";
                    }
                    else if (dataValue2.Length < 2)
                    {
                        _channelMatrixMimoGraph[0, 2].Text = "-999-j999";
                    }
                    else
                    {
                        _channelMatrixMimoGraph[0, 2].Text = ConvertFloatTo2Numbers(dataValue2[0], dataValue2[1]);
                    }
                }
                else if ((Agilent.SA.Types.WlanMimoType)_mimoType.Value == Agilent.SA.Types.WlanMimoType.Mimo4x4) // 4x4
                {
                    // Both branches write into columns 0..3. _isWin2 only selects whether segment
                    // 2 or segment 1 data fills them.
                    if (_isWin2)
                    {
                        for (int me = 0; me < 4; me++)
                        {
                            for (int ch = 0; ch < totalChan; ch++)
                            {
                                i = ((me * totalChan) + ch) * 2;
                                if (dataValue2 == null)
                                {
                                    _channelMatrixMimoGraph[me, ch].Text = "-999-j999";
                                }
                                else
                                {
                                    if (i >= dataValue2.Length)
                                    {
                                        _channelMatrixMimoGraph[me, ch].Text = "-999-j999";
                                    }
                                    else
                                    {
                                        _channelMatrixMimoGraph[me, ch].Text = ConvertFloatTo2Numbers(dataValue2[i], dataValue2[i + 1]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int me = 0; me < 4; me++)
                        {
                            for (int ch = 0; ch < totalChan; ch++)
                            {
                                i = ((me * totalChan) + ch) * 2;
                                if (dataValue == null)
                                {
                                    _channelMatrixMimoGraph[me, ch].Text = "-999-j999";
                                }
                                else if (i >= dataValue.Length)
                                {
                                    _channelMatrixMimoGraph[me, ch].Text = "-999-j999";
                                }
                                else
                                {
                                    _channelMatrixMimoGraph[me, ch].Text = ConvertFloatTo2Numbers(dataValue[i], dataValue[i + 1]);
                                }
                            }
                        }
                    }
                }
            }
            // Requests a repaint so the new cell texts and colours are drawn.
            this.Invalidate();
        }


        
        /// <summary>
        /// The parameter event may arrive off the UI thread, so the update is queued onto the
        /// control's thread through SafeBeginInvoke. The lambda reads the parameter's value at the
        /// time it runs, not when the event fired. Invalidate(false) repaints the grid without
        /// forcing its child controls to repaint.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter dirtyMarker = this._data.SafeGet<IBooleanParameter>("DirtyMarker");
                this._channelMatrixMimoGraph.DirtyMarker.Visible = dirtyMarker.Value;
                _channelMatrixMimoGraph.Invalidate(false);
            }));
        }

    }
}
