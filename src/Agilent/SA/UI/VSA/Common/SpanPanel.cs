using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.UI;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
	/// <summary>
	/// Span menu for vector analysis measurements. Span, full span and signal tracking keys are
	/// added only for a VsaMeasurementBase measurement; the x-axis keys follow the active trace.
	/// </summary>
	public class SpanPanel : TraceDependentPanel
	{

		#region Data members
		// SoftKeys:
		private IActiveFunctionSoftKeyInfo _span;
		private IImmediateActionSoftKeyInfo _fullSpan;
		private IRotarySoftKeyInfo _sigTrack;
		private IOneOfNBranchSoftKeyInfo _trace;
		private IRotarySoftKeyInfo _xScale;
		private IActiveFunctionSoftKeyInfo _refValue;
		private IActiveFunctionSoftKeyInfo _width;
		private IRotarySoftKeyInfo _refPos;
		private IOneOfNMenuSoftKeyInfo _annot;
		private IOneOfNBranchSoftKeyInfo _trace1;
		private IRotarySoftKeyInfo _allPoints;
		private IBranchSoftKeyInfo _copyScale;

		#endregion

		#region Constructor / Destructor

		public SpanPanel(IDataDictionary data)
			:
			base(data)
		{
		}
		#endregion

		#region Protected methods

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			// Hooks are attached only for a VsaMeasurementBase measurement, matching the check in
			// DisconnectEvents so every handler added here is removed there.
			if ((_dataDictionary != null) &&
				Measurement is VsaMeasurementBase)
			{
				// Connect to playback status so we can update the full span supplemental text
				IBooleanParameter playbackOnP = _dataDictionary[NameStringRecord.PlaybackOn]
					as IBooleanParameter;
				// Playback on/off and the record span maximum both change the full span
				// supplemental text, so they share one handler.
				playbackOnP.AfterValueChanged += OnInputChanged;

				// Connect to record span so we can update the full span supplemental text
				IDoubleParameter spanP = _dataDictionary[NameStringMeas.InputSpan]
					as IDoubleParameter;
				//span monitors record span for supplemental info and for span warnings
				spanP.MaxValueChanged += OnInputChanged;

				// Runs the handler once so the full span text is right before either parameter
				// changes.
				OnInputChanged(playbackOnP, null);

				// Connect to averaging so we can disable the sigtrack key
				if (!Measurement.IsDigitalDemod)
				{
					// The averaging hook exists only outside digital demod, because the sig track
					// key is added only there.
					IBooleanParameter avgEnableP = _dataDictionary[NameStringNewMeas.AvgEnable]
						as IBooleanParameter;
					avgEnableP.AfterValueChanged += OnAvgEnableChanged;
					// Sets the sig track key state from the current averaging value without
					// waiting for a change event.
					OnAvgEnableChanged(avgEnableP, null);
				}
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			if ((_dataDictionary != null) &&
				Measurement is VsaMeasurementBase)
			{
				// Disconnect from playback status
				IBooleanParameter playbackOnP = _dataDictionary[NameStringRecord.PlaybackOn]
					as IBooleanParameter;
				// Parameters may be absent at teardown, so each unsubscribe is guarded by a null
				// check.
				if (playbackOnP != null)
				{				
					playbackOnP.AfterValueChanged -= OnInputChanged;
				}

				// Disconnect from record span
				IDoubleParameter spanP = _dataDictionary[NameStringMeas.InputSpan]
					as IDoubleParameter;
				if (spanP != null)
				{
					//span monitors record span for supplemental info and for span warnings
					spanP.MaxValueChanged -= OnInputChanged;
				}

				// Disconnect from averaging
				if (Measurement != null && !Measurement.IsDigitalDemod)
				{
					IBooleanParameter avgEnableP = _dataDictionary[NameStringNewMeas.AvgEnable]
						as IBooleanParameter;
					if (avgEnableP != null)
					{
						avgEnableP.AfterValueChanged -= OnAvgEnableChanged;
					}
				}
			}
		}

		protected override void InitializePanel()
		{
			base.InitializePanel();

			ResourceManager resMgr = ResourceMgr;

			bool isDigitalDemod = Measurement.IsDigitalDemod;

			// Add the soft keys
			HelpContext = 25890; // Span panel
			// Keys added inside this block are skipped for other measurement types, so later keys
			// take earlier positions.
			if (Measurement is VsaMeasurementBase)
			{
				// Span
				_span.ButtonStyle = ActiveFunctionStyle.Normal;
				_span.SelectedDataParameter = _dataDictionary[NameStringMeas.InputSpan] as IParameter;
				_span.HelpContext = 25771; // span
				Add(_span);
				// Span becomes the active function when the panel opens.
				ActiveFunction = _span;

				// blank or blank
				AddBlankKey();

				// Full span
				_fullSpan.ButtonStyle = ImmediateActionStyle.DualTone;
				_fullSpan.Click += OnFullSpanClick;
				_fullSpan.HelpContext = 25772; //full Span
				Add(_fullSpan);

				// blank or blank
				AddBlankKey();

				// blank or blank
				AddBlankKey();

				// blank or sigtrk
				if (isDigitalDemod)
				{
					// Add blank key if in digital demod
					AddBlankKey();
				}
				else
				{
					// Sig track
					_sigTrack.ButtonStyle = RotaryStyle.Normal;
					// Fixed at position 5 so that sig track sits in the same slot as the blank key
					// used in digital demod.
					_sigTrack.Position = 5;
					_sigTrack.AddElement(ResString(resMgr, "_sigTrack_LeftLabel"), ResString(resMgr, "_sigTrack_RightLabel"));
					_sigTrack.SelectedBooleanParameter = _dataDictionary[NameStringMeas.SigTrk]
						as IBooleanParameter;
					_sigTrack.DisabledClick += SigTrackDisabled;
					_sigTrack.HelpContext = 25773; //sigTrk
					Add(_sigTrack);
				}
			}


			// Trace
			_trace.ButtonStyle = OneOfNBranchStyle.Normal;
			// Both trace keys branch to the same trace select panel.
			_trace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
			Add(_trace);

			// X scale
			_xScale.ButtonStyle = RotaryStyle.Normal;
			_xScale.AddElement(ResString(resMgr, "_xScale_LeftLabel"), ResString(resMgr, "_xScale_RightLabel"));
			_xScale.HelpContext = 25777; //x-scale/auto
			Add(_xScale);

			// Ref Value
			_refValue.ButtonStyle = ActiveFunctionStyle.Normal;
			// Ref value, width and ref pos post the Span_ScaleAuto advisory when clicked while
			// disabled.
			_refValue.DisabledClick += OnDisabledClick;
			_refValue.HelpContext = 25774; //ref value
			Add(_refValue);

			// Width
			_width.ButtonStyle = ActiveFunctionStyle.Normal;
			_width.DisabledClick += OnDisabledClick;
			_width.HelpContext = 25775; //Width
			Add(_width);

			// Ref. Pos.
			_refPos.ButtonStyle = RotaryStyle.Normal;
			_refPos.DisabledClick += OnDisabledClick;
			_refPos.AddElement(ResString(resMgr, "_refPos_LeftLabel"), XReferencePos.Left);
			_refPos.AddElement(ResString(resMgr, "_refPos_CtrLabel"), XReferencePos.Center);
			_refPos.AddElement(ResString(resMgr, "_refPos_RightLabel"), XReferencePos.Right);
			_refPos.HelpContext = 25776; //Ref. pos.
			Add(_refPos);

			//Annotation
			_annot.ButtonStyle = OneOfNBranchStyle.OneOfNMenu;
			// What parameter does this FreqAnnotation soft key affect
			_annot.Param = _dataDictionary.SafeGet<IParameter>(NameStringMeas.XCenterFreq);
			// Need a title for the menu
			_annot.MenuTitle = ResString(resMgr, "_annot_MenuTitle");
			// Annotation choices: center/span or start/stop.
			_annot.Add(FreqAnnotationType.CfSpan,
				ResString(resMgr, "_centerSpan_LabelText1"));
			_annot.Add(FreqAnnotationType.StartStop,
				ResString(resMgr, "_startStop_LabelText1"));
			_annot.HelpContext = 25797; // LDAF

			Add(_annot);

			// Trace Soft-Key->TraceSelectPanel
			_trace1.ButtonStyle = OneOfNBranchStyle.Normal;
			_trace1.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
			Add(_trace1);

			// Blank, Blank
			AddBlankKey();
			AddBlankKey();

			// Show all points
			_allPoints.ButtonStyle = RotaryStyle.Info1;
			_allPoints.AddElement(ResString(resMgr, "_allPoints_LeftLabel"), ResString(resMgr, "_allPoints_RightLabel"));
			_allPoints.SelectedBooleanParameter = _dataDictionary[NameStringTraces.DisplayAllLines]
				as IBooleanParameter;
			_allPoints.HelpContext = 25778; //All pts.
			Add(_allPoints);

			// Copy scale -> Copy XScale Panel
			_copyScale.ButtonStyle = BranchStyle.Normal;
			_copyScale.BranchContext = new SoftPanelActivationInfo(typeof(CopyXScalePanel));
			_copyScale.HelpContext = 25892; //Copy scale

			Add(_copyScale);
		}
		#endregion

		#region Private properties

		protected ResourceManager ResourceMgr
		{
			get
			{
				// Builds a new ResourceManager on every access, so callers take it once into a
				// local when they need several strings.
				return new ResourceManager(typeof(SpanPanel));
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Averaging and signal tracking exclude each other: with averaging on, sig track is
		/// disabled and a click posts the NoAvgSigtrack advisory through DisabledClick.
		/// </summary>
		private void OnAvgEnableChanged(object sender, EventArgs e)
		{
			IBooleanParameter param = sender as IBooleanParameter;
			_sigTrack.UserEnabled = param.Value;
			_sigTrack.Enabled = !param.Value;
		}

		/// <summary>
		/// Event handler for posting an advisory message
		/// on disabled key click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDisabledClick(object sender, EventArgs e)
		{
			ResourceManager resMgr = ResourceMgr;
			MessageService.PostAdvisoryMsg(ResString(resMgr, "Span_ScaleAuto"));
		}

		private void OnFullSpanClick(Object sender, EventArgs e)
		{
			VsaImmediateAction fullSpan = _dataDictionary[NameStringNewMeas.FullSpan] as VsaImmediateAction;
			fullSpan.DoCallback();
		}

		/// <summary>
		/// Updates supplemental text of Full span key when dependencies change
		/// </summary>
		private void OnInputChanged(Object sender, EventArgs args)
		{
			_fullSpan.SupplementalText = FullSpanSupplemental;
		}

		/// <summary>
		/// Supplemental text of full span key
		/// </summary>
		private string FullSpanSupplemental
		{
			get
			{
				IFrequencyParameter recordSpanP = _dataDictionary[NameStringMeas.InputSpan]
					as IFrequencyParameter;
				// Full span is the maximum the input span parameter allows, not its current value.
				double fFullSpan = recordSpanP.MaxValue;

				// Bracketed for display as supplemental text, for example "[<formatted
				// frequency>]".
				return String.Format("[{0}]", UiUtils.FormatFreq(fFullSpan));
			}
		}

		private void SigTrackDisabled(Object sender, EventArgs e)
		{
			MessageService.PostAdvisoryMsg(ResourceMgr.GetString("NoAvgSigtrack"));
		}

		#endregion

		#region Protected methods
		/// <summary>
		/// Points the x-scale keys at the new active trace's parameters and updates both trace
		/// readbacks with its index.
		/// </summary>
		protected override void OnActiveTraceChanged(Object sender, EventArgs e)
		{
			base.OnActiveTraceChanged(sender, e);
			int iTrace = ActiveTrcInx;
			ResourceManager resMgr = ResourceMgr;
			_trace.Readback1 = String.Format(ResString(resMgr, "_trace_ReadBack1"), iTrace);
			_trace1.Readback1 = String.Format(ResString(resMgr, "_trace_ReadBack1"), iTrace);

			_xScale.SelectedBooleanParameter =
				TrcKeyArray(NameStringTrace.XScaleAuto, iTrace) as IBooleanParameter;
			_refValue.SelectedDataParameter =
					TrcKeyArray(NameStringTrace.XRefValue, iTrace) as INumericParameter;
			_width.SelectedDataParameter =
					TrcKeyArray(NameStringTrace.XWidth, iTrace) as INumericParameter;
			_refPos.SelectedEnumParameter =
					TrcKeyArray(NameStringTrace.XRefPos, iTrace) as IEnumParameter;

			// The active function may still refer to the old trace's parameter, so it is reset
			// after the rebinding.
			ResetActiveFunction();

		}
		#endregion

		#region Private members
		protected IImmediateActionSoftKeyInfo FullSpanKeyInfo
		{
			get { return _fullSpan; }
		}
		#endregion
	}
}
