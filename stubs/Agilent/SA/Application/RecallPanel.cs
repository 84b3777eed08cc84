// Stand-in for the host's Recall panel: a panel with keys of its own: Trace (opens the measurement's trace recall panel),
// Sequence (opens the panel its BranchContext holds, the sequence recall panel) and the trace update key, laid out when its control is made and each time it is shown.
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class RecallPanel : SoftPanel {
        private readonly BranchButton _trace = new BranchButton();
        private readonly BranchButton _sequence = new BranchButton();
        private readonly ImmediateActionButton _traceUpdate = new ImmediateActionButton();

        public RecallPanel() : this(null) {
        }

        public RecallPanel(IDataDictionary data) : base(data) {
            Title = "Recall";
            _trace.LabelText1 = "Trace";
            _sequence.LabelText1 = "Sequence";
            _traceUpdate.LabelText1 = "Trace Update";
            _sequence.BranchContext = new RecallSequencePanel();
            _trace.Click += (s, e) => {
                SoftPanelContainer container = ParentControl as SoftPanelContainer;
                if (container != null) container.SetContext(new SoftPanelActivationInfo(RecallTracePanelType, m_data));
            };
            _sequence.Click += (s, e) => OnClickRecallSequence(s, e);
            Controls.Add(_trace);
            Controls.Add(_sequence);
            Controls.Add(_traceUpdate);
            // The keys are laid out again each time the panel is shown.
            ActiveContext += (s, e) => SetSoftKeys();
        }

        protected virtual Type RecallTracePanelType {
            get { return typeof(RecallTracePanelInfo); }
        }

        /// <summary>The Sequence key; its BranchContext is the panel it opens.</summary>
        protected BranchButton RecallSequenceButton {
            get { return _sequence; }
        }

        protected ImmediateActionButton TraceUpdateButton {
            get { return _traceUpdate; }
        }

        protected override void OnCreateControl() {
            base.OnCreateControl();
            SetSoftKeys();
        }

        /// <summary>Lays out the keys: each is shown and enabled.</summary>
        protected virtual void SetSoftKeys() {
            _traceUpdate.Visible = true;
            _traceUpdate.Enabled = true;
        }

        /// <summary>Sequence: opens the panel the key's BranchContext holds.</summary>
        protected virtual void OnClickRecallSequence(object sender, EventArgs e) {
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            if (container != null) container.SetContext(_sequence.BranchContext);
        }
    }
}
