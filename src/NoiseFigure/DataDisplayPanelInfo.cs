/*
 * Builds the data display soft panel from three one-of-N keys: current trace, memory, and current
 * trace plus memory. The keys form one group bound to the DataDisplay enum parameter, and each key
 * carries its enum value as ButtonData. A handler on the reference-trace-valid boolean enables the
 * two memory-based keys only while that flag is true. CreatSoftKeys must run before the group and
 * ButtonData lines, because those lines dereference the key fields it assigns.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using System;
    using Keysight.SA.Data;

    public class DataDisplayPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Trace;
        private IOneOfNSelectionSoftKeyInfo m_Memory;
        private IOneOfNSelectionSoftKeyInfo m_TraceMemory;
        /// <summary>
        /// This is read only by RefTraceValidValueChanged to decide whether memory data can be
        /// chosen.
        /// </summary>
        private IBooleanParameter m_RefTraceValid;
         

        public DataDisplayPanelInfo(IDataDictionary dic)
            :base(dic)
        {
            m_RefTraceValid = dic.SafeGet<IBooleanParameter>(NameStrings.RefTraceValid);

            CreatSoftKeys();

            // The group order matches the key positions 0, 1 and 2 set in CreatSoftKeys.
            var oneOfNInfoList = new OneOfNInfoList(m_Trace, m_Memory, m_TraceMemory);
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DataDisplay);
            OneOfNInfoListCollection.Add(oneOfNInfoList); // add to OneOfNList for TSP

            // ButtonData is the value each key stands for in the bound group; for example, the
            // Memory key corresponds to MemoryOnly.
            m_Trace.ButtonData = NoiseFigureEnums.DataDisplay.TraceOnly;
            m_Memory.ButtonData = NoiseFigureEnums.DataDisplay.MemoryOnly;
            m_TraceMemory.ButtonData = NoiseFigureEnums.DataDisplay.TracePlusMemory;

            // The handler is attached to the flag's "AfterValueChanged" event by name. Nothing
            // here ever disables m_Trace, so only the memory-based keys follow the flag.
            AddEventInfo(m_RefTraceValid, RefTraceValidValueChanged, "AfterValueChanged", true);

            HelpContext = 28076;
        }

        /// <summary>
        /// Casts the flag to IParameter&lt;bool&gt; to read its value; a false value disables both
        /// Memory and Current Trace+Memory, and a true value re-enables them.
        /// </summary>
        private void RefTraceValidValueChanged(object sender, EventArgs e)
        {
            m_Memory.Enabled = ((IParameter<bool>)m_RefTraceValid).Value;
            m_TraceMemory.Enabled = ((IParameter<bool>)m_RefTraceValid).Value;
        }

        /// <summary>
        /// Creates the three keys and gives each one a position from 0 to 2 and a branch context of
        /// ReturnToPrevious before adding it to the panel.
        /// </summary>
        private void CreatSoftKeys()
        {
            m_Trace = SoftKeyInfoFactory.CreateInstance(m_Trace);
            m_Memory = SoftKeyInfoFactory.CreateInstance(m_Memory);
            m_TraceMemory = SoftKeyInfoFactory.CreateInstance(m_TraceMemory);

            // m_Trace
            this.m_Trace.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_Trace.Enabled = true;
            // The trace key starts in the Selected state, while the other two start in Normal.
            this.m_Trace.KeyState = SoftKeyStates.Selected;
            this.m_Trace.SetMultilineLabels("Current Trace");
            this.m_Trace.Name = "m_Trace";
            this.m_Trace.Position = 0;
            this.m_Trace.UserEnabled = true;
            this.m_Trace.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_Trace.Visible = true;
            this.m_Trace.HelpContext = 28076;
            Add(m_Trace);

            // m_Memeory
            this.m_Memory.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_Memory.Enabled = true;
            this.m_Memory.KeyState = SoftKeyStates.Normal;
            this.m_Memory.SetMultilineLabels("Memory");
            this.m_Memory.Name = "m_Memory";
            this.m_Memory.Position = 1;
            this.m_Memory.UserEnabled = true;
            this.m_Memory.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_Memory.Visible = true;
            this.m_Memory.HelpContext = 28076;
            Add(m_Memory);
            // m_TraceMemory

            this.m_TraceMemory.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_TraceMemory.Enabled = true;
            this.m_TraceMemory.KeyState = SoftKeyStates.Normal;
            // The newline splits the label over two lines.
            this.m_TraceMemory.SetMultilineLabels("Current Trace+\nMemory");
            this.m_TraceMemory.Name = "m_TraceMemory";
            this.m_TraceMemory.Position = 2;
            this.m_TraceMemory.UserEnabled = true;
            this.m_TraceMemory.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_TraceMemory.Visible = true;
            this.m_TraceMemory.HelpContext = 28076;
            Add(m_TraceMemory);
        }
    }
}
