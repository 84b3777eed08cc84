/*
 * Builds the soft-key panels for the WCDMA Rho measurement's view settings, table paging and
 * X-axis scale. Most keys are bound to named parameters fetched from the shared IDataDictionary,
 * so a key press and the measurement read and write the same parameter objects. The main
 * view-settings panel opens the Vec/Constln sub-panel, whose three keys are bound to the same
 * "VecAndConstln" parameter whose value the main panel shows as a readback. The table panel holds
 * a view container and sends each paging key to the downlink or uplink channel-result grid, chosen
 * from the "Radio Device" parameter at the moment of the click. The X-scale panel rebinds its
 * inherited keys to parameter names passed in as constructor arguments.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.MultiTrace;
using Agilent.SA.Graph.MultiTrace.Graphs;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Measurements.WcdmaRho.ChannelResultTable;

using Agilent.SA.Measurements.CdmaLib;
using Agilent.SA.Instrument.Shared;
using SourceGrid;
using Keysight.NativeMemory.Arrays;
using Agilent.SA.FrequencyData;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// Main view-settings panel. Its I/Q Polar key branches to VecConstlnPanelInfo and shows the
    /// current "VecAndConstln" choice as its readback text.
    /// </summary>
    class ViewSettingsPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_fortyfiveDegRot = null;
        private IActiveFunctionSoftKeyInfo m_ChipOffset = null;
        private IActiveFunctionSoftKeyInfo m_IqChips = null;
        private IRotarySoftKeyInfo m_FullVector = null;
        private IOneOfNBranchSoftKeyInfo m_IqPolarVecConstln = null;
        private IRotarySoftKeyInfo m_keyTimeOffsetUnit = null;
        /// <summary>
        /// Shared "VecAndConstln" parameter; the same name is also looked up by
        /// VecConstlnPanelInfo. It stays null if the dictionary lookup finds nothing, and then no
        /// value-changed handler is registered.
        /// </summary>
        private IEnumParameter _vectConstln = null;
        public ViewSettingsPanelInfo(IDataDictionary data)
            : base(data)
        {
            _vectConstln = data.SafeGet<IEnumParameter>("VecAndConstln");
            // AddKeys must run before the handlers below are attached, because OnVecConstlnChanged
            // writes to m_IqPolarVecConstln, which AddKeys creates.
            AddKeys();
            if (_vectConstln != null)
            {
                // Refreshes the readback after every change of the parameter, so the key text also
                // follows changes made while the panel is already shown.
                AddEventInfo(_vectConstln, OnVecConstlnChanged, "AfterValueChanged", true);
            }
            this.ActiveContext = new EventHandler((object sender, EventArgs e) =>
            {//always synchronize button text when panel popup
                OnVecConstlnChanged(sender, e);
            });
        }

        /// <summary>
        /// Maps the parameter value to the readback text with three separate checks. For example, a
        /// value of VecConstlnEnum.Vector sets "Vector". A value matching none of the three leaves
        /// the previous text, which starts as "".
        /// </summary>
        private void OnVecConstlnChanged(object sender, EventArgs e)
        {
            if ((VecConstlnEnum)_vectConstln.Value == VecConstlnEnum.Constln)
                this.m_IqPolarVecConstln.Readback1 = "Constellation";
            if ((VecConstlnEnum)_vectConstln.Value == VecConstlnEnum.Vector)
                this.m_IqPolarVecConstln.Readback1 = "Vector";
            if ((VecConstlnEnum)_vectConstln.Value == VecConstlnEnum.VecAndConstln)
                this.m_IqPolarVecConstln.Readback1 = "Vec && Constln";
        }

        /// <summary>
        /// Creates the keys in display order and binds each one to its dictionary parameter by
        /// name. The blank key keeps a gap between the I/Q Chips key and the rotation key.
        /// </summary>
        private void AddKeys()
        {
            Title = "View Settings";
            Name = "_viewSettings";

            m_IqPolarVecConstln = SoftKeyInfoFactory.CreateInstance(m_IqPolarVecConstln);
            m_IqPolarVecConstln.Name = "m_IqPolarVecConstln";
            m_IqPolarVecConstln.ButtonStyle = OneOfNBranchStyle.BinarySecondPressed;
            m_IqPolarVecConstln.LabelText1 = "I/Q Polar";
            m_IqPolarVecConstln.LabelText2 = "Vec/Constln";
            m_IqPolarVecConstln.Readback1 = "";
            // Pressing this key opens a VecConstlnPanelInfo. That panel updates the shared
            // parameter, and the AfterValueChanged handler then refreshes this key's readback.
            m_IqPolarVecConstln.BranchContext = new SoftPanelActivationInfo(typeof(VecConstlnPanelInfo));
            this.Add(m_IqPolarVecConstln);
            
            m_ChipOffset = AddActiveFunctionKey("m_ChipOffset", ActiveFunctionStyle.OneEntry, "Chip Offset");
            m_ChipOffset.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("ChipOffset");

            m_IqChips = AddActiveFunctionKey("m_IqChips", ActiveFunctionStyle.OneEntry, "I/Q Chips");
            m_IqChips.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("IqChips");

            AddBlankKey();

            m_fortyfiveDegRot = SoftKeyInfoFactory.CreateInstance(m_fortyfiveDegRot);
            m_fortyfiveDegRot.Name = "m_fortyfiveDegRot";
            m_fortyfiveDegRot.ButtonStyle = RotaryStyle.OneInputTwoStates;
            m_fortyfiveDegRot.LabelText1 = "+45° Rotation";
            // The On and Off elements are shown for the boolean "45DegRot" parameter bound just
            // below.
            m_fortyfiveDegRot.AddElement("On", "Off");
            m_fortyfiveDegRot.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("45DegRot");
            this.Add(m_fortyfiveDegRot);

            m_FullVector= SoftKeyInfoFactory.CreateInstance(m_FullVector);
            m_FullVector.Name = "m_FullVector";
            m_FullVector.ButtonStyle = RotaryStyle.TwoInputsNoState;
            m_FullVector.LabelText1 = "Full Vector";
            m_FullVector.LabelText2 = "(Background)";
            m_FullVector.AddElement("On", "Off");
            m_FullVector.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FullVector");
            this.Add(m_FullVector);

            m_keyTimeOffsetUnit = SoftKeyInfoFactory.CreateInstance(m_keyTimeOffsetUnit);
            m_keyTimeOffsetUnit.Name = "m_keyTimeOffsetUnit";
            m_keyTimeOffsetUnit.ButtonStyle = RotaryStyle.TwoInputsNoState;
            m_keyTimeOffsetUnit.LabelText1 = "Time Offset";
            m_keyTimeOffsetUnit.LabelText2 = "Unit";
            // Each label is paired with a TimeOffsetUnit value, so the bound "Time Offset Unit"
            // enum parameter moves between Chip and Second.
            m_keyTimeOffsetUnit.AddElement("Chip", TimeOffsetUnit.Chip);
            m_keyTimeOffsetUnit.AddElement("Second", TimeOffsetUnit.Second);
            m_keyTimeOffsetUnit.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Time Offset Unit");
            this.Add(m_keyTimeOffsetUnit);
            HelpContext = 17178;
            m_IqPolarVecConstln.HelpContext = 17046;
            m_ChipOffset.HelpContext = 17047;
            m_IqChips.HelpContext = 17048;
            m_fortyfiveDegRot.HelpContext = 17050;
            m_FullVector.HelpContext = 17051;
            m_keyTimeOffsetUnit.HelpContext = 17052;
        }

        /// <summary>
        /// Creates an active-function key, sets only the texts that the chosen style uses, adds it
        /// to this panel and returns it so the caller can bind a parameter. For example, OneEntry
        /// with "Chip Offset" matches no case, so only Name, ButtonStyle and LabelText1 are set.
        /// Optional arguments that the style does not use are ignored.
        /// </summary>
        private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name
            , ActiveFunctionStyle style
            , string label1
            , string label2 = null
            , string supplemental = null
            , string binaryleft = null
            , string binaryright = null
            )
        {
            IActiveFunctionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = style;
            key.LabelText1 = label1;

            switch (style)
            {
                case ActiveFunctionStyle.BinaryLeftRight:
                case ActiveFunctionStyle.BinaryUpDown:
                case ActiveFunctionStyle.TriPosition:
                    key.BinaryLeftText = binaryleft;
                    key.BinaryRightText = binaryright;
                    break;

                case ActiveFunctionStyle.TwoEntries:
                    key.LabelText2 = label2;
                    break;

                case ActiveFunctionStyle.TwoLinesAndOneEntry:
                    key.SupplementalText = supplemental;
                    break;
            }

            Add(key);
            return key;
        }
    }

    /// <summary>
    /// Sub-panel with three keys that select one display mode. The keys are grouped so that one
    /// value of the "VecAndConstln" parameter belongs to each key.
    /// </summary>
    class VecConstlnPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Vector = null;
        private IOneOfNSelectionSoftKeyInfo m_VecAndConstln = null;
        private IOneOfNSelectionSoftKeyInfo m_Constln = null;
        private IEnumParameter _vectConstln = null;

        public VecConstlnPanelInfo(IDataDictionary data)
            : base(data)
        {
            _vectConstln = data.SafeGet<IEnumParameter>("VecAndConstln");
            AddKeys();
        }
        private void AddKeys()
        {
            Title = "Vec/Constln";
            Name = "_vectConstln";
            HelpContext = 17046;

            //  m_VecAndConstln
            m_VecAndConstln = SoftKeyInfoFactory.CreateInstance(m_VecAndConstln);
            m_VecAndConstln.Name = "m_VecAndConstln";
            m_VecAndConstln.ButtonStyle = ImmediateActionStyle.TwoInputs;
            m_VecAndConstln.LabelText1 = "Vector &&";
            m_VecAndConstln.LabelText2 = "Constellation";
            // Each of the three keys runs only Previous() on click. The selected value itself
            // comes from the one-of-N binding set up at the end of AddKeys.
            m_VecAndConstln.Click = new EventHandler((object sender, EventArgs e) =>
            {
                Previous();
            }
            );
            m_VecAndConstln.HelpContext = 17046;
            Add(m_VecAndConstln);

            //  m_Vector
            m_Vector = SoftKeyInfoFactory.CreateInstance(m_Vector);
            m_Vector.Name = "m_Vector";
            m_Vector.ButtonStyle = ImmediateActionStyle.OneInput;
            m_Vector.LabelText1 = "Vector";
            m_Vector.Click = new EventHandler((object sender, EventArgs e) =>
            {
                Previous();
            }
            );
            m_Vector.HelpContext = 17046;
            Add(m_Vector);

            //  m_Constln
            m_Constln = SoftKeyInfoFactory.CreateInstance(m_Constln);
            m_Constln.Name = "m_Constln";
            m_Constln.ButtonStyle = ImmediateActionStyle.OneInput;
            m_Constln.LabelText1 = "Constellation";
            m_Constln.Click = new EventHandler((object sender, EventArgs e) =>
            {
                Previous();
            }
            );
            m_Constln.HelpContext = 17046;
            Add(m_Constln);

            // Each key's ButtonData is the enum value it stands for. These values and the
            // parameter binding are set only when the parameter was found, so without it the group
            // still exists but is tied to no parameter.
            if (_vectConstln != null)
            {
                m_VecAndConstln.ButtonData = VecConstlnEnum.VecAndConstln;
                m_Vector.ButtonData = VecConstlnEnum.Vector;
                m_Constln.ButtonData = VecConstlnEnum.Constln;
            }
            // Groups the three keys in display order into one one-of-N selection list and
            // registers it with the panel.
            OneOfNInfoList ooninfolst =
                new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_VecAndConstln, m_Vector, m_Constln });
            if (_vectConstln != null)
            {
                ooninfolst.BindParameter = _vectConstln;
            }
            OneOfNInfoListCollection.Add(ooninfolst);
        }
    }

    /// <summary>
    /// Paging panel for the channel-result table. The keys hold no grid of their own and look up
    /// the target control on every click.
    /// </summary>
    class ViewSettingsTablePanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_keyPrevPage;
        private IImmediateActionSoftKeyInfo m_keyNextPage;
        private IImmediateActionSoftKeyInfo m_keyScrollUp;
        private IImmediateActionSoftKeyInfo m_keyScrollDown;
        private IImmediateActionSoftKeyInfo m_keyFirstPage;
        private IImmediateActionSoftKeyInfo m_keyLastPage;
        /// <summary>
        /// View that provides both the downlink and the uplink channel-result controls.
        /// </summary>
        RhoWcdmaViewContainer _theMeasView;

        public ViewSettingsTablePanelInfo(IDataDictionary data, RhoWcdmaViewContainer view)
            : base(data, data, view)
        {
            _theMeasView = view;
            AddKeys();
        }

        private void AddKeys()
        {
            Title = "View Settings";
            Name = "_viewsettings";
            HelpContext = 17183;
            // Each click handler looks up the active control at the moment of the press, so
            // changing "Radio Device" between presses sends the next key to the other grid. A null
            // control makes the press do nothing. Every grid call passes -1.
            m_keyPrevPage = AddImmediateActionKey("m_keyPrevPage", "Prev Page");
            m_keyPrevPage.Click = new EventHandler((object sender, EventArgs e) =>
            {
                IActiveChannelResultControl activeCntrl = GetActiveChannelResultControl();
                if (activeCntrl != null)
                  activeCntrl.ActiveChDataGrid.OnPageScrollUp(-1);

            });

            m_keyNextPage = AddImmediateActionKey("m_keyNextPage", "Next Page");
            m_keyNextPage.Click = new EventHandler((object sender, EventArgs e) =>
            {
                IActiveChannelResultControl activeCntrl = GetActiveChannelResultControl();
                if (activeCntrl != null)
                    activeCntrl.ActiveChDataGrid.OnPageScrollDown(-1);
            });

            m_keyScrollUp = AddImmediateActionKey("m_keyScrollUp", "Scroll Up");
            m_keyScrollUp.Click = new EventHandler((object sender, EventArgs e) =>
            {
                IActiveChannelResultControl activeCntrl = GetActiveChannelResultControl();
                if (activeCntrl != null)
                    activeCntrl.ActiveChDataGrid.OnPageScrollUp(-1);
            });

            m_keyScrollDown = AddImmediateActionKey("m_keyScrollDown", "Scroll Down");
            m_keyScrollDown.Click = new EventHandler((object sender, EventArgs e) =>
            {
                IActiveChannelResultControl activeCntrl = GetActiveChannelResultControl();
                if (activeCntrl != null)
                    activeCntrl.ActiveChDataGrid.OnPageScrollDown(-1);
            });

            m_keyFirstPage = AddImmediateActionKey("m_keyFirstPage", "First Page");
            m_keyFirstPage.Click = new EventHandler((object sender, EventArgs e) =>
            {
                IActiveChannelResultControl activeCntrl = GetActiveChannelResultControl();
                if (activeCntrl != null)
                    activeCntrl.ActiveChDataGrid.OnFirstPage(-1);
            });

            m_keyLastPage = AddImmediateActionKey("m_keyLastPage", "Last Page");
            m_keyLastPage.Click = new EventHandler((object sender, EventArgs e) =>
            {
                IActiveChannelResultControl activeCntrl = GetActiveChannelResultControl();
                if (activeCntrl != null)
                    activeCntrl.ActiveChDataGrid.OnLastPage(-1);
            });
            
            // Tags each key with its PagingType. The click handlers above do not read these
            // values.
            m_keyPrevPage.ButtonData = PagingType.PrevPage;
            m_keyNextPage.ButtonData = PagingType.NextPage;
            m_keyScrollUp.ButtonData = PagingType.ScrollUp;
            m_keyScrollDown.ButtonData = PagingType.ScrollDown;
            m_keyFirstPage.ButtonData = PagingType.FirstPage;
            m_keyLastPage.ButtonData = PagingType.LastPage;
        }

        /// <summary>
        /// Creates a one-input immediate-action key with a single label line, adds it to the panel
        /// and returns it so a Click handler can be attached.
        /// </summary>
        private IImmediateActionSoftKeyInfo AddImmediateActionKey(string name, string label)
        {
            IImmediateActionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.OneInput;
            key.LabelText1 = label;
            Add(key);
            return key;
        }

        private bool IsBase()
        {
            // The direct casts throw an InvalidCastException if the "Radio Device" entry is not an
            // enum parameter of RadioDevice.
            IEnumParameter<RadioDevice> deviceparam = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
            return ((IParameter<RadioDevice>)deviceparam).Value.Equals(RadioDevice.Base);
        }

        /// <summary>
        /// Returns the downlink control when the device is Base and the uplink control for any
        /// other RadioDevice value. Both controls are read from the view before the choice, and
        /// either one may be null.
        /// </summary>
        private IActiveChannelResultControl GetActiveChannelResultControl()
        {
            bool isBase = IsBase();
            ActiveChannelResultControlDL dlActiveCntrl = _theMeasView.ActiveChannelResultControl;
            ActiveChannelResultControlUL ulActivecntrl = _theMeasView.ActiveChannelResultControlUplink;
            if (isBase)
                return dlActiveCntrl;
            else
            return ulActivecntrl;
        }
    }

    /// <summary>
    /// X-scale panel that sets help contexts on the inherited keys and can rebind them to
    /// caller-named parameters.
    /// </summary>
    class RhoXScalePanelInfo : XScalePanelInfo
    {
        public RhoXScalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            HelpContext = 17123;
            _scalePerDiv.HelpContext = 17125;
            _refValue.HelpContext = 17124;
            _refPosition.HelpContext = 17126;
            _autoScaling.HelpContext = 17127;

            // Rebinding happens only with exactly four arguments, in this order: scale per
            // division, reference value, reference position, auto scaling. With null or any other
            // count, the keys keep the bindings set up by the base class. An argument that is not
            // a string becomes a null name after the "as" cast.
            if (args != null && args.Length == 4)
            {
                _scalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>(args[0] as string);
                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(args[1] as string);
                _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>(args[2] as string);
                _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>(args[3] as string);
            }
        }
        /// <summary>
        /// Replaces the base reference-position key with a rotary key whose three elements map to
        /// WcdmaEnums.XRefPosition Left, Center and Right. UserEnabled is false, while Enabled and
        /// Visible are true.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.OneInputTwoStates;
            _refPosition.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = AppCommon.SoftKeyStates.None;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement(Application.ResourceCatalog.SoftpanelResources.Left, WcdmaEnums.XRefPosition.Left);
            _refPosition.AddElement(Application.ResourceCatalog.SoftpanelResources.Center, WcdmaEnums.XRefPosition.Center);
            _refPosition.AddElement(Application.ResourceCatalog.SoftpanelResources.Right, WcdmaEnums.XRefPosition.Right);
        }
    }
}
