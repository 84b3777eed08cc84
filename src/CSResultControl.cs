using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.TMFramework;
using Agilent.SA.Measurement.Results;
using Agilent.SA.Instrument;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Plugin;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Graph.SAM;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Result view control
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class SAMResultResultControl : Agilent.SA.Application.Controls.ResultControl 
	{
		private SAMResultGraph samResultGraph1;
		private System.ComponentModel.IContainer components;

        private SAMManager m_samManager = null;
        private ArrayList m_categoryTable = null;
        private ArrayList m_activeMeasList = null;

        /// <summary>
        /// These flags are set by event handlers and cleared or consumed by UpdateTable. They only
        /// mark work as pending; the redraw itself happens in UpdateTable.
        /// </summary>
        private volatile bool m_resultInfoChanged=false;
        private volatile bool m_parameterTextUpdated=false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager"></param>
        public SAMResultResultControl(SAMManager manager)
        {
            InitializeComponent();
            m_samManager = manager;
            
            m_categoryTable = new System.Collections.ArrayList();
            m_activeMeasList = new System.Collections.ArrayList();

            if (m_samManager.SequencedResults == true)
            {
                this.samResultGraph1.Grid.Columns[0].Visible = true;
                this.samResultGraph1.Grid.Columns[1].Visible = true;
                this.samResultGraph1.Grid.Columns[5].Visible = true;
            }
            else
            {
                this.samResultGraph1.Grid.Columns[0].Visible = false;
                this.samResultGraph1.Grid.Columns[1].Visible = false;
                this.samResultGraph1.Grid.Columns[5].Visible = false;
            }

            // This is checked after SequencedResults and overrides it: only the pass/fail column
            // stays visible.
            if (m_samManager.XASequencedResults == true)
            {
                this.samResultGraph1.Grid.Columns[0].Visible = false;
                this.samResultGraph1.Grid.Columns[1].Visible = false;
                this.samResultGraph1.Grid.Columns[5].Visible = true;
            }

            // An empty header string keeps the graph's default header for that column.
            if (m_samManager.Column1HeaderString != "")
            {
                this.samResultGraph1.UpdateColumnHeaders(0, m_samManager.Column1HeaderString);
                this.samResultGraph1.Column1HeaderString = m_samManager.Column1HeaderString;
            }

            if (m_samManager.Column2HeaderString != "")
            {
                this.samResultGraph1.UpdateColumnHeaders(1, m_samManager.Column2HeaderString);
                this.samResultGraph1.Column2HeaderString = m_samManager.Column2HeaderString;
            }

            // With no measurements there is nothing to group, and CreateCategoryTable would fail
            // on the missing first entry, so no categories or handlers are set up.
            if (m_samManager.MeasurementInfoList.Count != 0)
            {
                CreateCategoryTable();
                this.samResultGraph1.AddMeasurementCategories(m_categoryTable);

                // One handler instance is shared by all enable data items. Any change only sets
                // m_resultInfoChanged, and the rebuild is deferred to UpdateTable.
                EventHandler eh = new EventHandler(ResultInfoChanged);
                foreach (MeasurementInfo measInfo in m_samManager.MeasurementInfoList)
                {
                    if (measInfo.CategoryEnableData != null)
                        EventConnectionManager.Add(measInfo.CategoryEnableData, eh);

                    if (measInfo.MeasEnableData != null)
                        EventConnectionManager.Add(measInfo.MeasEnableData, eh);

                    if (measInfo.PassFailEnableData != null)
                        EventConnectionManager.Add(measInfo.PassFailEnableData, eh);
                }
            }
        }

        /// <summary>
        /// Necessary to handle empty category/measurement situations. This function allows
        /// enable() function to be called when each Result is closed.
        /// </summary>
        public void UpdateSamResultControl()
        { 
            // Fix-up to clear the impression that a zero row table exists.
            if (m_samManager.MeasurementInfoList.Count != 0)
            {
                // Cutting the grid back to the header row removes the old measurement rows before
                // the categories are added again.
                this.samResultGraph1.Grid.RowsCount = 1;    // Set 1 row
                CreateCategoryTable();
                this.samResultGraph1.AddMeasurementCategories(m_categoryTable);
            }
            else
            {
                // Reinitialize all the variables
                m_categoryTable.Clear();
                // Both lists are cleared so that UpdateTable and DrawResults touch no rows that
                // are no longer in the grid.
                m_activeMeasList.Clear();
                this.samResultGraph1.Grid.RowsCount = 1;    // Set 1 row

            }
        }

        protected override void Activate()
        {
          base.Activate();
          // The handler is removed before it is added, so repeated activations never leave it
          // subscribed twice. A new delegate with the same target and method is equal to the old
          // one, so removal finds the earlier subscription.
          m_samManager.ParameterTextUpdated -= new EventHandler(m_samManager_ParameterTextUpdated);

          m_samManager.ParameterTextUpdated += new EventHandler(m_samManager_ParameterTextUpdated);
          // This forces UpdateTable to refresh the name cells after activation, because text
          // changes that arrived while the control was inactive were not recorded.
          m_parameterTextUpdated = true;

          this.DrawResults();
        }

        protected override void InActivate()
        {
          base.InActivate();
          // While inactive, parameter text changes are not tracked. Activate makes up for this by
          // setting the flag.
          m_samManager.ParameterTextUpdated -= new EventHandler(m_samManager_ParameterTextUpdated);
        }

        void m_samManager_ParameterTextUpdated(object sender, EventArgs e)
        {
          m_parameterTextUpdated = true;
        }
        /// <summary>
        /// Private function
        /// Often, categories/measurements aren't visible or are disabled. This function
        /// captures that. The user can call this each time a new measurement has been executed.
        /// The mechanism is activated by attaching EventHandlers to the (CategoryEnableData and
        /// MeasEnableData).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ResultInfoChanged(object sender, System.EventArgs args)
        {
            m_resultInfoChanged=true;
        }

        /// <summary>
        /// This is called as a result of result is marked as dirty and resultInfoChanged.
        /// </summary>
        private void UpdateCategories()
        {
            this.samResultGraph1.Grid.RowsCount = 1;    // Set 1 row
            CreateCategoryTable();
            this.samResultGraph1.AddMeasurementCategories(m_categoryTable);

            // The flag is cleared only after the rebuild, so a change during a failed rebuild is
            // tried again.
            m_resultInfoChanged = false;
        }

        /// <summary>
        /// This method updates the member variables, m_categoryTable and m_activeMeasList.
        /// </summary>
        private void CreateCategoryTable()
        {
          // Callers must make sure MeasurementInfoList is not empty, because the first entry seeds
          // the first category. Layout is suspended while the lists are rebuilt so the grid is
          // laid out once, at ResumeLayout.
          this.samResultGraph1.Grid.SuspendLayout();
          m_categoryTable.Clear();
          m_activeMeasList.Clear();

          // start a category and meaurementlist with the first in the table
          string categoryName = ((MeasurementInfo)m_samManager.MeasurementInfoList[0]).CategoryName;
          MeasurementList measurementList = new MeasurementList(categoryName);

          // go through the result table
          foreach (MeasurementInfo measInfo in m_samManager.MeasurementInfoList)
          {
            // is the category the same as the one being built
            if (String.Compare(categoryName, measInfo.CategoryName) == 0)
            {
                if ((measInfo.CategoryEnableData == null || measInfo.CategoryEnableData.Value) && (measInfo.MeasEnableData == null || measInfo.MeasEnableData.Value))
                {
                    this.AddMeasInfoToMeasList(measurementList, measInfo);
                }
            }
            else // its the start of a new category
            {
              // close the last one - if it has measurements
              if (measurementList.Count != 0)
                  m_categoryTable.Add(measurementList);

              // setup the next one and its measurements
              categoryName = measInfo.CategoryName;
              measurementList = new MeasurementList(categoryName);

              if ((measInfo.CategoryEnableData == null || measInfo.CategoryEnableData.Value) && (measInfo.MeasEnableData == null || measInfo.MeasEnableData.Value))
              {
                  this.AddMeasInfoToMeasList(measurementList, measInfo);
              }
            }
          }
          // wrap things up with this last measurement
          if (measurementList.Count != 0)
              m_categoryTable.Add(measurementList);

          this.samResultGraph1.Grid.ResumeLayout();
          this.samResultGraph1.Grid.Invalidate();
        }

        // Convenience function
        private void AddMeasInfoToMeasList(MeasurementList measList, MeasurementInfo measInfo)
        {
            // Update the measurement result for this measurement
            string resultString = "";                                       // The default result is blank
            // The value shown here is only the initial text. DrawResults later writes the
            // handler's output into column 4.
            if(measInfo.UpdateResultHandler!=null)                          // Unless there is a supplied handler
                resultString = measInfo.UpdateResultHandler(measInfo);

            bool catEnable = true;
            if (measInfo.CategoryEnableData != null)
                catEnable = measInfo.CategoryEnableData.Value;

            bool measEnable = true;
            if (measInfo.MeasEnableData != null)
                measEnable = measInfo.MeasEnableData.Value;

            // Pass/fail shows as true only if it is enabled and the result data is true. Missing
            // data counts as false.
            bool passFailEnable = ((measInfo.PassFailEnableData != null) && (measInfo.PassFailEnableData.Value == true));
            bool passFail = (passFailEnable && (measInfo.PassFailResultData != null) && (measInfo.PassFailResultData.Value == true));

            // Add this to the list to display
            measList.Add(new MeasurementDetails(measInfo.MeasName, resultString, catEnable, measEnable, passFailEnable, passFail));
            // The order of m_activeMeasList matches the grid row order. Row 0 is the header, so
            // the measurement at index k is shown on grid row k + 1. UpdateTable and DrawResults
            // depend on this.
            m_activeMeasList.Add(measInfo);

        }   // End of AddMeasInfoToMeasList function

        public void ScrollPageUp()
        {
            this.samResultGraph1.Grid.CustomScrollPageUp();
        }

        public void ScrollPageDown()
        {
            this.samResultGraph1.Grid.CustomScrollPageDown();
        }

        public void ScrollLine(int step)
        {
            // A step of zero goes to the up branch, where the loop runs zero times, so nothing
            // scrolls.
            if (step > 0)
            {   // Scroll down
                for (int count = 0; count < step; count++)
                    this.samResultGraph1.Grid.CustomScrollLineDown();
            }
            else
            {   // Scroll up
                for (int count = 0; count < System.Math.Abs(step); count++)
                    this.samResultGraph1.Grid.CustomScrollLineUp();
            }
        }

        // Update Table - called as a result of parameterText being triggered
        // or from changes to parameter variables with assigned event handlers.
        public void UpdateTable()
        {
            // Categories are rebuilt first, so the row mapping used below matches the new
            // m_activeMeasList.
            if (m_resultInfoChanged)
            {
                UpdateCategories();
            }

            if (m_parameterTextUpdated)
            {
                this.samResultGraph1.Grid.SuspendLayout();

                // Update informational text that users can put in parameter text
                for (int measRow = 1; measRow <= m_activeMeasList.Count; measRow++)
                {
                    MeasurementInfo measInfo = (MeasurementInfo)m_activeMeasList[measRow - 1];
                    if (measInfo.UpdateMeasNameHandler != null)
                    {
                        // Column 3 holds the measurement name. Only rows whose measurement
                        // supplies a name handler are rewritten.
                        this.samResultGraph1.Grid[measRow, 3].Value = measInfo.UpdateMeasNameHandler(measInfo);
                    }
                }

                this.samResultGraph1.Grid.ResumeLayout();
                this.samResultGraph1.Grid.Invalidate();
            }
        }   // End of UpdateTable function

        public void DrawResults()
        {
            this.samResultGraph1.Grid.SuspendLayout();
            for (int i = 1; i <= m_activeMeasList.Count; i++)
            {
                // Update the measurement result for this measurement
                MeasurementInfo measInfo = (MeasurementInfo)m_activeMeasList[i - 1];

                if (measInfo.UpdateResultHandler != null)
                {
                    // Column 4 holds the result value. Rows without a result handler keep the text
                    // they had before.
                    this.samResultGraph1.Grid[i, 4].Value = measInfo.UpdateResultHandler(measInfo);
                }

                // The pass/fail column is only filled in when column 5 is visible. The constructor
                // sets that visibility from SequencedResults and XASequencedResults.
                if (this.samResultGraph1.Grid.Columns[5].Visible)
                {
                    // Determine the pass/fail status for this measurement
                    if ((measInfo.PassFailResultData != null) && (measInfo.PassFailEnableData != null) && (measInfo.PassFailEnableData.Value == true))
                    {
                        // This handler is called whenever pass/fail is enabled and result data
                        // exists, even when the cell ends up showing "---".
                        bool passFailResult = (bool)measInfo.UpdatePassFailHandler(measInfo);

                        // If PassFailResultData is false, this draw shows "---" and then sets it
                        // to true. The next draw then shows the handler's result, so a freshly
                        // reset measurement shows a placeholder once before its verdict.
                        if (measInfo.PassFailResultData.Value == true)
                        {
                            // Check the stored value in DataItem - if it has never been set, i.e. first time, set to ----
                            if (measInfo.PassFailResultData.PreviousValue == false)
                                this.samResultGraph1.Grid[i, 5].Value =  "---";

                            this.samResultGraph1.Grid[i, 5].Value = passFailResult;
                        }
                        else
                        {
                            this.samResultGraph1.Grid[i, 5].Value =  "---";
                            measInfo.PassFailResultData.Value = true;
                        }
                    }
                    else
                    {
                        this.samResultGraph1.Grid[i, 5].Value =  "---";
                    }
                }
            }

            this.samResultGraph1.Grid.ResumeLayout();
            this.samResultGraph1.Grid.Invalidate();
        }

#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.samResultGraph1 = new Agilent.SA.Graph.SAM.SAMResultGraph();
            this.SuspendLayout();
            // 
            // samResultGraph1
            // 
            this.samResultGraph1.AnnotationOn = true;
            this.samResultGraph1.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.samResultGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.samResultGraph1.Location = new System.Drawing.Point(0, 0);
            this.samResultGraph1.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.samResultGraph1.MetricsBackColor = System.Drawing.Color.Black;
            this.samResultGraph1.MetricsRedColor = System.Drawing.Color.Red;
            this.samResultGraph1.MetricsTextColor = System.Drawing.Color.White;
            this.samResultGraph1.MetricsWhiteColor = System.Drawing.Color.White;
            this.samResultGraph1.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.samResultGraph1.Name = "samResultGraph1";
            this.samResultGraph1.Size = new System.Drawing.Size(150, 150);
            this.samResultGraph1.TabIndex = 1;
            this.samResultGraph1.Theme = Agilent.SA.Types.Themes.White;
            // 
            // SAMResultResultControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.samResultGraph1);
            this.Name = "SAMResultResultControl";
            this.Controls.SetChildIndex(this.samResultGraph1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
		#endregion

#endregion
    }

	/// <summary>
	/// View containing result control
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class SAMResultView : Agilent.SA.Application.Controls.ResultsView
	{
        private SAMResultResultControl m_samResultControl;
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager"></param>
        public SAMResultView(SAMManager manager)
		{
			InitializeComponent();

			m_samResultControl = new SAMResultResultControl(manager);

			// Add the result control to the view and fill the view
			this.Controls.Add(m_samResultControl);
			m_samResultControl.Dock = DockStyle.Fill;

			AddWindow(m_samResultControl);
			CurrentWindow = m_samResultControl;
		}

        public SAMResultResultControl ResultControl
        {
            get { return m_samResultControl; }
        }

        #region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion
        #endregion
    }
}
