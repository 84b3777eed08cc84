/*
 * Builds a five-page softkey menu that picks which trace the currently selected marker reads, for
 * a T2 EVM measurement. Page 1 holds three keys that pick a trace directly and four fanout keys,
 * each opening one of pages 2 to 5, where a Tx1 or Tx2 variant is picked. All five pages' one-of-N
 * lists bind to the same MarkerTraceEnum element, so a choice on any page writes the same
 * parameter. The constructor builds every key before wiring click handlers and help IDs, and
 * OnActivated then enables the Tx1 and Tx2 keys from the transmission and MISO modes and picks the
 * help context for the page on show.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Page order follows the constructor's AddPageBreak calls: 1 is the main page, then amplitude
	/// vs. carrier, phase vs. carrier, group delay vs. carrier and amplitude vs. time. The page
	/// numbers given to the fanout branches and the cases in OnActivated both rely on this order.
	/// </summary>
	class MarkerTracePanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Dictionary the marker parameters are read from at construction, and the transmission and
        /// MISO modes on each activation.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// One-based marker number, so marker 1 maps to element 0 of m_markerTrace.
        /// </summary>
        private IIntParameter m_selectedMarker;
        /// <summary>
        /// One trace-choice parameter per marker, indexed by SelectedMarker minus one.
        /// </summary>
        private IEnumParameterArray m_markerTrace;
        /// <summary>
        /// Optional help IDs from the second constructor argument; AssignHelpID uses them only if
        /// there are at least 16.
        /// </summary>
        private int[] m_helpIDs = null;

        private IOneOfNSelectionSoftKeyInfo m_PolarTrace;
        private IOneOfNSelectionSoftKeyInfo m_MERvsCarr;
        private IOneOfNFanoutSoftKeyInfo m_AmpvsCarr;
        private IOneOfNSelectionSoftKeyInfo m_Tx1AmpvsCarr;
        private IOneOfNSelectionSoftKeyInfo m_Tx2AmpvsCarr;
        private IOneOfNFanoutSoftKeyInfo m_PhasevsCarr;
        private IOneOfNSelectionSoftKeyInfo m_Tx1PhasevsCarr;
        private IOneOfNSelectionSoftKeyInfo m_Tx2PhasevsCarr;
        private IOneOfNFanoutSoftKeyInfo m_GDvsCarr;
        private IOneOfNSelectionSoftKeyInfo m_Tx1GDvsCarr;
        private IOneOfNSelectionSoftKeyInfo m_Tx2GDvsCarr;
        private IOneOfNFanoutSoftKeyInfo m_AmpvsTime;
        private IOneOfNSelectionSoftKeyInfo m_Tx1AmpvsTime;
        private IOneOfNSelectionSoftKeyInfo m_Tx2AmpvsTime;
        private IOneOfNSelectionSoftKeyInfo m_MERvsTime;

        /// <summary>
        /// One help context per page, indexed by page number minus one. All entries stay 0 unless
        /// AssignHelpID fills them.
        /// </summary>
        private int[] PageHelpIDs = new int[5]; 

        #region Constructors

        /// <summary>
        /// args[0] may carry a click handler and args[1] an int[] of help IDs; either may be
        /// missing or null. The Initialize calls must run before ConnectEvent and AssignHelpID,
        /// which both dereference the key fields those calls assign.
        /// </summary>
        public MarkerTracePanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
            _morePageAuto = false;
			m_data = data;
            // Both parameters are read once here, and every page's binding is computed from these
            // references.
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            // MarkerTracePanel
            InitializeMarkerTracePanel();

            // Each page break ends the page just filled, so the next Initialize call fills pages
            // 2, 3, 4 and 5 in turn.
            AddPageBreak();

            // AVCPanel: 
            InitializeAVCPanel();

            AddPageBreak();

            // PVCPanel: 
            InitializePVCPanel();

            AddPageBreak();

            // GDVCPanel: 
            InitializeGDVCPanel();

            AddPageBreak();

            // AVTPanel: 
            InitializeAVTPanel();

            SkipLogging = true;

            // Activate event for subpanel
            if (args != null && args.Length != 0 && args[0] != null)
            {
                // A non-EventHandler first argument gives null here; ConnectEvent still runs, and
                // then sets every wired Click to null.
                EventHandler eh = args[0] as EventHandler;
                if (eh != null)
                {
                    eh(this, EventArgs.Empty);
                }
                ConnectEvent(eh);
            }

            if (args != null && args.Length > 1 && args[1] != null)
            {
                // A second argument that is not an int[] makes this cast throw and construction
                // fails.
                m_helpIDs = (int[])args[1];
            }
            // Runs even with no help IDs; AssignHelpID then leaves all help contexts as they are.
            AssignHelpID();

            // Page enabling and help selection are redone on each activation rather than fixed at
            // construction.
            ActiveContext = OnActivated;
        }

        #endregion

        #region InitializeSubPanel

        /// <summary>
        /// Fills page 1. Each CreateInstance call is passed its own field while that field is still
        /// null. The three direct keys get Positions 0, 1 and 6; the four fanout keys get no
        /// Position here.
        /// </summary>
        private void InitializeMarkerTracePanel()
        {
            // Initialize Polar Trace
            m_PolarTrace = SoftKeyInfoFactory.CreateInstance(m_PolarTrace);
            m_PolarTrace.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_PolarTrace.LabelText1 = "Polar Trace";
            m_PolarTrace.ButtonData = MarkerTrace.PolarTrace;
            m_PolarTrace.BranchContext = ReturnToPrevious;
            m_PolarTrace.Position = 0;

            // Initialize MER/EVM vs. Carr
            m_MERvsCarr = SoftKeyInfoFactory.CreateInstance(m_MERvsCarr);
            m_MERvsCarr.ButtonStyle = ImmediateActionStyle.MultiLine;
            m_MERvsCarr.LabelText1 = "MER/EVM vs.";
            m_MERvsCarr.LabelText2 = "Carr/Freq";
            m_MERvsCarr.ButtonData = MarkerTrace.MERCar;
            m_MERvsCarr.BranchContext = ReturnToPrevious;
            m_MERvsCarr.Position = 1;

            // Initialize Amplitude vs. Carrier
            m_AmpvsCarr = SoftKeyInfoFactory.CreateInstance(m_AmpvsCarr);
            m_AmpvsCarr.ButtonStyle = OneOfNBranchStyle.SingleLine;
            m_AmpvsCarr.KeyState = SoftKeyStates.Outdent;
            m_AmpvsCarr.LabelText1 = "Amptd vs. Carr";
            m_AmpvsCarr.Name = m_AmpvsCarr.ToString();
            m_AmpvsCarr.UserEnabled = false;
            m_AmpvsCarr.ButtonData = new MarkerTrace[]
            {
                MarkerTrace.AmpvsCarr,
                MarkerTrace.AmpvsCarrTx2
            };
            m_AmpvsCarr.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), base.ConstructorArgs, 2);

            // Initialize Phase vs. Carrier
            m_PhasevsCarr = SoftKeyInfoFactory.CreateInstance(m_PhasevsCarr);
            m_PhasevsCarr.ButtonStyle = OneOfNBranchStyle.SingleLine;
            m_PhasevsCarr.KeyState = SoftKeyStates.Outdent;
            m_PhasevsCarr.LabelText1 = "Phase vs. Carr";
            m_PhasevsCarr.Name = m_PhasevsCarr.ToString();
            m_PhasevsCarr.UserEnabled = false;
            m_PhasevsCarr.ButtonData = new MarkerTrace[]
            {
                MarkerTrace.PhasevsCarr,
                MarkerTrace.PhasevsCarrTx2
            };
            // Page 3 is the phase vs. carrier page built by InitializePVCPanel.
            m_PhasevsCarr.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), base.ConstructorArgs, 3);

            // Initialize GD vs. Carrier
            m_GDvsCarr = SoftKeyInfoFactory.CreateInstance(m_GDvsCarr);
            m_GDvsCarr.ButtonStyle = OneOfNBranchStyle.SingleLine;
            m_GDvsCarr.KeyState = SoftKeyStates.Outdent;
            m_GDvsCarr.LabelText1 = "GD vs. Carr";
            m_GDvsCarr.Name = m_GDvsCarr.ToString();
            m_GDvsCarr.UserEnabled = false;
            m_GDvsCarr.ButtonData = new MarkerTrace[]
            {
                MarkerTrace.GDvsCarr,
                MarkerTrace.GDvsCarrTx2
            };
            // Page 4 is the group delay vs. carrier page built by InitializeGDVCPanel.
            m_GDvsCarr.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), base.ConstructorArgs, 4);

            // Initialize Amplitude vs. Time
            m_AmpvsTime = SoftKeyInfoFactory.CreateInstance(m_AmpvsTime);
            m_AmpvsTime.ButtonStyle = OneOfNBranchStyle.SingleLine;
            m_AmpvsTime.KeyState = SoftKeyStates.Outdent;
            m_AmpvsTime.LabelText1 = "Amptd vs. Time";
            m_AmpvsTime.Name = m_AmpvsTime.ToString();
            m_AmpvsTime.UserEnabled = false;
            m_AmpvsTime.ButtonData = new MarkerTrace[]
            {
                MarkerTrace.AmpvsTime,
                MarkerTrace.AmpvsTimeTx2
            };
            // Page 5 is the amplitude vs. time page built by InitializeAVTPanel.
            m_AmpvsTime.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), base.ConstructorArgs, 5);

            // Initialize MER vs. Time
            m_MERvsTime = SoftKeyInfoFactory.CreateInstance(m_MERvsTime);
            m_MERvsTime.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_MERvsTime.LabelText1 = "MER vs. Time";
            m_MERvsTime.ButtonData = MarkerTrace.MERTime;
            m_MERvsTime.BranchContext = ReturnToPrevious;
            m_MERvsTime.Position = 6;

            // The list holds the fanouts along with the direct keys, so the page-1 one-of-N set
            // covers all seven keys.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
				{
					m_PolarTrace,
                    m_MERvsCarr,                    
                    m_AmpvsCarr,
                    m_PhasevsCarr,
                    m_GDvsCarr,
                    m_AmpvsTime,
                    m_MERvsTime
				});
            // The index is taken once here. With SelectedMarker 3 the list binds element 2, and it
            // stays on that element even if the selected marker changes later.
            oneOfNList.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            // Each page registers its own list, so the collection ends with five lists that all
            // share one bound parameter.
            OneOfNInfoListCollection.Add(oneOfNList);

            // Add softkeys
            Add(m_PolarTrace);
            Add(m_MERvsCarr);
            Add(m_AmpvsCarr);
            Add(m_PhasevsCarr);
            Add(m_GDvsCarr);
            Add(m_AmpvsTime);
            Add(m_MERvsTime);
            Title = "Marker Trace";
        }

        /// <summary>
        /// Fills page 2. Tx1 writes AmpvsCarr and Tx2 writes AmpvsCarrTx2, the same two values held
        /// by the m_AmpvsCarr fanout, and either key returns to the previous page.
        /// </summary>
        private void InitializeAVCPanel()
        {
            // Initialize Amplitude vs. Carrier Tx1
            m_Tx1AmpvsCarr = SoftKeyInfoFactory.CreateInstance(m_Tx1AmpvsCarr);
            m_Tx1AmpvsCarr.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx1AmpvsCarr.LabelText1 = "Tx1";
            m_Tx1AmpvsCarr.ButtonData = MarkerTrace.AmpvsCarr;
            m_Tx1AmpvsCarr.UserEnabled = true;
            m_Tx1AmpvsCarr.BranchContext = ReturnToPrevious;
            m_Tx1AmpvsCarr.Position = 0;

            // Initialize Amplitude vs. Carrier Tx2
            m_Tx2AmpvsCarr = SoftKeyInfoFactory.CreateInstance(m_Tx2AmpvsCarr);
            m_Tx2AmpvsCarr.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx2AmpvsCarr.LabelText1 = "Tx2";
            m_Tx2AmpvsCarr.ButtonData = MarkerTrace.AmpvsCarrTx2;
            m_Tx2AmpvsCarr.UserEnabled = true;
            m_Tx2AmpvsCarr.BranchContext = ReturnToPrevious;
            m_Tx2AmpvsCarr.Position = 1;

            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
				{
					m_Tx1AmpvsCarr,
					m_Tx2AmpvsCarr
				});
            // Same element as page 1, so choosing Tx2 here also changes the page-1 one-of-N state.
            oneOfNList.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNList);

            // Add softkeys
            Add(m_Tx1AmpvsCarr);
            Add(m_Tx2AmpvsCarr);
        }

        /// <summary>
        /// Fills page 3 with the PhasevsCarr and PhasevsCarrTx2 choices, matching the m_PhasevsCarr
        /// fanout's pair.
        /// </summary>
        private void InitializePVCPanel()
        {
            // Initialize Phase vs. Carrier Tx1
            m_Tx1PhasevsCarr = SoftKeyInfoFactory.CreateInstance(m_Tx1PhasevsCarr);
            m_Tx1PhasevsCarr.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx1PhasevsCarr.LabelText1 = "Tx1";
            m_Tx1PhasevsCarr.ButtonData = MarkerTrace.PhasevsCarr;
            m_Tx1PhasevsCarr.UserEnabled = true;
            m_Tx1PhasevsCarr.BranchContext = ReturnToPrevious;
            m_Tx1PhasevsCarr.Position = 0;

            // Initialize Phase vs. Carrier Tx2
            m_Tx2PhasevsCarr = SoftKeyInfoFactory.CreateInstance(m_Tx2PhasevsCarr);
            m_Tx2PhasevsCarr.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx2PhasevsCarr.LabelText1 = "Tx2";
            m_Tx2PhasevsCarr.ButtonData = MarkerTrace.PhasevsCarrTx2;
            m_Tx2PhasevsCarr.UserEnabled = true;
            m_Tx2PhasevsCarr.BranchContext = ReturnToPrevious;
            m_Tx2PhasevsCarr.Position = 1;

            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
				{
					m_Tx1PhasevsCarr,
					m_Tx2PhasevsCarr
				});
            oneOfNList.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNList);

            // Add softkeys
            Add(m_Tx1PhasevsCarr);
            Add(m_Tx2PhasevsCarr);
        }

        /// <summary>
        /// Fills page 4 with the GDvsCarr and GDvsCarrTx2 choices, matching the m_GDvsCarr fanout's
        /// pair.
        /// </summary>
        private void InitializeGDVCPanel()
        {
            // Initialize GD vs. Carrier Tx1
            m_Tx1GDvsCarr = SoftKeyInfoFactory.CreateInstance(m_Tx1GDvsCarr);
            m_Tx1GDvsCarr.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx1GDvsCarr.LabelText1 = "Tx1";
            m_Tx1GDvsCarr.ButtonData = MarkerTrace.GDvsCarr;
            m_Tx1GDvsCarr.UserEnabled = true;
            m_Tx1GDvsCarr.BranchContext = ReturnToPrevious;
            m_Tx1GDvsCarr.Position = 0;

            // Initialize GD vs. Carrier Tx2
            m_Tx2GDvsCarr = SoftKeyInfoFactory.CreateInstance(m_Tx2GDvsCarr);
            m_Tx2GDvsCarr.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx2GDvsCarr.LabelText1 = "Tx2";
            m_Tx2GDvsCarr.ButtonData = MarkerTrace.GDvsCarrTx2;
            m_Tx2GDvsCarr.UserEnabled = true;
            m_Tx2GDvsCarr.BranchContext = ReturnToPrevious;
            m_Tx2GDvsCarr.Position = 1;

            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
				{
					m_Tx1GDvsCarr,
					m_Tx2GDvsCarr
				});
            oneOfNList.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNList);

            // Add softkeys
            Add(m_Tx1GDvsCarr);
            Add(m_Tx2GDvsCarr);
        }

        /// <summary>
        /// Fills page 5 with the AmpvsTime and AmpvsTimeTx2 choices, matching the m_AmpvsTime
        /// fanout's pair.
        /// </summary>
        private void InitializeAVTPanel()
        {
            // Initialize Amplitude vs. Time Tx1
            m_Tx1AmpvsTime = SoftKeyInfoFactory.CreateInstance(m_Tx1AmpvsTime);
            m_Tx1AmpvsTime.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx1AmpvsTime.LabelText1 = "Tx1";
            m_Tx1AmpvsTime.ButtonData = MarkerTrace.AmpvsTime;
            m_Tx1AmpvsTime.UserEnabled = true;
            m_Tx1AmpvsTime.BranchContext = ReturnToPrevious;
            m_Tx1AmpvsTime.Position = 0;

            // Initialize Amplitude vs. Time Tx2
            m_Tx2AmpvsTime = SoftKeyInfoFactory.CreateInstance(m_Tx2AmpvsTime);
            m_Tx2AmpvsTime.ButtonStyle = ImmediateActionStyle.SingleLine;
            m_Tx2AmpvsTime.LabelText1 = "Tx2";
            m_Tx2AmpvsTime.ButtonData = MarkerTrace.AmpvsTimeTx2;
            m_Tx2AmpvsTime.UserEnabled = true;
            m_Tx2AmpvsTime.BranchContext = ReturnToPrevious;
            m_Tx2AmpvsTime.Position = 1;

            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
				{
					m_Tx1AmpvsTime,
					m_Tx2AmpvsTime
				});
            oneOfNList.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNList);

            // Add softkeys
            Add(m_Tx1AmpvsTime);
            Add(m_Tx2AmpvsTime);
        }
        #endregion

        #region Function

        /// <summary>
        /// The Tx enables and the help context are refreshed here on every activation. The four
        /// page-1 fanout keys and the three direct keys are not touched.
        /// </summary>
        private void OnActivated(object sender, EventArgs ea)
        {
            Title = "Marker Trace";

            // MISO transmission gets the enable rules by MISO mode below; any other transmission
            // mode gets only the Tx1 keys.
            if (((IDataObject)m_data.SafeGet<IEnumParameter>("Transmission Mode")).Value.Equals(
                enumT2TransMode.MISO))
            {
                // MISO mode Tx1 enables only the four Tx1 keys.
                if (((IDataObject)m_data.SafeGet<IEnumParameter>("MISOMode")).Value.Equals(MISOModeEnum.Tx1))
                {
                        m_Tx1AmpvsCarr.Enabled = true;
                        m_Tx1PhasevsCarr.Enabled = true;
                        m_Tx1GDvsCarr.Enabled = true;
                        m_Tx1AmpvsTime.Enabled = true;
                        m_Tx2AmpvsCarr.Enabled = false;
                        m_Tx2PhasevsCarr.Enabled = false;
                        m_Tx2GDvsCarr.Enabled = false;
                        m_Tx2AmpvsTime.Enabled = false;
                }
                else if (((IDataObject)m_data.SafeGet<IEnumParameter>("MISOMode")).Value.Equals(MISOModeEnum.Tx2))
                {
                        m_Tx1AmpvsCarr.Enabled = false;
                        m_Tx1PhasevsCarr.Enabled = false;
                        m_Tx1GDvsCarr.Enabled = false;
                        m_Tx1AmpvsTime.Enabled = false;
                        m_Tx2AmpvsCarr.Enabled = true;
                        m_Tx2PhasevsCarr.Enabled = true;
                        m_Tx2GDvsCarr.Enabled = true;
                        m_Tx2AmpvsTime.Enabled = true;
                }
                else
                {
                        m_Tx1AmpvsCarr.Enabled = true;
                        m_Tx1PhasevsCarr.Enabled = true;
                        m_Tx1GDvsCarr.Enabled = true;
                        m_Tx1AmpvsTime.Enabled = true;
                        m_Tx2AmpvsCarr.Enabled = true;
                        m_Tx2PhasevsCarr.Enabled = true;
                        m_Tx2GDvsCarr.Enabled = true;
                        m_Tx2AmpvsTime.Enabled = true;
                }
            }
            else
            {
                m_Tx1AmpvsCarr.Enabled = true;
                m_Tx1PhasevsCarr.Enabled = true;
                m_Tx1GDvsCarr.Enabled = true;
                m_Tx1AmpvsTime.Enabled = true;
                m_Tx2AmpvsCarr.Enabled = false;
                m_Tx2PhasevsCarr.Enabled = false;
                m_Tx2GDvsCarr.Enabled = false;
                m_Tx2AmpvsTime.Enabled = false;
            }

            // Pages 2 to 5 use PageHelpIDs[page - 1] on this info. Page 1, and any other page
            // value, first refreshes the fanout readbacks and then sets its help on the SoftPanel
            // object.
            switch (CurrentPage)
            {
                case 2:
                    HelpContext = PageHelpIDs[1];
                    break;
                case 3:
                    HelpContext = PageHelpIDs[2];
                    break;
                case 4:
                    HelpContext = PageHelpIDs[3];
                    break;
                case 5:
                    HelpContext = PageHelpIDs[4];
                    break;
                case 1:
                default:
                    UpdateSymbolBoundaryLabel();
                    ((SoftPanel)SoftPanel).HelpContext = PageHelpIDs[0];
                    break;
            }
        }

        /// <summary>
        /// Finds the selection key whose ButtonData equals the marker's current trace, taking the
        /// last match in InfoList. If the trace is AmpvsCarrTx2, the match is m_Tx2AmpvsCarr, and
        /// each fanout whose live key is in Fanout state shows "Tx2" as Readback1 and that key's
        /// unset LabelText2 as Readback2.
        /// </summary>
        private void UpdateSymbolBoundaryLabel()
        {
            IOneOfNSelectionSoftKeyInfo skInfo = null;
            foreach (object o in InfoList)
            {
                IOneOfNSelectionSoftKeyInfo info = o as IOneOfNSelectionSoftKeyInfo;
                // The trace value is read fresh for each entry, using the same SelectedMarker
                // minus one index as the bindings.
                if ((info != null) && ((IDataObject)m_markerTrace[m_selectedMarker.Value - 1]).Value.Equals(info.ButtonData))
                {
                    skInfo = info;
                }
            }

            // With no match, no fanout readback is changed.
            if (skInfo != null)
            {
                IOneOfNFanoutSoftKeyInfo[] infos = new IOneOfNFanoutSoftKeyInfo[]
                {
				    m_AmpvsCarr, 
				    m_PhasevsCarr, 
				    m_GDvsCarr,
				    m_AmpvsTime};

                foreach (IOneOfNFanoutSoftKeyInfo info in infos)
                {
                    // Fanouts with no softkey object yet are skipped, so only keys currently
                    // backed by a softkey are updated.
                    if (info.SoftKey != null)
                    {
                        // The info takes its state from the live key, so the Fanout test below
                        // follows the displayed state and not the Outdent set at construction.
                        info.KeyState = ((SoftKeyBase)info.SoftKey).KeyState;
                        if (info.KeyState == SoftKeyStates.Fanout && skInfo != null)
                        {
                            info.Readback1 = skInfo.LabelText1;
                            info.Readback2 = skInfo.LabelText2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the handler to the eleven keys that pick a trace. The four page-1 fanout keys
        /// only branch to another page and are not wired.
        /// </summary>
        private void ConnectEvent(EventHandler eh)
        {
            m_PolarTrace.Click = eh;
            m_MERvsCarr.Click = eh;            
            m_Tx1AmpvsCarr.Click = eh;
            m_Tx2AmpvsCarr.Click = eh;
            m_Tx1PhasevsCarr.Click = eh;
            m_Tx2PhasevsCarr.Click = eh;
            m_Tx1GDvsCarr.Click = eh;
            m_Tx2GDvsCarr.Click = eh;
            m_Tx1AmpvsTime.Click = eh;
            m_Tx2AmpvsTime.Click = eh;
            m_MERvsTime.Click = eh;

        }
        #endregion

        #region Help
        /// <summary>
        /// Expected layout of the 16 IDs: 0 is page 1, and 1, 2 and 15 are the three direct keys.
        /// 3, 6, 9 and 12 each serve a fanout key and its page (pages 2 to 5), and each is followed
        /// by the Tx1 and Tx2 keys of that page. A null or shorter array changes nothing, and
        /// entries past 15 are ignored.
        /// </summary>
        private void AssignHelpID()
        {
            if (m_helpIDs != null && m_helpIDs.Length >= 16)
            {
                // The page entries come from the same indexes as the fanout keys, so a fanout and
                // the page it opens share one help ID.
                PageHelpIDs[0] = m_helpIDs[0];
                PageHelpIDs[1] = m_helpIDs[3];
                PageHelpIDs[2] = m_helpIDs[6];
                PageHelpIDs[3] = m_helpIDs[9];
                PageHelpIDs[4] = m_helpIDs[12];

                m_PolarTrace.HelpContext = m_helpIDs[1];
                m_MERvsCarr.HelpContext = m_helpIDs[2];
                m_AmpvsCarr.HelpContext = m_helpIDs[3];
                m_PhasevsCarr.HelpContext = m_helpIDs[6];
                m_GDvsCarr.HelpContext = m_helpIDs[9];
                m_AmpvsTime.HelpContext = m_helpIDs[12];
                m_MERvsTime.HelpContext = m_helpIDs[15];
                m_Tx1AmpvsCarr.HelpContext = m_helpIDs[4];
                m_Tx2AmpvsCarr.HelpContext = m_helpIDs[5];
                m_Tx1PhasevsCarr.HelpContext = m_helpIDs[7];
                m_Tx2PhasevsCarr.HelpContext = m_helpIDs[8];
                m_Tx1GDvsCarr.HelpContext = m_helpIDs[10];
                m_Tx2GDvsCarr.HelpContext = m_helpIDs[11];
                m_Tx1AmpvsTime.HelpContext = m_helpIDs[13];
                m_Tx2AmpvsTime.HelpContext = m_helpIDs[14];
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// The properties below return the key infos built by the constructor; the Tx1 and Tx2 ones
        /// are the same objects whose Enabled flags OnActivated sets.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo PolarTrace
        {
            get { return m_PolarTrace; }
        }

        public IOneOfNSelectionSoftKeyInfo MERvsCarr
        {
            get { return m_MERvsCarr; }
        }

        /// <summary>
        /// A fanout info: its ButtonData is the Tx1 and Tx2 pair, and UpdateSymbolBoundaryLabel may
        /// change its readbacks.
        /// </summary>
        public IOneOfNFanoutSoftKeyInfo AmpvsCarr
        {
            get { return m_AmpvsCarr; }
        }

        public IOneOfNSelectionSoftKeyInfo AmpvsCarr_Tx1
        {
            get { return m_Tx1AmpvsCarr; }
        }

        public IOneOfNSelectionSoftKeyInfo AmpvsCarr_Tx2
        {
            get { return m_Tx2AmpvsCarr; }
        }

        public IOneOfNFanoutSoftKeyInfo PhasevsCarr
        {
            get { return m_PhasevsCarr; }
        }

        public IOneOfNSelectionSoftKeyInfo PhasevsCarr_Tx1
        {
            get { return m_Tx1PhasevsCarr; }
        }

        public IOneOfNSelectionSoftKeyInfo PhasevsCarr_Tx2
        {
            get { return m_Tx2PhasevsCarr; }
        }

        public IOneOfNFanoutSoftKeyInfo GDvsCarr
        {
            get { return m_GDvsCarr; }
        }

        public IOneOfNSelectionSoftKeyInfo GDvsCarr_Tx1
        {
            get { return m_Tx1GDvsCarr; }
        }

        public IOneOfNSelectionSoftKeyInfo GDvsCarr_Tx2
        {
            get { return m_Tx2GDvsCarr; }
        }

        public IOneOfNFanoutSoftKeyInfo AmpvsTime
        {
            get { return m_AmpvsTime; }
        }

        public IOneOfNSelectionSoftKeyInfo AmpvsTime_Tx1
        {
            get { return m_Tx1AmpvsTime; }
        }

        public IOneOfNSelectionSoftKeyInfo AmpvsTime_Tx2
        {
            get { return m_Tx2AmpvsTime; }
        }

        /// <summary>
        /// The MER vs. time key picks its trace directly from page 1 and has Position 6, the last
        /// of the seven page-1 keys.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo MERvsTime
        {
            get { return m_MERvsTime; }
        }

        #endregion
    }
}
