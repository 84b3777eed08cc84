/*
 * Draws the data-burst layout of one OFDMA zone as a grid of symbols by subchannels, with a zone
 * title above it and a PRBS/cell status line below it. The hosting view calls ControlActivate to
 * hook measurement and parameter events, DrawResults to paint, and ControlInactivate to unhook
 * them. Events only set a rebuild flag or queue small label updates, and the heavy work runs in
 * DrawResults through ConfigureBurstMap once per flagged change. ConfigureBurstMap picks one of
 * four layouts: map, FCH/DCD map, single burst or uniform zone. Each layout rewrites a reused zone
 * object from flattened list parameters in the shared data dictionary and attaches it to the
 * downlink or uplink map. The Radio Device setting decides which of the two stacked maps is
 * visible and which lists are read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Dsp;
using Agilent.SA.Utils;
using Agilent.SA.Graph.OfdmaUtilities;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using WiMaxOfdmaEnums = Agilent.SA.Graph.WiMaxOfdmaEnums;
    #region BurstMapViewResultControl

    /// <summary>
    /// Burst Map control. Contains corresponding graph
    /// </summary>
    [DesignerCategory("")] // prevents this non-GUI control from appearing in Forms Designer
    public class BurstMapViewResultControl : ResultControl
    {
        /// <summary>
        /// Header label whose text CreateZoneDefinitionLabel builds from the zone number and from
        /// the zone and STC types cached by the last configure pass.
        /// </summary>
        private Label m_ZoneDefinitionLabel;
        /// <summary>
        /// Footer label rewritten by PrbsInfoUpdated with the PRBS seed, cell ID and, for downlink,
        /// segment and transmit antenna.
        /// </summary>
        private Label m_StatusLabel;
        /// <summary>
        /// The downlink and uplink maps fill the same area, and only z-order decides which one
        /// shows. Each apply step writes only to the map that matches m_IsDownlink.
        /// </summary>
        private DownlinkZoneMap m_DlZoneMap;
        private UplinkZoneMap m_UlZoneMap;

        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// notificator of PrbsSeedDetected parameter burst changes
        /// </summary>
        private EventHandler m_OnPrbsInfoUpdated;
        /// <summary>
        /// Measurement that raises OfdmaMapUpdated; ControlActivate adds the rebuild handler to it
        /// and ControlInactivate removes it.
        /// </summary>
        private IOfdmaMapChanger m_ParentMeas;
        private MeasurementViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;
        /// <summary>
        /// Shared parameter dictionary that every read in this control goes through. Its list
        /// parameters are flat arrays, indexed per map, per zone across all maps, or per burst
        /// across all zones.
        /// </summary>
        private IDataDictionary m_Data;
        /// <summary>
        /// True when Radio Device is BS. It selects the downlink lists, the downlink map and the
        /// downlink-only status fields. The constructor sets it and LinkChanged refreshes it.
        /// </summary>
        private bool m_IsDownlink;

        /// <summary>
        /// Zone and STC settings cached by the last configure pass, so the title and status line
        /// describe the zone actually drawn. Only ApplyMapParameters writes the two STC fields; the
        /// single-burst, uniform and FCH paths leave them as they were.
        /// </summary>
        private Agilent.SA.Graph.WiMaxOfdmaEnums.DownlinkZoneType m_DlZoneType;
        private Agilent.SA.Graph.WiMaxOfdmaEnums.UplinkZoneType m_UlZoneType;
        private Agilent.SA.Graph.WiMaxOfdmaEnums.DownlinkStcType m_DlStcType;
        private Agilent.SA.Graph.WiMaxOfdmaEnums.DownlinkStcMatrix m_DlStcMatrix;

        // OFDMA analysis will use only one zone - primary
        private DownlinkZone m_MapDLZone = new DownlinkZone();
        /// <summary>
        /// These zone objects are reused across rebuilds. The map modes fill m_MapDLZone or
        /// m_MapULZone, while single-burst and uniform modes both fill m_SingleBurstDLZone and
        /// m_SingleBurstULZone. Burst arrays of matching length are therefore overwritten in place.
        /// </summary>
        private UplinkZone m_MapULZone = new UplinkZone();
        private DownlinkZone m_SingleBurstDLZone = new DownlinkZone();
        private UplinkZone m_SingleBurstULZone = new UplinkZone();

        /// <summary>
        /// Starts true so the first DrawResults builds the zone. OnOfdmaMapUpdated sets it and
        /// DrawResults clears it after rebuilding.
        /// </summary>
        private bool m_BurstUpdated = true;

        /// <summary>
        /// Builds the child controls and the PRBS handler; the public constructor chains here
        /// before it reads any data.
        /// </summary>
        private BurstMapViewResultControl()
        {
            InitializeComponent();

            m_OnPrbsInfoUpdated = new EventHandler(PrbsInfoUpdated);

            // The downlink map starts on top, and LinkChanged swaps the order once activation
            // reads the radio device.
            m_DlZoneMap.BringToFront();
            m_UlZoneMap.SendToBack();
        }

        /// <summary>
        /// Stores the measurement, container, view and dictionary, then reads Radio Device once to
        /// set m_IsDownlink. The container is cast to the concrete MeasurementViewContainer, so any
        /// other IMeasurementViewContainer implementation throws InvalidCastException here.
        /// </summary>
        public BurstMapViewResultControl(IOfdmaMapChanger meas, IMeasurementViewContainer display, IResultsView view, IDataDictionary dic)
            : this()
        {
            m_ParentMeas = meas;
            m_ParentDisplay = (MeasurementViewContainer)display;
            m_ParentView = view;

            m_Data = dic;

            IEnumParameter<RadioDevice> radioDeviceParam = m_Data["Radio Device"] as IEnumParameter<RadioDevice>;
            // If "Radio Device" is absent or is not an IEnumParameter<RadioDevice>, the as-cast
            // yields null and this line throws NullReferenceException.
            m_IsDownlink = radioDeviceParam.Value.Equals(RadioDevice.BS);

            // The downlink map supplies the colors that UpdateColors copies onto both maps and
            // both labels, whatever the link direction.
            DefaultMetrics = m_DlZoneMap;
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; Control.Dispose in the base class
            // handles the child controls.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary></summary>
        private void InitializeComponent()
        {
            this.m_ZoneDefinitionLabel = new System.Windows.Forms.Label();
            this.m_StatusLabel = new System.Windows.Forms.Label();
            this.m_DlZoneMap = new Agilent.SA.Graph.DownlinkZoneMap();
            this.m_UlZoneMap = new Agilent.SA.Graph.UplinkZoneMap();
            this.SuspendLayout();

            // border
            this._border.Size = new Size(456, 360);

            // m_ZoneDefinitionLabel
            m_ZoneDefinitionLabel.BackColor = Color.Transparent;
            m_ZoneDefinitionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            m_ZoneDefinitionLabel.Font = new Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_ZoneDefinitionLabel.ForeColor = SystemColors.ActiveCaptionText;
            m_ZoneDefinitionLabel.Location = new System.Drawing.Point(0, 0);
            m_ZoneDefinitionLabel.Name = "m_ZoneDefinitionLabel";
            m_ZoneDefinitionLabel.Size = new System.Drawing.Size(456, 24);
            m_ZoneDefinitionLabel.TabIndex = 2;
            m_ZoneDefinitionLabel.Text = "Zone Definition: Zone";

            // m_StatusLabel
            this.m_StatusLabel.BackColor = Color.Transparent;
            m_StatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_StatusLabel.Font = new Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_StatusLabel.ForeColor = SystemColors.ActiveCaptionText;
            m_StatusLabel.Location = new System.Drawing.Point(0, 336);
            m_StatusLabel.Name = "m_StatusLabel";
            m_StatusLabel.Size = new System.Drawing.Size(456, 24);
            m_StatusLabel.TabIndex = 4;
            m_StatusLabel.Text = "Status:";
            m_StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // m_DlZoneMap
            this.m_DlZoneMap.AnnotationOn = true;
            this.m_DlZoneMap.BackColor = System.Drawing.Color.Black;
            this.m_DlZoneMap.BurstAnalysis = true;
            this.m_DlZoneMap.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_DlZoneMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DlZoneMap.DownlinkZone = null;
            this.m_DlZoneMap.Location = new System.Drawing.Point(0, 24);
            this.m_DlZoneMap.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_DlZoneMap.MetricsBackColor = System.Drawing.Color.Black;
            this.m_DlZoneMap.MetricsRedColor = System.Drawing.Color.Red;
            this.m_DlZoneMap.MetricsTextColor = System.Drawing.Color.White;
            this.m_DlZoneMap.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_DlZoneMap.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_DlZoneMap.Name = "m_DlZoneMap";
            this.m_DlZoneMap.Padding = new System.Windows.Forms.Padding(2);
            this.m_DlZoneMap.Size = new System.Drawing.Size(456, 312);
            this.m_DlZoneMap.TabIndex = 5;
            this.m_DlZoneMap.Theme = Agilent.SA.Types.Themes.Default;

            // m_UlZoneMap
            this.m_UlZoneMap.AnnotationOn = true;
            this.m_UlZoneMap.BackColor = System.Drawing.Color.Black;
            this.m_UlZoneMap.BurstAnalysis = true;
            this.m_UlZoneMap.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_UlZoneMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UlZoneMap.Location = new System.Drawing.Point(0, 0);
            this.m_UlZoneMap.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_UlZoneMap.MetricsBackColor = System.Drawing.Color.Black;
            this.m_UlZoneMap.MetricsRedColor = System.Drawing.Color.Red;
            this.m_UlZoneMap.MetricsTextColor = System.Drawing.Color.White;
            this.m_UlZoneMap.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_UlZoneMap.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_UlZoneMap.Name = "m_UlZoneMap";
            this.m_UlZoneMap.Padding = new System.Windows.Forms.Padding(2);
            this.m_UlZoneMap.Size = new System.Drawing.Size(456, 360);
            this.m_UlZoneMap.TabIndex = 5;
            this.m_UlZoneMap.Theme = Agilent.SA.Types.Themes.Default;
            this.m_UlZoneMap.UplinkZone = null;

            // BurstMapViewResultControl
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.Controls.Add(this.m_DlZoneMap);
            this.Controls.Add(this.m_StatusLabel);
            this.Controls.Add(this.m_ZoneDefinitionLabel);
            this.Controls.Add(this.m_UlZoneMap);
            this.Name = "BurstMapViewResultControl";
            this.Size = new System.Drawing.Size(456, 360);

            this.Controls.SetChildIndex(this.m_UlZoneMap, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_ZoneDefinitionLabel, 0);
            this.Controls.SetChildIndex(this.m_StatusLabel, 0);
            this.Controls.SetChildIndex(this.m_DlZoneMap, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Called each time Analysis view activates this control.
        /// Subscribes for necessary events.
        /// </summary>
        public void ControlActivate()
        {
            // One delegate serves both the measurement event and the subchannel-count parameter,
            // and either source only marks the zone for rebuild. Every call adds another
            // subscription, so each call must be paired with ControlInactivate or the handlers run
            // several times.
            EventHandler respHandler = new EventHandler(OnOfdmaMapUpdated);
            m_ParentMeas.OfdmaMapUpdated += respHandler;

            // Resubscribe to update zone number.
            IIntParameter zoneNumSubchParam = m_Data["MapZoneNumSubchannel"] as IIntParameter;
            // A new subchannel count changes the grid height, so it must trigger a rebuild just as
            // a new map does.
            zoneNumSubchParam.AfterValueChanged += respHandler;

            // update DL/UL
            IEnumParameter<RadioDevice> radioDeviceParam = m_Data["Radio Device"] as IEnumParameter<RadioDevice>;
            // Direction changes swap the visible map through LinkChanged but do not set the
            // rebuild flag themselves.
            radioDeviceParam.AfterValueChanged += new EventHandler(LinkChanged);

            IBooleanParameter dirtyMarkerParam = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            // The handlers are called directly once after subscribing so the dirty marker, the
            // front map and the rebuild flag match the current values before any change event
            // arrives.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            LinkChanged(this, EventArgs.Empty);
            // Forces a full rebuild on the next DrawResults after every activation, even if
            // nothing changed while the control was inactive.
            OnOfdmaMapUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called each time Analysis view inactivates this control.
        /// </summary>
        public void ControlInactivate()
        {
            // Removing a newly created delegate works because C# delegates compare equal when they
            // wrap the same method on the same instance. These lines therefore detach the handlers
            // that ControlActivate added.
            EventHandler respHandler = new EventHandler(OnOfdmaMapUpdated);
            m_ParentMeas.OfdmaMapUpdated -= respHandler;

            // unsubscribe to update zone number.
            IIntParameter zoneNumSubchParam = m_Data["MapZoneNumSubchannel"] as IIntParameter;
            zoneNumSubchParam.AfterValueChanged -= respHandler;

            // update DL/UL
            IEnumParameter<RadioDevice> radioDeviceParam = m_Data["Radio Device"] as IEnumParameter<RadioDevice>;
            radioDeviceParam.AfterValueChanged -= new EventHandler(LinkChanged);

            // After this, changes no longer reach the control, and m_BurstUpdated keeps whatever
            // value it had until the next activation.
            IBooleanParameter dirtyMarkerParam = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Rebuilds the displayed zone for the current burst analysis method, then applies the
        /// collided symbol and subchannel lists. In map mode the FCH/DCD variant is used when that
        /// burst map selection is set. For any other analysis method no apply step runs and the map
        /// keeps its previous zone.
        /// </summary>
        private void ConfigureBurstMap()
        {
            IEnumParameter analysisMethodParam = m_Data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            IEnumParameter burstMapSelectParam = m_Data.SafeGet<IEnumParameter>("SetupBurstMapSelect");

            IListParameter collidedSymbolsParam = m_Data.SafeGet<IListParameter>("MapBurstCollidedSymbolList");
            IListParameter collidedSubchannelsParam = m_Data.SafeGet<IListParameter>("MapBurstCollidedSubchList");

            if (analysisMethodParam.Value.Equals(BurstAnalysisMethod.Map))
            {
                if (burstMapSelectParam.Value.Equals(BurstMapSelection.FchDcdBursts))
                {
                    this.ApplyFchMapParameters();
                }
                else
                {
                    this.ApplyMapParameters();
                }
            }
            else if (analysisMethodParam.Value.Equals(BurstAnalysisMethod.SingleBurst))
            {
                this.ApplySingleBurstParameters();
            }
            else if (analysisMethodParam.Value.Equals(BurstAnalysisMethod.Uniform))
            {
                this.ApplyUniformZoneParameters();
            }

            // collided display
            if (m_IsDownlink)
            {
                if (collidedSymbolsParam.Value != null)
                {
                    m_DlZoneMap.DownlinkZone.CollidedSymbols = (int[])collidedSymbolsParam.Value.ToArray();
                }
                if (collidedSubchannelsParam.Value != null)
                {
                    m_DlZoneMap.DownlinkZone.CollidedSubchannels = (int[])collidedSubchannelsParam.Value.ToArray();
                }
            }
            else
            {
                if (collidedSubchannelsParam.Value != null)
                {
                    m_UlZoneMap.UplinkZone.CollidedSubchannels = (int[])collidedSubchannelsParam.Value.ToArray();
                }
                if (collidedSymbolsParam.Value != null)
                {
                    m_UlZoneMap.UplinkZone.CollidedSymbols = (int[])collidedSymbolsParam.Value.ToArray();
                }
            }
        }

        /// <summary>
        /// Fills m_MapDLZone or m_MapULZone from the auto or manual OFDMA map lists, whichever
        /// Utilities.GetAutoManPrefix selects. ZoneCount holds one entry per map, BurstCount and
        /// the per-zone lists one entry per zone of all maps in order, and the per-burst lists one
        /// entry per burst of all zones in order. Only the zone named by SetupZoneNumber inside the
        /// first map is copied; the rest are walked to keep the offsets right.
        /// </summary>
        private void ApplyMapParameters()
        {
            string prefix = Utilities.GetAutoManPrefix(m_Data);
            IIntParameter mapCountParam = m_Data.SafeGet<IIntParameter>(prefix + "DemodOfdmaMap_Count");
            IStringParameter mapNameParam = m_Data.SafeGet<IStringParameter>(prefix + "DemodOfdmaMap_Name");
            IIntParameter zoneIndexParam = m_Data.SafeGet<IIntParameter>("SetupZoneNumber");
            IIntParameter zoneNumSubchParam = m_Data.SafeGet<IIntParameter>("MapZoneNumSubchannel");

            IListParameter burstActualLenParam = m_Data.SafeGet<IListParameter>("MapBurstActualLengthList");
            IListParameter burstSymListParam = m_Data.SafeGet<IListParameter>("MapBurstSymbolList");
            IListParameter burstSubchListParam = m_Data.SafeGet<IListParameter>("MapBurstSubchannelList");
            IListParameter burstIndexListParam = m_Data.SafeGet<IListParameter>("MapBurstIndexList");

            // SetupZoneNumber is one-based, so zone 1 becomes index 0. This index is matched
            // against a zone's position inside its own map, not against its flat index.
            int zoneIndex = zoneIndexParam.Value - 1;
            int mapCount = mapCountParam.Value;
            // Held at 0, so only zones of the first map can be selected. Later maps are still
            // walked because their counts move the offsets.
            int burstCountDecisionListIndex = 0;

            // All list reads and every write to the zone happen inside one lock on
            // DataObject.SyncRoot.
            lock (DataObject.SyncRoot)
            {
                if (m_IsDownlink)
                {
                    IListParameter zoneCountParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneCount");
                    IListParameter burstCountParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstCount");
                    IListParameter zoneActiveParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneActive");
                    IListParameter amcTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_AmcType");
                    IListParameter idCellParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_IDCell");
                    IListParameter idCellCoupleParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_IDCellCouple");
                    IListParameter lengthParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Len");
                    IListParameter lockedParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Locked");
                    IListParameter zoneNameParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneName");
                    IListParameter prbsIdParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_PrbsID");
                    IListParameter zoneSymOffsetParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymOffset");
                    IListParameter useAllScParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_UseAllSC");
                    IListParameter wrapTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_WrapType");
                    IListParameter zoneTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneType");
                    IListParameter stcTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_StcType");
                    IListParameter stcMatrixParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_StcMatrix");
                    IListParameter burstActiveParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstActive");
                    IListParameter allocTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_AllocType");
                    IListParameter boostParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Boost");
                    IListParameter burstTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstType");
                    IListParameter colorIndexParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ColorIndex");
                    IListParameter modTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ModType");
                    IListParameter modTypeWithRateParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ModTypeWithRate");
                    IListParameter burstNameParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstName");
                    IListParameter burstSubchOffsetParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SubchannelOffset");
                    IListParameter burstSubchIntervalParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SubchannelInterval");
                    IListParameter burstSymOffsetParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymbolOffset");
                    IListParameter burstSymIntervalParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymbolInterval");


                    // zoneOffset is the flat index of the current map's first zone, and
                    // actualBurstCount is the flat index of the current zone's first burst.
                    // Example: ZoneCount [2,1] and BurstCount [3,1,2] put map 0 at zones 0–1 with
                    // bursts 0–2 and 3, and map 1 at zone 2 with bursts 4–5.
                    int zoneOffset = 0;
                    int actualBurstCount = 0;

                    // Every rebuilt zone gets the frame's last symbol index from the same utility,
                    // whatever its own offset and length.
                    int merged_last = Utilities.GetLastSymInFrame(m_Data);

                    // The zone object is attached before it is filled, and the Refresh after the
                    // loops redraws it once at the end.
                    m_DlZoneMap.DownlinkZone = m_MapDLZone;

                    // for all zones iterations
                    for (int zoneCountIndex = 0; zoneCountIndex < mapCount; zoneCountIndex++)
                    {
                        // A null or empty ZoneCount list skips every map. The zone then keeps its
                        // previous contents but is still refreshed.
                        if ((zoneCountParam.Value != null) && (zoneCountParam.Value.Length > 0))
                        {
                            // How many zones in the current map.
                            int zoneCount = Convert.ToInt32(zoneCountParam.Value[zoneCountIndex]);
                            for (int zoneIndexIter = zoneOffset; zoneIndexIter < zoneOffset + zoneCount; zoneIndexIter++)
                            {
                                // Position of this zone within its own map. With ZoneCount [2,1],
                                // flat zone 2 is position 0 of map 1.
                                int zoneIndex_toCurrentSetup = zoneIndexIter - zoneOffset;
                                // How many bursts in current zone
                                int burstCount = Convert.ToInt32(burstCountParam.Value[zoneIndexIter]);

                                // Only the selected zone of the first map is copied. Every other
                                // zone only advances actualBurstCount by its burst count at the
                                // end of the iteration.
                                if ((zoneCountIndex == burstCountDecisionListIndex) && (zoneIndex_toCurrentSetup == zoneIndex))
                                {
                                    m_MapDLZone.AmcType = OfdmaBurstMapViewHelpers.PutAmcType((VsaOFDMAZoneAMCType)Convert.ChangeType(amcTypeParam.Value[zoneIndexIter], typeof(VsaOFDMAZoneAMCType)));
                                    m_MapDLZone.PermBase = Convert.ToInt32(idCellParam.Value[zoneIndexIter]);
                                    m_MapDLZone.Index = zoneIndexIter - zoneOffset;
                                    m_MapDLZone.Name = Convert.ToString(zoneNameParam.Value[zoneIndexIter]);
                                    m_MapDLZone.SymbolLength = Convert.ToInt32(lengthParam.Value[zoneIndexIter]);
                                    m_MapDLZone.SymbolOffset = Convert.ToInt32(zoneSymOffsetParam.Value[zoneIndexIter]);
                                    m_MapDLZone.ZoneType = OfdmaBurstMapViewHelpers.PutDownlinkZoneType((VsaOFDMADownlinkZoneType)Convert.ChangeType(zoneTypeParam.Value[zoneIndexIter], typeof(VsaOFDMADownlinkZoneType)));
                                    // The subchannel count comes from the separate
                                    // MapZoneNumSubchannel parameter, not from the map lists.
                                    // MaxOccupiedSubch starts at that value and can only grow in
                                    // the burst loop.
                                    m_MapDLZone.NumSubchannels = zoneNumSubchParam.Value;
                                    m_MapDLZone.MaxOccupiedSubch = m_MapDLZone.NumSubchannels;
                                    m_MapDLZone.LastSymInFrame = merged_last;

                                    // This is necessary to avoid tampered setup settings
                                    // when switching between DL bursts in zones.
                                    m_DlZoneType = m_MapDLZone.ZoneType;
                                    // If the STC type or matrix list is shorter than the zone
                                    // list, the zone counts as having no STC. That also drops the
                                    // STC suffix from the title and the transmit antenna from the
                                    // status line.
                                    if (zoneIndexIter < stcTypeParam.Value.Length)
                                    {
                                        m_DlStcType = OfdmaBurstMapViewHelpers.PutDownlinkStcType((VsaOFDMADownlinkZoneStcType)Convert.ChangeType(stcTypeParam.Value[zoneIndexIter], typeof(VsaOFDMADownlinkZoneStcType)));
                                    }
                                    else
                                    {
                                        m_DlStcType = WiMaxOfdmaEnums.DownlinkStcType.None;
                                    }

                                    if (zoneIndexIter < stcMatrixParam.Value.Length)
                                    {
                                        m_DlStcMatrix = OfdmaBurstMapViewHelpers.PutDownlinkStcMatrix((VsaOFDMADownlinkZoneStcMatrix)Convert.ChangeType(stcMatrixParam.Value[zoneIndexIter], typeof(VsaOFDMADownlinkZoneStcMatrix)));
                                    }
                                    else
                                    {
                                        m_DlStcMatrix = WiMaxOfdmaEnums.DownlinkStcMatrix.None;
                                    }

                                    // Resizes the reused burst list to exactly burstCount. Extra
                                    // bursts are removed from the end first, then new bursts are
                                    // appended. Surviving burst objects keep their old cell
                                    // arrays, which are reused when the new length matches.
                                    for (int coutn = m_MapDLZone.Bursts.Count - 1; coutn >= burstCount; coutn--)
                                    {
                                        m_MapDLZone.Bursts.RemoveAt(coutn);
                                    }

                                    for (int coutn = m_MapDLZone.Bursts.Count; coutn < burstCount; coutn++)
                                    {
                                        m_MapDLZone.Bursts.Add(new DownlinkBurst());
                                    }

                                    // Go through all the bursts of the zone
                                    for (int indexIter = actualBurstCount; indexIter < actualBurstCount + burstCount; indexIter++)
                                    {
                                        // indexIter is the flat burst position used for the
                                        // per-burst map lists. indexIter_toCurrent is the burst's
                                        // position within the zone and indexes the MapBurst lists,
                                        // which describe only the selected zone.
                                        int indexIter_toCurrent = indexIter - actualBurstCount;
                                        DownlinkBurst burst = m_MapDLZone.Bursts[indexIter_toCurrent] as DownlinkBurst;
                                        int symOffset = 0;

                                        // A burst that fails the as-cast is skipped and keeps
                                        // whatever state it had.
                                        if (burst != null)
                                        {
                                            burst.Active = Convert.ToBoolean(burstActiveParam.Value[indexIter]);
                                            burst.AllocType = OfdmaBurstMapViewHelpers.PutBurstAllocType((VsaOFDMABurstAllocType)Convert.ChangeType(allocTypeParam.Value[indexIter], typeof(VsaOFDMABurstAllocType)));
                                            burst.BurstType = OfdmaBurstMapViewHelpers.PutDownlinkBurstType((VsaOFDMADownlinkBurstType)Convert.ChangeType(burstTypeParam.Value[indexIter], typeof(VsaOFDMADownlinkBurstType)));
                                            burst.ColorIndex = Convert.ToInt32(colorIndexParam.Value[indexIter]);
                                            burst.DataModFmt = OfdmaBurstMapViewHelpers.PutDataModFmt((VsaOFDMADataToneModFmt)Convert.ChangeType(modTypeParam.Value[indexIter], typeof(VsaOFDMADataToneModFmt)));
                                            // Wrap type is a per-zone list, so it is indexed by
                                            // the flat zone index. Only partial zones take it; all
                                            // other downlink zones get None.
                                            if (m_MapDLZone.ZoneType == WiMaxOfdmaEnums.DownlinkZoneType.Partial)
                                            {
                                                burst.WrapType = OfdmaBurstMapViewHelpers.PutWrapType((VsaOFDMAWrapType)Convert.ChangeType(wrapTypeParam.Value[zoneIndexIter], typeof(VsaOFDMAWrapType)));
                                            }
                                            else
                                            {
                                                burst.WrapType = WiMaxOfdmaEnums.WrapType.None;
                                            }
                                            // A burst with no entry in the actual-length list
                                            // keeps the attributes just set but retains its
                                            // previous cell arrays and perimeter.
                                            if (burstActualLenParam.Value.Length > indexIter_toCurrent)
                                            {
                                                // The actual length is the burst's cell count.
                                                // Subchannels and Symbols are parallel arrays of
                                                // that length, one subchannel/symbol pair per cell,
                                                // and they are reallocated only when the length
                                                // changes.
                                                symOffset = (int)(burstActualLenParam.Value)[indexIter_toCurrent];
                                                if (burst.Subchannels == null || burst.Subchannels.Length != symOffset)
                                                {
                                                    burst.Subchannels = new int[symOffset];
                                                }
                                                if (burst.Symbols == null || burst.Symbols.Length != symOffset)
                                                {
                                                    burst.Symbols = new int[symOffset];
                                                }

                                                // CopyBurstMapInfo keeps only the entries tagged
                                                // with this burst's in-zone index, in list order, so
                                                // Subchannels[k] and Symbols[k] describe the same
                                                // cell.
                                                CopyBurstMapInfo(burstSubchListParam, burstIndexListParam, burst.Subchannels, indexIter_toCurrent);
                                                CopyBurstMapInfo(burstSymListParam, burstIndexListParam, burst.Symbols, indexIter_toCurrent);

                                                // MaxOccupiedSubch is raised to the largest
                                                // subchannel used by any burst with more than one
                                                // cell. For example, NumSubchannels 30 and a burst
                                                // reaching subchannel 33 give 33. Single-cell bursts
                                                // are ignored here.
                                                if (burst.Subchannels.Length > 1)
                                                {
                                                    int tmpOccSubch = MathUtilities.Max(burst.Subchannels);

                                                    if (m_MapDLZone.MaxOccupiedSubch < tmpOccSubch)
                                                        m_MapDLZone.MaxOccupiedSubch = tmpOccSubch;
                                                }

                                                // The perimeter is recomputed from the newly copied
                                                // cells before the map is refreshed.
                                                burst.UpdatePerimeter();
                                            }
                                        }
                                    }
                                }
                                // Runs for every zone, selected or not, so the next zone's bursts
                                // start right after this zone's bursts in the flat lists.
                                actualBurstCount += burstCount;
                            }
                            // switch to the zones of the next map
                            zoneOffset += zoneCount;
                        }
                    }
                    m_DlZoneMap.Refresh();
                }
                else
                {
                    // UplinkZone
                    IListParameter zoneCountParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneCount");
                    IListParameter burstCountParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstCount");
                    IListParameter zoneActiveParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneActive");
                    IListParameter amcTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_AmcType");
                    IListParameter idCellParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_IDCell");
                    IListParameter gapParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Gap");
                    IListParameter lengthParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Len");
                    IListParameter lockedParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Locked");
                    IListParameter zoneNameParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneName");
                    IListParameter zoneSymOffsetParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymOffset");
                    IListParameter wrapTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_WrapType");
                    IListParameter zoneTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneType");
                    IListParameter burstActiveParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstActive");
                    IListParameter allocTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_AllocType");
                    IListParameter boostParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Boost");
                    IListParameter burstTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstType");
                    IListParameter colorIndexParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ColorIndex");
                    IListParameter modTypeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ModType");
                    IListParameter modTypeWithRateParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ModTypeWithRate");
                    IListParameter burstNameParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstName");
                    IListParameter burstSubchOffsetParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SubchannelOffset");
                    IListParameter burstSubchIntervalParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SubchannelInterval");
                    IListParameter burstSymOffsetParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymbolOffset");
                    IListParameter burstSymIntervalParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymbolInterval");
                    IListParameter stcModeParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_StcMode");
                    IListParameter pilotPatternParam = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_PilotPattern");

                    int merged_last = Utilities.GetLastSymInFrame(m_Data);

                    int zoneIndex_burstsin = 0;
                    int burstsSum = 0;

                    m_UlZoneMap.UplinkZone = m_MapULZone;

                    // Despite its name, zoneIndexIter counts maps here; it indexes ZoneCount and
                    // is compared with burstCountDecisionListIndex.
                    for (int zoneIndexIter = 0; zoneIndexIter < mapCount; zoneIndexIter++)
                    {
                        if ((zoneCountParam.Value != null) && (zoneCountParam.Value.Length > 0))
                        {
                            // How many zones in the current map.
                            int zoneCount = Convert.ToInt32(zoneCountParam.Value[zoneIndexIter]);
                            for (int zoneIndex_burstsin_Iter = zoneIndex_burstsin; zoneIndex_burstsin_Iter < zoneIndex_burstsin + zoneCount; zoneIndex_burstsin_Iter++)
                            {
                                // Position of the zone within its map, compared with the
                                // zero-based SetupZoneNumber.
                                int zoneIndex_burstsin_Iter_toSetup = zoneIndex_burstsin_Iter - zoneIndex_burstsin;

                                // How many bursts in current zone
                                int burstCount = Convert.ToInt32(burstCountParam.Value[zoneIndex_burstsin_Iter]);

                                // Only the selected zone of the first map is copied. Every zone
                                // still adds its burst count to burstsSum below.
                                if ((zoneIndexIter == burstCountDecisionListIndex) && (zoneIndex_burstsin_Iter_toSetup == zoneIndex))
                                {
                                    m_MapULZone.Active = Convert.ToBoolean(zoneActiveParam.Value[zoneIndex_burstsin_Iter]);
                                    m_MapULZone.AmcType = OfdmaBurstMapViewHelpers.PutAmcType((VsaOFDMAZoneAMCType)Convert.ChangeType(amcTypeParam.Value[zoneIndex_burstsin_Iter], typeof(VsaOFDMAZoneAMCType)));
                                    m_MapULZone.PermBase = Convert.ToInt32(idCellParam.Value[zoneIndex_burstsin_Iter]);
                                    // Index is the zone's position within its map, the same value
                                    // used for selection.
                                    m_MapULZone.Index = zoneIndex_burstsin_Iter - zoneIndex_burstsin;
                                    m_MapULZone.SymbolLength = Convert.ToInt32(lengthParam.Value[zoneIndex_burstsin_Iter]);
                                    m_MapULZone.SymbolOffset = Convert.ToInt32(zoneSymOffsetParam.Value[zoneIndex_burstsin_Iter]);
                                    m_MapULZone.ZoneType = OfdmaBurstMapViewHelpers.PutUplinkZoneType((VsaOFDMAUplinkZoneType)Convert.ChangeType(zoneTypeParam.Value[zoneIndex_burstsin_Iter], typeof(VsaOFDMAUplinkZoneType)));
                                    // As on downlink, the grid height comes from
                                    // MapZoneNumSubchannel and only grows if a burst occupies a
                                    // higher subchannel.
                                    m_MapULZone.NumSubchannels = zoneNumSubchParam.Value;
                                    m_MapULZone.MaxOccupiedSubch = m_MapULZone.NumSubchannels;
                                    m_MapULZone.LastSymInFrame = merged_last;

                                    // This is necessary to avoid tampered setup settings
                                    // when switching between DL bursts in zones.
                                    m_UlZoneType = m_MapULZone.ZoneType;

                                    // Trims the reused burst list from the end, then pads it with
                                    // new uplink bursts until it holds exactly burstCount entries.
                                    for (int coutn = m_MapULZone.Bursts.Count - 1; coutn >= burstCount; coutn--)
                                    {
                                        m_MapULZone.Bursts.RemoveAt(coutn);
                                    }

                                    for (int coutn = m_MapULZone.Bursts.Count; coutn < burstCount; coutn++)
                                    {
                                        m_MapULZone.Bursts.Add(new UplinkBurst());
                                    }

                                    // indexIter is the flat burst index for the map lists.
                                    // indexIter_cur is the in-zone index that the MapBurst lists
                                    // and the Bursts collection use.
                                    for (int indexIter = burstsSum; indexIter < burstsSum + burstCount; indexIter++)
                                    {
                                        int indexIter_cur = indexIter - burstsSum;
                                        UplinkBurst burst = m_MapULZone.Bursts[indexIter_cur] as UplinkBurst;
                                        int symOffset = 0;

                                        // Uplink skips the whole burst, including type and
                                        // modulation, when the actual-length list has no entry for
                                        // it. Downlink still sets those attributes in that case.
                                        if (burst != null && burstActualLenParam.Value.Length > indexIter_cur)
                                        {
                                            burst.Active = Convert.ToBoolean(burstActiveParam.Value[indexIter]);
                                            burst.AllocType = OfdmaBurstMapViewHelpers.PutBurstAllocType((VsaOFDMABurstAllocType)Convert.ChangeType(allocTypeParam.Value[indexIter], typeof(VsaOFDMABurstAllocType)));

                                            VsaOFDMAUplinkBurstStcMode burstStcMode;
                                            // The per-burst STC mode falls back to None when its
                                            // list is shorter than the flat burst index.
                                            // PutUplinkBurstType then combines the mode with the
                                            // burst type.
                                            if (indexIter < stcModeParam.Value.Length)
                                            {
                                                burstStcMode = (VsaOFDMAUplinkBurstStcMode)Convert.ChangeType(stcModeParam.Value[indexIter], typeof(VsaOFDMAUplinkBurstStcMode));
                                            }
                                            else
                                            {
                                                burstStcMode = VsaOFDMAUplinkBurstStcMode.None;
                                            }

                                            burst.BurstType = OfdmaBurstMapViewHelpers.PutUplinkBurstType((VsaOFDMAUplinkBurstType)Convert.ChangeType(burstTypeParam.Value[indexIter], typeof(VsaOFDMAUplinkBurstType)), burstStcMode);
                                            burst.ColorIndex = Convert.ToInt32(colorIndexParam.Value[indexIter]);
                                            burst.DataModFmt = OfdmaBurstMapViewHelpers.PutDataModFmt((VsaOFDMADataToneModFmt)Convert.ChangeType(modTypeParam.Value[indexIter], typeof(VsaOFDMADataToneModFmt)));
                                            // Only partial uplink zones read the per-zone wrap
                                            // list; every other uplink zone gets Full.
                                            if (m_MapULZone.ZoneType == WiMaxOfdmaEnums.UplinkZoneType.Partial)
                                            {
                                                burst.WrapType = OfdmaBurstMapViewHelpers.PutWrapType((VsaOFDMAWrapType)Convert.ChangeType(wrapTypeParam.Value[zoneIndex_burstsin_Iter], typeof(VsaOFDMAWrapType)));
                                            }
                                            else
                                            {
                                                burst.WrapType = WiMaxOfdmaEnums.WrapType.Full;
                                            }

                                            if (burstActualLenParam.Value.Length > indexIter_cur)
                                            {
                                                symOffset = (int)(burstActualLenParam.Value)[indexIter_cur];
                                                if (burst.Subchannels == null || burst.Subchannels.Length != symOffset)
                                                {
                                                    burst.Subchannels = new int[symOffset];
                                                }
                                                if (burst.Symbols == null || burst.Symbols.Length != symOffset)
                                                {
                                                    burst.Symbols = new int[symOffset];
                                                }

                                                // Both arrays are filled from entries tagged with
                                                // the same in-zone burst index, so they stay paired
                                                // cell by cell.
                                                CopyBurstMapInfo(burstSubchListParam, burstIndexListParam, burst.Subchannels, indexIter_cur);
                                                CopyBurstMapInfo(burstSymListParam, burstIndexListParam, burst.Symbols, indexIter_cur);

                                                if (burst.Subchannels.Length > 1)
                                                {
                                                    int tmpOccSubch = MathUtilities.Max(burst.Subchannels);

                                                    if (m_MapULZone.MaxOccupiedSubch < tmpOccSubch)
                                                        m_MapULZone.MaxOccupiedSubch = tmpOccSubch;
                                                }

                                                burst.UpdatePerimeter();
                                            }
                                        }
                                    }
                                }

                                // Advances the flat burst start for every zone, selected or not.
                                burstsSum += burstCount;
                            }

                            // Moves the zone start to the first zone of the next map.
                            zoneIndex_burstsin += zoneCount;
                        }
                    }

                    m_UlZoneMap.Refresh();
                }
            }
        }

        /// <summary>
        /// Builds the zone from the manual map parameters' DefaultValue arrays instead of their
        /// current Value, and the map count comes from a DefaultValue too. Zone walking and
        /// selection follow ApplyMapParameters. Burst cells are not filtered by burst tag: each
        /// burst takes the next consecutive run of the flat subchannel and symbol lists.
        /// </summary>
        private void ApplyFchMapParameters()
        {
            IIntParameter mapCountParam = m_Data.SafeGet<IIntParameter>("ManualDemodOfdmaMap_Count");
            IStringParameter mapNameParam = m_Data.SafeGet<IStringParameter>("ManualDemodOfdmaMap_Name");
            IIntParameter zoneIndexParam = m_Data.SafeGet<IIntParameter>("SetupZoneNumber");
            IIntParameter zoneNumSubchParam = m_Data.SafeGet<IIntParameter>("MapZoneNumSubchannel");

            IListParameter burstActualLenParam = m_Data.SafeGet<IListParameter>("MapBurstActualLengthList");
            IListParameter burstSymListParam = m_Data.SafeGet<IListParameter>("MapBurstSymbolList");
            IListParameter burstSubchListParam = m_Data.SafeGet<IListParameter>("MapBurstSubchannelList");


            // SetupZoneNumber is one-based, as in map mode.
            int zoneIndex = zoneIndexParam.Value - 1;
            int mapCount = mapCountParam.DefaultValue;

            // Last symbol of the frame, given to the zone unchanged.
            int merged_size = Utilities.GetLastSymInFrame(m_Data);

            int burstCountDecisionListIndex = 0;

            // The whole rebuild runs inside the DataObject.SyncRoot lock, as in map mode.
            lock (DataObject.SyncRoot)
            {
                if (m_IsDownlink)
                {
                    IListParameter zoneCountParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneCount");
                    IListParameter burstCountParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstCount");
                    IListParameter zoneActiveParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneActive");
                    IListParameter amcTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AmcType");
                    IListParameter idCellParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCell");
                    IListParameter idCellCoupleParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCellCouple");
                    IListParameter lengthParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Len");
                    IListParameter lockedParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Locked");
                    IListParameter zoneNameParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneName");
                    IListParameter prbsIdParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_PrbsID");
                    IListParameter zoneSymOffsetParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymOffset");
                    IListParameter useAllScParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_UseAllSC");
                    IListParameter wrapTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_WrapType");
                    IListParameter zoneTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneType");
                    IListParameter burstActiveParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstActive");
                    IListParameter allocTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AllocType");
                    IListParameter boostParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Boost");
                    IListParameter burstTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstType");
                    IListParameter colorIndexParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ColorIndex");
                    IListParameter modTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModType");
                    IListParameter modTypeWithRateParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModTypeWithRate");
                    IListParameter burstNameParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstName");
                    IListParameter burstSubchOffsetParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelOffset");
                    IListParameter burstSubchIntervalParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelInterval");
                    IListParameter burstSymOffsetParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolOffset");
                    IListParameter burstSymIntervalParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolInterval");

                    // zoneIndex_toFch is the flat index of the current map's first zone, and
                    // burstsSum is the flat index of the current zone's first burst.
                    int zoneCount = 0;
                    int zoneIndex_toFch = 0;
                    int burstsSum = 0;

                    m_DlZoneMap.DownlinkZone = m_MapDLZone;

                    // Skip the zones until the one which needs to be displayed.
                    for (int zoneIndexIter = 0; zoneIndexIter < mapCount; zoneIndexIter++)
                    {
                        // A null or empty default ZoneCount list skips every map, and the zone
                        // keeps its old contents.
                        if ((zoneCountParam.DefaultValue != null) && (zoneCountParam.DefaultValue.Length > 0))
                        {
                            zoneCount = Convert.ToInt32(zoneCountParam.DefaultValue[zoneIndexIter]);

                            for (int zoneIndex_toFch_Iter = zoneIndex_toFch; zoneIndex_toFch_Iter < zoneIndex_toFch + zoneCount; zoneIndex_toFch_Iter++)
                            {
                                int zoneIndex_burstsIn_Iter_toFch = zoneIndex_toFch_Iter - zoneIndex_toFch;
                                // Can process only the first zone.
                                int burstCount = Convert.ToInt32(burstCountParam.DefaultValue[zoneIndex_toFch_Iter]);

                                // Only the selected zone of the first map is filled, as in map
                                // mode.
                                if ((zoneIndexIter == burstCountDecisionListIndex) && (zoneIndex_burstsIn_Iter_toFch == zoneIndex))
                                {
                                    m_MapDLZone.AmcType = OfdmaBurstMapViewHelpers.PutAmcType((VsaOFDMAZoneAMCType)Convert.ChangeType(amcTypeParam.DefaultValue[zoneIndex_toFch_Iter], typeof(VsaOFDMAZoneAMCType)));
                                    m_MapDLZone.PermBase = Convert.ToInt32(idCellParam.DefaultValue[zoneIndex_toFch_Iter]);
                                    m_MapDLZone.Index = zoneIndex_toFch_Iter - zoneIndex_toFch;
                                    m_MapDLZone.Name = Convert.ToString(zoneNameParam.DefaultValue[zoneIndex_toFch_Iter]);
                                    m_MapDLZone.SymbolLength = Convert.ToInt32(lengthParam.DefaultValue[zoneIndex_toFch_Iter]);
                                    m_MapDLZone.SymbolOffset = Convert.ToInt32(zoneSymOffsetParam.DefaultValue[zoneIndex_toFch_Iter]);
                                    m_MapDLZone.ZoneType = OfdmaBurstMapViewHelpers.PutDownlinkZoneType((VsaOFDMADownlinkZoneType)Convert.ChangeType(zoneTypeParam.DefaultValue[zoneIndex_toFch_Iter], typeof(VsaOFDMADownlinkZoneType)));
                                    m_MapDLZone.NumSubchannels = zoneNumSubchParam.Value;
                                    m_MapDLZone.MaxOccupiedSubch = m_MapDLZone.NumSubchannels;
                                    m_MapDLZone.LastSymInFrame = merged_size;

                                    // This is necessary to avoid tampered setup settings
                                    // when switching between DL bursts in zones.
                                    m_DlZoneType = m_MapDLZone.ZoneType;

                                    // Resizes the reused burst list to burstCount, removing from
                                    // the end first and then appending new bursts.
                                    for (int coutn = m_MapDLZone.Bursts.Count - 1; coutn >= burstCount; coutn--)
                                    {
                                        m_MapDLZone.Bursts.RemoveAt(coutn);
                                    }

                                    for (int coutn = m_MapDLZone.Bursts.Count; coutn < burstCount; coutn++)
                                    {
                                        m_MapDLZone.Bursts.Add(new DownlinkBurst());
                                    }

                                    // symOffset is the running start of the current burst's run in
                                    // the flat cell lists. Example: actual lengths [4,2] give
                                    // burst 0 elements 0–3 and burst 1 elements 4–5.
                                    int symOffset = 0;

                                    for (int indexIter = burstsSum; indexIter < burstsSum + burstCount; indexIter++)
                                    {
                                        int indexIter_toFch = indexIter - burstsSum;
                                        DownlinkBurst burst = m_MapDLZone.Bursts[indexIter_toFch] as DownlinkBurst;

                                        int count_subch = 0;

                                        if (burst != null)
                                        {
                                            burst.Active = Convert.ToBoolean(burstActiveParam.DefaultValue[indexIter]);
                                            burst.AllocType = OfdmaBurstMapViewHelpers.PutBurstAllocType((VsaOFDMABurstAllocType)Convert.ChangeType(allocTypeParam.DefaultValue[indexIter], typeof(VsaOFDMABurstAllocType)));
                                            burst.BurstType = OfdmaBurstMapViewHelpers.PutDownlinkBurstType((VsaOFDMADownlinkBurstType)Convert.ChangeType(burstTypeParam.DefaultValue[indexIter], typeof(VsaOFDMADownlinkBurstType)));
                                            burst.ColorIndex = Convert.ToInt32(colorIndexParam.DefaultValue[indexIter]);
                                            burst.DataModFmt = OfdmaBurstMapViewHelpers.PutDataModFmt((VsaOFDMADataToneModFmt)Convert.ChangeType(modTypeParam.DefaultValue[indexIter], typeof(VsaOFDMADataToneModFmt)));
                                            // Unlike map mode, the zone's wrap type is applied to
                                            // bursts of every zone type.
                                            burst.WrapType = OfdmaBurstMapViewHelpers.PutWrapType((VsaOFDMAWrapType)Convert.ChangeType(wrapTypeParam.DefaultValue[zoneIndex_toFch_Iter], typeof(VsaOFDMAWrapType)));
                                            // The downlink branch reads the actual lengths and the
                                            // flat cell lists from their current Value.
                                            if (burstActualLenParam.Value.Length > indexIter_toFch)
                                            {
                                                count_subch = (int)(burstActualLenParam.Value)[indexIter_toFch];
                                                if (burst.Subchannels == null || burst.Subchannels.Length != count_subch)
                                                {
                                                    burst.Subchannels = new int[count_subch];
                                                }
                                                if (burst.Symbols == null || burst.Symbols.Length != count_subch)
                                                {
                                                    burst.Symbols = new int[count_subch];
                                                }

                                                // Array.Copy throws ArgumentException if a flat list
                                                // holds fewer than symOffset plus count_subch
                                                // elements.
                                                Array.Copy(burstSubchListParam.Value.ToArray(), symOffset, burst.Subchannels, 0, count_subch);
                                                Array.Copy(burstSymListParam.Value.ToArray(), symOffset, burst.Symbols, 0, count_subch);

                                                if (burst.Subchannels.Length > 1)
                                                {
                                                    int tmpOccSubch = MathUtilities.Max(burst.Subchannels);

                                                    if (m_MapDLZone.MaxOccupiedSubch < tmpOccSubch)
                                                        m_MapDLZone.MaxOccupiedSubch = tmpOccSubch;
                                                }
                                                burst.UpdatePerimeter();
                                            }

                                            // The run start advances only for bursts that pass the
                                            // cast. A burst with no length entry adds 0, so the
                                            // next burst starts at the same position.
                                            symOffset += count_subch;
                                        }
                                    }
                                }

                                // Advances the flat burst start for every zone, selected or not.
                                burstsSum += burstCount;
                            }

                            zoneIndex_toFch += zoneCount;
                        }
                    }

                    m_DlZoneMap.Refresh();
                }
                else
                {
                    IListParameter zoneCountParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneCount");
                    IListParameter burstCountParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstCount");
                    IListParameter zoneActiveParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneActive");
                    IListParameter amcTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AmcType");
                    IListParameter idCellParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_IDCell");
                    IListParameter gapParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Gap");
                    IListParameter lengthParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Len");
                    IListParameter lockedParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Locked");
                    IListParameter zoneSymOffsetParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymOffset");
                    IListParameter wrapTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_WrapType");
                    IListParameter zoneTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneType");
                    IListParameter burstActiveParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstActive");
                    IListParameter allocTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AllocType");
                    IListParameter boostParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Boost");
                    IListParameter burstTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstType");
                    IListParameter colorIndexParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ColorIndex");
                    IListParameter modTypeParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModType");
                    IListParameter modTypeWithRateParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModTypeWithRate");
                    IListParameter burstNameParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstName");
                    IListParameter burstSubchOffsetParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelOffset");
                    IListParameter burstSubchIntervalParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelInterval");
                    IListParameter burstSymOffsetParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolOffset");
                    IListParameter burstSymIntervalParam = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolInterval");
                    IListParameter stcModeParam = m_Data.SafeGet<IListParameter>("DemodOfdmaMap_UL_StcMode");
                    IListParameter pilotPatternParam = m_Data.SafeGet<IListParameter>("DemodOfdmaMap_UL_PilotPattern");

                    // zoneIndex_burstsIn_toFch is the flat index of the current map's first zone,
                    // and burstsSum is the flat index of the current zone's first burst.
                    int zoneCount = 0;
                    int zoneIndex_burstsIn_toFch = 0;
                    int burstsSum = 0;

                    m_UlZoneMap.UplinkZone = m_MapULZone;

                    // Skip the zones until the one which needs to be displayed.
                    for (int zoneIndexIter = 0; zoneIndexIter < mapCount; zoneIndexIter++)
                    {
                        if ((zoneCountParam.DefaultValue != null) && (zoneCountParam.DefaultValue.Length > 0))
                        {
                            zoneCount = Convert.ToInt32(zoneCountParam.DefaultValue[zoneIndexIter]);
                            for (int zoneIndex_burstsIn_Iter_toFch = zoneIndex_burstsIn_toFch; zoneIndex_burstsIn_Iter_toFch < zoneIndex_burstsIn_toFch + zoneCount; zoneIndex_burstsIn_Iter_toFch++)
                            {
                                int zoneIndex_burstsIn_toFch_Iter = zoneIndex_burstsIn_Iter_toFch - zoneIndex_burstsIn_toFch;
                                int burstCount = Convert.ToInt32(burstCountParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch]);

                                // Only the selected zone of the first map is filled; other zones
                                // only advance the offsets.
                                if ((zoneIndexIter == burstCountDecisionListIndex) && (zoneIndex_burstsIn_toFch_Iter == zoneIndex))
                                {
                                    m_MapULZone.Active = Convert.ToBoolean(zoneActiveParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch]);
                                    m_MapULZone.AmcType = OfdmaBurstMapViewHelpers.PutAmcType((VsaOFDMAZoneAMCType)Convert.ChangeType(amcTypeParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch], typeof(VsaOFDMAZoneAMCType)));
                                    m_MapULZone.PermBase = Convert.ToInt32(idCellParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch]);
                                    m_MapULZone.Index = zoneIndex_burstsIn_Iter_toFch - zoneIndex_burstsIn_toFch;
                                    m_MapULZone.SymbolLength = Convert.ToInt32(lengthParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch]);
                                    m_MapULZone.SymbolOffset = Convert.ToInt32(zoneSymOffsetParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch]);
                                    m_MapULZone.ZoneType = OfdmaBurstMapViewHelpers.PutUplinkZoneType((VsaOFDMAUplinkZoneType)Convert.ChangeType(zoneTypeParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch], typeof(VsaOFDMAUplinkZoneType)));
                                    // The subchannel count comes from MapZoneNumSubchannel. This
                                    // branch never raises MaxOccupiedSubch above it.
                                    m_MapULZone.NumSubchannels = zoneNumSubchParam.Value;
                                    m_MapULZone.MaxOccupiedSubch = m_MapULZone.NumSubchannels;
                                    m_MapULZone.LastSymInFrame = merged_size;

                                    // This is necessary to avoid tampered setup settings
                                    // when switching between DL bursts in zones.
                                    m_UlZoneType = m_MapULZone.ZoneType;

                                    // Trims the reused burst list from the end, then pads it with
                                    // new uplink bursts until it holds exactly burstCount entries.
                                    for (int coutn = m_MapULZone.Bursts.Count - 1; coutn >= burstCount; coutn--)
                                    {
                                        m_MapULZone.Bursts.RemoveAt(coutn);
                                    }

                                    for (int coutn = m_MapULZone.Bursts.Count; coutn < burstCount; coutn++)
                                    {
                                        m_MapULZone.Bursts.Add(new UplinkBurst());
                                    }

                                    // count_subch is the running start of the current burst's run
                                    // in the flat cell lists. symOffset holds the current burst's
                                    // cell count and is added after each burst, even a skipped
                                    // one, where it stays 0.
                                    int count_subch = 0;
                                    for (int indexIter = burstsSum; indexIter < burstsSum + burstCount; indexIter++)
                                    {
                                        int indexIter_burstsIn_toFch = indexIter - burstsSum;
                                        UplinkBurst burst = m_MapULZone.Bursts[indexIter_burstsIn_toFch] as UplinkBurst;

                                        int symOffset = 0;

                                        if (burst != null)
                                        {
                                            burst.Active = Convert.ToBoolean(burstActiveParam.DefaultValue[indexIter]);
                                            burst.AllocType = OfdmaBurstMapViewHelpers.PutBurstAllocType((VsaOFDMABurstAllocType)Convert.ChangeType(allocTypeParam.DefaultValue[indexIter], typeof(VsaOFDMABurstAllocType)));

                                            // The STC mode list is indexed here without a length
                                            // check, so it must have an entry for every flat burst
                                            // index.
                                            burst.BurstType = OfdmaBurstMapViewHelpers.PutUplinkBurstType((VsaOFDMAUplinkBurstType)Convert.ChangeType(burstTypeParam.DefaultValue[indexIter], typeof(VsaOFDMAUplinkBurstType)), (VsaOFDMAUplinkBurstStcMode)Convert.ChangeType(stcModeParam.DefaultValue[indexIter], typeof(VsaOFDMAUplinkBurstStcMode)));
                                            burst.ColorIndex = Convert.ToInt32(colorIndexParam.DefaultValue[indexIter]);
                                            burst.DataModFmt = OfdmaBurstMapViewHelpers.PutDataModFmt((VsaOFDMADataToneModFmt)Convert.ChangeType(modTypeParam.DefaultValue[indexIter], typeof(VsaOFDMADataToneModFmt)));
                                            burst.WrapType = OfdmaBurstMapViewHelpers.PutWrapType((VsaOFDMAWrapType)Convert.ChangeType(wrapTypeParam.DefaultValue[zoneIndex_burstsIn_Iter_toFch], typeof(VsaOFDMAWrapType)));

                                            // The uplink branch reads the actual lengths and flat
                                            // cell lists from DefaultValue.
                                            if (burstActualLenParam.DefaultValue.Length > indexIter_burstsIn_toFch)
                                            {
                                                symOffset = (int)(burstActualLenParam.DefaultValue)[indexIter_burstsIn_toFch];

                                                if (burst.Subchannels == null || burst.Subchannels.Length != symOffset)
                                                {
                                                    burst.Subchannels = new int[symOffset];
                                                }

                                                if (burst.Symbols == null || burst.Symbols.Length != symOffset)
                                                {
                                                    burst.Symbols = new int[symOffset];
                                                }

                                                // Copies the burst's run starting at count_subch.
                                                // Example: lengths [3,5] copy elements 0–2, then
                                                // 3–7.
                                                Array.Copy(burstSubchListParam.DefaultValue.ToArray(), count_subch, burst.Subchannels, 0, symOffset);
                                                Array.Copy(burstSymListParam.DefaultValue.ToArray(), count_subch, burst.Symbols, 0, symOffset);

                                                burst.UpdatePerimeter();
                                            }
                                        }

                                        count_subch += symOffset;
                                    }
                                }

                                burstsSum += burstCount;
                            }

                            zoneIndex_burstsIn_toFch += zoneCount;
                        }
                    }

                    m_UlZoneMap.Refresh();
                }
            }
        }

        /// <summary>
        /// Shows one DataFec burst in a full-type zone whose symbol span comes from SetupZoneOffset
        /// and SetupZoneInterval. The burst's cells come from the first entry of the actual-length
        /// list and from the start of the flat subchannel and symbol lists. It shares its zone
        /// objects with ApplyUniformZoneParameters, so each overwrites what the other left.
        /// </summary>
        private void ApplySingleBurstParameters()
        {
            IEnumParameter analysisMethodParam = m_Data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            IIntParameter zoneIndexParam = m_Data.SafeGet<IIntParameter>("SetupZoneNumber");
            IIntParameter zoneOffsetParam = m_Data.SafeGet<IIntParameter>("SetupZoneOffset");
            IIntParameter zoneIntervalParam = m_Data.SafeGet<IIntParameter>("SetupZoneInterval");
            IIntParameter subchOffsetParam;
            IIntParameter subchIntervalParam;
            IIntParameter symOffsetParam;
            IIntParameter symIntervalParam;


            if (m_IsDownlink)
            {
                // The indexer with an as-cast yields null when the key is absent or has another
                // type.
                subchOffsetParam = m_Data["SetupSingleBurstSubChanOffsetBs"] as IIntParameter;
                subchIntervalParam = m_Data["SetupSingleBurstSubChanIntervalBs"] as IIntParameter;
                symOffsetParam = m_Data["SetupSingleBurstSymbolOffsetBs"] as IIntParameter;
                symIntervalParam = m_Data["SetupSingleBurstSymbolIntervalBs"] as IIntParameter;
            }
            else
            {
                subchOffsetParam = m_Data["SetupSingleBurstSubChanOffsetMs"] as IIntParameter;
                subchIntervalParam = m_Data["SetupSingleBurstSubChanIntervalMs"] as IIntParameter;
                symOffsetParam = m_Data["SetupSingleBurstSymbolOffsetMs"] as IIntParameter;
                symIntervalParam = m_Data["SetupSingleBurstSymbolIntervalMs"] as IIntParameter;
            }

            // Only the downlink IDCell list is used below; it is chosen by the auto/manual prefix.
            string prefix = Utilities.GetAutoManPrefix(m_Data);
            IListParameter dlIdCell = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_IDCell");
            IListParameter dlIdCouple = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_IDCellCouple");
            IListParameter dlUseAllSC = m_Data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_UseAllSC");

            IIntParameter zoneNumSubchParam = m_Data.SafeGet<IIntParameter>("MapZoneNumSubchannel");
            IListParameter burstActualLenParam = m_Data.SafeGet<IListParameter>("MapBurstActualLengthList");
            IListParameter burstSubchListParam = m_Data.SafeGet<IListParameter>("MapBurstSubchannelList");
            IListParameter burstSymListParam = m_Data.SafeGet<IListParameter>("MapBurstSymbolList");
            int last_sym = Utilities.GetLastSymInFrame(m_Data);

            if (m_IsDownlink)
            {
                // The zone holds one burst, created on first use and reused afterwards. Only index
                // 0 is written.
                if (m_SingleBurstDLZone.Bursts.Count <= 0)
                {
                    m_SingleBurstDLZone.Bursts.Add(new DownlinkBurst());
                }

                m_DlZoneMap.DownlinkZone = m_SingleBurstDLZone;

                // PermBase is updated only when the IDCell list covers the one-based zone number;
                // zone 3 needs at least 3 entries. Otherwise the previous value stays.
                if (dlIdCell.Value.Length >= zoneIndexParam.Value)
                    m_SingleBurstDLZone.PermBase = Convert.ToInt32(dlIdCell.Value[zoneIndexParam.Value - 1]);

                // Single-burst mode always reports zone index 0, whatever SetupZoneNumber says.
                m_SingleBurstDLZone.Index = 0;
                m_SingleBurstDLZone.Name = "SingleBurstDLZone";
                m_SingleBurstDLZone.SymbolLength = zoneIntervalParam.Value;
                m_SingleBurstDLZone.SymbolOffset = zoneOffsetParam.Value;
                m_SingleBurstDLZone.ZoneType = WiMaxOfdmaEnums.DownlinkZoneType.Full;
                m_SingleBurstDLZone.NumSubchannels = zoneNumSubchParam.Value;
                m_SingleBurstDLZone.MaxOccupiedSubch = m_SingleBurstDLZone.NumSubchannels;
                m_SingleBurstDLZone.LastSymInFrame = last_sym;

                // Cached for the title. The STC type is not touched, so the title and status line
                // keep the STC state of the last map-mode pass.
                m_DlZoneType = m_SingleBurstDLZone.ZoneType;

                DownlinkBurst burst = m_SingleBurstDLZone.Bursts[0] as DownlinkBurst;

                burst.Active = true;
                burst.ColorIndex = 1;
                burst.BurstType = WiMaxOfdmaEnums.DownlinkBurstType.DataFec;

                // burst.UpdatePerimeter() needs symbols and subchannels to work
                if (burstActualLenParam.Value.Length > 0)
                {
                    // Only the first burst length is used, and its cells are copied from index 0
                    // of the flat lists.
                    int symOffset = (int)burstActualLenParam.Value[0];
                    if (burst.Subchannels == null || burst.Subchannels.Length != symOffset)
                    {
                        burst.Subchannels = new int[symOffset];
                    }
                    if (burst.Symbols == null || burst.Symbols.Length != symOffset)
                    {
                        burst.Symbols = new int[symOffset];
                    }
                    Array.Copy(burstSubchListParam.Value.ToArray(), 0, burst.Subchannels, 0, symOffset);
                    Array.Copy(burstSymListParam.Value.ToArray(), 0, burst.Symbols, 0, symOffset);

                    // Raises MaxOccupiedSubch to the burst's highest subchannel when the burst has
                    // more than one cell.
                    if (burst.Subchannels.Length > 1)
                    {
                        int tmpOccSubch = MathUtilities.Max(burst.Subchannels);

                        if (m_SingleBurstDLZone.MaxOccupiedSubch < tmpOccSubch)
                            m_SingleBurstDLZone.MaxOccupiedSubch = tmpOccSubch;
                    }

                    burst.UpdatePerimeter();
                }

                m_DlZoneMap.Refresh();
            }
            else
            {
                if (m_SingleBurstULZone.Bursts.Count <= 0)
                {
                    m_SingleBurstULZone.Bursts.Add(new UplinkBurst());
                }

                m_UlZoneMap.UplinkZone = m_SingleBurstULZone;

                // The uplink single-burst zone always uses PermBase 0 and index 0.
                m_SingleBurstULZone.PermBase = 0;
                m_SingleBurstULZone.Index = 0;
                m_SingleBurstULZone.Name = "SingleBurstULZone";
                m_SingleBurstULZone.SymbolLength = zoneIntervalParam.Value;
                m_SingleBurstULZone.SymbolOffset = zoneOffsetParam.Value;
                m_SingleBurstULZone.ZoneType = WiMaxOfdmaEnums.UplinkZoneType.Full;
                m_SingleBurstULZone.NumSubchannels = zoneNumSubchParam.Value;
                m_SingleBurstULZone.MaxOccupiedSubch = m_SingleBurstULZone.NumSubchannels;
                m_SingleBurstULZone.LastSymInFrame = last_sym;

                // This is necessary to avoid tampered setup settings
                // when switching between DL bursts in zones.
                m_UlZoneType = m_SingleBurstULZone.ZoneType;

                UplinkBurst burst = m_SingleBurstULZone.Bursts[0] as UplinkBurst;

                burst.Active = true;
                burst.ColorIndex = 1;
                burst.BurstType = WiMaxOfdmaEnums.UplinkBurstType.DataFec;

                // burst.UpdatePerimeter() needs symbols and subchannels to work
                if (burstActualLenParam.Value.Length > 0)
                {
                    // The uplink burst is filled the same way: first length, cells copied from the
                    // start of the flat lists.
                    int symOffset = (int)burstActualLenParam.Value[0];
                    if (burst.Subchannels == null || burst.Subchannels.Length != symOffset)
                    {
                        burst.Subchannels = new int[symOffset];
                    }
                    if (burst.Symbols == null || burst.Symbols.Length != symOffset)
                    {
                        burst.Symbols = new int[symOffset];
                    }
                    Array.Copy(burstSubchListParam.Value.ToArray(), 0, burst.Subchannels, 0, symOffset);
                    Array.Copy(burstSymListParam.Value.ToArray(), 0, burst.Symbols, 0, symOffset);

                    if (burst.Subchannels.Length > 1)
                    {
                        int tmpOccSubch = MathUtilities.Max(burst.Subchannels);

                        if (m_SingleBurstULZone.MaxOccupiedSubch < tmpOccSubch)
                            m_SingleBurstULZone.MaxOccupiedSubch = tmpOccSubch;
                    }

                    burst.UpdatePerimeter();
                }
                m_UlZoneMap.Refresh();
            }
        }

        /// <summary>
        /// Shows the whole zone as one DataFec burst covering every subchannel in every symbol,
        /// built in the shared single-burst zone objects. The geometry comes from SetupZoneOffset,
        /// SetupZoneInterval and MapZoneNumSubchannel. PermBase comes from the manual IDCell list
        /// when that list covers the selected zone. No measured cell list is read for the grid.
        /// </summary>
        private void ApplyUniformZoneParameters()
        {
            IEnumParameter analysisMethodParam = m_Data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            IIntParameter zoneIndexParam = m_Data.SafeGet<IIntParameter>("SetupZoneNumber");
            IIntParameter zoneOffsetParam = m_Data.SafeGet<IIntParameter>("SetupZoneOffset");
            IIntParameter zoneIntervalParam = m_Data.SafeGet<IIntParameter>("SetupZoneInterval");

            IListParameter dlIdCell = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCell");
            IListParameter dlIdCouple = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCellCouple");
            IListParameter dlUseAllSC = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_UseAllSC");
            IListParameter ulIdCell = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_IDCell");

            IIntParameter zoneNumSubchParam = m_Data.SafeGet<IIntParameter>("MapZoneNumSubchannel");
            IListParameter burstActualLenParam = m_Data.SafeGet<IListParameter>("MapBurstActualLengthList");
            IListParameter burstSubchListParam = m_Data.SafeGet<IListParameter>("MapBurstSubchannelList");
            IListParameter burstSymListParam = m_Data.SafeGet<IListParameter>("MapBurstSymbolList");
            int merged_size = Utilities.GetLastSymInFrame(m_Data);

            if (m_IsDownlink)
            {
                if (m_SingleBurstDLZone.Bursts.Count <= 0)
                {
                    m_SingleBurstDLZone.Bursts.Add(new DownlinkBurst());
                }

                m_DlZoneMap.DownlinkZone = m_SingleBurstDLZone;

                // PermBase changes only when the manual list has at least as many entries as the
                // one-based zone number.
                if (dlIdCell.Value.Length >= zoneIndexParam.Value)
                    m_SingleBurstDLZone.PermBase = Convert.ToInt32(dlIdCell.Value[zoneIndexParam.Value - 1]);

                // Unlike single-burst mode, the zone index here follows SetupZoneNumber.
                m_SingleBurstDLZone.Index = zoneIndexParam.Value - 1;
                m_SingleBurstDLZone.Name = "UniformZoneDL";
                m_SingleBurstDLZone.SymbolLength = zoneIntervalParam.Value;
                m_SingleBurstDLZone.SymbolOffset = zoneOffsetParam.Value;
                m_SingleBurstDLZone.ZoneType = WiMaxOfdmaEnums.DownlinkZoneType.Full;
                m_SingleBurstDLZone.NumSubchannels = zoneNumSubchParam.Value;
                m_SingleBurstDLZone.MaxOccupiedSubch = m_SingleBurstDLZone.NumSubchannels;
                m_SingleBurstDLZone.LastSymInFrame = merged_size;

                m_DlZoneType = m_SingleBurstDLZone.ZoneType;

                DownlinkBurst burst = m_SingleBurstDLZone.Bursts[0] as DownlinkBurst;

                burst.Active = true;
                burst.ColorIndex = 1;

                burst.BurstType = WiMaxOfdmaEnums.DownlinkBurstType.DataFec;

                // One cell per symbol/subchannel pair, laid out symbol by symbol. Example: 3
                // subchannels and 2 symbols give 6 cells, with Symbols [0,0,0,1,1,1] and
                // Subchannels [0,1,2,0,1,2]. Zero symbols or subchannels give empty arrays.
                int total = m_SingleBurstDLZone.NumSubchannels * m_SingleBurstDLZone.SymbolLength;
                if (burst.Subchannels == null || burst.Subchannels.Length != total)
                {
                    burst.Subchannels = new int[total];
                }
                if (burst.Symbols == null || burst.Symbols.Length != total)
                {
                    burst.Symbols = new int[total];
                }
                for (int sym = 0; sym < m_SingleBurstDLZone.SymbolLength; sym++)
                {
                    for (int subchIndex = 0; subchIndex < m_SingleBurstDLZone.NumSubchannels; subchIndex++)
                    {
                        // Row-major index: symbol 1, subchannel 2 with 3 subchannels lands at
                        // 1*3+2 = 5.
                        int index = sym * m_SingleBurstDLZone.NumSubchannels + subchIndex;
                        burst.Symbols.SetValue(sym, index);
                        burst.Subchannels.SetValue(subchIndex, index);
                    }
                }

                // MaxOccupiedSubch is not raised here because the highest subchannel used is
                // NumSubchannels minus 1.
                burst.UpdatePerimeter();
                m_DlZoneMap.Refresh();
            }
            else
            {
                if (m_SingleBurstULZone.Bursts.Count <= 0)
                {
                    m_SingleBurstULZone.Bursts.Add(new UplinkBurst());
                }

                m_UlZoneMap.UplinkZone = m_SingleBurstULZone;

                // Uplink takes PermBase from the manual UL IDCell list; if the list is too short,
                // the previous value stays.
                if (ulIdCell.Value.Length >= zoneIndexParam.Value)
                    m_SingleBurstULZone.PermBase = Convert.ToInt32(ulIdCell.Value[zoneIndexParam.Value - 1]);

                m_SingleBurstULZone.Index = zoneIndexParam.Value - 1;
                m_SingleBurstULZone.Name = "SingleBurstULZone";
                m_SingleBurstULZone.SymbolLength = zoneIntervalParam.Value;
                m_SingleBurstULZone.SymbolOffset = zoneOffsetParam.Value;
                m_SingleBurstULZone.ZoneType = WiMaxOfdmaEnums.UplinkZoneType.Full;
                m_SingleBurstULZone.NumSubchannels = zoneNumSubchParam.Value;
                m_SingleBurstULZone.MaxOccupiedSubch =m_SingleBurstULZone.NumSubchannels;
                m_SingleBurstULZone.LastSymInFrame = merged_size;

                // This is necessary to avoid tampered setup settings
                // when switching between DL bursts in zones.
                m_UlZoneType = m_SingleBurstULZone.ZoneType;

                UplinkBurst burst = m_SingleBurstULZone.Bursts[0] as UplinkBurst;

                burst.Active = true;
                burst.ColorIndex = 1;
                burst.BurstType = WiMaxOfdmaEnums.UplinkBurstType.DataFec;


                // Same full grid as downlink: NumSubchannels times SymbolLength cells, filled
                // symbol by symbol.
                int total = m_SingleBurstULZone.NumSubchannels * m_SingleBurstULZone.SymbolLength;
                if (burst.Subchannels == null || burst.Subchannels.Length != total)
                {
                    burst.Subchannels = new int[total];
                }
                if (burst.Symbols == null || burst.Symbols.Length != total)
                {
                    burst.Symbols = new int[total];
                }
                for (int sym = 0; sym < m_SingleBurstULZone.SymbolLength; sym++)
                {
                    for (int subchIndex = 0; subchIndex < m_SingleBurstULZone.NumSubchannels; subchIndex++)
                    {
                        int index = sym * m_SingleBurstULZone.NumSubchannels + subchIndex;
                        burst.Symbols.SetValue(sym, index);
                        burst.Subchannels.SetValue(subchIndex, index);
                    }
                }

                burst.UpdatePerimeter();
                m_UlZoneMap.Refresh();
            }
        }

        /// <summary>
        /// The hosting view calls this to paint. Colors are copied on every call. The zone is
        /// rebuilt and the title regenerated only when OnOfdmaMapUpdated has flagged a change since
        /// the last build. ConfigureBurstMap must run before CreateZoneDefinitionLabel because the
        /// label reads the zone and STC types it caches.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            if (m_BurstUpdated == true)
            {
                ConfigureBurstMap();
                m_ZoneDefinitionLabel.Text = CreateZoneDefinitionLabel();
                Refresh();
                // Cleared only after the rebuild, so later calls skip the rebuild until another
                // update sets the flag.
                m_BurstUpdated = false;
            }

            // refresh burst state
            PrbsInfoUpdated(this, EventArgs.Empty);
            // The status text is queued on every draw, so it follows the result parameters even
            // when the zone is unchanged.
            Invalidate(false);
        }

        private void UpdateColors()
        {
            // Every label, both maps and their axis texts take the DefaultMetrics colors, which
            // come from the downlink map.
            this.m_StatusLabel.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_StatusLabel.BackColor = this.DefaultMetrics.MetricsBackColor;

            m_ZoneDefinitionLabel.ForeColor = this.DefaultMetrics.MetricsTextColor;
            m_ZoneDefinitionLabel.BackColor = this.DefaultMetrics.MetricsBackColor;

            this.m_DlZoneMap.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_DlZoneMap.BackColor = this.DefaultMetrics.MetricsBackColor;
            this.m_DlZoneMap.MaxSubch.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_DlZoneMap.MinSubch.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_DlZoneMap.MaxSymbol.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_DlZoneMap.MinSymbol.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_DlZoneMap.SymbolTitle.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_DlZoneMap.SubchTitle.ForeColor = this.DefaultMetrics.MetricsTextColor;

            this.m_UlZoneMap.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_UlZoneMap.BackColor = this.DefaultMetrics.MetricsBackColor;
            this.m_UlZoneMap.MaxSubch.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_UlZoneMap.MinSubch.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_UlZoneMap.MaxSymbol.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_UlZoneMap.MinSymbol.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_UlZoneMap.SymbolTitle.ForeColor = this.DefaultMetrics.MetricsTextColor;
            this.m_UlZoneMap.SubchTitle.ForeColor = this.DefaultMetrics.MetricsTextColor;
        }

        /// <summary>
        /// Handles any changes to burst information and notifies the graph.
        /// </summary>
        /// <param name="sender"> Object.</param>
        /// <param name="e"> Event Arguments.</param>
        private void OnOfdmaMapUpdated(object sender, EventArgs e)
        {
            // Only sets the flag; nothing is redrawn until the next DrawResults, so several events
            // in a row cause a single rebuild.
            m_BurstUpdated = true;
        }

        /// <summary>
        /// "Radio Device::AfterValueChanged" event handler delegate.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void LinkChanged(object sender, EventArgs e)
        {
            // The work is handed to ControlsHelper.SafeBeginInvoke with this control, so it runs
            // later as a delegate rather than inside the parameter event.
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(delegate
                {
                    IEnumParameter<RadioDevice> radioDeviceParam = m_Data["Radio Device"] as IEnumParameter<RadioDevice>;
                    // The direction is read again inside the delegate, so it reflects the value at
                    // the time the delegate runs. The matching map is then raised above the other.
                    m_IsDownlink = radioDeviceParam.Value.Equals(RadioDevice.BS);

                    if (m_IsDownlink)
                    {
                        m_DlZoneMap.BringToFront();
                    }
                    else
                    {
                        m_UlZoneMap.BringToFront();
                    }
                })
            );
        }

        /// <summary>
        /// IEEE 802.16(WiMAX OFDMA) meas's method (for PrbsSeedDetected parameter changes) in UI thread.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void PrbsInfoUpdated(object sender, EventArgs e)
        {
            // Builds the status text, for example "Status: PRBS=0b00000000101, ID Cell=3, Seg=1"
            // for a detected seed 5, cell 3 and segment 1 on downlink. An undetected seed gives
            // "PRBS= --- ". Uplink omits the segment and antenna fields.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IIntParameter prbsSeedParam = m_Data.SafeGet<IIntParameter>("ResPrbsSeed");
                IBooleanParameter prbsSeedDetectedParam = m_Data.SafeGet<IBooleanParameter>("ResPrbsSeedDetected");

                StringBuilder text = new StringBuilder("Status: PRBS=");

                if (prbsSeedDetectedParam.Value)
                {
                    text.Append("0b");
                    text.Append(this.DecToBin(prbsSeedParam.Value));
                }
                else
                {
                    text.Append(" --- ");
                }

                text.Append(", ID Cell=");
                IIntParameter cellIdParam = m_Data.SafeGet<IIntParameter>("ResCellId");
                text.AppendFormat("{0:D}", cellIdParam.Value);
                // Segment is only displayed for downlink.
                if (m_IsDownlink)
                {
                    text.Append(", Seg=");
                    IIntParameter segmentParam = m_Data.SafeGet<IIntParameter>("ResSegment");
                    text.AppendFormat("{0:D}", segmentParam.Value);
                    // The transmit antenna appears only when the last map-mode pass found a
                    // downlink STC type other than None.
                    if (m_DlStcType != WiMaxOfdmaEnums.DownlinkStcType.None)
                    {
                        IIntParameter antennaIndexParam = m_Data.SafeGet<IIntParameter>("AntennaIndex");
                        text.Append(", Tx Ant=");
                        text.AppendFormat("{0:D}", antennaIndexParam.Value);
                    }
                }

                this.m_StatusLabel.Text = text.ToString();
                // Repaints only the label; the maps are left alone.
                this.m_StatusLabel.Invalidate(false);
            }));
        }

        /// <summary>
        /// Converts the decimal PRBS to the binary representation.
        /// </summary>
        /// <param name="src">Source - PRBS parameter.</param>
        /// <returns>PRBS in binary format.</returns>
        private string DecToBin(int src)
        {
            // Convert.ToString(src, 2) gives base-2 digits with no leading zeros, and they are
            // left-padded to 11 digits. Example: 5 becomes "101", then "00000000101". Values that
            // already have 11 or more digits are unchanged, and a negative value gives the
            // 32-digit two's-complement form.
            StringBuilder strRes = new StringBuilder(Convert.ToString(src, 2));

            if (strRes.Length < 11)
            {
                int padCount = 11 - strRes.Length;
                for (int i = 0; i < padCount; i++)
                {
                    strRes.Insert(0, "0");
                }
            }

            return strRes.ToString();
        }

        /// <summary>
        /// Handles any changes to Dirty Marker Parameter change.
        /// </summary>
        /// <param name="sender"> Object.</param>
        /// <param name="e"> Event Arguments.</param>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // Queued as a delegate like the other handlers. Only the map that matches the current
            // direction gets the marker setting; the hidden map keeps its old setting until the
            // next call.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IBooleanParameter param = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

                if (m_IsDownlink)
                {
                    this.m_DlZoneMap.DirtyMarker.Visible = param.Value;
                    this.m_DlZoneMap.Invalidate(false);
                }
                else
                {
                    this.m_UlZoneMap.DirtyMarker.Visible = param.Value;
                    this.m_UlZoneMap.Invalidate(false);
                }
            }));
        }

        /// <summary>
        /// Creates Zone Definition Label.
        /// </summary>
        /// <returns> Zone Definition Label string.</returns>
        private string CreateZoneDefinitionLabel()
        {
            // The title is "Data Burst Map: Zone #" plus the zone number, the cached zone type
            // and, for downlink with STC, the matrix in parentheses.
            StringBuilder text = new StringBuilder("Data Burst Map: Zone #");
            IIntParameter zoneNumberParam = m_Data.SafeGet<IIntParameter>("SetupZoneNumber");
            text.AppendFormat("{0:D} ", zoneNumberParam);

            if (m_IsDownlink)
            {
                text.Append(m_DlZoneType.ToString());
                if (m_DlStcType != WiMaxOfdmaEnums.DownlinkStcType.None)
                {
                    text.Append(",STC(");
                    text.Append(m_DlStcMatrix.ToString());
                    // Inserts a space before the last character of the matrix name, so a name
                    // ending in "AB" shows as "A B" inside the parentheses.
                    text.Insert(text.Length - 1, " ");
                    text.Append(")");
                }
            }
            else
            {
                // Uplink titles show only the zone type, with no STC part.
                text.Append(m_UlZoneType.ToString());
            }

            return text.ToString();
        }

        /// <summary>
        /// Used to copy a particular set of values from a single list-based
        /// paramter into another list parameter. The values in the one parameter
        /// are indexed by the other parameter.  We only copy items which correspond to
        /// the indicated burst number.
        /// </summary>
        /// <param name="listParam">List parameter to be copied.</param>
        /// <param name="indexListParam">List parameter containing indexing values.</param>
        /// <param name="dest">The destination for copied values.</param>
        /// <param name="burstIndexInZone">The index number of the corresponding burst in its zone.</param>
        private void CopyBurstMapInfo(IListParameter listParam, IListParameter indexListParam, int[] dest, int burstIndexInZone)
        {
            // Walks the values and their burst tags in parallel, so indexListParam must be at
            // least as long as listParam. Example: values [10,11,12,13], tags [0,1,0,1], burst 1
            // and a dest of length 2 give [11,13]. Copying stops when dest is full. If fewer
            // entries match, the rest of dest keeps its old contents.
            int j = 0;
            for (int i = 0; i < listParam.Value.Length; i++)
            {
                int val = (int)listParam.Value[i];
                int burstInd = (int)indexListParam.Value[i];

                if (burstInd == burstIndexInZone)
                {
                    // This check also makes an empty dest copy nothing.
                    if (dest.Length > j)
                    {
                        dest[j] = val;
                        j++;

                        if (j >= dest.Length)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
    #endregion
}
