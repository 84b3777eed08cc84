/*
 * Builds the Meas Setup soft panel. CreateKeys makes four keys: an average count key paired with
 * an on/off state, an average mode rotary key, a branch key that names ZeroSpanMeasPanelAuto as
 * its target, and a preset key. AddKeys lays them out with three blank keys between the branch key
 * and the preset key. Null keys are replaced by blanks, so the slot layout does not change.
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
    class MeasSetupPanelAuto : SoftPanelInfo
    {
        #region Initializers
        public MeasSetupPanelAuto(IDataDictionary data)
            : this(data, new object[0])        
        {
        }
        
        public MeasSetupPanelAuto(IDataDictionary data, object[] args)
            : base(data,args)
        {
            Name = "MeasSetup";
            Title = "Meas Setup";

            CreateKeys(args);
            AddKeys(args);


           HelpContext = ((int)Ids.MeasSetUpPanel);
        }
        
        #endregion

        #region KeyCreation

        
        /// <summary>
        /// Protected so that subclass overrides of CreateKeys or AddKeys can replace or reuse these
        /// keys.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _AverageNumber;
        protected IRotarySoftKeyInfo _AverageMode;
        protected IBranchSoftKeyInfo _ZeroSpanMeasurement;
        protected IGreenSoftKeyInfo _MeasPreset;


        protected virtual void CreateKeys(object[] args)
        {
            //Average SoftKey
            _AverageNumber = SoftKeyInfoFactory.CreateInstance(_AverageNumber);
            _AverageNumber.LabelText1 = "Avg/Hold Num";
            _AverageNumber.HelpContext = ((int)Ids.AverageNumberKey);
            _AverageNumber.SelectedDataParameter = _dataDictionary["Average Number"] as INumericParameter;
            _AverageNumber.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            _AverageNumber.BinaryLeftText = "On";
            _AverageNumber.BinaryRightText = "Off";
            // The OnOffElement style pairs the Average Number value with the Average State
            // boolean, labelled On and Off.
            _AverageNumber.ButtonStyle = ActiveFunctionStyle.OnOffElement;


            _AverageMode = SoftKeyInfoFactory.CreateInstance(_AverageMode);
            _AverageMode.LabelText1 = "Avg Mode";
            _AverageMode.HelpContext = ((int)Ids.AveragemodeKey);
            // The rotary key steps through the values of the Average Mode enum parameter.
            _AverageMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            _AverageMode.ButtonStyle = RotaryStyle.Automatic;

            _ZeroSpanMeasurement = SoftKeyInfoFactory.CreateInstance(_ZeroSpanMeasurement);
            _ZeroSpanMeasurement.LabelText1 = "Zero-Span";
            _ZeroSpanMeasurement.LabelText2 = "Measurement";
            _ZeroSpanMeasurement.ButtonStyle = BranchStyle.Tall;
            // The activation info pairs the zero-span panel type with this panel's args, passing
            // them on to the panel that this key opens.
            _ZeroSpanMeasurement.BranchContext = new SoftPanelActivationInfo(typeof(ZeroSpanMeasPanelAuto), args);
            _ZeroSpanMeasurement.HelpContext = ((int)Ids.ZeroSpanMeasPanel);

            _MeasPreset = SoftKeyInfoFactory.CreateInstance(_MeasPreset);
            _MeasPreset.LabelText1 = "Meas Preset";
            _MeasPreset.HelpContext= ((int)Ids.MeasPreset);
           
        }

        /// <summary>
        /// Every branch adds exactly one key, and three blanks are added unconditionally. The
        /// layout is therefore: average number, average mode, zero-span, blank, blank, blank,
        /// preset, with the preset always in the seventh slot.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
           
            if (null != _AverageNumber)
            {
                this.Add(_AverageNumber);
            }
            else
            {
                AddBlankKey();
            }
            if (null != _AverageMode)
            {
                this.Add(_AverageMode);
            }
            else
            {
                AddBlankKey();
            }
            if (null != _ZeroSpanMeasurement)
            {
                this.Add(_ZeroSpanMeasurement);
            }
            else
            {
                AddBlankKey();
            }
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            if (null != _MeasPreset)
            {
                this.Add(_MeasPreset);
            }
            else
            {
                AddBlankKey();
            }
            

            
        }
        #endregion

    }
}
