/*
 * Two soft-key panels for the WiMAX OFDMA modulation analysis measurement. DataBurstPanelInfo
 * offers three one-of-N keys bound to the "SetupBurstMapSelect" parameter, plus an action key that
 * asks the parent measurement to run auto-detection. While it is connected, it copies the custom
 * map name onto a key and enables the detection keys only when "Radio Device" is Base.
 * DataBurstSelectPanelInfo binds a number key to the selected burst index and state parameters.
 * Its All On and Single keys rewrite the "SetupDataBurstSelect" boolean list under
 * DataObject.SyncRoot, limited to the current zone's burst count. Each panel attaches its handlers
 * in ConnectEvents and detaches them in DisconnectEvents.
 */
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using System;
    using System.Resources;
    using System.Data;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Utility;
    using Agilent.SA.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.GpsaEngine;
    using System.Collections.Generic;
    using Agilent.SA.Types;

    /// <summary>
    /// Panel for choosing how the burst map is obtained: auto-detected, custom or FCH only.
    /// </summary>
    internal class DataBurstPanelInfo : 
        SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_AutoDetectMapButton;
        private IOneOfNSelectionSoftKeyInfo m_customMapSelectionButton;
        private IOneOfNSelectionSoftKeyInfo m_FchOnlyButton;
        private IImmediateActionSoftKeyInfo m_AutoDetectNowButton;
        /// <summary>
        /// Taken from the constructor arguments; the Auto Detect Now key calls FireAutoDetection on
        /// it, so args must contain an IOfdmaMapChanger.
        /// </summary>
        private IOfdmaMapChanger m_ParentMeas;

        /// <summary>
        /// Creates the data burst panel for the manual panel
        /// </summary>
        /// <param name="dic">data dictionary</param>
        /// <param name="args">Parent measurement</param>
        public DataBurstPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // If several arguments implement IOfdmaMapChanger, the last one is kept; if none does,
            // m_ParentMeas stays null.
            if (args != null)
                for (int i = 0; i < args.Length; ++i)
                    if (args[i] is IOfdmaMapChanger)
                        m_ParentMeas = args[i] as IOfdmaMapChanger;
 
            // Must run before the ButtonData assignments below, because InitializeComponent
            // creates the key objects they set.
            InitializeComponent();

            //Bind the one-of-N hardkey to the burst map selection parameter
            m_AutoDetectMapButton.ButtonData = BurstMapSelection.AutoDetection;
            m_customMapSelectionButton.ButtonData = BurstMapSelection.CustomMap;
            m_FchOnlyButton.ButtonData = BurstMapSelection.FchOnly;

            // Grouping the three map keys lets the bound enum parameter decide which one shows as
            // selected. Auto Detect Now is left out because it triggers an action rather than
            // holding a value.
            OneOfNInfoList hardKeyList = new OneOfNInfoList();
            hardKeyList.Add(m_AutoDetectMapButton);
            hardKeyList.Add(m_customMapSelectionButton);
            hardKeyList.Add(m_FchOnlyButton);

            //We want to bind to the general parameter that is accessible from UI and VXTr
            hardKeyList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
            base.OneOfNInfoListCollection.Add(hardKeyList);
        }

        private void InitializeComponent()
        {
            m_AutoDetectMapButton = SoftKeyInfoFactory.CreateInstance(m_AutoDetectMapButton);
            m_customMapSelectionButton = SoftKeyInfoFactory.CreateInstance(m_customMapSelectionButton);
            m_FchOnlyButton = SoftKeyInfoFactory.CreateInstance(m_FchOnlyButton);
            m_AutoDetectNowButton = SoftKeyInfoFactory.CreateInstance(m_AutoDetectNowButton);
            // 
            // autoDetectMapButton
            // 
            m_AutoDetectMapButton.BranchContext = ReturnToPrevious;
            m_AutoDetectMapButton.ButtonStyle = ImmediateActionStyle.Special;
            m_AutoDetectMapButton.HelpContext = 20289;
            m_AutoDetectMapButton.LabelText1 = "Auto Detected";
            m_AutoDetectMapButton.LabelText2 = "Map";
            m_AutoDetectMapButton.Name = "m_AutoDetectMapButton";
            //
            // customMapSelectionButton
            //
            m_customMapSelectionButton.BranchContext = ReturnToPrevious;
            m_customMapSelectionButton.ButtonStyle = ImmediateActionStyle.MultiLine;
            m_customMapSelectionButton.HelpContext = 20289;
            m_customMapSelectionButton.LabelText1 = "Custom Map";
            m_customMapSelectionButton.Name = "m_customMapSelectionButton";
            m_customMapSelectionButton.SupplementalText = " ";
            m_customMapSelectionButton.SupplementalText2 = " ";
            // 
            // FchOnlyButton
            // 
            m_FchOnlyButton.BranchContext = ReturnToPrevious;
            m_FchOnlyButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_FchOnlyButton.HelpContext = 20289;
            m_FchOnlyButton.LabelText1 = "FCH Only";
            m_FchOnlyButton.Name = "m_FchOnlyButton";
            // 
            // m_AutoDetectNowButton
            // 
            m_AutoDetectNowButton.ButtonStyle = ImmediateActionStyle.Special;
            m_AutoDetectNowButton.HelpContext = 20292;
            m_AutoDetectNowButton.LabelText1 = "Auto Detect";
            m_AutoDetectNowButton.LabelText2 = "Now";
            m_AutoDetectNowButton.Name = "m_AutoDetectNowButton";
            m_AutoDetectNowButton.BranchContext = ReturnToPrevious;
            m_AutoDetectNowButton.Click += new EventHandler(OnAutoDetectNowButtonClick);

            //
            // Data Burst Panel
            //
            this.Add(m_AutoDetectMapButton);
            this.Add(m_customMapSelectionButton);
            this.Add(m_FchOnlyButton);
            this.Add(m_AutoDetectNowButton);
            HelpContext = 20289;
            Name = "DataBurstPanel";
            Title = "Data Burst";
        }

        /// <summary>
        /// Updates the custom map name on the custom map button.
        /// To view updated name, touch another burst button first.
        /// Splits the supplemental text into two supplemental text links if it is longer than 14 chars
        /// </summary>
        private void customMapName_ValueChanged(object sender, EventArgs e)
        {
            // Runs on connect and after each change of the name, so the custom map key's two
            // supplemental lines follow the parameter.
            IStringParameter customMapName = _dataDictionary.SafeGet<IStringParameter>("SetupCustomMapName");
            string SuppText = "";
            string SuppText2 = "";

            // Names of 30 or more characters are cut into two 15-character lines, and anything
            // beyond 30 is dropped. For a 40-character name, the first line gets characters 0–14,
            // the second gets 15–29, and the last 10 are not shown. The 29 bound guarantees
            // Substring(15, 15) has enough characters.
            if (customMapName.Value.Length > 29)
            {
                SuppText = customMapName.Value.Substring(0, 15);
                SuppText2 = customMapName.Value.Substring(15, 15);
            }
            else if (customMapName.Value.Length > 14)
            {
                // Covers lengths 15 to 29: a 20-character name gives 15 characters, then 5. A name
                // of exactly 15 characters leaves the second line empty.
                SuppText = customMapName.Value.Substring(0, 15);
                SuppText2 = customMapName.Value.Substring(15);
            }
            else
            {
                // Names of 14 characters or fewer fit on the first line; SuppText2 stays empty,
                // which clears any earlier second line.
                SuppText = customMapName.Value;
            }
            m_customMapSelectionButton.SupplementalText = SuppText;
            m_customMapSelectionButton.SupplementalText2 = SuppText2;
        }

        /// <summary>
        /// Fire an auto-detection when the softkey is pressed
        /// </summary>
        private void OnAutoDetectNowButtonClick(object sender, EventArgs e)
        {
            m_ParentMeas.FireAutoDetection();
        }

        /// <summary>
        /// False if measure through RF (no auto-detection).
        /// Called at panel connect and whenever appropriate (versus meas run)
        /// </summary>
        private void AutoDetectionSwitch(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> m_inputPathParam = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // Only a Base radio device enables Auto Detect Now and FCH Only; any other value
            // disables both. The Auto Detected Map and Custom Map keys are not affected.
            bool AutoDetect = (m_inputPathParam.Value.Equals(RadioDevice.Base));
            m_AutoDetectNowButton.Enabled = AutoDetect;
            m_FchOnlyButton.Enabled = AutoDetect;
        }

        /// <summary>
        /// Called to re-initialize event connections for a panel that is recalled
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IStringParameter customNameParamater = _dataDictionary.SafeGet<IStringParameter>("SetupCustomMapName");
            customNameParamater.AfterValueChanged += new EventHandler(this.customMapName_ValueChanged);
            // Called directly once, so a recalled panel shows the current name without waiting for
            // the next change.
            this.customMapName_ValueChanged(this, System.EventArgs.Empty);

            IEnumParameter<RadioDevice> m_inputPathParam = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_inputPathParam.AfterValueChanged += new EventHandler(this.AutoDetectionSwitch);
            // Likewise sets the enable state from the current device value at connect time.
            AutoDetectionSwitch(m_inputPathParam, System.EventArgs.Empty);
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IStringParameter customNameParamater = _dataDictionary.SafeGet<IStringParameter>("SetupCustomMapName");
            // Removing a freshly created delegate works because delegates compare equal when their
            // target and method match.
            customNameParamater.AfterValueChanged -= new EventHandler(this.customMapName_ValueChanged);

            IEnumParameter<RadioDevice> m_inputPathParam = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_inputPathParam.AfterValueChanged -= new EventHandler(this.AutoDetectionSwitch);
        }

    }
    /// <summary>
    /// DataBurstSelectPanelInfo displays the DataBurst Softkey panel
    /// </summary>
    public class DataBurstSelectPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Active-function key showing the selected burst index with an On/Off state.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_DataBurstNumButton;
        private IImmediateActionSoftKeyInfo m_AllOnButton;
        private IImmediateActionSoftKeyInfo m_SingleButton;
        /// <summary>
        /// Working copy of the burst-selection list, reused between clicks while its length matches
        /// the parameter's.
        /// </summary>
        private bool[] m_DataBurstSel;

        /// <summary>
        /// Initializes a new instance of the DataBurstSelectPanelInfo class.
        /// </summary>
        /// <param name="data">A DataDictionary for accessing the shared measurement parameters.</param>
        public DataBurstSelectPanelInfo(IDataDictionary data) : base(data)
        {
            this.InitializeComponent();

            // Bind the single soft key displaying updating text to the index parameter
            // This parameter updates automatically as the demodulation and data langauge progresses
            IIntParameter dataBurstSelectIndex = _dataDictionary.SafeGet<IIntParameter>("PanelDataBurstSelectIndex");
            // The key shows and edits the burst index directly through this parameter.
            m_DataBurstNumButton.SelectedDataParameter = dataBurstSelectIndex;


            // Bind the boolean to the panel's boolean key
            IBooleanParameter dataBurstSelectState = _dataDictionary.SafeGet<IBooleanParameter>("PanelDataBurstSelectState");
            // The key's On/Off half is bound to the selected burst's state.
            m_DataBurstNumButton.SelectedBooleanParameter = dataBurstSelectState;
        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_AllOnButton.Click += new EventHandler(this.m_AllOnButton_Click);
            this.m_SingleButton.Click += new EventHandler(this.m_SingleButton_Click);
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_AllOnButton.Click -= new EventHandler(this.m_AllOnButton_Click);
            this.m_SingleButton.Click -= new EventHandler(this.m_SingleButton_Click);
        }


        #region host_Methods()
        private bool isBase()
        {
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            return radioDevice.Value.Equals(RadioDevice.Base);
        }
        private int getZoneNumber()
        {
            IIntParameter zoneCount = _dataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
            return zoneCount.Value;
        }
        private IListParameter getMapBurstCount()
        {
            // The prefix from GetAutoManPrefix picks which parameter set supplies the burst
            // counts. Base reads the downlink counts; any other device reads the uplink counts.
            string autoDetectPrefix = Utilities.GetAutoManPrefix(_dataDictionary);
            IListParameter burstCount;
            if (isBase())
            {
                burstCount = _dataDictionary.SafeGet<IListParameter>(autoDetectPrefix + "DemodOfdmaMap_DL_BurstCount");
            }
            else
            {
                burstCount = _dataDictionary.SafeGet<IListParameter>(autoDetectPrefix + "DemodOfdmaMap_UL_BurstCount");
            }
            return burstCount;
        }

        private int getNumOfBursts(int zone)
        {
            // Outside DL/UL map analysis, or when the zone has no entry in the count list, the
            // result is 1.
            int numOfBursts = 1; //Always at least garauntee one data burst
            IEnumParameter burstAnalysisMethod = _dataDictionary.SafeGet<IEnumParameter>(
                "SetupBurstAnalysisMethod");
            //We only care about DL/UL map
            if (burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.DLorULMap))
            {
                IListParameter burstCount = getMapBurstCount();
                // Zone numbers are treated as 1-based. With zone 3 and a four-entry count list,
                // the count comes from Value[2]; with a two-entry list, the default of 1 is kept.
                if (burstCount.Value.Length >= zone)
                {
                    numOfBursts = (int)burstCount.Value[zone - 1];
                }

            }
            return numOfBursts;
        }
        #endregion //host_Methods

        private void InitializeComponent()
        {
            ResourceManager resourceManager = new ResourceManager(typeof(DataBurstSelectPanelInfo));

            m_DataBurstNumButton = SoftKeyInfoFactory.CreateInstance(m_DataBurstNumButton);
            m_AllOnButton = SoftKeyInfoFactory.CreateInstance(m_AllOnButton);
            m_SingleButton = SoftKeyInfoFactory.CreateInstance(m_SingleButton);
            // 
            // m_AllOnButton
            // 
            m_AllOnButton.ButtonStyle = ImmediateActionStyle.Supplemental;
            m_AllOnButton.HelpContext = 20357;
            m_AllOnButton.LabelText1 = resourceManager.GetString("m_AllOnButton.LabelText1");
            m_AllOnButton.Name = "m_AllOnButton";
            m_AllOnButton.SupplementalText = resourceManager.GetString("m_AllOnButton.SupplementalText");
            // 
            // m_SingleButton
            // 
            m_SingleButton.ButtonStyle = ImmediateActionStyle.Supplemental;
            m_SingleButton.HelpContext = 20358;
            m_SingleButton.LabelText1 = resourceManager.GetString("m_SingleButton.LabelText1");
            m_SingleButton.Name = "m_SingleButton";
            m_SingleButton.SupplementalText = resourceManager.GetString("m_SingleButton.SupplementalText");
            // 
            // m_DataBurstNumButton
            // 
            m_DataBurstNumButton.ButtonStyle = ActiveFunctionStyle.SelectedBinary;
            m_DataBurstNumButton.HelpContext = 20356;
            m_DataBurstNumButton.LabelText1 = resourceManager.GetString("m_DataBurstNumButton.LabelText1");
            m_DataBurstNumButton.Name = "m_DataBurstNumButton";
            m_DataBurstNumButton.BinaryLeftText = "On";
            m_DataBurstNumButton.BinaryRightText = "Off";
            // 
            // DataBurstSelectPanelInfo
            // 
            this.Add(m_DataBurstNumButton);
            this.Add(m_AllOnButton);
            this.Add(m_SingleButton);
            Name = "DataBurstSelectPanelInfo";
            HelpContext = 20384;
            Title = resourceManager.GetString("$this.Title");
        }

        #region host_Events()
        private void m_AllOnButton_Click(object sender, EventArgs e)
        {
            // The read, modify and write of the selection list happen under DataObject.SyncRoot,
            // so other code holding the same lock cannot interleave with it.
            lock (DataObject.SyncRoot)
            {
                // Get the collection of data bursts to select from
                IListParameter dataBurstSelect = _dataDictionary
                    .SafeGet<IListParameter>("SetupDataBurstSelect");

                // The buffer is reallocated only when the list length differs. It is then
                // overwritten with the current values, so entries outside the zone's bursts keep
                // their state.
                if (m_DataBurstSel == null
                    || m_DataBurstSel.Length != dataBurstSelect.Value.Length)
                {
                    // Start with empty collection if necessary
                    m_DataBurstSel = new bool[dataBurstSelect.Value.Length];
                }

                // Copy current collection
                dataBurstSelect.Value.CopyTo(m_DataBurstSel, 0);

                // What burst are we modifying?  Get the burst zone number
                int zoneCount = getZoneNumber();

                // Only the current zone's burst count limits how many entries are touched.
                int numOfBursts = getNumOfBursts(zoneCount);

                // Select all of them
                for (int idx = 0; idx < numOfBursts; idx++)
                {
                    // Only the first numOfBursts entries are set. With eight entries and five
                    // bursts, indexes 0–4 become true and 5–7 keep their previous values.
                    m_DataBurstSel[idx] = true;
                }

                // Update the parameter
                dataBurstSelect.Value = new ListValue(m_DataBurstSel);                
            }
        }

        private void m_SingleButton_Click(object sender, EventArgs e)
        {
            lock (DataObject.SyncRoot)
            {
                // Get the collection of data bursts to select from
                IListParameter dataBurstSelect = _dataDictionary
                    .SafeGet<IListParameter>("SetupDataBurstSelect");

                if (m_DataBurstSel == null
                    || m_DataBurstSel.Length != dataBurstSelect.Value.Length)
                {
                    // Start with empty collection if necessary
                    m_DataBurstSel = new bool[dataBurstSelect.Value.Length];
                }

                // Copy current collection
                dataBurstSelect.Value.CopyTo(m_DataBurstSel, 0);

                // What burst are we modifying?  Get the burst zone number
                int zoneNumber = getZoneNumber();

                int numOfBursts = getNumOfBursts(zoneNumber);

                // And what do we set it to
                int panelIndex = _dataDictionary.SafeGet<IIntParameter>("PanelDataBurstSelectIndex").Value;


                // Clears the zone's bursts first, so only the chosen one remains selected. With 4
                // bursts and index 2, the first four entries become false, true, false, false.
                for (int idx = 0; idx < numOfBursts; idx++)
                    m_DataBurstSel[idx] = false;

                // When the index exceeds the burst count, every entry of the zone is left cleared
                // and none is set.
                if (panelIndex <= numOfBursts)
                    m_DataBurstSel[panelIndex - 1] = true;

                // Writes the result back while still holding the lock, matching the All On
                // handler.
                dataBurstSelect.Value = new ListValue(m_DataBurstSel);
                
                }

        }
        #endregion //host_Events


    }
}
