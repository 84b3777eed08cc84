/*
 * Builds a Detector Presets soft panel of six immediate-action keys. The first three are visible;
 * each invokes a named immediate action in the data dictionary and then returns to the previous
 * panel. The last three are hidden. They write detectors and trace types directly: detector index
 * 0 becomes Positive, index 1 becomes QuasiPeak, EMIAverage or RMSAverage, and trace types 0 and 1
 * become ClearWrite. They do not call Previous. The constructor reads the DetectorGroup and
 * UserTraceGroup entries from the hashtable before AddKeys, and only the hidden keys' handlers use
 * them.
 */
using System;
using INST = Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using System.Collections;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// The DetectorPreset SoftPanelInfo.
    /// </summary>
    internal class DetectorPresetPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Used only by the three hidden presets, which set detector indices 0 and 1.
        /// </summary>
        private DetectorParamGroup _detParam;
        private UserTraceGroup _traceParam;
        private IImmediateActionSoftKeyInfo _preset1;
        private IImmediateActionSoftKeyInfo _preset2;
        private IImmediateActionSoftKeyInfo _preset3;
        private IImmediateActionSoftKeyInfo _preset4;
        private IImmediateActionSoftKeyInfo _preset5;
        private IImmediateActionSoftKeyInfo _preset6;
        private Hashtable _paramGroup;


        /// <summary>
        /// Initializes a new instance of the <see cref="DetectorPresetPanelInfo"/> class.
        /// </summary>
        public DetectorPresetPanelInfo(INST.IDataDictionary data, Hashtable theParamGroup): base(data, data, theParamGroup)
        {
            _paramGroup = theParamGroup;
            // The as cast yields null if the entry is missing or of another type. The
            // UserTraceGroup cast below throws InvalidCastException for a wrong type but also
            // yields null for a missing entry.
            _detParam = theParamGroup["DetectorGroup"] as DetectorParamGroup;
            _traceParam = (UserTraceGroup)_paramGroup["UserTraceGroup"];
            AddKeys();
        }


        /// <summary>
        /// Add the keys.
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.DetectorPresetsTitle;

            // Create the controls
            _preset1 = SoftKeyInfoFactory.CreateInstance(_preset1);
            _preset2 = SoftKeyInfoFactory.CreateInstance(_preset2);
            _preset3 = SoftKeyInfoFactory.CreateInstance(_preset3);
            _preset4 = SoftKeyInfoFactory.CreateInstance(_preset4);
            _preset5 = SoftKeyInfoFactory.CreateInstance(_preset5);
            _preset6 = SoftKeyInfoFactory.CreateInstance(_preset6);
            HelpContext = 3333;
            _preset1.HelpContext = 3334;
            _preset2.HelpContext = 3335;
            _preset3.HelpContext = 3336;
            _preset4.HelpContext = 3337;
            _preset5.HelpContext = 3338;
            _preset6.HelpContext = 3339;
            // Each key's Name matches its field name.
            _preset1.Name = "_preset1";
            _preset1.ButtonStyle = ImmediateActionStyle.Default;
            _preset1.SetMultilineLabels(SoftpanelResources.AllTracesAuto);
            // Configure it tho
            _preset1.Click = delegate(object sender, EventArgs e)
            {
                // The detector choices for this preset live in the "DetectorAutoAllTraces" action;
                // this panel only triggers it by name.
                SoftPanelInfoUtils.InvokeImmediateAction(_dataDictionary, "DetectorAutoAllTraces");

                // Pop back to the Basic panel
                this.Previous();
            };

            Add(_preset1);

            _preset2.Name = "_preset2";
            // Presets 2 and 3 use LowlightFloating, while presets 1, 4, 5 and 6 use Default.
            _preset2.ButtonStyle = ImmediateActionStyle.LowlightFloating;
            _preset2.SetMultilineLabels(SoftpanelResources.PeakT1AvgT2NPeakT3);


            // Configure it tho
            _preset2.Click = delegate(object sender, EventArgs e)
            {
                // Runs the "DetectorAveragePreset" action by name, then leaves the panel like
                // preset 1.
                SoftPanelInfoUtils.InvokeImmediateAction(_dataDictionary, "DetectorAveragePreset");

                // Pop back to the Basic panel
                this.Previous();
            };

            Add(_preset2);


            _preset3.Name = "_preset3";
            _preset3.ButtonStyle = ImmediateActionStyle.LowlightFloating;
            _preset3.SetMultilineLabels(SoftpanelResources.PeakT1SampT2NPeakT3);

           
            // Configure it tho
            _preset3.Click = delegate(object sender, EventArgs e)
            {
                // Runs the "DetectorSamplePreset" action by name, then leaves the panel like
                // presets 1 and 2.
                SoftPanelInfoUtils.InvokeImmediateAction(_dataDictionary, "DetectorSamplePreset");

                // Pop back to the Basic panel
                this.Previous();
            };

            Add(_preset3);

            _preset4.Name = "_preset4";
            _preset4.ButtonStyle = ImmediateActionStyle.Default;
            _preset4.SetMultilineLabels(SoftpanelResources.PeakT1QuasiPkT2);
            _preset4.Click = delegate(object sender, EventArgs e)
            {

                // Detectors are written before trace types. Index 0 gets Positive and index 1 gets
                // QuasiPeak, matching the label's T1/T2 order.
                _detParam.DetectorFunction[0].Value = Detector.Positive;
                _detParam.DetectorFunction[1].Value = Detector.QuasiPeak;

                // Both traces are set to ClearWrite; unlike presets 1–3, this handler does not
                // call Previous.
                _traceParam.TraceTypes[0].Value = TraceType.TraceTypeClearWrite;
                _traceParam.TraceTypes[1].Value = TraceType.TraceTypeClearWrite;
            };
            // The key is still added to the panel below but is not shown; presets 5 and 6 are
            // hidden in the same way.
            _preset4.Visible = false;
            
            Add(_preset4);

            _preset5.Name = "_preset5";
            _preset5.ButtonStyle = ImmediateActionStyle.Default;
            _preset5.SetMultilineLabels(SoftpanelResources.PeakT1EMIAvgT2);
            _preset5.Visible = false;

           _preset5.Click = delegate(object sender, EventArgs e)
            {
                _detParam.DetectorFunction[0].Value = Detector.Positive;
                // Same as preset 4, except that index 1 gets EMIAverage.
                _detParam.DetectorFunction[1].Value = Detector.EMIAverage;

                _traceParam.TraceTypes[0].Value = TraceType.TraceTypeClearWrite;
                _traceParam.TraceTypes[1].Value = TraceType.TraceTypeClearWrite;
            };
            
            Add(_preset5);

            _preset6.Name = "_preset6";
            _preset6.ButtonStyle = ImmediateActionStyle.Default;
            _preset6.SetMultilineLabels(SoftpanelResources.PeakT1RMSAvgT2);
            _preset6.Visible = false;

            _preset6.Click = delegate(object sender, EventArgs e)
            {
                _detParam.DetectorFunction[0].Value = Detector.Positive;
                // Same as preset 4, except that index 1 gets RMSAverage.
                _detParam.DetectorFunction[1].Value = Detector.RMSAverage;

                _traceParam.TraceTypes[0].Value = TraceType.TraceTypeClearWrite;
                _traceParam.TraceTypes[1].Value = TraceType.TraceTypeClearWrite;
            };
            
            Add(_preset6);

        }
    }
}
