/*
 * Builds the list panel used to choose one Basic PSD offset, with one key per member of the
 * offset-selection enum parameter, labelled Offset A, Offset B and onward. The keys form a single
 * selection group bound to that parameter. Each key returns to the previous panel when pressed.
 */
using System;


using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicPSDOffsetPanelInfo : SoftPanelInfo
    {
        private readonly IOneOfNSelectionSoftKeyInfo[] _keys;
        private int _helpContext;

        public BasicPSDOffsetPanelInfo(IDataDictionary dic, int help, string selectedOffsetKeyName)
            : base(dic, dic, help, selectedOffsetKeyName)
        {
            _helpContext = help;
            Keysight.SA.Data.IEnumParameter param = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic PSD Offset Selection");
            
            // The key count follows the enum's member count, falling back to 6 when the parameter
            // is not found.
            int size = (param != null ? param.Members.Count : 6);
            
            _keys = new IOneOfNSelectionSoftKeyInfo[size];
            
            InitializePanel((param.Value.GetType()));

            OneOfNInfoList oneOfNList = new OneOfNInfoList(_keys);
            oneOfNList.BindParameter = param;
            OneOfNInfoListCollection.Add(oneOfNList);
        }

        private void InitializePanel(Type enumType)
        {
            for (int i = 0; i < _keys.Length; i++)
            {
                _keys[i] = SoftKeyInfoFactory.CreateInstance(_keys[i]);
                _keys[i].ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
                // Letters come from 'A' + i, so key 0 reads "Offset A" and key 5 reads "Offset F".
                _keys[i].SetMultilineLabels(SoftpanelResources.Offset + @" " + ((char)('A' + i)).ToString());
                _keys[i].BranchContext = ReturnToPrevious;
                // Key i carries the enum value whose underlying number is i, so key 2 selects
                // value 2. The mapping lines up only while the members are numbered 0, 1, 2 and so
                // on.
                _keys[i].ButtonData = Enum.ToObject(enumType, i);
                _keys[i].Enabled = true;
                _keys[i].KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
                _keys[i].Name = @"Offset " + ((char)('A' + i)).ToString();
                _keys[i].HelpContext = _helpContext;
            }

            foreach (IOneOfNSelectionSoftKeyInfo key in _keys)
            {
                Add(key);
            }

            Title = SoftpanelResources.SelectOffsetTitle;
            Name = "Select Offset";
            HelpContext = _helpContext;
        }
    }
}
