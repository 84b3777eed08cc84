using System;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
	/// <summary>
	/// Measurement Scroll Panel Info
	/// </summary>
	public class DistListScrollPanelInfo : SoftPanelInfo
	{
		// Softkeys
		protected IImmediateActionSoftKeyInfo m_pageUp;
		protected IImmediateActionSoftKeyInfo m_pageDown;
		protected IImmediateActionSoftKeyInfo m_scrollLeft;
		protected IImmediateActionSoftKeyInfo m_scrollRight;

		protected DanViewContainer m_vc;

		public DistListScrollPanelInfo(IDataDictionary data, object[] args)
	           : base(data, args)
	    {
		// args must hold the view container at index 0.
		m_vc = (DanViewContainer)args[0];

	      // General Panel Information
		Name = "DistListScrollPanelInfo";
		Title = SoftpanelResources.Navigate;
		HelpContext = 47029;


	       	// Regular Keys
		m_pageUp = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.PageUp);
		// All four navigation keys start disabled; only code outside this panel can enable them.
		m_pageUp.KeyState = SoftKeyStates.Disabled;
		m_pageUp.HelpContext = 47030;
		m_pageUp.Position = 0;
		m_pageUp.Click = PageUpButtonClick;

		m_pageDown = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.PageDown);
		m_pageDown.KeyState = SoftKeyStates.Disabled;
		m_pageDown.HelpContext = 47031;
		m_pageDown.Position = 1;
		m_pageDown.Click = PageDownButtonClick;

		m_scrollLeft = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.ScrollLeft);
		m_scrollLeft.KeyState = SoftKeyStates.Disabled;
		m_scrollLeft.HelpContext = 47032;
		m_scrollLeft.Position = 2;
		m_scrollLeft.Click = ScrollLeftButtonClick;

		m_scrollRight = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.ScrollRight);
		m_scrollRight.KeyState = SoftKeyStates.Disabled;
		m_scrollRight.HelpContext = 47033;
		m_scrollRight.Position = 3;
		m_scrollRight.Click = ScrollRightButtonClick;
	    }

		
		void PageUpButtonClick(object sender, EventArgs e)
		{
			// true pages up and false pages down; ScrollDistList uses true for left and false for
			// right.
			m_vc.DanResultView.DistListTableControl.NextPageDistList(true);

			// Let the data grid get focus after the button is clicked.
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();

		}

		void PageDownButtonClick(object sender, EventArgs e)
		{

			// Let the data grid get focus after the button is clicked.
			m_vc.DanResultView.DistListTableControl.NextPageDistList(false);
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();
			
		}

		void ScrollLeftButtonClick(object sender, EventArgs e)
		{
			// Let the data grid get focus after the button is clicked.

			m_vc.DanResultView.DistListTableControl.ScrollDistList(true);
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();
		}

		void ScrollRightButtonClick(object sender, EventArgs e)
		{
			// Let the data grid get focus after the button is clicked.

			m_vc.DanResultView.DistListTableControl.ScrollDistList(false);
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();
		}
	}
}
