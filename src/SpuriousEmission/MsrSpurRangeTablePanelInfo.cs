/*
 * Customizes the range table soft panel for MSR spurious emission so that one multiline branch
 * key, labelled with the selected range's start and stop frequencies, takes the place of separate
 * start and stop keys. CreateStartStopFrequencyKeys builds that key, and AddStartStopFrequencyKeys
 * places it followed by a blank key. UpdateContext rewrites the key's supplemental text from the
 * start and stop frequency arrays. ConnectEvents attaches one handler to every element of both
 * arrays, so editing any start or stop frequency redraws the text. DisconnectEvents removes the
 * handler from the same elements.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Common;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// Implements a repeating range table.
    /// </summary>
    public class MsrSpurRangeTablePanelInfo : RangeTablePanelInfo
    {
        IBranchSoftKeyInfo _freqRangeKey;

        private EventHandler _callUpdateContextHandler;

        public MsrSpurRangeTablePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
        }

        #region RangeTablePanelInfo methods

        /// <summary>
        /// Add in the Start/Stop Frequency keys.
        /// </summary>
        protected override void AddStartStopFrequencyKeys()
        {
            // Relies on CreateStartStopFrequencyKeys having already set this field.
            Add(_freqRangeKey);

            // Next free space
            AddBlankKey();
        }

        /// <summary>
        /// Create the Start/Stop Frequency keys.
        /// </summary>
        protected override void CreateStartStopFrequencyKeys()
        {
            _freqRangeKey = SoftKeyInfoFactory.CreateInstance(_freqRangeKey);
            // Pressing the key opens MsrSpurFreqRangeSoftPanel, which edits every field of the
            // selected range.
            _freqRangeKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrSpurFreqRangeSoftPanel), _freqRangeKey);
            _freqRangeKey.ButtonStyle = BranchStyle.Multiline;
            _freqRangeKey.SetMultilineLabels(SoftpanelResources.FreqRange);
            // Starts with a bare line break as supplemental text until UpdateContext fills in the
            // range.
            _freqRangeKey.SetMultilineSupplemental(Environment.NewLine ?? "");
            _freqRangeKey.UserEnabled = true;
            _freqRangeKey.Enabled = true;
            _freqRangeKey.Visible = true;
            _freqRangeKey.KeyState = SoftKeyStates.Normal;
            _freqRangeKey.HelpContext = 8582;

            _freqRangeKey.Name = "_freqRangeKey";
        }

        /// <summary>
        /// Update the Start/Stop Frequency keys
        /// </summary>
        protected override void UpdateContext()
        {
            base.UpdateContext();

            var rangeNumber = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            // Selected range numbers start at 1, so range 1 reads index 0 of both arrays.
            int rangeIndex = rangeNumber.Value - 1;

            var rangeStart = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var rangeStop = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            // For example, start and stop values formatted as "1 GHz" and "2 GHz" produce "[1 GHz"
            // on one line and "- 2 GHz]" on the next.
            _freqRangeKey.SetMultilineSupplemental("[" + rangeStart[rangeIndex].FormattedValue + Environment.NewLine +
                                             "- " + rangeStop[rangeIndex].FormattedValue + "]");
        }

        /// <summary>
        /// Connect Events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            var rangeStart = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var rangeStop = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            _callUpdateContextHandler =
                new EventHandler(CallUpdateContext);
            // The handler is attached to every range, not only the selected one. Whichever element
            // changes, the text is recomputed for the selected range.
            foreach (IFrequencyParameter rangeAbsStart in rangeStart)
            {
                rangeAbsStart.AfterValueChanged += _callUpdateContextHandler;
            }

            foreach (IFrequencyParameter rangeAbsStop in rangeStop)
            {
                rangeAbsStop.AfterValueChanged += _callUpdateContextHandler;
            }
        }

        /// <summary>
        /// Disconnect Events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            var rangeStart = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var rangeStop = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            foreach (IFrequencyParameter rangeAbsStart in rangeStart)
            {
                rangeAbsStart.AfterValueChanged -= _callUpdateContextHandler;
            }
            foreach (IFrequencyParameter rangeAbsStop in rangeStop)
            {
                rangeAbsStop.AfterValueChanged -= _callUpdateContextHandler;
            }
        }

        /// <summary>
        /// Adapts the AfterValueChanged event signature to UpdateContext. The sender and arguments
        /// are ignored because UpdateContext reads everything it needs from the data dictionary.
        /// </summary>
        private void CallUpdateContext(object sender, EventArgs args)
        {
            UpdateContext();
        }

        #endregion
    }
}
