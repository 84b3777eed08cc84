/*
 * Extends the base view/display panel with occupied-bandwidth keys. A Results key and a Boundaries
 * key form a one-of-N group bound to the "OBW View" enum, and the Boundaries key also branches to
 * ObwBoundariesPanelInfo. After a blank slot comes an On/Off toggle bound to the "x dB Boundaries"
 * boolean. A handler on the "Boundary Frequency" parameter rewrites the Boundaries key's
 * supplemental text to show whether boundaries are absolute or offset frequencies.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class ObwViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _obwResultButton;
        private IOneOfNSelectionBranchSoftKeyInfo _obwBoundariesButton;
        private OneOfNInfoList _viewSelectionKeyList;
        private IRotarySoftKeyInfo _xdBBwBoundaries;

        public ObwViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The help context is set after the base constructor, so it replaces any value the
            // base assigned.
            HelpContext = 6548;
        }

        protected override void InitializePanel()
        {
            // The base panel initializes first, so the keys below are added after whatever the
            // base adds.
            base.InitializePanel();

            _obwResultButton = SoftKeyInfoFactory.CreateInstance(_obwResultButton);
            _obwBoundariesButton = SoftKeyInfoFactory.CreateInstance(_obwBoundariesButton);
            _xdBBwBoundaries = SoftKeyInfoFactory.CreateInstance(_xdBBwBoundaries);
            // Fetched here only to register the change handler at the end; the handler reads the
            // parameter again itself.
            IEnumParameter boundaryFrequency = _dataDictionary.SafeGet<IEnumParameter>("Boundary Frequency");

            _obwResultButton.Name = "_obwResultButton";
            ((IImmediateActionSoftKeyInfo)_obwResultButton).ButtonStyle = ImmediateActionStyle.Immediate;
            _obwResultButton.SetMultilineLabels(SoftpanelResources.ObwResults);
            ((IOneOfNSelectionInfo)_obwResultButton).ButtonData = ObwView.Results;
            _obwResultButton.HelpContext = 6567;

            _obwBoundariesButton.Name = "_obwBoundariesButton";
            _obwBoundariesButton.SetMultilineLabels(SoftpanelResources.ObwBoundaries);
            ((IBranchSoftKeyInfo)_obwBoundariesButton).ButtonStyle = BranchStyle.OneOfNSelection;
            ((IOneOfNSelectionInfo)_obwBoundariesButton).ButtonData = ObwView.Boundaries;
            ((IBranchInfo)_obwBoundariesButton).BranchContext = new SoftPanelActivationInfo(typeof(ObwBoundariesPanelInfo));
            _obwBoundariesButton.HelpContext = 6567;

            _xdBBwBoundaries.ButtonStyle = RotaryStyle.Toggle;
            _xdBBwBoundaries.SetMultilineLabels(SoftpanelResources.xdBBWBoundaries);
            _xdBBwBoundaries.Enabled = true;
            _xdBBwBoundaries.KeyState = SoftKeyStates.Normal;
            _xdBBwBoundaries.Name = "_xdBBwBoundaries";
            _xdBBwBoundaries.UserEnabled = false;
            _xdBBwBoundaries.Visible = true;
            // On writes true and Off writes false to the bound boolean parameter.
            _xdBBwBoundaries.AddElement(SoftpanelResources.On, true);
            _xdBBwBoundaries.AddElement(SoftpanelResources.Off, false);
            _xdBBwBoundaries.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("x dB Boundaries");
            _xdBBwBoundaries.HelpContext = 6570;

            Add(_obwResultButton);
            Add(_obwBoundariesButton);
            // The blank key leaves a gap between the two view-selection keys and the boundaries
            // toggle.
            AddBlankKey();
            Add(_xdBBwBoundaries);

            _viewSelectionKeyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _obwResultButton, _obwBoundariesButton });
            _viewSelectionKeyList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("OBW View");
            OneOfNInfoListCollection.Add(_viewSelectionKeyList);

            // Registered last, after every key exists, because the handler writes to
            // _obwBoundariesButton.
            AddEventInfo(boundaryFrequency, new EventHandler(OnBoundaryFrequencyTypeChanged), "AfterValueChanged", true);
        }

        private void OnBoundaryFrequencyTypeChanged(object sender, EventArgs ea)
        {
            IEnumParameter boundaryFrequency = _dataDictionary.SafeGet<IEnumParameter>("Boundary Frequency");
            string text = string.Empty;
            // Only Absolute gets the absolute label; every other BoundaryFrequencyType value falls
            // to the default branch and is shown as an offset. Either way, the text is the Freq
            // resource and the chosen resource joined by a colon inside square brackets.
            switch ((BoundaryFrequencyType)boundaryFrequency.Value)
            {
                case BoundaryFrequencyType.Absolute:
                    text = "[" + SoftpanelResources.Freq + ":" + SoftpanelResources.Absolute + "]";
                    break;
                default:
                    text = "[" + SoftpanelResources.Freq + ":" + SoftpanelResources.Offset + "]";
                    break;
            }
            ((IBranchSoftKeyInfo)_obwBoundariesButton).SupplementalText = text;
        }
    }
}
