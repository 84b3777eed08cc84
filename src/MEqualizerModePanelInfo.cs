/*
 * Builds a soft-key panel that sets the equalizer mode to Off, Normal or Invert. Each of the three
 * keys carries one MEqualizerModeType value and returns to the previous panel when pressed. The
 * constructor first reads a help id from args[0], then InitializePanel creates and configures the
 * keys. The keys are then grouped into one OneOfNInfoList, which is bound to the "MEqualizer Mode"
 * enum parameter when the dictionary has it and is always registered in OneOfNInfoListCollection.
 */
using System.Windows;
using System.Windows.Media.TextFormatting;
using System.Windows.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    public class MEqualizerModePanelInfo : SoftPanelInfo
    {
        #region panel key fields
        private IOneOfNSelectionSoftKeyInfo _off;
        private IOneOfNSelectionSoftKeyInfo _normal;
        private IOneOfNSelectionSoftKeyInfo _invert;
        private int _helpId;
        #endregion

        #region constructor

        public MEqualizerModePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args must be non-null and hold a boxed int at index 0, or this cast throws. The id
            // is stored before InitializePanel because that method copies it to the panel and to
            // all three keys.
            _helpId = (int)args[0];
            InitializePanel();
            // This must run after InitializePanel, since the three fields are still null before
            // it.
            OneOfNInfoList modulation = new OneOfNInfoList(new IOneOfNSelectionInfo[]
            {
                _off, _normal, _invert
            });

            IEnumParameter enumParam = dic.SafeGet<IEnumParameter>("MEqualizer Mode");
            // If the parameter is missing, the group is still added but stays unbound.
            if (enumParam != null)
            {
                modulation.BindParameter = enumParam;
            }
            OneOfNInfoListCollection.Add(modulation);

        }
        #endregion

        #region private methods

        private void InitializePanel()
        {
            // Each factory result replaces the field passed in, so later lines configure the new
            // instance.
            _off = SoftKeyInfoFactory.CreateInstance(_off);
            _normal = SoftKeyInfoFactory.CreateInstance(_normal);
            _invert = SoftKeyInfoFactory.CreateInstance(_invert);
            // ButtonData is the mode value this key stands for when the group is bound to the mode
            // parameter.
            _off.ButtonData = MEqualizerModeType.Off;
            _off.ButtonStyle = ImmediateActionStyle.Normal;
            _off.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _off.Enabled = true;
            _off.KeyState = SoftKeyStates.Normal;
            _off.SetMultilineLabels(SoftpanelResources.Off);
            _off.Name = "_off";
            // Positions 0, 1 and 2 match the order in which the keys are added below.
            _off.Position = 0;
            _off.UserEnabled = true;
            _off.Visible = true;
            _normal.ButtonData = MEqualizerModeType.Normal;
            _normal.ButtonStyle = ImmediateActionStyle.Normal;
            _normal.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _normal.Enabled = true;
            _normal.KeyState = SoftKeyStates.Normal;
            _normal.SetMultilineLabels(SoftpanelResources.Normal);
            _normal.Name = "_normal";
            _normal.Position = 1;
            _normal.UserEnabled = true;
            _normal.Visible = true;
            _invert.ButtonData = MEqualizerModeType.Invert;
            _invert.ButtonStyle = ImmediateActionStyle.Normal;
            _invert.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _invert.Enabled = true;
            _invert.KeyState = SoftKeyStates.Normal;
            _invert.SetMultilineLabels(SoftpanelResources.Invert);
            _invert.Name = "_invert";
            _invert.Position = 2;
            _invert.UserEnabled = true;
            _invert.Visible = true;
            _off.HelpContext = _helpId;
            _normal.HelpContext = _helpId;
            _invert.HelpContext = _helpId;

            // Calling Add in this order sets the on-screen order Off, Normal, Invert.
            Add(_off);
            Add(_normal);
            Add(_invert);
            Name = "MEqModePanel";
            Title = SoftpanelResources.MEQ;
            HelpContext = _helpId;
        }
        #endregion
    }
}
