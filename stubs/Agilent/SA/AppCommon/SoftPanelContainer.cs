// Stand-in for the host's SoftPanelContainer, the panel manager: makes the panel a context asks for, keeps the way back, and owns the active function.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class SoftPanelContainer : UserControl {
        public delegate void CreatePanelInfoEventHandler(object sender, PanelInfoCreatedEventArgs ea);

        private const int MaxHistory = 32;
        private readonly List<Context> _history = new List<Context>();
        private readonly ActiveFunctionControl _activeFunction = new ActiveFunctionControl();

        private sealed class Context {
            public SoftPanelInfo Info;
            public Control Panel;
        }

        /// <summary>Raised when a panel info has been made, before it becomes current.</summary>
        public event CreatePanelInfoEventHandler PanelInfoCreated;

        /// <summary>Raised when a new panel has become current.</summary>
        public event EventHandler ContextAdded;

        /// <summary>Raised whenever the current panel changes (a new one, or back to a previous one).</summary>
        public event EventHandler CurrentContextChanged;

        /// <summary>The data dictionary handed to the panels this manager makes; the host sets it.</summary>
        public IDataDictionary DataDictionary { get; set; }

        /// <summary>The application's own panels (scroll, import and export panels), one a type, made when first asked for.</summary>
        public AppPanelProvider AppPanelProvider { get; } = new AppPanelProvider();

        /// <summary>The active function; setting another control's takes over what it edits.</summary>
        public ActiveFunctionControl ActiveFunction {
            get { return _activeFunction; }
            set { if (value != null && value != _activeFunction) _activeFunction.SelectedObject = value.SelectedObject; }
        }

        /// <summary>The current panel info; null when the current panel is a plain SoftPanel or none is open.</summary>
        public SoftPanelInfo CurrentContextInfo {
            get { return _history.Count == 0 ? null : _history[_history.Count - 1].Info; }
        }

        /// <summary>The control of the current panel.</summary>
        public SoftPanel CurrentContext {
            get {
                if (_history.Count == 0) return null;
                Context current = _history[_history.Count - 1];
                return current.Panel as SoftPanel ?? (current.Info == null ? null : current.Info.SoftPanel);
            }
        }

        /// <summary>The current panel info (as CurrentContextInfo).</summary>
        public SoftPanelInfo GetCurrentInformation() {
            return CurrentContextInfo;
        }

        /// <summary>Shows the current panel again (its keys as they are now).</summary>
        public void RefreshCurrent() {
            if (CurrentContextChanged != null) CurrentContextChanged(this, EventArgs.Empty);
        }

        /// <summary>Opens the panel the activation info names and makes it current.</summary>
        public void SetContext(SoftPanelActivationInfo info) {
            if (info == null) return;
            if (info == SoftPanelInfo.ReturnToPrevious) {
                Previous();
                return;
            }
            if (info.Panel != null) {
                SetContext(info.Panel);
                return;
            }
            Context context = new Context();
            if (info.PanelInfo != null) {
                context.Info = info.PanelInfo;
            } else {
                object made = Create(info.PanelType, info.Args);
                context.Info = made as SoftPanelInfo;
                context.Panel = made as Control;
            }
            if (context.Info != null) {
                context.Info.Initialize();
                if (info.PageToDisplay > 0) context.Info.CurrentPage = info.PageToDisplay;
                if (PanelInfoCreated != null) PanelInfoCreated(this, new PanelInfoCreatedEventArgs(context.Info));
            }
            Push(context);
            if (ContextAdded != null) ContextAdded(this, EventArgs.Empty);
        }

        /// <summary>Opens a panel of the given panel info type.</summary>
        public void SetContext(Type panelType) {
            SetContext(new SoftPanelActivationInfo(panelType));
        }

        /// <summary>Shows a soft panel control as the current panel.</summary>
        public void SetContext(SoftPanel panel) {
            if (panel == null) return;
            // The current panel set again (a screen re-applying its menu) is shown again as it is.
            if (panel == CurrentContext) {
                RefreshCurrent();
                return;
            }
            Context context = new Context();
            context.Panel = panel;
            Push(context);
            if (ContextAdded != null) ContextAdded(this, EventArgs.Empty);
        }

        /// <summary>Drops from the panels to go back to every one of the type (or a type derived from it), the current one aside.</summary>
        public void ScrubStack(Type panelType) {
            for (int i = _history.Count - 2; i >= 0; i--) {
                SoftPanelInfo info = _history[i].Info;
                if (info != null && panelType.IsInstanceOfType(info)) _history.RemoveAt(i);
            }
        }

        /// <summary>Goes back to the panel shown before the current one; does nothing at the first panel.</summary>
        public void Previous() {
            if (_history.Count < 2) return;
            Context current = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
            Leave(current, true);
            Show(_history[_history.Count - 1], true);
        }

        /// <summary>Makes the context current; the panel it replaces is left after that, so its DisconnectEvents sees the new current panel.</summary>
        private void Push(Context context) {
            Context previous = _history.Count > 0 ? _history[_history.Count - 1] : null;
            _history.Add(context);
            if (previous != null) Leave(previous, false);
            if (_history.Count > MaxHistory) _history.RemoveAt(0);
            Show(context, false);
        }

        private void Leave(Context context, bool isPrevious) {
            if (context.Info != null) context.Info.Deactivate();
            else (context.Panel as SoftPanel)?.RaiseInactive(isPrevious);
        }

        private void Show(Context context, bool isPrevious) {
            if (context.Info != null) {
                context.Info.Activate(this, isPrevious);
                context.Panel = context.Info.SoftPanel;
            } else {
                SoftPanel panel = context.Panel as SoftPanel;
                if (panel != null) panel.ParentControl = this;
                _activeFunction.SelectedObject = null;
                if (panel != null) panel.RaiseActive(isPrevious);
            }
            SuspendLayout();
            Controls.Clear();
            if (context.Panel != null) {
                context.Panel.Dock = DockStyle.Fill;
                Controls.Add(context.Panel);
            }
            ResumeLayout();
            if (CurrentContextChanged != null) CurrentContextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes the panel through the constructor its arguments fit: (dictionary, args), then
        /// (dictionary, each arg), then (each arg), but (dictionary) before (dictionary, no args);
        /// when the caller hands a dictionary first, its
        /// arguments are the constructor's own and (each arg) comes first.
        /// </summary>
        private object Create(Type type, object[] args) {
            if (type == null) throw new ArgumentException("The activation info names no panel type.");
            args = args ?? new object[0];
            List<object[]> forms = new List<object[]>();
            if (args.Length > 0 && args[0] is IDataDictionary) forms.Add(args);
            // With no arguments, the constructor that takes none besides the dictionary comes first.
            if (args.Length > 0) forms.Add(new object[] { DataDictionary, args });
            object[] withDictionary = new object[args.Length + 1];
            withDictionary[0] = DataDictionary;
            Array.Copy(args, 0, withDictionary, 1, args.Length);
            forms.Add(withDictionary);
            if (args.Length == 0) forms.Add(new object[] { DataDictionary, args });
            forms.Add(args);
            foreach (object[] form in forms) {
                foreach (ConstructorInfo ctor in type.GetConstructors()) {
                    if (!Fits(ctor.GetParameters(), form)) continue;
                    try {
                        return ctor.Invoke(form);
                    } catch (TargetInvocationException e) {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        throw;
                    }
                }
            }
            throw new MissingMethodException("No constructor of " + type.FullName + " takes the arguments of its activation info.");
        }

        private static bool Fits(ParameterInfo[] parameters, object[] values) {
            if (parameters.Length != values.Length) return false;
            for (int i = 0; i < parameters.Length; i++) {
                Type t = parameters[i].ParameterType;
                object v = values[i];
                if (v == null) {
                    if (t.IsValueType && Nullable.GetUnderlyingType(t) == null) return false;
                } else if (!t.IsInstanceOfType(v)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Opens the panel; without addToHistory it takes the current panel's place, so Back skips the one it replaces.</summary>
        public void SetContext(SoftPanelActivationInfo info, bool addToHistory) {
            SetContext(info);
            if (!addToHistory)
                PopCurrentPanel();
        }

        /// <summary>Drops the panel under the current one from the history: the panel just opened takes its place.</summary>
        public void PopCurrentPanel() {
            if (_history.Count >= 2)
                _history.RemoveAt(_history.Count - 2);
        }
    }
}
