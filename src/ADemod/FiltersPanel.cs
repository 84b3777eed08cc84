/*
 * Builds the Filters soft panel, a set of one-of-N menu keys that let the user pick high-pass,
 * low-pass, band-pass and de-emphasis filter settings. Each key is bound to a parameter looked up
 * by name in the data dictionary passed to the constructor, so a choice on the key writes straight
 * to that parameter. The band-pass choices depend on the dictionary's save/recall name: "FMSTereo"
 * gets a stereo enum with an extra A-weighted entry. The de-emphasis key is built only when the
 * dictionary holds a "Deemphasis" entry. Keys sit at positions 0 to 3 in build order.
 */
using Agilent.SA.Vsa;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;

using Keysight.SA.Data;

using Agilent.SA.Vsa.UnknownRefPower;

namespace Agilent.SA.Measurements.ADemod
{
    internal class FiltersPanel : SoftPanelInfo
    {
        /// <summary>
        /// Kept from the constructor. It is read again only for the save/recall name check that
        /// picks the band-pass choice list.
        /// </summary>
        private IDataDictionary m_data;

        IOneOfNMenuSoftKeyInfo m_hpFilter;
        IOneOfNMenuSoftKeyInfo m_lpFilter;
        IOneOfNMenuSoftKeyInfo m_deemphasis;
        IOneOfNMenuSoftKeyInfo m_bpFilter;

        public FiltersPanel(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            Name = "FiltersPanel";
            Title = SoftpanelResources.FiltersTitle;
            HelpContext = 27169; //Filters

            // Each choice added below takes the enum value written to the bound parameter, its
            // label and its own help context. The choices appear in the order they are added.
            m_hpFilter = SoftKeyInfoFactory.CreateInstance(m_hpFilter);
            m_hpFilter.ButtonStyle = OneOfNBranchStyle.MultilineFunction;
            m_hpFilter.SetMultilineLabels(SoftpanelResources.HighpassFilter);
            m_hpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp);
            m_hpFilter.MenuTitle = SoftpanelResources.HighpassFilterTitle;
            // If the dictionary has no "HPFilter" entry, or the entry is not an IParameter, the
            // "as" cast gives null and the key has no parameter.
            m_hpFilter.Param = data["HPFilter"] as IParameter;
            m_hpFilter.Add(HPFilter.Off, SoftpanelResources.Off, 27171); //Off, HP Filter Off
            m_hpFilter.Add(HPFilter.Hz20, "20 Hz", 27172); //20 Hz
            m_hpFilter.Add(HPFilter.Hz50, "50 Hz", 27173); //50 Hz
            m_hpFilter.Add(HPFilter.Hz300, "300 Hz", 27174); //300 Hz
            m_hpFilter.HelpContext = 27170; //HP Filter
            m_hpFilter.Position = 0;
            Add(m_hpFilter);

            m_lpFilter = SoftKeyInfoFactory.CreateInstance(m_lpFilter);
            m_lpFilter.ButtonStyle = OneOfNBranchStyle.MultilineFunction;
            m_lpFilter.SetMultilineLabels(SoftpanelResources.LowpassFilter);
            m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp);
            m_lpFilter.MenuTitle = SoftpanelResources.LowpassFilterTitle;
            m_lpFilter.Param = data["LPFilter"] as IParameter;
            m_lpFilter.Add(LPFilter.Off, SoftpanelResources.Off, 27177); //Off, LP Filter Off
            m_lpFilter.Add(LPFilter.Hz300, "300 Hz", 27178); //300 Hz
            m_lpFilter.Add(LPFilter.kHz3, "3 kHz", 27179); //3 kHz
            m_lpFilter.Add(LPFilter.kHz15, "15 kHz", 27180); //15 kHz
            m_lpFilter.Add(LPFilter.kHz30, "30 kHz", 27181); //30 kHz
            m_lpFilter.Add(LPFilter.kHz80, "80 kHz", 27182); //80 kHz
            m_lpFilter.Add(LPFilter.kHz300, "300 kHz", 27183); //300 kHz                        
            m_lpFilter.HelpContext = 27176; //LP Filter
            m_lpFilter.Position = 1;
            Add(m_lpFilter);

            m_bpFilter = SoftKeyInfoFactory.CreateInstance(m_bpFilter);
            m_bpFilter.ButtonStyle = OneOfNBranchStyle.MultilineFunction;
            m_bpFilter.SetMultilineLabels(SoftpanelResources.BandpassFilter);
            m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp);
            m_bpFilter.MenuTitle = SoftpanelResources.BandpassFilterTitle;
            m_bpFilter.Param = data["BPFilter"] as IParameter;

            // The name test chooses between two enum types for the same "BPFilter" parameter. The
            // values added must match the parameter's enum type, so the stereo measurement gets
            // the BPFilter_Stereo values.
            if((m_data as ISaveRecallable).Name != "FMSTereo")
            {
                //if FMA or FMS or PM, Bandpass Filter = Off, CCITT
                m_bpFilter.Add(BPFilter.Off, SoftpanelResources.Off, 27193); //Off, BP Filter Off
                m_bpFilter.Add(BPFilter.CCITT, "CCITT", SoftpanelResources.BandpassSupp, 27198); //CCITT
            }
            else
            {
                //FMStereo
                m_bpFilter.Add(BPFilter_Stereo.Off, SoftpanelResources.Off, 27193);
                // Off and CCITT reuse the same help contexts as the non-stereo branch. Only
                // A-weighted has a help context of its own.
                m_bpFilter.Add(BPFilter_Stereo.CCITT, "CCITT", SoftpanelResources.BandpassSupp, 27198);
                m_bpFilter.Add(BPFilter_Stereo.Aweighted, SoftpanelResources.AWeighted, SoftpanelResources.BandpassSupp, 27273);
            }



            m_bpFilter.HelpContext = 27175; //BP Filter
            m_bpFilter.Position = 2;
            Add(m_bpFilter);


            // When the entry is missing, m_deemphasis stays null, position 3 stays empty and the
            // panel shows three keys.
            if (data["Deemphasis"] != null)
            {
                m_deemphasis = SoftKeyInfoFactory.CreateInstance(m_deemphasis);
                // Unlike the three filter keys, this one uses the plain Menu style and sets no
                // supplemental text.
                m_deemphasis.ButtonStyle = OneOfNBranchStyle.Menu;
                m_deemphasis.SetMultilineLabels(SoftpanelResources.DeEmphasis);
                m_deemphasis.MenuTitle = SoftpanelResources.DeEmphasisTitle;
                m_deemphasis.Param = data["Deemphasis"] as IParameter;
                m_deemphasis.Add(Deemphasis.Off, SoftpanelResources.Off, 27185); //Off, Deemphasis Off;
                m_deemphasis.Add(Deemphasis.us25, "25 µs", 27186); //25 µs
                m_deemphasis.Add(Deemphasis.us50, "50 µs", 27187); //50 µs
                m_deemphasis.Add(Deemphasis.us75, "75 µs", 27188); //75 µs
                m_deemphasis.Add(Deemphasis.us750, "750 µs", 27189); //750 µs
                m_deemphasis.HelpContext = 27184; //de-emphasis Filter
                m_deemphasis.Position = 3;
                Add(m_deemphasis);
            }

        }
    }
}
