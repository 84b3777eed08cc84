/*
 * Builds the resolution bandwidth soft panel for the harmonics measurement. The constructor names
 * the panel, creates its one key, adds it and sets the panel help context, in that order.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.CommonData.GlobalData;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Harmonics
{
    class BWPanelAuto : SoftPanelInfo
    {
        #region constructors
        public BWPanelAuto(IDataDictionary data) : this(data, new object[0]) { }
        public BWPanelAuto(IDataDictionary data, object[] args) : base(data, args)
        {
            Name = "BW";
            Title = "BW";

            // CreateKeys must run before AddKeys, because AddKeys only adds keys that are already
            // non-null. Both are virtual, so an override runs before any subclass constructor
            // body.
            CreateKeys(args);

            AddKeys(args);

            HelpContext = 0x00007793;
        }
        #endregion

        #region internal keys

        //RBW
        protected IActiveFunctionSoftKeyInfo _RBW;

        #endregion

        #region create, add, and connect
        protected virtual void CreateKeys(object[] args)
        {
            #region RBW key
            _RBW = SoftKeyInfoFactory.CreateInstance(_RBW);
            _RBW.LabelText1 = "Res BW";
            _RBW.HelpContext = 0x00007794;
            _RBW.Position = 0;
            _RBW.SelectedDataParameter = _dataDictionary["Resolution Band Width"] as INumericParameter;
            // The key edits the bandwidth value, while its binary toggle flips the auto flag
            // between Sense and Manual.
            _RBW.SelectedBooleanParameter = _dataDictionary["Resolution Bandwidth Auto"] as IBooleanParameter;
            _RBW.BinaryLeftText = "Sense";
            _RBW.BinaryRightText = "Manual";
            _RBW.ButtonStyle = ActiveFunctionStyle.Binary;
            ActiveFunction = _RBW;
            #endregion

        }

        protected virtual void AddKeys(object[] args)
        {
            if (_RBW != null)
                Add(_RBW);
        }
        #endregion

    }
}
