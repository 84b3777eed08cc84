/*
 * Fills a decoding-results metrics panel for the DVB-T EVM measurement from named entries in the
 * parent measurement's data dictionary. The constructor builds the inner
 * DigitalVideoDecodingResultsMetrics control and publishes it as DefaultMetrics. ControlActivate
 * and ControlInactivate hook and unhook the DirtyMarker parameter so the dirty indicator follows
 * it; each ControlActivate adds one subscription, so it needs a matching ControlInactivate.
 * DrawResults rewrites every value, label and preset text, recolors them through UpdateColors, and
 * invalidates the panel. Most text comes from Utilities.GetFormattedValue; the cell ID pair, the
 * hierarchy text and the placeholder dashes are built here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// Numeric display of the decoded TPS results and the preset analyzer settings.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class DecodingResultsMetrics : Agilent.SA.Application.Controls.ResultControl
	{
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Inner display whose value fields, labels, border and DirtyMarker this class writes; it
        /// is created in InitializeComponent and published as DefaultMetrics.
        /// </summary>
        private Agilent.SA.Graph.DigitalVideoDecodingResultsMetrics m_DigitalVideoDecodingResultsMetrics;
		private Agilent.SA.Application.IMeasurement m_ParentMeas;
		/// <summary>
		/// Data dictionary of the parent measurement; every displayed value and flag is looked up
		/// in it by name, through SafeGet or Utilities.GetFormattedValue.
		/// </summary>
		private Agilent.SA.InstInterfaces.IDataDictionary m_Data;

		/// <summary>
		/// InitializeComponent must run first because the inner control it creates is what gets
		/// assigned to DefaultMetrics; the parent must implement IDataContainer for the dictionary
		/// lookup.
		/// </summary>
		public DecodingResultsMetrics(Agilent.SA.Application.IMeasurement parent,EVMDigitalVideoViewContainer display)
		{
			this.InitializeComponent();

			// Store references to parent and its MeasurementData object
			m_ParentMeas = parent;
			m_Data = (m_ParentMeas as Agilent.SA.InstInterfaces.IDataContainer).DataDictionary;

			// Publish our metrics control to the DefaultMetricsDisplay property. 
			this.DefaultMetrics = m_DigitalVideoDecodingResultsMetrics;
		}

		/// <summary>
		/// Disposes the components container when one is present, then lets the base class dispose
		/// the control and its children.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the inner metrics control and adds it as a child; SetChildIndex with 0 puts it
		/// at the front of the z-order.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_DigitalVideoDecodingResultsMetrics = new Agilent.SA.Graph.DigitalVideoDecodingResultsMetrics();

			this.Controls.Add(this.m_DigitalVideoDecodingResultsMetrics);
			this.Controls.SetChildIndex(this.m_DigitalVideoDecodingResultsMetrics, 0);
		}

		/// <summary>
		/// After subscribing, the handler is called once directly, so the marker reflects the
		/// current flag at once instead of waiting for the next change.
		/// </summary>
		public void ControlActivate()
		{
			// Attach event handler to listen for value changes to the DIRTY flag
			Keysight.SA.Data.IBooleanParameter dirtyMarker = m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
			dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
			dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }
        public void ControlInactivate()
		{
			// Remove event handler hook on DIRTY flag value changes
			Keysight.SA.Data.IBooleanParameter dirtyMarker = m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
			// Removing a newly created delegate works because delegates to the same method on the
			// same instance compare equal, so this undoes the subscription made in
			// ControlActivate.
			dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

		/// <summary>
		/// Full redraw in a fixed order: border visibility, colors, the twelve TPS values, the cell
		/// ID pair, the twelve labels, the preset column, then Invalidate.
		/// </summary>
		public void DrawResults()
		{
			// Only show the screen annotations if both these are true
			if( !(m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value)
					|| !m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value)
			{
				// The border is hidden if either flag is false; for example ScreenAnnotState true
				// with SystemAnnotations false still hides it.
				m_DigitalVideoDecodingResultsMetrics.m_Border.Visible = false;
			}
			else
			{
				m_DigitalVideoDecodingResultsMetrics.m_Border.Visible = true;
			}
			
			// Colors are reapplied on every draw, so a change to MetricsTextColor or
			// MetricsBackColor shows at the next redraw.
			UpdateColors();
				
			//DigitalVideo_TPS results
		    m_DigitalVideoDecodingResultsMetrics.B17to22Value.Text = Utilities.GetFormattedValue(m_Data,"TPSLengthIndicator");
		    m_DigitalVideoDecodingResultsMetrics.B23to24Value.Text = Utilities.GetFormattedValue(m_Data,"TPSFrameNum");
		    m_DigitalVideoDecodingResultsMetrics.B25to26Value.Text = Utilities.GetFormattedValue(m_Data,"TPSConstellation");
		    m_DigitalVideoDecodingResultsMetrics.B27Value.Text = Utilities.GetFormattedValue(m_Data,"TPSInterleaver");
		    m_DigitalVideoDecodingResultsMetrics.B28to29Value.Text = Utilities.GetFormattedValue(m_Data,"TPSHierInfo");
            m_DigitalVideoDecodingResultsMetrics.B30to32Value.Text = Utilities.GetFormattedValue(m_Data, "TPSCodeRateH");
		    m_DigitalVideoDecodingResultsMetrics.B33to35Value.Text = Utilities.GetFormattedValue(m_Data,"TPSCodeRateL");
		    m_DigitalVideoDecodingResultsMetrics.B36to37Value.Text = Utilities.GetFormattedValue(m_Data,"TPSGuardInterval");
		    m_DigitalVideoDecodingResultsMetrics.B38to39Value.Text = Utilities.GetFormattedValue(m_Data,"TPSTransMode");
		    m_DigitalVideoDecodingResultsMetrics.B40to47Value.Text = Utilities.GetFormattedValue(m_Data,"TPSCellIdentifier");
            m_DigitalVideoDecodingResultsMetrics.B48Value.Text = Utilities.GetFormattedValue(m_Data, "TPSTimeSlicing");
		    m_DigitalVideoDecodingResultsMetrics.B49Value.Text = Utilities.GetFormattedValue(m_Data,"TPSMPE");

            //Show the cell ID results in hex or in Decimal, based on the autodetect state
            if ((m_Data.SafeGet <Keysight.SA.Data.IBooleanParameter>("TPSAutoDetectorState").Value
                    || m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("AutoTuneFlag").Value)
                && m_Data.SafeGet<Keysight.SA.Data.IIntParameter>("TPSCellID").Value != -1)
            {
                // Both cell ID boxes are filled only when TPSAutoDetectorState or AutoTuneFlag is
                // set and TPSCellID is not -1; a valid ID with both flags off still shows as "---"
                // in both boxes.
                int input = m_Data.SafeGet<Keysight.SA.Data.IIntParameter>("TPSCellID").Value;
                m_DigitalVideoDecodingResultsMetrics.CellIDHex.Text = Agilent.SA.Measurements.HexDecimalUtility.DecimalToHex(input, true);
                m_DigitalVideoDecodingResultsMetrics.CellIDDec.Text = Utilities.GetFormattedValue(m_Data, "TPSCellID");
            }
            else    //nothing decoded yet and hence value is -1
            {
                m_DigitalVideoDecodingResultsMetrics.CellIDHex.Text = "---";
                m_DigitalVideoDecodingResultsMetrics.CellIDDec.Text = "---";	
            }

		    //label names
		    m_DigitalVideoDecodingResultsMetrics.TPSLength_label.Text = Utilities.GetFormattedValue(m_Data,"TPSLengthIndicator_lable");
		    // Label texts also come from the dictionary, from the entries ending in _lable, so
		    // their wording is set by the measurement data rather than fixed here.
		    m_DigitalVideoDecodingResultsMetrics.FrameNum_label.Text = Utilities.GetFormattedValue(m_Data,"TPSFrameNum_lable");
		    m_DigitalVideoDecodingResultsMetrics.Constellation_label.Text = Utilities.GetFormattedValue(m_Data,"TPSConstellation_lable");
		    m_DigitalVideoDecodingResultsMetrics.Interleaver_label.Text = Utilities.GetFormattedValue(m_Data,"TPSInterleaver_lable");
		    m_DigitalVideoDecodingResultsMetrics.Hierarchy_label.Text = Utilities.GetFormattedValue(m_Data,"TPSHierInfo_lable");			
		    m_DigitalVideoDecodingResultsMetrics.HPCodeRate_label.Text = Utilities.GetFormattedValue(m_Data,"TPSCodeRateH_lable");		
		    m_DigitalVideoDecodingResultsMetrics.LPCodeRate_label.Text = Utilities.GetFormattedValue(m_Data,"TPSCodeRateL_lable");		
		    m_DigitalVideoDecodingResultsMetrics.GI_label.Text = Utilities.GetFormattedValue(m_Data,"TPSGuardInterval_lable");		
		    m_DigitalVideoDecodingResultsMetrics.TransmissionMode_label.Text = Utilities.GetFormattedValue(m_Data,"TPSTransMode_lable");		
		    m_DigitalVideoDecodingResultsMetrics.CellIdentifier_label.Text = Utilities.GetFormattedValue(m_Data,"TPSCellIdentifier_lable");		
		    m_DigitalVideoDecodingResultsMetrics.TimeSlicing_label.Text = Utilities.GetFormattedValue(m_Data,"TPSTimeSlicing_lable");
		    m_DigitalVideoDecodingResultsMetrics.MPE_label.Text = Utilities.GetFormattedValue(m_Data,"TPSMPE_lable");


		    //preset cell local variable results
		    m_DigitalVideoDecodingResultsMetrics.Constellation_Preset.Text = Utilities.GetFormattedValue(m_Data,"Mod Format");
            // For DVB-T the interleaver length (inner or outer) and the interleaver type are the same
            m_DigitalVideoDecodingResultsMetrics.Interleaver_Preset.Text = Utilities.GetFormattedValue(m_Data, "InnerInterlvType");
		    // The preset column shows the analyzer's own settings, read from the same dictionary,
		    // so they sit beside the decoded TPS values.
		    m_DigitalVideoDecodingResultsMetrics.HPCodeRate_Preset.Text = Utilities.GetFormattedValue(m_Data,"HPCodeRate");
		    m_DigitalVideoDecodingResultsMetrics.GI_Preset.Text = Utilities.GetFormattedValue(m_Data,"Guard Interval");
		    m_DigitalVideoDecodingResultsMetrics.Mode_Preset.Text = Utilities.GetFormattedValue(m_Data,"FFT Size");

            // Two custom variables controlled together, transmission mode and LPCode rate, need special handling

            // Hierarchical transmission flag
            if (!(m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Transmission").Value))
            {
                // if it is false, means it is a non hierarchical transmission mode
                m_DigitalVideoDecodingResultsMetrics.Transmission_Preset.Text = "Non hierarchical";
                // With the Transmission flag false the LP code rate preset is replaced by dashes
                // and LPCodeRate is not read at all.
                m_DigitalVideoDecodingResultsMetrics.LPCodeRate_Preset.Text = "---";
            }
            else
            {
                // Alpha is cast to enumAlpha and only ALPHA_1, ALPHA_2 and ALPHA_4 have cases; any
                // other value leaves Transmission_Preset holding the text the previous draw put
                // there.
                switch( (enumAlpha)m_Data.SafeGet<Keysight.SA.Data.IEnumParameter>("Alpha").Value) 
                {                            
                    case enumAlpha.ALPHA_1:
                        m_DigitalVideoDecodingResultsMetrics.Transmission_Preset.Text = "alpha = 1";
                        break;
                    case enumAlpha.ALPHA_2:
                        m_DigitalVideoDecodingResultsMetrics.Transmission_Preset.Text = "alpha = 2";
                        break;
                    case enumAlpha.ALPHA_4:
                        m_DigitalVideoDecodingResultsMetrics.Transmission_Preset.Text = "alpha = 4";
                        break;
                }
                //then select the LPCode rate result strings acquired
                m_DigitalVideoDecodingResultsMetrics.LPCodeRate_Preset.Text = Utilities.GetFormattedValue(m_Data, "LPCodeRate");
            }

			//cause repaint in case dirty went away. If dirty wasn't changing then we wouldn't get the paint message otherwise.
			base.Invalidate ();
		}

		#region Event handlers
		// Make the DIRTY flag visible or invisible
		private void dirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			// The update is handed to SafeBeginInvoke as a delegate that rereads DirtyMarker when
			// it runs, so it uses the flag's value at that moment and ignores sender and e;
			// Invalidate(false) repaints the inner control without invalidating its children.
			this.SafeBeginInvoke(new MethodInvoker(
				delegate
				{
					Keysight.SA.Data.IBooleanParameter dirtyMarker = m_Data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
					m_DigitalVideoDecodingResultsMetrics.DirtyMarker.Visible = dirtyMarker.Value;
					m_DigitalVideoDecodingResultsMetrics.Invalidate(false);
				}));
		}
		#endregion

		#region Utility functions
		/// <summary>
		/// Update metrics screen colors, eg. those set by User preferences.
		/// </summary>
		private void UpdateColors()
		{
			// The heading is fixed Aqua and the field labels fixed Yellow, while value and preset
			// fields follow MetricsTextColor and the panel background follows MetricsBackColor.
			m_DigitalVideoDecodingResultsMetrics.DecodingResults_label.ForeColor = System.Drawing.Color.Aqua;
			m_DigitalVideoDecodingResultsMetrics.B17to22Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B23to24Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B25to26Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B27Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B28to29Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B30to32Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B33to35Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B36to37Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B38to39Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B40to47Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B48Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.B49Value.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			
			m_DigitalVideoDecodingResultsMetrics.TPSLength_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.FrameNum_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.Constellation_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.Interleaver_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.Hierarchy_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.HPCodeRate_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.LPCodeRate_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.GI_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.TransmissionMode_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.CellIdentifier_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.TimeSlicing_label.ForeColor = System.Drawing.Color.Yellow;
			m_DigitalVideoDecodingResultsMetrics.MPE_label.ForeColor = System.Drawing.Color.Yellow;
			
			m_DigitalVideoDecodingResultsMetrics.Constellation_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.Interleaver_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.Transmission_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.HPCodeRate_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.LPCodeRate_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.GI_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;
			m_DigitalVideoDecodingResultsMetrics.Mode_Preset.ForeColor = m_DigitalVideoDecodingResultsMetrics.MetricsTextColor;

			this.BackColor = m_DigitalVideoDecodingResultsMetrics.MetricsBackColor;
		}
		#endregion

	}
}
