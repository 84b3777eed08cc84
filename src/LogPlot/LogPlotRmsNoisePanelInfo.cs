/*
 * Lets the user pick the unit of the integrated RMS noise result for the selected marker: degrees,
 * radians, jitter and, when the AFP option is licensed, dBc. The keys form one OneOfNInfoList
 * bound to the selected marker's element of the RMS noise type array. Each key has
 * ReturnToPrevious as its branch target. The binding is made once, at construction, and this class
 * subscribes to no events, so the panel does not rebind on later marker changes.
 */
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Measurements.PhaseNoiseUtils;

namespace Agilent.SA.Measurements.LogPlot
{
    class LogPlotRmsNoisePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _degreeButton;
        IOneOfNSelectionSoftKeyInfo _radianButton;
        IOneOfNSelectionSoftKeyInfo _jitterButton;
        IOneOfNSelectionSoftKeyInfo _dbcButton;

        OneOfNInfoList _keyList;
        IIntParameter _selectedMarker;

        public LogPlotRmsNoisePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Read once; its value picks the array element bound at the end of AddKeys.
            _selectedMarker = data.SafeGet<IIntParameter>(DataDictionaryConstants.SelectedMarker);
            AddKeys();
        }

        private void AddKeys()
        {
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandAdjustTitle;

            _degreeButton = SoftKeyInfoFactory.CreateInstance(_degreeButton);
            _radianButton = SoftKeyInfoFactory.CreateInstance(_radianButton);
            _jitterButton = SoftKeyInfoFactory.CreateInstance(_jitterButton);
            _dbcButton = SoftKeyInfoFactory.CreateInstance(_dbcButton);

            HelpContext = (int)SoftKeyIDs.RmsIntegratedNoise;

            _jitterButton.HelpContext = (int)SoftKeyIDs.RmsIntegratedNoise;
            _degreeButton.HelpContext = (int)SoftKeyIDs.RmsIntegratedNoise;
            _radianButton.HelpContext = (int)SoftKeyIDs.RmsIntegratedNoise;

            _jitterButton.Name = "_jitterButton";
            _degreeButton.Name = "_degreeButton";
            _radianButton.Name = "_radianButton";

            _degreeButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
            _degreeButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Degree);
            // A unit key branches to ReturnToPrevious after its choice rather than staying on this
            // panel; the radian, jitter and dBc keys do the same.
            _degreeButton.BranchContext = ReturnToPrevious;
            _degreeButton.ButtonData = MarkerRmsNoiseType.Degree;
            Add(_degreeButton);

            _radianButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
            _radianButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Radian);
            _radianButton.BranchContext = ReturnToPrevious;
            _radianButton.ButtonData = MarkerRmsNoiseType.Radian;
            Add(_radianButton);

            _jitterButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
            _jitterButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Jitter);
            _jitterButton.BranchContext = ReturnToPrevious;
            _jitterButton.ButtonData = MarkerRmsNoiseType.Jitter;
            Add(_jitterButton);

            // The dBc key is shown only when the AFP option is licensed.
            if (PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
            {
                _dbcButton.ButtonStyle = ImmediateActionStyle.SmallNoIcon;
                _dbcButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.DbcSsb);
                _dbcButton.BranchContext = ReturnToPrevious;
                _dbcButton.ButtonData = MarkerRmsNoiseType.Dbc;
                Add(_dbcButton);
            }

            // _dbcButton is part of the list whether or not it was added to the panel above.
            _keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                _degreeButton, _radianButton, _jitterButton, _dbcButton});
            // Marker numbers count from 1, so marker 2 binds element 1 of the RMS noise type
            // array.
            _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType)[_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(_keyList);
        }
    }
}
