/*
 * Builds the measurement setup soft panel for the harmonics measurement. It has averaging count
 * and mode keys, a number-of-harmonics key, a range table on/off key, a branch into the range
 * table panel and a measurement preset key. Keys are created first and then added in a fixed
 * order. A null key is replaced by a blank one, so every key keeps its place. None of these keys
 * sets Position.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.CommonData.GlobalData;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.HarmonicsEnums;

namespace Agilent.SA.Measurements.Harmonics
{
    class MeasSetupPanelAuto : SoftPanelInfo
    {
        #region constructors
        public MeasSetupPanelAuto(IDataDictionary data) : this(data, new object[0]) { }
        public MeasSetupPanelAuto(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "MeasSetup";
            Title = "Meas Setup";

            // Keys must be created before AddKeys runs, because AddKeys checks each field for null
            // to choose between the key and a blank. Both methods are virtual, so subclasses can
            // change the layout.
            CreateKeys(args);

            AddKeys(args);

            HelpContext = 0x00007798;
        }
        #endregion

        #region internal keys
        protected IActiveFunctionSoftKeyInfo _AverageNumber;
        protected IRotarySoftKeyInfo _AverageMode;
        protected IActiveFunctionSoftKeyInfo _Harmonics;
        protected IRotarySoftKeyInfo _RangeTableState;
        protected IBranchSoftKeyInfo _RangeTable;
         protected IGreenSoftKeyInfo _MeasPreset;
        #endregion

        #region create, add, and connect
        protected virtual void CreateKeys(object[] args)
        {

            #region AverageNumber key
            _AverageNumber = SoftKeyInfoFactory.CreateInstance(_AverageNumber);
            _AverageNumber.LabelText1 = "Avg/Hold Num";
            _AverageNumber.HelpContext = 0x00007799;
            _AverageNumber.SelectedDataParameter = _dataDictionary["Average Number"] as INumericParameter;
            // The number edits the average count, while the binary toggle, styled BinaryRight,
            // switches Average State between On and Off.
            _AverageNumber.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            _AverageNumber.BinaryLeftText = "On";
            _AverageNumber.BinaryRightText = "Off";
            _AverageNumber.ButtonStyle = ActiveFunctionStyle.BinaryRight;
            #endregion

            #region AverageMode key
            _AverageMode = SoftKeyInfoFactory.CreateInstance(_AverageMode);
            _AverageMode.LabelText1 = "Avg Mode";
            _AverageMode.HelpContext = 0x0000779A;
            // No elements are added for this rotary; it is bound only to the Average Mode enum
            // parameter.
            _AverageMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            _AverageMode.ButtonStyle = RotaryStyle.Normal;
            #endregion

            #region Harmonics key
            _Harmonics = SoftKeyInfoFactory.CreateInstance(_Harmonics);
            _Harmonics.LabelText1 = "Harmonics";
            _Harmonics.HelpContext = 0x0000779B;
            // Harmonics is a plain value key with no auto toggle, bound to the Harmonics numeric
            // parameter.
            _Harmonics.SelectedDataParameter = _dataDictionary["Harmonics"] as INumericParameter;
            #endregion

            #region rangetable state key
            _RangeTableState = SoftKeyInfoFactory.CreateInstance(_RangeTableState);
            _RangeTableState.LabelText1 = "Range Table";
            _RangeTableState.HelpContext = 0x0000779C;
            _RangeTableState.AddElement("On", "Off");
            _RangeTableState.SelectedBooleanParameter = _dataDictionary["RangeTableState"] as IBooleanParameter;
            _RangeTableState.ButtonStyle = RotaryStyle.Normal;
            #endregion

            #region RangeTable key
            _RangeTable = SoftKeyInfoFactory.CreateInstance(_RangeTable);
            _RangeTable.LabelText1 = "Range Table";
            _RangeTable.HelpContext = 0x0000779D;
            // Pressing this key opens RangeTablePanelAuto and hands it the same args this panel
            // received. Its help context matches the one that panel sets for itself.
            _RangeTable.BranchContext = new SoftPanelActivationInfo(typeof(RangeTablePanelAuto), args);
            _RangeTable.ButtonStyle = BranchStyle.Normal;
            #endregion

            #region MeasPreset key
            _MeasPreset = SoftKeyInfoFactory.CreateInstance(_MeasPreset);
            _MeasPreset.LabelText1 = "Meas Preset";
            _MeasPreset.HelpContext = 0x0000779F;


            #endregion

        }

        /// <summary>
        /// Each branch adds exactly one entry, either the real key or a blank. The unconditional
        /// blank after the range table branch fills the sixth place, so Meas Preset always lands
        /// seventh, even when earlier keys are null.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_AverageNumber != null)
                Add(_AverageNumber);
            else
                AddBlankKey();

            if (_AverageMode != null)
                Add(_AverageMode);
            else
                AddBlankKey();

            if (_Harmonics != null)
                Add(_Harmonics);
            else
                AddBlankKey();

            if (_RangeTableState != null)
                Add(_RangeTableState);
            else
                AddBlankKey();

            if (_RangeTable != null)
                Add(_RangeTable);
            else
                AddBlankKey();

            AddBlankKey();

            if (_MeasPreset != null)
                Add(_MeasPreset);
            else
                AddBlankKey();
        }
        #endregion

    }
}
