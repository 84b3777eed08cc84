/*
 * Builds the filter-type sub-panel with six selection keys, each carrying one RtsaFilterType value
 * as its ButtonData. The keys are grouped into a single OneOfNInfoList whose BindParameter is the
 * RtsaRBWShape parameter, which is the link between the keys and the stored shape. Each key's
 * Click only returns to the previous panel. The bandwidth panel reads the same parameter through
 * its change handler, so adding a filter type means adding a key here, an entry in the list and a
 * case in its switch.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaFilterTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_gaussianBtn;
        private IOneOfNSelectionSoftKeyInfo m_flattopBtn;
        private IOneOfNSelectionSoftKeyInfo m_blackmanHarrisBtn;
        private IOneOfNSelectionSoftKeyInfo m_rectangularBtn;
        private IOneOfNSelectionSoftKeyInfo m_hanningBtn;
        private IOneOfNSelectionSoftKeyInfo m_kaiserBtn;

        /// <summary>
        /// Same dictionary entry ("RtsaRBWShape") that RtsaBWPanelInfo watches, which is how a
        /// choice here reaches that panel's readback.
        /// </summary>
        private IEnumParameter m_rtsaRbwShape;

        public RtsaFilterTypePanelInfo(IDataDictionary data) : base(data, data)
        {
            // Must be looked up before AddKeys, which assigns this field as the list's bound
            // parameter.
            m_rtsaRbwShape = data.SafeGet<IEnumParameter>("RtsaRBWShape");
            AddKeys();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.FilterTypeTitle;
            Name = "m_filterType";

            this.HelpContext = 52015;

            // add keys
            m_gaussianBtn = SoftKeyInfoFactory.CreateInstance(m_gaussianBtn);
            m_gaussianBtn.Name = "m_gaussianBtn";
            m_gaussianBtn.ButtonStyle = ImmediateActionStyle.AutoOnly;
            m_gaussianBtn.SetMultilineLabels(SoftpanelResources.Gaussian);
            // The enum value this key represents; each of the six keys carries a distinct value
            // matching one case in the bandwidth panel's switch.
            m_gaussianBtn.ButtonData = RtsaFilterType.Gaussian;
            m_gaussianBtn.HelpContext = 52016;
            // Click only navigates back; this class writes nothing to the parameter itself,
            // leaving that to the bound list.
            m_gaussianBtn.Click = (o, e) => Previous();
            this.Add(m_gaussianBtn);

            m_flattopBtn = SoftKeyInfoFactory.CreateInstance(m_flattopBtn);
            m_flattopBtn.Name = "m_gaussianBtn";
            m_flattopBtn.ButtonStyle = ImmediateActionStyle.AutoOnly;
            m_flattopBtn.SetMultilineLabels(SoftpanelResources.Flattop);
            m_flattopBtn.ButtonData = RtsaFilterType.Flattop;
            m_flattopBtn.HelpContext = 52017;
            m_flattopBtn.Click = (o, e) => Previous();
            this.Add(m_flattopBtn);

            m_blackmanHarrisBtn = SoftKeyInfoFactory.CreateInstance(m_blackmanHarrisBtn);
            m_blackmanHarrisBtn.Name = "m_blackmanHarrisBtn";
            m_blackmanHarrisBtn.ButtonStyle = ImmediateActionStyle.AutoOnly;
            m_blackmanHarrisBtn.SetMultilineLabels(SoftpanelResources.BlackmanHarris);
            m_blackmanHarrisBtn.ButtonData = RtsaFilterType.BlackmannHarris;
            m_blackmanHarrisBtn.HelpContext = 52018;
            m_blackmanHarrisBtn.Click = (o, e) => Previous();
            this.Add(m_blackmanHarrisBtn);

            m_rectangularBtn = SoftKeyInfoFactory.CreateInstance(m_rectangularBtn);
            m_rectangularBtn.Name = "m_rectangularBtn";
            m_rectangularBtn.ButtonStyle = ImmediateActionStyle.AutoOnly;
            m_rectangularBtn.SetMultilineLabels(SoftpanelResources.Rectangular);
            m_rectangularBtn.ButtonData = RtsaFilterType.Rectangular;
            m_rectangularBtn.HelpContext = 52019;
            m_rectangularBtn.Click = (o, e) => Previous();
            this.Add(m_rectangularBtn);

            m_hanningBtn = SoftKeyInfoFactory.CreateInstance(m_hanningBtn);
            m_hanningBtn.Name = "m_hanningBtn";
            m_hanningBtn.ButtonStyle = ImmediateActionStyle.AutoOnly;
            m_hanningBtn.SetMultilineLabels(SoftpanelResources.Hanning);
            m_hanningBtn.ButtonData = RtsaFilterType.Hanning;
            m_hanningBtn.HelpContext = 52020;
            m_hanningBtn.Click = (o, e) => Previous();
            this.Add(m_hanningBtn);

            m_kaiserBtn = SoftKeyInfoFactory.CreateInstance(m_kaiserBtn);
            m_kaiserBtn.Name = "m_kaiserBtn";
            m_kaiserBtn.ButtonStyle = ImmediateActionStyle.AutoOnly;
            m_kaiserBtn.SetMultilineLabels(SoftpanelResources.Kaiser);
            m_kaiserBtn.ButtonData = RtsaFilterType.Kaiser;
            m_kaiserBtn.HelpContext = 52021;
            m_kaiserBtn.Click = (o, e) => Previous();
            this.Add(m_kaiserBtn);
            
            // Every key must appear in this array to be bound; a key left out would still be shown
            // but would not be tied to the parameter.
            OneOfNInfoList filterTypesToBindKey = new OneOfNInfoList(new IOneOfNSelectionInfo[] { 
                m_gaussianBtn, 
                m_flattopBtn, 
                m_blackmanHarrisBtn, 
                m_rectangularBtn, 
                m_hanningBtn,
                m_kaiserBtn});                                    
                 
            // Binding happens after all keys exist and before the list is registered with the
            // panel's OneOfNInfoListCollection.
            filterTypesToBindKey.BindParameter = m_rtsaRbwShape;
            this.OneOfNInfoListCollection.Add(filterTypesToBindKey);
        }
    }
}
