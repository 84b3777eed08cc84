/*
 * Builds the output format panel: HTML and PDF keys form a one-of-N group bound to the measurement
 * result output format parameter, and choosing either one returns to the previous soft panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MeasResultOutputFormatPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_html;
        IOneOfNSelectionSoftKeyInfo m_pdf;


        public MeasResultOutputFormatPanelInfo(IDataDictionary data) : base(data)
        {
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.OutputFormatTitle;
            HelpContext = 33087;

            //Add HTML button
            m_html = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.HTML);
            ((IOneOfNSelectionInfo)m_html).ButtonData = MeasResultOutputFormat.OUTPUT_FORMAT_HTML;
            ((ISoftKeyInfo)m_html).UserEnabled = true;
            ((ISoftKeyInfo)m_html).HelpContext = 33087;
            ((ISoftKeyInfo)m_html).Position = 0;
            ((ISoftKeyInfo)m_html).Click = OnClick;

            //Add PDF button
            m_pdf = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PDF);
            ((IOneOfNSelectionInfo)m_pdf).ButtonData = MeasResultOutputFormat.OUTPUT_FORMAT_PDF;
            ((ISoftKeyInfo)m_pdf).UserEnabled = true;
            ((ISoftKeyInfo)m_pdf).HelpContext = 33087;
            ((ISoftKeyInfo)m_pdf).Position = 1;
            ((ISoftKeyInfo)m_pdf).Click =OnClick;


            // The binding is what records the HTML or PDF choice; the click handler only
            // navigates.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(m_html, m_pdf);
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.MeasResultOutputFormat);
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }    

        /// <summary>
        /// Navigates back through the parent container; when the parent is not a
        /// SoftPanelContainer, the click only changes the selection.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Agilent.SA.AppCommon.SoftPanelContainer container = ParentControl as Agilent.SA.AppCommon.SoftPanelContainer;
            if (container != null)
                container.Previous();

        }


    }
}
