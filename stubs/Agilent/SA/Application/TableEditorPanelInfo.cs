// Stand-in for the host's TableEditorPanelInfo: the base of a table editor panel, with its navigate, column-entry and insert/delete point keys.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class TableEditorPanelInfo : SoftPanelInfo {
        protected IActiveFunctionSoftKeyInfo m_Navigate;
        protected IActiveFunctionSoftKeyInfo m_SoftkeyOne;
        protected IActiveFunctionSoftKeyInfo m_SoftkeyTwo;
        protected IImmediateActionSoftKeyInfo m_InsertPoint;
        protected IImmediateActionSoftKeyInfo m_DeletePoint;

        public TableEditorPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "TableEditor";
            m_Navigate = NewActiveKey("Navigate");
            m_SoftkeyOne = NewActiveKey("Frequency");
            m_SoftkeyTwo = NewActiveKey("Amplitude");
            m_InsertPoint = new ImmediateActionSoftKeyInfo();
            m_InsertPoint.SetMultilineLabels("Insert Point Below");
            Add(m_InsertPoint);
            m_DeletePoint = new ImmediateActionSoftKeyInfo();
            m_DeletePoint.SetMultilineLabels("Delete Point");
            Add(m_DeletePoint);
            ActiveFunction = m_Navigate;
        }

        /// <summary>The table editor's own disconnect, for a derived panel that bypasses its own override.</summary>
        protected void BaseDisconnectEvents() {
            base.DisconnectEvents();
        }

        private IActiveFunctionSoftKeyInfo NewActiveKey(string label) {
            IActiveFunctionSoftKeyInfo key = new ActiveFunctionSoftKeyInfo();
            key.SetMultilineLabels(label);
            Add(key);
            return key;
        }
    }
}
