/*
 * Panel for choosing which trace the currently selected marker reads from. Three normal trace keys
 * and three frequency-scan trace keys form a single one-of-N group. That group is bound to the
 * element of the MarkerTraceEnum array that belongs to the selected marker. The binding is
 * refreshed when SelectedMarker changes and whenever the panel becomes the active context, so it
 * always follows the current marker. Choosing a key returns to the previous panel.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	public class MarkerTracePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Holds one trace choice per marker, indexed by marker number minus one.
		/// </summary>
		private IEnumParameterArray m_MarkerTraceArray;
		private IIntParameter m_SelectedMarker;
        private IOneOfNSelectionSoftKeyInfo m_trace1, m_trace2, m_trace3, m_FSTrace1, m_FSTrace2, m_FSTrace3;
		public MarkerTracePanelInfo(IDataDictionary data) : base(data)
		{
			m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_SelectedMarker  = data.SafeGet<IIntParameter>("SelectedMarker");
			AddKeys();
			// Keeps the group's binding in step when another marker is selected while the panel is
			// built.
			AddEventInfo(m_SelectedMarker, new EventHandler(OnSelectedMarkerChanged), "AfterValueChanged", true);

            // Rebinding on activation covers marker changes made while this panel was not shown.
            this.ActiveContext = delegate(object sender, EventArgs eventArgs)
            {
                OnSelectedMarkerChanged(sender, eventArgs);
            };	
		}

        private void AddKeys()
        {
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTrace;
            Name = "_MarkerTrace";
            HelpContext = (int)HelpTopics.Mc_ifmon_marker_trace;
            m_trace1 = AddOneOfN("m_trace1", string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceFormat, 1));
            m_trace2 = AddOneOfN("m_trace2", string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceFormat, 2));
            m_trace3 = AddOneOfN("m_trace3", string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceFormat, 3));
            // Gives a two-line label: the frequency scan text, then the trace format filled with
            // the number, for example 1.
            m_FSTrace1 = AddOneOfN("m_FSTrace1", string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FreqScan + "\r\n" + 
                                                               Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceFormat, 1));
            
            m_FSTrace2 = AddOneOfN("m_FSTrace2", string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FreqScan + "\r\n" +
                                                               Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceFormat, 2));
            
            m_FSTrace3 = AddOneOfN("m_FSTrace3", string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FreqScan + "\r\n" +
                                                               Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceFormat, 3));

            // ButtonData ties each key to the MarkerTraceEnum value it stands for within the bound
            // parameter.
            m_trace1.ButtonData = MarkerTraceEnum.Trace1;
            m_trace2.ButtonData = MarkerTraceEnum.Trace2;
            m_trace3.ButtonData = MarkerTraceEnum.Trace3;
            m_FSTrace1.ButtonData = MarkerTraceEnum.FreqScan1;
            m_FSTrace2.ButtonData = MarkerTraceEnum.FreqScan2;
            m_FSTrace3.ButtonData = MarkerTraceEnum.FreqScan3;

            // All six keys share one group, which OnSelectedMarkerChanged addresses as index 0.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trace1, m_trace2, m_trace3, m_FSTrace1, m_FSTrace2, m_FSTrace3 });
            OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label)
        {
            IOneOfNSelectionSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Name = name;
            keyInfo.ButtonStyle = ImmediateActionStyle.Default;
            keyInfo.SetMultilineLabels(label);
            // After a selection the soft panel returns to the one shown before.
            keyInfo.BranchContext = ReturnToPrevious;
            Add(keyInfo);
            return keyInfo;
        }

        protected void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // Example: marker 1 binds array element 0, and marker 3 binds element 2.
            OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];  // 1 ==> 0
        }
	}
}
