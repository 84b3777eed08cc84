/*
 * Shows the decoded DVB-T2 L1 signalling of a T2 EVM measurement as a configuration panel and a
 * per-PLP table. The constructor builds a DVBT2PLPLocation child and caches the measurement's data
 * dictionary. DrawResults then reads named parameters from that dictionary, turns their raw codes
 * into display text and pushes a row array into the child through SetPLPTableValue. When L1
 * decoding has failed, every field becomes "---" and the table shrinks to a single placeholder
 * row. ControlActivate and ControlInactivate attach and detach a DirtyMarker handler, which
 * toggles the child's dirty marker separately from DrawResults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.ArrayExtensions;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Result pane that hosts the PLP table. The base ResultControl supplies _border and
    /// DefaultMetrics, which the code below uses.
    /// </summary>
    [DesignerCategory("")] // Prevents design-time surface getting AMB
    public class PLPLocationControl : Agilent.SA.Application.Controls.ResultControl
	{
        #region Private members ---------------------------------------------

        private System.ComponentModel.IContainer components ;

        /// <summary>
        /// Cast from the IMeasurement passed to the constructor so that DrawResults can read
        /// L1ResultsInvalid.
        /// </summary>
        private T2EVMMeasurement m_ParentMeas;
        private T2EVMViewContainer m_ParentDisplay;
        /// <summary>
        /// Source of every value drawn here, looked up by parameter name with SafeGet.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private Agilent.SA.Graph.DVBT2PLPLocation m_PLPConfig;
        /// <summary>
        /// Row buffer handed to m_PLPConfig on each draw. It is reused while its length matches the
        /// number of rows needed and reallocated otherwise, so rows that are not rewritten keep
        /// their earlier text.
        /// </summary>
        private Agilent.SA.Graph.DVBT2PLPConfigTableMember[] m_ResultTableElements;
        #endregion //---------------------------------------------------------

        #region ctor

        public PLPLocationControl(Agilent.SA.Application.IMeasurement parent, T2EVMViewContainer display)
		{
            // Must run first: it creates m_PLPConfig, which is assigned to DefaultMetrics below.
            // In the other order, DefaultMetrics would receive null.
            InitializeComponent();
 
            // Throws InvalidCastException if parent is any other IMeasurement type.
            m_ParentMeas = (T2EVMMeasurement)parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            // Registers the table control as the pane's default metrics view.
            DefaultMetrics = m_PLPConfig;
        }

        /// <summary>
        /// Method to initialize the PLP configuration table display
        /// </summary>

        private void InitializeComponent()
        {
            m_PLPConfig = new Agilent.SA.Graph.DVBT2PLPLocation();
            SuspendLayout();
            _border.Size = new System.Drawing.Size(440, 380);
            // 
            // PLP Configuration Table Display
            // 
            m_PLPConfig.AnnotationOn = true;
            m_PLPConfig.BackColor = System.Drawing.Color.Black;
            m_PLPConfig.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            m_PLPConfig.Location = new System.Drawing.Point(3, 3);
            m_PLPConfig.MetricsAquaColor = System.Drawing.Color.Aqua;
            m_PLPConfig.MetricsBackColor = System.Drawing.Color.Black;
            m_PLPConfig.MetricsRedColor = System.Drawing.Color.Red;
            m_PLPConfig.MetricsTextColor = System.Drawing.Color.White;
            m_PLPConfig.MetricsWhiteColor = System.Drawing.Color.White;
            m_PLPConfig.MetricsYellowColor = System.Drawing.Color.Yellow;
            m_PLPConfig.Name = "m_PLPConfig";
            m_PLPConfig.Size = new System.Drawing.Size(435, 295);
            m_PLPConfig.TabIndex = 1;
            m_PLPConfig.Theme = Agilent.SA.Types.Themes.Default;

            // 
            // CompleteControl
            //
            BackColor = System.Drawing.SystemColors.ControlText;
            Controls.Add(m_PLPConfig);
            Name = "PLPLocationControl";
            Size = new System.Drawing.Size(440, 380);
            Controls.SetChildIndex(m_PLPConfig, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);
            

        }
        #endregion ctor

        /// <summary>
        /// Disposes the components container only on an explicit dispose (disposing true). The base
        /// call always runs so that the control and its child controls are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region IResultControl methods ---------------------------------------
        /// <summary>
        /// Subscribes to DirtyMarker changes, then calls the handler once so the marker reflects
        /// the current value at once instead of waiting for the next change. Each call adds another
        /// subscription, so each call must be balanced by ControlInactivate.
        /// </summary>
        public void ControlActivate()
		{
            var dirtyMarkerPara = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarkerPara.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches the handler attached by ControlActivate, so DirtyMarker changes no longer reach
        /// this pane.
        /// </summary>
        public void ControlInactivate()
		{
            var dirtyMarkerPara = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarkerPara.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Refreshes the whole pane from the data dictionary: visibility, background, the
        /// configuration fields and the PLP table, then requests a repaint. A value not matched by
        /// one of the switches below leaves that field's previous text in place.
        /// </summary>
        public void DrawResults()
        {

            // The table is shown only when both ScreenAnnotState and SystemAnnotations are true;
            // if either is false, it is hidden.
            if ((!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value) || (!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value))
            {
                m_PLPConfig.Visible = false;
            }
            else
            {
                m_PLPConfig.Visible = true;
            }
            // Copies the table's MetricsBackColor to the pane so the area around the child matches
            // it.
            UpdateColors();

            // PLP Configuration Table Contents
            if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("L1DecodeErrFlag").Value || m_ParentMeas.L1ResultsInvalid)
            {
                // Reached when L1DecodeErrFlag is set or the measurement reports L1ResultsInvalid;
                // every configuration field then shows "---".
                m_PLPConfig.FFTSize.Text = "---";
                m_PLPConfig.GI.Text = "---";
                m_PLPConfig.PilotPattern.Text = "---";
                m_PLPConfig.CarrierMode.Text = "---";
                m_PLPConfig.PAPR.Text = "---";
                m_PLPConfig.Mod_Post.Text = "---";

                // The table is cut to exactly one row. An existing one-row array is reused, and
                // any other length, or no array yet, is replaced. For example, after a 3-PLP
                // result the next failed decode allocates a new 1-element array.
                if (m_ResultTableElements == null || (m_ResultTableElements.Length != 1))
                {
                    m_ResultTableElements = new Agilent.SA.Graph.DVBT2PLPConfigTableMember[1];
                }

                // The single row is filled entirely with "---" so no field from a previous result
                // survives.
                m_ResultTableElements[0].PLPName = "---";
                m_ResultTableElements[0].PLPID = "---";
                m_ResultTableElements[0].PLPGroupID = "---";
                m_ResultTableElements[0].FECType = "---";
                m_ResultTableElements[0].FECBlock = "---";
                m_ResultTableElements[0].ModType = "---";
                m_ResultTableElements[0].Rotation = "---";
                m_ResultTableElements[0].CodeRate = "---";


            }
            else
            {
                // FFTSize_B holds the FFT point count itself, so the cases are sizes, not codes:
                // 16384 shows as "16K". Any other value keeps the prior text.
                switch ((int)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("FFTSize_B").Value)
                {
                    case 1024:
                        m_PLPConfig.FFTSize.Text = "1K";
                        break;
                    case 2048:
                        m_PLPConfig.FFTSize.Text = "2K";
                        break;
                    case 4096:
                        m_PLPConfig.FFTSize.Text = "4K";
                        break;
                    case 8192:
                        m_PLPConfig.FFTSize.Text = "8K";
                        break;
                    case 16384:
                        m_PLPConfig.FFTSize.Text = "16K";
                        break;
                    case 32768:
                        m_PLPConfig.FFTSize.Text = "32K";
                        break;
                }
                // Cast to the guard-interval enum. The seven listed fractions map to their text,
                // and an unlisted value keeps the previous text.
                switch ((Agilent.SA.Measurements.enumGaurdInterval)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("GI_B").Value)
                {
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_1_4:
                        m_PLPConfig.GI.Text = "1/4";
                        break;
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_1_8:
                        m_PLPConfig.GI.Text = "1/8";
                        break;
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_1_16:
                        m_PLPConfig.GI.Text = "1/16";
                        break;
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_1_32:
                        m_PLPConfig.GI.Text = "1/32";
                        break;
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_1_128:
                        m_PLPConfig.GI.Text = "1/128";
                        break;
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_19_128:
                        m_PLPConfig.GI.Text = "19/128";
                        break;
                    case Agilent.SA.Measurements.enumGaurdInterval.GAURDINTERVAL_19_256:
                        m_PLPConfig.GI.Text = "19/256";
                        break;
                }
                // Pilot pattern codes 1 to 8 become PP1 to PP8. There is no default case, so other
                // codes leave the field unchanged.
                switch ((int)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("PilotPattern_B").Value)
                {
                    case 1:
                        m_PLPConfig.PilotPattern.Text = "PP1";
                        break;
                    case 2:
                        m_PLPConfig.PilotPattern.Text = "PP2";
                        break;
                    case 3:
                        m_PLPConfig.PilotPattern.Text = "PP3";
                        break;
                    case 4:
                        m_PLPConfig.PilotPattern.Text = "PP4";
                        break;
                    case 5:
                        m_PLPConfig.PilotPattern.Text = "PP5";
                        break;
                    case 6:
                        m_PLPConfig.PilotPattern.Text = "PP6";
                        break;
                    case 7:
                        m_PLPConfig.PilotPattern.Text = "PP7";
                        break;
                    case 8:
                        m_PLPConfig.PilotPattern.Text = "PP8";
                        break;
                }
                // Carrier mode is a boolean: true shows Extended and false shows Normal.
                if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("CarrMode_B").Value)
                {
                    m_PLPConfig.CarrierMode.Text = "Extended";
                }
                else
                {
                    m_PLPConfig.CarrierMode.Text = "Normal";
                }
                // PAPR codes 0 to 7 have names, and any other code displays as "Reserved". For
                // example, 3 gives "ACE_TR" and 9 gives "Reserved".
                switch ((int)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("PAPR_B").Value)
                {
                    case 0:
                        m_PLPConfig.PAPR.Text = "No";
                        break;
                    case 1:
                        m_PLPConfig.PAPR.Text = "ACE";
                        break;
                    case 2:
                        m_PLPConfig.PAPR.Text = "TR";
                        break;
                    case 3:
                        m_PLPConfig.PAPR.Text = "ACE_TR";
                        break;
                    case 4:
                        m_PLPConfig.PAPR.Text = "L1-ACE & P2-TR";
                        break;
                    case 5:
                        m_PLPConfig.PAPR.Text = "L1-ACE & ACE";
                        break;
                    case 6:
                        m_PLPConfig.PAPR.Text = "L1-ACE & TR";
                        break;
                    case 7:
                        m_PLPConfig.PAPR.Text = "L1-ACE & ACE_TR";
                        break;
                    default:
                        m_PLPConfig.PAPR.Text = "Reserved";
                        break;
                }
                // L1-post modulation codes 0 to 3 map to BPSK through 64QAM. Like the FFT and
                // pilot switches, it has no default, so other values leave the field unchanged.
                switch ((int)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("L1PostMod_B").Value)
                {
                    case 0:
                        m_PLPConfig.Mod_Post.Text = "BPSK";
                        break;
                    case 1:
                        m_PLPConfig.Mod_Post.Text = "QPSK";
                        break;
                    case 2:
                        m_PLPConfig.Mod_Post.Text = "16QAM";
                        break;
                    case 3:
                        m_PLPConfig.Mod_Post.Text = "64QAM";
                        break;
                }

                // PLPNum_B gives the row count. The buffer is reallocated whenever its length
                // differs, for example growing from 1 to 4 rows after an earlier decode error.
                var pLPNum_B = m_data.SafeGet("PLPNum_B") as Keysight.SA.Data.IIntParameter;
                if (m_ResultTableElements == null || (m_ResultTableElements.Length != pLPNum_B.Value))
                {
                    m_ResultTableElements = new Agilent.SA.Graph.DVBT2PLPConfigTableMember[pLPNum_B.Value];
                }

                var plpIDData = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPIDV_B").Value;
                // Rows are filled only when the PLP ID list has exactly PLPNum_B entries.
                // Otherwise the table keeps whatever the buffer already held, which for a freshly
                // allocated buffer is default-initialized rows.
                if (plpIDData.Length == pLPNum_B.Value)
                {
                    for (int i = 0; i < pLPNum_B.Value; i++)
                    {
                        // The field is passed by ref, so UpdateTableElement writes directly into
                        // m_ResultTableElements.
                        UpdateTableElement(ref m_ResultTableElements, i);
                    }
                }
            }

            // Reached from both branches: pushes the current rows, whether placeholder or decoded,
            // to the table control.
            m_PLPConfig.SetPLPTableValue(m_ResultTableElements);

            // Requests a repaint of this pane after the text updates.
            Invalidate();
        }

        #endregion IResultControl methods
        #region Event handlers -----------------------------------------------
        /// <summary>
        /// Runs on each DirtyMarker change and once from ControlActivate. The work is posted
        /// through ControlsHelper.SafeBeginInvoke, and the parameter is re-read inside the
        /// delegate, so the marker follows the value current when the delegate runs rather than the
        /// value that raised the event.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                var dirtyMarkerPara = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                m_PLPConfig.DirtyMarker.Visible = dirtyMarkerPara.Value;
                // Invalidate(false) repaints the table control without invalidating its child
                // controls.
                m_PLPConfig.Invalidate(false);
            }
            ));
        }
        #endregion Event handlers

        #region Private methods ----------------------------------------------

        /// <summary>
        /// Only the pane background follows the table's MetricsBackColor; the table's own colors
        /// stay as set in InitializeComponent.
        /// </summary>
        private void UpdateColors()
		{
            BackColor = m_PLPConfig.MetricsBackColor;
        }

        /// <summary>
        /// Fills row index from the parallel per-PLP lists (ID, type, group, FEC size, block count,
        /// modulation, rotation, code rate), reading each list at the same index. The ref locals
        /// and the tableElements[index] writes address the same array slot, so both forms update
        /// the row in place. Callers pass an index below the PLP ID list length.
        /// </summary>
        private void UpdateTableElement(ref Agilent.SA.Graph.DVBT2PLPConfigTableMember[] tableElements, int index)
        {
            ref var element = ref tableElements[index];

           
            int listNum = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPIDV_B").Value[index];
            element.PLPID = listNum.ToString();
            listNum = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPTypeV_B").Value[index];
            // PLP type 0 shows as Common, 1 and 2 as Data1 and Data2, and anything else as
            // Reserved.
            switch (listNum)
            {
                case 0:
                    tableElements[index].PLPName = "Common";
                    break;
                case 1:
                    tableElements[index].PLPName = "Data1";
                    break;
                case 2:
                    tableElements[index].PLPName = "Data2";
                    break;
                default:
                    tableElements[index].PLPName = "Reserved";
                    break;
            }
            ref var element2 = ref tableElements[index];

            
            listNum = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPGroupIDV_B").Value[index];
            element2.PLPGroupID = listNum.ToString();
            bool plpShortFEC = m_data.SafeGet<Keysight.SA.Data.SAListParameter<bool>>("PLPShortFECV_B").Value[index];

            // The short-FEC flag selects the FEC frame size shown: true gives 16K and false gives
            // 64K.
            if (plpShortFEC == true)
            {
                tableElements[index].FECType = "16K";
            }
            else
            {
                tableElements[index].FECType = "64K";
            }
            // The block-count list is length-checked before indexing. When it has no entry at
            // index, for example index 2 with a two-entry list, FECBlock keeps its previous value.
            if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPNumBlocksV_B").Value.Length > index)
            {
                ref var element3 = ref tableElements[index];
                listNum = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPNumBlocksV_B").Value[index];
                element3.FECBlock = listNum.ToString();
            }
            listNum = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPModV_B").Value[index];
            // PLP modulation codes 0 to 3 map to QPSK through 256QAM, and any other code maps to
            // Reserved.
            switch (listNum)
            {
                case 0:
                    tableElements[index].ModType = "QPSK";
                    break;
                case 1:
                    tableElements[index].ModType = "16QAM";
                    break;
                case 2:
                    tableElements[index].ModType = "64QAM";
                    break;
                case 3:
                    tableElements[index].ModType = "256QAM";
                    break;
                default:
                    tableElements[index].ModType = "Reserved";
                    break;
            }
            bool plpRotation = m_data.SafeGet<Keysight.SA.Data.SAListParameter<bool>>("PLPRotationV_B").Value[index];
            if (plpRotation == true)
            {
                tableElements[index].Rotation = "Yes";
            }
            else
            {
                tableElements[index].Rotation = "No";
            }
                
             listNum = m_data.SafeGet<Keysight.SA.Data.SAListParameter<int>>("PLPCodeRateV_B").Value[index];
            // Code-rate codes 0 to 5 map to 1/2 through 5/6; for example, 2 gives "2/3". Any other
            // value gives "Reserved".
            switch (listNum)
            {
                case 0:
                    tableElements[index].CodeRate = "1/2";
                    break;
                case 1:
                    tableElements[index].CodeRate = "3/5";
                    break;
                case 2:
                    tableElements[index].CodeRate = "2/3";
                    break;
                case 3:
                    tableElements[index].CodeRate = "3/4";
                    break;
                case 4:
                    tableElements[index].CodeRate = "4/5";
                    break;
                case 5:
                    tableElements[index].CodeRate = "5/6";
                    break;
                default:
                    tableElements[index].CodeRate = "Reserved";
                    break;
            }

        }
        #endregion Private methods

        /// <summary>
        /// Exposes the table control created in InitializeComponent, the same instance for the life
        /// of the pane.
        /// </summary>
        public Agilent.SA.Graph.DVBT2PLPLocation PLPConfig
        {
            get
            {
                return m_PLPConfig;
            }
        }
    }
}
