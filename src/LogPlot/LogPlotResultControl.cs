/*
 * Result view for the log plot, with a graph that becomes the default graph and a name/value list
 * below it, separated by a splitter. The constructor runs the designer setup first and then
 * applies its own units, ranges, format and fill docking on top of it. UpdateDebugTable copies
 * Viewer.ScalarTable into the list and uses itemTable to create one row per key and update it on
 * later calls. ClearTraceTable blanks the values but keeps the rows.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.MAC.Debug;
using System.Collections;

namespace Agilent.SA.Measurements.LogPlot
{
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotResultControl : ResultControl
    {
        LogPlotGraph m_logPlotGraph;
        private Splitter splitter1;
        private ListView listView;
        private ColumnHeader nameColumn;
        private ColumnHeader valueColumn;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Maps each ScalarTable key, as a string, to the ListViewItem row created for it.
        /// </summary>
        Hashtable itemTable = new Hashtable();

        public LogPlotResultControl()
        {
            InitializeComponent();

            m_logPlotGraph.XLeftText.Unit = "Hz";
            m_logPlotGraph.XRightText.Unit = "Hz";
            m_logPlotGraph.XLeftText.UseExternalFormat = true;
            m_logPlotGraph.XRightText.UseExternalFormat = true;

            m_logPlotGraph.Graticule.ShowYBottomAnnot = true;

            // These ranges are set after InitializeComponent, so they come after the designer's
            // scale settings.
            m_logPlotGraph.SetUpXRange(0, 600);
            m_logPlotGraph.SetUpYRange(-200, 0);
            m_logPlotGraph.CarrierPower.FormatType = "F2";

            // Debug
            listView.Visible = false;
            // Debug

            m_logPlotGraph.Dock = DockStyle.Fill;
            DefaultGraph = m_logPlotGraph;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_logPlotGraph = new LogPlotGraph();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listView = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Location = new System.Drawing.Point(0, 459);
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(744, 125);
            // 
            // m_logPlotGraph
            // 
            this.m_logPlotGraph.AllowDrop = true;
            this.m_logPlotGraph.AnnIsLinesTopAuto = true;
            this.m_logPlotGraph.AnnotationOn = true;
            this.m_logPlotGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_logPlotGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float1;
            this.m_logPlotGraph.AnnXTitle = "";
            this.m_logPlotGraph.AnnXVisible = false;
            this.m_logPlotGraph.AnnXYIsForeColor = true;
            this.m_logPlotGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_logPlotGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float1;
            this.m_logPlotGraph.AnnYTitle = "";
            this.m_logPlotGraph.AnnYVisible = false;
            this.m_logPlotGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_logPlotGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_logPlotGraph.DataAsStrings = new string[] {
        ""};
            this.m_logPlotGraph.DataCount = 6;
            this.m_logPlotGraph.DataXUnit = "";
            this.m_logPlotGraph.DataYUnit = "";
            this.m_logPlotGraph.DebugMask = 0;
            this.m_logPlotGraph.DebugName = "";
            this.m_logPlotGraph.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_logPlotGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_logPlotGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bottom;
            this.m_logPlotGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_logPlotGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_logPlotGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_logPlotGraph.DrawLineWidth = 0F;
            this.m_logPlotGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_logPlotGraph.DrawShapeSize = 180;
            this.m_logPlotGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_logPlotGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_logPlotGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
            this.m_logPlotGraph.DrawSymPilotSize = 15F;
            this.m_logPlotGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
            this.m_logPlotGraph.DrawSymStateSize = 15F;
            this.m_logPlotGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_logPlotGraph.GraticuleOn = true;
            this.m_logPlotGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_logPlotGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_logPlotGraph.GridBorderLineWidth = 2F;
            this.m_logPlotGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_logPlotGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_logPlotGraph.GridLineWidth = 1F;
            this.m_logPlotGraph.GridText = new string[] {
        ""};
            this.m_logPlotGraph.GridVisible = false;
            this.m_logPlotGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_logPlotGraph.GridXMaxDecades = 10;
            this.m_logPlotGraph.GridXTicks = ((short)(10));
            this.m_logPlotGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_logPlotGraph.GridYTicks = ((short)(10));
            this.m_logPlotGraph.IsChanged = false;
            this.m_logPlotGraph.IsCustomerMarker = false;
            this.m_logPlotGraph.IsKeyTranslateEnable = false;
            this.m_logPlotGraph.IsRefreshOnChanged = true;
            this.m_logPlotGraph.Location = new System.Drawing.Point(0, 0);
            this.m_logPlotGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_logPlotGraph.MkrIsOnDataPoint = true;
            this.m_logPlotGraph.MkrsCount = 0;
            this.m_logPlotGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.SmallDiamond;
            this.m_logPlotGraph.MkrsIsAnnotVisible = true;
            this.m_logPlotGraph.MkrsIsCustom = true;
            this.m_logPlotGraph.MkrsIsKeyEnable = true;
            this.m_logPlotGraph.MkrsIsMouseEnable = true;
            this.m_logPlotGraph.MkrsLineWidth = 0F;
            this.m_logPlotGraph.MkrVisible = false;
            this.m_logPlotGraph.Name = "m_logPlotGraph";
            this.m_logPlotGraph.NumHDisplayLines = 2;
            this.m_logPlotGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.StartStop;
            this.m_logPlotGraph.SclXDataMax = 10000000;
            this.m_logPlotGraph.SclXDataMin = 1000000;
            this.m_logPlotGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_logPlotGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Log;
            this.m_logPlotGraph.SclYMax = 0;
            this.m_logPlotGraph.SclYMin = -120;
            this.m_logPlotGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Log;
            this.m_logPlotGraph.SelectedMarker = 1;
            this.m_logPlotGraph.SelectedTrace = 1;
            this.m_logPlotGraph.Size = new System.Drawing.Size(744, 456);
            this.m_logPlotGraph.TabIndex = 1;
            this.m_logPlotGraph.Text = "";
            this.m_logPlotGraph.Title = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 456);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(744, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.valueColumn});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.Location = new System.Drawing.Point(0, 459);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(744, 125);
            this.listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView.TabIndex = 3;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 244;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Value";
            this.valueColumn.Width = 460;
            // 
            // LogPlotResultControl
            // 
            this.Controls.Add(this.listView);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.m_logPlotGraph);
            this.Name = "LogPlotResultControl";
            this.Size = new System.Drawing.Size(744, 584);
            this.Controls.SetChildIndex(this.m_logPlotGraph, 0);
            this.Controls.SetChildIndex(this.splitter1, 0);
            this.Controls.SetChildIndex(this.listView, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public LogPlotGraph LogPlotGraph
        {
            get { return m_logPlotGraph; }
        }

        public void UpdateDebugTable()
        {
            if (Viewer.ScalarTable != null)
            {
                // The lock on SyncRoot is held while enumerating the keys, so that code taking the
                // same lock cannot change the table mid-loop.
                lock (Viewer.ScalarTable.SyncRoot)
                {
                    foreach (object key in Viewer.ScalarTable.Keys)
                    {
                        // Debug
                        if (itemTable.ContainsKey(key.ToString()))
                        {
                            // Row positions change after each Sort, so the row is found by its
                            // stored item reference rather than by a stored index.
                            int index = listView.Items.IndexOf((ListViewItem)itemTable[key.ToString()]);
                            listView.Items[index].SubItems[1].Text = Viewer.ScalarTable[key.ToString()].ToString();
                        }
                        else
                        {
                            ListViewItem item = new ListViewItem(key.ToString());
                            item.SubItems.Add(Viewer.ScalarTable[key.ToString()].ToString());
                            listView.Items.Add(item);
                            // Recording the new row makes later calls update it instead of adding
                            // a duplicate.
                            itemTable.Add(key.ToString(), item);
                        }
                        // Debug
                    }
                }

                // Sorting once after all updates, with ascending sorting set on the list, orders
                // the rows by name.
                listView.Sort();
            }
        }

        public void ClearTraceTable()
        {
            // Only the value column is cleared. Rows and itemTable entries remain, so the next
            // UpdateDebugTable refills the same rows.
            foreach (ListViewItem item in listView.Items)
            {
                item.SubItems[1].Text = "";
            }
        }

    }
}
