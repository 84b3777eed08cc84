/*
 * Builds a peak search soft panel with three keys: next peak, peak-to-peak and minimum search.
 * Each key creates a fresh ExecutePeakSearch over the panel's data dictionary and runs it for the
 * currently selected marker.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.ADemod
{
	internal class PeakSearchPanel : SoftPanelInfo
	{
		/// <summary>
		/// Dictionary passed to the constructor; the click handlers and GetSelectedMarkerNum read
		/// their parameters from it.
		/// </summary>
		private IDataDictionary m_data;
		protected IImmediateActionSoftKeyInfo m_nextPeak;
		protected IImmediateActionSoftKeyInfo m_pk2pk;
		protected IImmediateActionSoftKeyInfo m_minSearch;

		public PeakSearchPanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			m_data = data;
			Name = "PeakSearchPanel";
			Title = SoftpanelResources.PeakSearchTitle;
			HelpContext = 27194;

			m_nextPeak = SoftKeyInfoFactory.CreateInstance(m_nextPeak);
			m_nextPeak.SetMultilineLabels(SoftpanelResources.NextPeak);
			m_nextPeak.HelpContext = 27195;
			m_nextPeak.Position = 0;
			Add(m_nextPeak);
			m_nextPeak.Click += NextPeakClick;

			m_pk2pk = SoftKeyInfoFactory.CreateInstance(m_pk2pk);
			m_pk2pk.SetMultilineLabels(SoftpanelResources.PkToPkSearch);
			m_pk2pk.HelpContext = 27196;
			// Only positions 0, 4 and 5 are used, so slots 1 to 3 stay empty on this panel.
			m_pk2pk.Position = 4;
			Add(m_pk2pk);
			m_pk2pk.Click += Peak2PeakClick;

			m_minSearch = SoftKeyInfoFactory.CreateInstance(m_minSearch);
			m_minSearch.SetMultilineLabels(SoftpanelResources.MinSearch);
			m_minSearch.HelpContext = 27197;
			m_minSearch.Position = 5;
			Add(m_minSearch);
			m_minSearch.Click += MinSearchClick;
		}

		private void NextPeakClick(object sender, System.EventArgs e)
		{
			ExecutePeakSearch evaluator = new ExecutePeakSearch(m_data);
			evaluator.ExecuteNextPeakSearch(GetSelectedMarkerNum());
		}

		private void Peak2PeakClick(object sender, System.EventArgs e)
		{
			ExecutePeakSearch evaluator = new ExecutePeakSearch(m_data);
			evaluator.ExecutePeakToPeakSearch(GetSelectedMarkerNum());
		}

		private void MinSearchClick(object sender, System.EventArgs e)
		{
			ExecutePeakSearch evaluator = new ExecutePeakSearch(m_data);
			// Uses ExecuteMaxMinSearchFixed with both flags false rather than a separate minimum
			// method.
			evaluator.ExecuteMaxMinSearchFixed(GetSelectedMarkerNum(), false, false);
		}

		/// <summary>
		/// Falls back to marker 1 when the SelectedMarker parameter is missing, so a search still
		/// has a target; otherwise it returns the parameter's value with no range check.
		/// </summary>
		private int GetSelectedMarkerNum()
		{
			int result = 0;
			IIntParameter markerNumParam = m_data.SafeGet<IIntParameter>("SelectedMarker");
			if (markerNumParam == null)
			{
				result = 1;
			}
			else
			{
				result = markerNumParam.Value;
			}
			return result;
		}
	}
}
