/*
 * Builds the advanced setup soft key panel for the DSSS measurement, which is opened from the
 * Advanced branch key of MeasSetupPanel. InitializePanel gives each soft key a button style. It
 * binds the key to parameters looked up by name in the shared data dictionary, sets a help id and
 * adds the key to the panel. Label text comes from one ResourceManager, fetched once per
 * initialization and passed to every lookup. The descramble key branches to a one-of-N menu whose
 * choices come from DsssDescrambleMode names.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
using System.Resources;
// for access to define strings
using Agilent.Sa.Vsa;
using Agilent.Sa.Vsa.Wlan;

namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// Advanced setup soft panel for the DSSS measurement.
    /// </summary>
    internal class AdvancedSetupPanel : VsaPanelBase
    {
        /// <summary>
        /// Chip rate and clock adjust keys each edit a single numeric parameter.
        /// </summary>
        IActiveFunctionSoftKeyInfo _chipRate, _clockAdj;
        IRotarySoftKeyInfo _trackPhase;
        IActiveFunctionSoftKeyInfo _equalizer;
        IOneOfNMenuSoftKeyInfo _descramble;
        IRotarySoftKeyInfo _normalize;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">the passed in data interface</param>
        public AdvancedSetupPanel(IDataDictionary data) : base(data)
        {
        }

        /// <summary>
        /// init
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            // ResManager doesn't work unless we pass MeasSetupPanel
            System.Resources.ResourceManager ResManager = ResourceMgr; // temp for load speed test
            // This panel help id equals the one set on the Advanced branch key in MeasSetupPanel.
            HelpContext = 44034;

            // chip rate
            _chipRate.ButtonStyle = ActiveFunctionStyle.Standard;
            // The as cast yields null rather than throwing when the dictionary entry is of another
            // parameter type.
            _chipRate.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.ChipRate] as INumericParameter;
            _chipRate.HelpContext = 44035;
            Add(_chipRate);

            _clockAdj.ButtonStyle = ActiveFunctionStyle.Standard;
            _clockAdj.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.ClockAdjust] as INumericParameter;
            _clockAdj.HelpContext = 44036;
            Add(_clockAdj);

            // track phase
            _trackPhase.ButtonStyle = RotaryStyle.Standard;
            // A single element with a left and a right label, switched by the TrackPhase boolean.
            _trackPhase.AddElement(ResString(ResManager, "_trackPhase_LeftLabel"),
                ResString(ResManager, "_trackPhase_RightLabel"));
            _trackPhase.SelectedBooleanParameter =
                _dataDictionary[NameStringWlanDsss.TrackPhase] as IBooleanParameter;
            _trackPhase.HelpContext = 44037;
            Add(_trackPhase);

            // This key carries two parameters: the EqFilt boolean drives the on/off half and
            // EqFiltLen supplies the numeric value.
            _equalizer.ButtonStyle = ActiveFunctionStyle.OnOffBinaryActiveFunction;
            _equalizer.BinaryLeftText = ResString(ResManager, "_equalizer_LeftLabel");
            _equalizer.BinaryRightText = ResString(ResManager, "_equalizer_RightLabel");
            _equalizer.SelectedBooleanParameter =
                _dataDictionary[NameStringWlanDsss.EqFilt] as IBooleanParameter;
            _equalizer.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.EqFiltLen] as INumericParameter;
            _equalizer.HelpContext = 44038;
            Add(_equalizer);

            // descramble
            _descramble.ButtonStyle = OneOfNBranchStyle.Standard;
            _descramble.Param =
                _dataDictionary[NameStringWlanDsss.Descramble] as IEnumParameter;
            // The branch opens a OneOfNMenuPanelInfo panel that receives this same key as its
            // argument, so the menu edits the Descramble parameter assigned just above.
            _descramble.BranchContext =
                new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo),
                new object[] { _descramble });
            // Each name pairs with the help id at the same index, so a new mode needs an entry in
            // both arrays.
            AddOneOfNMembers(
                typeof(DsssDescrambleMode),
                new string[] { "On", "Off", "Preamble", "PreambleHdr" },
                new int[] { 44040, 44041, 44042, 44043 },
                _descramble, ResManager);
            _descramble.HelpContext = 44039;
            Add(_descramble);
  

            // normalize
            _normalize.ButtonStyle = RotaryStyle.Standard;
            _normalize.AddElement(ResString(ResManager, "_normalize_LeftLabel"),
                ResString(ResManager, "_normalize_RightLabel"));
            _normalize.SelectedBooleanParameter =
                _dataDictionary[NameStringWlanDsss.Normalize] as IBooleanParameter;
            _normalize.HelpContext = 44044;
            Add(_normalize);
   
        }

        /// <summary>
        /// 
        /// </summary>
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Each read builds a new ResourceManager. Here typeof(MeasSetupPanel) resolves to the
            // class in this namespace, so lookups use its resources.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }

        }

    }
}
