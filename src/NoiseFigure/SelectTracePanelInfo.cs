/*
 * Builds a two-key one-of-N panel that chooses whether the selected marker reads Trace 1 or Trace
 * 2. The constructor gets the marker-trace enum array and the selected-marker parameter from the
 * dictionary before AddKeys runs, because AddKeys uses one to index the other. Picking a key sets
 * the bound array element through the one-of-N list, and the click handler then leaves the panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using Keysight.SA.Measurements.NoiseFigure;


namespace Agilent.SA.Measurements.NoiseFigure
{
    public class SelectTracePanelInfo : SoftPanelInfo
    {
        #region Initialization
        public SelectTracePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Both lookups must come before AddKeys, which indexes m_MarkerTrace with
            // m_SelectedMarker.Value.
            m_MarkerTrace = dic.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_SelectedMarker = dic.SafeGet<IIntParameter>("SelectedMarker");
            
            AddKeys();
        }
        private void AddKeys()
        {
            Name = "SelectTracePanel";
            HelpContext = 27575;
            Title = Application.ResourceCatalog.SoftpanelResources.SelectTraceTitle;

            
            m_Trace1Button = AddOneOfN("m_Trace1Button",String.Format(
                Application.ResourceCatalog.SoftpanelResources.TraceFormat, 1));
            m_Trace2Button = AddOneOfN("m_Trace1Button",String.Format(
                Application.ResourceCatalog.SoftpanelResources.TraceFormat, 2));


            // ButtonData is the enum value each key stands for within the one-of-N list bound
            // below.
            m_Trace1Button.ButtonData = NoiseFigureEnums.MarkerTraceEnum.Trace1;
            m_Trace2Button.ButtonData = NoiseFigureEnums.MarkerTraceEnum.Trace2;
            m_Trace1Button.HelpContext = 27575;
            m_Trace2Button.HelpContext = 27575;

            m_List = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Trace1Button, m_Trace2Button });
            // The selected-marker value is treated as 1-based: marker 1 binds element 0 and marker
            // 2 binds element 1. The binding is made only once, at construction, so the list
            // follows whichever marker was selected when the panel was built.
            m_List.BindParameter = m_MarkerTrace[m_SelectedMarker.Value-1];
            OneOfNInfoListCollection.Add(m_List);
        }
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label)
        {
            IOneOfNSelectionSoftKeyInfo keyInfo = null;
            // The variable is still null here, so only its declared type matters to the factory.
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Name = name;
            keyInfo.ButtonStyle = ImmediateActionStyle.Normal;
            keyInfo.SetMultilineLabels(label);
            // Each key returns to the previous panel when clicked.
            keyInfo.Click = (sender,e) => Previous();
            this.Add(keyInfo);
            

            return keyInfo;
        }
        #endregion

        private IOneOfNSelectionSoftKeyInfo m_Trace1Button;
        private IOneOfNSelectionSoftKeyInfo m_Trace2Button;
        private OneOfNInfoList m_List;

        private IEnumParameterArray m_MarkerTrace;
        private IIntParameter m_SelectedMarker;
    }


}
