/*
 * Builds a soft-key panel for choosing the TD-SCDMA fixed reference channel: None, FRC1, FRC2 or
 * FRC3. Each key carries one EnumFixedReferenceChannel value and returns to the previous panel
 * when pressed. The constructor reads a help id from args[0], and InitializePanel then creates,
 * labels and adds the four keys. The keys are grouped in the same None-first order into one
 * OneOfNInfoList. That group is bound to the "Fixed Reference Channel" enum parameter when the
 * dictionary has it, and it is always registered in OneOfNInfoListCollection.
 */
using System.Windows;
using System.Windows.Media.TextFormatting;
using System.Windows.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Dsp.DisplayTraces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    public class TdscdmaFixedReferenceChannelPanelInfo : SoftPanelInfo
    {
        #region panel key fields

        private IOneOfNSelectionSoftKeyInfo _FRC1;
        private IOneOfNSelectionSoftKeyInfo _FRC2;
        private IOneOfNSelectionSoftKeyInfo _FRC3;
        private IOneOfNSelectionSoftKeyInfo _None;
        private int _helpId;
        #endregion

        #region constructor

        public TdscdmaFixedReferenceChannelPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args must be non-null with a boxed int at index 0, or this cast throws. The value is
            // stored before InitializePanel, which copies it to the panel and to every key.
            _helpId = (int) args[0];
            InitializePanel();
            // This must follow InitializePanel, since before it the four fields are null. The
            // order here, None first, matches the key positions 0 through 3.
            OneOfNInfoList modulation = new OneOfNInfoList(new IOneOfNSelectionInfo[]
            {
                _None, _FRC1, _FRC2, _FRC3
            });

            IEnumParameter enumParam = dic.SafeGet<IEnumParameter>("Fixed Reference Channel");
            // When the parameter is absent, the group is still registered but left unbound, so no
            // key is tied to a setting.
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
            // Each factory call replaces the field passed in, so the configuration below acts on
            // the new instance.
            _None = SoftKeyInfoFactory.CreateInstance(_None);
            _FRC1 = SoftKeyInfoFactory.CreateInstance(_FRC1);
            _FRC2 = SoftKeyInfoFactory.CreateInstance(_FRC2);
            _FRC3 = SoftKeyInfoFactory.CreateInstance(_FRC3);
            // ButtonData is the enum value this key stands for in the bound channel parameter.
            _None.ButtonData = StateFactoryTdscdmaModeSetup.EnumFixedReferenceChannel.None;
            _None.ButtonStyle = ImmediateActionStyle.Normal;
            _None.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _None.Enabled = true;
            _None.KeyState = SoftKeyStates.Normal;
            // These labels are literal strings rather than SoftpanelResources entries, so they are
            // not localized through the resource catalog.
            _None.SetMultilineLabels("None");
            _None.Name = "_None";
            _None.Position = 0;
            _None.UserEnabled = true;
            _None.Visible = true;
            _FRC1.ButtonData = StateFactoryTdscdmaModeSetup.EnumFixedReferenceChannel.FRC1;
            _FRC1.ButtonStyle = ImmediateActionStyle.Normal;
            _FRC1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _FRC1.Enabled = true;
            _FRC1.KeyState = SoftKeyStates.Normal;
            _FRC1.SetMultilineLabels("FRC1");
            _FRC1.Name = "_FRC1";
            _FRC1.Position = 1;
            _FRC1.UserEnabled = true;
            _FRC1.Visible = true;
            _FRC2.ButtonData = StateFactoryTdscdmaModeSetup.EnumFixedReferenceChannel.FRC2;
            _FRC2.ButtonStyle = ImmediateActionStyle.Normal;
            _FRC2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _FRC2.Enabled = true;
            _FRC2.KeyState = SoftKeyStates.Normal;
            _FRC2.SetMultilineLabels("FRC2");
            _FRC2.Name = "_FRC2";
            _FRC2.Position = 2;
            _FRC2.UserEnabled = true;
            _FRC2.Visible = true;
            _FRC3.ButtonData = StateFactoryTdscdmaModeSetup.EnumFixedReferenceChannel.FRC3;
            _FRC3.ButtonStyle = ImmediateActionStyle.Normal;
            _FRC3.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _FRC3.Enabled = true;
            _FRC3.KeyState = SoftKeyStates.Normal;
            _FRC3.SetMultilineLabels("FRC3");
            _FRC3.Name = "_FRC3";
            _FRC3.Position = 3;
            _FRC3.UserEnabled = true;
            _FRC3.Visible = true;
            // All four keys share the single help id from args[0].
            _FRC1.HelpContext = _helpId;
            _FRC2.HelpContext = _helpId;
            _FRC3.HelpContext = _helpId;
            _None.HelpContext = _helpId;

            // The Add order sets the on-screen order and matches the Position values assigned
            // above.
            Add(_None);
            Add(_FRC1);
            Add(_FRC2);
            Add(_FRC3);
            Name = "FRChannelPanel";
            Title = "FRChannel";
            HelpContext = _helpId;
        }
        #endregion
    }
}
