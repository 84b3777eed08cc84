/*
 * Builds the FFT size panel, with an auto/manual length control key and keys for minimum points
 * per resolution bandwidth, window length and FFT length in points. The auto/manual state decides
 * which keys are usable: in auto only the minimum points key is enabled, and in manual only the
 * window length and FFT length keys are. That state is reapplied each time the panel becomes the
 * active context and, between ConnectEvents and DisconnectEvents, each time "SPEC_FftLengthAuto"
 * changes. The update is queued through SoftPanel.SafeBeginInvoke.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Summary description for FFTSizePanel.
	/// </summary>
	internal class FFTSizePanelInfo : SoftPanelInfo
	{
		#region Class Members
		/// <summary>
		/// Auto/manual rotary bound to "SPEC_FftLengthAuto", the same boolean that
		/// m_fftLengthAutoMan reads to decide which other keys are enabled.
		/// </summary>
		protected IRotarySoftKeyInfo _LengthCtrl;
		protected IActiveFunctionSoftKeyInfo _MinPntsRBW;
		protected IActiveFunctionSoftKeyInfo _WindowLength;
		protected IActiveFunctionSoftKeyInfo _FFTLength;
		private IBooleanParameter m_fftLengthAutoMan;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public FFTSizePanelInfo( IDataDictionary data ) : this( data, new Object[]{} )
		{}

		public FFTSizePanelInfo( IDataDictionary data, object[] args)
			: base( data, args )
		{
			Name  = "FFTSize";
			Title = SoftpanelResources.FftSizeTitle;
			HelpContext = 10055;
			CreateKeys();
			AddKeys( args );
			// ConnectEvents needs this field to be non-null, while DisconnectEvents tolerates
			// null.
			m_fftLengthAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto");
			// Subscribing to ActiveContext makes the enable states refresh each time the panel
			// becomes active, not only when the parameter changes.
			ActiveContext += new EventHandler(OnFftLengthCtrlChanged);
		}
		#endregion 

		#region Protected Methods

		/// <summary>
		/// Create all the key infos.
		/// </summary>
		protected virtual void CreateKeys(  )
		{
			_LengthCtrl = SoftKeyInfoFactory.CreateInstance(_LengthCtrl);
			_LengthCtrl.ButtonStyle = RotaryStyle.AutoMan;
			_LengthCtrl.SetMultilineLabels(SoftpanelResources.LengthControl);
			_LengthCtrl.Position = 0;
			_LengthCtrl.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto");
			_LengthCtrl.AddElement(SoftpanelResources.Auto, SoftpanelResources.Man);
			_LengthCtrl.HelpContext = 10020;

			_MinPntsRBW = SoftKeyInfoFactory.CreateInstance(_MinPntsRBW);
			_MinPntsRBW.ButtonStyle = ActiveFunctionStyle.Standard;
			_MinPntsRBW.SetMultilineLabels(SoftpanelResources.MinPtsPerRbw);
			_MinPntsRBW.Position = 1;
			_MinPntsRBW.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("SPEC_MinPnts/Rbw");
			_MinPntsRBW.HelpContext = 10021;

			_WindowLength = SoftKeyInfoFactory.CreateInstance(_WindowLength);
			_WindowLength.ButtonStyle = ActiveFunctionStyle.Standard;
			_WindowLength.SetMultilineLabels(SoftpanelResources.WindowLength);
			_WindowLength.Position = 2;
			_WindowLength.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("SPEC_FftWindowLength");
			_WindowLength.HelpContext = 10022;

			_FFTLength = SoftKeyInfoFactory.CreateInstance(_FFTLength);

			_FFTLength.SetMultilineLabels(SoftpanelResources.FftLength);
			_FFTLength.Position = 3;
			_FFTLength.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("SPEC_FftLengthInPoints");
			_FFTLength.HelpContext = 10023;
			// All four keys are made user-enabled here; OnFftLengthCtrlChanged later sets which of
			// them are actually enabled.
			_LengthCtrl.UserEnabled = true;
			_MinPntsRBW.UserEnabled = true;
			_WindowLength.UserEnabled = true;
			_FFTLength.UserEnabled = true;
		}

		/// <summary>
		/// add keys to the panel.
		/// </summary>
		/// <param name="args"></param>
		protected virtual void AddKeys( Object[] args )
		{
			if ( _LengthCtrl != null )
			{
				Add( _LengthCtrl );
			}

			if ( _MinPntsRBW != null )
			{
				Add( _MinPntsRBW );
			}

			if ( _WindowLength != null )
			{
				Add( _WindowLength );
			}

			if ( _FFTLength != null )
			{
				Add( _FFTLength );
			}
		}
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			m_fftLengthAutoMan.AfterValueChanged += OnFftLengthCtrlChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			if(m_fftLengthAutoMan != null)
				m_fftLengthAutoMan.AfterValueChanged -= OnFftLengthCtrlChanged;
		}
		/// <summary>
		/// Both triggers share this handler, which ignores the sender and event data and reads only
		/// the current auto/manual value.
		/// </summary>
		void OnFftLengthCtrlChanged(object sender, EventArgs e)
		{

			  MethodInvoker m = delegate()
			  {
					// The value is read when the queued delegate runs, not when the event fired.
					// For example, with auto on, window length and FFT length are disabled and min
					// points per RBW is enabled.
					if (m_fftLengthAutoMan.Value)
					{
						_WindowLength.Enabled = false;
						_FFTLength.Enabled = false;
						_MinPntsRBW.Enabled = true;
					}
					else
					{
						_WindowLength.Enabled = true;
						_FFTLength.Enabled = true;
						_MinPntsRBW.Enabled = false;
					}
			  };
			  SoftPanel.SafeBeginInvoke(m);
		}
		#endregion
	}
}
