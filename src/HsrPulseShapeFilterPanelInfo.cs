/*
 * The HSR Pulse Shape Filter panel
 */
using NSA = Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Builds a panel of two exclusive pulse shape filter keys, HSR and Wide, grouped and bound to
    /// the HsrPulseShapeFilter parameter.
    /// </summary>
    public class HsrPulseShapeFilterPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _narrow;
        private IOneOfNSelectionSoftKeyInfo _wide;
        

        /// <summary>
        /// Only the data dictionary is taken, and null goes to the base as constructor args, so no
        /// creation callback is run here.
        /// </summary>
        public HsrPulseShapeFilterPanelInfo(IDataDictionary dic):base(dic,null)
        {
            // Creates the keys before the group below references them.
            InitializePanel();

            HelpContext = 5531;

            // The array order is the group order, and the group reads and writes
            // HsrPulseShapeFilter through BindParameter.
            var oneOfGroup1 = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _narrow, _wide });
            oneOfGroup1.BindParameter =  dic.SafeGet<IParameter>("HsrPulseShapeFilter");
            OneOfNInfoListCollection.Add(oneOfGroup1);
     }

        private void InitializePanel()
        {
            _narrow = SoftKeyInfoFactory.CreateInstance(_narrow);
            _wide = SoftKeyInfoFactory.CreateInstance(_wide);
          
            // The Narrow key shows the GUI name of the HSR enum value rather than the word Narrow,
            // and its ButtonData carries that same HSR value.
            _narrow.Name = _narrow.LabelText1 = EnumUtils.GetGuiName(GsmHsrPulseShapeFilter.HSR);
            _narrow.ButtonData = GsmHsrPulseShapeFilter.HSR;
            _narrow.BranchContext = ReturnToPrevious;


            _wide.Name = _wide.LabelText1 = EnumUtils.GetGuiName(GsmHsrPulseShapeFilter.Wide);
            _wide.ButtonData = GsmHsrPulseShapeFilter.Wide;
            // Choosing either key returns to the previous panel.
            _wide.BranchContext = ReturnToPrevious;
            
            Add(_narrow);
            Add(_wide);
            // Title and Name share the HSRFilter resource text.
            Title = Name = SoftpanelResources.HSRFilter;
        }

        /// <summary>
        /// accessor for the Narrow soft key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Narrow
        {
            get
            {
                return this._narrow;
            }
        }



        /// <summary>
        /// accessor for the Wide soft key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Wide
        {
            get
            {
                return this._wide;
            }
        }
    }
}
