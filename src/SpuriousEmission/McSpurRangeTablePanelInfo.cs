/*
 * Replaces the start and stop frequency keys of the base range table panel with one branch key
 * that opens the frequency range panel for the selected row. The key's second label shows that
 * row's start and stop frequencies, rebuilt in UpdateContext. ConnectEvents subscribes to every
 * element of both frequency arrays, so editing any range's start or stop value refreshes the
 * label. DisconnectEvents removes the same stored delegate and so depends on ConnectEvents having
 * run first.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class McSpurRangeTablePanelInfo : RangeTablePanelInfo
    {
        private IBranchSoftKeyInfo _freqRangeKey;

        private EventHandler _callUpdateContextHandler;

        public McSpurRangeTablePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
        }

        /// <summary>
        /// The branch key is followed by a blank key, so together they take the two slots the base
        /// panel gives to start and stop frequency keys.
        /// </summary>
        protected override void AddStartStopFrequencyKeys()
        {
            {
                Add(_freqRangeKey);
                AddBlankKey();
            }
        }

        protected override void CreateStartStopFrequencyKeys()
        {
            _freqRangeKey = SoftKeyInfoFactory.CreateInstance(_freqRangeKey);
            {
                // The branch opens McSpurFreqRangeSoftPanel and passes this key as its only
                // constructor argument.
                _freqRangeKey.BranchContext = new SoftPanelActivationInfo(typeof(McSpurFreqRangeSoftPanel), new object[] { _freqRangeKey });
                _freqRangeKey.ButtonStyle = BranchStyle.CascadeLabel;
                _freqRangeKey.SetMultilineLabels(new[] {
                                                            SoftpanelResources.FreqRange}
                                                );
                // The supplemental label starts as just a line break; UpdateContext replaces it
                // with the frequency text.
                _freqRangeKey.SetMultilineSupplemental(Environment.NewLine ?? "");
                _freqRangeKey.Enabled = true;
                _freqRangeKey.KeyState = SoftKeyStates.Default;
                _freqRangeKey.Name = "_freqRangeKey";
                _freqRangeKey.UserEnabled = true;
                _freqRangeKey.Visible = true;
                _freqRangeKey.HelpContext = 8582;
            }
        }

        protected override void UpdateContext()
        {
            base.UpdateContext();
            IIntParameter rangeIdx = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            int index = rangeIdx.Value - 1;
            IFrequencyParameterArray rangeStartFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            // The label takes two lines, "[start" and "- stop]". For example, with formatted
            // values A and B the text is "[A", a line break, then "- B]".
            _freqRangeKey.SetMultilineSupplemental("[" +
                                                   rangeStartFreqArray[index].FormattedValue + Environment.NewLine +
                                                    "- " + rangeStopFreqArray[index].FormattedValue + "]");
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IFrequencyParameterArray rangeStartFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            _callUpdateContextHandler = CallUpdateContext;
            // Every element is subscribed, not only the selected row, so the label stays correct
            // even when another row's value changes.
            foreach (IFrequencyParameter rangeStartFreq in rangeStartFreqArray)
                rangeStartFreq.AfterValueChanged += _callUpdateContextHandler;
            foreach (IFrequencyParameter rangeStopFreq in rangeStopFreqArray)
                rangeStopFreq.AfterValueChanged += _callUpdateContextHandler;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IFrequencyParameterArray rangeStartFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            foreach (IFrequencyParameter rangeStartFreq in rangeStartFreqArray)
                rangeStartFreq.AfterValueChanged -= _callUpdateContextHandler;
            foreach (IFrequencyParameter rangeStopFreq in rangeStopFreqArray)
                rangeStopFreq.AfterValueChanged -= _callUpdateContextHandler;
        }

        /// <summary>
        /// Adapts the parameterless UpdateContext to the EventHandler signature that
        /// AfterValueChanged needs.
        /// </summary>
        private void CallUpdateContext(object sender, EventArgs args)
        {
            UpdateContext();
        }
    }
}
