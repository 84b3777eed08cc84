using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Utilities;
using Agilent.SA.FrameworkCore;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.SAM;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Keysight.SA.Data;

///////////////////////////////////////////////////////////////////////////////////////
// SAMSummaryResultControl contains the SAMSummaryGraph.  
// The results display in form of Name, Enable/Disable, Status, Limit Setting.
//                                Measurement Item1, Enable, Pass,  ----
//                                Measurement Item2, Enable, Fail,  < -10.0 dB
// This class is Meas product specific

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Contains the SAMSummaryGraph
    /// </summary>
	[System.ComponentModel.DesignerCategory("")]	// so that Form.Design doesn't create a default designer for us
	public class SAMSummaryResultControl : ResultControl
	{
		#region Private data
		
		private Agilent.SA.Graph.SAM.SAMSummaryGraph	samParameterGraph1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;	// required designer variable

		private SAMManager m_samManager = null;

		private System.Collections.ArrayList m_measInfoStateTable = null;	// This holds the initial settings

		private IBooleanParameter m_showAllItems							= null;
		private volatile bool m_needUpdates									= false;
		
		// key = row#, value = new value for row
		private Hashtable m_categoryValuesTable = null;
		// key = row#, value = new value for row
		private Hashtable m_measValuesTable     = null;
		// key = row#, value = new value for row
		private Hashtable m_passFailValuesTable = null;

		// Event Handler for when the Parameter Cell Text has been updated
		private EventHandler m_paramTextUpdatedHandler		  = null;
		private EnableChangedEventHandler m_catEnableChangedHandler  = null;
		private EnableChangedEventHandler m_measEnableChagnedHandler = null;
		private EnableChangedEventHandler m_pfEnableChangedHandler   = null;
		
		/////////////////////////////////////////////////////////////////////////////////////////////////////////////

		// Class created to device initial state of parameters
		// Used to keep track of initial state for views
		private class MeasInfoState
		{
			private bool m_categoryEnable;
			private bool m_measurementEnable;
			private bool m_passFailEnable;

			public bool CategoryEnable
			{
				get { return m_categoryEnable; }
				set { m_categoryEnable = value; }
			}
		
			public bool MeasEnable
			{
				get { return m_measurementEnable; }
				set { m_measurementEnable = value; }
			}
		
			public bool PassFailEnable
			{
				get { return m_passFailEnable; }
				set { m_passFailEnable = value; }
			}
		}

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public SAMSummaryResultControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public SAMSummaryResultControl(IDataDictionary data, SAMManager manager)
		{
			InitializeComponent();

			// Columns 0, 2, 4 and 5 stay hidden. Columns 0, 2 and 5 still hold the enable values
			// written by the Toggle methods.
			samParameterGraph1.Grid.Columns[0].Visible = false;
			samParameterGraph1.Grid.Columns[2].Visible = false;
			samParameterGraph1.Grid.Columns[4].Visible = false;
			samParameterGraph1.Grid.Columns[5].Visible = false;

			m_samManager = manager;

			m_measInfoStateTable = new System.Collections.ArrayList();
			m_categoryValuesTable = new Hashtable();
			m_measValuesTable     = new Hashtable();
			m_passFailValuesTable = new Hashtable();

			System.Collections.ArrayList arr = new System.Collections.ArrayList();
			// MeasurementInfoList must hold at least one item, since the first category name is
			// read before the loop starts.
			string nextCategory 						= ((MeasurementInfo)m_samManager.MeasurementInfoList[0]).CategoryName;
			MeasurementList nextMeasurementList		= new MeasurementList(nextCategory);
			foreach(MeasurementInfo meas in m_samManager.MeasurementInfoList)
			{
				// Items of one category must be contiguous in MeasurementInfoList. A category that
				// comes back after another one starts a second MeasurementList with the same name.
				if(nextCategory == meas.CategoryName)
				{
					AddMeasInfoToMeasList(ref nextMeasurementList, meas);
				}
				else
				{
					// we've come to a new category
					arr.Add(nextMeasurementList);			// add this category to the arraylist

					nextCategory = meas.CategoryName;		// save the name of this new category
					nextMeasurementList = new MeasurementList(nextCategory);	// make a new MeasurementList
					AddMeasInfoToMeasList(ref nextMeasurementList, meas);
				}

				// save the initial measurement info state
				MeasInfoState measInfoState = new MeasInfoState();
				if(meas.CategoryEnableData != null)
					measInfoState.CategoryEnable = meas.CategoryEnableData.Value;
				if(meas.MeasEnableData != null)
					measInfoState.MeasEnable = meas.MeasEnableData.Value;
				if(meas.PassFailEnableData != null)
					measInfoState.PassFailEnable = meas.PassFailEnableData.Value;
				// m_measInfoStateTable is filled in the same order as MeasurementInfoList, so
				// index i in one matches index i in the other. Activate and InActivate rely on
				// this.
				m_measInfoStateTable.Add(measInfoState);
			}
			// now add the last category
			arr.Add(nextMeasurementList);

			samParameterGraph1.AddMeasurementCategories(arr);

			// ShowAllItems_ValueChanged is called once by hand so the first DrawValues builds the
			// rows even if the parameter never changes.
			m_showAllItems = data.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems);
			EventConnectionManager.Add(m_showAllItems, ShowAllItems_ValueChanged);
			ShowAllItems_ValueChanged(this, EventArgs.Empty);

			// for the paramTextUpdatedHandler
			m_paramTextUpdatedHandler = new EventHandler(m_samManager_CellTextUpdated);
			m_catEnableChangedHandler  = new EnableChangedEventHandler(m_samManager_CategoryEnableChanged);
			m_measEnableChagnedHandler = new EnableChangedEventHandler(m_samManager_MeasurementEnableChanged);
			m_pfEnableChangedHandler   = new EnableChangedEventHandler(m_samManager_PassFailEnableChanged);
		}

		/// <summary>
		/// Subscribes to the manager's events and picks up changes made while inactive.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();

			// Every handler added here is removed in InActivate, so repeated activations do not
			// stack subscriptions.
			m_samManager.ParameterTextUpdated         += new EventHandler(m_samManager_CellTextUpdated);
			m_samManager.CategoryEnableChanged        += m_catEnableChangedHandler;
			m_samManager.MeasurementEnableChanged     += m_measEnableChagnedHandler;
			m_samManager.PassFailEnableChanged        += m_pfEnableChangedHandler;


			// Compares each flag with the snapshot taken at construction or at the last
			// InActivate, so flags changed while unsubscribed are still queued for DrawValues.
			for(int i=0; i<m_samManager.MeasurementInfoList.Count; i++)
			{
				MeasurementInfo meas = (MeasurementInfo)m_samManager.MeasurementInfoList[i];
				MeasInfoState measInfoState = (MeasInfoState)m_measInfoStateTable[i];
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				
				if(meas.CategoryEnableData != null)
				{
					if(measInfoState.CategoryEnable != meas.CategoryEnableData.Value)
					{
						// The data has changed while we were not active
						m_categoryValuesTable[i + 1] = meas.CategoryEnableData.Value;	// save this event for use in DrawValues()
					}
				}

				if(meas.MeasEnableData != null)
				{
					if(measInfoState.MeasEnable != meas.MeasEnableData.Value)
					{
						// The data has changed while we were not active
						m_measValuesTable[i + 1] = meas.MeasEnableData.Value;	// save this event for use in DrawValues()
					}
				}

				if(meas.PassFailEnableData != null)
				{
					if(measInfoState.PassFailEnable != meas.PassFailEnableData.Value)
					{
						// The data has changed while we were not active
						TogglePassFailEnable(i + 1, meas.PassFailEnableData.Value);
						m_passFailValuesTable[i + 1] = meas.PassFailEnableData.Value; // save this event for use in DrawValues()
					}
				}
			}
			// Forces a full redraw on every activation, whether or not any flag changed.
			m_needUpdates = true;

			// The loading label stays up and the grid stays hidden until the next DrawValues pass
			// with m_needUpdates set.
			label1.Visible = true;
			samParameterGraph1.Grid.Visible = false;
		}
		
		/// <summary>
		/// Unsubscribes from the manager's events and saves the current enable states.
		/// </summary>
		protected override void InActivate()
		{
			base.InActivate();

			m_samManager.ParameterTextUpdated         -= new EventHandler(m_samManager_CellTextUpdated);
			m_samManager.CategoryEnableChanged        -= m_catEnableChangedHandler;
			m_samManager.MeasurementEnableChanged     -= m_measEnableChagnedHandler;
			m_samManager.PassFailEnableChanged        -= m_pfEnableChangedHandler;


			// we are going inactive so save the state of the bools
			for(int i=0; i<m_samManager.MeasurementInfoList.Count; i++)
			{
				MeasurementInfo meas = (MeasurementInfo)m_samManager.MeasurementInfoList[i];
				MeasInfoState measInfoState = (MeasInfoState)m_measInfoStateTable[i];
				if(meas.CategoryEnableData != null)
					measInfoState.CategoryEnable = meas.CategoryEnableData.Value;
				if(meas.MeasEnableData != null)
					measInfoState.MeasEnable = meas.MeasEnableData.Value;
				if(meas.PassFailEnableData != null)
					measInfoState.PassFailEnable = meas.PassFailEnableData.Value;
			}
		}
		
		/// <summary>
		/// Helper to AddMeasurement to
		/// </summary>
		private void AddMeasInfoToMeasList(ref MeasurementList measList, MeasurementInfo measInfo)
		{
			// An item without a handler gets an empty limit setting. An item without category or
			// measurement enable data counts as enabled. Pass/fail counts as enabled only when its
			// data exists.
			string limitSetting = "";
			if(measInfo.UpdateLimitSettingHandler != null)
				limitSetting = measInfo.UpdateLimitSettingHandler(measInfo);

			bool catEnable = true;
			if(measInfo.CategoryEnableData != null)
				catEnable = measInfo.CategoryEnableData.Value;

			bool measEnable = true;
			if(measInfo.MeasEnableData != null)
				measEnable = measInfo.MeasEnableData.Value;

			bool pfHasData = measInfo.PassFailEnableData!=null;
			bool passFailEnable = pfHasData && measInfo.PassFailEnableData.Value;

			measList.Add(
				new MeasurementDetails(
						 measInfo.MeasName, 
						 limitSetting, 
						 catEnable, 
						 measEnable, 
						 pfHasData, 
						 passFailEnable));
		}

		/// <summary>
		/// Event Handler for when Show All Items button is pressed
		/// </summary>
		private void ShowAllItems_ValueChanged(object sender, EventArgs e)
		{
			// When the show all data button is pressed switch all the data on the screen
			m_needUpdates = true;
		}

		/// <summary>
		/// Event Handler for Cell Parameter Text Updated
		/// </summary>
		private void m_samManager_CellTextUpdated(object sender, System.EventArgs e)
		{
			m_needUpdates = true;
		}

		/// <summary>
		/// Event Handler for a change on the CategoryEnable numeric table parameter
		/// </summary>
		/// <param name="sender">IBooleanParameter object - causing the event</param>
		/// <param name="args">new event args information</param>
		private void m_samManager_CategoryEnableChanged(object sender, EnableChangedEventArgs args)
		{
			// The value is only queued under its row number. The grid changes in DrawValues, and a
			// second event for the same row before then replaces the first.
			m_categoryValuesTable[args.RowNum] = ((IBooleanParameter)sender).Value;
			// With show all on, an enable change hides or shows nothing, so no full redraw is
			// requested.
			if(m_showAllItems.Value == false)
				m_needUpdates = true;
		}

		/// <summary>
		/// Changes the Category Enable value on the screen
		/// </summary>
		private void ToggleCategoryEnable(int rowNum, bool val)
		{
			// A cell whose value is null is left null, so rows without that enable never get a
			// value.
			if(samParameterGraph1.Grid[rowNum, 0].Value != null)
				samParameterGraph1.Grid[rowNum, 0].Value = val;
		}

		/// <summary>
		/// Event Handler for a change on the MeasurementEnable numeric table parameter
		/// </summary>
		/// <param name="sender">IBooleanParameter object - causing the event</param>
		/// <param name="args">new event args information</param>
		private void m_samManager_MeasurementEnableChanged(object sender, EnableChangedEventArgs args)
		{
			m_measValuesTable[args.RowNum] = ((IBooleanParameter)sender).Value;
			if(m_showAllItems.Value == false)
				m_needUpdates = true;
		}

		/// <summary>
		/// Changes the Measurement (Trace) Enable value on the screen
		/// </summary>
		private void ToggleMeasurementEnable(int rowNum, bool val)
		{	
			if(samParameterGraph1.Grid[rowNum, 2].Value != null)
				samParameterGraph1.Grid[rowNum, 2].Value = val;
		}

		/// <summary>
		/// Event Handler for a change on the PassFailEnable numeric table parameter
		/// </summary>
		/// <param name="sender">IBooleanParameter object - causing the event</param>
		/// <param name="args">new event args information</param>
		private void m_samManager_PassFailEnableChanged(object sender, EnableChangedEventArgs args)
		{
			m_passFailValuesTable[args.RowNum] = ((IBooleanParameter)sender).Value;
			if(m_showAllItems.Value == false)
				m_needUpdates = true;
		}

		/// <summary>
		/// Changes the PassFail Enable value on the screen
		/// </summary>
		private void TogglePassFailEnable(int rowNum, bool val)
		{
			if(samParameterGraph1.Grid[rowNum, 5].Value != null)
				samParameterGraph1.Grid[rowNum, 5].Value = val;
		}
		
		#region Method to allow scroll actions from the tables

		public void ScrollPageUp()
		{
			samParameterGraph1.Grid.CustomScrollPageUp();
		}

		public void ScrollPageDown()
		{
			samParameterGraph1.Grid.CustomScrollPageDown();
		}

		public void ScrollLine(int step)
		{
			// A step of 0 runs the up branch zero times and does nothing. A step of -3 scrolls up
			// three lines.
			if(step > 0)
				// Scroll Row Down one line at a time for the # of steps
				for(int i = 0; i < step; i++)
					samParameterGraph1.Grid.CustomScrollLineDown();
			else
				// Scroll Row Up one line at a time for the abs of the # of steps
				for(int i = 0; i < Math.Abs(step); i++)
					samParameterGraph1.Grid.CustomScrollLineUp();
		}
		#endregion

		/// <summary>
		/// Writes pending changes to the table on the screen
		/// </summary>
		public void DrawValues()
		{
			// otherwise the run thread could be writing to the data at the same time as this line is being executed
			lock (DataObject.SyncRoot)
			{
				// Queued values are applied and cleared inside the lock so a handler cannot add to
				// a table while it is being enumerated.
				if(m_categoryValuesTable.Count != 0)
				{
					// if the table is not empty, the event handler has saved new values. Need to update the screen.
					foreach(DictionaryEntry de in m_categoryValuesTable)
					{
						ToggleCategoryEnable((int)de.Key, (bool)de.Value);
					}
					m_categoryValuesTable.Clear();
					samParameterGraph1.Grid.Invalidate();
				}
				
				if(m_measValuesTable.Count != 0)
				{
					foreach(DictionaryEntry de in m_measValuesTable)
					{
						ToggleMeasurementEnable((int)de.Key, (bool)de.Value);
					}
					m_measValuesTable.Clear();
					samParameterGraph1.Grid.Invalidate();
				}

				if(m_passFailValuesTable.Count != 0)
				{
					foreach(DictionaryEntry de in m_passFailValuesTable)
					{
						TogglePassFailEnable((int)de.Key, (bool)de.Value);
					}
					m_passFailValuesTable.Clear();
					samParameterGraph1.Grid.Invalidate();
				}


				if(m_needUpdates == true)
				{
					string currCategory = "";
					bool catNameWasDrawn = false;
					// Row layout is suspended while many rows are shown or hidden, then resumed
					// after sizing, so the grid lays out once.
					samParameterGraph1.Grid.Rows.SuspendLayout();
					for(int i=1; i<=m_samManager.MeasurementInfoList.Count; i++)
					{
						MeasurementInfo meas = (MeasurementInfo) m_samManager.MeasurementInfoList[i-1];
						
						// Tracks the current category so its name is written only on the first
						// visible row of that category, and blanked on the rows after it.
						if(String.Compare(currCategory, meas.CategoryName) != 0)
						{
							// we have changed categories
							currCategory = meas.CategoryName;
							// A category whose first rows are hidden gets its name on its first
							// visible row instead.
							catNameWasDrawn = false;
						}

						// An item is hidden only when show all is off and its category or its own
						// enable exists and is false. A missing enable never hides a row.
						if(m_showAllItems.Value == false &&
							(meas.CategoryEnableData != null && meas.CategoryEnableData.Value == false ||  meas.MeasEnableData != null && meas.MeasEnableData.Value == false))
						{
							// Should not display
							samParameterGraph1.Grid.Rows.HideRow(i);
						}
						else
						{
							samParameterGraph1.Grid.Rows.ShowRow(i);

							if(catNameWasDrawn == false)
							{
								samParameterGraph1.Grid[i,1].Value = meas.CategoryName;
								catNameWasDrawn = true;
							}
							else
							{
								// get rid of the cat name
								samParameterGraph1.Grid[i,1].Value = null;
							}
						}

						// A name handler overrides the category name column even on hidden rows
						// and on rows blanked just above.
						if(meas.UpdateCategoryNameHandler != null)
							samParameterGraph1.Grid[i, 1].Value = meas.UpdateCategoryNameHandler(meas);

						if(meas.UpdateMeasNameHandler != null)
							samParameterGraph1.Grid[i, 3].Value = meas.UpdateMeasNameHandler(meas);
					}
					label1.Visible = false;
					samParameterGraph1.Grid.Visible = true;
					// Cleared only after a full pass, so a flag set by a handler during this pass
					// waits for the next call.
					m_needUpdates = false;

					// Cells are sized after the category and item names change, because those
					// names can change their widths.
					samParameterGraph1.Grid.AutoSizeCells();
					samParameterGraph1.Grid.Rows.ResumeLayout();
					samParameterGraph1.Grid.Invalidate();
				}
			}
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support; creates the graph and the loading label.
		/// </summary>
		private void InitializeComponent()
		{
			this.samParameterGraph1 = new Agilent.SA.Graph.SAM.SAMSummaryGraph();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// border1
			// 
			this._border.Size = new System.Drawing.Size(657, 488);
			// 
			// samParameterGraph1
			// 
			this.samParameterGraph1.AnnotationOn = true;
			this.samParameterGraph1.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.samParameterGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.samParameterGraph1.Location = new System.Drawing.Point(0, 0);
			this.samParameterGraph1.MetricsAquaColor = System.Drawing.Color.Aqua;
			this.samParameterGraph1.MetricsBackColor = System.Drawing.Color.Black;
			this.samParameterGraph1.MetricsRedColor = System.Drawing.Color.Red;
			this.samParameterGraph1.MetricsTextColor = System.Drawing.Color.White;
			this.samParameterGraph1.MetricsWhiteColor = System.Drawing.Color.White;
			this.samParameterGraph1.MetricsYellowColor = System.Drawing.Color.Yellow;
			this.samParameterGraph1.Name = "samParameterGraph1";
			this.samParameterGraph1.Size = new System.Drawing.Size(657, 488);
			this.samParameterGraph1.TabIndex = 1;
			this.samParameterGraph1.Theme = Agilent.SA.Types.Themes.Synergy;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(303, 369);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(314, 37);
			this.label1.TabIndex = 2;
			this.label1.Text = "Constructing Table...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SAMSummaryResultControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.samParameterGraph1);
			this.Name = "SAMSummaryResultControl";
			this.Size = new System.Drawing.Size(657, 488);
			this.Controls.SetChildIndex(this.samParameterGraph1, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
