/*
 * Supplies the ACP-specific dictionary parameters to MethodPanelInfoBase. Each override fetches an
 * "Acp"-prefixed entry through SafeGet. The entries are the selected offset, plus separate MS and
 * BS arrays for offset filter alpha and offset method. InitializePanelInfo runs the base setup
 * first, then adds an integration-bandwidth key and an RRC-weight key as one one-of-N group.
 * GetRrcFilterPanelType names RRCFilterPanelInfo as the panel type for the RRC filter.
 */
using System;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Acpr
{
    internal class MethodPanelInfo : MethodPanelInfoBase
    {

        public MethodPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }


        protected override IDoubleParameterArray OffsetFilterAlphaArrayMS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayMS"); }
        }

        protected override IDoubleParameterArray OffsetFilterAlphaArrayBS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS"); }
        }

        protected override IEnumParameter SelectedOffset
        {
            get { return _dataDictionary.SafeGet<IEnumParameter>("AcpSelectedOffset"); }
        }

        /// <summary>
        /// Each side has an enum array with a _UI suffix next to a boolean array under the plain
        /// name.
        /// </summary>
        protected override IEnumParameterArray OffsetMethodArrayBS_Ui
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayBS_UI"); }
        }
        protected override IBooleanParameterArray OffsetMethodArrayBS
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS"); }
        }
        protected override IEnumParameterArray OffsetMethodArrayMS_Ui
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayMS_UI"); }
        }
        protected override IBooleanParameterArray OffsetMethodArrayMS
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayMS"); }
        }

        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();
            // 7108 is used again below as the help context for both keys.
            SetNameTitleAndHelp(7108, 7026);
            CreateIntegBwKey(7108);
            CreateRrcWeightKey(7108);


            // Both keys must be created by the two calls above first, or this group would hold
            // null entries.
            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { 
                                                                                IntegBwKey
                                                                              , RrcWeightKey
                                                                          }
                                            );
            this.OneOfNInfoListCollection.Add(Selections);


        }

        protected override Type GetRrcFilterPanelType()
        {
            return typeof(RRCFilterPanelInfo);
        }
    }
}
