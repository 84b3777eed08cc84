/*
 * Sets up the TD-SCDMA version of the measurement setup softkey panel on top of the shared setup
 * panel. The constructor fixes which keys show: threshold level and burst width start disabled, IF
 * gain is hidden and measurement interval is shown. ConnectEvents and DisconnectEvents bind and
 * unbind the measurement interval key to the time-slot count in the data dictionary. The IF gain
 * hooks are overridden with empty bodies, so they do nothing here. UpdateMeasMethodKey reads the
 * current measurement method and sets which keys are enabled and the method key's two lines of
 * text.
 */
using System;

using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SPA.AppCommon;

using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TxPower
{
    public class TdscdmaMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        public TdscdmaMeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            _thresholdLevel.Enabled = false;
            _burstWidth.Enabled = false;
            _ifGain.Visible = false;
            _measInterval.Visible = true;

            // Pressing the measurement method key opens the TD-SCDMA method panel instead of the
            // one the base panel would open.
            _measMethod.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaMeasMethodPanelInfo));

        }

        /// <summary>
        /// Associates the softkeys to the project data
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The as cast yields null if the entry is not an IIntParameter, and then the key is
            // left with no parameter.
            _measInterval.SelectedDataParameter = _dataDictionary.SafeGet("TXP_MeasureTimeSlots") as IIntParameter;

        }

        /// <summary>
        /// Disassociates the softkeys from the project data
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Clears the binding so the key stops following the data parameter once the panel is
            // disconnected.
            _measInterval.SelectedDataParameter = null;
        }

        /// <summary>
        /// Handles the ifGain auto mode being changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnIfGainAutoChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Updates the ifGain key's data
        /// </summary>
        protected override void UpdateIfGainKey()
        {
            
        }

        /// <summary>
        /// Updates the measMethod key's data
        /// </summary>
        protected override void UpdateMeasMethodKey()
        {
            IEnumParameter measMethod = _dataDictionary.SafeGet("TXP_MeasMethod") as IEnumParameter;
            // If the entry is missing or is not an enum parameter, every key keeps its current
            // state.
            if (measMethod != null)
            {
                ITimeParameter bw = _dataDictionary.SafeGet("TXP_BurstWidth") as ITimeParameter;
                // A method value that matches none of these cases leaves the threshold and burst
                // width keys and the supplemental text as they were.
                switch ((MeasMethod)measMethod.Value)
                {
                    case MeasMethod.ABOVE_TESH:
                        {
                            _thresholdLevel.Enabled = true;

                            _measMethod.SupplementalText = "Above Threshold";
                            _measMethod.SupplementalText2 = "Lvl";

                            _burstWidth.Enabled = false;

                            // Burst width has just been disabled, so if it is the active
                            // function's selection that selection is cleared and the disabled
                            // value is no longer shown for entry, for example after switching from
                            // Measured Burst Width while editing the width.
                            if (bw != null && _viewContainer.ActiveFunction != null && _viewContainer.ActiveFunction.SelectedObject == bw)
                            {
                                _viewContainer.ActiveFunction.SelectedObject = null;
                            }

                            break;
                        }
                    case MeasMethod.MEAS_BURST:
                        {
                            _thresholdLevel.Enabled = true;

                            _measMethod.SupplementalText = "Measured Burst";
                            _measMethod.SupplementalText2 = "Width";

                            _burstWidth.Enabled = true;

                            break;
                        }
                    case MeasMethod.SINGLE_TIME_SLOT:
                        {
                            _thresholdLevel.Enabled = false;

                            _measMethod.SupplementalText = "Single";
                            _measMethod.SupplementalText2 = "Time Slot";

                            _burstWidth.Enabled = false;

                            if (bw != null && _viewContainer.ActiveFunction != null && _viewContainer.ActiveFunction.SelectedObject == bw)
                            {
                                _viewContainer.ActiveFunction.SelectedObject = null;
                            }

                            break;
                        }
                }

                // The interval key is enabled for every method except single time slot, including
                // values that match no case above.
                _measInterval.Enabled = ((MeasMethod)measMethod.Value != MeasMethod.SINGLE_TIME_SLOT);
            }
        }
    }
}
