/*
 * Shows spurious emission results and range settings as text inside one result control that holds
 * five stacked child displays, all docked to fill it. The data dictionary's view selection and
 * range table selection parameters decide which child is on top. Changes to those parameters call
 * ChangeContents, which reorders the children and passes the colour theme on to the new top
 * display. DrawResult is the data path: it fills only the visible display, from the engine's
 * result records or from the per-range setup arrays. A shared disposed flag makes every handler
 * throw once Dispose has run, and Activate and InActivate attach and detach the resize handlers as
 * a pair.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Keysight.SA.Data;
using System.Windows.Forms;
using Agilent.SA.Application.ObjectModel.Parameters;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.SpuriousEmissionEngine;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// Hosts five full-size child displays in one control and switches between them by z-order, not
    /// by creating or destroying them; DefaultMetrics always points at the child that was last
    /// brought to the front.
    /// </summary>
    [DesignerCategory("")]
    public class SpuriousEmissionTextResultControl : ResultControl
    {
        /// <summary>
        /// Set only at the very end of Dispose; every handler and queued delegate checks it and
        /// throws ObjectDisposedException, so late callbacks fail loudly rather than touch disposed
        /// children.
        /// </summary>
        private bool m_isDisposed;
        /// <summary>
        /// Fixed once in the constructor; when true, frequencies come from the UI start and stop
        /// arrays and the spur frequency in the all-range table has the "Frequency Offset" value
        /// added.
        /// </summary>
        private bool m_supportFrequencyOffset;
        private Container components;

        /// <summary>
        /// Its EventConnectionManager holds this control's subscriptions to data dictionary
        /// parameters, so it must be assigned before SubscribeEvents runs.
        /// </summary>
        private SpuriousEmissionViewContainer _viewContainer;
        
        /// <summary>
        /// Also the first DefaultMetrics, so the first view switch has a theme source to copy from.
        /// </summary>
        public SpuriousEmissionResultDisplay m_spuriousEmissionResultDisplay;
        private SpuriousEmissionRangeSetup1 m_spuriousEmissionRangeSetup1;
        private SpuriousEmissionRangeSetup2 m_spuriousEmissionRangeSetup2;
        private SpuriousEmissionRangeSetup3 m_spuriousEmissionRangeSetup3;
        private SpurAllRangesResultsTable m_spurAllRangesResultsTable;

        /// <summary>
        /// The order of steps matters: the children must exist before any handler can reach them,
        /// and _viewContainer must be set before SubscribeEvents uses its connection manager.
        /// </summary>
        public SpuriousEmissionTextResultControl(Agilent.SA.InstInterfaces.IDataDictionary dic, SpuriousEmissionViewContainer viewContainer) : base(dic)
        {
            InitializeComponent();

            _viewContainer = viewContainer;
            SubscribeEvents();

            // The cast with 'as' yields null if the entry is missing or is not a frequency
            // parameter, so offset support is on only when a real frequency parameter of that name
            // exists.
            m_supportFrequencyOffset = (base.DataDictionary["Frequency Offset"] as IFrequencyParameter) != null;

            // Starts with the short results display as the current metrics display; ChangeContents
            // later swaps this as the view changes.
            this.DefaultMetrics = m_spuriousEmissionResultDisplay; 
        }

        /// <summary>
        /// Registers change handlers for the dirty marker flag, the view selection and the range
        /// table selection; each one is registered only if the dictionary holds a parameter of the
        /// expected type, and a missing one is simply skipped.
        /// </summary>
        private void SubscribeEvents()
        {
            // SafeGet followed by 'as' leaves the variable null when the entry is absent or of
            // another type, and the null check turns that into "no subscription".
            IBooleanParameter dirtyMarkerFlag = base.DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
            if (dirtyMarkerFlag != null)
            {
                _viewContainer.EventConnectionManager.Add(dirtyMarkerFlag, OnDirtyMarkerFlagChanged);
            }


            // A change to the view selection and a change to the range table selection both route
            // to ChangeContents, because either one can change which child display must be on top.
            IEnumParameter viewSelectionParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.ViewSelection) as IEnumParameter;
            if (viewSelectionParam != null)
            {
                _viewContainer.EventConnectionManager.Add(viewSelectionParam, ChangeContents);
            }

            IIntParameter rangeTableSelectionParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection) as IIntParameter;
            if (rangeTableSelectionParam != null)
            {
                _viewContainer.EventConnectionManager.Add(rangeTableSelectionParam, ChangeContents);
            }
        }


        /// <summary>
        /// Runs only once because of the m_isDisposed guard; on the disposing path it detaches the
        /// resize handlers first, then disposes the designer container and all five child displays.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // A second Dispose call returns here, so the children are never disposed twice and
            // InActivate never runs on fields that were already set to null.
            if (m_isDisposed)
                return;

            if( disposing )
            {
                // Detaching the SizeChanged handlers before the children are disposed stops a
                // resize during teardown from calling back into a half-disposed control.
                InActivate();

                if (components != null)
                {
                    components.Dispose();
                }

                if (m_spuriousEmissionResultDisplay != null) m_spuriousEmissionResultDisplay.Dispose();
                if (m_spuriousEmissionRangeSetup1 != null) m_spuriousEmissionRangeSetup1.Dispose();
                if (m_spuriousEmissionRangeSetup2 != null) m_spuriousEmissionRangeSetup2.Dispose();
                if (m_spuriousEmissionRangeSetup3 != null) m_spuriousEmissionRangeSetup3.Dispose();
                if (m_spurAllRangesResultsTable != null) m_spurAllRangesResultsTable.Dispose();
            }

            // Fields are cleared on both paths, so later handler code would see null rather than a
            // disposed child.
            components = null;
            m_spuriousEmissionResultDisplay = null;
            m_spuriousEmissionRangeSetup1 = null;
            m_spuriousEmissionRangeSetup2 = null;
            m_spuriousEmissionRangeSetup3 = null;
            m_spurAllRangesResultsTable = null;

            // The flag is set only after base.Dispose, so handlers raised during base disposal
            // still run their normal checks.
            base.Dispose( disposing );

            m_isDisposed = true; 
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_spuriousEmissionResultDisplay = new Agilent.SA.Graph.SpuriousEmissionResultDisplay();
            m_spuriousEmissionRangeSetup1 = new Agilent.SA.Graph.SpuriousEmissionRangeSetup1();
            m_spuriousEmissionRangeSetup2 = new Agilent.SA.Graph.SpuriousEmissionRangeSetup2();
            m_spuriousEmissionRangeSetup3 = new Agilent.SA.Graph.SpuriousEmissionRangeSetup3();
            m_spurAllRangesResultsTable = new Agilent.SA.Graph.SpurAllRangesResultsTable();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(860, 200);
            // 
            // m_spuriousEmissionResultDisplay
            // 
            this.m_spuriousEmissionResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_spuriousEmissionResultDisplay.CausesValidation = false;
            this.m_spuriousEmissionResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spuriousEmissionResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_spuriousEmissionResultDisplay.Name = "m_spuriousEmissionResultDisplay";
            this.m_spuriousEmissionResultDisplay.Size = new System.Drawing.Size(860, 200);
            this.m_spuriousEmissionResultDisplay.TabIndex = 1;
            // 
            // m_spuriousEmissionRangeSetup1
            // 
            this.m_spuriousEmissionRangeSetup1.CausesValidation = false;
            this.m_spuriousEmissionRangeSetup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spuriousEmissionRangeSetup1.Location = new System.Drawing.Point(0, 0);
            this.m_spuriousEmissionRangeSetup1.Name = "m_spuriousEmissionRangeSetup1";
            this.m_spuriousEmissionRangeSetup1.Size = new System.Drawing.Size(860, 200);
            this.m_spuriousEmissionRangeSetup1.TabIndex = 1;
            // 
            // m_spuriousEmissionRangeSetup2
            // 
            this.m_spuriousEmissionRangeSetup2.CausesValidation = false;
            this.m_spuriousEmissionRangeSetup2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spuriousEmissionRangeSetup2.Location = new System.Drawing.Point(0, 0);
            this.m_spuriousEmissionRangeSetup2.Name = "m_spuriousEmissionRangeSetup2";
            this.m_spuriousEmissionRangeSetup2.Size = new System.Drawing.Size(860, 200);
            this.m_spuriousEmissionRangeSetup2.TabIndex = 1;
            // 
            // m_spuriousEmissionRangeSetup3
            // 
            this.m_spuriousEmissionRangeSetup3.CausesValidation = false;
            this.m_spuriousEmissionRangeSetup3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spuriousEmissionRangeSetup3.Location = new System.Drawing.Point(0, 0);
            this.m_spuriousEmissionRangeSetup3.Name = "m_spuriousEmissionRangeSetup3";
            this.m_spuriousEmissionRangeSetup3.Size = new System.Drawing.Size(860, 200);
            this.m_spuriousEmissionRangeSetup3.TabIndex = 1;
            // 
            // m_spurAllRangesResultsTable
            // 
            this.m_spurAllRangesResultsTable.CausesValidation = false;
            this.m_spurAllRangesResultsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spurAllRangesResultsTable.Location = new System.Drawing.Point(0, 0);
            this.m_spurAllRangesResultsTable.Name = "m_spurAllRangesResultsTable";
            this.m_spurAllRangesResultsTable.Size = new System.Drawing.Size(860, 200);
            this.m_spurAllRangesResultsTable.TabIndex = 1;
            // 
            // SpuriousEmissionTextResultControl
            // 
            this.Controls.Add(this.m_spuriousEmissionResultDisplay);
            this.Controls.Add(this.m_spuriousEmissionRangeSetup1);
            this.Controls.Add(this.m_spuriousEmissionRangeSetup2);
            this.Controls.Add(this.m_spuriousEmissionRangeSetup3);
            this.Controls.Add(this.m_spurAllRangesResultsTable);
            this.Name = "SpuriousEmissionTextResultControl";
            this.Size = new System.Drawing.Size(860, 200);
            this.Controls.SetChildIndex(this.m_spuriousEmissionRangeSetup3, 0);
            this.Controls.SetChildIndex(this.m_spuriousEmissionRangeSetup2, 0);
            this.Controls.SetChildIndex(this.m_spuriousEmissionRangeSetup1, 0);
            this.Controls.SetChildIndex(this.m_spuriousEmissionResultDisplay, 0);
            this.Controls.SetChildIndex(this.m_spurAllRangesResultsTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Called by the base class to bring the control to life; it attaches the five resize
        /// handlers and then syncs the visible child with the current parameters.
        /// </summary>
        protected override void Activate()
        {
            m_spuriousEmissionResultDisplay.SizeChanged += new EventHandler(m_spuriousEmissionResultDisplay_SizeChanged);
            m_spuriousEmissionRangeSetup1.SizeChanged += new EventHandler(m_spuriousEmissionRangeSetup1_SizeChanged);
            m_spuriousEmissionRangeSetup2.SizeChanged += new EventHandler(m_spuriousEmissionRangeSetup2_SizeChanged);
            m_spuriousEmissionRangeSetup3.SizeChanged += new EventHandler(m_spuriousEmissionRangeSetup3_SizeChanged);
            m_spurAllRangesResultsTable.SizeChanged += new EventHandler(m_spurOverallResultsTable_SizeChanged);
            // A direct call with null sender and args forces the z-order and theme to match the
            // view selection right away, without waiting for a parameter change.
            ChangeContents(null, null);
        }

        /// <summary>
        /// Detaches exactly the handlers Activate attached; C# delegate removal matches on target
        /// and method, so a newly built EventHandler still removes the earlier one.
        /// </summary>
        protected override void InActivate()
        {
            m_spuriousEmissionResultDisplay.SizeChanged -= new EventHandler(m_spuriousEmissionResultDisplay_SizeChanged);
            m_spuriousEmissionRangeSetup1.SizeChanged -= new EventHandler(m_spuriousEmissionRangeSetup1_SizeChanged);
            m_spuriousEmissionRangeSetup2.SizeChanged -= new EventHandler(m_spuriousEmissionRangeSetup2_SizeChanged);
            m_spuriousEmissionRangeSetup3.SizeChanged -= new EventHandler(m_spuriousEmissionRangeSetup3_SizeChanged);
            m_spurAllRangesResultsTable.SizeChanged -= new EventHandler(m_spurOverallResultsTable_SizeChanged);
        }

        /// <summary>
        /// Fills the display chosen by the current view selection with data; RangeSetup ignores
        /// resultRecords and reads everything from the dictionary, while ShortResults and
        /// AllRangeResults format the given records.
        /// </summary>
        public void DrawResult(ArrayList resultRecords)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
                        
            IEnumParameter viewSelectionParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.ViewSelection) as IEnumParameter;
            if (viewSelectionParam == null) return;

            // The enum parameter's value is cast straight to ViewSelection, so the numbering of
            // the dictionary enum must match the ViewSelection members.
            switch ((ViewSelection)viewSelectionParam.Value)
            {
                case ViewSelection.ShortResults:      // Short Results View
                    UpdateResultWindow(resultRecords);
                    break;
                // Inside the setup view, the range table selection chooses one of three setup
                // pages; values 1 to 3 are valid, and anything else only triggers a debug
                // assertion and draws nothing.
                case ViewSelection.RangeSetup:      // Setup View            
                    IIntParameter rangeTableSelectionParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection) as IIntParameter;
                    if (rangeTableSelectionParam == null) return;

                    switch (rangeTableSelectionParam.Value)
                    {
                        case 1:     // Setup Window 1          
                            UpdateRangeSetup1Window();
                            break;
                        case 2:    // Setup Window 2
                            UpdateRangeSetup2Window();
                            break;
                        case 3:     // Setup Window 3          
                            UpdateRangeSetup3Window();
                            break;
                        default:
                            AssertUtil.DebugAssert("SpuriousEmissionTextResultControl::DrawResult", false, "Range Table Selection : " + rangeTableSelectionParam.Value, "Range Table Selection must be in 1-3");
                            break;
                    }
                    break;
                case ViewSelection.AllRangeResults:      // Overall Results View
                    UpdateAllRangeWindow(resultRecords);
                    break;
                default:
                    AssertUtil.DebugAssert("SpuriousEmissionTextResultControl::DrawResult", false, "Unknown View Selection: " + viewSelectionParam.Value, "");
                    break;
            }
        }

        /// <summary>
        /// Runs whenever the view selection or the range table selection changes, and from
        /// Activate; it picks the child to show in the same way DrawResult picks what to fill, so
        /// both must agree on the mapping.
        /// </summary>
        private void ChangeContents(object sender, EventArgs e)
        {
            // The work is wrapped in a delegate and handed to ControlsHelper.SafeBeginInvoke
            // together with this control, so the reordering goes through that invoke call rather
            // than running inline in the parameter callback.
            MethodInvoker callbackMethod = delegate
            {
                if (m_isDisposed)
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

                IEnumParameter viewSelectionParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.ViewSelection) as IEnumParameter;
                if (viewSelectionParam == null) return;

                // Each case does the same three steps: raise the chosen child, put _border back at
                // the top, then move the theme to the chosen child and make it DefaultMetrics.
                switch ((ViewSelection)viewSelectionParam.Value)
                {
                    case ViewSelection.ShortResults:      // Short Results View
                        m_spuriousEmissionResultDisplay.BringToFront();
                        // BringToFront moves the child to child index 0, above the border, so
                        // _border is moved back to index 0 each time to keep it drawn over every
                        // display.
                        this.Controls.SetChildIndex(this._border, 0);
                        
                        // The theme is copied before DefaultMetrics changes, so the outgoing
                        // display is the source; selecting the view that is already shown copies a
                        // display's theme onto itself, which changes nothing.
                        CopyDisplayTheme(DefaultMetrics, m_spuriousEmissionResultDisplay);
                        DefaultMetrics = m_spuriousEmissionResultDisplay;
                        break;
                    case ViewSelection.RangeSetup:     // Setup View
                        IIntParameter rangeTableSelectionParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection) as IIntParameter;
                        if (rangeTableSelectionParam == null) return;

                        switch (rangeTableSelectionParam.Value)
                        {
                            case 1:     // Setup Window 1          
                                m_spuriousEmissionRangeSetup1.BringToFront();
                                this.Controls.SetChildIndex(this._border, 0);

                                CopyDisplayTheme(DefaultMetrics, m_spuriousEmissionRangeSetup1);
                                DefaultMetrics = m_spuriousEmissionRangeSetup1;
                                break;
                            case 2:     // Setup Window 2           
                                m_spuriousEmissionRangeSetup2.BringToFront();
                                this.Controls.SetChildIndex(this._border, 0);

                                CopyDisplayTheme(DefaultMetrics, m_spuriousEmissionRangeSetup2);
                                DefaultMetrics = m_spuriousEmissionRangeSetup2;
                                break;
                            case 3:      // Setup Window 3          
                                m_spuriousEmissionRangeSetup3.BringToFront();
                                this.Controls.SetChildIndex(this._border, 0);
                                
                                CopyDisplayTheme(DefaultMetrics, m_spuriousEmissionRangeSetup3);
                                DefaultMetrics = m_spuriousEmissionRangeSetup3;
                                break;
                            default:
                                AssertUtil.DebugAssert("SpuriousEmissionTextResultControl::DrawResult", false, "Range Table Selection : " + rangeTableSelectionParam.Value, "Range Table Selection must be in 1-3");
                                break;
                        }
                        break;
                    case ViewSelection.AllRangeResults:      // Overall Results View
                        m_spurAllRangesResultsTable.BringToFront();
                        this.Controls.SetChildIndex(this._border, 0);
                        
                        CopyDisplayTheme(DefaultMetrics, m_spurAllRangesResultsTable);
                        DefaultMetrics = m_spurAllRangesResultsTable;
                        break;
                    default:
                        AssertUtil.DebugAssert("SpuriousEmissionTextResultControl::DrawResult", false, "Unknown View Selection: " + viewSelectionParam.Value, "");
                        break;
                        
                }
            };

            // The delegate may run after this method returns, which is why it checks m_isDisposed
            // again on its own.
            ControlsHelper.SafeBeginInvoke(this, callbackMethod);
        }
               
        /// <summary>
        /// Moves the theme colours, the dirty marker text colour, the back colour and the Theme
        /// from one metrics display to another, so a switch keeps the look of whatever theme the
        /// previous display had.
        /// </summary>
        private void CopyDisplayTheme(MetricsDisplayBase prev, MetricsDisplayBase current)
        {
            // With no previous display, nothing is copied and the new display keeps its own
            // colours.
            if (prev != null)
            {
                // copy theme
                current.MetricsWhiteColor = prev.MetricsWhiteColor;
                current.MetricsBackColor = prev.MetricsBackColor;
                current.MetricsTextColor = prev.MetricsTextColor;
                current.MetricsRedColor = prev.MetricsRedColor;
                current.MetricsAquaColor = prev.MetricsAquaColor;
                current.MetricsYellowColor = prev.MetricsYellowColor;
                // DirtyMarker is read through both displays without a null check, so every display
                // used here must have its DirtyMarker created.
                current.DirtyMarker.TextColor = prev.DirtyMarker.TextColor;
                current.BackColor = prev.BackColor;
                current.Theme = prev.Theme;
            }
        }
       
        private void SelectedSpurChanged( object sender, EventArgs args )
        {
            MethodInvoker callbackMethod = delegate
            {
                IEnumParameter viewSelectionParam = DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ViewSelection);
                IIntParameter spurParam = (IIntParameter)sender;

                switch ((ViewSelection)viewSelectionParam.Value)
                {
                    case ViewSelection.AllRangeResults:      // Overall Results View
                        if (m_spurAllRangesResultsTable.DataGrid.Rows.Count < spurParam.Value)
                            break;

                        m_spurAllRangesResultsTable.DataGrid.Rows[spurParam.Value - 1].Selected = true;
                        m_spurAllRangesResultsTable.Invalidate();

                        break;
                    case ViewSelection.ShortResults:      // Short Results View
                        break;
                    case ViewSelection.RangeSetup:      // Setup View
                        break;
                    default:
                        AssertUtil.DebugAssert("SpuriousEmissionTextResultControl::DrawResult", false, "Unknown View Selection: " + viewSelectionParam.Value, "");
                        break;
                }
            };

            ControlsHelper.SafeBeginInvoke(this, callbackMethod);
                    
        }

        /// <summary>
        /// Mirrors the dictionary's DirtyMarker boolean onto all five children, not just the
        /// visible one, so a display brought forward later already shows the right marker state.
        /// </summary>
        private void OnDirtyMarkerFlagChanged(object sender, EventArgs e)
        {

            MethodInvoker callbackMethod = delegate
            {
                if (m_isDisposed)
                    throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

                IBooleanParameter dirtyMarkerFlag= base.DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
                if (dirtyMarkerFlag != null)
                {
                    // Invalidate(false) repaints only the child itself and not its own child
                    // controls, which is enough to show or hide the marker.
                    m_spuriousEmissionResultDisplay.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_spuriousEmissionResultDisplay.Invalidate(false);

                    m_spuriousEmissionRangeSetup1.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_spuriousEmissionRangeSetup1.Invalidate(false);
            
                    m_spuriousEmissionRangeSetup2.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_spuriousEmissionRangeSetup2.Invalidate(false);
            
                    m_spuriousEmissionRangeSetup3.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_spuriousEmissionRangeSetup3.Invalidate(false);
            
                    m_spurAllRangesResultsTable.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_spurAllRangesResultsTable.Invalidate(false);
                }
            };

            // Queued the same way as ChangeContents; if the flag parameter is gone by the time the
            // delegate runs, no marker changes.
            ControlsHelper.SafeBeginInvoke(this, callbackMethod);
        }

        /// <summary>
        /// Keeps the result table as wide as it is and makes it 50 pixels shorter than its host
        /// display, leaving room below it; for example, a 200-pixel host gives a 150-pixel table.
        /// </summary>
        private void m_spuriousEmissionResultDisplay_SizeChanged(object sender, EventArgs e)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            int nWidth = m_spuriousEmissionResultDisplay.ResultTable.Width;
            int nHeight = m_spuriousEmissionResultDisplay.Size.Height;

            // The width comes from the table itself, so this handler changes only height and any
            // width set elsewhere is kept.
            m_spuriousEmissionResultDisplay.ResultTable.Size = new Size(nWidth, nHeight-50); 
        }
            
        /// <summary>
        /// Same 50-pixel height rule as the result display, applied to the first setup page's
        /// table.
        /// </summary>
        private void m_spuriousEmissionRangeSetup1_SizeChanged(object sender, EventArgs e)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            int nWidth = m_spuriousEmissionRangeSetup1.SetupTable.Width;
            int nHeight = m_spuriousEmissionRangeSetup1.Size.Height;

            m_spuriousEmissionRangeSetup1.SetupTable.Size = new Size(nWidth, nHeight-50); 
        }
            
        private void m_spuriousEmissionRangeSetup2_SizeChanged(object sender, EventArgs e)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            int nWidth = m_spuriousEmissionRangeSetup2.SetupTable.Width;
            int nHeight = m_spuriousEmissionRangeSetup2.Size.Height;

            m_spuriousEmissionRangeSetup2.SetupTable.Size = new Size(nWidth, nHeight-50); 
        }
            
        private void m_spuriousEmissionRangeSetup3_SizeChanged(object sender, EventArgs e)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");

            int nWidth = m_spuriousEmissionRangeSetup3.SetupTable.Width;
            int nHeight = m_spuriousEmissionRangeSetup3.Size.Height;

            m_spuriousEmissionRangeSetup3.SetupTable.Size = new Size(nWidth, nHeight-50); 
        }
            
        private void m_spurOverallResultsTable_SizeChanged(object sender, EventArgs e)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionTextResultControl");
        }

        /// <summary>
        /// Turns the engine's result records, in their given order, into display rows for the short
        /// results view and marks the spur picked by the Spur parameter.
        /// </summary>
        private void UpdateResultWindow(ArrayList measResultRecords)
        {
            // One output row per input record; an empty list gives an empty array, which is still
            // passed to SetResults.
            SpuriousEmissionResultDisplay.ResultRecord[] outputRecords = new SpuriousEmissionResultDisplay.ResultRecord[measResultRecords.Count];

            for( int i=0; i<measResultRecords.Count;i++)
            {
                SpuriousEmissionResultDisplay.ResultRecord record = new SpuriousEmissionResultDisplay.ResultRecord();

                // Every element is cast to the engine's ResultRecord type, so the list must hold
                // only that type or the cast throws.
                record.RangeNumber = ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).RangeNumber.ToString();
                // Frequency text is built by UpdateResultUtils from the dictionary, so any
                // dictionary-driven unit or offset rules apply there and not here.
                record.Frequency = UpdateResultUtils.GetFrequencyText(base.DataDictionary, ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).Frequency);

                if (base.DataDictionary.Contains("Y Axis Unit"))
                {
                    double amplitude = ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).Amplitude;
                    double limit = ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).LimitValue;

                    // The same parameter is written three times, and the value it holds afterwards
                    // is the amplitude minus limit difference.
                    IAmplitudeParameter tempParam = base.DataDictionary.SafeGet<IAmplitudeParameter>(SpuriousEmissionNameStrings.UnitConversionForYAxisUnit);
                    tempParam.Value = amplitude;
                    record.Amplitude = tempParam.FormattedValue;

                    tempParam.Value = limit;
                    record.Limit = tempParam.FormattedValue;

                    // A difference of two power levels is a ratio, so a "dBm" suffix is changed to
                    // "dB"; for example, amplitude -40 and limit -30 give -10, and "-10 dBm"
                    // becomes "-10 dB".
                    tempParam.Value = amplitude - limit;
                    bool hasDbm = tempParam.FormattedValue.Contains("dBm");
                    record.DeltaLimit = hasDbm ? tempParam.FormattedValue.Replace("dBm", "dB") : tempParam.FormattedValue;
                }
                else
                {
                    double amplitude = ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).Amplitude;
                    double limit = ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).LimitValue;

                    // Without a Y axis unit the values are taken as dBm and formatted to four
                    // digits, and the difference is labelled dB.
                    record.Amplitude = string.Format("{0} dBm", NumericStringFormatter.ToFourDigitsString(amplitude, false));
                    record.Limit = string.Format("{0} dBm", NumericStringFormatter.ToFourDigitsString(limit, false));
                    record.DeltaLimit = string.Format("{0} dB", NumericStringFormatter.ToFourDigitsString(amplitude - limit, false));
                }

                // A passing record leaves the fail column blank, while a failing one shows "F".
                record.FailFlag = ((Agilent.SA.MAC.SpuriousEmissionEngine.ResultRecord)measResultRecords[i]).TestResult ? "" : "F";

                outputRecords[i] = record;
            }

            // Spur is one-based in the dictionary and SetResults takes a zero-based index, so spur
            // 1 selects row 0; without the parameter the display is left unchanged.
            IIntParameter spurParam = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.Spur) as IIntParameter;
            if (spurParam != null)
                m_spuriousEmissionResultDisplay.SetResults(outputRecords, spurParam.Value - 1);
            
        }

        /// <summary>
        /// Builds the first setup page with one row for each of c_NumberOfRanges ranges: start and
        /// stop frequency, RBW, VBW and filter type for enabled ranges, and "---" placeholders for
        /// disabled ones.
        /// </summary>
        private void UpdateRangeSetup1Window()
        {
            // The range on/off array is needed to decide each row, so without it the page is not
            // updated at all.
            IBooleanParameterArray rangeStateArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStateArray) as IBooleanParameterArray;

            if( rangeStateArray == null ) 
                return;

            // With offset support the UI arrays are shown, so the table matches the frequencies
            // the user entered rather than the raw arrays.
            IFrequencyParameterArray startFreqArray = null;
            if (m_supportFrequencyOffset)
                startFreqArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray) as IFrequencyParameterArray;
            else
                startFreqArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;

            IFrequencyParameterArray stopFreqArray = null;
            if (m_supportFrequencyOffset)
                stopFreqArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray) as IFrequencyParameterArray;
            else
                stopFreqArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;

            IFrequencyParameterArray rbwArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeResBwArray) as IFrequencyParameterArray;
            IFrequencyParameterArray vbwArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RnageVideoBwArray) as IFrequencyParameterArray;
            IEnumParameterArray filterTypeArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeFilterTypeArray) as IEnumParameterArray;

            // The row count is fixed by the range factory constant, not by the arrays' own
            // lengths, so every array read here must hold at least that many entries.
            SpuriousEmissionRangeSetup1.RangeSetupRecord1[] recordArray = new SpuriousEmissionRangeSetup1.RangeSetupRecord1[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                recordArray[i] = new SpuriousEmissionRangeSetup1.RangeSetupRecord1();

                // Each optional array fills its own column only when present; a missing array
                // leaves that column unset for enabled ranges instead of skipping the row.
                if (rangeStateArray[i].Value)
                {
                    recordArray[i].RangeNumber = (i+1).ToString();
                    
                    if( startFreqArray != null ) 
                       recordArray[i].StartFrequency = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(startFreqArray[i].Value), NumericStringFormatter.FreqUnitString(startFreqArray[i].Value));
                    if( stopFreqArray != null ) 
                       recordArray[i].StopFrequency = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(stopFreqArray[i].Value), NumericStringFormatter.FreqUnitString(stopFreqArray[i].Value));
                    if( rbwArray != null ) 
                       recordArray[i].ResolutionBW = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(rbwArray[i].Value), NumericStringFormatter.FreqUnitString(rbwArray[i].Value));
                    if( vbwArray != null )
                       recordArray[i].VideoBW = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(vbwArray[i].Value), NumericStringFormatter.FreqUnitString(vbwArray[i].Value));
                    if( filterTypeArray != null )
                       recordArray[i].FilterType = filterTypeArray[i].Value.ToString();
                }
                else
                {
                    // Disabled ranges keep their one-based range number so row positions stay
                    // matched to range indexes.
                    recordArray[i].RangeNumber = (i+1).ToString();
                    recordArray[i].StartFrequency = "---";
                    recordArray[i].StopFrequency = "---";
                    recordArray[i].ResolutionBW = "---";
                    recordArray[i].VideoBW = "---";
                    recordArray[i].FilterType = "---";
                }
            }

            // SelectedRangeNumber is one-based and is passed as a zero-based row index; without
            // the parameter the page keeps its previous contents.
            IIntParameter selectedRangeNumber = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;
            if (selectedRangeNumber != null)
                m_spuriousEmissionRangeSetup1.SetSetup1(recordArray, selectedRangeNumber.Value - 1);

        }
    
        /// <summary>
        /// Builds the second setup page the same way as the first, with start and stop limit, peak
        /// excursion, peak threshold and attenuation per range.
        /// </summary>
        private void UpdateRangeSetup2Window()
        {
            IBooleanParameterArray rangeStateArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStateArray) as IBooleanParameterArray;
            if( rangeStateArray == null ) 
                return;

            // Limits and threshold use the parameters' own FormattedValue, so their units follow
            // the parameter settings.
            IAmplitudeParameterArray startLimitArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartLimitArray) as IAmplitudeParameterArray;
            IAmplitudeParameterArray stopLimitArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopLimitArray) as IAmplitudeParameterArray;

            IRelativeAmplitudeParameterArray peakExcurisionArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangePeakExcursionArray) as IRelativeAmplitudeParameterArray;
            IAmplitudeParameterArray peakThresholdArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangePeakThresholdArray) as IAmplitudeParameterArray;

            // The attenuation arrays are read without null checks, so unlike the other columns
            // they must exist for any enabled range.
            IBooleanParameterArray attenModeArray = base.DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);
            IRelativeAmplitudeParameterArray attenArray = base.DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationArray);

            SpuriousEmissionRangeSetup2.RangeSetupRecord2[] recordArray = new SpuriousEmissionRangeSetup2.RangeSetupRecord2[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                recordArray[i] = new SpuriousEmissionRangeSetup2.RangeSetupRecord2();
                
                if (rangeStateArray[i].Value)
                {
                    recordArray[i].RangeNumber = (i+1).ToString();

                    if (startLimitArray != null) 
                        recordArray[i].StartLimit = startLimitArray[i].FormattedValue;
                    if (stopLimitArray != null) 
                        recordArray[i].StopLimit = stopLimitArray[i].FormattedValue;

                    // Peak excursion is a relative amplitude shown with two decimals and a fixed
                    // "dB" label, for example 6 becomes "6.00 dB".
                    if (peakExcurisionArray != null) 
                        recordArray[i].PeakExcursion = string.Format("{0} dB", peakExcurisionArray[i].Value.ToString("0.00"));
                    if (peakThresholdArray != null) 
                        recordArray[i].PeakThreshold = peakThresholdArray[i].FormattedValue;
                    
                    // A true attenuation mode shows "Auto"; otherwise the manual attenuation value
                    // is shown.
                    if (attenModeArray[i].Value)
                        recordArray[i].Attenuation = "Auto";
                    else
                        recordArray[i].Attenuation = attenArray[i].FormattedValue;
                }
                else
                {
                    recordArray[i].RangeNumber = (i+1).ToString();
                    recordArray[i].StartLimit = "---";
                    recordArray[i].StopLimit = "---";
                    recordArray[i].PeakExcursion = "---";
                    recordArray[i].PeakThreshold = "---";
                    recordArray[i].Attenuation = "---";
                }
            }

            IIntParameter selectedRangeNumber = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;
            if (selectedRangeNumber != null)
                m_spuriousEmissionRangeSetup2.SetSetup2(recordArray, selectedRangeNumber.Value - 1);
       
        }

        /// <summary>
        /// Builds the third setup page with both detectors, sweep time, point count and IF gain
        /// state per range, using the same enabled/disabled row rules as the other setup pages.
        /// </summary>
        private void UpdateRangeSetup3Window()
        {
            IBooleanParameterArray rangeStateArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStateArray) as IBooleanParameterArray;
            if( rangeStateArray == null ) 
                return;

            // Detector types and the IF gain flag are shown through ToString of their values, so
            // the text is the enum member or boolean name.
            IEnumParameterArray det1TypeArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeDetector1Array) as IEnumParameterArray;
            IEnumParameterArray det2TypeArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeDetector2Array) as IEnumParameterArray;

            ITimeParameterArray sweepTimeArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeSweepTimeArray) as ITimeParameterArray;
            IIntParameterArray pointsArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangePointsArray) as IIntParameterArray;
            IBooleanParameterArray ifGainArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeIfGainStateArray) as IBooleanParameterArray;

            SpuriousEmissionRangeSetup3.RangeSetupRecord3[] recordArray = new SpuriousEmissionRangeSetup3.RangeSetupRecord3[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                recordArray[i] = new SpuriousEmissionRangeSetup3.RangeSetupRecord3();
                
                if (rangeStateArray[i].Value)
                {   
                    recordArray[i].RangeNumber = (i+1).ToString();

                    if (det1TypeArray != null)
                        recordArray[i].Detector1 = det1TypeArray[i].Value.ToString();
                    if (det2TypeArray != null)
                        recordArray[i].Detector2 = det2TypeArray[i].Value.ToString();

                    if (sweepTimeArray != null)
                        recordArray[i].SweepTime = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(sweepTimeArray[i].Value), NumericStringFormatter.TimeUnitString(sweepTimeArray[i].Value));
                    if (pointsArray != null)
                        recordArray[i].Points = pointsArray[i].Value.ToString();
                    if (ifGainArray != null)
                        recordArray[i].IfGain = ifGainArray[i].Value.ToString();

                }
                else
                {
                    recordArray[i].RangeNumber = (i+1).ToString();
                    recordArray[i].Detector1 = "---";
                    recordArray[i].Detector2 = "---";
                    recordArray[i].SweepTime = "---";
                    recordArray[i].Points = "---";
                    recordArray[i].IfGain = "---";
                }
            }

            IIntParameter selectedRangeNumber = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;
            if (selectedRangeNumber != null)
                m_spuriousEmissionRangeSetup3.SetSetup3(recordArray, selectedRangeNumber.Value - 1);
        }

        /// <summary>
        /// Offset between the one-based Spur parameter and the zero-based grid row index.
        /// </summary>
        const int ResultTableMinRowCount = 1;

        /// <summary>
        /// Fills the all-range grid with one row per result record, reusing existing rows, hiding
        /// surplus ones, then selects the row for the Spur parameter and scrolls it into view.
        /// </summary>
        private void UpdateAllRangeWindow(ArrayList measResultRecords)
        {
            string rangeNumber, rangeStart, rangeStop, rbw, frequency, amplitude, limit, failFlag;

            // These casts are direct rather than 'as', so a missing or wrongly typed array fails
            // here instead of leaving a null to check.
            IFrequencyParameterArray startFreqArray;
            if (m_supportFrequencyOffset)
                startFreqArray = (IFrequencyParameterArray)base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray);
            else
                startFreqArray = (IFrequencyParameterArray)base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray);

            IFrequencyParameterArray stopFreqArray;
            if (m_supportFrequencyOffset)
                stopFreqArray = (IFrequencyParameterArray)base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray);
            else
                stopFreqArray = (IFrequencyParameterArray)base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            IFrequencyParameterArray rbwArray = (IFrequencyParameterArray)base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeResBwArray);

            // Layout is suspended while many cell values change and resumed at the end, so the
            // grid does not re-lay out after every cell.
            m_spurAllRangesResultsTable.DataGrid.SuspendLayout();

            for (int i = 0; i < measResultRecords.Count; i++)
            {
                // The record's range number is one-based and indexes the per-range arrays as
                // rangeNum - 1, so range 3 reads element 2.
                int rangeNum = ((ResultRecord)measResultRecords[i]).RangeNumber;
                rangeNumber = rangeNum.ToString();
                // Start and stop use five significant digits and RBW four; the unit text comes
                // from the same value, so the digits and the unit stay consistent.
                rangeStart = string.Format("{0} {1}", NumericStringFormatter.ToDigitsString(startFreqArray[rangeNum - 1].Value, 5, true), NumericStringFormatter.FreqUnitString(startFreqArray[rangeNum - 1].Value));
                rangeStop = string.Format("{0} {1}", NumericStringFormatter.ToDigitsString(stopFreqArray[rangeNum - 1].Value, 5, true), NumericStringFormatter.FreqUnitString(stopFreqArray[rangeNum - 1].Value));
                rbw = string.Format("{0} {1}", NumericStringFormatter.ToDigitsString(rbwArray[rangeNum - 1].Value, 4, true), NumericStringFormatter.FreqUnitString(rbwArray[rangeNum - 1].Value));

                double freq = ((ResultRecord)measResultRecords[i]).Frequency;
                // With offset support the measured frequency gets the "Frequency Offset" value
                // added, matching the UI-based range frequencies shown in the same row.
                if (m_supportFrequencyOffset)
                {
                    IFrequencyParameter param = base.DataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                    if (param != null)
                        freq += param.Value;
                }
                
                // The digit count equals the number of integer digits in the frequency, so no
                // integer digit is lost; for example, 1.5e9 gives floor(9.176) + 1 = 10 digits.
                frequency = string.Format("{0} {1}",
                    NumericStringFormatter.ToDigitsString(freq, ((int)Math.Floor(Math.Log10(Math.Abs(freq))) + 1), true),
                    NumericStringFormatter.FreqUnitString(freq));

                // The amplitude column follows the Y axis unit through the shared conversion
                // parameter; the column passed as "limit" holds amplitude minus limit, not the
                // limit itself.
                if (base.DataDictionary.Contains("Y Axis Unit"))
                {
                    bool hasDbm = false;
                    double amplitudeNum = ((ResultRecord)measResultRecords[i]).Amplitude;
                    double limitNum = ((ResultRecord)measResultRecords[i]).LimitValue;

                    // hasDbm is read from the parameter's formatted text before this record's
                    // values are written into it.
                    IAmplitudeParameter tempParam = base.DataDictionary.SafeGet<IAmplitudeParameter>(SpuriousEmissionNameStrings.UnitConversionForYAxisUnit);
                    if (tempParam.FormattedValue.Contains("dBm"))
                        hasDbm = true;
                    
                    tempParam.Value = amplitudeNum;
                    amplitude = tempParam.FormattedValue;

                    tempParam.Value = amplitudeNum - limitNum;
                    // The difference is relabelled from dBm to dB for the same reason as in the
                    // short results view.
                    limit = hasDbm ? tempParam.FormattedValue.Replace("dBm", "dB") : tempParam.FormattedValue;
                }
                else
                {
                    double amplitudeNum = ((ResultRecord)measResultRecords[i]).Amplitude;
                    double limitNum = ((ResultRecord)measResultRecords[i]).LimitValue;

                    amplitude = string.Format("{0} dBm", NumericStringFormatter.ToFourDigitsString(amplitudeNum, false));
                    limit = string.Format("{0} dB", NumericStringFormatter.ToFourDigitsString(amplitudeNum - limitNum, false));
                }

                // Same pass/fail rule as the short view: blank for a pass, "F" for a fail.
                failFlag = ((ResultRecord)measResultRecords[i]).TestResult ? "" : "F";

                // Rows are added only when the grid is short; otherwise the existing row's nine
                // cells are overwritten and the row is made visible again, since an earlier call
                // may have hidden it.
                if (m_spurAllRangesResultsTable.DataGrid.Rows.Count < (i+1)) 
                   m_spurAllRangesResultsTable.DataGrid.Rows.Add((i + 1).ToString(), rangeNumber, rangeStart, rangeStop, rbw, frequency, amplitude, failFlag, limit);
                else {
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[0].Value = (i + 1).ToString();
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[1].Value = rangeNumber;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[2].Value = rangeStart;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[3].Value = rangeStop;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[4].Value = rbw;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[5].Value = frequency;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[6].Value = amplitude;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[7].Value = failFlag;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Cells[8].Value = limit;
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Visible = true;
                }
            }

            //Adjust grid rows for current record count..
            if (m_spurAllRangesResultsTable.DataGrid.Rows.Count > measResultRecords.Count)
            {
                // Surplus rows are hidden, not removed, so the grid never shrinks; for example,
                // ten rows from an earlier call and four records now leave rows 4 to 9 hidden.
                for (int i = measResultRecords.Count; i < m_spurAllRangesResultsTable.DataGrid.Rows.Count; i++)
                {
                    m_spurAllRangesResultsTable.DataGrid.Rows[i].Visible = false;
                }

            }
                
            // Read without a null check, so the Spur parameter must exist whenever this view is
            // drawn.
            IIntParameter spurParam = base.DataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.Spur);

            // Spur 1 maps to row 0.
            int selectedRowIndex = spurParam.Value - ResultTableMinRowCount;
            // DisplayedRowCount(false) counts only fully visible rows; with 5 shown this gives 4,
            // the offset of the last fully visible row from the first one.
            int maxDisplayedRowIndex = this.m_spurAllRangesResultsTable.DataGrid.DisplayedRowCount(false) - ResultTableMinRowCount;

            // Scrolling is adjusted only when the selected spur is within the current record
            // count.
            if (measResultRecords.Count > selectedRowIndex)
            {
                // If the selected row is below the last fully visible row, the grid scrolls so it
                // becomes the last one; for example, with the first row 0, offset 4 and row 7
                // selected, the first row becomes 3. An offset of -1 means no row fits fully, and
                // then no scroll-down happens.
                if (maxDisplayedRowIndex != -1 && selectedRowIndex > this.m_spurAllRangesResultsTable.DataGrid.FirstDisplayedScrollingRowIndex + maxDisplayedRowIndex)
                {
                    this.m_spurAllRangesResultsTable.DataGrid.FirstDisplayedScrollingRowIndex = selectedRowIndex - maxDisplayedRowIndex;
                }
                else if (selectedRowIndex < this.m_spurAllRangesResultsTable.DataGrid.FirstDisplayedScrollingRowIndex)
                {
                    //First DisplayedScrollingRowIndex will automatically be put back in range between 0 and possiblyDisplayedRowCount
                    this.m_spurAllRangesResultsTable.DataGrid.FirstDisplayedScrollingRowIndex = selectedRowIndex;
                }

            }

            // The selection is checked against the grid's row count, which can include hidden rows
            // from earlier calls, not against the record count.
            if (this.m_spurAllRangesResultsTable.DataGrid.Rows.Count > selectedRowIndex)
            {
                this.m_spurAllRangesResultsTable.DataGrid.Rows[selectedRowIndex].Selected = true;
            }
            
            // Layout is resumed and Update forces the grid to paint at once, so the new values and
            // selection show without waiting for the next paint cycle.
            m_spurAllRangesResultsTable.DataGrid.ResumeLayout();
            m_spurAllRangesResultsTable.DataGrid.Update();

        }
    }
}
