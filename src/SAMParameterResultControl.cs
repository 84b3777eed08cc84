/*
 * The control fills a three-column grid (name, key, value) with one row per entry of the manager's
 * SCPI command table, below a header row, so table index i lands in grid row i+1. AddRows builds
 * the rows at construction, and BuildTableItems rebuilds them only when the manager's table no
 * longer equals the cached one. Plain parameters get change handlers through
 * EventConnectionManager that rewrite their value cell, and DrawValues refreshes the manager's
 * timer-updated parameters the same way. The focused row is copied into the SelectedRowNum setting
 * of the data dictionary and restored from it on activation. The paging and line-scroll methods
 * move focus while clamping it to rows 1 through RowsCount-1.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Agilent.SA.Application;
using System.Drawing;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.Graph.Results.Understanding;
using Keysight.Ccl.Api.UI;
using System.Reflection;
using SourceGrid;

namespace Agilent.SA.Measurements
{
    using IDataObject = Keysight.SA.Data.IDataObject;
	/// <summary>
	/// Summary description for SAMParameterResultControl.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SAMParameterResultControl : Agilent.SA.Application.Controls.ResultControl
	{
        private const int GRID_WIDTH = 857;
        /// <summary>
        /// Pixel width taken off column 0 or column 1 in OrganizeTableWidth when the grid holds
        /// more than 31 rows, leaving room for the vertical scroll bar.
        /// </summary>
        private const int VERTICAL_SCROLL_BAR_WIDTH = 17;

        /// <summary>
        /// Dictionary that holds the SelectedRowNum integer setting, which is both written on row
        /// focus and read back by SelectCurrentRow.
        /// </summary>
        Agilent.SA.InstInterfaces.IDataDictionary m_data;             
        SAMManager m_manager;
        /// <summary>
        /// Table the rows were last built from; BuildTableItems compares it with the manager's
        /// current table to decide whether a rebuild is needed.
        /// </summary>
        System.Collections.SortedList m_currentCommandTable;
		private System.ComponentModel.IContainer components = null;        
        private Agilent.SA.Graph.SAM.SAMParameterGraph samAllParameterTable1;
        #region Constructor
        public SAMParameterResultControl()
			: base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public SAMParameterResultControl(Agilent.SA.InstInterfaces.IDataDictionary data, SAMManager manager)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_data = data;                        
            m_manager = manager;
            // Caching the table before building rows means a later BuildTableItems call does
            // nothing until the manager hands out a different table.
            m_currentCommandTable = m_manager.ScpiCommandTable;

            this.AddRows(m_manager.ScpiCommandTable);

            // The focus handler is attached after the rows exist, so every later focus change, by
            // the user or by the scroll methods, is stored in SelectedRowNum.
            this.samAllParameterTable1.Grid.Selection.FocusRowEntered += new RowEventHandler(Selection_FocusRowEntered);                        
        }

        #endregion //Constructor

        #region Public Methods

        /// <summary>
        /// Add rows for the sam param viewer table with SCPI commands in the command table
        /// </summary>
        /// <param name="commandTable"></param>
        private void AddRows(SortedList commandTable)
        {                                   
            // A SortedList enumerates in key order, so row order matches the index positions later
            // returned by IndexOfValue and used to address value cells.
            foreach (DictionaryEntry entry in commandTable)
            {
                // The type checks run in order and the first match wins; anything not matched
                // falls to the final branch, which casts to IParameter and raises
                // InvalidCastException for other entry types.
                if (entry.Value is NonDataObjectScpiCommand)
                {
                    NonDataObjectScpiCommand commandDescriptor = (NonDataObjectScpiCommand)entry.Value;
                    // The list is fetched by invoking the stored query delegate with its stored
                    // arguments; for example a three-element list of frequency parameters is shown
                    // as "List:Frequency[3]".
                    ListValue queryArgs = (ListValue)commandDescriptor.QueryDelegate.DynamicInvoke(commandDescriptor.QueryArgs);
                    string dataDesc = "List:" + GetParamterTypeName(commandDescriptor.ElementType) + "[" + queryArgs.Length.ToString() + "]";
                    this.samAllParameterTable1.AddData(commandDescriptor.Name, (string)entry.Key, dataDesc);
                }
                else if (entry.Value is ImmediateScpiCommand)
                {
                    ImmediateScpiCommand commandDescriptor = (ImmediateScpiCommand)entry.Value;
                    // Immediate and two-dimensional commands show a fixed label instead of a value
                    // and never get change handlers, so their cells stay as written here.
                    this.samAllParameterTable1.AddData(commandDescriptor.Name, (string)entry.Key, "Immediate");
                }
                else if( entry.Value is OneDimensionalImmediateScpiCommand )
                {
                    OneDimensionalImmediateScpiCommand commandDescriptor = (OneDimensionalImmediateScpiCommand)entry.Value;
                    this.samAllParameterTable1.AddData(commandDescriptor.Name, (string)entry.Key, "Immediate");
                }
                else if( entry.Value is OneDimensionalImmediateScpiCommandWithOneArg<int> )
                {
                    OneDimensionalImmediateScpiCommandWithOneArg<int> commandDescriptor = (OneDimensionalImmediateScpiCommandWithOneArg<int>)entry.Value;
                    this.samAllParameterTable1.AddData(commandDescriptor.Name, (string)entry.Key, "Immediate");
                }
                else if (entry.Value is TwoDimensionalScpiCommand)
                {
                    TwoDimensionalScpiCommand commandDescriptor = (TwoDimensionalScpiCommand)entry.Value;
                    this.samAllParameterTable1.AddData(commandDescriptor.Name, (string)entry.Key, "Values");
                }
                else if( entry.Value is TwoDimensionalImmediateActionCommand )
                {
                    TwoDimensionalImmediateActionCommand commandDescriptor = (TwoDimensionalImmediateActionCommand)entry.Value;
                    this.samAllParameterTable1.AddData(commandDescriptor.Name, (string)entry.Key, "Immediate");
                }
                else if (entry.Value is IParameterArray)
                {
                    IParameterArray param = (IParameterArray)entry.Value;

                    // The row name comes from the first element of the array.
                    string displayName = ((IDataObject)param[0]).DisplayName;

                    // With more than one element, an empty or null first name falls back to the
                    // array key, and differing names have their last '1' removed, so "Trace 1"
                    // beside "Trace 2" shows as "Trace ". Equal names and single-element arrays
                    // keep the first name unchanged.
                    if (param.Size > 1)
                    {
                        string displayName2 = ((IDataObject)param[1]).DisplayName;

                        if( displayName == "" || displayName == null )
                        {
                            displayName = param.Key;
                        }
                        else if (displayName != displayName2)
                        {
                            int charIndex = displayName.LastIndexOf('1'); // use last index to be in line w/ other naming schema
                            if (charIndex != -1)
                            {
                                displayName = displayName.Remove(charIndex, 1);
                            }
                        }
                    }
 
                    // Array rows are not connected to change events, so their "Values" cell is
                    // only written when the rows are rebuilt.
                    this.samAllParameterTable1.AddData(displayName, (string)entry.Key, "Values");
                }
                else
                {
                    IParameter param = (IParameter)entry.Value;
                    string key = (string)entry.Key;                                       
                    string displayName = param.DisplayName;

                    if (displayName == "" || displayName == null)
                    {
                        // An empty or null display name falls back to the parameter key so the
                        // name column is never blank.
                        displayName = param.Key;
                    }
                    
                    string display = param.FormattedValue;
                    ////if enumparameter, display SCPI name
                    if (!(param is IBooleanParameter) && param is IEnumParameter)
                    {
                        display = GetEnumSCPIName(param);
                    }
                    else if( param is IListParameter )
                    {
                        IListParameter listParam = (IListParameter)param;
                        // A list with no element type or no value keeps its plain formatted value.
                        if( listParam.ElementType != null && listParam.Value != null )
                        {
                            display = "List:" + GetParamterTypeName(listParam.ElementType) + "[" + listParam.Value.Length.ToString() + "]";
                        }
                    }

                    this.samAllParameterTable1.AddData(displayName, key, display);
                    // Only parameters from this final branch get a value-change handler, which is
                    // why only their cells update live.
                    this.EventConnectionManager.Add(param, new EventHandler(this.UpdateParameterWindow));
                }
            }
        }

        /// <summary>
        /// This method will be invoked from the soft panel.
        /// </summary>
        /// <returns></returns>
        public void BuildTableItems()
        {           
            //Don't fire events while updating
            if (!m_currentCommandTable.Equals(m_manager.ScpiCommandTable))
            {                
                // The cache is updated first so repeated calls with the same table skip the
                // rebuild.
                m_currentCommandTable = m_manager.ScpiCommandTable;

                // clean up existing connections.
                this.EventConnectionManager.DisconnectClearEvents();

                //clean the table rows and re populate
                this.samAllParameterTable1.SuspendLayout();
                
                // Row 0 is the header and must survive; the check skips RemoveRange when only the
                // header is present.
                if (samAllParameterTable1.Grid.Rows.Count > 1)
                {
                    // Remove current command rows, but not header row.
                    samAllParameterTable1.Grid.Rows.RemoveRange(1, samAllParameterTable1.Grid.Rows.Count - 1);
                }

                AddRows(m_manager.ScpiCommandTable);

                this.samAllParameterTable1.ResumeLayout();

                // Handlers were cleared before the rebuild so parameters from the old table stop
                // writing into rows that now belong to other entries; they are reconnected only
                // once the new rows exist.
                this.EventConnectionManager.ConnectEvents();
                this.OrganizeTableWidth();                   
            }
        }

        /// <summary>
        /// select current row when all params viewer is displayed
        /// </summary>
        public void SelectCurrentRow()
        {
            // The stored row number is passed to FocusRow as-is, with no range check against the
            // current row count.
            IIntParameter setting = m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
            samAllParameterTable1.Grid.Selection.FocusRow(setting.Value);
        }              
        #endregion //Public Methods

        #region Protected Methods

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Column widths are refit on every resize so the columns always span the control's
            // width.
            OrganizeTableWidth();
        }

        protected override void Activate()
        {
            // Activation restores the row last focused, as stored in the SelectedRowNum setting.
            SelectCurrentRow();
        }        

        #endregion //Protected Methods

        #region Private Methods


        /// <summary>
        /// Set the column width of the table to fit its the cells
        /// </summary>
        private void OrganizeTableWidth()
        {            
            // After autosizing, the surplus or shortfall against the control width goes to one
            // column. For example, columns of 300, 200 and 250 in an 857-pixel control widen
            // column 1 by 107, less 17 when there are more than 31 rows. A total of 1000 instead
            // shrinks column 0 by 143.
            this.samAllParameterTable1.Grid.Columns.AutoSizeColumn(0);
            this.samAllParameterTable1.Grid.Columns.AutoSizeColumn(1);
            this.samAllParameterTable1.Grid.Columns.AutoSizeColumn(2);
            int columnWidth = 0;            
            foreach (GridColumn column in this.samAllParameterTable1.Grid.Columns)
            {
                columnWidth += column.Width;                
            }

            if (columnWidth > this.Size.Width)
            {
                this.samAllParameterTable1.Grid.Columns[0].Width -= columnWidth - this.Size.Width;                
                if (this.samAllParameterTable1.Grid.Rows.Count > 31)
                {
                    this.samAllParameterTable1.Grid.Columns[0].Width -= VERTICAL_SCROLL_BAR_WIDTH;
                }
            }
            else
            {
                this.samAllParameterTable1.Grid.Columns[1].Width += (this.Size.Width - columnWidth);
                if (this.samAllParameterTable1.Grid.Rows.Count > 31)
                {
                    this.samAllParameterTable1.Grid.Columns[1].Width -= VERTICAL_SCROLL_BAR_WIDTH;
                }
            }
        }

        /// <summary>
        /// Get a name as a string of a parameter.
        /// </summary>
        /// <param name="elemType">Parameter of certain type.</param>
        /// <returns>Name as a string</returns>
        private string GetParamterTypeName( IParameter elemType )
        {
            // Any element type not matched below is labelled "Value"; the first matching interface
            // wins, and both amplitude kinds share the "Amplitude" label.
            string returnName = "Value";

            if (elemType is IBooleanParameter)
                returnName = "Boolean";
            else if( elemType is IEnumParameter )
                returnName = "Enum";
            else if( elemType is IFrequencyParameter )
                returnName = "Frequency";
            else if( elemType is ITimeParameter )
                returnName = "Time";
            else if (elemType is IAmplitudeParameter || elemType is IRelativeAmplitudeParameter)
                returnName = "Amplitude";
            else if (elemType is IDoubleParameter)
                returnName = "Double";
            else if (elemType is IIntParameter)
                returnName = "Integer";
            
            return returnName;
        }

        /// <summary>
        /// event for user selecting row in the table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Selection_FocusRowEntered(object sender, RowEventArgs e)
        {            
            IIntParameter setting = m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
            // Storing the focused row here is what lets SelectCurrentRow put focus back on it when
            // the view is activated again.
            setting.Value = e.Row;                                    
        }

        /// <summary>
        /// Event handler for a parameter value change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdateParameterWindow(object sender, EventArgs args)
        {
            // The cell update is queued through SafeBeginInvoke rather than run inline, so the row
            // position is looked up only when the delegate actually runs.
            this.SafeBeginInvoke(
                delegate()
                {                        
                    IParameter param = (IParameter)sender;
                    string display = param.FormattedValue;
                    ////if enumparameter, display SCPI name
                    if (!(param is IBooleanParameter) && param is IEnumParameter)
                    {
                        display = GetEnumSCPIName(param);
                    }
                    else if (param is IListParameter)
                    {
                        IListParameter listParam = (IListParameter)param;
                        if (listParam.ElementType != null && listParam.Value != null)
                        {
                            display = "List:" + GetParamterTypeName(listParam.ElementType) + "[" + listParam.Value.Length.ToString() + "]";
                        }
                    }

                    //update param viewer table                    
                    int indexInTable = m_manager.ScpiCommandTable.IndexOfValue(param);
                    // IndexOfValue returns -1 once the parameter is no longer in the manager's
                    // current table, for example after a rebuild, and then nothing is written.
                    if (indexInTable != -1)
                    {
                        // The +1 skips the header row, and column 2 holds the value.
                        this.samAllParameterTable1.Grid[indexInTable+1, 2].Value = display;                        
                        this.samAllParameterTable1.Grid.Invalidate();
                    }
                }
            );
        }

        private string GetEnumSCPIName( IParameter param )
        {
          // Reflection finds the enum member by its name and reads its ScpiNameAttribute; members
          // without the attribute fall back to the formatted value.
          MemberInfo[] info = param.Value.GetType().GetMember(Enum.GetName(param.Value.GetType(), param.Value));
          ScpiNameAttribute att = (ScpiNameAttribute)Attribute.GetCustomAttribute(info[0], typeof(ScpiNameAttribute));
          if( att != null ) {
              return att.MixedName;
          }  
        
          return param.FormattedValue;
        }                        

        /// <summary>
        /// Scroll 10 rows up
        /// </summary>
        public void ScrollPageUp()
        {
            int selectedRowNum = GetSelectedRowNum();
            // Moves focus up ten rows but never above row 1, so row 25 goes to 15 and row 8 goes
            // to 1.
            if (selectedRowNum > 11)
            {
                this.samAllParameterTable1.Grid.Selection.FocusRow(selectedRowNum - 10);
            }
            else
            {
                this.samAllParameterTable1.Grid.Selection.FocusRow(1);
            }
        }

        /// <summary>
        /// Scroll 10 rows down
        /// </summary>
        public void ScrollPageDown()
        {
            int selectedRowNum = GetSelectedRowNum();
            // Moves focus down ten rows but never past the last row; with 50 rows, row 30 goes to
            // 40 and row 45 goes to 49.
            if (selectedRowNum < this.samAllParameterTable1.Grid.RowsCount - 10)
                this.samAllParameterTable1.Grid.Selection.FocusRow(selectedRowNum + 10);
            else
                this.samAllParameterTable1.Grid.Selection.FocusRow(this.samAllParameterTable1.Grid.RowsCount - 1);
        }

         /// <summary>
        /// Scroll number of lines
        /// </summary>
        /// <param name="step">Step to scroll</param>
        public void ScrollLine(int step)
        {
            int selectedRowNum = GetSelectedRowNum();
            int nextRowNum = 0;
            // A positive step is clamped to the last row and a negative or zero step to row 1; for
            // example, row 3 with step -5 goes to row 1.
            if (step > 0)
            {
                nextRowNum = Math.Min(selectedRowNum + step, this.samAllParameterTable1.Grid.RowsCount - 1);
            }
            else
            {
                nextRowNum = Math.Max(selectedRowNum + step, 1);
            }
            this.samAllParameterTable1.Grid.Selection.FocusRow(nextRowNum);
        }

        /// <summary>
        /// Get selected row number, if no row is selected, return the row count
        /// </summary>
        /// <returns></returns>
        private int GetSelectedRowNum()
        {
            int selectedRowNum = this.samAllParameterTable1.Grid.Selection.ActivePosition.Row;
            // A negative active row, or one beyond RowsCount, is replaced by RowsCount, one past
            // the last row. From there page down and line down land on the last row, while page up
            // lands ten rows above RowsCount.
            if (selectedRowNum < 0 || selectedRowNum > this.samAllParameterTable1.Grid.RowsCount)
            {
                selectedRowNum = this.samAllParameterTable1.Grid.RowsCount;
            }
            return selectedRowNum;
        }         

        public void DrawValues()
        {
            // Only the parameters the manager refreshes on its timer are rewritten here, and list
            // parameters get no special list label, unlike in UpdateParameterWindow.
            foreach (IParameter param in m_manager.ParamsUpdatedByTimer)
            {
                string display = param.FormattedValue;
                ////if enumparameter, display SCPI name
                if (!(param is IBooleanParameter) && param is IEnumParameter)
                {
                    display = GetEnumSCPIName(param);
                }
                int row = m_manager.GetIndexInCommandTable(param);
                if (row != -1)
                {
                    // The table index is looked up again here for the cell position, offset by one
                    // to skip the header row.
                    this.samAllParameterTable1.Grid[m_manager.GetIndexInCommandTable(param) + 1, 2].Value = display;                    
                }
            }
        }

        #endregion //Private Methods

        #region Clean up

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base class then
			// releases its own resources in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.samAllParameterTable1 = new Agilent.SA.Graph.SAM.SAMParameterGraph();
            this.SuspendLayout();
            // 
            // samAllParameterTable1
            // 
            this.samAllParameterTable1.AnnotationOn = true;
            this.samAllParameterTable1.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.samAllParameterTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.samAllParameterTable1.Location = new System.Drawing.Point(0, 0);
            this.samAllParameterTable1.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.samAllParameterTable1.MetricsBackColor = System.Drawing.Color.Black;
            this.samAllParameterTable1.MetricsRedColor = System.Drawing.Color.Red;
            this.samAllParameterTable1.MetricsTextColor = System.Drawing.Color.White;
            this.samAllParameterTable1.MetricsWhiteColor = System.Drawing.Color.White;
            this.samAllParameterTable1.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.samAllParameterTable1.Name = "samAllParameterTable1";
            this.samAllParameterTable1.Size = new System.Drawing.Size(150, 150);
            this.samAllParameterTable1.TabIndex = 1;
            this.samAllParameterTable1.Theme = Agilent.SA.Types.Themes.None;
            // 
            // SAMParameterResultControl
            // 
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.samAllParameterTable1);
            this.Name = "SAMParameterResultControl";
            this.Controls.SetChildIndex(this.samAllParameterTable1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}
        #endregion //Designer generated code
    }
}
