// Stand-in for the host's multi-window results views (DualHorzResultView and its siblings): named window slots whose result controls are laid out in proportion.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utils;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public abstract class SplitResultsView : ResultsView {
        private readonly Control[] _results;
        private readonly bool _vertical;

        protected SplitResultsView(int slots, bool vertical) {
            _results = new Control[slots];
            _vertical = vertical;
        }

        /// <summary>Percent of the view that the first window takes.</summary>
        public int Proportion { get; set; } = 60;

        /// <summary>The proportions the views name, as the first window's percent.</summary>
        public static class WindowProportion {
            public const int EqualAmounts = 50, EqualHorz = 50, Fifty_Half = 50, NoProportion = 50, TopEqualsBottom = 50,
                WindowsEqual = 50, DowsForUpwsPlus1To0 = 50, LeftPercent30 = 30, LeftSmall = 30, PixelWidth = 30, _30_70 = 30,
                Hi2LowRatio_2 = 67, R2Over3 = 67, WindowPropBottomSmaller = 67, TopBigger = 60, TopEighty = 80,
                TopOneThirdBottomTwoThirds = 33;
        }

        public event EventHandler RefreshEvent;

        protected Control GetResult(int slot) { return _results[slot]; }

        protected void SetResult(int slot, Control result) {
            if (_results[slot] == result) return;
            if (_results[slot] != null) Controls.Remove(_results[slot]);
            _results[slot] = result;
            // The results view's window list (CurrentWindow, NextWindow) holds the slots' controls.
            if (result != null) AddWindow(result);
            AssignResultControls();
        }

        /// <summary>Puts the slots' result controls into the view and lays them out.</summary>
        public void AssignResultControls() {
            SuspendLayout();
            foreach (Control c in _results)
                if (c != null && !Controls.Contains(c)) { c.Dock = DockStyle.None; Controls.Add(c); }
            ResumeLayout(false);
            LayoutSlots();
        }

        public void SafeBeginInvoke(MethodInvoker method) { ControlsHelper.SafeBeginInvoke(this, method); }


        protected override void Activate() { AssignResultControls(); }

        protected virtual void DoNextWindow() {
            NextWindow();
        }

        protected void OnRefreshEvent() { RefreshEvent?.Invoke(this, EventArgs.Empty); }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            LayoutSlots();
        }

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
            LayoutSlots();
        }

        // The first slot takes Proportion percent (of the height, or of the width when vertical);
        // the others share the rest.
        protected virtual void LayoutSlots() {
            List<Control> shown = new List<Control>();
            // Before the view shows, no child reads as visible: all slots are laid out then.
            foreach (Control c in _results) if (c != null && (c.Visible || !Visible)) shown.Add(c);
            if (shown.Count == 0) return;
            Rectangle r = ClientRectangle;
            if (shown.Count == 1) { shown[0].Bounds = r; return; }
            int first = (_vertical ? r.Width : r.Height) * Math.Max(1, Math.Min(99, Proportion)) / 100;
            int restEach = ((_vertical ? r.Width : r.Height) - first) / (shown.Count - 1);
            int pos = 0;
            for (int i = 0; i < shown.Count; i++) {
                int size = i == 0 ? first : restEach;
                shown[i].Bounds = _vertical ? new Rectangle(r.X + pos, r.Y, size, r.Height) : new Rectangle(r.X, r.Y + pos, r.Width, size);
                pos += size;
            }
        }

        // Takes a delegate (an Action) rather than an Action, so a lambda picks the MethodInvoker form.
        public void SafeBeginInvoke(Delegate method) { ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => method.DynamicInvoke())); }

        protected virtual void InActivate() { }
    }
}
