/*
 * Builds the measurement-setup soft-key panel. The panel has averaging keys, two overlap keys, a
 * phase-noise optimization menu and a preset key, each bound to a data-dictionary parameter.
 * Derived panels can call InitializePanel(false) and then add a chosen subset through the
 * protected helper overloads. The average-setup branch opens AvgSetupPanel, which holds the
 * average type, fast-average and update-count keys. ConnectEvents shows the overlap keys only
 * while playback is enabled.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;

using System.Resources;
using System.Diagnostics.CodeAnalysis;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.SoftControls;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.UI.VSA;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
using System.Linq;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Avg setup panel, contains the smaller keys for changing the average setup
    /// </summary>
    public class MeasSetupPanel : VsaPanelBase
    {
        protected IActiveFunctionSoftKeyInfo _avgNum;
        protected IRotarySoftKeyInfo _avgMode;
        protected IBranchSoftKeyInfo _avgSetup;
        protected IActiveFunctionSoftKeyInfo _ovlpAvgOff;
        protected IActiveFunctionSoftKeyInfo _ovlpAvgOn;
        /// <summary>
        /// Added only when the dual-loop phase noise parameter exists; otherwise a blank key fills
        /// its slot.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo _phNoiseOpt;
        protected IGreenSoftKeyInfo _measPreset;

        #region Constructor

        /// <summary>
        /// Constructor for the panel
        /// </summary>
        /// <param name="data">
        /// The data dictionary given to the derived function
        /// </param>
        ///
        public MeasSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        public MeasSetupPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        #endregion Constructor

        #region Set up the panel

        /// <summary> Creates all of the SoftKeyInfo objects </summary>

        protected override void InitializePanel()
        {
            // Runs the full layout, then sets the panel's help context.
            InitializePanel(true);
            HelpContext = 25933;
        }

        /// <summary>
        /// The order of the Add calls sets key positions; the page break puts the overlap,
        /// phase-noise and preset keys on the second page. Passing false leaves only the base
        /// setup, so a derived class can lay out its own keys.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "BUG 324 UCR: ResourceManager types are not type Disposable, so we can't wrap it in a using()")]
        protected void InitializePanel(bool addButtons)
        {
            base.InitializePanel();

            // One ResourceManager is shared by all helpers in this call; the parameterless
            // overloads each create their own.
            ResourceManager res = ResourceMgr;

            if (addButtons)
            {
                AddAverageButtons(res);
                AddPageBreak();
                AddOverlapButtons(res);
                AddPhNoiseOptButton(res);
                AddPresetButton(res);
            }
        }

        protected void AddAverageButtons()
        {
            AddAverageButtons(ResourceMgr);
        }

        private void AddAverageButtons(ResourceManager res)
        {
            // avgNum
            _avgNum.ButtonStyle = ActiveFunctionStyle.Button;
            // The key shows the average count together with the averaging on/off parameter.
            _avgNum.SelectedDataParameter = _dataDictionary[NameStringMeas.NumberOfAverages] as IParameter;
            _avgNum.SelectedBooleanParameter = _dataDictionary[NameStringNewMeas.AvgEnable] as IBooleanParameter;
            _avgNum.HelpContext = 25781;
            Add(_avgNum);

            // avgMode
            _avgMode.ButtonStyle = RotaryStyle.CrossedIndicator;
            // Each label is paired with the AvgMode value it selects.
            _avgMode.AddElement(ResString(res, "_avgMode_LeftLabel"), AvgMode.Repetitive);
            _avgMode.AddElement(ResString(res, "_avgMode_RightLabel"), AvgMode.RepetitiveConventional);
            _avgMode.SelectedEnumParameter = _dataDictionary[NameStringNewMeas.AvgMode] as IEnumParameter;
            _avgMode.HelpContext = 25782;
            Add(_avgMode);

            // avgSetup
            _avgSetup.ButtonStyle = BranchStyle.Menu;
            // Opens AvgSetupPanel when pressed.
            _avgSetup.BranchContext = new SoftPanelActivationInfo(typeof(AvgSetupPanel));
            Add(_avgSetup);
        }

        /// <summary>
        ///Create the overlap keys
        /// </summary>
        protected void AddOverlapButtons()
        {
            AddOverlapButtons(ResourceMgr);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "BUG 324 UCR: ResourceManager types are not type Disposable, so we can't wrap it in a using()")]
        private void AddOverlapButtons(ResourceManager res)
        {
            // Both overlap keys are latched-mode keys; their visibility is set in ConnectEvents,
            // not here.
            _ovlpAvgOff.ButtonStyle = ActiveFunctionStyle.ModeLatch;
            _ovlpAvgOff.SelectedDataParameter = _dataDictionary[NameStringMeas.OverlapMaxPercentage] as IDoubleParameter;
            _ovlpAvgOff.HelpContext = 25786;
            Add(_ovlpAvgOff);

            _ovlpAvgOn.ButtonStyle = ActiveFunctionStyle.ModeLatch;
            _ovlpAvgOn.SelectedDataParameter = _dataDictionary[NameStringMeas.OverlapAverageMaxPercentage] as IDoubleParameter;
            _ovlpAvgOn.HelpContext = 25930;
            Add(_ovlpAvgOn);
        }

        protected void AddPhNoiseOptButton()
        {
            AddPhNoiseOptButton(ResourceMgr);
        }
        /// <summary>
        /// When the parameter is absent, a blank key takes the slot so later keys keep their
        /// positions.
        /// </summary>
        private  void AddPhNoiseOptButton(ResourceManager res)
        {
            _phNoiseOpt.ButtonStyle = OneOfNBranchStyle.Menu;
            _phNoiseOpt.Param = _dataDictionary[NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop] as IEnumParameter;
            if (null != _phNoiseOpt.Param)
            {
                // If we don't find LOMapping also use the defaults.
                string nreadback = ResString(res, "PhNoiseOptHwParmType_CloseIn_Sup");
                string wreadback = ResString(res, "PhNoiseOptHwParmType_WideOffset_Sup");
                string freadback = ResString(res, "PhNoiseOptHwParmType_FastTuning_Sup");
                // Without a platform database the resource default readbacks stay in use. When it
                // holds an LO mapping, all three readbacks are replaced from it.
                var platformDatabase = _dataDictionary["PlatformDatabase"] as Hashtable;
                if (platformDatabase != null)
                {
                    // Build the supplemental text from the mappings.
                    ILoMapping loMapping = platformDatabase["LOMapping"] as ILoMapping;
                    if (loMapping != null)
                    {
                    nreadback = SoftPanelInfoUtils.GetNarrowReadBack(loMapping);
                    wreadback = SoftPanelInfoUtils.GetWideReadBack(loMapping);
                    freadback = SoftPanelInfoUtils.GetFastTuneReadBack(loMapping);

                    // IDs 51051 and 51052 ensures that the LO freq values don't
                    // break across a line and wrapping the LO Speed Units
                    int numSpaces = freadback.Count(ch => ch == ' ');
                    // With two or more spaces, the last space becomes a literal backslash-n pair
                    // (two characters). Example: "a b c" becomes "a b\\nc". With one space or
                    // none, the text is unchanged.
                    if (numSpaces > 1)        // For more than 2 words
                    {
                        int last = freadback.LastIndexOf(' ');
                        freadback = freadback.Substring(0, last) + "\\n" + freadback.Substring(last + 1);
                    }
                    }
                }
                // Each entry pairs an enum value with its label, supplemental readback, readback
                // text and help context.
                _phNoiseOpt.Add(PhNoiseOptHwParmType.CloseIn,
                                                       ResString(res, "PhNoiseOptHwParmType_CloseIn"),
                                                       nreadback,
                                                       ResString(res, "PhNoiseOptHwParmType_CloseIn_RB"),
                                                       30231,
                                                       null);
                _phNoiseOpt.Add(PhNoiseOptHwParmType.WideOffset,
                                                       ResString(res, "PhNoiseOptHwParmType_WideOffset"),
                                                       wreadback,
                                                       ResString(res, "PhNoiseOptHwParmType_WideOffset_RB"),
                                                       30232,
                                                       null);
                _phNoiseOpt.Add(PhNoiseOptHwParmType.FastTuning,
                                                       ResString(res, "PhNoiseOptHwParmType_FastTuning"),
                                                       freadback,
                                                       ResString(res, "PhNoiseOptHwParmType_FastTuning_RB"),
                                                       30232,
                                                       null);
                _phNoiseOpt.HelpContext = 30230;
                Add(_phNoiseOpt);
            }
            else
                AddBlankKey();
        }
        protected void AddPresetButton()
        {
            AddPresetButton(ResourceMgr);
        }
        /// <summary>
        /// Position 5 fixes the preset key's slot; Click routes to the virtual OnPresetClicked.
        /// </summary>
        private void AddPresetButton(ResourceManager res)
        {
            _measPreset.ButtonStyle = GreenButtonStyle.Button;
            _measPreset.Position = 5;
            _measPreset.Click = OnPresetClicked;
            _measPreset.HelpContext = 23231;
            Add(_measPreset);
        }

        /// <summary>
        /// AddPresetButton sets 23231, so this setter only takes effect when used after that call.
        /// </summary>
        protected int PresetHelpContext
        {
            set { _measPreset.HelpContext = value; }
        }

        protected ResourceManager ResourceMgr
        {
            // Creates a new ResourceManager on each access.
            get { return new ResourceManager(typeof(MeasSetupPanel)); }
        }

#endregion
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Evaluated each time events connect, so the overlap keys follow the playback state at
            // that moment.
            IBooleanParameter play = _dataDictionary[NameStringApp.PlaybackEnabled] as IBooleanParameter;
            _ovlpAvgOff.Visible = play.Value;
            _ovlpAvgOn.Visible = play.Value;
        }

        #region Event handlers
        /// <summary>
        /// Virtual so that derived panels can replace the preset action.
        /// </summary>
        protected virtual void OnPresetClicked(object sender, EventArgs e)
        {
            Measurement.Preset();
        }

        #endregion Event handlers

    } //EOC

    /// <summary>
    /// Sets up the average panel, contains the key to change to average mode
    /// </summary>
    public class AvgSetupPanel : VsaPanelBase
    {
        private IOneOfNMenuSoftKeyInfo _avgType;
        private IRotarySoftKeyInfo _fastAvg;
        private IActiveFunctionSoftKeyInfo _update;

        #region Constructor
        /// <summary>
        /// Constructor for the panel
        /// </summary>
        /// <param name="data">
        /// The data dictionary given to the derived function
        /// </param>
        /// 
        public AvgSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        #endregion Constructor

        #region Set up the panel
        /// <summary> Creates all of the SoftKeyInfo objects </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager res = ResourceMgr;

            HelpContext = 25899;

            _avgType.ButtonStyle = OneOfNBranchStyle.Menu;
            _avgType.Param = _dataDictionary[NameStringNewMeas.AvgType] as IEnumParameter;

            // Passes AvgType and the member names RMS, Time and Max to build the choices for
            // _avgType.
            AddOneOfNMembers(typeof(AvgType), new string[] { "RMS", "Time", "Max" }, _avgType, res);
            _avgType.HelpContext = 25783;
            Add(_avgType);

            _fastAvg.ButtonStyle = RotaryStyle.CrossedIndicator;
            _fastAvg.AddElement(ResString(res, "_fastAvg_LeftLabel"), ResString(res, "_fastAvg_RightLabel"));
            _fastAvg.SelectedBooleanParameter = _dataDictionary[NameStringMeas.AverageFast] as IBooleanParameter;
            _fastAvg.HelpContext = 25784;
            Add(_fastAvg);

            // Toggle key pairing the update count with the boolean that switches count-based
            // updating.
            _update.ButtonStyle = ActiveFunctionStyle.ButtonToggle;
            _update.SelectedDataParameter = _dataDictionary[NameStringMeas.AverageUpdate] as IIntParameter;
            _update.SelectedBooleanParameter = _dataDictionary[NameStringMeas.AverageUpdateIsCnt] as IBooleanParameter;
            _update.HelpContext = 25785;
            Add(_update);
        }

        protected ResourceManager ResourceMgr
        {
            // Reads MeasSetupPanel's resources, so both panels share one resource set.
            get { return new ResourceManager(typeof(MeasSetupPanel)); }
        }
        #endregion
    }  //EOC

}  //EON
