// Stand-in for the host's provider of the application's own panels: one panel a type, made with its parameterless constructor when first asked for, or added by the caller.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.SA.AppCommon {
    public class AppPanelProvider {
        private readonly Dictionary<Type, Control> _panels = new Dictionary<Type, Control>();

        public Control this[Type type] {
            get {
                Control panel;
                if (!_panels.TryGetValue(type, out panel) && type.GetConstructor(Type.EmptyTypes) != null) {
                    panel = (Control)Activator.CreateInstance(type);
                    _panels[type] = panel;
                }
                return panel;
            }
        }

        public bool Contains(Type type) {
            return _panels.ContainsKey(type);
        }

        public void Add(Control panel) {
            _panels[panel.GetType()] = panel;
        }
    }
}
