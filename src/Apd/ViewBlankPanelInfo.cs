/*
 * Builds the View/Blank soft panel: four mutually exclusive keys, each standing for one pairing of
 * the selected trace's update and display flags. A click writes both flags for the selected trace
 * and returns to the previous panel. UpdateViewBlankHighlight does the reverse mapping and presses
 * down the key that matches the current flags. It is the panel's ActiveContext and also runs when
 * the selected trace or any of the first three update/display flags changes. The flag-to-name
 * pairing is the same one TracePanelInfo.UpdateContext uses for its supplemental text.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
    public class ViewBlankPanelInfo : SoftPanelInfo
    {
        private IEnumParameter m_selectedTrace;
        private IBooleanParameterArray m_traceUpdate;
        private IBooleanParameterArray m_traceDisplay;
        private IOneOfNSelectionSoftKeyInfo m_traceOn;
        private IOneOfNSelectionSoftKeyInfo m_view;
        private IOneOfNSelectionSoftKeyInfo m_blank;
        private IOneOfNSelectionSoftKeyInfo m_background;

        public ViewBlankPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
        {
            Title = SoftpanelResources.ViewBlankTitle;
            HelpContext = HelpContexts.ViewBlank;

            // These three parameters are cached once here and read by both the click handler and
            // the highlight method.
            m_selectedTrace = _dataDictionary.SafeGet<IEnumParameter>("Selected Trace");
            m_traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            m_traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");

            // Define softkeys and attributes

            m_traceOn = AddOneOfnSelectionKey(
                Agilent.SA.AppCommon.ImmediateActionStyle.Tab, SoftpanelResources.TraceOn);
            m_traceOn.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOn);
            m_traceOn.Click = OnSelectionClick;
            m_traceOn.Position = 0;

            m_view = AddOneOfnSelectionKey(
                Agilent.SA.AppCommon.ImmediateActionStyle.Tab, SoftpanelResources.View);
            m_view.SetMultilineSupplemental(SoftpanelResources.UpdateOffDisplayOn);
            m_view.Click = OnSelectionClick;
            m_view.Position = 1;

            m_blank = AddOneOfnSelectionKey(
                Agilent.SA.AppCommon.ImmediateActionStyle.Tab, SoftpanelResources.Blank);
            m_blank.SetMultilineSupplemental(SoftpanelResources.UpdateOffDisplayOff);
            m_blank.Click = OnSelectionClick;
            m_blank.Position = 2;

            m_background = AddOneOfnSelectionKey(
                Agilent.SA.AppCommon.ImmediateActionStyle.Tab, SoftpanelResources.Background);
            m_background.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOff);
            m_background.Click = OnSelectionClick;
            m_background.Position = 3;

            // Specific context information

            ActiveContext = UpdateViewBlankHighlight;

            // Registering the four keys as one one-of-N group makes them behave as a single
            // choice.
            OneOfNInfoList oneofnlist = new OneOfNInfoList(new IOneOfNSelectionInfo[]
            {
                m_traceOn, m_view, m_blank, m_background
            });
            OneOfNInfoListCollection.Add(oneofnlist);

            IBooleanParameterArray traceUpdate = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            IBooleanParameterArray traceDisplay = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;

            AddEventInfo(_dataDictionary["Selected Trace"], UpdateViewBlankHighlight, "AfterValueChanged");
            for (int i = 0; i < 3; i++)
            {
                AddEventInfo(traceUpdate[i] as IBooleanParameter, UpdateViewBlankHighlight, "AfterValueChanged");
                AddEventInfo(traceDisplay[i] as IBooleanParameter, UpdateViewBlankHighlight, "AfterValueChanged");
            }
        }

        private void OnSelectionClick(object sender, EventArgs e)
        {
            SoftKey selectedKey = sender as SoftKey;
            // If the sender is not a SoftKey or any parameter is missing, no flag is written, but
            // Previous() still runs.
            if (selectedKey != null &&
                m_selectedTrace != null &&
                m_traceUpdate != null &&
                m_traceDisplay != null)
            {
                // The selected-trace value is 1-based, so trace 1 writes element 0 of both arrays.
                int traceIndex = Convert.ToInt32(m_selectedTrace.Value) - 1;
                // The sender is matched against each key's underlying SoftKey to learn which of
                // the four pairings was chosen.
                if (selectedKey == m_traceOn.SoftKey)
                {
                    m_traceUpdate[traceIndex].Value = true;
                    m_traceDisplay[traceIndex].Value = true;
                }
                else if (selectedKey == m_view.SoftKey)
                {
                    m_traceUpdate[traceIndex].Value = false;
                    m_traceDisplay[traceIndex].Value = true;
                }
                else if (selectedKey == m_blank.SoftKey)
                {
                    m_traceUpdate[traceIndex].Value = false;
                    m_traceDisplay[traceIndex].Value = false;
                }
                else if (selectedKey == m_background.SoftKey)
                {
                    m_traceUpdate[traceIndex].Value = true;
                    m_traceDisplay[traceIndex].Value = false;
                }
            }

            // After any click the panel closes back to the one that opened it, normally the trace
            // panel.
            Previous();
        }

        private void UpdateViewBlankHighlight(object sender, EventArgs e)
        {
            // Raising all four keys first ensures that exactly one key is down after the branches
            // below.
            m_traceOn.KeyState = SoftKeyStates.Up;
            m_view.KeyState = SoftKeyStates.Up;
            m_blank.KeyState = SoftKeyStates.Up;
            m_background.KeyState = SoftKeyStates.Up;

            // The same pairing as the click handler: update on with display off marks Background,
            // and update off with display on marks View.
            if (m_traceUpdate[(int)m_selectedTrace.Value - 1].Value)
            {
                if (m_traceDisplay[(int)m_selectedTrace.Value - 1].Value)
                    m_traceOn.KeyState = SoftKeyStates.Down;
                else
                    m_background.KeyState = SoftKeyStates.Down;
            }
            else
            {
                if (m_traceDisplay[(int)m_selectedTrace.Value - 1].Value)
                    m_view.KeyState = SoftKeyStates.Down;
                else
                    m_blank.KeyState = SoftKeyStates.Down;
            }
        }
    }
}
