/*
 * Builds the view display panel: two mutually exclusive keys pick the Normal or Measurement
 * Results view and a rotary key turns the disturbance indicator line on or off.
 */
using Agilent.SA.Application;
using Agilent.SA.Data.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_normal;
        protected IOneOfNSelectionSoftKeyInfo m_measResults;
        protected IRotarySoftKeyInfo m_distIndicattorLine;

        public ViewDisplayPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "ViewDisplayPanelInfo";
            Title = SoftpanelResources.ViewDisplayTitle;
            HelpContext = 3439;

            // Position 3 is left free; these keys take 1 and 2 and the rotary key takes 4.
            m_normal = AddOneOfnSelectionKey(ImmediateActionStyle.Top, SoftpanelResources.Normal);
            m_normal.ButtonData = View.Normal;
            m_normal.HelpContext = 47101;
            m_normal.Position = 1;

            m_measResults = AddOneOfnSelectionKey(ImmediateActionStyle.Top, SoftpanelResources.MeasResults);
            m_measResults.ButtonData = View.MeasurementResults;
            m_measResults.HelpContext = 47102;
            m_measResults.Position = 2;

            // Grouping both keys in one list bound to the View parameter lets a key press write
            // its ButtonData into the parameter and a parameter change highlight the matching key.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_normal, m_measResults });
            oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.View);
            OneOfNInfoListCollection.Add(oneOfNList);

            m_distIndicattorLine = AddRotaryKey(RotaryStyle.Top, SoftpanelResources.DistIndicatorLine);
            m_distIndicattorLine.Position =4;
            m_distIndicattorLine.HelpContext = 47100;
            // The On and Off elements carry true and false, which the rotary key applies to the
            // bound boolean parameter.
            m_distIndicattorLine.AddElement(SoftpanelResources.On, true);
            m_distIndicattorLine.AddElement(SoftpanelResources.Off, false);
            m_distIndicattorLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DistIndicatorLine);
        }
    }

   
}
