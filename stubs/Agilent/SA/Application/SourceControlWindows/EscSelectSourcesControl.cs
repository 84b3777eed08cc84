// Stand-in for the host's external source select result: a list of the source connection slots with the selected one highlighted.
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application.SourceControlWindows {
    [System.ComponentModel.DesignerCategory("")]
    public class EscSelectSourcesControl : ResultControl {
        private readonly IDataDictionary _data;
        private readonly ListView _list = new ListView();

        public EscSelectSourcesControl(IDataDictionary data) {
            _data = data;
            _list.Dock = DockStyle.Fill;
            _list.View = System.Windows.Forms.View.List;
            _list.HideSelection = false;
            _list.Name = "SourceList";
            Controls.Add(_list);
            _list.BringToFront();
        }

        /// <summary>Lists the slots 1..SourceOrder maximum, one line each.</summary>
        public void UpdateSourceListForm() {
            _list.Items.Clear();
            IIntParameter order = _data == null ? null : _data.SafeGetIfExists<IIntParameter>("SourceOrder");
            int count = order == null ? 0 : order.MaxValue;
            for (int i = 1; i <= count; i++)
                _list.Items.Add("Source " + i);
        }

        /// <summary>Highlights the slot named by SourceOrderSelected (1-based).</summary>
        public void SourceOrderSlct_ValueChanged(object sender, EventArgs e) {
            IIntParameter selected = _data == null ? null : _data.SafeGetIfExists<IIntParameter>("SourceOrderSelected");
            if (selected == null)
                return;
            int i = selected.Value - 1;
            if (i >= 0 && i < _list.Items.Count)
                _list.Items[i].Selected = true;
        }

        public void SetFocustoListView() {
            if (_list.CanFocus)
                _list.Focus();
        }
    }
}
