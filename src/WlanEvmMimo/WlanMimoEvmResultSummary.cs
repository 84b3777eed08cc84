/*
 * Shows averaged WLAN MIMO EVM measurement results as a numeric grid, either one column per
 * channel or one column per stream, as chosen by a constructor flag. The constructor looks up the
 * measurement's parameters by name in the parent's data dictionary and builds the grid control.
 * ControlActivate and ControlInactivate attach and detach a listener that shows or hides the
 * grid's dirty marker. DrawResults is the main entry point. It takes the channel and stream counts
 * from the radio standard and MIMO type, clears the grid, and writes formatted values for the
 * current view page. It then colours the RMS EVM row by pass or fail through limitTest and asks
 * the grid to redraw itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
	/// <summary>
    /// Numeric summary of the WLAN MIMO EVM results.
	/// </summary>
    [DesignerCategory("")]
    public class WlanMimoEvmResultSummary : ResultControl
	{
		#region Fields
		/// <summary>
		/// Designer component container; Dispose releases it only when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		// reference to our parent measurement object
		private Agilent.SA.Application.IMeasurement _ParentMeas;
        /// <summary>
        /// Grid control created in InitializeComponent and indexed as [row, column]; each cell
        /// carries the Text and ForeColor that DrawResults and limitTest set.
        /// </summary>
        private Agilent.SA.Graph.EvmNumericResultsMimo _evmNumericResultsMimo;
        // misc works
        private Agilent.SA.InstInterfaces.IDataDictionary _data;
        // properties below
        private IBooleanParameter _dirtyMarker;
        private IDoubleParameter _limitRmsEvm;
        /// <summary>
        /// MIMO type; together with the radio standard it chooses which grid layout and paging
        /// DrawResults and limitTest use.
        /// </summary>
        private IEnumParameter _mimoType;
		/// <summary>
		/// Radio standard; IsTwo80() on it selects the segmented 80+80 layouts, where the second
		/// segment's values come from the Seg2 arrays.
		/// </summary>
		private IEnumParameter _radioStd;
        /// <summary>
        /// View page number; 1 shows the first group of up to four columns, and other values show
        /// the second group.
        /// </summary>
        private IIntParameter _viewPage;
        private IDoubleParameterArray _rmsEvmAvgChArray;
        private IDoubleParameterArray _peakEvmAvgChArray;
        private IDoubleParameterArray _pilotEvmAvgChArray;
        private IDoubleParameterArray _dataEvmAvgChArray;
        private IDoubleParameterArray _freqErrAvgChArray;
        private IDoubleParameterArray _avgPwrAvgChArray;
        private IDoubleParameterArray _pkPwrAvgChArray;
        private IDoubleParameterArray _timeOffsetAvgChArray;
        private IDoubleParameterArray _rmsEvmAvgStrmArray;
        private IDoubleParameterArray _peakEvmAvgStrmArray;
        private IDoubleParameterArray _pilotEvmAvgStrmArray;
        private IDoubleParameterArray _dataEvmAvgStrmArray;
        /// <summary>
        /// Per-stream RMS EVM pass flags, indexed by stream; limitTest uses them to colour row 0
        /// white (pass) or red (fail).
        /// </summary>
        private IBooleanParameterArray _streamRmsEvmPassedArray;

        private IDoubleParameterArray _rmsEvmAvgChSeg2Array;
        private IDoubleParameterArray _peakEvmAvgChSeg2Array;
        private IDoubleParameterArray _pilotEvmAvgChSeg2Array;
        private IDoubleParameterArray _dataEvmAvgChSeg2Array;
        private IDoubleParameterArray _freqErrAvgChSeg2Array;
        private IDoubleParameterArray _avgPwrAvgChSeg2Array;
        private IDoubleParameterArray _pkPwrAvgChSeg2Array;
        private IDoubleParameterArray _timeOffsetAvgChSeg2Array;
        private IDoubleParameterArray _rmsEvmAvgStrmSeg2Array;
        private IDoubleParameterArray _peakEvmAvgStrmSeg2Array;
        private IDoubleParameterArray _pilotEvmAvgStrmSeg2Array;
        private IDoubleParameterArray _dataEvmAvgStrmSeg2Array;
        /// <summary>
        /// Pass flags for the second segment's streams in 80+80 mode, indexed by stream within that
        /// segment.
        /// </summary>
        private IBooleanParameterArray _streamSeg2RmsEvmPassedArray;        
        /// <summary>
        /// Number of streams output; limitTest uses it as the stream count outside 80+80 mode.
        /// </summary>
        private IIntParameter _strmOut;


        /// <summary>
        /// True shows per-channel results in seven rows; false shows per-stream EVM rows with limit
        /// colouring. It is fixed at construction and passed to the grid constructor.
        /// </summary>
        private bool _isChannelResults = true;
        /// <summary>
        /// Channel count used by the default channel branch of DrawResults; DrawResults overwrites
        /// it on every call.
        /// </summary>
        private int _chanCount = 2;
        /// <summary>
        /// Stream count used by the default stream branch of DrawResults; DrawResults overwrites it
        /// on every call, as with _chanCount.
        /// </summary>
        private int _strmCount = 2;

		#endregion Fields

        /// <summary>
        /// Builds the control for a parent measurement. The strmCount and chanCount arguments only
        /// seed the counts; DrawResults recomputes both from the MIMO parameters. chanCount also
        /// sizes the grid through InitializeComponent.
        /// </summary>
        public WlanMimoEvmResultSummary(Agilent.SA.Application.IMeasurement parent, int strmCount, int chanCount, bool isChannelResults = true)
		{
			_ParentMeas = parent;
			// The parent must implement IDataContainer; otherwise this explicit cast throws
			// InvalidCastException.
			_data = ((IDataContainer)_ParentMeas).DataDictionary;

            // The flag has to be set before InitializeComponent runs, because the grid constructor
            // receives _isChannelResults.
            _isChannelResults = isChannelResults;
            _chanCount = chanCount;
            _strmCount = strmCount;

            // Parameters are resolved once here and cached in fields; DrawResults and limitTest
            // read their current values on every call.
            _mimoType = _data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            _radioStd = _data.SafeGet<IEnumParameter>(NameStrings.WLANRadioStd);
            _viewPage = _data.SafeGet<IIntParameter>(NameStrings.MimoViewPageNumber);
            _dirtyMarker = _data.SafeGet<IBooleanParameter>(NameStrings.DirtyMarker);
            _limitRmsEvm = _data.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.LimitRmsEvm);
            _rmsEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChArray);
            _peakEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChArray);
            _pilotEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChArray);
            _dataEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChArray);
            _freqErrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrAvgChArray);
            _avgPwrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChArray);
            _pkPwrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChArray);
            _timeOffsetAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChArray);
            _rmsEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgArray);
            _peakEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgArray);
            _pilotEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgArray);
            _dataEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgArray);
            _streamRmsEvmPassedArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.StreamRmsEvmPassedArray);

            _rmsEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChSeg2Array);
            _peakEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChSeg2Array);
            _pilotEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChSeg2Array);
            _dataEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChSeg2Array);
            _freqErrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrAvgChSeg2Array);
            _avgPwrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChSeg2Array);
            _pkPwrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChSeg2Array);
            _timeOffsetAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChSeg2Array);
            _rmsEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgSeg2Array);
            _peakEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgSeg2Array);
            _pilotEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgSeg2Array);
            _dataEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgSeg2Array);
            _streamSeg2RmsEvmPassedArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.StreamSeg2RmsEvmPassedArray);
            // The stream output count is looked up under a key from the base WLAN EVM name
            // strings, not the MIMO ones.
            _strmOut = _data.SafeGet<IIntParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut);

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent(chanCount);

            // Must follow InitializeComponent, which is where the grid is created; before that
            // call the field is still null.
            DefaultMetrics = _evmNumericResultsMimo;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // When disposing is true the call is an explicit Dispose, and managed resources are
            // released. When it is false, only the base class cleanup runs.
            if (disposing)
            {
                if (null != components)
                {
                    components.Dispose();
                }
            }
            // The base class always gets its dispose call, whichever path was taken above.
            base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        public void InitializeComponent(int chCount)
		{

            _evmNumericResultsMimo = new Agilent.SA.Graph.EvmNumericResultsMimo(chCount, _isChannelResults, false, false, false, false);
            this.SuspendLayout();
            // NumericResults
            // 
            this._border.Size = new System.Drawing.Size(450, 330);
            _evmNumericResultsMimo.AnnotationOn = true;
            _evmNumericResultsMimo.BackColor = System.Drawing.SystemColors.ControlText;
            _evmNumericResultsMimo.CausesValidation = false;
            _evmNumericResultsMimo.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            _evmNumericResultsMimo.Dock = System.Windows.Forms.DockStyle.Fill;
            _evmNumericResultsMimo.Location = new System.Drawing.Point(0, 0);
            _evmNumericResultsMimo.MetricsAquaColor = System.Drawing.Color.Aqua;
            _evmNumericResultsMimo.MetricsBackColor = System.Drawing.Color.Black;
            _evmNumericResultsMimo.MetricsRedColor = System.Drawing.Color.Red;
            _evmNumericResultsMimo.MetricsTextColor = System.Drawing.Color.White;
            _evmNumericResultsMimo.MetricsWhiteColor = System.Drawing.Color.White;
            _evmNumericResultsMimo.MetricsYellowColor = System.Drawing.Color.Yellow;
            _evmNumericResultsMimo.Name = "_evmNumericResultsMimo";
            _evmNumericResultsMimo.Size = new System.Drawing.Size(450, 330);
            _evmNumericResultsMimo.TabIndex = 1;
            _evmNumericResultsMimo.Theme = Agilent.SA.Types.Themes.ScopeDefault;
            this.Controls.Add(this._evmNumericResultsMimo);
            // 
            // NumericResults
            // 
            this.Name = "WlanNumericResultsMimo";
            this.Size = new System.Drawing.Size(450, 330);
            this.Controls.SetChildIndex(this._evmNumericResultsMimo, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Starts watching the dirty marker parameter; it is meant to be paired with
        /// ControlInactivate, which removes the same subscription.
        /// </summary>
        public void ControlActivate()
        {
            // The subscription is registered through EventConnectionManager, keyed by the
            // parameter, so ControlInactivate can remove it by passing that same parameter.
            EventConnectionManager.Add(_dirtyMarker, DirtyMarkerValueChanged);

            // Runs the handler once right away, so the overlay matches the current value instead
            // of waiting for the next change.
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stops dirty-marker updates; after this the overlay keeps its last visibility until
        /// ControlActivate is called again.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(_dirtyMarker);
        }

        /// <summary>
        /// Colours the RMS EVM row (row 0) of each displayed stream column white on pass and red on
        /// fail. The stream-to-column mapping matches the layout DrawResults has just written. Only
        /// the stream view is tested, and only cells this method visits change colour.
        /// </summary>
        private void limitTest()
        {
            // Channel results get no pass/fail colouring; the whole method does nothing when
            // _isChannelResults is true.
            if (!_isChannelResults)  //Signal stream results are limit tested
            {
                // Outside 80+80 mode, the stream count comes from the stream output parameter and
                // paging applies above four streams.
                if (!_radioStd.IsTwo80())
                {
                    // With four or fewer streams all of them fit on one page, so stream i maps
                    // directly to column i.
                    if (_strmOut.Value <= 4) //the number of streams <= 4
                    {
                        // Example: with three streams output, flags 0, 1 and 2 colour columns 0, 1
                        // and 2. The pass-flag array must hold at least _strmOut entries.
                        for (int i = 0; i < _strmOut.Value; i++)
                        {
                            // The flag is read by index from the boolean parameter array; true
                            // keeps the normal white text.
                            if (_streamRmsEvmPassedArray[i].Value)
                            {
                                _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.White;
                            }
                            else
                            {
                                _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.Red;
                            }
                        }
                    }
                    else  //the number of streams > 4, should use VIEW PAGE to test streams
                    {
                        // More than four streams are split across two pages; a page value other
                        // than 1 or 2 recolours nothing.
                        if (_viewPage.Value == 1) //PAGE 1
                        {
                            // Page 1 always holds streams 0 to 3 in columns 0 to 3.
                            for (int i = 0; i < 4; i++)
                            {
                                if (_streamRmsEvmPassedArray[i].Value)
                                {
                                    _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.White;
                                }
                                else
                                {
                                    _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.Red;
                                }
                            }
                            // The early return ends the method; no other colouring follows on this
                            // path.
                            return;
                        }
                        else if (_viewPage.Value == 2) //PAGE 2, indicated by the _viewPage parameter, instead of the _mimoType enum parameter for Segment
                        {
                            // Page 2 holds streams from index 4 upward. Example: with six streams
                            // output, i runs 4 and 5 and colours columns 0 and 1.
                            for (int i = 4; i < _strmOut.Value; i++)
                            {
                                if (_streamRmsEvmPassedArray[i].Value)
                                {
                                    // The column is shifted back by 4 so the fifth stream lands in
                                    // the first column of page 2.
                                    _evmNumericResultsMimo[0, i-4].ForeColor = System.Drawing.Color.White;
                                }
                                else
                                {
                                    _evmNumericResultsMimo[0, i-4].ForeColor = System.Drawing.Color.Red;
                                }
                            }
                            return;
                        }                        
                    }
                }
                else //SEGMENTED 80+80 
                {

                    // Two streams per segment: the first segment's flags colour columns 0 and 1,
                    // and the second segment's flags colour columns 2 and 3.
                    if (_mimoType.Value == WlanMimoType.Segmented8080_2) //2 Streams
                    {
                        // Example: i = 1 tests first-segment stream 1 into column 1 and
                        // second-segment stream 1 into column 3.
                        for (int i = 0; i < 2; i++)
                        {
                            if (_streamRmsEvmPassedArray[i].Value) //RF1 Stream RMS EVM test
                            {
                                _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.White;
                            }
                            else
                            {
                                _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.Red;
                            }

                            // The second segment's flags come from their own array, indexed from 0
                            // like the first segment's.
                            if (_streamSeg2RmsEvmPassedArray[i].Value) //RF2 Stream RMS EVM test
                            {
                                // Columns are offset by 2 so the second segment sits to the right
                                // of the first.
                                _evmNumericResultsMimo[0, i + 2].ForeColor = System.Drawing.Color.White;
                            }
                            else
                            {
                                _evmNumericResultsMimo[0, i + 2].ForeColor = System.Drawing.Color.Red;
                            }
                        }
                    }
                    else if (_mimoType.Value == WlanMimoType.HighThroughputSegmented8080_1Stream) //1 Stream
                    {
                        // One stream per segment: columns 0 and 2 are tested, and columns 1 and 3
                        // stay blank, as DrawResults leaves them.
                        if (_streamRmsEvmPassedArray[0].Value) //RF1 Stream RMS EVM test
                        {
                            _evmNumericResultsMimo[0, 0].ForeColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            _evmNumericResultsMimo[0, 0].ForeColor = System.Drawing.Color.Red;
                        }

                        // The second segment's single stream is at index 0 of its own flag array
                        // and is shown in column 2.
                        if (_streamSeg2RmsEvmPassedArray[0].Value) //RF2 Stream RMS EVM test
                        {
                            _evmNumericResultsMimo[0, 2].ForeColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            _evmNumericResultsMimo[0, 2].ForeColor = System.Drawing.Color.Red;
                        }
                    }
                    else if (_mimoType.Value == WlanMimoType.Segmented8080_4) //4 Streams
                    {
                        //Stream 0 VIEW PAGE 1 (RF1)                        
                        if (_viewPage.Value == 1) //PAGE 1
                        {
                            // Four streams per segment: page 1 shows the first segment's four
                            // streams in columns 0 to 3.
                            for (int i = 0; i < 4; i++)
                            {
                                if (_streamRmsEvmPassedArray[i].Value)
                                {
                                    _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.White;
                                }
                                else
                                {
                                    _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.Red;
                                }
                            }
                        }
                        else  //Stream Seg2 VIEW PAGE 2 (RF2)
                        {
                            // Any page other than 1 shows the second segment, reusing columns 0 to
                            // 3 with that segment's flags.
                            for (int i = 0; i < 4; i++)
                            {
                                // The index stays 0 to 3 because each segment's flags are a
                                // separate array.
                                if (_streamSeg2RmsEvmPassedArray[i].Value)
                                {
                                    _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.White;
                                }
                                else
                                {
                                    _evmNumericResultsMimo[0, i].ForeColor = System.Drawing.Color.Red;
                                }
                            }
                        }
                    }
                }
            }
        }

		#region Public Methods

        /// <summary>
        /// Rebuilds the whole grid from the data dictionary. It works out counts and layout flags,
        /// clears old text, and fills cells for the current view mode and page. It then applies
        /// limit colours, hands the layout to the grid's own DrawResults, and invalidates the
        /// control.
        /// </summary>
        public void DrawResults()
        {
            // Channel/stream total for the current MIMO type from the shared helper; it sets the
            // counts outside 80+80 mode and is passed to the grid's DrawResults.
            int chSum = WlanEvmMimo.GetChannelStreamNumber(_mimoType);
                      
            // These flags mark which 80+80 layout applies. All stay false outside 80+80 mode and
            // for any 80+80 MIMO type other than the three checked below.
            bool isMimoType2 = false;
            bool isMimoType1 = false;
            bool isMimoType4 = false;
            // In 80+80 mode the counts are fixed per MIMO type. For any other MIMO type the counts
            // keep their earlier values and no flag is set, so neither 80+80 branch below writes
            // anything and the grid stays cleared.
            if (_radioStd.IsTwo80())
            {
                // Two streams per segment; the second segment's values are placed to the right in
                // columns 2 and 3.
                if (_mimoType.Value == WlanMimoType.Segmented8080_2) //2 Streams
                {
                    isMimoType2 = true;
                    _chanCount = 2;
                    _strmCount = 2;
                }
                else if (_mimoType.Value == WlanMimoType.HighThroughputSegmented8080_1Stream) //1 Stream
                {
                    isMimoType1 = true;
                    _chanCount = 1;
                    _strmCount = 1;
                }
                else if (_mimoType.Value == WlanMimoType.Segmented8080_4) //4 Streams
                {
                    isMimoType4 = true;
                    _chanCount = 4;
                    _strmCount = 4;
                }
            }
            else
            {
                // Outside 80+80 mode, channel and stream counts are equal and both come from the
                // helper's total.
                _chanCount = chSum;
                _strmCount = chSum;
            }

            

            // The control background follows the grid's metrics background so any area not covered
            // by the grid matches it.
            this.BackColor = _evmNumericResultsMimo.MetricsBackColor;

            // Erase old results
            for (int row = 0; row < _evmNumericResultsMimo.ChanColLabel.Length - 2; row++)
            {
                // Clears rows 0 up to ChanColLabel.Length minus 3 in columns 0 to 3. For example,
                // nine labels would clear rows 0 to 6, the seven rows the channel view writes.
                for (int j = 0; j < 4; j++)
                {
                    // Clearing first ensures that a layout using fewer rows or columns than the
                    // previous one shows no stale values. Examples are page 2 of six channels, or
                    // the stream view's four rows.
                    _evmNumericResultsMimo[row, j].Text = "";
                }
            }
            // Draw new results
            if (_isChannelResults)
            {
                // Channel view outside 80+80 mode, with rows 0 to 6 holding RMS, peak, pilot and
                // data EVM, frequency error, average power and peak power.
                if (!_radioStd.IsTwo80())
                {
                    // Eight channels do not fit in one page of four columns, so the view page
                    // decides which half is shown.
                    if (_mimoType.Value == WlanMimoType.Eight)
                    {
                        // Page 1 shows channels 0 to 3 in columns 0 to 3.
                        if (_viewPage.Value == 1) //PAGE1
                        {
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col));

                            }
                        }
                        else //PAGE2
                        {
                            for (int col = 0; col < 4; col++)
                            {
                                // Any page other than 1 shows channels 4 to 7; the array index is
                                // the column plus 4, so column 0 shows channel 4.
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col + 4));
                            }
                        }
                    }
                    else if (_mimoType.Value == WlanMimoType.Six)
                    {
                        // Six channels: page 1 shows channels 0 to 3, as in the eight-channel
                        // case.
                        if (_viewPage.Value == 1) //PAGE1
                        {
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col));
                            }
                        }
                        else //PAGE2
                        {
                            // Page 2 only has channels 4 and 5, so just columns 0 and 1 are filled
                            // and columns 2 and 3 stay blank from the erase step.
                            for (int col = 0; col < 2; col++)
                            {
                                // The index is again offset by 4 into the per-channel arrays.
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col + 4));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col + 4));
                            }
                        }
                    }
                    else
                    {
                        // Other MIMO types use one column per channel, with _chanCount just set
                        // from the helper's total.
                        for (int col = 0; col < _chanCount; col++)
                        {
                            // Each value is fetched by array name and index from the data
                            // dictionary through Utilities.GetFormattedValue, not through the
                            // cached parameter fields, and the result goes straight into the cell
                            // text.
                            _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col));
                            _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col));
                            _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col));
                        }
                    }
                } 
                else // Segmented 80+80, from the observation, the 80 + 80 arrays are in set of 4
                {                    
                    // 80+80 with two channels per segment: first-segment arrays fill columns 0 and
                    // 1, and the Seg2 arrays fill columns 2 and 3, both read at indexes 0 and 1.
                    if (isMimoType2) //2 Streams
                    {
                        // Example: col = 1 writes first-segment channel 1 into column 1 and
                        // second-segment channel 1 into column 3.
                        for (int col = 0; col < 2; col++) 
                        {
                            _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col));
                            _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col));
                            _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col));
                            _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col));

                            // The second segment reads the same index from its own Seg2 arrays,
                            // with the column shifted by 2.
                            _evmNumericResultsMimo[0, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChSeg2Array, "", col));
                            _evmNumericResultsMimo[1, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChSeg2Array, "", col));
                            _evmNumericResultsMimo[2, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChSeg2Array, "", col));
                            _evmNumericResultsMimo[3, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChSeg2Array, "", col));
                            _evmNumericResultsMimo[4, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChSeg2Array, "", col));
                            _evmNumericResultsMimo[5, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChSeg2Array, "", col));
                            _evmNumericResultsMimo[6, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChSeg2Array, "", col));
                        }
                    }
                    else if (isMimoType1)  //1 Stream
                    {
                        // One channel per segment: index 0 of each segment's arrays goes to column
                        // 0 and column 2, and columns 1 and 3 remain empty.
                        _evmNumericResultsMimo[0, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", 0));
                        _evmNumericResultsMimo[1, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", 0));
                        _evmNumericResultsMimo[2, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", 0));
                        _evmNumericResultsMimo[3, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", 0));
                        _evmNumericResultsMimo[4, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", 0));
                        _evmNumericResultsMimo[5, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", 0));
                        _evmNumericResultsMimo[6, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", 0));

                        _evmNumericResultsMimo[0, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChSeg2Array, "", 0));
                        _evmNumericResultsMimo[1, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChSeg2Array, "", 0));
                        _evmNumericResultsMimo[2, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChSeg2Array, "", 0));
                        _evmNumericResultsMimo[3, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChSeg2Array, "", 0));
                        _evmNumericResultsMimo[4, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChSeg2Array, "", 0));
                        _evmNumericResultsMimo[5, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChSeg2Array, "", 0));
                        _evmNumericResultsMimo[6, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChSeg2Array, "", 0));
                    }
                    else if (isMimoType4) //4 Streams
                    {
                        // Display results of Stream 0              
                        if (_viewPage.Value == 1)
                        {
                            // Four channels per segment: page 1 shows the first segment's channels
                            // 0 to 3.
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", col));
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col));
                            }
                        }
                        else
                        {
                            // Other pages show the second segment's four channels; the index
                            // restarts at 0 because the Seg2 arrays are separate.
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChSeg2Array, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChSeg2Array, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChSeg2Array, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChSeg2Array, "", col));
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChSeg2Array, "", col));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChSeg2Array, "", col));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChSeg2Array, "", col));
                            }
                        }     
                    }
                }
            }
            else //Stream EVM
            {
                // Stream view: only EVM rows 0 to 3 are normally filled, from the per-stream
                // arrays; rows 4 to 6 are filled only in the three-stream case below.
                if (!_radioStd.IsTwo80())
                {
                    //for basic(2 Streams)/8 Stream cases
                    if (_mimoType.Value == WlanMimoType.Eight)
                    {
                        // Eight streams are paged like eight channels: page 1 shows streams 0 to
                        // 3.
                        if (_viewPage.Value == 1) //PAGE1
                        {
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col));
                            }
                        }
                        else //PAGE2
                        {
                            // Any page other than 1 shows streams 4 to 7 in columns 0 to 3.
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col + 4));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col + 4));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col + 4));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col + 4));
                            }
                        }
                    }
                    else if (_mimoType.Value == WlanMimoType.Six)
                    {
                        // Six streams: page 1 shows streams 0 to 3.
                        if (_viewPage.Value == 1) //PAGE1
                        {
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col));
                            }
                        }
                        else //PAGE2
                        {
                            // Page 2 shows only streams 4 and 5 in columns 0 and 1.
                            for (int col = 0; col < 2; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col + 4));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col + 4));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col + 4));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col + 4));
                            }
                        }
                    }
                    else //for 2/3 streams, including the basic and segmented 80 + 80 Mimotypes
                    {
                        // One column per stream, with _strmCount equal to the helper's total here.
                        for (int col = 0; col < _strmCount; col++)
                        {
                            _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col));
                            _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col));
                            _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col));
                            _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col));
                        }
                        // With exactly three streams, rows 4 to 6 also show frequency error,
                        // average power and peak power. These come from the per-channel arrays at
                        // indexes 0 to 2; for other counts these rows stay blank.
                        if (_strmCount == 3)
                        {
                            for (int col = 0; col < 3; col++)
                            {
                                _evmNumericResultsMimo[4, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", col));
                                _evmNumericResultsMimo[5, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", col));
                                _evmNumericResultsMimo[6, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", col));
                            }
                        }
                    }
                }
                else //80 + 80 Mode
                {
                    // 80+80 with two streams per segment: first-segment streams go to columns 0
                    // and 1, and second-segment streams to columns 2 and 3.
                    if (isMimoType2) //2 Streams
                    {
                        for(int col=0; col<2;col++)
                        {
                            _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col));
                            _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col));
                            _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col));
                            _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col));

                            // Second-segment stream values come from the Seg2 arrays at the same
                            // index, two columns to the right.
                            _evmNumericResultsMimo[0, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgSeg2Array, "", col));
                            _evmNumericResultsMimo[1, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgSeg2Array, "", col));
                            _evmNumericResultsMimo[2, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgSeg2Array, "", col));
                            _evmNumericResultsMimo[3, col + 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgSeg2Array, "", col));
                        }
                    }
                    else if (isMimoType1) //1 Stream
                    {
                        // One stream per segment: index 0 of the first segment's arrays goes to
                        // column 0.
                        _evmNumericResultsMimo[0, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", 0));
                        _evmNumericResultsMimo[1, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", 0));
                        _evmNumericResultsMimo[2, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", 0));
                        _evmNumericResultsMimo[3, 0].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", 0));

                        // The second segment's single stream goes to column 2, matching the column
                        // limitTest colours for it.
                        _evmNumericResultsMimo[0, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgSeg2Array, "", 0));
                        _evmNumericResultsMimo[1, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgSeg2Array, "", 0));
                        _evmNumericResultsMimo[2, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgSeg2Array, "", 0));
                        _evmNumericResultsMimo[3, 2].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgSeg2Array, "", 0));
                    }
                    else if (isMimoType4) //4 Streams, separated in two views
                    {
                        // Four streams per segment are split into two views: page 1 shows the
                        // first segment.
                        if (_viewPage.Value == 1) //VIEW PAGE 1
                        {
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", col));
                            }
                        }
                        else
                        {
                            // Other pages show the second segment's four streams from the Seg2
                            // arrays at indexes 0 to 3.
                            for (int col = 0; col < 4; col++)
                            {
                                _evmNumericResultsMimo[0, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgSeg2Array, "", col));
                                _evmNumericResultsMimo[1, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgSeg2Array, "", col));
                                _evmNumericResultsMimo[2, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgSeg2Array, "", col));
                                _evmNumericResultsMimo[3, col].Text = string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgSeg2Array, "", col));
                            }   
                        }                     
                    }
                }
            }
            
            // Colouring is applied after all text is written and before the grid's own DrawResults
            // and the final Invalidate, so the repaint reflects both.
            limitTest();
            // The last argument to the grid tells it whether a page other than 1 is being shown;
            // the other arguments pass the total and the 80+80 layout flags worked out above.
            if (_viewPage.Value == 1)
            {
                // Page 1 call, with the page flag false.
                _evmNumericResultsMimo.DrawResults(chSum, _isChannelResults, isMimoType2, isMimoType1, isMimoType4, false);
            }
            else
            {
                // Any other page value passes true, the same rule the fill code above uses when it
                // treats every non-1 page as the second page.
                _evmNumericResultsMimo.DrawResults(chSum, _isChannelResults, isMimoType2, isMimoType1, isMimoType4, true);
            }

            // Requests a repaint of this control so the new text and colours are drawn.
            Invalidate();
        }
		#endregion Public Methods

        /// <summary>
        /// Called by ControlActivate directly and on dirty-marker changes while subscribed. The
        /// grid update is wrapped in a MethodInvoker and passed to ControlsHelper.SafeBeginInvoke
        /// with this control as target, instead of touching the grid directly.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(delegate
                {
                    // The parameter is looked up again by name when the delegate runs, so the
                    // value used is the one current at that moment.
                    IBooleanParameter dirtyMarker = _data.SafeGet<IBooleanParameter>(NameStrings.DirtyMarker);
                    // The overlay is shown exactly when the dirty-marker parameter is true.
                    _evmNumericResultsMimo.DirtyMarker.Visible = dirtyMarker.Value;
                    // Invalidate(false) repaints the grid itself without also invalidating its
                    // child controls.
                    _evmNumericResultsMimo.Invalidate(false);
                }));
        }

	}
}
