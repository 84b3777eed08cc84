/*
 * Builds the BW soft panel from four active-function keys: resolution bandwidth, video bandwidth,
 * the VBW to RBW ratio and the span to RBW ratio. Each key is bound to a numeric parameter and an
 * Auto/Man boolean parameter taken from the data dictionary. The constructor sets the panel's name
 * and help context around two virtual steps, CreateKeys then AddKeys. The keys must therefore
 * exist before they are added to the panel.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Vsa;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instruments;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.InstConfiguration;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Toi
{
    class BWPanelAuto : SoftPanelInfo
    {
        /// <summary>
        /// Each key field pairs a numeric value with an Auto/Man boolean. The fields are protected
        /// so a subclass can set them differently in its own CreateKeys, or leave them null.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _RBW;
        protected IActiveFunctionSoftKeyInfo _VBW;

        protected IActiveFunctionSoftKeyInfo _VbwRbwRatio;
        protected IActiveFunctionSoftKeyInfo _SpanRbwRatio;

        public BWPanelAuto(IDataDictionary data)
            : this(data, new Object[] { })
        {
        }
        /// <summary>
        /// CreateKeys and AddKeys are virtual and are called from this base constructor. An
        /// override therefore runs before any derived constructor body, and it cannot rely on
        /// fields that body sets.
        /// </summary>
        public BWPanelAuto(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            Name = "BW";
            Title = "BW";
            CreateKeys(args);
            AddKeys(args);
            HelpContext = 30471;
        }
        protected virtual void CreateKeys(Object[] args)
        {
            // Parameters are fetched with as, so an entry of another type leaves that key's
            // parameter null instead of throwing. Res BW is made the panel's active function.
            _RBW = SoftKeyInfoFactory.CreateInstance(_RBW);
            _RBW.LabelText1 = "Res BW";
            _RBW.HelpContext = 30472;
            _RBW.Position = 0;
            _RBW.SelectedDataParameter = _dataDictionary["Resolution Band Width"] as INumericParameter;
            _RBW.SelectedBooleanParameter = _dataDictionary["Resolution Bandwidth Auto"] as IBooleanParameter;
            _RBW.BinaryLeftText = "Auto";
            _RBW.BinaryRightText = "Man";
            _RBW.ButtonStyle = ActiveFunctionStyle.NoInitOnSelect;
            ActiveFunction = _RBW;


            _VBW = SoftKeyInfoFactory.CreateInstance(_VBW);
            _VBW.LabelText1 = "Video BW";
            _VBW.HelpContext = 30473;
            _VBW.Position = 1;
            _VBW.SelectedDataParameter = _dataDictionary["Video Bandwidth"] as INumericParameter;
            _VBW.SelectedBooleanParameter = _dataDictionary["Video Bandwidth Auto"] as IBooleanParameter;
            _VBW.BinaryLeftText = "Auto";
            _VBW.BinaryRightText = "Man";
            _VBW.ButtonStyle = ActiveFunctionStyle.NoInitOnSelect;

            _VbwRbwRatio = SoftKeyInfoFactory.CreateInstance(_VbwRbwRatio);
            _VbwRbwRatio.LabelText1 = "VBW:3dB RBW";
            _VbwRbwRatio.HelpContext = 30474;
            _VbwRbwRatio.Position = 2;
            _VbwRbwRatio.SelectedDataParameter = _dataDictionary["Video Bandwidth Resolution Bandwidth Ratio"] as INumericParameter;
            _VbwRbwRatio.SelectedBooleanParameter = _dataDictionary["Video Bandwidth Resolution Bandwidth Auto"] as IBooleanParameter;
            _VbwRbwRatio.BinaryLeftText = "Auto";
            _VbwRbwRatio.BinaryRightText = "Man";
            _VbwRbwRatio.ButtonStyle = ActiveFunctionStyle.NoInitOnSelect;

            _SpanRbwRatio = SoftKeyInfoFactory.CreateInstance(_SpanRbwRatio);
            _SpanRbwRatio.LabelText1 = "Span:3dB RBW";
            _SpanRbwRatio.HelpContext = 30475;
            _SpanRbwRatio.Position = 3;
            _SpanRbwRatio.SelectedDataParameter = _dataDictionary["Span Rbw Ratio"] as INumericParameter;
            _SpanRbwRatio.SelectedBooleanParameter = _dataDictionary["Span Rbw Ratio Auto"] as IBooleanParameter;
            _SpanRbwRatio.BinaryLeftText = "Auto";
            _SpanRbwRatio.BinaryRightText = "Man";
            _SpanRbwRatio.ButtonStyle = ActiveFunctionStyle.NoInitOnSelect;
        }

        protected virtual void AddKeys(Object[] args)
        {
            // The null checks let a subclass skip a key in CreateKeys and still use this method.
            // Keys are added in the same order as their Position values, 0 to 3.
            if (_RBW != null)
                Add(_RBW);

            if (_VBW != null)
                Add(_VBW);

            if (_VbwRbwRatio != null)
                Add(_VbwRbwRatio);

            if (_SpanRbwRatio != null)
                Add(_SpanRbwRatio);
        }
    }
}
