/*
 * Builds the first page of the marker trace panel: five fan-out keys, one per demodulation path.
 * Each key carries its path's traces as ButtonData and branches to a page of this same panel type.
 * The keys form one one-of-N list bound to the selected marker's trace parameter, so that
 * parameter decides which key shows as selected. CreatePathKey does the shared setup and also adds
 * each key to the panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.ADemod
{
    internal partial class MarkerTracePanelInfo
    {
        /// <summary>
        /// Page 1: one fan-out key for each path (MPX, Mono, Stereo, Left, Right). Each holds its path's
        /// traces, so the path of the selected marker's trace shows selected, and opens that path's page
        /// (pages 2 to 6, in the order the constructor builds them).
        /// </summary>
        private void InitializeMarkerTracePanel()
        {
            // Position places the key (0 to 4 down the page) and page is its target (2 to 6). MPX
            // alone also carries the RF spectrum trace, giving it six traces against five for the
            // others.
            m_MPX = CreatePathKey(m_MPX, SoftpanelResources.Mpx, 0, 2, MarkerTrace_Stereo.MarkerTrace_MPX_RFSpectrum,
                MarkerTrace_Stereo.MarkerTrace_MPX_Demod, MarkerTrace_Stereo.MarkerTrace_MPX_DemodAvg,
                MarkerTrace_Stereo.MarkerTrace_MPX_DemodMax, MarkerTrace_Stereo.MarkerTrace_MPX_DemodMin, MarkerTrace_Stereo.MarkerTrace_MPX_Spectrum);
            m_Mono = CreatePathKey(m_Mono, SoftpanelResources.MonoLR, 1, 3, MarkerTrace_Stereo.MarkerTrace_Mono_Demod,
                MarkerTrace_Stereo.MarkerTrace_Mono_DemodAvg, MarkerTrace_Stereo.MarkerTrace_Mono_DemodMax,
                MarkerTrace_Stereo.MarkerTrace_Mono_DemodMin, MarkerTrace_Stereo.MarkerTrace_Mono_Spectrum);
            m_Stereo = CreatePathKey(m_Stereo, SoftpanelResources.StereoLR, 2, 4, MarkerTrace_Stereo.MarkerTrace_Stereo_Demod,
                MarkerTrace_Stereo.MarkerTrace_Stereo_DemodAvg, MarkerTrace_Stereo.MarkerTrace_Stereo_DemodMax,
                MarkerTrace_Stereo.MarkerTrace_Stereo_DemodMin, MarkerTrace_Stereo.MarkerTrace_Stereo_Spectrum);
            m_Left = CreatePathKey(m_Left, SoftpanelResources.Left, 3, 5, MarkerTrace_Stereo.MarkerTrace_Left_Demod,
                MarkerTrace_Stereo.MarkerTrace_Left_DemodAvg, MarkerTrace_Stereo.MarkerTrace_Left_DemodMax,
                MarkerTrace_Stereo.MarkerTrace_Left_DemodMin, MarkerTrace_Stereo.MarkerTrace_Left_Spectrum);
            m_Right = CreatePathKey(m_Right, SoftpanelResources.Right, 4, 6, MarkerTrace_Stereo.MarkerTrace_Right_Demod,
                MarkerTrace_Stereo.MarkerTrace_Right_DemodAvg, MarkerTrace_Stereo.MarkerTrace_Right_DemodMax,
                MarkerTrace_Stereo.MarkerTrace_Right_DemodMin, MarkerTrace_Stereo.MarkerTrace_Right_Spectrum);

            OneOfNInfoList paths = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_MPX, m_Mono, m_Stereo, m_Left, m_Right });
            // The marker number is one-based, so marker 1 binds m_markerTrace[0]. The binding is
            // taken for whichever marker is selected when this runs.
            paths.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(paths);
        }

        private IOneOfNFanoutSoftKeyInfo CreatePathKey(IOneOfNFanoutSoftKeyInfo key, string label, int position, int page, params MarkerTrace_Stereo[] traces)
        {
            // The factory receives the field's current value and the result is returned, so each
            // caller must store it back into its own field.
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.ButtonStyle = OneOfNBranchStyle.SingleLine;
            key.SetMultilineLabels(label);
            key.ButtonData = traces;
            // Opens the same panel type, with the same constructor arguments, on the given page.
            key.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo), ConstructorArgs, page);
            key.Position = position;
            Add(key);
            return key;
        }
    }
}
