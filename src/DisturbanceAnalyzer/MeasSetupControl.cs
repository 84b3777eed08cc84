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
	/// The setup table of the disturbance analyzer (MeasSetupView): one row a setup parameter that the
	/// Setup Table panels edit (frequency, terminal, limit, attenuation, click rate Lq, duration,
	/// correction, click count limit, factor f), each shown with its current value and kept up to date.
	/// </summary>
	[DesignerCategory("")]
	public class MeasSetupControl : ResultControl
	{
		private static readonly string[] s_rows =
		{
			NameStrings.Frequency, NameStrings.TerminalType, NameStrings.Limit, NameStrings.Attenuation,
			NameStrings.ClickRateLq, NameStrings.Hours, NameStrings.Correction, NameStrings.ClickLimit, NameStrings.Factorf
		};
		private static readonly string[] s_labels =
		{
			"Frequency", "Terminal", "Limit", "Attenuation", "Click Rate Lq", "Duration", "Click Correction", "Click Count", "Factor f"
		};

		private readonly IDataDictionary m_data;
		private readonly DanViewContainer m_view;
		private readonly DanMeasurement m_meas;
		private readonly DataGridView m_grid = new DataGridView();

		public MeasSetupControl(IDataDictionary data, DanViewContainer view, DanMeasurement meas)
			: base(data)
		{
			m_data = data;
			m_view = view;
			m_meas = meas;
			m_grid.Dock = DockStyle.Fill;
			m_grid.ReadOnly = true;
			m_grid.AllowUserToAddRows = false;
			m_grid.RowHeadersVisible = false;
			m_grid.Columns.Add("Setting", "Setting");
			m_grid.Columns.Add("Value", "Value");
			Controls.Add(m_grid);
			foreach (string name in s_rows)
				EventConnectionManager.Add(m_data[name] as Keysight.SA.Data.IDataObject, OnSettingChanged);
			foreach (string name in new[] { NameStrings.Minutes, NameStrings.Seconds, NameStrings.LimitState, NameStrings.AttenuationState, NameStrings.ClickRateLqState, NameStrings.ClickLimitState })
				EventConnectionManager.Add(m_data[name] as Keysight.SA.Data.IDataObject, OnSettingChanged);
			UpdateTable();
			EventConnectionManager.ConnectEvents();
		}

		private void OnSettingChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateTable));
		}

		/// <summary>The value text of one setup row: the limit with Auto or Man, the measured or user click rate, a click count limit that is off reads Off.</summary>
		public string ValueText(string name)
		{
			switch (name)
			{
				case NameStrings.Hours:
					return string.Format("{0:D2}:{1:D2}:{2:D2}", m_data.SafeGet<IIntParameter>(NameStrings.Hours).Value,
						m_data.SafeGet<IIntParameter>(NameStrings.Minutes).Value, m_data.SafeGet<IIntParameter>(NameStrings.Seconds).Value);
				case NameStrings.Limit:
					return ((IParameter)m_data[name]).FormattedValue + (m_data.SafeGet<IBooleanParameter>(NameStrings.LimitState).Value ? " Auto" : " Man");
				case NameStrings.ClickRateLq:
					return m_data.SafeGet<IBooleanParameter>(NameStrings.ClickRateLqState).Value ? "Measured" : ((IParameter)m_data[name]).FormattedValue;
				case NameStrings.ClickLimit:
					return StateText(NameStrings.ClickLimitState, name);
			}
			IParameter parameter = m_data[name] as IParameter;
			return parameter == null ? string.Empty : parameter.FormattedValue;
		}

		private string StateText(string state, string name)
		{
			return m_data.SafeGet<IBooleanParameter>(state).Value ? ((IParameter)m_data[name]).FormattedValue : "Off";
		}

		private void UpdateTable()
		{
			m_grid.Rows.Clear();
			for (int i = 0; i < s_rows.Length; i++)
				m_grid.Rows.Add(s_labels[i], ValueText(s_rows[i]));
		}
	}
}
