/*
 * Builds the Frequency Sync soft panel: three radio-style keys that each carry one AcFreqSync
 * value and return to the previous panel when pressed. The keys are grouped in a one-of-N list
 * bound to the ofdm11acFreqSync parameter from the data dictionary, so the group's selection
 * follows that parameter. The constructor runs CreateKeys and then AddKeys; both are virtual, so a
 * subclass can replace how the keys are built or registered.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WlanEvm
{
	internal class FreqSyncPanelInfo : SoftPanelInfo
	{
        //OneOfNInfoList
        protected OneOfNInfoList freqSyncSelection; //OFDM 802.11ac FreqSync Selection

        //IOneOfNSelectionSoftKeyInfo
        protected IOneOfNSelectionSoftKeyInfo _PreamblePilot;
        protected IOneOfNSelectionSoftKeyInfo _PreamblePilotData;
        protected IOneOfNSelectionSoftKeyInfo _PreambleOnly;

        /// <summary>
        /// Convenience constructor that passes an empty argument array to the full constructor.
        /// </summary>
        public FreqSyncPanelInfo(IDataDictionary data)
            : this(data, new object[0])
        {
        }

        public FreqSyncPanelInfo(IDataDictionary data, object[] args)
            :
            base(data, args)
        {
            Name = "FreqSync";
            Title = "Frequency Sync";
            HelpContext = -1;

            // CreateKeys must run first, because AddKeys registers freqSyncSelection and the key
            // fields, which are only assigned there. Both are virtual calls made from a base
            // constructor, so an override runs before any subclass constructor body.
            CreateKeys(args);
            AddKeys(args);
        }

        protected virtual void CreateKeys(object[] args)
        {
            freqSyncSelection = new OneOfNInfoList(_PreamblePilot, _PreamblePilotData, _PreambleOnly);
            freqSyncSelection.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("ofdm11acFreqSync");
            // Set up FSync Selection
            _PreamblePilot = SoftKeyInfoFactory.CreateInstance(_PreamblePilot);
            _PreamblePilot.LabelText1 = "Preamble";
            _PreamblePilot.LabelText2 = "&& Pilot";
            _PreamblePilot.Position = 0;
            _PreamblePilot.HelpContext = -1;
            _PreamblePilot.ButtonStyle = ImmediateActionStyle.Radio;
            _PreamblePilot.ButtonData = AcFreqSync.PreambleAndPilot;
            _PreamblePilot.BranchContext = ReturnToPrevious;

            freqSyncSelection.Add(_PreamblePilot);

            _PreamblePilotData = SoftKeyInfoFactory.CreateInstance(_PreamblePilotData);
            _PreamblePilotData.LabelText1 = "Preamble, Pilot";
            _PreamblePilotData.LabelText2 = "&& Data";
            _PreamblePilotData.Position = 1;
            _PreamblePilotData.HelpContext = -1;
            _PreamblePilotData.ButtonStyle = ImmediateActionStyle.Radio;
            _PreamblePilotData.ButtonData = AcFreqSync.OneSubCarrierEverySymbolsPreamble;
            _PreamblePilotData.BranchContext = ReturnToPrevious;

            freqSyncSelection.Add(_PreamblePilotData);

            _PreambleOnly = SoftKeyInfoFactory.CreateInstance(_PreambleOnly);
            _PreambleOnly.LabelText1 = "Preamble Only";
            _PreambleOnly.Position = 2;
            _PreambleOnly.HelpContext = -1;
            _PreambleOnly.ButtonStyle = ImmediateActionStyle.Radio;
            _PreambleOnly.ButtonData = AcFreqSync.PreambleOnly;
            _PreambleOnly.BranchContext = ReturnToPrevious;

            freqSyncSelection.Add(_PreambleOnly);
        }

        protected virtual void AddKeys(object[] args)
        {
            OneOfNInfoListCollection.Add(freqSyncSelection);

            // The null checks let an override of CreateKeys leave out any of the three keys; only
            // keys that were built are added to the panel.
            if (_PreamblePilot != null) Add(_PreamblePilot);
            if (_PreamblePilotData != null) Add(_PreamblePilotData);
            if (_PreambleOnly != null) Add(_PreambleOnly);
        }
	}
}
