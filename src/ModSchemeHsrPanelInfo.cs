/*
 * The High Symbol Rate Modulation Scheme panel
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.SystemInternal;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using Agilent.SA.Utils;
using NSA = Agilent.SA.Application;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Builds the high symbol rate modulation scheme panel. It has an Auto Detect key on its own
    /// boolean parameter, plus QPSK, 16QAM and 32QAM keys grouped as one exclusive choice bound to
    /// ModSchemeHsr.
    /// </summary>
    public class ModSchemeHsrPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Not part of the group; it toggles ModSchemeHsrAuto whichever scheme key is selected.
        /// </summary>
        protected IAutoSoftKeyInfo _autoDetect;
        
        protected IOneOfNSelectionSoftKeyInfo _qpsk;
        protected IOneOfNSelectionSoftKeyInfo _qam16;
        protected IOneOfNSelectionSoftKeyInfo _qam32;


        public ModSchemeHsrPanelInfo(IDataDictionary dic) : this(dic, null) { }

        public ModSchemeHsrPanelInfo(IDataDictionary dic, Object[] constructorArgs) : base(dic, constructorArgs)
        {
            // Creates and adds the keys, which the group below needs to exist.
            InitializePanel();
            
            HelpContext = 5528;

            // Holds the three scheme keys in group order. Auto Detect is left out because it holds
            // a boolean, not a scheme value.
            var oneOfGroup1 = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _qpsk, _qam16, _qam32 });
            oneOfGroup1.BindParameter =  dic.SafeGet<IParameter>("ModSchemeHsr");


            OneOfNInfoListCollection.Add(oneOfGroup1);
            // A non-null first argument is called as an EventHandler with the completed panel. The
            // one-argument constructor passes null, so nothing is called.
            if (constructorArgs != null && constructorArgs.Length != 0 && constructorArgs[0] != null)
            {
                EventHandler eh = constructorArgs[0] as EventHandler;
                eh(this, System.EventArgs.Empty);
            }
        }

        private void InitializePanel()
        {
            // Each field is still null when passed in, and the factory's result replaces it.
            _autoDetect = SoftKeyInfoFactory.CreateInstance(_autoDetect);
            _qpsk       = SoftKeyInfoFactory.CreateInstance(_qpsk);
            _qam16       = SoftKeyInfoFactory.CreateInstance(_qam16);
            _qam32       = SoftKeyInfoFactory.CreateInstance(_qam32);


            // Name and label share the AutoDet resource text.
            _autoDetect.Name = _autoDetect.LabelText1 = SoftpanelResources.AutoDet;
            _autoDetect.BranchContext = ReturnToPrevious;
            // Links Auto Detect to the ModSchemeHsrAuto boolean entry.
            _autoDetect.SelectedBooleanParameter  = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");

           
            _qpsk.Name = _qpsk.LabelText1 = EnumUtils.GetGuiName(GsmHsrModSchemeType.QPSK);
            // ButtonData ties the key to its GsmHsrModSchemeType value within the group.
            _qpsk.ButtonData = GsmHsrModSchemeType.QPSK;
            _qpsk.BranchContext = ReturnToPrevious;

            _qam16.Name = _qam16.LabelText1 = EnumUtils.GetGuiName(GsmHsrModSchemeType.QAM16);
            _qam16.ButtonData = GsmHsrModSchemeType.QAM16;
            _qam16.BranchContext = ReturnToPrevious;

            _qam32.Name = _qam32.LabelText1 = EnumUtils.GetGuiName(GsmHsrModSchemeType.QAM32);
            _qam32.ButtonData = GsmHsrModSchemeType.QAM32;
            _qam32.BranchContext = ReturnToPrevious;

            // The add order sets the key layout, with Auto Detect first.
            Add(_autoDetect);
            Add(_qpsk);
            Add(_qam16);
            Add(_qam32);
            Title = Name = SoftpanelResources.HSRHB;

            // The constructor assigns HelpContext = 5528 right after this method returns, so 5528
            // is the value the panel ends up with.
            HelpContext = 5529;

        }

        /// <summary>
        /// accessor for the auto soft key
        /// </summary>
        public IAutoSoftKeyInfo AutoDetect
        {
            get
            {
                // Returns the same instance added to the panel, so any change made through it
                // shows on the panel.
                return this._autoDetect;
            }
        }
        /// <summary>
        /// accessor for the qpsk soft key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Qpsk
        {
            get
            {
                return this._qpsk;
            }
        }
        /// <summary>
        /// accessor for the qam16 soft key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Qam16
        {
            get
            {
                return this._qam16;
            }
        }
        /// <summary>
        /// accessor for the qam32 soft key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Qam32
        {
            get
            {
                return this._qam32;
            }

        }

    }
}
