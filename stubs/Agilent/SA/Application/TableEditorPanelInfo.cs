// Stand-in for the host's TableEditorPanelInfo: the base of a table editor panel, with its navigate, column-entry and insert/delete point keys, over the table editor control its args name.
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class TableEditorPanelInfo : SoftPanelInfo {
        protected IActiveFunctionSoftKeyInfo m_Navigate;
        protected IActiveFunctionSoftKeyInfo m_SoftkeyOne;
        protected IActiveFunctionSoftKeyInfo m_SoftkeyTwo;
        protected IImmediateActionSoftKeyInfo m_InsertPoint;
        protected IImmediateActionSoftKeyInfo m_DeletePoint;
        private readonly TableEditorControl _table;

        /// <summary>args: the editor state, the TableEditorControl, the two column captions, the title (then what the derived panel reads).</summary>
        public TableEditorPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "TableEditor";
            _table = Arg(args, 1) as TableEditorControl;
            string title = Arg(args, 4) as string;
            if (title != null) Title = title;
            m_Navigate = NewActiveKey("Navigate");
            m_SoftkeyOne = NewActiveKey(Arg(args, 2) as string ?? "Frequency");
            m_SoftkeyTwo = NewActiveKey(Arg(args, 3) as string ?? "Amplitude");
            m_InsertPoint = new ImmediateActionSoftKeyInfo();
            m_InsertPoint.SetMultilineLabels("Insert Point Below");
            Add(m_InsertPoint);
            m_DeletePoint = new ImmediateActionSoftKeyInfo();
            m_DeletePoint.SetMultilineLabels("Delete Point");
            Add(m_DeletePoint);
            ActiveFunction = m_Navigate;
        }

        /// <summary>Moves the table's selection to the next cell: the next column, or the first column of the next row.</summary>
        public void NextCell() {
            DataGridView grid = _table == null ? null : _table.Grid;
            if (grid == null || grid.RowCount == 0 || grid.ColumnCount == 0) return;
            DataGridViewCell cell = grid.CurrentCell;
            int column = cell == null ? 0 : cell.ColumnIndex + 1;
            int row = cell == null ? 0 : cell.RowIndex;
            if (column >= grid.ColumnCount) {
                column = 0;
                row++;
            }
            if (row < grid.RowCount) grid.CurrentCell = grid[column, row];
        }

        /// <summary>The table editor's own disconnect, for a derived panel that bypasses its own override.</summary>
        protected void BaseDisconnectEvents() {
            base.DisconnectEvents();
        }

        private static object Arg(object[] args, int index) {
            return args != null && index < args.Length ? args[index] : null;
        }

        private IActiveFunctionSoftKeyInfo NewActiveKey(string label) {
            IActiveFunctionSoftKeyInfo key = new ActiveFunctionSoftKeyInfo();
            key.SetMultilineLabels(label);
            Add(key);
            return key;
        }
    }
}
