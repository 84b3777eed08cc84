using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
	/// <summary>
	/// Specifies softkey panel information associated with configuring RTSA spans.
	/// </summary>
	public class RtsaSpanPanelInfo : SaSpanPanelInfo
	{
		// local reference
		IActiveFunctionSoftKeyInfo _xRefLevelKeyInfo;
		/// <summary>
		/// These keys make up the second page, the time-axis settings for the power-versus-time
		/// window.
		/// </summary>
		IActiveFunctionSoftKeyInfo _xScalePerDivKeyInfo;
		IRotarySoftKeyInfo _xRefPositionKeyInfo;
		IRotarySoftKeyInfo _xAutoScaleKeyInfo;

		private EventConnectionManager m_ecm;

		/// <summary>
		/// RtsaSpanPanelInfo Constructor
		/// </summary>
		/// <param name="dataDictionary">Data Dictionary</param>
		/// <param name="args">measurement argument</param>
		public RtsaSpanPanelInfo(IDataDictionary dataDictionary, object[] args)
			: base(dataDictionary, args)
		{
			m_ecm = new EventConnectionManager();
			IStringParameter windowName = dataDictionary.SafeGet<IStringParameter>("ActiveWindowName");
			if (windowName != null)
			{
				// Watching the active window lets the second page be shown or hidden when the
				// window changes.
				m_ecm.Add(windowName, OnActiveWindowChanged);
			}
		}

		/// <summary>
		/// Create additional soft keys
		/// </summary>
		protected override void CreateSoftKeys()
		{
			base.CreateSoftKeys();

			// Overwrite the span key so that Valid, Min, and Max are displayed appropriately
			_span.ButtonStyle = ActiveFunctionStyle.Multiline2InfoLine;
			_span.LabelText1 = SoftpanelResources.Span;
			_span.SupplementalText = string.Format("({0})", SoftpanelResources.AcqBW);
			_span.HelpContext = (int)InstrumentHelp.RtsaSpanSoftkey;

			// Set-up the X Ref Level key
			_xRefLevelKeyInfo = SoftKeyInfoFactory.CreateInstance(_xRefLevelKeyInfo);
			_xRefLevelKeyInfo.ButtonStyle = ActiveFunctionStyle.Multiline1;
			_xRefLevelKeyInfo.SetMultilineLabels(SoftpanelResources.RefValue);
			_xRefLevelKeyInfo.Position = 0;
			_xRefLevelKeyInfo.Name = "_xRefLevel";
			_xRefLevelKeyInfo.HelpContext = (int)InstrumentHelp.RtsaTimeXRefValueSoftkey;

			// Set-up the X Scale per Div key
			_xScalePerDivKeyInfo = SoftKeyInfoFactory.CreateInstance(_xScalePerDivKeyInfo);
			_xScalePerDivKeyInfo.ButtonStyle = ActiveFunctionStyle.Multiline1;
			_xScalePerDivKeyInfo.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
			_xScalePerDivKeyInfo.Position = 1;
			_xScalePerDivKeyInfo.Name = "_xScalePerDiv";
			_xScalePerDivKeyInfo.HelpContext = (int)InstrumentHelp.RtsaTimeScaleSoftkey;

			// Set-up the X Ref Position key
			_xRefPositionKeyInfo = SoftKeyInfoFactory.CreateInstance(_xRefPositionKeyInfo);
			_xRefPositionKeyInfo.ButtonStyle = RotaryStyle.SwitchButton;
			_xRefPositionKeyInfo.Enabled = true;
			// The position key is enabled for display but cannot be turned on or off by the user.
			_xRefPositionKeyInfo.UserEnabled = false;
			_xRefPositionKeyInfo.SetMultilineLabels(SoftpanelResources.ReferencePosition);
			_xRefPositionKeyInfo.Position = 2;
			_xRefPositionKeyInfo.Name = "_xRefPosition";
			_xRefPositionKeyInfo.HelpContext = (int)InstrumentHelp.RtsaTimeXRefPositionSoftkey;
			_xRefPositionKeyInfo.AddElement(SoftpanelResources.Left, XRefPositionIQ.XRef0);
			_xRefPositionKeyInfo.AddElement(SoftpanelResources.Center, XRefPositionIQ.XRef50);
			_xRefPositionKeyInfo.AddElement(SoftpanelResources.Right, XRefPositionIQ.XRef100);

			// Set-up the X Auto scale key
			_xAutoScaleKeyInfo = SoftKeyInfoFactory.CreateInstance(_xAutoScaleKeyInfo);
			_xAutoScaleKeyInfo.Name = "_xAutoScale";
			_xAutoScaleKeyInfo.ButtonStyle = RotaryStyle.ToggleButton;
			_xAutoScaleKeyInfo.SetMultilineLabels(SoftpanelResources.AutoScale);
			_xAutoScaleKeyInfo.Position = 3;
			_xAutoScaleKeyInfo.HelpContext = (int)InstrumentHelp.RtsaTimeAutoScaleSoftkey;
		}

		/// <summary>
		/// Initialize the panel
		/// </summary>
		protected override void InitializePanel()
		{
			base.InitializePanel();

			// The base keys fill page one, and the four time-axis keys below go on page two.
			AddPageBreak();

			Add(_xRefLevelKeyInfo);
			Add(_xScalePerDivKeyInfo);
			Add(_xRefPositionKeyInfo);
			Add(_xAutoScaleKeyInfo);

			// Set the active function after the pagebreak
			ActiveFunction = Span;
		}

		/// <summary>
		/// Connects events.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			m_ecm.ConnectEvents();

			IEnumParameter rtsaVirtualMeas = _dataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas");

			// In virtual-measurement mode the panel opens on the first page.
			if (rtsaVirtualMeas.Value.Equals(RtsaVirtualMeas.On))
			{
				SwitchToSpectrumPanel();
				MoreSkeyInfo.Visible = true;
			}

			// Runs once on connect so the More key matches whichever window is active now.
			OnActiveWindowChanged(this, EventArgs.Empty);

			// Parameters are bound on connect and set to null on disconnect, so the keys only
			// track values while the panel is shown.
			_xRefLevelKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("PvtXRefValue");
			_xRefPositionKeyInfo.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PvtXRefPosition");
			_xScalePerDivKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("PvtXScalePerDiv");
			_xAutoScaleKeyInfo.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PvtXAutoScale");

			// Titles are set only when the second page exists; pages here count from 1.
			if (NumberOfPages >= 2)
			{
				PageInfoList(1).Title = SoftpanelResources.Span;
				PageInfoList(2).Title = SoftpanelResources.XScaleTitle;
			}
		}

		/// <summary>
		/// Disconnect events.
		/// </summary>
		protected override void DisconnectEvents()
		{
			// Bindings are dropped before events are disconnected, in the reverse order of
			// ConnectEvents.
			_xRefLevelKeyInfo.SelectedDataParameter = null;
			_xRefPositionKeyInfo.SelectedEnumParameter = null;
			_xScalePerDivKeyInfo.SelectedDataParameter = null;
			_xAutoScaleKeyInfo.SelectedBooleanParameter = null;

			m_ecm.DisconnectEvents();

			base.DisconnectEvents();
		}

		/// <summary>
		/// Callback to notify an active window changed.
		/// </summary>
		/// <param name="sender">Callback sender.</param>
		/// <param name="args">Event arguments associated with this callback.</param>
		private void OnActiveWindowChanged(object sender, EventArgs args)
		{
			// Any mode other than Off returns at once, so the More key is left as it is.
			if (!_dataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").Value.Equals(RtsaVirtualMeas.Off))
			{
				//always want the x scale panel to show up in this mode
				return;
			}

			if (RtsaCommon.IsPvtWindow(_dataDictionary))
			{
				// In a PVT window the More key is shown so the user can reach the time-axis page.
				if (!MoreSkeyInfo.Visible)
				{
					MoreSkeyInfo.Visible = true;
				}
			}
			else
			{
				// Since the Y-Scale key is disabled when the spectrum window is active,
				//  switch to the page that has the Span and RBW panels when the spectrum window is active
				SwitchToSpectrumPanel();
			}
		}


		/// <summary>
		/// Switch to page one of the span panel.
		/// </summary>
		private void SwitchToSpectrumPanel()
		{
			// Each More click advances one page, and this repeats until page 1 comes round again.
			while (CurrentPage != 1)
			{
				this.OnMoreClick(this, null);
			}

			// Hiding More keeps the user on page one while the time-axis keys do not apply.
			MoreSkeyInfo.Visible = false;
		}
	}
}
