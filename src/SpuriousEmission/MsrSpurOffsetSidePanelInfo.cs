/*
 * Offers a two-key choice of offset side, negative or positive, for the selected spurious emission
 * range. Each key carries an OffsetSide value as button data and uses ReturnToPrevious as its
 * branch target. The two keys are grouped in a OneOfNInfoList whose bound parameter is the
 * selected range's element of the offset side array. The range index is read only once, in the
 * constructor, so the panel binds to whichever range was selected when it was created.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.TriggerLibrary;
using Agilent.SA.FrameworkCommon.AppControl;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// SoftPanel for the Spur Meas Offset Side.
    /// </summary>
    public class MsrSpurOffsetSidePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _negativeKey;
        IOneOfNSelectionSoftKeyInfo _positiveKey;

        public MsrSpurOffsetSidePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            _negativeKey = SoftKeyInfoFactory.CreateInstance(_negativeKey);
            _positiveKey = SoftKeyInfoFactory.CreateInstance(_positiveKey);

            // ButtonData holds the OffsetSide value this key represents within the one-of-N group
            // built below.
            _negativeKey.ButtonData = OffsetSide.Negative;
            _negativeKey.ButtonStyle = ImmediateActionStyle.ActiveGreen;
            _negativeKey.BranchContext = ReturnToPrevious;
            _negativeKey.Enabled = true;
            _negativeKey.KeyState = SoftKeyStates.Normal;
            _negativeKey.LabelText1 = "Negative";  // String Resource
            _negativeKey.SupplementalText = "(From Op. Band";   // String Resource
            _negativeKey.SupplementalText2 = "Start Edge)";   // String Resource
            _negativeKey.UserEnabled = true;
            _negativeKey.Visible = true;
            _negativeKey.HelpContext = 8586;

            _positiveKey.ButtonData = OffsetSide.Positive;
            _positiveKey.ButtonStyle = ImmediateActionStyle.ActiveGreen;
            _positiveKey.BranchContext = ReturnToPrevious;
            _positiveKey.Enabled = true;
            _positiveKey.KeyState = SoftKeyStates.Normal;
            _positiveKey.LabelText1 = "Positive";  // String Resource
            _positiveKey.SupplementalText = "(From Op. Band";   // String Resource
            _positiveKey.SupplementalText2 = "Stop Edge)";   // String Resource
            _positiveKey.UserEnabled = true;
            _positiveKey.Visible = true;
            _positiveKey.HelpContext = 8586;

            Add(_negativeKey);
            Add(_positiveKey);


            OneOfNInfoList list = new OneOfNInfoList(_negativeKey, _positiveKey);
            // Converts the selected range number, which starts at 1, to an array index, so range 1
            // binds element 0 and range 4 binds element 3.
            int rangeIndex = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).Value - 1;
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray")[rangeIndex];
            OneOfNInfoListCollection.Add(list);

            Title = "Offset Side";  // String Resource
            HelpContext = 8586;
        }

    }
}
