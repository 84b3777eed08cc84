/*
 * Builds the Export Data panel. A one-of-N pair chooses between the base's parameter set key and a
 * Meas Results key, and Save As exports the chosen kind through the save/recall service. The
 * choice lives in an enum parameter local to the panel, not in the data dictionary, and it starts
 * as ParameterSet. A Save As press is passed to the parent control's thread, where the export runs
 * and the panel then steps back with Previous.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.HelpContextHelper;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Msr;
using Agilent.SA.GraphCommon;
using Agilent.SA.Resources;
using Agilent.SA.Serialize;

namespace Agilent.SA.Measurements
{
    public class MsrExportDataPanelInfo : MsrImportExportDataPanelInfoBase
    {
        #region Private Properties

        private enum DataType
        {
            ParameterSet,
            MeasResults
        }

        private IOneOfNSelectionSoftKeyInfo _measResultsKey;
        private IImmediateActionSoftKeyInfo _saveAsKey;
        private IEnumParameter _selectionParameter;
        private IMsrFormatParameterSetSerializer _formatParameterSetSerializer;

        protected IApplication _app;

        #endregion

        /// <summary>
        /// Parameter Set (the base's branch key) or Meas Results, chosen on the selection
        /// parameter, and Save As, which exports the choice.
        /// </summary>
        public MsrExportDataPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            AddParamSetKey(HelpContext);
            // Each key's ButtonData holds the DataType it stands for, and the OneOfNInfoList below
            // binds both keys to _selectionParameter.
            ParamSetKey.ButtonData = DataType.ParameterSet;
            _measResultsKey = SoftKeyInfoFactory.CreateInstance(_measResultsKey);
            _measResultsKey.LabelText1 = "Meas Results";
            _measResultsKey.ButtonData = DataType.MeasResults;
            Add(_measResultsKey);
            _selectionParameter = new EnumParameter<DataType>(false, null) { Value = DataType.ParameterSet };
            OneOfNInfoListCollection.Add(new OneOfNInfoList(ParamSetKey, _measResultsKey) { BindParameter = _selectionParameter });
            _saveAsKey = SoftKeyInfoFactory.CreateInstance(_saveAsKey);
            _saveAsKey.LabelText1 = "Save As...";
            _saveAsKey.Click += OnSaveClick;
            Add(_saveAsKey);
            _formatParameterSetSerializer = InstrumentServiceProvider.GetService<IMsrFormatParameterSetSerializer>();
            Title = "Export Data";
        }

        #region Event Handlers

        // ---------------------- Save As Key Handluing ---------------------

        private void OnSaveClick(object sender, EventArgs e)
        {
            System.Windows.Forms.MethodInvoker delegateMethod = SaveClicked;
            // Must be invoked on the form's thread
            ControlsHelper.SafeBeginInvoke(ParentControl, delegateMethod);
        }

        private void SaveClicked()
        {
            // When AppHelpProvider.State is set, the press exports nothing and the panel does not
            // step back.
            if (AppHelpProvider.State)
                return;

            ISaveRecallService svc = InstrumentServiceProvider.GetService<ISaveRecallService>();

            if (_selectionParameter != null)
            {
                DataType type = (DataType)_selectionParameter.Value;

                switch (type)
                {
                    case DataType.ParameterSet:
                        // The radio format and parameter set are split out of the parameter set
                        // selection. The serializer is set to that format before the state file is
                        // exported, with the set number passed to ExportAsDataToFile.
                        MsrRadioFormatAndPSet rfps = GetParameterSetSelection(_dataDictionary);
                        MsrRadioFormat rf = MsrUtils.GetRadioFormat(rfps);
                        int pset = (int)MsrUtils.GetParamSet(rfps);
                        _formatParameterSetSerializer.SetConfiguration(rf, false);
                        svc.ExportAsDataToFile(DataContainerType.MeasurementStateFile, pset);
                        break;
                    case DataType.MeasResults:
                        // The results export passes 0 where the parameter set path passes the set
                        // number.
                        svc.ExportAsDataToFile(DataContainerType.MeasurementResultsFile, 0);
                        break;
                }
            }

            // Previous is reached after either export, and also when the selection parameter is
            // null.
            Previous();
        }

        #endregion

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            // Detaching Click stops the Save As key from calling back into a disposed panel.
            if (disposing)
                if (_saveAsKey != null)
                    _saveAsKey.Click -= OnSaveClick;

            base.Dispose(disposing);
        }
        #endregion

    }
}
