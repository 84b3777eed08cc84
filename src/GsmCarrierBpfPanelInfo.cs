/*
 * The GSM Carrier BPF panel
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
    /// Builds the carrier bandpass filter panel. It has an Auto key tied to its own boolean
    /// parameter, and Single and Multi keys that form one exclusive group bound to the
    /// CarrierBandpassFilter parameter.
    /// </summary>
    public class GsmCarrierBpfPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Auto stays outside the one-of-N group, so its state lives in the
        /// CarrierBandpassFilterAuto boolean rather than in the filter choice.
        /// </summary>
        private IAutoSoftKeyInfo _auto;
        private IOneOfNSelectionSoftKeyInfo _single;
        private IOneOfNSelectionSoftKeyInfo _multi;

        public GsmCarrierBpfPanelInfo(IDataDictionary dic) : this(dic, null) { }

        public GsmCarrierBpfPanelInfo(IDataDictionary dic, Object[] constructorArgs) : base(dic, constructorArgs)
        {
            // Must come first, because the statements below dereference the keys and place them
            // into the group.
            InitializePanel();

            // The panel gets this help context, while each of its three keys is given -1 just
            // below.
            HelpContext = 5546;

            ((ISoftKeyInfo)_auto).HelpContext = -1;
            ((ISoftKeyInfo)_single).HelpContext = -1;
            ((ISoftKeyInfo)_multi).HelpContext = -1;

            // Single and Multi become one one-of-N group, and BindParameter links that group to
            // the filter parameter looked up in the dictionary.
            var oneOfGroup1 = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _single, _multi });
            oneOfGroup1.BindParameter =  dic.SafeGet<IParameter>("CarrierBandpassFilter");      
            OneOfNInfoListCollection.Add(oneOfGroup1);
            // A supplied first argument is taken as an EventHandler and called once with this
            // panel, after the group is registered, so the caller sees a complete panel. The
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
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _single = SoftKeyInfoFactory.CreateInstance(_single);
            _multi = SoftKeyInfoFactory.CreateInstance(_multi);

            // The chained assignment gives Name and the visible label the same text.
            _auto.Name = _auto.LabelText1 = SoftpanelResources.Auto;
            _auto.BranchContext = ReturnToPrevious;
            _auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("CarrierBandpassFilterAuto");

            _single.Name = _single.LabelText1 = EnumUtils.GetGuiName(GsmCarrierBandpassFilter.Single);
            // ButtonData carries the enum value that this key stands for within the group bound to
            // CarrierBandpassFilter.
            _single.ButtonData = GsmCarrierBandpassFilter.Single;
            _single.BranchContext = ReturnToPrevious;

            _multi.Name = _multi.LabelText1 = EnumUtils.GetGuiName(GsmCarrierBandpassFilter.Multi);
            // MultiText style lets the key show the two supplemental lines set below, so
            // "(Adjacent Carrier" and "Rejection)" appear under the Multi label.
            _multi.ButtonStyle = AppCommon.ImmediateActionStyle.MultiText;
            _multi.ButtonData = GsmCarrierBandpassFilter.Multi;
            _multi.BranchContext = ReturnToPrevious;
            _multi.SupplementalText = "(Adjacent Carrier";
            _multi.SupplementalText2 = "Rejection)";

            // Keys are added in the order they are laid out.
            Add(_auto);
            Add(_single);
            Add(_multi);
            Title = Name = SoftpanelResources.CarrierBPF;
        }

        /// <summary>
        /// accessor for the auto soft key
        /// </summary>
        public IAutoSoftKeyInfo Auto
        {
            get
            {
                return this._auto;
            }
        }
        /// <summary>
        /// accessor for the single soft key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Single
        {
            get
            {
                return this._single;
            }
        }
        public IOneOfNSelectionSoftKeyInfo Multi
        {
            get
            {
                return this._multi;
            }
        }
    }
}
