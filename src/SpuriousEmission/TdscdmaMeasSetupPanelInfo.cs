/*
 * Customizes the measurement setup menu for TD-SCDMA by filling the base class's second key slot
 * on page two. That slot gets a Range Preset branch key that opens RangePresetPanelInfo.
 */
using System;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.Measurements.SpuriousEmission;


namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class TdscdmaMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private IBranchSoftKeyInfo _rangePreset;

        public TdscdmaMeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        { 
        }


        protected override void AddSecondKeyForPageTwo()
        {
            _rangePreset = SoftKeyInfoFactory.CreateInstance(_rangePreset);
            _rangePreset.LabelText1 = "Range Preset";
            // The inherited measurement is passed as args[0], which
            // RangePresetPanelInfo.ExtractArgs stores in its own _theMeas field. Unlike the keys
            // on that panel, this label is a literal string rather than a resource.
            _rangePreset.BranchContext = new SoftPanelActivationInfo(typeof(RangePresetPanelInfo), new object[] {_theMeas}); 
            _rangePreset.ButtonStyle = (BranchStyle)(0);
            _rangePreset.Enabled = true;
            _rangePreset.KeyState = (SoftKeyStates)(0);
            _rangePreset.Name = "_rangePreset";
            _rangePreset.UserEnabled = true;
            _rangePreset.Visible = true;
            
            Add(_rangePreset);
        }

    }
}
