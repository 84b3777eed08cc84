/*
 * Displays phase-error, frequency-error, I/Q and T0 metrics together with demodulated bits, fed by
 * named parameters from a shared data dictionary into a PferMetricsAndDemodBits display. The
 * constructor builds that display, caches parameter references once, and subscribes to theme
 * changes. After that, each UpdateResults call refreshes the numeric metrics, rewrites the bit
 * text lines, colors the midamble span inside that fresh text, and sets the fail indicators. Theme
 * changes, and activation of the control, reset the foreground and background colors of every bit
 * text box.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.Common;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static Agilent.SA.Graph.PferMetricsAndDemodBits;

namespace Agilent.SA.Measurements.GmskPfer
{
	[System.ComponentModel.DesignerCategory("")]
	public class PferDataBitsResultControl : ResultControl
	{
		/// <summary>
		/// Only this many bit lines are cleared when fewer lines of data arrive.
		/// </summary>
		const int DEFAULT_DATA_BIT_LINES = 3;
		/// <summary>
		/// Bit text layout is 50 symbols per line in 5 blocks of 10, with blocks joined by 4
		/// spaces. SetColorForSyncWord computes character positions from the same constants, so the
		/// formatting and the coloring must change together.
		/// </summary>
		const int NUM_OF_SYMBOLS_PER_LINE = 50;
		const int NUM_OF_BLOCKS_PER_LINE = 5;
		const int NUM_OF_SYMBOLS_PER_BLOCK = 10;
		const int NUM_OF_SPACES_PER_BLOCK = 4;

		private System.ComponentModel.IContainer components;
		private IDataDictionary m_data;
		/// <summary>
		/// Holds the bits trace; it is passed by ref to CopyToArray on every update rather than
		/// being allocated here.
		/// </summary>
		private double[] m_demodBitsDbl = null;
		private PferMetricsAndDemodBits m_resultMetricsDisplay;

		/// <summary>
		/// Resolved once in InitializeDataObjects. The `as` casts give null for a missing or
		/// differently typed entry, and UpdateMetrics reads these without null checks.
		/// </summary>
		private IDoubleParameter m_rmsPhaseError;
		private IDoubleParameter m_peakPhaseError;
		private IDoubleParameter m_peakPhaseErrSymbol;
		private IDoubleParameter m_freqError;
		private IDoubleParameter m_iqOffset;
		private IDoubleParameter m_t0Offset;
		private IDoubleParameter m_maxRmsPhaseError;
		private IDoubleParameter m_maxPeakPhaseError;
		private IDoubleParameter m_maxPeakPhaseErrSymbol;
		private IDoubleParameter m_maxFreqError;
		private IDoubleParameter m_maxIqOffset;
		private IDoubleParameter m_maxT0Offset;
		/// <summary>
		/// Element 7 of the result trace array; its first three values are read as pass/fail flags
		/// for RMS phase, peak phase and frequency error.
		/// </summary>
		private SAListParameter<double> m_PassFailList;
		private IIntParameter m_midambleOffset;
		private IIntParameter m_midambleLength;
		private IIntParameter m_detectedTscValue;

		public PferMetricsAndDemodBits ResultMetrics
		{
			get { return m_resultMetricsDisplay; }
		}

		public PferDataBitsResultControl(IDataDictionary data)
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			
			// The data dictionary must be stored before InitializeDataObjects, which reads every
			// parameter from it.
			m_data = data;
			InitializeDataObjects();
			
			var themesParam = m_data.SafeGet<IEnumParameter>("Themes");
			// Theme changes only recolor the bit text boxes; metric colors are left to the display
			// itself.
			EventConnectionManager.Add(themesParam, (sender, args) => OnThemes_ValueChanged(sender, args));

			// m_resultMetricsDisplay already exists here because InitializeComponent created it.
			DefaultMetrics = m_resultMetricsDisplay;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_resultMetricsDisplay = new PferMetricsAndDemodBits();
			this.SuspendLayout();
			// 
			// _border  (from ResultControl)
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 616);
			// 
			// m_resultMetricsDisplay
			// 
			this.m_resultMetricsDisplay.BackColor = System.Drawing.Color.Black;
			this.m_resultMetricsDisplay.CausesValidation = false;
			this.m_resultMetricsDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_resultMetricsDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_resultMetricsDisplay.Location = new System.Drawing.Point(0, 0);
			this.m_resultMetricsDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
			this.m_resultMetricsDisplay.MetricsBackColor = System.Drawing.Color.Black;
			this.m_resultMetricsDisplay.MetricsRedColor = System.Drawing.Color.Red;
			this.m_resultMetricsDisplay.MetricsTextColor = System.Drawing.Color.White;
			this.m_resultMetricsDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
			this.m_resultMetricsDisplay.Name = "m_resultMetricsDisplay";
			this.m_resultMetricsDisplay.Size = new System.Drawing.Size(840, 616);
			this.m_resultMetricsDisplay.TabIndex = 1;
			this.m_resultMetricsDisplay.Theme = default(Agilent.SA.Types.Themes);
			// 
			// PferPolarResultControl
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add(this.m_resultMetricsDisplay);
			this.Name = "PferPolarResultControl";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_resultMetricsDisplay, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}

		private void InitializeDataObjects()
		{
			m_rmsPhaseError = m_data.SafeGet("Average RMS Phase Error") as IDoubleParameter;
			m_peakPhaseError = m_data.SafeGet("Average Peak Phase Error") as IDoubleParameter;
			m_peakPhaseErrSymbol = m_data.SafeGet("Average Peak Phase Error Symbol Position") as IDoubleParameter;
			m_freqError = m_data.SafeGet("Average Frequency Error") as IDoubleParameter;
			m_iqOffset = m_data.SafeGet("I/Q Origin Offset") as IDoubleParameter;
			m_t0Offset = m_data.SafeGet("Average T0 Offset") as IDoubleParameter;
			m_maxRmsPhaseError = m_data.SafeGet("Maximum RMS Phase Error") as IDoubleParameter;
			m_maxPeakPhaseError = m_data.SafeGet("Maximum Peak Phase Error") as IDoubleParameter;
			m_maxPeakPhaseErrSymbol = m_data.SafeGet("Maximum Peak Phase Error Symbol Position") as IDoubleParameter;
			m_maxFreqError = m_data.SafeGet("Maximum Frequency Error") as IDoubleParameter;
			m_maxIqOffset = m_data.SafeGet("Maximum I/Q Origin Offset") as IDoubleParameter;
			m_maxT0Offset = m_data.SafeGet("Maximum T0 Offset") as IDoubleParameter;
			// The list parameter at index 7 is cached here, whereas index 6, the bits, is looked
			// up again on every UpdateDemodBits call.
			m_PassFailList = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray")[7];
			m_midambleOffset = m_data.SafeGet("MidambleOffset") as IIntParameter;
			m_midambleLength = m_data.SafeGet("MidambleLength") as IIntParameter;
			m_detectedTscValue = m_data.SafeGet("TscAutoDetected") as IIntParameter;
		}
		#endregion

		/// <summary>
		/// Order matters: SetColorForSyncWord selects character ranges in the text UpdateDemodBits
		/// has just written, so it must follow that call.
		/// </summary>
		public void UpdateResults()
		{
			UpdateMetrics();
			UpdateDemodBits();
			// The midamble offset and length are in symbols; they are converted to character
			// positions inside the spaced lines.
			SetColorForSyncWord(m_midambleOffset.Value, m_midambleLength.Value, m_resultMetricsDisplay.MetricsAquaColor);
			UpdatePassFail();
		}

		private void UpdatePassFail()
		{
			// With the limit test off, all three fail indicators are hidden regardless of the
			// pass/fail list.
			bool limitTest = m_data.ExtractBoolVal("Limit Test");
			if (limitTest)
			{
				var averageTypeObj = m_data.SafeGet("Average Type") as IEnumParameter;
				// Average type Average turns ShowFailAtMaxResult on; any other type turns it off.
				if ((AverageType)averageTypeObj.Value == AverageType.Average)
					m_resultMetricsDisplay.ShowFailAtMaxResult = true;
				else
					m_resultMetricsDisplay.ShowFailAtMaxResult = false;
				
				// If the list has fewer than three values, the indicators keep whatever visibility
				// the previous update left.
				if (m_PassFailList.Value.Length >= 3)
				{
					// Any nonzero flag counts as a failure and shows the indicator.
					m_resultMetricsDisplay.FailIndRmsPhaseErr.Visible = (m_PassFailList.Value[0] == 0) ? false : true;
					m_resultMetricsDisplay.FailIndPeakPhaseErr.Visible = (m_PassFailList.Value[1] == 0) ? false : true;
					m_resultMetricsDisplay.FailIndFreqErr.Visible = (m_PassFailList.Value[2] == 0) ? false : true;
				}
			}
			else
			{
				m_resultMetricsDisplay.FailIndRmsPhaseErr.Visible = false;
				m_resultMetricsDisplay.FailIndPeakPhaseErr.Visible = false;
				m_resultMetricsDisplay.FailIndFreqErr.Visible = false;
			}
		}

		private void UpdateMetrics()
		{
			// A parameter still equal to its default value is treated as having no result and is
			// shown as NaN, not as the default number.
			m_resultMetricsDisplay.MaxRmsPhaseErr = (m_maxRmsPhaseError.Value == m_maxRmsPhaseError.DefaultValue) ? double.NaN : m_maxRmsPhaseError.Value;
			m_resultMetricsDisplay.MaxPeakPhaseErr = (m_maxPeakPhaseError.Value == m_maxPeakPhaseError.DefaultValue) ? double.NaN : m_maxPeakPhaseError.Value;
			m_resultMetricsDisplay.MaxPeakPhaseSymbolPosition = (m_maxPeakPhaseErrSymbol.Value == m_maxPeakPhaseErrSymbol.DefaultValue) ? double.NaN : m_maxPeakPhaseErrSymbol.Value;

			m_resultMetricsDisplay.MaxFreqError = (m_maxFreqError.Value == m_maxFreqError.DefaultValue) ? double.NaN : m_maxFreqError.Value;
			m_resultMetricsDisplay.MaxIqOffset = (m_maxIqOffset.Value == m_maxIqOffset.DefaultValue) ? double.NaN : m_maxIqOffset.Value;
			m_resultMetricsDisplay.MaxT0Offset = (m_maxT0Offset.Value == m_maxT0Offset.DefaultValue) ? double.NaN : m_maxT0Offset.Value;

			m_resultMetricsDisplay.AvgRmsPhaseErr = (m_rmsPhaseError.Value == m_rmsPhaseError.DefaultValue) ? double.NaN : m_rmsPhaseError.Value;
			m_resultMetricsDisplay.AvgPeakPhaseErr = (m_peakPhaseError.Value == m_peakPhaseError.DefaultValue) ? double.NaN : m_peakPhaseError.Value;
			m_resultMetricsDisplay.AvgPeakPhaseSymbolPosition = (m_peakPhaseErrSymbol.Value == m_peakPhaseErrSymbol.DefaultValue) ? double.NaN : m_peakPhaseErrSymbol.Value;
			m_resultMetricsDisplay.AvgFreqError = (m_freqError.Value == m_freqError.DefaultValue) ? double.NaN : m_freqError.Value;
			m_resultMetricsDisplay.AvgIqOffset = (m_iqOffset.Value == m_iqOffset.DefaultValue) ? double.NaN : m_iqOffset.Value;
			m_resultMetricsDisplay.AvgT0Offset = ((double)m_t0Offset.Value == m_t0Offset.DefaultValue) ? double.NaN : m_t0Offset.Value;

			// The detected TSC value is passed through without the default-to-NaN check.
			m_resultMetricsDisplay.TscValue = m_detectedTscValue.Value;
		}

		private void UpdateDemodBits()
		{
			// use all data
			var dataBits = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
			// Index 6 of the result trace array holds the bits. A null or empty trace returns
			// early, leaving the previous text on screen.
			var bits = dataBits[6].Value;
			if (bits == null || bits.Length == 0)
			{
				return;
			}
			Agilent.SA.Measurements.DemodMeasUtil.WcdmaCommonUtil.CopyToArray(bits, ref m_demodBitsDbl);
			// fills the 3 lines with 150 bits, unused lines are cleared

			int totalBitsLength = m_demodBitsDbl.Length;
			// Line count rounds up: 120 bits give 2 full lines plus 20 remaining, so itemCount is
			// 3.
			int itemCount = totalBitsLength / NUM_OF_SYMBOLS_PER_LINE;
			int remaining = totalBitsLength % NUM_OF_SYMBOLS_PER_LINE;
			if (remaining > 0)
				itemCount += 1; // for the remaining items
			
			int i;
			if (itemCount < DEFAULT_DATA_BIT_LINES)
			{
				for (int j = itemCount; j < DEFAULT_DATA_BIT_LINES; j++)
				{
					m_resultMetricsDisplay.DemodBitsRichTextBox[j].Text = "";
				}
			}
			int line;
			for (i = 0, line = 0; (line < itemCount) && (i < totalBitsLength); line++)
			{
				StringBuilder builder = new StringBuilder();
				for (int blkLine = 0; blkLine < NUM_OF_BLOCKS_PER_LINE && i < totalBitsLength; blkLine++)
				{
					for (int j = 0; j < NUM_OF_SYMBOLS_PER_BLOCK && i<totalBitsLength; ++i, j++)
					{
						// Each bit value is truncated to an int and appended as its decimal
						// digits.
						int item = (int)m_demodBitsDbl[i];
						builder.Append(item.ToString());
					}
					// Four spaces separate blocks 0 to 3 from the next block; none follow the
					// fifth block of a line.
					if ((blkLine < 4) && (i < (totalBitsLength - 1)))
					{
						builder.Append("    ");
					}
				}
				m_resultMetricsDisplay.DemodBitsRichTextBox[line].Text = builder.ToString();
			}
		}

		private void SetColorForSyncWord(int offsetIndex, int length, Color color)
		{
            // Nothing is colored for an empty length or a negative offset.
            if (length < 1 || offsetIndex < 0)
                return;
            int endIndex = offsetIndex + length - 1;
            int offsetLine = offsetIndex / NUM_OF_SYMBOLS_PER_LINE;
            int offsetEndLine = endIndex / NUM_OF_SYMBOLS_PER_LINE;
            int lines = offsetEndLine - offsetLine + 1;
            int selectStartIndex = offsetIndex % NUM_OF_SYMBOLS_PER_LINE;
            int blockNumberHead = selectStartIndex / NUM_OF_SYMBOLS_PER_BLOCK;
            selectStartIndex += blockNumberHead*NUM_OF_SPACES_PER_BLOCK;//switch to block-based index, each block contains 10 symbols and is concatenating with 4 spaces
            // A full line is 50 symbols plus 4 gaps of 4 spaces, 66 characters.
            int lineSymbolsCount = NUM_OF_SYMBOLS_PER_LINE + (NUM_OF_BLOCKS_PER_LINE - 1) * NUM_OF_SPACES_PER_BLOCK;//each line contains 5 blocks and 4 * 4 spaces; 
            if (lines == 1)//if the length sync word is within one line, only do the selecting/coloring in that line
            {
                //transform from symbol index to block+space based index
                int blockNumberTail = (endIndex % NUM_OF_SYMBOLS_PER_LINE) / NUM_OF_SYMBOLS_PER_BLOCK - blockNumberHead; //get the end of symbol index in each block based
                // Every block boundary crossed within the word adds 4 spaces. Offset 63, length 26:
                // endIndex 88, end block 38/10 = 3 minus start block 1 = 2, selection 26 + 8 = 34 characters.
                int selectLength = length + blockNumberTail * NUM_OF_SPACES_PER_BLOCK;

                m_resultMetricsDisplay.DemodBitsRichTextBox[offsetLine].Select(selectStartIndex, selectLength);
                m_resultMetricsDisplay.DemodBitsRichTextBox[offsetLine].SelectionColor = color;
            }
            else if(lines > 1)//selecting the sync word accross lines
            {
                // On the first line the selection runs from the start character to the line end.
                // Middle lines are selected in full, and the last line is selected up to the end
                // symbol.
                for (int i = offsetLine;i<=offsetEndLine;++i)
                {
                    if(i == offsetLine)
                        m_resultMetricsDisplay.DemodBitsRichTextBox[i].Select(selectStartIndex, lineSymbolsCount - selectStartIndex +1);
                    else if (i < offsetEndLine)
                        m_resultMetricsDisplay.DemodBitsRichTextBox[i].Select(0, lineSymbolsCount);
                    else
                    {
                        // Position of the end symbol within the last line, converted to a
                        // character index by adding 4 spaces per preceding block.
                        int lineTail = endIndex - i * NUM_OF_SYMBOLS_PER_LINE;
                        blockNumberHead = lineTail / NUM_OF_SYMBOLS_PER_BLOCK;
                        lineTail += (blockNumberHead *  NUM_OF_SPACES_PER_BLOCK);
                        m_resultMetricsDisplay.DemodBitsRichTextBox[i].Select(0, lineTail);
                    }
                    m_resultMetricsDisplay.DemodBitsRichTextBox[i].SelectionColor = color;
                }
            }
		}
		
		private void OnThemes_ValueChanged(object sender, EventArgs e)
		{
			// The recoloring is posted through ControlsHelper.SafeBeginInvoke on this control
			// rather than run directly inside the event handler.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				for (int line = 0; line < m_resultMetricsDisplay.DemodBitsRichTextBox.Length; line++)
				{
					m_resultMetricsDisplay.DemodBitsRichTextBox[line].ForeColor = m_resultMetricsDisplay.MetricsTextColor;
					m_resultMetricsDisplay.DemodBitsRichTextBox[line].BackColor = m_resultMetricsDisplay.MetricsBackColor;
				}
			}
			));
		}

		protected override void Activate()
		{
			// Activation reapplies the theme colors; the null event args are unused by the
			// handler.
			OnThemes_ValueChanged(this, null);
		}

		/// <summary>
		/// Empty resource hooks; no resources are prepared or released.
		/// </summary>
		public void PrepareResources()
		{
		}
		public void ReleaseResources()
		{
		}
	}
}
