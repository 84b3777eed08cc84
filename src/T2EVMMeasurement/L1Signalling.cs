/*
 * Shows the decoded T2 layer-1 signalling of the parent measurement as labels and a PLP
 * configuration table inside one hosted signalling graph control. The constructor keeps the
 * parent's data dictionary and profile parameter. DrawResults then reads the decoded values by
 * name and turns them into display text, filling in deeper fields only when the earlier checks
 * pass: the P1 check and results-valid state, then the L1-pre CRC, then the L1-post CRC.
 * UpdateTableElement fills one PLP row per decoded PLP. ControlActivate and ControlInactivate
 * attach and detach the dirty-marker handler, which updates the marker through the control's
 * invoke helper.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

using System.Resources;


using Agilent.SA.Vsa;
using Agilent.SA.Shared.Attributes;
using Agilent.SA.Vsa.DataElements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;



using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Scpi;
using Agilent.SA.Application.Utils;

using Agilent.SA.Display;
using Agilent.SA.Utils;
using Agilent.SA.Utils.ControlExtenders;
using Agilent.SA.Utils.Threading;



using Agilent.SA.Helper;

using Keysight.SA.Data;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Result tab for the L1 signalling view; it owns one signalling graph control plus the row
	/// array handed to that control's PLP table, and reads every shown value from the parent's data
	/// dictionary.
	/// </summary>
	[DesignerCategory("")]
	public class L1Signalling : ResultControl
	{
		/// <summary>
		/// Parent measurement, kept only to read L1ResultsInvalid when DrawResults decides whether
		/// any decoded fields may be shown.
		/// </summary>
		private T2EVMMeasurement m_ParentMeas = null;
		/// <summary>
		/// Parameter dictionary of the parent; every displayed value, flag and setting in this
		/// class is fetched from it by string key on each draw.
		/// </summary>
		private IDataDictionary m_data = null;

        /// <summary>
        /// Profile setting fetched once in the constructor; its Value is compared with
        /// enumProfile.T2BASE on each use, so FFT size, FEC type and code rate text follow the
        /// current profile.
        /// </summary>
        private IEnumParameter m_profile = null;

        // Declarations for user controls
        private Graph.DVBT2L1Signalling m_L1Signalling;

        /// <summary>
        /// Rows for the PLP table: rows 0 and 1 are a two-line column header and decoded PLPs start
        /// at row 2. The array is reused between draws and only reallocated when the needed length
        /// changes.
        /// </summary>
        private Graph.DVBT2L1SignallingPLPConfigTableMember[] m_ResultTableElements = null;

		// control constructor
		public L1Signalling(IMeasurement parent)
		{
            // The explicit cast throws InvalidCastException if the parent is not a
            // T2EVMMeasurement, and the next line needs the same object to also implement
            // IDataContainer.
            m_ParentMeas = (T2EVMMeasurement)parent;

            // The dictionary is fetched before InitializeComponent runs, so it is in place when
            // the control is built.
            m_data = ((IDataContainer)parent).DataDictionary;

            // Read here rather than per draw; later code reads m_profile.Value, so this parameter
            // must exist in the dictionary or profile-dependent branches will fail.
            m_profile = m_data.SafeGet<IEnumParameter>("T2Profile");


            // this call is required by the Windows Forms Designer.
            InitializeComponent();
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the hosted signalling control, sets its colours and size, and adds it to
		/// Controls. The two SetChildIndex calls run in order: the graph is moved to index 0 and
		/// then _border is moved to index 0, so _border ends up in front of the graph in z-order.
		/// Layout is suspended until all properties are set.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_L1Signalling = new Graph.DVBT2L1Signalling();
            this.SuspendLayout();
            this._border.Size = new System.Drawing.Size(840, 640);

            //
            // m_L1Signalling
            //
            this.m_L1Signalling.AnnotationOn = true;
            this.m_L1Signalling.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_L1Signalling.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_L1Signalling.Location = new System.Drawing.Point(0, 0);
            this.m_L1Signalling.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_L1Signalling.MetricsBackColor = System.Drawing.Color.Black;
            this.m_L1Signalling.MetricsRedColor = System.Drawing.Color.Red;
            this.m_L1Signalling.MetricsTextColor = System.Drawing.Color.White;
            this.m_L1Signalling.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_L1Signalling.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_L1Signalling.Name = "m_L1Signalling";
            this.m_L1Signalling.Size = new System.Drawing.Size(840, 630);
            this.m_L1Signalling.TabIndex = 1;
            this.m_L1Signalling.Theme = Agilent.SA.Types.Themes.SAGraf;

            this.BackColor = System.Drawing.SystemColors.ControlText;
            Controls.Add(this.m_L1Signalling);
            Name = "L1Signalling";
            Size = new System.Drawing.Size(840, 640);
            Controls.SetChildIndex(this.m_L1Signalling, 0);
			Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Called when this tab is selected
		/// </summary>
		public void ControlActivate()
		{
            // Called when the tab is selected. Subscribes to changes of the DirtyMarker flag and
            // runs the handler once at once, so the marker reflects the current value without
            // waiting for the next change.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Each activation adds one subscription, so ControlActivate and ControlInactivate must
            // be called in pairs or the handler runs more than once per change.
            dirtyMarker.AfterValueChanged += this.dirtyMarker_ValueChanged;
            // Direct call with an empty EventArgs syncs the marker now; the handler ignores its
            // arguments and reads the parameter itself.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

		/// <summary>
		/// Called when this tab is deselected
		/// </summary>
		public void ControlInactivate()
		{

            // Fetches the same DirtyMarker parameter by key and removes the handler added in
            // ControlActivate, so an inactive tab stops reacting to marker changes.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= this.dirtyMarker_ValueChanged;

        }
		
		/// <summary>
		/// Refreshes the whole view from the data dictionary, then passes the row array to the
		/// graph's PLP table and invalidates. Fields are filled in stages: P1 check failure or
		/// invalid results blanks everything; a failed L1-pre CRC keeps only the P1 fields; a
		/// failed L1-post CRC also fills the L1-pre fields; only when all pass are the post fields
		/// and PLP rows filled. Blank fields show "---".
		/// </summary>
		public void DrawResults()
		{
            // The three borders are hidden when either annotation setting is off; both
            // ScreenAnnotState and SystemAnnotations must be true to show them.
            if ((((IBooleanParameter)m_data.SafeGet("ScreenAnnotState")).Value == false) || 
                (((IBooleanParameter)m_data.SafeGet("SystemAnnotations")).Value == false))
            {
                this.m_L1Signalling.m_Border.Visible = false;
                this.m_L1Signalling.m_Border1.Visible = false;
                this.m_L1Signalling.m_Border2.Visible = false;
            }
            else
            {
                this.m_L1Signalling.m_Border.Visible = true;
                this.m_L1Signalling.m_Border1.Visible = true;
                this.m_L1Signalling.m_Border2.Visible = true;
            }
            // Reapplied each draw so the control background follows the graph's current metrics
            // background colour.
            UpdateColors();

            // Flags fetched up front; P1CheckFlag, L1PreCRCCheckFlag and L1PostCRCCheckFlag pick
            // which branch below runs.
            IBooleanParameter L1DecodeErrFlag = m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag");
            IBooleanParameter P1CheckFlag = m_data.SafeGet<IBooleanParameter>("P1CheckFlag");
            IBooleanParameter L1PreCRCCheckFlag = m_data.SafeGet<IBooleanParameter>("L1PreCRCCheckFlag");
            IBooleanParameter L1PostCRCCheckFlag = m_data.SafeGet<IBooleanParameter>("L1PostCRCCheckFlag");

            // Outermost gate: when P1 checking failed or the parent marks L1 results invalid, no
            // decoded field is trusted for display and every label and the table are reset.
            if ((P1CheckFlag.Value == false) || m_ParentMeas.L1ResultsInvalid)
            {
                // Both CRC labels are hidden here, because in this state the CRC checks are not
                // what makes the fields blank.
                this.m_L1Signalling.L1PreCRC_Label.Visible = false;
                this.m_L1Signalling.L1PostCRC_Label.Visible = false;

                // Every signalling field, P1 and L1 alike, shows "---" in this branch.
                this.m_L1Signalling.S1_P2Type.Text = "---";
                this.m_L1Signalling.S2_FFTSize.Text = "---";
                this.m_L1Signalling.S2_Preambles.Text = "---";
                this.m_L1Signalling.TxInput.Text = "---";
                this.m_L1Signalling.CarrierMode.Text = "---";

                this.m_L1Signalling.L1PreS1_P2Type.Text = "---";
                this.m_L1Signalling.L1PreS2_FFTSize.Text = "---";
                this.m_L1Signalling.L1PreS2_Preambles.Text = "---";
                this.m_L1Signalling.GI.Text = "---";
                this.m_L1Signalling.PAPR.Text = "---";
                this.m_L1Signalling.L1Post_Mod.Text = "---";
                this.m_L1Signalling.L1Post_CR.Text = "---";
                this.m_L1Signalling.L1_FEC.Text = "---";
                this.m_L1Signalling.PilotPattern.Text = "---";
                this.m_L1Signalling.NetworkID.Text = "---";
                this.m_L1Signalling.T2SysID.Text = "---";
                this.m_L1Signalling.CellID.Text = "---";
                this.m_L1Signalling.T2Frames.Text = "---";
                this.m_L1Signalling.DataSymbols.Text = "---";
                this.m_L1Signalling.L1PostExt.Text = "---";
                this.m_L1Signalling.RFNum.Text = "---";
                this.m_L1Signalling.Version.Text = "---";

                this.m_L1Signalling.SubSlices.Text = "---";
                this.m_L1Signalling.PLPNum.Text = "---";
                this.m_L1Signalling.SubSliceIntvl.Text = "---";

                // The table is cut back to exactly three rows: two header rows plus one
                // placeholder row. An array of any other length, for example five rows from a draw
                // with three PLPs, is replaced.
                if (m_ResultTableElements == null || m_ResultTableElements.Length != 3)
                {
                    m_ResultTableElements = new Graph.DVBT2L1SignallingPLPConfigTableMember[3];
                }
                // Header row 0 is the top line of each two-line column title; empty entries are
                // columns whose title fits on row 1 alone, for example Group over ID.
                m_ResultTableElements[0].ID = "";
                m_ResultTableElements[0].Type = "";
                m_ResultTableElements[0].PayloadType = "";
                m_ResultTableElements[0].GroupID = "Group";
                m_ResultTableElements[0].FEC_Type = "FEC";
                m_ResultTableElements[0].FEC_Block = "FEC";
                m_ResultTableElements[0].ModFormat = "Mod";
                m_ResultTableElements[0].ConstellationRotation = "";
                m_ResultTableElements[0].Code_Rate = "";
                m_ResultTableElements[0].TimeILLen = "TIL";
                m_ResultTableElements[0].TimeILType = "TIL";
                m_ResultTableElements[0].Start = "PLP";
                m_ResultTableElements[0].Static = "";

                // Header row 1 is the second title line. The leading space in " ID" is part of the
                // header text.
                m_ResultTableElements[1].ID = " ID";
                m_ResultTableElements[1].Type = "Type";
                m_ResultTableElements[1].PayloadType = "Payload";
                m_ResultTableElements[1].GroupID = "ID";
                m_ResultTableElements[1].FEC_Type = "Type";
                m_ResultTableElements[1].FEC_Block = "Block";
                m_ResultTableElements[1].ModFormat = "Format";
                m_ResultTableElements[1].ConstellationRotation = "Rot";
                m_ResultTableElements[1].Code_Rate = "CR";
                m_ResultTableElements[1].TimeILLen = "Len";
                m_ResultTableElements[1].TimeILType = "Type";
                m_ResultTableElements[1].Start = "Start";
                m_ResultTableElements[1].Static = "";

                // Placeholder data row of "---". Static stays empty here because this branch does
                // not read the version to decide whether that column is shown.
                m_ResultTableElements[2].ID = "---";
                m_ResultTableElements[2].Type = "---";
                m_ResultTableElements[2].PayloadType = "---";
                m_ResultTableElements[2].GroupID = "---";
                m_ResultTableElements[2].FEC_Type = "---";
                m_ResultTableElements[2].FEC_Block = "---";
                m_ResultTableElements[2].ModFormat = "---";
                m_ResultTableElements[2].ConstellationRotation = "---";
                m_ResultTableElements[2].Code_Rate = "---";
                m_ResultTableElements[2].TimeILLen = "---";
                m_ResultTableElements[2].TimeILType = "---";
                m_ResultTableElements[2].Start = "---";                
                m_ResultTableElements[2].Static = "";
            }
            else
            {
                // P1 passed, so the P1 S1 and S2 fields are shown whatever the L1 CRC results are.
                this.m_L1Signalling.S1_P2Type.Text = Utilities.GetFormattedValue(m_data, "S1_P2Type_B");
                
                // Maps the S2 FFT size code to text. Codes 0, 1, 2 and 6 have the same meaning for
                // both profiles; codes 3, 4, 5 and 7 differ by profile. For example, code 3 shows
                // "1K (any guard interval)" on T2BASE and "16K (1/128, 19/256, 19/128)" otherwise.
                switch (((IIntParameter)m_data.SafeGet("S2_FFTSize_B")).Value)
                {
                    case 0:
                        this.m_L1Signalling.S2_FFTSize.Text = "2K (any guard interval)";
                        break;
                    case 1:
                        this.m_L1Signalling.S2_FFTSize.Text = "8K (1/32, 1/16, 1/8, 1/4)";
                        break;
                    case 2:
                        this.m_L1Signalling.S2_FFTSize.Text = "4K (any guard interval)";
                        break;
                    case 3:
                        // Profile checks in this switch read m_profile at draw time, so changing
                        // the profile changes the text on the next draw without new data.
                        if (m_profile.Value.Equals(enumProfile.T2BASE))
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "1K (any guard interval)";
                        }
                        else
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "16K (1/128, 19/256, 19/128)";
                        }
                        break;
                    case 4:
                        if (m_profile.Value.Equals(enumProfile.T2BASE))
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "16K (any guard interval)";
                        }
                        else
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "16K (1/32, 1/16, 1/8, 1/4)";
                        }
                        break;
                    case 5:
                        if (m_profile.Value.Equals(enumProfile.T2BASE))
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "32K (1/32, 1/16, 1/8, 1/4)";
                        }
                        else
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "Reserved";
                        }
                        break;
                    case 6:
                        this.m_L1Signalling.S2_FFTSize.Text = "8K (1/128, 19/256, 19/128)";
                        break;
                    case 7:
                        if (m_profile.Value.Equals(enumProfile.T2BASE))
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "32K (1/128, 19/256, 19/128)";
                        }
                        else
                        {
                            this.m_L1Signalling.S2_FFTSize.Text = "Reserved";
                        }
                        break;
                }

                // The mixed flag decoded from P1 S2 is shown as "Mixed" or "Not mixed".
                if (m_data.SafeGet<IBooleanParameter>("S2_Mixed_B").Value)
                {
                    this.m_L1Signalling.S2_Preambles.Text = "Mixed";
                }
                else
                {
                    this.m_L1Signalling.S2_Preambles.Text = "Not mixed";
                }


                // L1-pre CRC failed: the P1 fields stay, but every L1-pre and L1-post field is
                // blanked and the CRC error label is shown.
                if (L1PreCRCCheckFlag.Value == false)                
                {
                    // Only the pre CRC label is set here; the post CRC label keeps whatever
                    // visibility it had from an earlier draw.
                    this.m_L1Signalling.L1PreCRC_Label.Visible = true;

                    this.m_L1Signalling.TxInput.Text = "---";
                    this.m_L1Signalling.CarrierMode.Text = "---";

                    this.m_L1Signalling.L1PreS1_P2Type.Text = "---";
                    this.m_L1Signalling.L1PreS2_FFTSize.Text = "---";
                    this.m_L1Signalling.L1PreS2_Preambles.Text = "---";
                    this.m_L1Signalling.GI.Text = "---";
                    this.m_L1Signalling.PAPR.Text = "---";
                    this.m_L1Signalling.L1Post_Mod.Text = "---";
                    this.m_L1Signalling.L1Post_CR.Text = "---";
                    this.m_L1Signalling.L1_FEC.Text = "---";
                    this.m_L1Signalling.PilotPattern.Text = "---";
                    this.m_L1Signalling.NetworkID.Text = "---";
                    this.m_L1Signalling.T2SysID.Text = "---";
                    this.m_L1Signalling.CellID.Text = "---";
                    this.m_L1Signalling.T2Frames.Text = "---";
                    this.m_L1Signalling.DataSymbols.Text = "---";
                    this.m_L1Signalling.L1PostExt.Text = "---";
                    this.m_L1Signalling.RFNum.Text = "---";
                    this.m_L1Signalling.Version.Text = "---";

                    this.m_L1Signalling.SubSlices.Text = "---";
                    this.m_L1Signalling.PLPNum.Text = "---";
                    this.m_L1Signalling.SubSliceIntvl.Text = "---";

                    // Same three-row layout as the invalid case: two header rows and one "---"
                    // row.
                    if (m_ResultTableElements == null || m_ResultTableElements.Length != 3)
                    {                        
                        m_ResultTableElements = new Graph.DVBT2L1SignallingPLPConfigTableMember[3];                        
                    }
                    m_ResultTableElements[0].ID = "";
                    m_ResultTableElements[0].Type = "";
                    m_ResultTableElements[0].PayloadType = "";
                    m_ResultTableElements[0].GroupID = "Group";
                    m_ResultTableElements[0].FEC_Type = "FEC";
                    m_ResultTableElements[0].FEC_Block = "FEC";
                    m_ResultTableElements[0].ModFormat = "Mod";
                    m_ResultTableElements[0].ConstellationRotation = "";
                    m_ResultTableElements[0].Code_Rate = "";
                    m_ResultTableElements[0].TimeILLen = "TIL";
                    m_ResultTableElements[0].TimeILType = "TIL";
                    m_ResultTableElements[0].Start = "PLP";
                    // The Static column header appears only when the decoded T2 version is above 0
                    // (shown as v1.1.1 below); for version 0 the column title is empty.
                    m_ResultTableElements[0].Static =
                        ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "Static" : "";

                    m_ResultTableElements[1].ID = " ID";
                    m_ResultTableElements[1].Type = "Type";
                    m_ResultTableElements[1].PayloadType = "Payload";
                    m_ResultTableElements[1].GroupID = "ID";
                    m_ResultTableElements[1].FEC_Type = "Type";
                    m_ResultTableElements[1].FEC_Block = "Block";
                    m_ResultTableElements[1].ModFormat = "Format";
                    m_ResultTableElements[1].ConstellationRotation = "Rot";
                    m_ResultTableElements[1].Code_Rate = "CR";
                    m_ResultTableElements[1].TimeILLen = "Len";
                    m_ResultTableElements[1].TimeILType = "Type";
                    m_ResultTableElements[1].Start = "Start";
                    // Second header line of the Static column, shown under the same version > 0
                    // rule.
                    m_ResultTableElements[1].Static =
                        ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "Flag" : "";

                    m_ResultTableElements[2].ID = "---";
                    m_ResultTableElements[2].Type = "---";
                    m_ResultTableElements[2].PayloadType = "---";
                    m_ResultTableElements[2].GroupID = "---";
                    m_ResultTableElements[2].FEC_Type = "---";
                    m_ResultTableElements[2].FEC_Block = "---";
                    m_ResultTableElements[2].ModFormat = "---";
                    m_ResultTableElements[2].ConstellationRotation = "---";
                    m_ResultTableElements[2].Code_Rate = "---";
                    m_ResultTableElements[2].TimeILLen = "---";
                    m_ResultTableElements[2].TimeILType = "---";
                    m_ResultTableElements[2].Start = "---";                    
                    // The placeholder cell follows the same rule, so the column stays empty for
                    // version 0 and shows "---" otherwise.
                    m_ResultTableElements[2].Static =
                        ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "---" : "";
                }
                else
                {
                    // L1-pre CRC passed: the L1-pre fields are decoded and shown.
                    this.m_L1Signalling.L1PreCRC_Label.Visible = false;
                    this.m_L1Signalling.TxInput.Text = Utilities.GetFormattedValue(m_data, "TxInput_B");
                    // Carrier mode flag: true shows "Extended", false "Normal".
                    if (((IBooleanParameter)m_data.SafeGet("CarrMode_B")).Value)
                    {
                        this.m_L1Signalling.CarrierMode.Text = "Extended";
                    }
                    else
                    {
                        this.m_L1Signalling.CarrierMode.Text = "Normal";
                    }

                    // P2 type and FFT size from L1-pre use the dictionary's own formatting, unlike
                    // the P1 FFT size, which is mapped by hand above.
                    this.m_L1Signalling.L1PreS1_P2Type.Text = Utilities.GetFormattedValue(m_data, "P2Type_B");
                    this.m_L1Signalling.L1PreS2_FFTSize.Text = Utilities.GetFormattedValue(m_data, "FFTSize_B");

                    if (((IBooleanParameter)m_data.SafeGet("Mixed_B")).Value)
                    {
                        this.m_L1Signalling.L1PreS2_Preambles.Text = "Mixed";
                    }
                    else
                    {
                        this.m_L1Signalling.L1PreS2_Preambles.Text = "Not mixed";
                    }

                    this.m_L1Signalling.GI.Text = Utilities.GetFormattedValue(m_data, "GI_B");
                    this.m_L1Signalling.PAPR.Text = Utilities.GetFormattedValue(m_data, "PAPR_B");
                    this.m_L1Signalling.L1Post_Mod.Text = Utilities.GetFormattedValue(m_data, "L1PostMod_B");
                    

                    // Only code 0 maps to a known L1-post code rate, "1/2"; every other value
                    // shows "Reserved".
                    if (((IIntParameter)m_data.SafeGet("L1PostCodeRate_B")).Value == 0)
                    {
                        this.m_L1Signalling.L1Post_CR.Text = "1/2";
                    }
                    else
                    {
                        this.m_L1Signalling.L1Post_CR.Text = "Reserved";
                    }
             
                    // Same pattern for the L1-post FEC type: 0 is "LDPC 16K" and any other value
                    // "Reserved".
                    if (((IIntParameter)m_data.SafeGet("L1PostFEC_B")).Value == 0)
                    {
                        this.m_L1Signalling.L1_FEC.Text = "LDPC 16K";
                    }
                    else
                    {
                        this.m_L1Signalling.L1_FEC.Text = "Reserved";
                    }

                    this.m_L1Signalling.PilotPattern.Text = Utilities.GetFormattedValue(m_data, "PilotPattern_B");


                    // Cell ID is shown twice in one label: the hex text from DecimalToHex, a
                    // slash, then the dictionary's formatted decimal value.
                    int cellIDInt = ((IIntParameter)m_data.SafeGet("CellID")).Value;
                    string cellIDHex = HexDecimalUtility.DecimalToHex(cellIDInt, true);
                    string cellIDDecimal = Utilities.GetFormattedValue(m_data, "CellID");
                    // The verbatim string @"/" is simply a slash separator between the two forms.
                    m_L1Signalling.CellID.Text = cellIDHex + @"/" + cellIDDecimal;


                    this.m_L1Signalling.NetworkID.Text = Utilities.GetFormattedValue(m_data, "NetworkID");
                    this.m_L1Signalling.T2SysID.Text = Utilities.GetFormattedValue(m_data, "T2SystemID");
                    this.m_L1Signalling.T2Frames.Text = Utilities.GetFormattedValue(m_data, "T2Frames_B");
                    this.m_L1Signalling.DataSymbols.Text = Utilities.GetFormattedValue(m_data, "DataSymbols_B");
                    
                    if (((IBooleanParameter)m_data.SafeGet("L1PostExt_B")).Value == true)
                    {                        
                        this.m_L1Signalling.L1PostExt.Text = "Yes";
                    }
                    else
                    {                        
                        this.m_L1Signalling.L1PostExt.Text = "No";
                    }                    

                    this.m_L1Signalling.RFNum.Text = Utilities.GetFormattedValue(m_data, "RFNum_B");


                    // Decoded version codes 0, 1 and 2 map to v1.1.1, v1.2.1 and v1.3.1; any other
                    // code shows "Reserved".
                    if (((IIntParameter)m_data.SafeGet("T2Version_B")).Value == 0)
                    {
                        this.m_L1Signalling.Version.Text = "v1.1.1";
                    }
                    else if (((IIntParameter)m_data.SafeGet("T2Version_B")).Value == 1)
                    {
                        this.m_L1Signalling.Version.Text = "v1.2.1";                        
                    }
                    else if (((IIntParameter)m_data.SafeGet("T2Version_B")).Value == 2)
                    {
                        this.m_L1Signalling.Version.Text = "v1.3.1";
                    }
                    else
                    {
                        this.m_L1Signalling.Version.Text = "Reserved";
                    }

                    // Compares the configured Version setting, cast to int, with the decoded
                    // version code. For example, a setting whose integer value is 1 with a decoded
                    // code of 2 turns the label red; equal values keep it white.
                    if ((int)((Keysight.SA.Data.IDataObject)m_data.SafeGet<IEnumParameter>("Version")).Value != ((IIntParameter)m_data.SafeGet("T2Version_B")).Value)
                    {
                        this.m_L1Signalling.Version.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        this.m_L1Signalling.Version.ForeColor = System.Drawing.Color.White;
                    }



                    // L1-post CRC failed: L1-pre fields stay filled, while the post-dependent
                    // fields and the PLP table are reset and the post CRC label is shown.
                    if (L1PostCRCCheckFlag.Value == false)                    
                    {
                        this.m_L1Signalling.L1PostCRC_Label.Visible = true;
                        
                        // Sub-slice count, PLP count and sub-slice interval come from L1-post, so
                        // they are blanked here.
                        this.m_L1Signalling.SubSlices.Text = "---";
                        this.m_L1Signalling.PLPNum.Text = "---";
                        this.m_L1Signalling.SubSliceIntvl.Text = "---";

                        if (m_ResultTableElements == null || m_ResultTableElements.Length != 3)
                        {
                            m_ResultTableElements = new Graph.DVBT2L1SignallingPLPConfigTableMember[3];
                        }
                        m_ResultTableElements[0].ID = "";
                        m_ResultTableElements[0].Type = "";
                        m_ResultTableElements[0].PayloadType = "";
                        m_ResultTableElements[0].GroupID = "Group";
                        m_ResultTableElements[0].FEC_Type = "FEC";
                        m_ResultTableElements[0].FEC_Block = "FEC";
                        m_ResultTableElements[0].ModFormat = "Mod";
                        m_ResultTableElements[0].ConstellationRotation = "";
                        m_ResultTableElements[0].Code_Rate = "";
                        m_ResultTableElements[0].TimeILLen = "TIL";
                        m_ResultTableElements[0].TimeILType = "TIL";
                        m_ResultTableElements[0].Start = "PLP";
                        m_ResultTableElements[0].Static =
                            ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "Static" : "";

                        m_ResultTableElements[1].ID = " ID";
                        m_ResultTableElements[1].Type = "Type";
                        m_ResultTableElements[1].PayloadType = "Payload";
                        m_ResultTableElements[1].GroupID = "ID";
                        m_ResultTableElements[1].FEC_Type = "Type";
                        m_ResultTableElements[1].FEC_Block = "Block";
                        m_ResultTableElements[1].ModFormat = "Format";
                        m_ResultTableElements[1].ConstellationRotation = "Rot";
                        m_ResultTableElements[1].Code_Rate = "CR";
                        m_ResultTableElements[1].TimeILLen = "Len";
                        m_ResultTableElements[1].TimeILType = "Type";
                        m_ResultTableElements[1].Start = "Start";
                        m_ResultTableElements[1].Static =
                            ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "Flag" : "";
                        
                        m_ResultTableElements[2].ID = "---";
                        m_ResultTableElements[2].Type = "---";
                        m_ResultTableElements[2].PayloadType = "---";
                        m_ResultTableElements[2].GroupID = "---";
                        m_ResultTableElements[2].FEC_Type = "---";
                        m_ResultTableElements[2].FEC_Block = "---";
                        m_ResultTableElements[2].ModFormat = "---";
                        m_ResultTableElements[2].ConstellationRotation = "---";
                        m_ResultTableElements[2].Code_Rate = "---";
                        m_ResultTableElements[2].TimeILLen = "---";
                        m_ResultTableElements[2].TimeILType = "---";
                        m_ResultTableElements[2].Start = "---";
                        m_ResultTableElements[2].Static =
                            ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "---" : "";
                    }
                    else
                    {
                        // All checks passed: the post fields are shown and the table gets one row
                        // per decoded PLP.
                        this.m_L1Signalling.L1PostCRC_Label.Visible = false;
                        this.m_L1Signalling.SubSlices.Text = Utilities.GetFormattedValue(m_data, "SubSlices_B");
                        this.m_L1Signalling.PLPNum.Text = Utilities.GetFormattedValue(m_data, "PLPNum_B");
                        this.m_L1Signalling.SubSliceIntvl.Text = Utilities.GetFormattedValue(m_data, "SubSliceIntvl_B");

                        // PLP count drives the table size; its value plus 2 rows for the two
                        // header lines.
                        IIntParameter plpNumIntParam = m_data.SafeGet("PLPNum_B") as IIntParameter;
                        // Example: PLPNum_B = 3 needs 5 rows, rows 2 to 4 for the PLPs. The array
                        // is reallocated only when the length differs from the last draw, so an
                        // unchanged PLP count reuses the array.
                        if (m_ResultTableElements == null || m_ResultTableElements.Length != ( plpNumIntParam.Value + 2))
                        {                            
                            m_ResultTableElements = new Graph.DVBT2L1SignallingPLPConfigTableMember[plpNumIntParam.Value + 2];
                        }
                        m_ResultTableElements[0].ID = "";
                        m_ResultTableElements[0].Type = "";
                        m_ResultTableElements[0].PayloadType = "";
                        m_ResultTableElements[0].GroupID = "Group";
                        m_ResultTableElements[0].FEC_Type = "FEC";
                        m_ResultTableElements[0].FEC_Block = "FEC";
                        m_ResultTableElements[0].ModFormat = "Mod";
                        m_ResultTableElements[0].ConstellationRotation = "";
                        m_ResultTableElements[0].Code_Rate = "";
                        m_ResultTableElements[0].TimeILLen = "TIL";
                        m_ResultTableElements[0].TimeILType = "TIL";
                        m_ResultTableElements[0].Start = "PLP";
                        m_ResultTableElements[0].Static =
                            ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "Static" : "";

                        m_ResultTableElements[1].ID = " ID";
                        m_ResultTableElements[1].Type = "Type";
                        m_ResultTableElements[1].PayloadType = "Payload";
                        m_ResultTableElements[1].GroupID = "ID";
                        m_ResultTableElements[1].FEC_Type = "Type";
                        m_ResultTableElements[1].FEC_Block = "Block";
                        m_ResultTableElements[1].ModFormat = "Format";
                        m_ResultTableElements[1].ConstellationRotation = "Rot";
                        m_ResultTableElements[1].Code_Rate = "CR";
                        m_ResultTableElements[1].TimeILLen = "Len";
                        m_ResultTableElements[1].TimeILType = "Type";
                        m_ResultTableElements[1].Start = "Start";
                        m_ResultTableElements[1].Static =
                            ((m_data.SafeGet("T2Version_B") as IIntParameter).Value > 0) ? "Flag" : "";

                        // Rows are filled only when the decoded PLP ID list has exactly PLPNum_B
                        // entries; otherwise the data rows are not written on this draw.
                        if (m_data.SafeGet<SAListParameter<int>>("PLPIDV_B").Value.Length == plpNumIntParam.Value)
                        {
                            // Each index from 0 to PLPNum_B minus 1 fills table row index + 2 from
                            // the per-PLP lists.
                            for (int indexRow = 0; indexRow < plpNumIntParam.Value; indexRow++)
                            {                                                               
                                UpdateTableElement(ref m_ResultTableElements, indexRow);    
                            }
                        }       
                    }
                }
            }
            
            // Every branch above leaves a non-null array here; the graph's table receives it and
            // is then invalidated for repaint.
            m_L1Signalling.SetPLPTableValue(m_ResultTableElements);            
            
            // Schedules a repaint of this control after all labels and rows are updated.
            Invalidate();
        }

		/// <summary>
		/// Used for Updating Object colors when we change themes
		/// </summary>
		private void UpdateColors()
		{
            // Copies the graph's metrics background colour, set to black in InitializeComponent,
            // onto this control so its visible edges match the graph.
            this.BackColor = m_L1Signalling.MetricsBackColor;
        }

        /// <summary>
        /// Handles DirtyMarker changes and is also called directly from ControlActivate. The work
        /// is passed to ControlsHelper.SafeBeginInvoke with this control as target instead of
        /// touching the graph's controls inside the event.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    // The value is read inside the delegate when it runs, not captured when the
                    // event fires, so the most recent marker state is shown.
                    IBooleanParameter paramDirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                    m_L1Signalling.DirtyMarker.Visible = paramDirtyMarker.Value;
                    // Invalidate(false) repaints the graph without asking its child controls to
                    // repaint too.
                    m_L1Signalling.Invalidate(false);
                });
        }

        /// <summary>
        /// Fills table row index + 2 from the per-PLP lists in the dictionary, where index is the
        /// PLP's position in those lists. The caller must already have sized the array to PLP count
        /// plus 2. Lists read with [index] directly must have at least index + 1 entries; the
        /// block-count and start lists are length-checked and the cell is skipped when they are
        /// shorter.
        /// </summary>
        private void UpdateTableElement(ref Graph.DVBT2L1SignallingPLPConfigTableMember[] tableElements, int index)
        {
            // PLP ID is zero-padded to three digits with "D3", so 7 shows as "007".
            tableElements[index + 2].ID = m_data.SafeGet<SAListParameter<int>>("PLPIDV_B").Value[index].ToString("D3");

            // PLP type codes 0, 1 and 2 map to Common, Data1 and Data2; any other code is
            // "Reserved".
            switch (m_data.SafeGet<SAListParameter<int>>("PLPTypeV_B").Value[index])
            {
                case 0:
                    tableElements[index + 2].Type = "Common";
                    break;
                case 1:
                    tableElements[index + 2].Type = "Data1";
                    break;
                case 2:
                    tableElements[index + 2].Type = "Data2";
                    break;
                default:
                    tableElements[index + 2].Type = "Reserved";
                    break;
            }

            // Payload type codes 0 to 3 map to GFPS, GCS, GCE and TS; any other code is
            // "Reserved".
            switch (m_data.SafeGet<SAListParameter<int>>("PLPPayloadTypeV_B").Value[index])
            {
                case 0:
                    tableElements[index + 2].PayloadType = "GFPS";
                    break;
                case 1:
                    tableElements[index + 2].PayloadType = "GCS";
                    break;
                case 2:
                    tableElements[index + 2].PayloadType = "GCE";
                    break;
                case 3:
                    tableElements[index + 2].PayloadType = "TS";
                    break;
                default:
                    tableElements[index + 2].PayloadType = "Reserved";
                    break;
            }

            // Group ID uses the same three-digit zero padding as the PLP ID.
            tableElements[index + 2].GroupID = m_data.SafeGet<SAListParameter<int>>("PLPGroupIDV_B").Value[index].ToString("D3");

            // The short-FEC flag wins first and shows "16K"; without it, "64K" is shown only on
            // T2BASE and "Reserved" on other profiles.
            if (m_data.SafeGet<SAListParameter<bool>>("PLPShortFECV_B").Value[index])
            {
                tableElements[index + 2].FEC_Type = "16K";
            }
            else if (m_profile.Value.Equals(enumProfile.T2BASE))
            {
                tableElements[index + 2].FEC_Type = "64K";
            }
            else
            {
                tableElements[index + 2].FEC_Type = "Reserved";
            }

            // Block count is written only when that list covers this index; otherwise the cell is
            // not assigned on this call.
            if (m_data.SafeGet<SAListParameter<int>>("PLPNumBlocksV_B").Value.Length > index)
            {
                tableElements[index + 2].FEC_Block = m_data.SafeGet<SAListParameter<int>>("PLPNumBlocksV_B").Value[index].ToString();
            }

            // Modulation codes 0 to 3 map to QPSK, 16QAM, 64QAM and 256QAM; any other code is
            // "Reserved".
            switch (m_data.SafeGet<SAListParameter<int>>("PLPModV_B").Value[index])
            {
                case 0:
                    tableElements[index + 2].ModFormat = "QPSK";
                    break;
                case 1:
                    tableElements[index + 2].ModFormat = "16QAM";
                    break;
                case 2:
                    tableElements[index + 2].ModFormat = "64QAM";
                    break;
                case 3:
                    tableElements[index + 2].ModFormat = "256QAM";
                    break;
                default:
                    tableElements[index + 2].ModFormat = "Reserved";
                    break;
            }

            // Rotation flag is shown as "Yes" or "No".
            if (m_data.SafeGet<SAListParameter<bool>>("PLPRotationV_B").Value[index] == true)
            {
                tableElements[index + 2].ConstellationRotation = "Yes";
            }
            else
            {
                tableElements[index + 2].ConstellationRotation = "No";
            }

            // Code rates 0 to 3 mean the same for both profiles. Codes 4 and 5 (4/5, 5/6) are
            // valid only on T2BASE, and codes 6 and 7 (1/3, 2/5) only on other profiles; the
            // opposite profile shows "Reserved", as do codes above 7.
            switch (m_data.SafeGet<SAListParameter<int>>("PLPCodeRateV_B").Value[index])
            {
                case 0:
                    tableElements[index + 2].Code_Rate = "1/2";
                    break;
                case 1:
                    tableElements[index + 2].Code_Rate = "3/5";
                    break;
                case 2:
                    tableElements[index + 2].Code_Rate = "2/3";
                    break;
                case 3:
                    tableElements[index + 2].Code_Rate = "3/4";
                    break;
                case 4:
                    // Example: code 4 gives "4/5" with the T2BASE profile and "Reserved" with any
                    // other profile.
                    if (m_profile.Value.Equals(enumProfile.T2BASE))
                    {
                        tableElements[index + 2].Code_Rate = "4/5";
                    }
                    else
                    {
                        tableElements[index + 2].Code_Rate = "Reserved";
                    }
                    break;
                case 5:
                    if (m_profile.Value.Equals(enumProfile.T2BASE))
                    {
                        tableElements[index + 2].Code_Rate = "5/6";
                    }
                    else
                    {
                        tableElements[index + 2].Code_Rate = "Reserved";
                    }
                    break;
                // The profile test is reversed from cases 4 and 5: T2BASE gets "Reserved" and the
                // other profile gets the rate.
                case 6:
                    if (m_profile.Value.Equals(enumProfile.T2BASE))
                    {
                        tableElements[index + 2].Code_Rate = "Reserved";
                    }
                    else
                    {
                        tableElements[index + 2].Code_Rate = "1/3";
                    }
                    break;
                case 7:
                    if (m_profile.Value.Equals(enumProfile.T2BASE))
                    {
                        tableElements[index + 2].Code_Rate = "Reserved";
                    }
                    else
                    {
                        tableElements[index + 2].Code_Rate = "2/5";
                    }
                    break;
                default:
                    tableElements[index + 2].Code_Rate = "Reserved";
                    break;
            }

            // Time interleaving length and type are shown as plain integers with no mapping.
            tableElements[index + 2].TimeILLen = m_data.SafeGet<SAListParameter<int>>("TimeILLengthV_B").Value[index].ToString();
            tableElements[index + 2].TimeILType = m_data.SafeGet<SAListParameter<int>>("TimeILTypeV_B").Value[index].ToString();
            // Start is length-checked like the block count; the cell is left as it was when the
            // list is too short.
            if (m_data.SafeGet<SAListParameter<int>>("PLPStartV_B").Value.Length > index)
            {
                tableElements[index + 2].Start = m_data.SafeGet<SAListParameter<int>>("PLPStartV_B").Value[index].ToString();
            }
 
            // For decoded version 0 the Static cell stays empty, matching the empty Static header
            // for that version in DrawResults.
            if ((m_data.SafeGet("T2Version_B") as IIntParameter).Value == 0)
            {
                tableElements[index + 2].Static = "";
            }
            else
            {
                // for newer than v1.1.1
                if (m_data.SafeGet<SAListParameter<int>>("PLPStaticFlagV").Value[index] == 1)
                {
                    tableElements[index + 2].Static = "1";
                }
                else
                {
                    tableElements[index + 2].Static = "0";
                }
            }
        }

        /// <summary>
        /// Gives callers access to the hosted signalling graph control built in
        /// InitializeComponent.
        /// </summary>
        public Graph.DVBT2L1Signalling L1SignallingWindow
        {
            get { return m_L1Signalling; }
        }
    }


}
