/*
 * Builds soft-key panel descriptions for a modulation accuracy measurement that is shared by
 * several digital video standards. It has two peak panels (peak criteria and peak table) and a
 * chain of marker panels. Each peak panel reads its standard from the Name of its dictionary's
 * parent, creates three keys through SoftKeyInfoFactory, and binds them to dictionary parameters.
 * It then picks help context IDs by standard and sets an ActiveContext handler that chooses the
 * active function from boolean parameters. The marker classes pass positional object[] arguments
 * down the chain: marker panel, then properties panel, then relative-to panel. Each class reads
 * its slots by fixed index.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Video;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph.DrawEngine;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    #region PeakCriteriaPanelInfo
    /// <summary>
    /// Soft panel with three peak criteria keys: peak excursion, peak threshold and a
    /// threshold-line on/off rotary.
    /// </summary>
    public class PeakCriteriaPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Kept so AddHelpMapID can read the "Radio Std" parameter when the standard is
        /// DigitalVideo.
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// Standard name that selects the help ID set; a name that no case in AddHelpMapID matches
        /// leaves all help contexts as they were.
        /// </summary>
        string m_dtvStd;
        protected IActiveFunctionSoftKeyInfo m_peakExcursion;
        protected IActiveFunctionSoftKeyInfo m_peakThreshold;
        protected IRotarySoftKeyInfo m_peakThresholdLine;

        public PeakCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.m_data = data;
            // Get this class's standard
            this.m_dtvStd = ((Agilent.SA.Serialize.ISaveRecallable)data.Parent).Name;
            // Runs after m_data and m_dtvStd are assigned, because AddHelpMapID inside it reads
            // both.
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the keys at positions 0, 1 and 2. The two DisplayResult keys each bind a
        /// relative amplitude value plus an on/off boolean. The rotary key binds On/Off to
        /// PeakThreshLineState. If PeakExcursionOn is already true, peak excursion starts as the
        /// active function; later activations go through OnActiveContext.
        /// </summary>
        public void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(PeakCriteriaPanelInfo));
            m_peakExcursion = SoftKeyInfoFactory.CreateInstance(m_peakExcursion);
            m_peakThreshold = SoftKeyInfoFactory.CreateInstance(m_peakThreshold);
            m_peakThresholdLine = SoftKeyInfoFactory.CreateInstance(m_peakThresholdLine);

            m_peakExcursion.ButtonStyle = ActiveFunctionStyle.DisplayResult;
            m_peakExcursion.LabelText1 = rm.GetString("PeakExcursionLabelText1");
            m_peakExcursion.BinaryLeftText = rm.GetString("PeakBinaryLeftText");
            m_peakExcursion.BinaryRightText = rm.GetString("PeakBinaryRightText");
            m_peakExcursion.Enabled = true;
            m_peakExcursion.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
            m_peakExcursion.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_peakExcursion.Position = 0;

            m_peakThreshold.ButtonStyle = ActiveFunctionStyle.DisplayResult;
            m_peakThreshold.LabelText1 = rm.GetString("PeakThresholdLabelText1");
            m_peakThreshold.BinaryLeftText = rm.GetString("PeakBinaryLeftText");
            m_peakThreshold.BinaryRightText = rm.GetString("PeakBinaryRightText");
            m_peakThreshold.Enabled = true;
            m_peakThreshold.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold");
            m_peakThreshold.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_peakThreshold.Position = 1;

            m_peakThresholdLine.ButtonStyle = RotaryStyle.ValueOff;
            m_peakThresholdLine.LabelText1 = rm.GetString("PeakThresholdLabelText1");
            m_peakThresholdLine.LabelText2 = rm.GetString("PeakThresholdLineLabelText2");
            m_peakThresholdLine.AddElement("On", true);
            m_peakThresholdLine.AddElement("Off", false);
            m_peakThresholdLine.UserEnabled = true;
            m_peakThresholdLine.Enabled = true;
            m_peakThresholdLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_peakThresholdLine.Position = 2;

            this.Add(m_peakExcursion);
            this.Add(m_peakThreshold);
            this.Add(m_peakThresholdLine);

            // Set HelpContextID after items added to the list
            this.AddHelpMapID();

            Title = rm.GetString("Title");
            Name = "Peak Criteria";
            if (m_peakExcursion != null && _dataDictionary.SafeGet<IBooleanParameter>("PeakExcursionOn").Value)
            {
                this.ActiveFunction = m_peakExcursion;
            }
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Sets the panel's own help context and those of its three keys from one of six ID sets.
        /// DigitalVideo picks between two sets by radio standard. The switch is an exact,
        /// case-sensitive string match.
        /// </summary>
        private void AddHelpMapID()
        {
            // Use this panel under different standards : DVB, DTMB, ISDB-T, CMMB, DigitalCATV
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    {
                        // Within DigitalVideo, an ISDB-T radio standard gets its own ID set,
                        // separate from the one used when the standard name itself is "ISDB-T".
                        if (m_data.SafeGet<IEnumParameter>("Radio Std").Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.ISDBT))
                        {
                            this.HelpContext = 41476;
                            m_peakExcursion.HelpContext = 41477;
                            m_peakThreshold.HelpContext = 41478;
                            m_peakThresholdLine.HelpContext = 41479;
                        }
                        else
                        {
                            this.HelpContext = 31231;
                            m_peakExcursion.HelpContext = 31232;
                            m_peakThreshold.HelpContext = 31233;
                            m_peakThresholdLine.HelpContext = 31234;
                        }
                    }
                    break;
                case "DTMB":
                    {
                        this.HelpContext = 31012;
                        m_peakExcursion.HelpContext = 31013;
                        m_peakThreshold.HelpContext = 31014;
                        m_peakThresholdLine.HelpContext = 31015;
                    }
                    break;
                case "ISDB-T":
                    {
                        this.HelpContext = 40407;
                        m_peakExcursion.HelpContext = 40408;
                        m_peakThreshold.HelpContext = 40409;
                        m_peakThresholdLine.HelpContext = 40410;
                    }
                    break;
                case "CMMB":
                    {
                        this.HelpContext = 40218;
                        m_peakExcursion.HelpContext = 40219;
                        m_peakThreshold.HelpContext = 40220;
                        m_peakThresholdLine.HelpContext = 40221;
                    }
                    break;
                case "DigitalCATV":
                    {
                        this.HelpContext = 41779;
                        m_peakExcursion.HelpContext = 41780;
                        m_peakThreshold.HelpContext = 41781;
                        m_peakThresholdLine.HelpContext = 41782;
                    }
                    break;
            }
           
        }

        /// <summary>
        /// Makes the peak excursion key the active function when peak excursion is on,
        /// and clears the active function otherwise.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            if (_dataDictionary.SafeGet<IBooleanParameter>("PeakExcursionOn").Value)
            {
                // An active function that is already set is left alone, so activating the panel
                // does not replace a function the user is working with.
                if (this.SoftPanel.CurrentActiveFunction == null)
                {
                    // The as-cast gives null if the key's SoftKey is not an ActiveFunctionButton,
                    // which leaves no active function.
                    this.SoftPanel.CurrentActiveFunction = m_peakExcursion.SoftKey as ActiveFunctionButton;
                }
            }
            else
            {
                this.SoftPanel.CurrentActiveFunction = null;
            }

        }

    }
    #endregion

    #region PeakTablePanelInfo
    /// <summary>
    /// Soft panel with a peak table on/off rotary, a Time/Amptd sort rotary and a display line
    /// value key with its own on/off state.
    /// </summary>
    public class PeakTablePanelInfo : SoftPanelInfo
    {
        IDataDictionary m_data;
        string m_dtvStd;
        protected IRotarySoftKeyInfo m_peakTableState;
        protected IRotarySoftKeyInfo m_peakSort;
        protected IActiveFunctionSoftKeyInfo m_displayLine;

        public PeakTablePanelInfo(IDataDictionary data)
            : base(data)
        {
            this.m_data = data;
            // Get this class's standard
            this.m_dtvStd = ((Agilent.SA.Serialize.ISaveRecallable)data.Parent).Name;
            this.InitializeComponent();
        }

        /// <summary>
        /// Same build pattern as the peak criteria panel. The table-state rotary also gets a click
        /// handler, and the sort rotary binds a PeakSortEnumParam instead of a boolean. At build
        /// time the display line becomes active if DisplayLineState is true, even when the peak
        /// table is off; OnActiveContext later requires both to be on.
        /// </summary>
        public void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(PeakTablePanelInfo));
            m_peakTableState = SoftKeyInfoFactory.CreateInstance(m_peakTableState);
            m_peakSort = SoftKeyInfoFactory.CreateInstance(m_peakSort);
            m_displayLine = SoftKeyInfoFactory.CreateInstance(m_displayLine);

            m_peakTableState.ButtonStyle = RotaryStyle.ValueOn;
            m_peakTableState.LabelText1 = rm.GetString("PeakTableStateLabelText1");
            m_peakTableState.AddElement("On", true);
            m_peakTableState.AddElement("Off", false);
            m_peakTableState.UserEnabled = true;
            m_peakTableState.Enabled = true;
            m_peakTableState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            m_peakTableState.Click = new EventHandler(OnPeakTableStateClick);
            m_peakTableState.Position = 0;

            m_peakSort.ButtonStyle = RotaryStyle.ValueOn;
            m_peakSort.LabelText1 = rm.GetString("PeakSortLabelText1");
            m_peakSort.AddElement("Time", PkSortType.TIME);
            m_peakSort.AddElement("Amptd", PkSortType.AMPTD);
            m_peakSort.UserEnabled = true;
            m_peakSort.Enabled = true;
            m_peakSort.SelectedEnumParameter = _dataDictionary.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakSort.Position = 1;

            m_displayLine.ButtonStyle = ActiveFunctionStyle.DisplayResult;
            m_displayLine.LabelText1 = rm.GetString("PeakLimitLabelText1");
            m_displayLine.BinaryLeftText = rm.GetString("PeakLimitBinaryLeftText");
            m_displayLine.BinaryRightText = rm.GetString("PeakLimitBinaryRightText");
            m_displayLine.Enabled = true;
            m_displayLine.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
            m_displayLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DisplayLineState");
            m_displayLine.Position = 2;

            this.Add(m_peakTableState);
            this.Add(m_peakSort);
            this.Add(m_displayLine);

            // Set HelpContextID after items added to the list
            this.AddHelpMapID();

            Title = rm.GetString("Title");
            Name = "Peak Table";
            if (m_displayLine != null && _dataDictionary.SafeGet<IBooleanParameter>("DisplayLineState").Value)
            {
                this.ActiveFunction = m_displayLine;
            }
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Same selection scheme as the peak criteria panel: the panel and its keys get IDs from
        /// one of six sets, DigitalVideo splits by radio standard, and an unmatched name leaves the
        /// help contexts unchanged.
        /// </summary>
        private void AddHelpMapID()
        {
            /* Use this panel under different standards : DVB, DTMB, ISDB-T, CMMB, DigitalCATV. 
             *  For some standards, help ids with the same functions are different.
             *  the same situation also occur in DVB mode according to the value of "Radio Std"   
             */
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    {
                        if (m_data.SafeGet<IEnumParameter>("Radio Std").Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.ISDBT))
                        {
                            this.HelpContext = 41480;
                            m_peakTableState.HelpContext = 41481;
                            m_peakSort.HelpContext = 41524;
                            m_displayLine.HelpContext = 41482;
                        }
                        else
                        {
                            this.HelpContext = 31235;
                            m_peakTableState.HelpContext = 31236;
                            m_peakSort.HelpContext = 31245;
                            m_displayLine.HelpContext = 31237;
                        }
                    }
                    break;
                case "DTMB":
                    {
                        this.HelpContext = 31016;
                        m_peakTableState.HelpContext = 31017;
                        m_peakSort.HelpContext = 31020;
                        m_displayLine.HelpContext = 31018;
                    }
                    break;
                case "ISDB-T":
                    {
                        this.HelpContext = 40411;
                        m_peakTableState.HelpContext = 40412;
                        m_peakSort.HelpContext = 40417;
                        m_displayLine.HelpContext = 40413;
                    }
                    break;
                case "CMMB":
                    {
                        this.HelpContext = 40222;
                        m_peakTableState.HelpContext = 40223;
                        m_peakSort.HelpContext = 40224;
                        m_displayLine.HelpContext = 40225;
                    }
                    break;
                case "DigitalCATV":
                    {
                        this.HelpContext = 41783;
                        m_peakTableState.HelpContext = 41784;
                        m_peakSort.HelpContext = 41785;
                        m_displayLine.HelpContext = 41786;
                    }
                    break;
            }
            
        }

        /// <summary>
        /// Makes the display line key the active function when both the display line and
        /// the peak table are on, and clears the active function otherwise.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            IBooleanParameter displayLineState = _dataDictionary.SafeGet<IBooleanParameter>("DisplayLineState");
            IBooleanParameter peakTable = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            // Both flags must be true; for example, display line on with the peak table off clears
            // the active function.
            if (displayLineState.Value && peakTable.Value)
            {
                if (this.SoftPanel.CurrentActiveFunction == null)
                {
                    this.SoftPanel.CurrentActiveFunction = m_displayLine.SoftKey as ActiveFunctionButton;
                }
            }
            else
            {
                this.SoftPanel.CurrentActiveFunction = null;
            }
        }

        /// <summary>
        /// Reads PeakTableOn and DisplayLineState when the key is clicked. Table off, display line
        /// on, no current function: the display line becomes active. Table off with any other
        /// combination, or table on: the active function is cleared.
        /// </summary>
        private void OnPeakTableStateClick(object sender, EventArgs e)
        {
            IBooleanParameter displayLineState = _dataDictionary.SafeGet<IBooleanParameter>("DisplayLineState");
            IBooleanParameter peakTable = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            // Peak table is off, fix the panel bug
            if (!peakTable.Value)
            {
                if (displayLineState.Value && this.SoftPanel.CurrentActiveFunction == null)
                {
                    this.SoftPanel.CurrentActiveFunction = m_displayLine.SoftKey as ActiveFunctionButton;
                }
                else
                {
                    this.SoftPanel.CurrentActiveFunction = null;
                }
            }
            else
            {
                this.SoftPanel.CurrentActiveFunction = null;
            }
        }
    }
    #endregion

    #region VideoMarkerPanelInfo
    /// <summary>
    /// Marker panel that takes three more constructor arguments than its base: a relative-to button
    /// handler, a marker-trace button handler and optional help IDs. It forwards them to its
    /// properties panel.
    /// </summary>
    public class VideoMarkerPanelInfo : MarkerPanelInfo
    {
        protected EventHandler _relativeToNumButtonClick;
        protected EventHandler _markerTraceButtonClick;
        protected int[] _markerTraceSubPanelHelpIDs;

        public VideoMarkerPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args) { }

        protected override void ExtractArgs()
        {
            base.ExtractArgs();

            // In debug builds, checks that slots 7 and 8 are null or EventHandler. Otherwise the
            // as-casts below quietly give null.
            for (int i = 7; i <= 8; ++i)			// which is just the new handler args
                AssertUtil.DebugAssert("VideoMarkerPanelInfo", ConstructorArgs[i] == null || ConstructorArgs[i] is EventHandler, "", "", null);
            _relativeToNumButtonClick = ConstructorArgs[7] as EventHandler;
            _markerTraceButtonClick = ConstructorArgs[8] as EventHandler;
            // Slot 9 is optional; without it the field stays null. A value that is not an int[]
            // throws on the cast.
            if (ConstructorArgs.Length > 9)
            {
                _markerTraceSubPanelHelpIDs = (int[])ConstructorArgs[9];
            }
        }

        /// <summary>
        /// The order of the array below fixes the indices that
        /// VideoMarkerPropertiesPanelInfo.ExtractArgs reads: 2 for relative-to help IDs, 6 and 7
        /// for the two handlers, 8 for marker-trace sub-panel IDs. Because the array always has
        /// nine items, the Length check there always passes, though slot 8 may hold null.
        /// </summary>
        protected override void CreateProperties()
        {
            // creates the "Properties" branch key
           object[] propertiesPanelArgs = new object[] { _propertiesPanelHelpIDs, _selectMarkerPanelHelpIDs, _relativeToPanelHelpIDs, _selectTracePanelInfo, _markerTraceKeyHelpID, m_MarkerStrings,
																						    _relativeToNumButtonClick, _markerTraceButtonClick, _markerTraceSubPanelHelpIDs };
           _properties = SoftKeyInfoFactory.CreateInstance(_properties);

            _properties.BranchContext = new SoftPanelActivationInfo(typeof(VideoMarkerPropertiesPanelInfo), propertiesPanelArgs);
            _properties.ButtonStyle = BranchStyle.BranchLevel0;

            _properties.LabelText1 = "Properties";
            _properties.Name = "_properties";
            // Requires _propertiesPanelHelpIDs to have at least one element, or indexing throws.
            _properties.HelpContext = _propertiesPanelHelpIDs[0];

        }
    }
    #endregion

    #region VideoMarkerPropertiesPanelInfo
    /// <summary>
    /// Properties panel that builds a video-specific relative-to branch and a marker-trace branch
    /// that carry the extra handlers and help IDs.
    /// </summary>
    public class VideoMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        private int[] _relativeToPanelHelpIDs;
        private EventHandler _relativeToNumButtonClick;
        private EventHandler _markerTraceButtonClick;
        private int[] _markerTraceSubPanelHelpIDs;

        public VideoMarkerPropertiesPanelInfo(IDataDictionary dic, object[] args) : base(dic, args) { }

        protected override void ExtractArgs()
        {
            base.ExtractArgs();
            // Index 2 matches the slot where VideoMarkerPanelInfo.CreateProperties puts
            // _relativeToPanelHelpIDs.
            _relativeToPanelHelpIDs = (int[])ConstructorArgs[2];
            _relativeToNumButtonClick = ConstructorArgs[6] as EventHandler;
            _markerTraceButtonClick = ConstructorArgs[7] as EventHandler;
            if (ConstructorArgs.Length > 8)
            {
                _markerTraceSubPanelHelpIDs = (int[])ConstructorArgs[8];
            }
        }

        /// <summary>
        /// Key order comes from the Add calls: selected marker, Relative To, a blank key, then
        /// marker trace if it was created. _relativeToPanelHelpIDs must be non-empty.
        /// </summary>
        protected override void InitializePanel()
        {
            Add(_selectedMarker);

            // create the "Relative To" branch key
            _relativeTo = SoftKeyInfoFactory.CreateInstance(_relativeTo);

            // VideoRelativeToPanelInfo reads the handler at index 1 of this array, so the order
            // must stay help IDs, handler, marker strings.
            _relativeTo.BranchContext = new SoftPanelActivationInfo(typeof(VideoRelativeToPanelInfo), new object[] { _relativeToPanelHelpIDs, _relativeToNumButtonClick, m_MarkerStrings });
            _relativeTo.ButtonStyle = OneOfNBranchStyle.Type0;
            _relativeTo.LabelText1 = "Relative To";
            _relativeTo.Name = "_relativeTo";
            _relativeTo.HelpContext = _relativeToPanelHelpIDs[0];
            Add(_relativeTo);

            AddBlankKey();

            // The marker trace key is added only if AddMarkerTraceKey has created it before this
            // point.
            if (_markerTrace != null)
            {
                Add(_markerTrace);
            }

            Name = "MarkerPropertiesPanel";
            Title = "Properties";
        }

        protected override void AddMarkerTraceKey()
        {
            _markerTrace = SoftKeyInfoFactory.CreateInstance(_markerTrace);

            // The branch opens the panel in _markerTracePanelInfo with the marker-trace handler
            // and sub-panel IDs, in that order.
            _markerTrace.BranchContext = new SoftPanelActivationInfo(_markerTracePanelInfo, new object[] { _markerTraceButtonClick, _markerTraceSubPanelHelpIDs });
            _markerTrace.ButtonStyle = OneOfNBranchStyle.Type3;
            _markerTrace.LabelText1 = "Marker Trace";
            _markerTrace.Name = "_markerTrace";
            _markerTrace.HelpContext = _markerTraceKeyHelpID;
        }

    }
    #endregion

    #region VideoRelativeToPanelInfo
    /// <summary>
    /// Relative-to panel for video markers. It stops a marker from referencing itself and sends
    /// every button click to the supplied handler.
    /// </summary>
    public class VideoRelativeToPanelInfo : RelativeToPanelInfo
    {
        private EventHandler _relativeToNumButtonClick;

        public VideoRelativeToPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
        {
            // A value at index 1 that is not an EventHandler gives null, which then becomes each
            // button's Click.
            _relativeToNumButtonClick = args[1] as EventHandler;
        }

        /// <summary>
        /// Calls the handler once after subscribing, so the buttons match the current marker at
        /// once instead of after its first change.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (selectedMarker != null)
            {
                selectedMarker.AfterValueChanged += new EventHandler(OnSelectedMarkerChanged_Video);
            }
            OnSelectedMarkerChanged_Video(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (selectedMarker != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in ConnectEvents.
                selectedMarker.AfterValueChanged -= new EventHandler(OnSelectedMarkerChanged_Video);
            }
        }



        #region the functions is for video markers
        /// <summary>
        /// Binds the button collection to the reference of the selected marker, disables the
        /// button of the selected marker itself and hooks the click handler to every button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedMarkerChanged_Video(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (selectedMarker != null)
            {
                IIntParameterArray referenceTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
                // Marker numbers start at 1 and array slots at 0: selected marker 3 binds
                // referenceTo[2].
                ButtonCollection.BindParameter = referenceTo[(int)selectedMarker.Value - 1];

                OneOfNInfoList list = OneOfNInfoListCollection[0];
                for (int i = 0; i < list.Count; i++)
                {
                    ISoftKeyInfo buttonInfo = list[i] as ISoftKeyInfo;
                    // Only the first list in OneOfNInfoListCollection is updated. For example,
                    // with marker 3 selected, the button whose data is 3 is disabled and all
                    // others are enabled.
                    buttonInfo.Enabled = ((int)((IOneOfNSelectionInfo)buttonInfo).ButtonData == (int)selectedMarker.Value) ? false : true;
                    // Reassigned on every marker change, so each button always ends with this one
                    // handler.
                    buttonInfo.Click = _relativeToNumButtonClick;
                }
            }
        }
        #endregion

    }
    #endregion
}
