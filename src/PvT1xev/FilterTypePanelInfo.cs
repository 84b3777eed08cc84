/*
 * Builds the filter type sub-panel reached from the bandwidth panel's filter key. Two one-of-N
 * keys, Gaussian and flat top, each carry an RBWType value and are grouped in one list bound to
 * PVT_IFFilterType. Every key's click calls Previous().
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application; //for softkeyInfoFactory
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.PvT1xev
{
    class FilterTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _gaussianKey;
        private IOneOfNSelectionSoftKeyInfo _flatTopKey;
        ResourceManager _res;

        public FilterTypePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

            // Panel info
            Title = SoftpanelResources.FilterTypeTitle;
            Name = this.ToString();
            HelpContext = 28801;

            // Create the keys
            _gaussianKey = AddOneOfN(SoftpanelResources.Gaussian,SoftpanelResources.Gaussian,_res.GetString("NormalSupp"));
            _flatTopKey = AddOneOfN(SoftpanelResources.Flattop,SoftpanelResources.Flattop,null);


            // ButtonData attaches the RBWType value that each key stands for in the list bound
            // below.
            _gaussianKey.ButtonData =PhysicsEnums.RBWType.Gaussian;
            _flatTopKey.ButtonData = PhysicsEnums.RBWType.Flattop;



            // Add that closes the one of N info
            OneOfNInfoList list = new OneOfNInfoList(
                _gaussianKey,
                _flatTopKey
            );
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PVT_IFFilterType");
            OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(String name, String label, string supp = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);

            key.SetMultilineLabels(label);

            // Null, empty or whitespace-only text leaves the key without a supplemental label.
            if (!String.IsNullOrWhiteSpace(supp))
            {
                key.SetMultilineSupplemental(supp);
            }
            key.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(key);
            return key;
        }



    }
}
