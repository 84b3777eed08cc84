/*
 * Builds a three-choice soft panel that sets the "TrackingAccuracy" enum parameter from the data
 * dictionary to low, medium or high. The constructor first creates and places the buttons through
 * AddKeys. It then groups them into a one-of-N list bound to that parameter, so a pressed button
 * writes its ButtonData into the parameter and the current value can be shown as selected.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PhaseNoiseCommonStateFactory;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.LogPlot
{
    /// <summary>
    /// Tracking Accuracy panel for Log Plot 
    /// </summary>
    class AccuracyPanelInfo : SoftPanelInfo 
    {
        private IOneOfNSelectionSoftKeyInfo _lowButton;
        private IOneOfNSelectionSoftKeyInfo _mediumButton;
        private IOneOfNSelectionSoftKeyInfo _highButton;
        private OneOfNInfoList _buttonCollection;

        public AccuracyPanelInfo(IDataDictionary data)
            : base(data) 
        {
            AddKeys();
            // The list has to be built after AddKeys, because until then the three button fields
            // are unassigned and the array would hold nulls.
            _buttonCollection = new OneOfNInfoList(
                                    new IOneOfNSelectionInfo[] { _lowButton, _mediumButton, _highButton});
             
            // The list is bound through SafeGet by name, so this panel and any other key bound to
            // "TrackingAccuracy" act on the same parameter.
            _buttonCollection.BindParameter = data.SafeGet<Keysight.SA.Data.IEnumParameter>("TrackingAccuracy");
            OneOfNInfoListCollection.Add(_buttonCollection);

            this.Title = SoftpanelResources.AccuracyTitle;
            this.HelpContext = 18506;
        }

        private void AddKeys()
        {
            // Each field is replaced by the instance the factory returns, and only then are its
            // properties set below.
            this._lowButton = SoftKeyInfoFactory.CreateInstance(this._lowButton);
            this._mediumButton = SoftKeyInfoFactory.CreateInstance(this._mediumButton);
            this._highButton = SoftKeyInfoFactory.CreateInstance(this._highButton);

            // Every button returns to the previous panel after a press, and positions 0, 1 and 2
            // fix the order as low, medium, high.
            _lowButton.BranchContext = ReturnToPrevious;
            _lowButton.ButtonData = TrackingAccuracy.Low;
            _lowButton.ButtonStyle = ImmediateActionStyle.ManyBlankRestLabel;
            _lowButton.SetMultilineLabels(SoftpanelResources.Low);
            _lowButton.Position = 0;

            _mediumButton.BranchContext = ReturnToPrevious;
            _mediumButton.ButtonData = TrackingAccuracy.Medium;
            _mediumButton.ButtonStyle = ImmediateActionStyle.ManyBlankRestLabel;
            _mediumButton.SetMultilineLabels(SoftpanelResources.Medium);
            _mediumButton.Position = 1;

            _highButton.BranchContext = ReturnToPrevious;
            _highButton.ButtonData = TrackingAccuracy.High;
            _highButton.ButtonStyle = ImmediateActionStyle.ManyBlankRestLabel;
            _highButton.SetMultilineLabels(SoftpanelResources.High);
            _highButton.Position = 2;

            base.Add(_lowButton);
            base.Add(_mediumButton);
            base.Add(_highButton);
        }
    }
} // namespace Agilent.SA.Measurements.LogPlot
