using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
	/// <summary>
	/// The disturbance list of the disturbance analyzer (the lower pane of DanResultView): one row a
	/// disturbance of the measurement's list (number, time, duration, type, the peak and quasi-peak
	/// levels, comment), the selected disturbance highlighted; the disturbance list panels page and
	/// scroll it.
	/// </summary>
	[DesignerCategory("")]
	public class DistListTableControl : ResultControl
	{
		private readonly DanMeasurement m_meas;
		private readonly IDataDictionary m_data;
		private readonly DanResultControl m_resultControl;
		private readonly DataGridView m_grid = new DataGridView();
		private int m_shownCount = -1;
		private int m_shownSelected = -1;

		public DistListTableControl(DanMeasurement meas, IDataDictionary data, DanResultControl resultControl)
			: base(data)
		{
			m_meas = meas;
			m_data = data;
			m_resultControl = resultControl;
			m_grid.Dock = DockStyle.Fill;
			m_grid.ReadOnly = true;
			m_grid.AllowUserToAddRows = false;
			m_grid.RowHeadersVisible = false;
			m_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			foreach (string column in new[] { "No.", "Time (s)", "Duration (ms)", "Type", "Peak", "Quasi Peak", "Comment" })
				m_grid.Columns.Add(column, column);
			m_grid.CellClick += OnCellClick;
			Controls.Add(m_grid);
			ResultName = "Disturbance List";
			Caption = "Disturbance List";
			EventConnectionManager.Add(m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist), OnListChanged);
			EventConnectionManager.Add(m_data.SafeGet<IIntParameter>(NameStrings.NumberOfDists), OnListChanged);
			DrawResults();
			EventConnectionManager.ConnectEvents();
		}

		private void OnListChanged(object sender, EventArgs e)
		{
			m_shownCount = -1;
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(DrawResults));
		}

		/// <summary>A row clicked selects its disturbance.</summary>
		private void OnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
				m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist).Value = e.RowIndex + 1;
		}

		/// <summary>Reads the disturbance list into the rows when it or the selection changed.</summary>
		public void DrawResults()
		{
			DistListDataHandler list = m_meas.DistListDataHandler;
			int count = list.Count;
			int selected = m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist).Value - 1;
			if (count == m_shownCount && selected == m_shownSelected)
				return;
			m_shownCount = count;
			m_shownSelected = selected;
			m_grid.Rows.Clear();
			for (int i = 1; i <= count; i++)
			{
				m_grid.Rows.Add(i, list.GetDistTime(i).ToString("F3"), (list.GetDistDuration(i) * 1000).ToString("F1"),
					list.GetDistType(i), list.GetDistAmplitude(i, 0).ToString("F1"), list.GetDistAmplitude(i, 1).ToString("F1"),
					list.GetDistComment(i));
			}
			m_grid.ClearSelection();
			if (selected >= 0 && selected < count)
			{
				m_grid.Rows[selected].Selected = true;
				m_grid.FirstDisplayedScrollingRowIndex = selected;
			}
		}

		public void ChangeFocusOnDataGrid()
		{
			m_grid.Focus();
		}

		/// <summary>Moves the selected disturbance one page of visible rows up (true) or down (false).</summary>
		public void NextPageDistList(bool up)
		{
			IIntParameter selected = m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist);
			int count = m_meas.DistListDataHandler.Count;
			int page = Math.Max(1, m_grid.DisplayedRowCount(false));
			int value = selected.Value + (up ? -page : page);
			selected.Value = Math.Max(count > 0 ? 1 : 0, Math.Min(count, value));
		}

		/// <summary>Scrolls the columns one column to the left (true) or right (false).</summary>
		public void ScrollDistList(bool left)
		{
			int column = m_grid.FirstDisplayedScrollingColumnIndex + (left ? -1 : 1);
			if (column >= 0 && column < m_grid.Columns.Count)
				m_grid.FirstDisplayedScrollingColumnIndex = column;
		}
	}
}
