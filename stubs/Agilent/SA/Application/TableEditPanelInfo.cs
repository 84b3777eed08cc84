// Stand-in for the host's TableEditPanelInfo: the table editor panel (navigate, the two cell keys, insert and delete point) under the name the EMI limit editors derive from.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class TableEditPanelInfo : TableEditorPanelInfo {
        public TableEditPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
        }
    }
}
