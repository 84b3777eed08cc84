/*
 * Builds the peak table soft panel from five softkeys bound to data dictionary parameters: table
 * on/off, sort order, readout filter, delta-to-limit on/off and the limit line to compare against.
 * The constructor fetches the readout and zero span parameters, builds the keys, runs OnActivated
 * once and subscribes to ActiveContext. ConnectEvents and DisconnectEvents attach and detach the
 * readout and zero span handlers. Those handlers, and context changes, queue their work onto the
 * SoftPanel's thread through ControlsHelper.SafeBeginInvoke. When the readout filter is above or
 * below the display line, the display line value becomes the active function.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.GpsaEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Scpi;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

using Enums = Agilent.SA.Types;


namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Softpanel with the peak table settings
	/// </summary>
	public class PeakTablePanelInfo : SoftPanelInfo
	{
		#region Softkeys

		/// <summary>
		/// Rotary toggle for the peak table on/off state; protected so derived panels can reach it.
		/// </summary>
		protected IRotarySoftKeyInfo _peakTableOn;

		private IOneOfNMenuSoftKeyInfo _peakSort;

		private IOneOfNMenuSoftKeyInfo _peakReadout;

		private IOneOfNMenuSoftKeyInfo _selectDeltaLimit;

		private IRotarySoftKeyInfo _deltaLimitButton;
		
		#endregion

		#region Data
		/// <summary>
		/// Held so its change events can be subscribed; it comes from the same key that is bound to
		/// the readout softkey.
		/// </summary>
		private IEnumParameter m_peakReadout;

		/// <summary>
		/// Its value changes trigger SwitchTimeFreq.
		/// </summary>
		private IBooleanParameter m_zeroSpanBoolean;
		#endregion Data

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PeakTablePanelInfo class
		/// </summary>
		/// <param name="data"><see cref="IDataDictionary"/></param>
		public PeakTablePanelInfo(IDataDictionary data)
			: base(data)
		{
			Name = "PeakTablePanelInfo";
			Title = SoftpanelResources.PeakTableTitle;
			HelpContext = (int)HelpTags.POWER_PEAK_TABLE;

			// Fetched before OnActivated runs below, because SetPeakReadoutAnnotations reads
			// m_peakReadout.Value.
			m_peakReadout = data.SafeGet<IEnumParameter>(SpecAnAppConst.PeakReadout);
			m_zeroSpanBoolean = data.SafeGet<IBooleanParameter>(SpecAnAppConst.ZeroSpanBoolean);

			// Keys are built first, then OnActivated runs once so the active function matches the
			// current readout before any change event arrives.
			InitializePanelViews();
			OnActivated();
			// Subscribed after the first run so later context switches reapply the same settings.
			ActiveContext += OnActiveContextChanged;
		}
		#endregion

		private void OnActiveContextChanged(object sender, EventArgs e)
		{
			// Deferred through SafeBeginInvoke so OnActivated runs on the thread that owns
			// SoftPanel rather than the thread raising the event.
			MethodInvoker method = delegate
			{
				OnActivated();
			};

			ControlsHelper.SafeBeginInvoke(SoftPanel, method);
		}

		private void InitializePanelViews()
		{
			// Each key is created by the factory and then given its position, bound parameter,
			// style, labels and choices; positions run 0 (table on) to 4 (limit select).
			_peakTableOn = SoftKeyInfoFactory.CreateInstance(_peakTableOn);
			_peakTableOn.Position = 0;
			_peakTableOn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(SpecAnAppConst.PeakTableOn);
			// Pressing this key while it is disabled posts a settings-conflict message instead of
			// changing the parameter.
			_peakTableOn.DisabledClick += PeakTableOnBtn_DisabledClick;
			_peakTableOn.ButtonStyle = RotaryStyle.SimpleToggle;
			_peakTableOn.SetMultilineLabels(SoftpanelResources.PeakTable);
			// Two elements, with the On text first and the Off text second.
			_peakTableOn.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off));
			_peakTableOn.HelpContext = 3248;
			_peakTableOn.UserEnabled = true;

			_peakSort = SoftKeyInfoFactory.CreateInstance(_peakSort);
			_peakSort.Position = 1;
			_peakSort.Param = _dataDictionary.SafeGet<IEnumParameter>(SpecAnAppConst.PeakSort);
			_peakSort.ButtonStyle = OneOfNBranchStyle.Table;
			_peakSort.SetMultilineLabels(SoftpanelResources.PeakSort);
			// Each Add maps one enum value to the label shown for it in the table.
			_peakSort.Add(PkSortType.PkSortFreq, SoftpanelResources.Freq);
			_peakSort.Add(PkSortType.PkSortAmpl, SoftpanelResources.Amptd);
			_peakSort.Add(PkSortType.PkSortDelta, SoftpanelResources.Delta);
			_peakSort.HelpContext = (int)HelpTags.POWER_PEAK_SORT;

			_peakReadout = SoftKeyInfoFactory.CreateInstance(_peakReadout);
			_peakReadout.MenuTitle = SoftpanelResources.PeakReadoutTitle;
			_peakReadout.ButtonStyle = OneOfNBranchStyle.Table;
			_peakReadout.SetMultilineLabels(SoftpanelResources.PeakReadout);
			_peakReadout.Position = 2;
			_peakReadout.HelpContext = (int)HelpTags.POWER_PEAK_READOUT;
			_peakReadout.Param = _dataDictionary.SafeGet<IEnumParameter>(SpecAnAppConst.PeakReadout);
			// All gets only a label and help tag; AboveDL and BelowDL also get a short label and
			// their own help tags.
			_peakReadout.Add(PkTblReadoutType.All, SoftpanelResources.All, (int)HelpTags.POWER_PEAK_READOUT_ALLPKS);
			_peakReadout.Add(PkTblReadoutType.AboveDL, SoftpanelResources.AboveDisplayLine, null, SoftpanelResources.AboveDL, (int)HelpTags.POWER_PEAK_READOUT_ABOVE, null);
			_peakReadout.Add(PkTblReadoutType.BelowDL, SoftpanelResources.BelowDisplayLine, null, SoftpanelResources.BelowDL, (int)HelpTags.POWER_PEAK_READOUT_BELOW, null);

			_selectDeltaLimit = SoftKeyInfoFactory.CreateInstance(_selectDeltaLimit);
			_selectDeltaLimit.ButtonStyle = OneOfNBranchStyle.Table;
			// Title and label come from the same format, filled with "Line" and an empty string.
			_selectDeltaLimit.MenuTitle = string.Format(SoftpanelResources.DeltaToLimitLine, "Line", ""); ;
			_selectDeltaLimit.SetMultilineLabels(string.Format(SoftpanelResources.DeltaToLimitLine, "Line", ""));
			_selectDeltaLimit.Name = "_selectDeltaLimit";
			_selectDeltaLimit.Param = _dataDictionary.SafeGet<IEnumParameter>(SpecAnAppConst.DeltaLimitLine);
			_selectDeltaLimit.Position = 4;
			// Six choices, Limit1 to Limit6, each labelled from LimitFormat with its number.
			_selectDeltaLimit.Add(DeltaToLimitLine.Limit1, string.Format(SoftpanelResources.LimitFormat, 1));
			_selectDeltaLimit.Add(DeltaToLimitLine.Limit2, string.Format(SoftpanelResources.LimitFormat, 2));
			_selectDeltaLimit.Add(DeltaToLimitLine.Limit3, string.Format(SoftpanelResources.LimitFormat, 3));
			_selectDeltaLimit.Add(DeltaToLimitLine.Limit4, string.Format(SoftpanelResources.LimitFormat, 4));
			_selectDeltaLimit.Add(DeltaToLimitLine.Limit5, string.Format(SoftpanelResources.LimitFormat, 5));
			_selectDeltaLimit.Add(DeltaToLimitLine.Limit6, string.Format(SoftpanelResources.LimitFormat, 6));

			// Created through AddRotaryKey rather than the factory; its elements map On to true
			// and Off to false on DeltaToLimitOn.
			_deltaLimitButton = AddRotaryKey(RotaryStyle.SimpleToggle, string.Format(SoftpanelResources.DeltaToLimitLine, "", ""));
			_deltaLimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(SpecAnAppConst.DeltaToLimitOn);
			_deltaLimitButton.Name = "_deltaLimitButton";
			_deltaLimitButton.AddElement(SoftpanelResources.On, true);
			_deltaLimitButton.AddElement(SoftpanelResources.Off, false);
			_deltaLimitButton.Position = 3;


			// Registers all five keys with the panel; each already carries its own Position.
			Add(_peakReadout);
			Add(_peakSort);
			Add(_peakTableOn);
			Add(_selectDeltaLimit);
			Add(_deltaLimitButton);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Both value changes and DataTouched notifications on the readout rerun the annotation
			// update.
			m_peakReadout.AfterValueChanged += OnPeakReadoutChanged;
			m_peakReadout.DataTouched += OnPeakReadoutChanged;
			m_zeroSpanBoolean.AfterValueChanged += OnZeroSpanBoolean_ValueChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Detaches the same three handlers ConnectEvents attached, so a reconnect does not
			// stack duplicate subscriptions.
			m_peakReadout.AfterValueChanged -= OnPeakReadoutChanged;
			m_peakReadout.DataTouched -= OnPeakReadoutChanged;
			m_zeroSpanBoolean.AfterValueChanged -= OnZeroSpanBoolean_ValueChanged;
		}

		/// <summary>
		/// Virtual so derived panels can add to what happens on activation.
		/// </summary>
		protected virtual void OnActivated()
		{
            SetPeakReadoutAnnotations();
			SwitchTimeFreq();
		}

		private void OnPeakReadoutChanged(object sender, EventArgs e)
		{
			MethodInvoker method = delegate
			{
                SetPeakReadoutAnnotations();
			};

			ControlsHelper.SafeBeginInvoke(SoftPanel, method);
		}


		private void OnZeroSpanBoolean_ValueChanged(object sender, EventArgs e)
		{
			MethodInvoker method = delegate
			{
				SwitchTimeFreq();
			};

			ControlsHelper.SafeBeginInvoke(SoftPanel, method);
		}

		/// <summary>
		/// This is called when the disabled Peak Table softkey is pressed.
		/// It posts a message explaining why the softkey cannot be used.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PeakTableOnBtn_DisabledClick(object sender, EventArgs e)
		{
			IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
            // Posted with the SettingsConflict status number and the text from
            // CommonResources.PowerSPSoftkeyMsg.
            service.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.PowerSPSoftkeyMsg));
			return;
		}

		private void SetPeakReadoutAnnotations()
		{
			// Does nothing until SoftPanel exists.
			if (SoftPanel != null)
			{
                PkTblReadoutType pktblvalue = (PkTblReadoutType)m_peakReadout.Value;
                // Only AboveDL and BelowDL depend on the display line; for example, choosing
                // BelowDL puts the display line amplitude into the active function so it can be
                // entered next, while All leaves the active function as it was.
                if (pktblvalue == PkTblReadoutType.AboveDL || pktblvalue == PkTblReadoutType.BelowDL)
				{
					// The as-cast yields null when the parent is not a SoftPanelContainer, and
					// then nothing is changed; the direct cast to SoftPanel throws if SoftPanel is
					// another type.
					SoftPanelContainer spc = ((SoftPanel)SoftPanel).ParentControl as SoftPanelContainer;
					if (spc != null)
					{
						IAmplitudeParameter disLim = _dataDictionary.SafeGet<IAmplitudeParameter>(SpecAnAppConst.DisplayLineValue); // DisplayLineValue
						spc.ActiveFunction.SelectedObject = disLim;
					}
				}
			}
		}

		private void SwitchTimeFreq()
		{
		}
	}
}
