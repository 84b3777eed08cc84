/*
 * Builds the Zero-Span Meas soft panel, which the Meas Setup panel's branch key names as its
 * target. The panel has a rotary On/Off key bound to the ZeroSpanMeasurement boolean. It also has
 * an RBW key and a dwell time key, each pairing a numeric value with an Auto/Man boolean.
 * CreateKeys fills the three fields, and AddKeys places them in three fixed slots with a blank key
 * in place of any null one. No active function is set.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Toi
{
    class ZeroSpanMeasPanelAuto : SoftPanelInfo
    {
        #region Initializers
        
        public ZeroSpanMeasPanelAuto(IDataDictionary data) : this(data, new object[0])
        {
            
        }
        
        public ZeroSpanMeasPanelAuto(IDataDictionary data, object[] args) : base(data,args)
        {
            Name = "ZeroSpanMeas";
            Title = "Zero-Span Meas";

            CreateKeys(args);            
            AddKeys(args);


            HelpContext = ((int)Ids.ZeroSpanMeasPanel);
        }
        
        #endregion

        #region KeyCreation

        /// <summary>
        /// Protected so that subclass overrides of CreateKeys or AddKeys can replace or reuse these
        /// keys.
        /// </summary>
        protected IRotarySoftKeyInfo _ZeroSpanMeasurement;
        protected IActiveFunctionSoftKeyInfo _ZeroSpanRBW;
		protected IActiveFunctionSoftKeyInfo _DwellTime;



        protected virtual void CreateKeys(object[] args)
        {
            _ZeroSpanMeasurement = SoftKeyInfoFactory.CreateInstance(_ZeroSpanMeasurement);
            _ZeroSpanMeasurement.LabelText1 = "Zero-Span";
            _ZeroSpanMeasurement.LabelText2 = "Measurement";
            _ZeroSpanMeasurement.HelpContext = ((int)Ids.ZeroSpanMeasurementKey);
            // AddElement supplies On and Off as the labels for the two states of the boolean
            // attached on the next line.
            _ZeroSpanMeasurement.AddElement("On", "Off");
            _ZeroSpanMeasurement.SelectedBooleanParameter = _dataDictionary["ZeroSpanMeasurement"] as IBooleanParameter;
            // Manual rotary style, unlike the Automatic rotary keys on the Meas Setup and
            // Sweep/Control panels.
            _ZeroSpanMeasurement.ButtonStyle = RotaryStyle.Manual;

            _ZeroSpanRBW = SoftKeyInfoFactory.CreateInstance(_ZeroSpanRBW);
            _ZeroSpanRBW.LabelText1 = "Zero-Span RBW";
            _ZeroSpanRBW.HelpContext = ((int)Ids.ZeroSpanRBWKey);
            _ZeroSpanRBW.SelectedDataParameter = _dataDictionary["ZeroSpanRBW"] as INumericParameter;
            // The ZeroSpanRBWAuto boolean drives the Auto/Man binary element shown beside the RBW
            // value.
            _ZeroSpanRBW.SelectedBooleanParameter = _dataDictionary["ZeroSpanRBWAuto"] as IBooleanParameter;
            _ZeroSpanRBW.BinaryLeftText = "Auto";
            _ZeroSpanRBW.BinaryRightText = "Man";
            _ZeroSpanRBW.ButtonStyle = ActiveFunctionStyle.BinaryElement;

            _DwellTime = SoftKeyInfoFactory.CreateInstance(_DwellTime);
            _DwellTime.LabelText1 = "Dwell Time";
            _DwellTime.HelpContext = ((int)Ids.DwellTimeKey);
            _DwellTime.SelectedDataParameter = _dataDictionary["DwellTime"] as INumericParameter;
            // As with RBW, the DwellTimeAuto boolean drives the Auto/Man element paired with the
            // dwell time value.
            _DwellTime.SelectedBooleanParameter = _dataDictionary["DwellTimeAuto"] as IBooleanParameter;
            _DwellTime.BinaryLeftText = "Auto";
            _DwellTime.BinaryRightText = "Man";
            _DwellTime.ButtonStyle = ActiveFunctionStyle.BinaryElement;

            
           
        }
        
        /// <summary>
        /// Each branch adds exactly one key, whether it is the real key or a blank. Because of
        /// this, RBW always sits in the second slot and dwell time in the third.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_ZeroSpanMeasurement != null)
            {
                this.Add(_ZeroSpanMeasurement);
            }
            else
            {
                AddBlankKey(); 
            }

            if (_ZeroSpanRBW != null)
            {
                this.Add(_ZeroSpanRBW);
            }
            else
            {
                AddBlankKey();
            }

            if (_DwellTime != null)
            {
                this.Add(_DwellTime);
            }
            else
            {
                AddBlankKey();
            }
            
        }

        #endregion
        #region EventHandlers
        
        #endregion
    }
}
