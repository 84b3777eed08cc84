/*
 * In the digital video SEM mode, this offset limits panel grays out nine offset setup keys
 * whenever LimitTypeForISDBT is not Standard. Both constructors redirect the limits branch key to
 * ISDBTDerivedOffsetLimitsKeyPanelInfo, which in turn opens ISDBTDerivedOffsetFailPanelInfo,
 * chaining the three panels. Unlike those panels, this one uses its own handler,
 * OnLimitTypeForISDBTChanged. That handler calls UpdateGrayoutKeysForISDBT, which also runs at the
 * end of ConnectEvents and after each NextPage. As a result, the key states are refreshed when the
 * panel is connected, when it is paged and when the limit type changes.
 */
using System;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.AppCommon;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Sem;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Summary description for OffsetLimitsPanelInfo.
    /// </summary>
    public class ISDBTDerivedOffsetLimitsPanelInfo : OffsetLimitsPanelInfo
    {
        /// <summary>
        /// The constructor which does initialize and handle the IDataDictionary.
        /// </summary>
        public ISDBTDerivedOffsetLimitsPanelInfo(IDataDictionary dict) : base(dict)
        {
            // This overrides the base branch target so the limits submenu gets the ISDBT gating.
            // _semMeas is passed on as its argument list.
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(
                typeof(ISDBTDerivedOffsetLimitsKeyPanelInfo), new object[] { _semMeas });
        }

        /// <summary>
        /// Constructor for ISDBTOffsetLimitsPanelInfo - with parent panel
        /// </summary>
        public ISDBTDerivedOffsetLimitsPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // The same redirect is applied for the constructor that takes a parent panel's
            // arguments, so both construction paths lead to the ISDBT key panel.
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(
                typeof(ISDBTDerivedOffsetLimitsKeyPanelInfo), new object[] { _semMeas });
        }

        /// <summary>
        /// Base wiring runs first, and then the limit type subscription is added.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // A null from SafeGet or from the "as" cast skips the subscription, but the gray-out
            // update below still runs.
            Keysight.SA.Data.IEnumParameter limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as Keysight.SA.Data.IEnumParameter;
            if (limitTypeForISDBT != null)
            {
                limitTypeForISDBT.AfterValueChanged +=
                    new EventHandler(this.OnLimitTypeForISDBTChanged);
            }

            // Keys are refreshed on connect so they match the current limit type at once, not only
            // after the next change.
            UpdateGrayoutKeysForISDBT();
        }   // connect events end

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Only the subscription is removed here, and key states are left as they were last
            // set.
            base.DisconnectEvents();

            Keysight.SA.Data.IEnumParameter limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as Keysight.SA.Data.IEnumParameter;
            if (limitTypeForISDBT != null)
            {
                limitTypeForISDBT.AfterValueChanged -=
                    new EventHandler(this.OnLimitTypeForISDBTChanged);
            }
        }   // disconnect events end

        /// <summary>
        /// The gray-out is reapplied after the base page change, so the nine keys follow the
        /// current limit type once paging has run.
        /// </summary>
        public override void NextPage()
        {
            base.NextPage();

            UpdateGrayoutKeysForISDBT();
        }

        /// <summary>
        /// The sender and event arguments are ignored, and the parameter is read afresh inside
        /// UpdateGrayoutKeysForISDBT.
        /// </summary>
        private void OnLimitTypeForISDBTChanged(Object sender, EventArgs e)
        {
            UpdateGrayoutKeysForISDBT();
        }

        /// <summary>
        /// This method acts only in DigitalVideoSem mode, and in other modes the offset keys keep
        /// whatever state the base set. UserEnabled is made true for all nine keys first, and
        /// Enabled then follows the limit type.
        /// </summary>
        private void UpdateGrayoutKeysForISDBT()
        {
            if (_semMeas.MeasurementMode == MeasMode.DigitalVideoSem)
            {
                // gray out the offset keys for ISDBT if limit type is not standard
                _offsetStartFreq.UserEnabled = true;
                _offsetStopFreq.UserEnabled = true;
                _offsetSweepTime.UserEnabled = true;
                _offsetSide.UserEnabled = true;
                _offsetResBW.UserEnabled = true;
                _offsetMeasBW.UserEnabled = true;
                _offsetVbw.UserEnabled = true;
                _offsetVbwRbwRatio.UserEnabled = true;
                _offsetFreqDefine.UserEnabled = true;

                // The parameter is re-read by name on each call instead of reusing a stored
                // reference.
                Keysight.SA.Data.IEnumParameter limitTypeForISDBT = _dataDictionary.SafeGet("LimitTypeForISDBT") as Keysight.SA.Data.IEnumParameter;
                // For example, Standard leads to the else branch and all nine keys are enabled,
                // while any other enum value disables all nine.
                if ((LimitTypeForISDBT)limitTypeForISDBT.Value != LimitTypeForISDBT.Standard)
                {
                    _offsetStartFreq.Enabled = false;
                    _offsetStopFreq.Enabled = false;
                    _offsetSweepTime.Enabled = false;
                    _offsetSide.Enabled = false;
                    _offsetResBW.Enabled = false;
                    _offsetMeasBW.Enabled = false;
                    _offsetVbw.Enabled = false;
                    _offsetVbwRbwRatio.Enabled = false;
                    _offsetFreqDefine.Enabled = false;
                }
                else
                {
                    _offsetStartFreq.Enabled = true;
                    _offsetStopFreq.Enabled = true;
                    _offsetSweepTime.Enabled = true;
                    _offsetSide.Enabled = true;
                    _offsetResBW.Enabled = true;
                    _offsetMeasBW.Enabled = true;
                    _offsetVbw.Enabled = true;
                    _offsetVbwRbwRatio.Enabled = true;
                    _offsetFreqDefine.Enabled = true;
                }
            }
        }   // end of function UpdateGrayoutKeysForISDBT
    }       // end of class ISDBTDerivedOffsetLimitsPanelInfo
}
