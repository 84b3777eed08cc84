/*
 * Method panel for inner offsets: property overrides point MethodPanelInfoBase at the inner-offset
 * filter alpha arrays, the method arrays and the selected-offset entry. InitializePanelInfo then
 * builds a one-of-N choice between the integration bandwidth key and the RRC weighting key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    internal class InnerOffsetMethodPanelInfo : MethodPanelInfoBase
    {
        public InnerOffsetMethodPanelInfo(IDataDictionary dic, object[] args) : base(dic, args) {}

        protected override IDoubleParameterArray OffsetFilterAlphaArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayMS");
            }
        }

        protected override IDoubleParameterArray OffsetFilterAlphaArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayBS");
            }
        }

        /// <summary>
        /// Typed as IEnumParameter here, unlike the object-typed SelectedOffset of the limits
        /// panel.
        /// </summary>
        protected override IEnumParameter SelectedOffset
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameter>("AcpSelectedInnerOffset");
            }
        }

        /// <summary>
        /// An enum UI array is kept alongside each boolean method array, one pair for BS and one
        /// for MS.
        /// </summary>
        protected override IEnumParameterArray OffsetMethodArrayBS_Ui
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetMethodArrayBS_UI");
            }
        }

        protected override IBooleanParameterArray OffsetMethodArrayBS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayBS");
            }
        }

        protected override IEnumParameterArray OffsetMethodArrayMS_Ui
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetMethodArrayMS_UI");
            }
        }

        protected override IBooleanParameterArray OffsetMethodArrayMS
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayMS");
            }
        }

        /// <summary>
        /// The base initializes first; then name, title and help come from 7131 and 7026, both keys
        /// use help 7131, and the two keys are grouped into one selection list and registered with
        /// the collection.
        /// </summary>
        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();
            SetNameTitleAndHelp(7131, 7026);
            CreateIntegBwKey(7131);
            CreateRrcWeightKey(7131);
            _selections = new OneOfNInfoList(IntegBwKey, RrcWeightKey);
            OneOfNInfoListCollection.Add(Selections);
        }

        /// <summary>
        /// RRC filter settings open InnerRrcFilterPanelInfo, so the alpha values edited there are
        /// the inner-offset ones.
        /// </summary>
        protected override Type GetRrcFilterPanelType()
        {
            return typeof(InnerRrcFilterPanelInfo);
        }
    }
}
