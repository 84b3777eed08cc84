/*
 * Extends the GPSA view/display panel with keys for choosing among three Power vs Time view
 * layouts, plus a trace-select key that appears only in the Overlapped view. InitializePanelViews
 * rebuilds the key list from scratch. The constructor then groups the three view keys into one
 * one-of-N list bound to the RtsaViewMenu parameter. View changes and active-context changes are
 * queued onto ParentControl's thread. There, DoButtonSwitch and UpdateViewSpecific show or hide
 * the trace-select key and, in Overlapped view, make it the active function.
 */
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using System;

namespace Agilent.SA.Measurements.Rtsa
{
	/// <summary>
	/// SoftPanelInfo that gives user control over the Display Pane elements as well
	/// as the selection of which Power vs Time view will be shown.
	/// </summary>
	public class PvtViewDisplayPanelInfo : GpsaViewDisplayPanelInfo
	{
		protected IActiveFunctionSoftKeyInfo m_viewSpecific;
		protected IOneOfNSelectionSoftKeyInfo m_pvtView;
		protected IOneOfNSelectionSoftKeyInfo m_pvtRtSpecView;
		protected IOneOfNSelectionBranchSoftKeyInfo m_pvtRtSpecSpectrogramView;

		public PvtViewDisplayPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// Clearing first drops any groups the base set up, leaving the view-menu group as the
			// only one. The list takes whatever the three view fields hold at this point, so
			// InitializePanelViews must already have created them.
			OneOfNInfoListCollection.Clear();
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_pvtView, m_pvtRtSpecView, m_pvtRtSpecSpectrogramView });
			oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("RtsaViewMenu");
			this.OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		/// <summary>
		/// Overridden - Initializes all SoftKeyInfos.
		/// </summary>
		protected override void InitializePanelViews()
		{
			base.InitializePanelViews();
			// Clear removes the keys the base call just added. Only the display key is put back,
			// ahead of this class's own keys.
			Clear();

			#region Variable declarations

			//_display is defined in superclass
			Add(_display);

			m_viewSpecific = SoftKeyInfoFactory.CreateInstance(m_viewSpecific);
			m_viewSpecific.SetMultilineLabels(SoftpanelResources.DisplayTrace);
			m_viewSpecific.ButtonStyle = ActiveFunctionStyle.Normal;
			m_viewSpecific.Visible = (((GpsaViewType)m_viewType.Value) == GpsaViewType.Overlapped) ? true : false;
			m_viewSpecific.HelpContext = 999;

			Add(m_viewSpecific);

			// This runs before the view keys exist; it uses only m_viewSpecific and m_viewType, so
			// m_viewSpecific must be created above it. In Overlapped view it also sets that key's
			// help context to 3881 and refreshes trace selection.
			DoButtonSwitch();

			m_pvtView = SoftKeyInfoFactory.CreateInstance(m_pvtView);
			m_pvtView.ButtonStyle = ImmediateActionStyle.ResetState;
			m_pvtView.Enabled = true;
			m_pvtView.HelpContext = 52073;
			m_pvtView.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_pvtView.Name = "m_pvtView";
			m_pvtView.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PowerVsTime);
			m_pvtView.UserEnabled = false;
			m_pvtView.Visible = true;
			// ButtonData is the RtsaViewMenu value this key stands for within the group bound in
			// the constructor.
			m_pvtView.ButtonData = RtsaViewMenu.PvtView;

			Add(m_pvtView);

			m_pvtRtSpecView = SoftKeyInfoFactory.CreateInstance(m_pvtRtSpecView);
			m_pvtRtSpecView.ButtonStyle = ImmediateActionStyle.ResetState;
			m_pvtRtSpecView.Enabled = true;
			m_pvtRtSpecView.HelpContext = 52074;
			m_pvtRtSpecView.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_pvtRtSpecView.Name = "m_pvtRtSpecView";
			m_pvtRtSpecView.SetMultilineLabels(SoftpanelResources.PvtRtSpec);
			m_pvtRtSpecView.UserEnabled = false;
			m_pvtRtSpecView.Visible = true;
			m_pvtRtSpecView.ButtonData = RtsaViewMenu.PvtRtSpectrumView;

			Add(m_pvtRtSpecView);

			m_pvtRtSpecSpectrogramView = SoftKeyInfoFactory.CreateInstance(m_pvtRtSpecSpectrogramView);

			m_pvtRtSpecSpectrogramView.ButtonStyle = BranchStyle.Normal;
			m_pvtRtSpecSpectrogramView.Enabled = true;
			m_pvtRtSpecSpectrogramView.HelpContext = 52075;
			m_pvtRtSpecSpectrogramView.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_pvtRtSpecSpectrogramView.Name = "m_pvtRtSpecSpectrogramView";
			m_pvtRtSpecSpectrogramView.SetMultilineLabels(SoftpanelResources.PvtRtSpecSpectrogram);
			m_pvtRtSpecSpectrogramView.UserEnabled = false;
			m_pvtRtSpecSpectrogramView.Visible = true;
			m_pvtRtSpecSpectrogramView.ButtonData = RtsaViewMenu.PvtRtSpectrumSpectrogramView;
			// Unlike the other two view keys, this one is a branch and also opens
			// RtsaSpectrogramPanelInfo with the data dictionary.
			m_pvtRtSpecSpectrogramView.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(RtsaSpectrogramPanelInfo), new object[] { _dataDictionary });

			Add(m_pvtRtSpecSpectrogramView);

			Display.HelpContext = -1;
			HelpContext = -1;
			#endregion
		}

		/// <summary>
		/// Overridden - Occurs when the value of View changes.
		/// </summary>
		protected override void OnViewChanged(object sender, EventArgs e)
		{
			// The switch is queued to run later on ParentControl's thread, not on the thread that
			// raised the view change.
			MethodInvoker doButtonSwitch = delegate () { DoButtonSwitch(); };
			ControlsHelper.SafeBeginInvoke(ParentControl, doButtonSwitch);
		}

		protected override void OnActiveContextChanged(object sender, EventArgs e)
		{
			MethodInvoker updateViewSpecific = UpdateViewSpecific;
			ControlsHelper.SafeBeginInvoke(ParentControl, updateViewSpecific);
		}

		private void DoButtonSwitch()
		{
			GpsaViewType viewType = (GpsaViewType)m_viewType.Value;

			if (viewType == GpsaViewType.Overlapped)
			{
				m_viewSpecific.Visible = true;
				m_viewSpecific.HelpContext = 3881;
				UpdateTraceSelection();
			}
			else
			{
				m_viewSpecific.Visible = false;
			}

			UpdateViewSpecific();
		}

		protected void UpdateViewSpecific()
		{
			// Outside Overlapped view the active function is left as it was.
			if ((GpsaViewType)m_viewType.Value == GpsaViewType.Overlapped)
				ActiveFunction = m_viewSpecific;
		}

		protected override void UpdateTraceSelection()
		{
			UpdateTraceSelectionAxisType(m_viewSpecific);
		}
	}
}
