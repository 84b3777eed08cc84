/*
 * Builds the soft panel for ADC dither with three keys: an Auto key bound to the WAV_AdcDitherAuto
 * boolean, and On and Off radio keys grouped as a one-of-N selection on the WAV_AdcDither boolean.
 * The constructor sets the panel's name, title and help, then calls CreateKeys, AddKeys and
 * ConfigureOneOfNSelections in that order. The grouping step uses the On and Off key objects that
 * CreateKeys made, so it must come last.
 */
using Agilent.SA.Application;
using System.Resources;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
	/// <summary>
	/// SoftPanelInfo object for AdcDither key
	/// </summary>
	public class AdcDitherPanelInfo : SoftPanelInfo
	{
		private IAutoSoftKeyInfo _Auto_Button = null;
		private IOneOfNSelectionSoftKeyInfo _DitherON_Button = null;
		private IOneOfNSelectionSoftKeyInfo _DitherOFF_Button = null;
		private IBooleanParameter m_adcDitherautoMan = null;
		/// <summary>
		/// Initializes a new instance of the <see cref="AdcDitherPanelInfo"/> class.
		/// </summary>
		public AdcDitherPanelInfo(IDataDictionary data)
			: base(data)
		{
			Name = "AdcDitherPanelInfo";
			Title = SoftpanelResources.AdcDitherTitle;
			HelpContext = 9558;
			m_adcDitherautoMan = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.WAV_AdcDitherAuto);

			ResourceManager res = new ResourceManager(typeof(AdcDitherPanelInfo));
			CreateKeys(res);
			AddKeys();
			ConfigureOneOfNSelections();
		}

		/// <summary>
		/// ConfigureOneOfNSelections dereferences _DitherON_Button and _DitherOFF_Button, so an
		/// override must still create both keys.
		/// </summary>
		protected virtual void CreateKeys(ResourceManager res)
		{
			_Auto_Button = SoftKeyInfoFactory.CreateInstance(_Auto_Button);
			_DitherON_Button = SoftKeyInfoFactory.CreateInstance(_DitherON_Button);
			_DitherOFF_Button = SoftKeyInfoFactory.CreateInstance(_DitherOFF_Button);

			//Auto button
			_Auto_Button.ButtonStyle = ImmediateActionStyle.Simple;
			_Auto_Button.KeyState = SoftKeyStates.Normal;
			_Auto_Button.SetMultilineLabels(SoftpanelResources.Auto);
			_Auto_Button.Name = "m_Auto_Button";
			_Auto_Button.SelectedBooleanParameter
					= _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.WAV_AdcDitherAuto);
			_Auto_Button.SelectedKeyState = true;
			_Auto_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Auto_Button.HelpContext = 9527;

			//Dither ON button
			_DitherON_Button.ButtonStyle = ImmediateActionStyle.RadioButton;
			_DitherON_Button.KeyState = SoftKeyStates.Normal;
			_DitherON_Button.SetMultilineLabels(SoftpanelResources.On);
			_DitherON_Button.SetMultilineSupplemental(SoftpanelResources.BestLogAccy);
			_DitherON_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_DitherON_Button.Name = "m_DitherON_Button";
			// The On and Off keys share help context 9526. Auto has its own help context.
			_DitherON_Button.HelpContext = 9526;

			//Dither OFF button
			_DitherOFF_Button.ButtonStyle = ImmediateActionStyle.RadioButton;
			_DitherOFF_Button.KeyState = SoftKeyStates.Normal;
			_DitherOFF_Button.SetMultilineLabels(SoftpanelResources.Off);
			_DitherOFF_Button.SetMultilineSupplemental(SoftpanelResources.BestNoise);
			_DitherOFF_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_DitherOFF_Button.Name = "m_DitherOFF_Button";
			_DitherOFF_Button.HelpContext = 9526;
		}

		protected virtual void AddKeys()
		{
			// Keys are added in Auto, On, Off order, which sets their order on the panel. The null
			// checks let an overriding CreateKeys leave a key out.
			if (_Auto_Button != null) Add(_Auto_Button);
			if (_DitherON_Button != null) Add(_DitherON_Button);
			if (_DitherOFF_Button != null) Add(_DitherOFF_Button);
		}

		private void ConfigureOneOfNSelections()
		{
			OneOfNInfoList info = new OneOfNInfoList( new IOneOfNSelectionInfo[]{_DitherON_Button, _DitherOFF_Button});
			info.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.WAV_AdcDither);
			OneOfNInfoListCollection.Add(info);
			// Selecting On writes true to WAV_AdcDither, and selecting Off writes false.
			_DitherON_Button.ButtonData = true;
			_DitherOFF_Button.ButtonData = false;
		}
	}

}
