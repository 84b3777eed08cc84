/*
 * Builds a soft panel of three latching keys for choosing the measurement method and binds them as
 * one one-of-N group to the "TXP_MeasMethod" enum parameter. The constructor first lets
 * InitializePanel create and configure each key from this type's resources, then groups the three
 * key fields. That order matters: before InitializePanel runs the fields are null, and the group
 * would hold null entries. Each key returns to the previous panel when pressed.
 */
using System;
using Agilent.SA.Graph;
using Agilent.SA.Instrument.Impedance;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.TxPower;
using Agilent.SA.UIUtils;
using Agilent.SA.Measurements.QpskEvm;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.Sa.System.Service;
using Agilent.Sa.System.Data.Measurement;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Application.Base;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Utils;
using Keysight.SA.Data.Service;

using Agilent.SA.MeasurementEngine;

namespace Agilent.SA.Measurements.TxPower
{
    #region [TDSCDMA measurement method softpanel]
    /// <summary>
    /// MeasMethod(aka. Measurement Animation Selector) panel to control Tdscdma measurement method setting
    /// </summary>
    class TdscdmaMeasMethodPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each key carries one MeasMethod value in ButtonData. The keys are kept as fields so the
        /// constructor can group them after InitializePanel has created them.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _aboveThresholdLevel;
        private IOneOfNSelectionSoftKeyInfo _measuredBurstWidth;
        private IOneOfNSelectionSoftKeyInfo _singleTimeSlot;

        public TdscdmaMeasMethodPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Must come before the OneOfNInfoList is built, because the group reads these fields
            // at construction.
            InitializePanel();
            var group = new OneOfNInfoList(
                _aboveThresholdLevel,
                _measuredBurstWidth,
                _singleTimeSlot
            );
            // The "as" cast leaves BindParameter null when the dictionary entry is not an
            // IEnumParameter.
            group.BindParameter = _dataDictionary.SafeGet("TXP_MeasMethod") as IEnumParameter;
            OneOfNInfoListCollection.Add(group);
        }

        private void InitializePanel()
        {
            // The resource manager keyed by this type supplies each key's properties through a
            // name prefix, as well as the panel's help context and title.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TdscdmaMeasMethodPanelInfo));

            this._aboveThresholdLevel = SoftKeyInfoFactory.CreateInstance(_aboveThresholdLevel);
            this._aboveThresholdLevel.SetPropertiesFromResource("AboveThresholdLevel_", resources);
            this._aboveThresholdLevel.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Ties this key to one method value within the one-of-N group. The other two keys
            // repeat the same setup with their own prefix and value.
            this._aboveThresholdLevel.ButtonData = MeasMethod.pa_ctrl_above_threshold;
            this._aboveThresholdLevel.ButtonStyle = ImmediateActionStyle.LatchPressedButton;
            this._aboveThresholdLevel.Enabled = true;
            this._aboveThresholdLevel.KeyState = SoftKeyStates.KEY_INACTIVE;
            this._aboveThresholdLevel.Name = "_aboveThresholdLevel";
            this._aboveThresholdLevel.UserEnabled = false;
            this._aboveThresholdLevel.Visible = true;      

            this._measuredBurstWidth = SoftKeyInfoFactory.CreateInstance(_measuredBurstWidth);
            this._measuredBurstWidth.SetPropertiesFromResource("MeasuredBurstWidth_", resources);
            this._measuredBurstWidth.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this._measuredBurstWidth.ButtonData = MeasMethod.pa_ctrl_measured_burst_width;
            this._measuredBurstWidth.ButtonStyle = ImmediateActionStyle.LatchPressedButton;
            this._measuredBurstWidth.Enabled = true;
            this._measuredBurstWidth.KeyState = SoftKeyStates.KEY_INACTIVE;
            this._measuredBurstWidth.Name = "_measuredBurstWidth";
            this._measuredBurstWidth.UserEnabled = false;
            this._measuredBurstWidth.Visible = true; 

            this._singleTimeSlot = SoftKeyInfoFactory.CreateInstance(_singleTimeSlot);
            this._singleTimeSlot.SetPropertiesFromResource("SingleTimeSlot_", resources);
            this._singleTimeSlot.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this._singleTimeSlot.ButtonData = MeasMethod.pa_ctrl_single_time_slot;
            this._singleTimeSlot.ButtonStyle = ImmediateActionStyle.LatchPressedButton;
            this._singleTimeSlot.Enabled = true;
            this._singleTimeSlot.KeyState = SoftKeyStates.KEY_INACTIVE;
            this._singleTimeSlot.Name = "_singleTimeSlot";
            this._singleTimeSlot.UserEnabled = false;
            this._singleTimeSlot.Visible = true; 

            // Keys are added in the same order as the group lists them.
            this.Add(_aboveThresholdLevel);
            this.Add(_measuredBurstWidth);
            this.Add(_singleTimeSlot);

            // Convert.ToInt32 turns a missing (null) resource into 0 and throws FormatException
            // for non-numeric text.
            this.HelpContext = Convert.ToInt32(resources.GetString("HelpContext"));
            this.Name = "TdscdmaMeasMethodPanelInfo";
            this.Title = resources.GetString("Title");
        }
    }
    #endregion
}
