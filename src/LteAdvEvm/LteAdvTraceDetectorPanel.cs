/*
 * Builds the trace and detector soft-key panel for an LTE-Advanced EVM measurement. It adds a
 * branch key to a panel that sets the carrier for all traces, a carrier-selection key bound to the
 * active trace's own carrier parameter, and a Data key whose submenus list the trace data names.
 * AddDataNames reads the link type, duplex mode and carrier count from the data dictionary, then
 * builds each submenu through AddNames, which turns every name into a resource key, localizes it
 * and records the raw names as button data. Each submenu's branch context carries the link type
 * and a flag array that the submenu panel uses to disable items. When the link type changes, or
 * the panel becomes active, OnLinkType_ValueChanged rewrites the Demod and Demod Error names and
 * patches the stored link type and flags in place instead of rebuilding the menus, so AddDataNames
 * must have run before events are connected.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.MeasPresentation.Common.FloatingMenuInfos.Resources;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.DataSources;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Application.ResourceCatalog;
using SR=Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    // A TraceDetectorPanel for the LteAdvEvm TraceDetectorPanel
    internal class LteAdvTraceDetectorPanel : TraceDetectorPanelEx
    {
        /// <summary>
        /// Compared with m_mimoKey.Name in the link-type handler; it is the same suffix that
        /// AddDataNamesMIMO passes to DataNameSubmenu.
        /// </summary>
        private const string MIMO_KEY_NAME = "_MIMO";

        #region Fields

        // The CC key
        private IOneOfNMenuSoftKeyInfo m_selectedCCBtn;

        // The Data key and sub-menus
        private IOneOfNMenuSoftKeyInfo m_dataKey;
        /// <summary>
        /// Submenu keys are assigned by the AddDataNames* methods, and the link-type handler later
        /// reads their branch contexts, so they stay null until AddDataNames has run. m_mimoKey is
        /// only assigned if the link type was downlink when the menus were built.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo m_demodKey;
        private IOneOfNMenuSoftKeyInfo m_demodErrorKey;
        private IOneOfNMenuSoftKeyInfo m_tablesKey;
        private IOneOfNMenuSoftKeyInfo m_responseKey;
        private IOneOfNMenuSoftKeyInfo m_mimoKey;
        /// <summary>
        /// Branch key that opens the panel for setting the carrier on all traces at once; created
        /// in AddCustomKey1.
        /// </summary>
        private IBranchSoftKeyInfo m_ccForAllTracesBtn;

        // For multi-CC support - consolidate these values in one place
        private IOneOfNMenuSoftKeyInfo[] _dataCCArray = new IOneOfNMenuSoftKeyInfo[5];
        #endregion


        #region Constructors
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public LteAdvTraceDetectorPanel(IDataDictionary data)
            : base(data)
        {
            // The panel title comes from the shared soft-panel resources, not from this
            // measurement's resources.
            Title = SoftpanelResources.TraceDetectorTitle;
        }
        #endregion

        /// <summary>
        /// Override hook that appends one branch key opening CcForAllTracesPanelInfo, with a
        /// multiline label taken from the LTE-Advanced resources.
        /// </summary>
        protected override void AddCustomKey1()
        {
            //Enable/Disable for CC DataSource Independent View
            bool showExtensions = true;
            // showExtensions is a local constant switch set to true, so this block always runs.
            if (showExtensions)
            {
                // Add a custom key
                m_ccForAllTracesBtn = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_ccForAllTracesBtn);
                m_ccForAllTracesBtn.Name = "m_ccForAllTracesBtn";
                m_ccForAllTracesBtn.ButtonStyle = BranchStyle.Menu;
                m_ccForAllTracesBtn.SetMultilineLabels(LteAdvResources.CcForAllTraces);
                m_ccForAllTracesBtn.BranchContext =
                    new SoftPanelActivationInfo(typeof(CcForAllTracesPanelInfo));
                // The label, style and branch target are set before ApplyProperties. The help
                // context is set and the key is added to the panel afterwards.
                m_ccForAllTracesBtn.ApplyProperties();
                m_ccForAllTracesBtn.HelpContext = 55029;
                Add(m_ccForAllTracesBtn);

            }
        }

        /// <summary>
        /// Builds the carrier-selection key for the active trace, then binds the Data key to that
        /// trace's data-name parameter through UpdateDataKey.
        /// </summary>
        protected override void AddCustomKey()
        {
            //Enable/Disable for CC DataSource Independent View
            bool showExtensions = true;
            if (showExtensions)
            {
                // ActiveTrcInx is 1-based while the per-trace name table is 0-based, so trace 1
                // reads entry 0, trace 2 reads entry 1, and so on.
                string traceName = NameStringDisp.SelectCCForTrace[ActiveTrcInx-1]; 
                m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>(traceName);

                // Add custom keys
                m_selectedCCBtn = SoftKeyInfoFactory.CreateInstance(m_selectedCCBtn);
                m_selectedCCBtn.ButtonStyle = OneOfNBranchStyle.Menu;
                m_selectedCCBtn.KeyState = SoftKeyStates.Enabled;
                // Binding Param means that choosing an item writes the carrier straight into the
                // active trace's own enumerated parameter.
                m_selectedCCBtn.Param = m_selectedCC;
                m_selectedCCBtn.SetMultilineLabels(LteAdvResources.SelectCC);
                // Five carrier choices are offered. The labels count from CC0 while the
                // enumerators are named One to Five, and every choice shares the same help
                // context.
                m_selectedCCBtn.Add(LteAdvComponentCarrier.CarrierIndexOne, LteAdvResources.CC0, null, null, 55001, null);
                m_selectedCCBtn.Add(LteAdvComponentCarrier.CarrierIndexTwo, LteAdvResources.CC1, null, null, 55001, null);
                m_selectedCCBtn.Add(LteAdvComponentCarrier.CarrierIndexThree, LteAdvResources.CC2, null, null, 55001, null);
                m_selectedCCBtn.Add(LteAdvComponentCarrier.CarrierIndexFour, LteAdvResources.CC3, null, null, 55001, null);
                m_selectedCCBtn.Add(LteAdvComponentCarrier.CarrierIndexFive, LteAdvResources.CC4, null, null, 55001, null);
                m_selectedCCBtn.HelpContext = 55028;

                // m_selectedCCBtn must exist before OnActiveTraceChanged fires, because that
                // handler rebinds its Param without a null check.
                Add(m_selectedCCBtn);
            }

            // The 'Data' key
            UpdateDataKey();
        }

        #region Data Select

        /// <summary>
        /// Update the 'Data' key with the appropriate property
        /// </summary>
        protected override void UpdateDataKey()
        {
            // Set up the 'Data' key
            _data.Param = _dataDictionary.SafeGet<IStringParameter>(NameStringDisp.SelectNameForTrace[ActiveTrcInx-1]);
        }

        // add the data names to the Data key
        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {

            // The link type, duplex mode and carrier-count parameters are stored in fields because
            // the event handlers read them again later.
            m_linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            // The enumerated parameter's value is cast to Int32 first and then to the enum type.
            LteLinkType linkType = (LteLinkType)(Int32)m_linkType.Value;
            m_duplexMode = _dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode");
            LteDuplexDivisionMode mode = (LteDuplexDivisionMode)(Int32)m_duplexMode.Value;
            m_numberOfCCs = _dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
            int numCCs = m_numberOfCCs.Value;
            // The Data key's panel gets eight flags, all true, so none of its items are disabled
            // by flag.
            bool[] demodFlags = CreateArray<bool>(8, true);
            m_dataKey = data;
            m_dataKey.BranchContext =
                new SoftPanelActivationInfo(typeof (DataNameOneOfNMenuPanelInfoEx), m_dataKey, ResourceMgr, linkType, demodFlags, this._dataCCArray); //New Ex panel Created
            m_dataKey.HelpContext = 929250;

            
            // ResourceMgr builds a new ResourceManager on each read, so it is fetched once here
            // and reused for every submenu.
            ITraceView activeTrace = Traces[Traces.ActiveTrace];
            ResourceManager res = ResourceMgr;

            // Every submenu is built with carrier index -1, so AddNames uses the plain trace names
            // rather than per-carrier names.
            AddDataNamesPreDemod(activeTrace, data, res,-1);
            AddDataNamesDemod(activeTrace, data, res, linkType,-1);
            AddDataNamesDemodError(activeTrace, data, res, linkType,-1);
            AddDataNamesTables(activeTrace, data, res, linkType, mode,-1);
            AddDataNamesResponse(activeTrace, data, res, linkType,-1);
            // The MIMO submenu is only created when the link is downlink at the moment the menus
            // are built.
            if (linkType == LteLinkType.LteDownlink)
                AddDataNamesMIMO(activeTrace, data, res, linkType,-1);
            // The ACP, OBW and no-data entries come from the base panel and are added after the
            // measurement-specific submenus.
            AddDataNamesACP(activeTrace, data);
            AddDataNamesOBW(activeTrace, data);
            AddDataNamesNoData(activeTrace, data);
        }


        /// <summary>
        /// The pre-demodulation names do not depend on the link type, so this submenu's branch
        /// context carries neither a link type nor a flag array.
        /// </summary>
        private void AddDataNamesPreDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data, ResourceManager res, Int32 carrierIndex)
        {

            IOneOfNMenuSoftKeyInfo preDemodKey = DataNameSubmenu(data, "_preDemod", res);
            preDemodKey.BranchContext = new SoftPanelActivationInfo(typeof(DataNameOneOfNMenuPanelInfoEx), preDemodKey, res);
            preDemodKey.HelpContext = 929251;

            string[] names = new string[]
            {
                "Spectrum1",               // 2015-10-14 namebase change,
                "Inst Spectrum1",          // 2015-10-14 namebase change,
                "Search Time1",            // 2015-10-14 namebase change,
                "Time1",                   // 2015-10-14 namebase change,
                "Raw Main Time1",          // 2015-10-14 namebase change,
            };
            // Help ids pair with names by position. AddNames reads helpIds[i] for every name, so
            // this array must be at least as long as the name list.
            int[] helpIds = new int[]
            {
                929252,
                929253,
                929254,
                929255,
                929256,
            };

            AddNames(names, helpIds, preDemodKey, res,carrierIndex);
        }

        // add to the Demod sub-menu
        private void AddDataNamesDemod(
            ITraceView trc,
            IOneOfNMenuSoftKeyInfo data,
            ResourceManager res,
            LteLinkType linkType, Int32 carrierIndex)
        {
            // The flag array starts all true. Flags 4 and 5 line up with the IQ Freq Meas and IQ
            // Freq Ref entries, and flag 7 with the Antenna Beam Pattern entry.
            bool isUplink = (linkType == LteLinkType.LteUplink);
            bool[] boolArray =CreateArray<bool>(8,true);
            // On uplink, flags 4 and 5 are true and flag 7 is false. On downlink the reverse
            // holds.
            boolArray[4] = isUplink;
            boolArray[5] = isUplink;
            boolArray[7] = !isUplink;
            // The key is kept in a field because the link-type handler rewrites its entries and
            // reads its constructor arguments.
            this.m_demodKey = DataNameSubmenu(data, "_demod", res);

            this.m_demodKey.BranchContext = new SoftPanelActivationInfo(typeof(DataNameOneOfNMenuPanelInfoEx), this.m_demodKey, res, linkType, boolArray);
            this.m_demodKey.HelpContext = 55020;
            
            // Downlink gives the "Layer " names and uplink gives the "Demod " names. Both lists
            // have eight entries in the same order, so the flag and help-id positions hold for
            // either.
            string[] names = GetDemodDataNames(linkType);
            int[] helpIds = new int[]
            {
                930808,
                929351,
                930809,
                929264,
                930817,
                930818,
                930816,
                940871
            };
            // The carrier index passes through, and in this class it is always -1.
            AddNames(names, helpIds, this.m_demodKey, res, carrierIndex);
            // After all eight names are added, the entry at index 7 (Antenna Beam Pattern) is
            // removed from the key list, leaving seven menu entries. The ButtonData set by
            // AddNames still holds all eight names.
            this.m_demodKey.Key.Remove(this.m_demodKey.Key[7]);
        }

        // add to the Demod Error sub-menu
        private void AddDataNamesDemodError(
            ITraceView trc,
            IOneOfNMenuSoftKeyInfo data,
            ResourceManager res,
            LteLinkType linkType,Int32 carrierIndex)
        {
            // Twelve flags, all true at first. Flags 10 and 11 line up with the IQ Offset Per Slot
            // and In-band Emissions entries and are true only on uplink.
            bool[] boolArray = CreateArray<bool>(12, true);
            boolArray[10] = linkType == LteLinkType.LteUplink;
            boolArray[11] = linkType == LteLinkType.LteUplink;
            this.m_demodErrorKey = DataNameSubmenu(data, "_demodError", res);
            this.m_demodErrorKey.BranchContext = new SoftPanelActivationInfo(typeof(DataNameOneOfNMenuPanelInfoEx), this.m_demodErrorKey, res, linkType, boolArray);
            this.m_demodErrorKey.HelpContext = 930810;

            // Both link-type lists hold thirteen names, matching the thirteen help ids below.
            string[] names = GetDemodErrorDataNames(linkType);
            int[] helpIds = new int[]
            {
					929266,
					929268,
					929265,
					929267,
					929269,
					929270,
					929271,
					929272,
					929273,
					929101,
					929102,
					929329,
					55047
            };
            // These entries are not removed afterwards, so the link-type handler can index all
            // thirteen of them.
            AddNames(names, helpIds, this.m_demodErrorKey, res, carrierIndex);
        }

        // add the data names to the Tables sub-menu
        private void AddDataNamesTables(
			ITraceView trc,
			IOneOfNMenuSoftKeyInfo data,
			ResourceManager res, 
			LteLinkType linkType,
			LteDuplexDivisionMode duplexMode,
            Int32 carrierIndex)
        {
            // FDD uses seven flags and help ids. Every other duplex mode takes the else branch,
            // which adds an eighth flag and help id for the downlink UE-specific RS Weights entry.
            if(duplexMode == LteDuplexDivisionMode.Fdd)
            {
                bool[] boolArray = CreateArray<bool>(7, true);
                // Flag 5 lines up with DL Decode Info and is true only on downlink. Flag 6 lines
                // up with UL Decode Info and is true on any other link type.
                boolArray[5] = linkType == LteLinkType.LteDownlink;
                boolArray[6] = linkType != LteLinkType.LteDownlink;
				m_tablesKey = DataNameSubmenu(data, "_tables", res);
				m_tablesKey.BranchContext = new SoftPanelActivationInfo(typeof (DataNameOneOfNMenuPanelInfoEx), m_tablesKey, res, linkType, boolArray);
                m_tablesKey.HelpContext = 929274;

				// For FDD, both link types return seven table names.
				string[] names = GetTableDataNames(linkType, duplexMode);
				int[] helpIds = new int[]
						{
							929275,
							929276,
                            55031,
							929277,
							929336,
							929338,
							940872,
						};
				// Both branches store the key in m_tablesKey. The handler later decides from the
				// current duplex mode how many flag slots to touch.
				AddNames(names, helpIds, m_tablesKey, res, carrierIndex);
			}
			else
			{
                bool[] boolArray = CreateArray<bool>(8, true);
                boolArray[5] = linkType == LteLinkType.LteDownlink;
                boolArray[6] = linkType != LteLinkType.LteDownlink;
                // Flag 7 lines up with the eighth downlink name, UE-specific RS Weights.
                boolArray[7] = linkType == LteLinkType.LteDownlink;
				this.m_tablesKey = DataNameSubmenu(data, "_tables", res);
				this.m_tablesKey.BranchContext = new SoftPanelActivationInfo(typeof (DataNameOneOfNMenuPanelInfoEx), this.m_tablesKey, res, linkType, boolArray);
                this.m_tablesKey.HelpContext = 929274;

				// Uplink returns seven names whatever the duplex mode, so in that case the eighth
				// help id below is never read. The loop in AddNames runs over the names only.
				string[] names = GetTableDataNames(linkType, duplexMode);
				int[] helpIds = new int[]
						{
							929275,
							929276,
                            55031,
							929277,
							929336,
							929338,
							940872,
							929349
						};

				// Same pairing as the FDD branch, with an eighth name present only on downlink.
				AddNames(names, helpIds, m_tablesKey, res, carrierIndex);
			}
        }

        // add the data names to the Channel Response sub-menu
        private void AddDataNamesResponse(
            ITraceView trc,
            IOneOfNMenuSoftKeyInfo data,
            ResourceManager res, LteLinkType linkType, Int32 carrierIndex)
        {
            // Six flags, all true at first. Flag 5 lines up with the Per Slot Eq Chan Freq Resp
            // entry and is true only on uplink.
            bool[] boolArray =CreateArray<bool>(6,true);
            boolArray[5] = linkType == LteLinkType.LteUplink;

            m_responseKey = DataNameSubmenu(data, "_response", res);
            m_responseKey.BranchContext = new SoftPanelActivationInfo(typeof (DataNameOneOfNMenuPanelInfoEx), m_responseKey, res, linkType, boolArray);
            m_responseKey.HelpContext = 929278;

            // The names are the same for both link types. Only flag 5 depends on the link type.
            string[] names = new string[]
            {
                "Demod Eq Chan Freq Resp1",       // 2015-10-14 namebase change
                "Demod Inst Eq Chan Freq Resp1",  // 2015-10-14 namebase change
                "Demod Eq Chan Freq Resp Diff1",  // 2015-10-14 namebase change
                "Demod Inst Eq Chan Freq Resp Diff1",  // 2015-10-14 namebase change
                "Demod Eq Impulse Response1",          // 2015-10-14 namebase change
                "Demod Per Slot Eq Chan Freq Resp1",   // 2015-10-14 namebase change

            };
            // There are six help ids for the six names, matched by position.
            int[] helpIds = new int[]
            {
                929279,
                929280,
                929281,
                929282,
                929283,
                940862
 
            };
            AddNames(names, helpIds, m_responseKey, res,carrierIndex);
        }
        
        // add the data names to the MIMO sub-menu
        private void AddDataNamesMIMO(
            ITraceView trc,
            IOneOfNMenuSoftKeyInfo data,
            ResourceManager res, LteLinkType linkType, Int32 carrierIndex)
        {
            // No flag array is passed here, so this key's constructor arguments end at the link
            // type. The handler therefore only updates slot 2 for MIMO.
            m_mimoKey = DataNameSubmenu(data, "_MIMO", res);
            m_mimoKey.BranchContext = new SoftPanelActivationInfo(typeof (DataNameOneOfNMenuPanelInfoEx), m_mimoKey, res, linkType);
            m_mimoKey.HelpContext = 940863;

            string[] names = new string[]
            {
                "MIMO Info Table1",          // 2015-10-14 namebase change
                "MIMO Eq Chan Freq Resp1",   // 2015-10-14 namebase change
                "MIMO Eq Chan Freq Resp Diff1",  // 2015-10-14 namebase change
                "MIMO Eq Impulse Response1",   // 2015-10-14 namebase change
                "MIMO Common Tracking Error1"   // 2015-10-14 namebase change
            };
            // There are five help ids for the five MIMO names.
            int[] helpIds = new int[]
            {
                929284,
                929285,
                929286,
                929287,
                929288
            };
            // MIMO names all start with "MIMO", so apart from the two special cases in AddNames
            // they become resource keys unchanged.
            AddNames(names, helpIds, m_mimoKey, res, carrierIndex);
        }

        /// <summary>
        /// Each read builds a new ResourceManager keyed on this class's type, so lookups use the
        /// resources tied to this class.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                ResourceManager resm =
                    new ResourceManager(typeof(Agilent.SA.Measurements.LteAdvEvm.LteAdvTraceDetectorPanel));
                return resm;
            }
        }

        // Add each name/helpId to data, get the localized string from 'res'
        private void AddNames(string[] names, int[] helpIds, IOneOfNMenuSoftKeyInfo data, ResourceManager res, Int32 carrierIndex=-99)
        {
            // Each name becomes one menu entry in order, so entry i always corresponds to names[i]
            // and helpIds[i].
            for (int i = 0; i < names.Length; i++)
            {
                // An empty or null name becomes a blank key. It still takes its place in
                // ButtonData, so positions stay aligned with the name list.
                if (String.IsNullOrEmpty(names[i]))
                {
                    data.Add(SoftKeyInfo.BlankKeyInfo);
                }
                else
                {
                    String localizedName;
                    // These names use fixed resource keys instead of the derived ones. Both
                    // detected-allocations names share one key.
                    if (names[i] == "Layer Detected Allocations Time1" ||
                        names[i] == "Demod Detected Allocations Time1")
                    {
                        localizedName = "Detected_Allocations1";
                        
                    }
                    else if (names[i] == "MIMO Eq Chan Freq Resp1")
                    {
                        localizedName = "MIMO_Chan_Freq_Resp1";
                        
                    }
                    else if (names[i] == "MIMO Eq Chan Freq Resp Diff1")
                    {
                        localizedName = "MIMO_Chan_Freq_Resp_Diff1";
                        
                    }
                    else if (names[i] == "Demod In-band Emissions1")
                    {
                        localizedName = "In_band_Emissions1";
                    }
                    else if (names[i] == "Layer UE-specific RS Weights1")
                    {
                        localizedName = "UERS_Weights";
                    }

                    else
                    {
                        const string demodPreamble = "Demod ";
                        const string layerPreamble = "Layer ";
                        // Both preambles are six characters long, so removing layerPreamble.Length
                        // strips either one. For example, "Demod IQ Meas1" becomes "IQ Meas1"
                        // before ValidResourceKey runs.
                        if (names[i].StartsWith(layerPreamble) || names[i].StartsWith(demodPreamble))
						{
							// Strip the "Demod " or "Layer " preamble off the
							// trace name to build the resource key.
                            localizedName = ValidResourceKey(names[i].Remove(0, layerPreamble.Length));
						}
						else
						{
							localizedName = ValidResourceKey(names[i]);
						}
                    }
                    
                    // ResString returns null when the key has no resource, and the raw trace name
                    // is then shown as the label.
                    string localizedString = ResString(res, localizedName);
                    if (localizedString == null) // no resource found
                    {
                        localizedString = names[i]; // use the hardcoded name
                    }
                    // A carrier index of 0 or more swaps in the per-carrier name from
                    // GetRightName. The -1 passed throughout this class, and the -99 default, keep
                    // the plain name.
                    if (carrierIndex > -1)
                    {
                        String rightName = DisplayNames.GetRightName(names[i], carrierIndex);
                        // The per-carrier name becomes the selection value while the label stays
                        // the localized plain text.
                        data.Add(rightName, localizedString, helpIds[i]);
                    }
                    else
                    {
                        data.Add(names[i], localizedString, helpIds[i]);
                    }
                } // else
            } // for

            // The key's ButtonData mirrors the selection values: per-carrier names when a carrier
            // is given, otherwise the original array itself.
            if (carrierIndex > -1)
            {
                String[] temp = new String[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    String rightName = DisplayNames.GetRightName(names[i], carrierIndex);
                    temp[i] = rightName;
                }
                data.ButtonData = temp;
            }
            else
            {
                data.ButtonData = names;
            }
        }
        #endregion  // Data Select

        #region Events
        // Account for changes to parameters or activity in this TraceDetectorPanel
        protected override void OnActiveContext(Object sender, EventArgs e)
        {
            // Re-running the link-type handler with the current parameter brings the names and
            // flags into line with the present link type whenever the panel becomes active.
            base.OnActiveContext(sender, e);
            OnLinkType_ValueChanged(m_linkType, EventArgs.Empty);
        }

        // the SoftPanelEx.Add() method automatically connects ValueChange to OnControlValueChanged.
        // For anything custom, you may have to connect it yourself.
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // m_linkType is assigned in AddDataNames, so that must have run before events are
            // connected.
            m_linkType.AfterValueChanged += OnLinkType_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Unsubscribing mirrors ConnectEvents, so the handler does not run while the panel is
            // disconnected.
            m_linkType.AfterValueChanged -= OnLinkType_ValueChanged;
        }

        // change the data names if the link type changes
        private void OnLinkType_ValueChanged(Object sender, EventArgs e)
        {
            // The handler edits the existing keys rather than rebuilding the menus. It rewrites
            // the entry names and patches the link type and flags stored in each branch context,
            // then refreshes the Data key readback.
            var linkType = (LteLinkType) m_linkType.Value;
            bool isDownLink = (linkType == LteLinkType.LteDownlink);
            // 'Demod' menu names
            List<Object> demodKeys = m_demodKey.Key;
            // Starting at -1 keeps the plain names unless a valid carrier digit is found below.
            int carrierIndex = -1;
            try
            {
                if (m_demodKey.Key != null && m_demodKey.Key.Count > 0)
                {
                    // Get CC index from key name for CC support, was -99, use -1
                    object temp = ((IOneOfNSelectionInfo)m_demodKey.Key[0]).ButtonData;
                    string cc = temp as String;
                    if (cc != null)
                    {
                        // To separate out the "CC" number, strip off any chars
                        // before "CC" and parse the following digit as the
                        // zero-based carrier index.
                        const int lenOfCC = 2;
                        // For a value containing "CC2", the search finds "CC", the next single
                        // character is "2", and carrierIndex becomes 2. The match ignores case.
                        int indexOfCC = cc.IndexOf("CC", StringComparison.CurrentCultureIgnoreCase);
                        // If the character after "CC" is not a digit, the index falls back to -1.
                        // A Substring call past the end of the string throws and is caught below,
                        // which also leaves -1.
                        if (!Int32.TryParse(cc.Substring(indexOfCC + lenOfCC, 1), out carrierIndex))
                        {
                            carrierIndex = -1;
                        }

                        // Only 0 to 4 is accepted, matching the five carrier choices on the CC
                        // key.
                        if (carrierIndex < 0 ||
                            carrierIndex > 4)
                        {
                            carrierIndex = -1;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading the key, such as a cast or substring error, resets the
                // index so the plain names are used.
                carrierIndex = -1;
            }
            
            // Get the new key names
            string[] namesDemod = GetDemodDataNames(linkType);
            // Math.Min is needed because AddDataNamesDemod removed one entry. The key list holds
            // seven entries against eight names, so the loop stops after seven.
            for (int i = 0; i < Math.Min(demodKeys.Count, namesDemod.Length); i++)
            {
                // An entry may be an object array, whose first element is the readback text, or a
                // soft key, whose ButtonData is the selection value.
                if (demodKeys[i] is object[])
                {
                    object[] keys = (object[]) demodKeys[i];
                    // Update the readback in the button
                    if (keys.Length >= 1)
                    {
                        keys[0] = namesDemod[i];
                    }
                }
                else if (demodKeys[i] is ISoftKeyInfo)
                {
                    // Per-carrier names are written only for a recovered index of 0 to 4, the same
                    // range checked above.
                    if (carrierIndex >= 0 && carrierIndex <= 4)
                    {

                        ((IOneOfNSelectionInfo)demodKeys[i]).ButtonData = DisplayNames.GetRightName(namesDemod[i], carrierIndex);
                    }
                    else
                    {
                        ((IOneOfNSelectionInfo)demodKeys[i]).ButtonData = namesDemod[i];
                    }
                }
            }
            // Initialize flags used by DataNameOneOfNMenuPanelInfo for disabling items
			object[] args = (object[])this.m_demodKey.BranchContext.ConstructorArgs;
            // Slot 2 holds the link type and slot 3 the flag array, in the order they were passed
            // after the panel type. On downlink, flags 4 and 5 become false and flag 7 becomes
            // true.
            args[2] = linkType;
            ((Array)args[3]).SetValue(!isDownLink, 4);
            ((Array)args[3]).SetValue(!isDownLink, 5);
            ((Array)args[3]).SetValue(isDownLink, 7);

            // 'Demod Error' menu names
            List<Object> demodErrorkeys = m_demodErrorKey.Key;
            // Both link types return thirteen names. Only the "Layer " and "Demod " prefixes
            // differ, at indexes 0 to 3 and 5 to 8.
            string[] namesDemodErrord = GetDemodErrorDataNames(linkType);
            // This loop has no Math.Min guard, so the Demod Error key list must still hold at
            // least thirteen entries.
            for (int i = 0; i < namesDemodErrord.Length; i++)
            {
                if (demodErrorkeys[i] is object[])
                {
                    object[] keys = (object[]) demodErrorkeys[i];
                    // Update the readback in the button
                    if (keys.Length >= 1)
                    {
                        keys[0] = namesDemodErrord[i];
                    }
                }
                else if (demodErrorkeys[i] is ISoftKeyInfo)
                {
                    if (carrierIndex >= 0 && carrierIndex <= 4)
                    {
                        ((IOneOfNSelectionInfo)demodErrorkeys[i]).ButtonData = DisplayNames.GetRightName(namesDemodErrord[i], carrierIndex);
                    }
                    else
                    {
                        ((IOneOfNSelectionInfo)demodErrorkeys[i]).ButtonData = namesDemodErrord[i];
                    }
                }
            }
            // Initialize flags used by DataNameOneOfNMenuPanelInfoEx for disabling items
            args = (Object[])this.m_demodErrorKey.BranchContext.ConstructorArgs;
            // Flags 10 and 11 follow the same uplink-only rule set in AddDataNamesDemodError.
            args[2] = linkType;
            ((Array)args[3]).SetValue(!isDownLink, 10);
            ((Array)args[3]).SetValue(!isDownLink, 11);

            // 'Tables' menu names
            args = (Object[])this.m_tablesKey.BranchContext.ConstructorArgs;
            args[2] = linkType;
            // The duplex mode is read again from the stored parameter. Flag 7 exists only in the
            // eight-slot array built by the non-FDD branch of AddDataNamesTables.
            LteDuplexDivisionMode duplexMode = (LteDuplexDivisionMode)(Int32)this.m_duplexMode.Value;
			if(duplexMode == LteDuplexDivisionMode.Fdd)
			{
                ((Array)args[3]).SetValue(isDownLink, 5);
                ((Array)args[3]).SetValue(!isDownLink, 6);
			}
			else
			{
				((Array)args[3]).SetValue(isDownLink, 5);
				((Array)args[3]).SetValue(!isDownLink, 6);
				((Array)args[3]).SetValue(isDownLink, 7);
			}

			// 'Channel Response' menu titles
			args = (Object[])this.m_responseKey.BranchContext.ConstructorArgs;
            // Flag 5 of the response array is true only when the link is not downlink.
            args[2] = linkType;
            // Initialize flags used by DataNameOneOfNMenuPanelInfoEx for disabling items
            ((Array)args[3]).SetValue(!isDownLink, 5);

            // 'MIMO' menu names
            if(m_mimoKey != null && m_mimoKey.BranchContext != null && m_mimoKey.Name == MIMO_KEY_NAME)
			{
				// This update is skipped when no MIMO submenu was built, for example when the
				// menus were first built on uplink.
				args = (Object[])this.m_mimoKey.BranchContext.ConstructorArgs;
				args[2] = linkType;
			}

            // 'Data' menu titles
            args = (Object[])this.m_dataKey.BranchContext.ConstructorArgs;
            // The Data key carries the link type in slot 2 as well. RefreshReadback redraws its
            // label so the current selection shows under the new names.
            args[2] = linkType;
            // 'Data' key
            this.m_dataKey.RefreshReadback();
        } // OnLinkType_ValueChanged

        #endregion Events

        #region Private methods

        /// <summary>
        /// Downlink names use the "Layer " prefix and uplink names use "Demod ". Both lists have
        /// the same eight positions, which the help ids and flags rely on.
        /// </summary>
        private static String[] GetDemodDataNames(LteLinkType linkType)
        {
            string[] names;
            if (linkType == LteLinkType.LteDownlink)
            {
                names = new string[]
                {
                    "Layer IQ Meas1",   // 2015-10-14 namebase change
                    "Layer IQ Ref1",    // 2015-10-14 namebase change
                    "Layer IQ Meas Time1",  // 2015-10-14 namebase change
                    "Layer IQ Ref Time1",  // 2015-10-14 namebase change
                    "Layer IQ Freq Meas1",  // 2015-10-14 namebase change
                    "Layer IQ Freq Ref1",   // 2015-10-14 namebase change
                    "Layer Detected Allocations Time1",  // 2015-10-14 namebase change
                    "Layer Antenna Beam Pattern1",       // 2015-10-14 namebase change

                };
            }
            else
            {
                names = new string[]
                {
                    "Demod IQ Meas1",    // 2015-10-14 namebase change
                    "Demod IQ Ref1",     // 2015-10-14 namebase change
                    "Demod IQ Meas Time1",  // 2015-10-14 namebase change
                    "Demod IQ Ref Time1",  // 2015-10-14 namebase change
                    "Demod IQ Freq Meas1",  // 2015-10-14 namebase change
                    "Demod IQ Freq Ref1",   // 2015-10-14 namebase change
                    "Demod Detected Allocations Time1",  // 2015-10-14 namebase change
                    "Demod Antenna Beam Pattern1",       // 2015-10-14 namebase change
                };
            }
            return names;
        }

        /// <summary>
        /// Both lists have thirteen entries. Common Tracking Error and the last four entries are
        /// identical for both link types.
        /// </summary>
        private static String[] GetDemodErrorDataNames(LteLinkType linkType)
        {
            string[] names;
            if (linkType == LteLinkType.LteDownlink)
            {
                names = new string[]
                    {
                        "Layer Error Vector Time1",          // 2015-10-14 namebase change
                        "Layer RMS Error Vector Time1",       // 2015-10-14 namebase change
                        "Layer Error Vector Spectrum1",        // 2015-10-14 namebase change
                        "Layer RMS Error Vector Spectrum1",   // 2015-10-14 namebase change
                        "Demod Common Tracking Error1",       // 2015-10-14 namebase change
                        "Layer RB Error Mag Spectrum1",       // 2015-10-14 namebase change
                        "Layer RB Error Mag Time1",           // 2015-10-14 namebase change
                        "Layer RB Power Spectrum1",           // 2015-10-14 namebase change
                        "Layer RB Power Time1",               // 2015-10-14 namebase change

                        "Demod Freq Err Per Slot1",           // 2015-10-14 namebase change
                        "Demod IQ Offset Per Slot1",          // 2015-10-14 namebase change
                        "Demod In-band Emissions1",            // 2015-10-14 namebase change
                        "Cross-CC In-band Emissions1",         // 2015-10-14 namebase change
                    };
            }
            else
            {
                names = new string[]
                    {
                        "Demod Error Vector Time1",           // 2015-10-14 namebase change
                        "Demod RMS Error Vector Time1",       // 2015-10-14 namebase change
                        "Demod Error Vector Spectrum1",       // 2015-10-14 namebase change
                        "Demod RMS Error Vector Spectrum1",   // 2015-10-14 namebase change
                        "Demod Common Tracking Error1",       // 2015-10-14 namebase change
                        "Demod RB Error Mag Spectrum1",       // 2015-10-14 namebase change
                        "Demod RB Error Mag Time1",           // 2015-10-14 namebase change
                        "Demod RB Power Spectrum1",           // 2015-10-14 namebase change
                        "Demod RB Power Time1",               // 2015-10-14 namebase change

                        "Demod Freq Err Per Slot1",           // 2015-10-14 namebase change
                        "Demod IQ Offset Per Slot1",          // 2015-10-14 namebase change
                        "Demod In-band Emissions1",            // 2015-10-14 namebase change
                        "Cross-CC In-band Emissions1",         // 2015-10-14 namebase change
                    };
            }
            return names;
        }

        /// <summary>
        /// Downlink FDD returns seven names and other downlink modes return eight, adding
        /// UE-specific RS Weights. Uplink returns seven for any duplex mode.
        /// </summary>
        private static String[] GetTableDataNames(LteLinkType linkType, LteDuplexDivisionMode duplexMode)
        {
            string[] names;
            if (linkType == LteLinkType.LteDownlink)
            {
				if(duplexMode == LteDuplexDivisionMode.Fdd)
				{
					names = new string[]
								{
									"Demod Error Summary1", // 2015-10-14 namebase change
									"Demod Frame Summary1", // 2015-10-14 namebase change
                                    "Cross-CC Summary1",    // 2015-10-14 namebase change
									"Layer Symbol Table1",  // 2015-10-14 namebase change
									"Demod CW0 Decoded Symbol Table1",  // 2015-10-14 namebase change
									"Demod DL Decode Info1", // 2015-10-14 namebase change
									"Demod UL Decode Info1" // 2015-10-14 namebase change
								};
				}
				else
					{
						names = new string[]
									{
										"Demod Error Summary1",   // 2015-10-14 namebase change
										"Demod Frame Summary1",   // 2015-10-14 namebase change
                                        "Cross-CC Summary1",      // 2015-10-14 namebase change
										"Layer Symbol Table1",    // 2015-10-14 namebase change
										"Demod CW0 Decoded Symbol Table1", // 2015-10-14 namebase change
										"Demod DL Decode Info1",   // 2015-10-14 namebase change
										"Demod UL Decode Info1",   // 2015-10-14 namebase change
										"Layer UE-specific RS Weights1" // 2015-10-14 namebase change
									};
					}
			}
            else
            {
                names = new string[]
                {
                    "Demod Error Summary1", // 2015-10-14 namebase change
                    "Demod Frame Summary1", // 2015-10-14 namebase change
                    "Cross-CC Summary1",    // 2015-10-14 namebase change
                    "Demod Symbol Table1",  // 2015-10-14 namebase change
                    "Demod Decoded Symbol Table1", // 2015-10-14 namebase change
                    "Demod DL Decode Info1", // 2015-10-14 namebase change
                    "Demod UL Decode Info1" // 2015-10-14 namebase change
                };
            }
            return names;
        }

        /// <summary>
        /// Builds an array of the given length with every element set to one value. For example,
        /// CreateArray&lt;bool&gt;(8, true) gives eight true flags.
        /// </summary>
        private static T[] CreateArray<T>(int length, T initialValue)
        {
            T[] boolArray = (T[]) Array.CreateInstance(typeof(T), length);
            for (int i = 0; i < length; i++)
            {
                boolArray[i] = initialValue;
            }
            return boolArray;
        }

        #endregion

        /// <summary>
        /// These fields are set in AddDataNames, except m_selectedCC, which is set in AddCustomKey.
        /// The event handlers read them afterwards.
        /// </summary>
        private IEnumParameter m_linkType;
        private IEnumParameter m_duplexMode;
        private IIntParameter m_numberOfCCs;
        private IEnumParameter m_selectedCC;

        /// <summary>
        /// After the base handling, the CC key is rebound to the newly active trace's carrier
        /// parameter, again mapping the 1-based trace index to the 0-based name table.
        /// </summary>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);
            int x = ActiveTrcInx;
            IEnumParameter ccSelection = _dataDictionary.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[ActiveTrcInx-1]);
            m_selectedCCBtn.Param = ccSelection;
        }
    }
}
