/*
 * Hosts a Session's view in a form and drives it either from on-screen keys or from text commands.
 * Every action goes to the Session first (PressHardKey, PressSoftKey, Enter), and then
 * RefreshPanel rebuilds the soft-key column so the buttons match the session's current panel. A
 * panel context change in the view and the form's Load event trigger the same rebuild. RunCommand
 * is the scripted path: it splits a line into a verb and the rest, redraws the container,
 * dispatches the verb, and writes every failure to the given writer instead of throwing, so a
 * script keeps running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;

namespace MeasHost {
    /// <summary>
    /// The window: the view container in the middle, a row of hard keys above it, the active soft
    /// panel's keys as a column of buttons on the right, and a value entry for the active function.
    /// </summary>
    public class HostWindow : Form {
        private readonly Session _session;
        private readonly FlowLayoutPanel _softKeys = new FlowLayoutPanel();
        private readonly Label _panelTitle = new Label();
        private readonly TextBox _entry = new TextBox();

        public HostWindow(Session session) {
            _session = session;
            Text = "MeasHost - " + session.Container.GetType().Name;
            ClientSize = new Size(1100, 700);

            var hardKeys = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            // The buttons are Session.HardKeys followed by File, Save and Recall. Each click
            // lambda captures that iteration's name, so a button always presses its own key.
            foreach (string name in Session.HardKeys.Concat(new[] { "File", "Save", "Recall" })) {
                var button = new Button { Text = name, AutoSize = true };
                button.Click += (s, e) => { _session.PressHardKey(name); RefreshPanel(); };
                hardKeys.Controls.Add(button);
            }

            var side = new Panel { Dock = DockStyle.Right, Width = 180 };
            _panelTitle.Dock = DockStyle.Top;
            _panelTitle.Height = 30;
            _softKeys.Dock = DockStyle.Fill;
            _softKeys.FlowDirection = FlowDirection.TopDown;
            _softKeys.WrapContents = false;
            _softKeys.AutoScroll = true;
            side.Controls.Add(_softKeys);
            // The title is added after the fill panel, so WinForms docks it first (later-added
            // controls dock first) and the key column takes the space under it.
            side.Controls.Add(_panelTitle);

            var entryRow = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            _entry.Width = 200;
            var enter = new Button { Text = "Enter", AutoSize = true };
            enter.Click += (s, e) => { _session.Enter(_entry.Text); RefreshPanel(); };
            entryRow.Controls.Add(new Label { Text = "Value", AutoSize = true });
            entryRow.Controls.Add(_entry);
            entryRow.Controls.Add(enter);

            session.View.Dock = DockStyle.Fill;
            Controls.Add(session.View);
            Controls.Add(side);
            Controls.Add(entryRow);
            // Because it is added last, the hard-key row docks first and spans the full width at
            // the top. The entry row then takes the bottom, the side column the right, and the
            // view fills what is left.
            Controls.Add(hardKeys);
            // Keeps the soft-key column in step when the panel changes by any route other than
            // these buttons.
            session.View.PanelBase.CurrentContextChanged += (s, e) => RefreshPanel();
            Load += (s, e) => RefreshPanel();
        }

        /// <summary>Rebuilds the soft-key column from the current panel.</summary>
        private void RefreshPanel() {
            // With no current panel the title is blanked, but the session's own keys below are
            // still shown.
            SoftPanelInfo panel = _session.Panel;
            _softKeys.Controls.Clear();
            _panelTitle.Text = panel == null ? "" : panel.Title;
            // A panel with keys of its own: a button a key, which presses it as `soft` does.
            foreach (Agilent.SA.AppCommon.SoftKey key in _session.OwnKeys()) {
                string label = Session.LabelOf(key);
                var button = new Button { Text = label + "\n" + Session.StateOf(key), Width = 160, Height = 44, Enabled = key.Enabled };
                // The press goes by label through the session, which is the lookup the soft
                // command uses, rather than through the key object.
                button.Click += (s, e) => { _session.PressSoftKey(label); RefreshPanel(); };
                _softKeys.Controls.Add(button);
            }
            if (panel == null)
                return;
            foreach (ISoftKeyInfo key in panel.VisibleKeys) {
                var button = new Button {
                    Text = key.Label + (string.IsNullOrEmpty(key.StateText) ? "" : "\n" + key.StateText),
                    Width = 160, Height = 44, Enabled = key.Enabled,
                };
                // These keys are pressed directly on their info object. The column is then rebuilt
                // because the press may change the panel.
                button.Click += (s, e) => { key.Press(); RefreshPanel(); };
                _softKeys.Controls.Add(button);
            }
        }

        /// <summary>Runs one command line; returns false for quit.</summary>
        public bool RunCommand(string line, TextWriter output) {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            // Example: "  soft Span  Center " trims to "soft Span  Center" and the first space is
            // at 4, so verb is "soft" and rest is "Span  Center" with its inner spaces kept. A
            // line with no space, such as "show", gives an empty rest.
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            // A user presses a key on a screen that shows its results: draw them first, as the draw
            // timer does between a user's presses (scripted lines come faster than its ticks).
            if (verb != "" && verb != "quit") {
                try {
                    // A drawing failure is reported but does not stop the command.
                    _session.Container.Redraw();
                } catch (Exception e) {
                    output.WriteLine("error: drawing the results: " + e.GetType().Name + ": " + e.Message);
                    Console.Error.WriteLine(e);
                }
            }
            try {
                switch (verb) {
                    case "":
                        return true;
                    case "quit":
                        Close();
                        // False tells the caller to stop feeding lines.
                        return false;
                    case "key":
                        if (!_session.PressHardKey(rest))
                            output.WriteLine("no hard key " + rest);
                        break;
                    case "soft":
                        if (!_session.PressSoftKey(rest))
                            output.WriteLine("no soft key " + rest);
                        break;
                    case "enter":
                        if (!_session.Enter(rest))
                            output.WriteLine("no active function");
                        break;
                    case "show":
                        _session.Show(output);
                        break;
                    default:
                        output.WriteLine("commands: key NAME, soft LABEL, enter VALUE, show, quit");
                        break;
                }
            } catch (Exception e) {
                // The type and message go to the output and the full exception to standard error.
                // The method still refreshes and returns true.
                output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
            RefreshPanel();
            return true;
        }
    }
}
