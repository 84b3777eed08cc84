/*
 * Scrolls a data grid from code by keeping its own top-row index, m_currentRowNumber, and handing
 * that index to GridVScrolled as the new scroll position. Each public method without the On prefix
 * checks that the window handle exists and queues its On counterpart on the control's thread
 * through ControlsHelper.SafeBeginInvoke. The On methods then move the index and scroll. The index
 * is clamped to the range 0 to the row count minus the visible rows, so the last page always stays
 * full. The visible row count is 6 normally and 19 when IsZoomed reports the grid fills most of
 * its ancestor.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WcdmaRho
{
	#region "class ActiveChannelTable"
	public class ActiveChannelDataGrid : DataGrid
	{
		#region Constant
		public const int NUM_OF_VISIBLE_ROWS = 6;
		public const int NUM_OF_VISIBLE_ROWS_ZOOM = 19;
		#endregion
		#region Fields
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Assigned only by the scroll methods in this class, so scrolling the grid by any other
		/// means does not update it.
		/// </summary>
		private int m_currentRowNumber = 0;
		#endregion
		#region Constructor/Destructor
		public ActiveChannelDataGrid()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
		#region Helper Method
		/// <summary>
		/// The grid counts as zoomed when its height is at least 80% of the control three parents
		/// up. For example, a 500 px ancestor gives a 400 px threshold. This requires three levels
		/// of parents to exist.
		/// </summary>
		private bool IsZoomed()
		{
			if(this.Height >= (int)(this.Parent.Parent.Parent.Height*0.8))
				return true;
			return false;
		}
		private int GetVisibleNumOfVisibleRows()
		{
			int numOfVisibleRows = 
				this.IsZoomed() ? NUM_OF_VISIBLE_ROWS_ZOOM : NUM_OF_VISIBLE_ROWS;
			return numOfVisibleRows;
		}
		/// <summary>
		/// Clamps the upper bound first and the lower bound second. With 25 rows, 6 visible and a
		/// top row of 18, a delta of +6 gives 24, which is clamped to 19. With only 4 rows the
		/// upper bound is -2, and the second check raises it to 0.
		/// </summary>
		private void AdjustRowNumber(int delta)
		{
			m_currentRowNumber += delta;
			int visibleNumRows = GetVisibleNumOfVisibleRows();
			// The row count comes from the binding context of the bound source and member, so the
			// grid must be bound before any scroll method runs.
			int rowCount = this.BindingContext[this.DataSource, this.DataMember].Count;
			if(m_currentRowNumber > rowCount - visibleNumRows)
				m_currentRowNumber = rowCount - visibleNumRows;
			if(m_currentRowNumber < 0)
				m_currentRowNumber = 0;
		}
		#endregion
		#region Public Method
		public delegate void OnScrollDel(int index);
        public void OnScrollDown(int index)
		{
			AdjustRowNumber(1);
			ScrollEventArgs se = 
				new ScrollEventArgs(ScrollEventType.LargeIncrement, m_currentRowNumber);
			this.GridVScrolled(this, se);
		}
		/// <summary>
		/// BeginInvoke needs a window handle, so calls made before the handle is created are
		/// dropped rather than queued.
		/// </summary>
		public void ScrollDown(int index)
		{
			if(this.IsHandleCreated)
				ControlsHelper.SafeBeginInvoke(this, delegate { OnScrollDown(index); });
		}
	    public void OnScrollUp(int index)
		{
			AdjustRowNumber(- 1);
			ScrollEventArgs se = 
				new ScrollEventArgs(ScrollEventType.LargeDecrement, m_currentRowNumber);
			this.GridVScrolled(this, se);
		}
		public void ScrollUp(int index)
		{
			if(this.IsHandleCreated)
				ControlsHelper.SafeBeginInvoke(this, delegate { OnScrollUp(index); });
		}
		/// <summary>
		/// Moves by a whole page, using the row count for the current zoom state.
		/// </summary>
		public void OnPageScrollDown(int index)
		{
			int visibleNumRows = GetVisibleNumOfVisibleRows();
			AdjustRowNumber(visibleNumRows);
			ScrollEventArgs se = 
				new ScrollEventArgs(ScrollEventType.LargeIncrement, m_currentRowNumber);
			this.GridVScrolled(this, se);
		}
		public void PageScrollDown(int index)
		{
			if(this.IsHandleCreated)
				ControlsHelper.SafeBeginInvoke(this, delegate { OnPageScrollDown(index); });
		}
		public void OnPageScrollUp(int index)
		{
			int visibleNumRows = GetVisibleNumOfVisibleRows();			
			AdjustRowNumber(-visibleNumRows);
			ScrollEventArgs se = 
				new ScrollEventArgs(ScrollEventType.LargeIncrement, m_currentRowNumber);
			this.GridVScrolled(this, se);
		}
		public void PageScrollUp(int index)
		{
			if(this.IsHandleCreated)
				ControlsHelper.SafeBeginInvoke(this, delegate { OnPageScrollUp(index); });
		}
		public void OnFirstPage(int index)
		{
			m_currentRowNumber = 0;
			ScrollEventArgs se = 
				new ScrollEventArgs(ScrollEventType.LargeIncrement, 0);
			this.GridVScrolled(this, se);
		}		
		public void FirstPage(int index)
		{
			if(this.IsHandleCreated)
				ControlsHelper.SafeBeginInvoke(this, delegate { OnFirstPage(index); });
		}		
		/// <summary>
		/// Places the top row so that the final rows fill the page. For example, 25 rows in zoom
		/// (19 visible) gives a top row of 6, while 10 rows gives -9, which is reset to 0.
		/// </summary>
		public void OnLastPage(int index)
		{
			int rowCount = this.BindingContext[this.DataSource, this.DataMember].Count;
			int visibleNumRows = GetVisibleNumOfVisibleRows();
			m_currentRowNumber = rowCount - visibleNumRows;			
			if(m_currentRowNumber < 0)
				m_currentRowNumber = 0;

			ScrollEventArgs se = 
				new ScrollEventArgs(ScrollEventType.LargeIncrement, m_currentRowNumber);
			this.GridVScrolled(this, se);
		}
		public void LastPage(int index)
		{
			if(this.IsHandleCreated)
				ControlsHelper.SafeBeginInvoke(this, delegate { OnLastPage(index); });
		}
		#endregion
	}
	#endregion
}
