/*
 * Builds the disturbance-list softkey menu and keeps its keys in step with data-dictionary
 * parameters. The constructor takes the measurement and view container from args, loads the
 * "EMIReceiver" resource manager and builds the keys. It then subscribes four AfterValueChanged
 * handlers: full-zoom state toggles Disturbance Zoom, zoom count toggles Zoom Out, selection
 * rebuilds the comment editor's branch context, and comment edits are copied into DistListComment
 * and persisted. The action keys run callbacks stored in the dictionary and then hand focus back
 * to the list table's data grid. SelectedDist is read as 1-based and turned into a 0-based index
 * clamped at 0.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.Ccl.Api;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
	/// <summary>
	/// SoftPanel for the disturbance list
	/// </summary>
	public class DistListPanelInfo : SoftPanelInfo
	{
		#region Fields
		private IActiveFunctionSoftKeyInfo m_selectDist;
		private IBranchSoftKeyInfo m_navigate;
		private IBranchSoftKeyInfo m_sortDist;
		private IAlertImmediateActionSoftKeyInfo m_deleteDist;
		private IBranchSoftKeyInfo m_comment;
		private IImmediateActionSoftKeyInfo m_distZoom;
		private IImmediateActionSoftKeyInfo m_zoomOut;

			
		ISAResourceManager m_resources;
		ISAResourceManagerFactory factory;
		private DanViewContainer m_vc;
		private DanMeasurement m_meas;

		#endregion

		#region Constructor
		public DistListPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// args must hold the DanMeasurement at index 0 and the DanViewContainer at index 1,
			// the order MeasSetupPanelInfo passes them in; a shorter array or other types make
			// these casts throw.
			m_meas = (DanMeasurement)args[0];
			m_vc = (DanViewContainer)args[1];
			factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = factory.GetResourceManager("EMIReceiver");
			// Keys are built before any handler is subscribed, and the handlers use the key
			// fields, so this call must stay ahead of the AddEventInfo calls.
			InitializePage();

			AddEventInfo(_dataDictionary[NameStrings.DistAtFullZoom], OnFullZoomChanged, "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.DistZoomNum], OnDistZoomNumChanged, "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.UnsortedDistListComment], OnDistCommentChanged, "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.SelectedDist], OnSelectedDistChanged, "AfterValueChanged", true);
		}

		// Initialize the page
		private void InitializePage()
		{
			Name = "DistListPanel";
			Title = SoftpanelResources.DisturbanceListTitle;
			

			// Bound to SelectedDist, the same parameter the selection and comment handlers read,
			// and made the active function at the end of this method.
			m_selectDist = AddActiveFunctionKey(ActiveFunctionStyle.Radio, SoftpanelResources.SelectDisturbance);
			m_selectDist.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDist);
			m_selectDist.KeyState = SoftKeyStates.Enabled;
			m_selectDist.HelpContext = 47028;
			m_selectDist.Position = 0;
		

			m_navigate = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Navigate);
			m_navigate.Position = 1;
			// Navigate passes only the view container, which DistListScrollPanelInfo reads as
			// args[0].
			m_navigate.BranchContext = new SoftPanelActivationInfo(typeof(DistListScrollPanelInfo), new object[] {m_vc});
			m_navigate.HelpContext = 47029;
			
			m_sortDist = AddBranchKey(BranchStyle.Menu, SoftpanelResources.SortDisturbance);
			m_sortDist.Position = 2;
			m_sortDist.BranchContext = new SoftPanelActivationInfo(typeof(SortDistPanelInfo));
			m_sortDist.HelpContext = 47034;
		
			m_deleteDist = AddAlertImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.DeleteAll);
			m_deleteDist.KeyState = SoftKeyStates.Disabled;
			m_deleteDist.MsgBoxButtons = MessageBoxButtons.OKCancel;
			m_deleteDist.MsgBoxIcon = MessageBoxIcon.Exclamation;
			m_deleteDist.MsgBoxCaption = SoftpanelResources.DeleteSignals;
			// Environment.NewLine is the format argument, so a {0} placeholder in the message
			// resource becomes a line break in the confirmation box.
			m_deleteDist.MsgBoxMessage = String.Format(MessageResource.MsgDeleteAllDisturbances, Environment.NewLine);
			m_deleteDist.Position = 3;
			m_deleteDist.Click = DeleteAllButtonClick;
			m_deleteDist.HelpContext = 47042;
		
		
		
			m_comment = AddBranchKey(BranchStyle.Edit, SoftpanelResources.Comment);
			m_comment.Position = 4;
			// Called directly so the Comment key has a branch context before any selection change;
			// m_comment must already be assigned, because the handler writes its BranchContext.
			OnSelectedDistChanged(this, EventArgs.Empty);
			m_comment.HelpContext = 47043;


			m_distZoom = AddImmediateActionKey(ImmediateActionStyle.Toggle, SoftpanelResources.DisturbanceZoom);
			m_distZoom.HelpContext = 47044;
			m_distZoom.Position = 5;
			m_distZoom.Click = new EventHandler(DistZoom_ButtonClick);
			m_distZoom.DisabledClick = new EventHandler(DistZoom_DisabledClick);

			m_zoomOut = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.ZoomOut);
			m_zoomOut.HelpContext = 47045;
			m_zoomOut.Position = 6;
			m_zoomOut.Click = new EventHandler(ZoomOut_ButtonClick);
			m_zoomOut.DisabledClick = new EventHandler(ZoomOut_DisabledClick);

			ActiveFunction = m_selectDist;
		}

		// Keeps the comment editor's row in step with the current selection.
		void OnSelectedDistChanged(object sender, EventArgs e)
		{
			// Turns the 1-based selection into a list index and clamps anything below 1 to 0: a
			// selection of 5 gives 4, and 0 gives -1, clamped to 0.
			int selectDist = (int)(_dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDist)).Value-1<0?0:(int)(_dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDist)).Value-1;
			// The editor receives the view container, the unsorted comment list and the row index;
			// rebuilding this on every selection change makes the editor work on the current row.
			m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel),
				new object[]{m_vc, 
				_dataDictionary.SafeGet<IListParameter>(NameStrings.UnsortedDistListComment),
				selectDist});
		}

		/// <summary>
		/// Runs when the unsorted comment list changes. It reads the entry at the selected index,
		/// shows it shortened on the Comment key, writes it to DistListComment at the same index
		/// and saves power-on persistents. An index past the end of either list throws.
		/// </summary>
		void OnDistCommentChanged(object sender, EventArgs e)
		{ 
			int selectDist = (int)(_dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDist)).Value-1<0?0:(int)(_dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDist)).Value-1;
			string newComment = (_dataDictionary.SafeGet<IListParameter>(NameStrings.UnsortedDistListComment)).Value[selectDist].ToString();
			m_comment.SupplementalText = AbbrevString(newComment);

			SAListParameter<string> comment = _dataDictionary.SafeGet<SAListParameter<string>>(NameStrings.DistListComment);
			comment.Value[selectDist] = newComment;
			m_meas.SavePowerOnPersistents();
		}

		// Set DistZoomNum event handler.
		void OnDistZoomNumChanged(object sender, EventArgs e)		
		{
			IIntParameter NewDistZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.DistZoomNum);
			// Zoom Out is enabled only while DistZoomNum is nonzero; pressing it while disabled
			// runs ZoomOut_DisabledClick, which posts an execution error.
			if( NewDistZoomNum.Value == 0 )
				m_zoomOut.Enabled=false;
			else 
				m_zoomOut.Enabled=true;
		}

		// If the softkey is disabled and it has to be clicked at that state
		// then show the Disabled Click Handler
		void ZoomOut_DisabledClick(object sender, EventArgs e)
		{
			IMessageService message = InstrumentServiceProvider.GetService <IMessageService> ();
			if ( message != null )
				message.PostErrorMsg( ScpiStatusNumber.ExecutionError, m_resources.GetMessage( "EMIReceiver.DisturbanceZoomOff" ) );
		}

		void OnFullZoomChanged(object sender, EventArgs e)
		{
			IBooleanParameter param = _dataDictionary[NameStrings.DistAtFullZoom] as IBooleanParameter;

			// Disturbance Zoom is enabled only while DistAtFullZoom is false; pressing it while
			// disabled posts an advisory instead.
			m_distZoom.Enabled = ! param.Value;
		}
		
		// If the Distribution Zoom softkey is disabled and it has to be clicked at 
		// that state then show the Disabled Click Handler
		void DistZoom_DisabledClick(object sender, EventArgs e)
		{
			IMessageService message = InstrumentServiceProvider.GetService <IMessageService > ();
			if ( message != null )
				message.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage( CommonResources.DistributionZoomAlreadyInEffect));
		}

		// This event handler zooms in on the selected disturbance
		void DistZoom_ButtonClick(object sender, EventArgs e)
		{
			// The zoom callback is invoked with no arguments; if the action or its delegate is
			// missing the call is skipped, but focus still returns to the grid.
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.SelectedDistZoom);
			if (action != null && action.CallbackDelegate != null)
				action.CallbackDelegate.DynamicInvoke(new object[] { });

			// Let the data grid get focus after the button is clicked.
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();
		}

		void ZoomOut_ButtonClick(object sender, EventArgs e)
		{
			// Same pattern as DistZoom_ButtonClick, using the DistZoomOut action.
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.DistZoomOut);
			if (action != null && action.CallbackDelegate != null)
				action.CallbackDelegate.DynamicInvoke(new object[] { });

			// Let the data grid get focus after the button is clicked.
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();
		}
		void DeleteAllButtonClick(object sender, EventArgs e)
		{
			// Runs the DeleteAllDists callback after the key's OK/Cancel message box set up in
			// InitializePage.
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.DeleteAllDists);
			if (action != null && action.CallbackDelegate != null)
				action.CallbackDelegate.DynamicInvoke(new object[] { });

			// Let the data grid get focus after the button is clicked.
			m_vc.DanResultView.DistListTableControl.ChangeFocusOnDataGrid();
		}

		/// <summary>
		/// Strings of up to 13 characters come back unchanged; longer ones become their first 10
		/// characters plus "...", also 13 in all, so a 20-character comment shows as 10 characters
		/// and an ellipsis.
		/// </summary>
		private static string AbbrevString(string s)
		{ 
			if(s.Length <= 13)
				return s;
			else
				return s.Substring(0, 10) + "...";
		}
		#endregion
	}
}
