/*
 * Shows a soft panel of three mutually exclusive keys that set the DisplayScanTable enum parameter
 * to Manual5, Manual10 or None. Each key's click handler writes its value into that parameter, and
 * the one-of-N list binds the same parameter through each key's ButtonData. An AfterValueChanged
 * subscription runs UpdateDisplayScanTable so exactly one key shows Yes. All three keys branch to
 * ReturnToPrevious after a selection.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class DisplayScanTablePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The keys are kept as fields so UpdateDisplayScanTable can change their states after
        /// construction.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _Range1_5;
        private IOneOfNSelectionSoftKeyInfo _Range6_10;
        private IOneOfNSelectionSoftKeyInfo _Off;

        public DisplayScanTablePanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.DisplayScanTableTitle;
            Name = ToString();

            HelpContext = 33004;

            _Range1_5 = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, SoftpanelResources.Range1_5);
            // ButtonData is the enum value the one-of-N list matches against the bound parameter;
            // it is the same value OnRange1_5_Click writes, so the lit key and the stored value
            // line up.
            _Range1_5.ButtonData = DisplayScanTable.Manual5;
            _Range1_5.UserEnabled = true;
			_Range1_5.BranchContext = ReturnToPrevious;
            _Range1_5.Click = OnRange1_5_Click;


            _Range6_10 = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, SoftpanelResources.Range6_10);
            _Range6_10.ButtonData = DisplayScanTable.Manual10;
            _Range6_10.UserEnabled = true;
			_Range6_10.BranchContext = ReturnToPrevious;
            _Range6_10.Click = OnRange6_10_Click;

            
            _Off = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, SoftpanelResources.Range_Off);
            _Off.ButtonData = DisplayScanTable.None;
			_Off.BranchContext = ReturnToPrevious;
			_Off.UserEnabled = true;
            _Off.Click = OnOff_Click;

            // Bind the parameters to the property controlled by the soft keys.
            OneOfNInfoList OneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _Range1_5, _Range6_10, _Off });
            // The key list and the AfterValueChanged subscription below both use this
            // DisplayScanTable entry, so selecting a key and refreshing the keys track one
            // parameter.
            IEnumParameter parameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);

            OneOfNList.BindParameter = parameter;
            OneOfNInfoListCollection.Add(OneOfNList); // OneOfNInfoListCollection is defined within parent class

            // Event for updating the panel when the underlying value changes
            AddEventInfo(_dataDictionary[NameStrings.DisplayScanTable], UpdateDisplayScanTable, "AfterValueChanged", true);
        }

        /// <summary>
        /// Maps the current value to key states: Manual5 lights the first key, Manual10 the second,
        /// and any other value, None included, lights Off. After each call exactly one key shows
        /// Yes.
        /// </summary>
        private void UpdateDisplayScanTable(object sender, EventArgs e)
        {
            IEnumParameter scanTable = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);
            if ((DisplayScanTable)scanTable.Value == DisplayScanTable.Manual5 )
            {
                _Range1_5.KeyState = SoftKeyStates.Yes;
                _Range6_10.KeyState = SoftKeyStates.Off;
                _Off.KeyState = SoftKeyStates.Off;
            }
            else if ((DisplayScanTable)scanTable.Value == DisplayScanTable.Manual10)
            {
                _Range1_5.KeyState = SoftKeyStates.Off;
                _Range6_10.KeyState = SoftKeyStates.Yes;
                _Off.KeyState = SoftKeyStates.Off;
            }
            else
            {
                _Range1_5.KeyState = SoftKeyStates.Off;
                _Range6_10.KeyState = SoftKeyStates.Off;
                _Off.KeyState = SoftKeyStates.Yes;
            }
        }

        /// <summary>
        /// The click only writes the parameter; highlighting is left to UpdateDisplayScanTable,
        /// which runs through the AfterValueChanged subscription when the value changes.
        /// </summary>
        private void OnRange1_5_Click(object sender, EventArgs e)
        {
            // Select and update Manual5
            IEnumParameter scanTable = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);
            scanTable.Value = DisplayScanTable.Manual5;
        }

        private void OnRange6_10_Click(object sender, EventArgs e)
        {
            // Select and update Manual10
            IEnumParameter scanTable = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);
            scanTable.Value = DisplayScanTable.Manual10;
        }

        /// <summary>
        /// Off maps to DisplayScanTable.None, which UpdateDisplayScanTable shows through its final
        /// else branch.
        /// </summary>
        private void OnOff_Click(object sender, EventArgs e)
        {
            // Select and update None
            IEnumParameter scanTable = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);
            scanTable.Value = DisplayScanTable.None;
        }
    }
}
