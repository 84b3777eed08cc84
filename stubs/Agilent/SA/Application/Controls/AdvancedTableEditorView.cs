// Stand-in for the host's advanced table editor view: a results view with a TableEditorControl docked beside the result controls it lays out
// (the common table editor view is one).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class AdvancedTableEditorView : ResultsView {
        /// <summary>The data lock, seen by derived classes ahead of the WinForms DataObject their usings also import.</summary>
        protected static class DataObject {
            public static object SyncRoot {
                get { return Keysight.SA.Data.DataObject.SyncRoot; }
            }
        }

        private readonly TableEditorControl _tableEditorResult;
        /// <summary>The table and its title as a designer lays them out.</summary>
        protected readonly Control _tableView = new Control();
        protected readonly Control _tableTitle = new Control();
        private readonly EventConnectionManager _eventConnectionManager = new EventConnectionManager();
        private readonly List<Control> _results = new List<Control>();

        public AdvancedTableEditorView(IMeasurement meas) {
            _tableEditorResult = new TableEditorControl(meas);
            _tableEditorResult.Name = "TableEditorResult";
            _tableEditorResult.DesiredSize = new Size(33, 100);
            // The view's handlers follow their parameters from the start, while the view is shown or not.
            _eventConnectionManager.Connect();
        }

        public TableEditorControl TableEditorResult {
            get { return _tableEditorResult; }
        }

        public EventConnectionManager EventConnectionManager {
            get { return _eventConnectionManager; }
        }

        /// <summary>One flag a laid-out result: true when it is docked beside the editor.</summary>
        public bool[] DockedControl { get; set; }

        /// <summary>The views laid out beside the editor: result controls, or any control (a graph).</summary>
        public void LayoutView(params Control[] results) {
            _results.Clear();
            _results.AddRange(results);
        }

        /// <summary>Shows the editor with the docked results side by side and connects the view's events.</summary>
        public void AddDockedResults() {
            List<Control> controls = new List<Control>();
            controls.Add(_tableEditorResult);
            for (int i = 0; i < _results.Count; i++) {
                if (DockedControl == null || i >= DockedControl.Length || DockedControl[i]) {
                    if (_results[i] is ResultControl) ((ResultControl)_results[i]).DesiredSize = new Size(67, 100);
                    controls.Add(_results[i]);
                }
            }
            AddLayout("TableEditorLayout", LayoutType.HorizontalMinMax, controls);
            ActiveLayout("TableEditorLayout", 1);
            _eventConnectionManager.Connect();
        }
    }
}
