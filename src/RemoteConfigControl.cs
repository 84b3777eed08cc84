/*
 * Shows the remote analyzers held by an IRemoteConnectionInfoManager service as a six-column list,
 * under a fixed instruction label. The constructor gets the manager and subscribes the public
 * UpdateView to its change event. That handler marshals the work through
 * ControlsHelper.SafeBeginInvoke to the private UpdateView, which rebuilds every row. Picking a
 * row writes its position to the manager's HighlightedIndex, and each rebuild reads that value
 * back, so the highlight survives refreshes. OnLoad triggers the first fill, and both the rebuild
 * and the selection handler run under _lockView.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsAPI;
using WinCom = Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.StaphysLib.Shared;
using Agilent.SA.Utils;
using Agilent.SA.RemoteMeasurements;

namespace Agilent.SA.Measurements {
    /// <summary>
    /// This is where settings for Multi-Analyzer Measurement (MAM) are configured.
    /// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class RemoteConfigControl : WinCom.MetricsDisplayBase
    {
        #region private fields
        private System.Windows.Forms.Panel _panelInfo;
        private System.Windows.Forms.Label _lblInfo;
        private System.Windows.Forms.Panel panel03;
        private System.Windows.Forms.Panel panel02;
        private System.Windows.Forms.Panel panel01;
        private Agilent.SA.Forms.ListViewEx _lvexRemotes;
        private System.Windows.Forms.ColumnHeader _index;
        private System.Windows.Forms.ColumnHeader _selState;
        private System.Windows.Forms.ColumnHeader _state;
        private System.Windows.Forms.ColumnHeader _ipAddr;
        private System.Windows.Forms.ColumnHeader _port;
        private System.Windows.Forms.ColumnHeader _idn;
        private System.Windows.Forms.Panel _panelRemotes;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Taken from InstrumentServiceProvider in the constructor. It supplies the rows by
        /// position and stores the highlighted row index, with -1 meaning none.
        /// </summary>
        private IRemoteConnectionInfoManager _remoteConnInfoManager;
        /// <summary>
        /// Guards both the rebuild and the selection handler. Monitor locks are reentrant, so a
        /// SelectedIndexChanged raised on the same thread while UpdateView holds the lock does not
        /// block.
        /// </summary>
        private object _lockView = new object();
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteConfigControl()
        {
            // Must run first, because it creates _lblInfo and _lvexRemotes, which the rest of the
            // constructor uses.
            InitializeComponent();

            // create the remote connection list manager
            _remoteConnInfoManager = InstrumentServiceProvider.GetService<IRemoteConnectionInfoManager>();

            // register with list so we know when to update
            _remoteConnInfoManager.RemoteChangesEventHandler += UpdateView;

            // The line breaks and indents are built into the string, and the label is AutoSize, so
            // the text lays out exactly as written here.
            _lblInfo.Text =
"1. Select the desired analyzer from the remote analyzer list. Use the up and down arrow keys " +
"to move the highlighted selection to the\n" +
"     desired analyzer and then press \"Select Highlighted Analyzer\".\n" +
"2. The remote analyzer list includes any analyzer which you have previously used " +
"(unless you have deleted them) and any added while\n" +
"     in the \"Add Analyzer to List\" menu.\n" +
"3. To add an analyzer (which you will need to do before you can use a multi-analyzer " +
"measurement), press \"Add Analyzer to List\" and\n" +
"     enter the IP Address then press \"Add\".  If a supported analyzer is found at " +
"that address, it will be added to the list\n" +
"4. At any time you may use the \"Verify Highlighted Analyzer\", \"Delete Highlighted" +
" Analyzer\" or \"Delete All Analyzers\" keys to verify\n" +
"     the interface connection to the Highlighted Analyzer, delete the Highlighted" +
" Analyzer from the remote analyzer list or clear the\n" +
"     remote analyzer list.\n" +
"5. The maximum number of analyzers in the list is 10.  If 10 analyzers already" +
" exist in the list, the \"Add Analyzer to List\" softkey will be\n" +
"     grayed out.\n" +
"6. The \"Current Analyzer\" area indicates which one in the remote analyzer" +
" list is selected and its information.";

            // Both handlers move focus back to the list, so keyboard navigation keeps acting on
            // the analyzer rows.
            Invalidated += RemoteConfigControl_Invalidated;
            Validated += RemoteConfigControl_Validated;
        }
        #region event handling
        private void RemoteConfigControl_Validated(object sender, EventArgs e)
        {
            _lvexRemotes.Focus();
        }

        private void RemoteConfigControl_Invalidated(object sender, InvalidateEventArgs e)
        {
            _lvexRemotes.Focus();
        }

        private void _lvexRemotes_SelectedIndexChanged(object sender, EventArgs e)
        {
            lock (_lockView)
            {
                // Returns when the list is empty or nothing is selected, for example while
                // Items.Clear runs during a rebuild. In that case HighlightedIndex is left
                // unchanged.
                if (_lvexRemotes.Items.Count < 1 || _lvexRemotes.SelectedIndices == null ||
                    _lvexRemotes.SelectedIndices.Count < 1)
                {
                    return;
                }
                // MultiSelect is false, so the first selected index is the only one.
                int index = (int)_lvexRemotes.SelectedIndices[0];

                _lvexRemotes.BeginUpdate();
                // Selection and focus are set again only when the row is not already selected.
                // This keeps the selected row and the focused row the same.
                if (!_lvexRemotes.Items[index].Selected)
                {
                    _lvexRemotes.Items[index].Selected = true;
                    _lvexRemotes.Items[index].Focused = true;
                }
                // Row positions match the manager's entries one to one, because UpdateView adds
                // them in manager order. The list index can therefore be stored directly as the
                // manager's highlighted index.
                _remoteConnInfoManager.HighlightedIndex = index;
                _lvexRemotes.EndUpdate();
            }
        }
        #endregion event handling

        #region UI update
        /// <summary>
        /// Overrides the base Load event handler to fill the remote analyzer list
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Null arguments are enough here, because the handler ignores them and only queues the
            // rebuild.
            UpdateView(null, null);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <value>true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.</value>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion UI update

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this._panelInfo = new System.Windows.Forms.Panel();
            this._lblInfo = new System.Windows.Forms.Label();
            this.panel03 = new System.Windows.Forms.Panel();
            this.panel02 = new System.Windows.Forms.Panel();
            this.panel01 = new System.Windows.Forms.Panel();
            this._lvexRemotes = new Agilent.SA.Forms.ListViewEx();
            this._index = new System.Windows.Forms.ColumnHeader();
            this._selState = new System.Windows.Forms.ColumnHeader();
            this._state = new System.Windows.Forms.ColumnHeader();
            this._ipAddr = new System.Windows.Forms.ColumnHeader();
            this._port = new System.Windows.Forms.ColumnHeader();
            this._idn = new System.Windows.Forms.ColumnHeader();
            this._panelRemotes = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._panelRemotes.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblInfo
            // 
            this._lblInfo.BackColor = System.Drawing.SystemColors.Control;
            this._lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblInfo.Location = new System.Drawing.Point(0, 0);
            this._lblInfo.Font = new Font(new FontFamily("Arial"), 10.0f, FontStyle.Regular);
            this._lblInfo.Name = "_lblInfo";
            this._lblInfo.Size = new System.Drawing.Size(784, 271);
            this._lblInfo.TabStop = false;
            this._lblInfo.AutoSize = true;
            // 
            // panel03
            // 
            this.panel03.BackColor = System.Drawing.SystemColors.Control;
            this.panel03.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel03.Location = new System.Drawing.Point(757, 10);
            this.panel03.Name = "panel03";
            this.panel03.Size = new System.Drawing.Size(25, 171);
            this.panel03.TabStop = false;
            // 
            // panel02
            // 
            this.panel02.BackColor = System.Drawing.SystemColors.Control;
            this.panel02.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel02.Location = new System.Drawing.Point(25, 0);
            this.panel02.Name = "panel02";
            this.panel02.Size = new System.Drawing.Size(757, 10);
            this.panel02.TabStop = false;
            // 
            // panel01
            // 
            this.panel01.BackColor = System.Drawing.SystemColors.Control;
            this.panel01.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel01.Location = new System.Drawing.Point(0, 0);
            this.panel01.Name = "panel01";
            this.panel01.Size = new System.Drawing.Size(25, 181);
            this.panel01.TabStop = false;
            // 
            // _panelInfo
            // 
            this._panelInfo.BackColor = System.Drawing.SystemColors.Control;
            this._panelInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._panelInfo.Controls.Add(this._lblInfo);
            this._panelInfo.Controls.Add(this.panel03);
            this._panelInfo.Controls.Add(this.panel02);
            this._panelInfo.Controls.Add(this.panel01);
            this._panelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelInfo.Location = new System.Drawing.Point(0, 0);
            this._panelInfo.Name = "_panelInfo";
            this._panelInfo.Size = new System.Drawing.Size(732, 291);
            this._panelInfo.TabStop = false;
            // 
            // _lvexRemotes
            // 
            this._lvexRemotes.Columns.AddRange(
                new System.Windows.Forms.ColumnHeader[] { this._index, this._selState, this._state, this._ipAddr, this._port, this._idn });
            this._lvexRemotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvexRemotes.FitToPage = false;
            this._lvexRemotes.Font = new System.Drawing.Font("Arial", 9F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lvexRemotes.FullRowSelect = true;
            this._lvexRemotes.GridLines = true;
            this._lvexRemotes.Header = "";
            this._lvexRemotes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvexRemotes.Location = new System.Drawing.Point(25, 10);
            this._lvexRemotes.MultiSelect = false;
            this._lvexRemotes.Name = "_lvexRemotes";
            this._lvexRemotes.Size = new System.Drawing.Size(732, 21);
            this._lvexRemotes.TabIndex = 1;
            this._lvexRemotes.TabStop = false;
            this._lvexRemotes.Title = "";
            this._lvexRemotes.UseCompatibleStateImageBehavior = false;
            this._lvexRemotes.View = System.Windows.Forms.View.Details;
            this._lvexRemotes.MultiSelect = false;

            this._lvexRemotes.SelectedIndexChanged += new System.EventHandler(this._lvexRemotes_SelectedIndexChanged);
            this._index.Text = "Ch";
            this._index.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._index.Width = 35;
            this._selState.Text = "Selected";
            this._selState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._selState.Width = 60;
            this._state.Text = "Verified";
            this._state.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._state.Width = 60;
            this._ipAddr.Text = "IP";
            this._ipAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._ipAddr.Width = 125;
            this._port.Text = "Port";
            this._port.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._port.Width = 60;
            this._idn.Text = "*IDN?";
            this._idn.Width = 500;
            // 
            // _panelRemotes
            // 
            this._panelRemotes.BackColor = System.Drawing.SystemColors.Control;
            this._panelRemotes.Controls.Add(this._lvexRemotes);
            this._panelRemotes.Controls.Add(this.panel5);
            this._panelRemotes.Controls.Add(this.panel4);
            this._panelRemotes.Controls.Add(this.panel3);
            this._panelRemotes.Controls.Add(this.panel2);
            this._panelRemotes.Controls.Add(this.panel1);
            this._panelRemotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelRemotes.Location = new System.Drawing.Point(0, 361);
            this._panelRemotes.Name = "_panelRemotes";
            this._panelRemotes.Size = new System.Drawing.Size(784, 183);
            this._panelRemotes.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(25, 151);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(732, 15);
            this.panel5.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(25, 151);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(732, 30);
            this.panel4.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(757, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(25, 171);
            this.panel3.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(25, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(757, 10);
            this.panel2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(25, 181);
            this.panel1.TabStop = false;
            // 
            // RemoteConfigControl
            // 
            this.Controls.Add(this._panelRemotes);
            this.Controls.Add(this._panelInfo);
            this.Name = "RemoteConfigControl";
            this.Size = new System.Drawing.Size(784, 544);
            this._panelRemotes.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        #region private void UpdateView()
        /// <summary>
        /// Update the remote connection configuration view.
        /// </summary>
        private void UpdateView()
        {
            lock (_lockView)
            {
                // With no analyzers, the list is emptied and HighlightedIndex is set to -1. This
                // lets the fallback logic below start at row 0 once entries appear.
                if (_remoteConnInfoManager.Count < 1)
                {
                    _lvexRemotes.BeginUpdate();
                    _lvexRemotes.Items.Clear();
                    _lvexRemotes.Focus();
                    _lvexRemotes.EndUpdate();

                    _remoteConnInfoManager.HighlightedIndex = -1;
                    return;
                }

                // highlight prev highlighted index but not exceed total count
                int index = -1;
                // The row to reselect is chosen in this order: the list's current selection, then
                // the manager's HighlightedIndex, then row 0. For example, with nothing selected
                // and HighlightedIndex 3, index becomes 3.
                if (_lvexRemotes.SelectedIndices != null && _lvexRemotes.SelectedIndices.Count > 0)
                {
                    // default to selected remote
                    index = (int) _lvexRemotes.SelectedIndices[0];
                }
                else if (_remoteConnInfoManager.HighlightedIndex > -1)
                {
                    // default to highlighted index
                    index = _remoteConnInfoManager.HighlightedIndex;
                }
                else
                {
                    index = 0;
                }

                _lvexRemotes.BeginUpdate();
                // The target index has already been captured above, because clearing the items
                // also drops the current selection.
                _lvexRemotes.Items.Clear();

                String[] opt = null;
                ListViewItem item = null;
                IRemoteConnectionInfo remoteInfo = null;

                // add the new configuration options
                for (int ii = 0; ii < _remoteConnInfoManager.Count; ii++)
                {
                    // Rows are built in manager order, so row ii shows manager entry ii.
                    remoteInfo = _remoteConnInfoManager[ii];
                    // Values follow the column order Ch, Selected, Verified, IP, Port, *IDN?. An
                    // IDN that is null or whitespace shows as an empty cell.
                    opt = new String[] {
                        remoteInfo.ChannelIndex.ToString(),
                        (remoteInfo.Selected ? "Yes" : "No"),
                        (remoteInfo.Verified ? "Yes" : "No"),
                        remoteInfo.IP,
                        remoteInfo.ScpiSocketPort.ToString(),
                        (String.IsNullOrWhiteSpace(remoteInfo.IDN) ? "" : remoteInfo.IDN)};

                    item = new ListViewItem(opt);

                    item.Checked = remoteInfo.Selected;
                    // The new bold or regular font is derived from the item's default font.
                    // Selected analyzers are drawn bold on Azure, and all others regular on a
                    // transparent background.
                    Font font = item.Font;
                    if (remoteInfo.Selected)
                    {
                        item.Font = new Font(font, FontStyle.Bold);
                        item.BackColor = Color.Azure;
                    }
                    else
                    {
                        item.Font = new Font(font, FontStyle.Regular);
                        item.BackColor = Color.Transparent;
                    }
                    _lvexRemotes.Items.Add(item);
                }
                // Clamps a stale index after entries were removed. For example, a remembered index
                // of 7 with 5 rows becomes 4.
                if (index >= _lvexRemotes.Items.Count)
                {
                    index = _lvexRemotes.Items.Count - 1;
                }
                if (index < 0)
                {
                    index = 0;
                }

                // Setting Selected raises SelectedIndexChanged. Its handler then stores the
                // reselected index back into HighlightedIndex.
                try
                {
                    _lvexRemotes.Items[index].Selected = true;
                    _lvexRemotes.Items[index].Focused = true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    index = 0;
                }

                // Refocuses the list after the rebuild, so the arrow keys work on the new rows.
                _lvexRemotes.Focus();
                _lvexRemotes.EndUpdate();
            }
        }
        #endregion private void UpdateView()

        #region public void UpdateView(object sender, EventArgs args)
        /// <summary>
        /// Update the remote connection configuration view.
        /// </summary>
        public void UpdateView(object sender, EventArgs args)
        {
            // make sure this happens after the system is initialized 
            // before this control is displayed on the system.
            ControlsHelper.SafeBeginInvoke(this, () => { UpdateView(); });
        }
        #endregion public void UpdateView(object sender, EventArgs args)
   } // class RemoteConfigControl
} // namespace Agilent.SA.Measurements
