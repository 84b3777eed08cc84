/*
 * Builds the Import Data panel. It offers a one-of-N choice between a parameter set (the base
 * class's branch key) and a mask. The Open key performs the import for whichever is selected, then
 * returns to the previous panel. A parameter-set import reads the shared
 * radio-format/parameter-set selection from the data dictionary and configures the format
 * serializer before the save/recall service reads the file.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Msr;

namespace Agilent.SA.Measurements
{
    public class MsrImportDataPanelInfo : MsrImportExportDataPanelInfoBase
    {
        private IOneOfNSelectionSoftKeyInfo _maskKey;
        private IImmediateActionSoftKeyInfo _openKey;
        /// <summary>
        /// This is local to the panel instance and is never added to the data dictionary, so each
        /// new panel starts with Parameter Set selected.
        /// </summary>
        private IEnumParameter _selectionParameter;
        private IMsrFormatParameterSetSerializer _formatParameterSetSerializer;

        /// <summary>
        /// Parameter Set (the base's branch key) or Mask, chosen on the selection parameter, and
        /// Open, which imports the choice.
        /// </summary>
        public MsrImportDataPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The base class creates ParamSetKey, so it must exist before it gets ButtonData and
            // is placed in the one-of-N list.
            AddParamSetKey(HelpContext);
            ParamSetKey.ButtonData = DataType.ParameterSet;
            _maskKey = SoftKeyInfoFactory.CreateInstance(_maskKey);
            _maskKey.LabelText1 = "Mask";
            _maskKey.ButtonData = DataType.Mask;
            Add(_maskKey);
            _selectionParameter = new EnumParameter<DataType>(false, null) { Value = DataType.ParameterSet };
            // Both keys carry a DataType as ButtonData. Selecting either one writes that value
            // into _selectionParameter, which OnOpenClick reads.
            OneOfNInfoListCollection.Add(new OneOfNInfoList(ParamSetKey, _maskKey) { BindParameter = _selectionParameter });
            _openKey = SoftKeyInfoFactory.CreateInstance(_openKey);
            _openKey.LabelText1 = "Open...";
            _openKey.Click += OnOpenClick;
            Add(_openKey);
            _formatParameterSetSerializer = InstrumentServiceProvider.GetService<IMsrFormatParameterSetSerializer>();
            Title = "Import Data";
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            // When AppHelpProvider.State is true, the click does not import and does not leave the
            // panel.
            if (AppHelpProvider.State)
            {
                return;
            }

            var saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            var data = (DataType)_selectionParameter.Value;

            switch (data)
            {
                case DataType.ParameterSet:
                    //Read from the currently active radio format and parameter set
                    var parameterSetSelection = GetParameterSetSelection(_dataDictionary);
                    var selectedFormat = parameterSetSelection.GetRadioFormat();
                    var selectedParamSet = (int)parameterSetSelection.GetParamSet();

                    // The serializer is configured with the selected format before the import
                    // call.
                    _formatParameterSetSerializer.SetConfiguration(selectedFormat, true);
                    saveRecallService.ImportDataFromFile(DataContainerType.None, selectedParamSet);
                    break;
                case DataType.Mask:
                    // A mask import ignores the parameter-set selection.
                    saveRecallService.RecallPresetMaskFile("masks"); // Use PreSetMasks
                    break;
            }

            // Runs after either branch, and also when the value matches neither case.
            Previous();
        }

        private enum DataType
        {
            ParameterSet,
            Mask
        }
    }
}
