/*
 * Extends the shared view/display soft panel with three on/off toggle keys. Each key is tied to a
 * boolean in the measurement's data dictionary: expand meters, frequency scan graph and meters RBW
 * line. The base constructor runs first, then the help contexts are set, then Initialize creates,
 * configures and adds the keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Xsa.Presentation.MultilineSoftKeyLabels;

using Keysight.SA.Data;

using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	// Use native DriverUI view/display panel.
	public class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
	{

		protected IRotarySoftKeyInfo m_expandMeters;
		protected IRotarySoftKeyInfo m_freqScanGraphOn;
		protected IRotarySoftKeyInfo m_metersRbwLine;

		/// <summary>
		/// Creates the view/display soft panel.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="args"></param>
		public ViewDisplayPanelInfo( IDataDictionary data, params object[] args ) : base( data, args )
		{
			// The base panel's Display key gets its own help context, separate from the panel-wide
			// one set next.
			base.Display.HelpContext = 3440;

			// Set help context.
			HelpContext = 47632;

			Initialize();

		}

		// all of the code that initializes the softkeys for this menu
		private void Initialize()
		{
			// The fields are null before these assignments; the keys use the instances the factory
			// returns.
			m_expandMeters = SoftKeyInfoFactory.CreateInstance( m_expandMeters );
			m_freqScanGraphOn = SoftKeyInfoFactory.CreateInstance( m_freqScanGraphOn );
			m_metersRbwLine = SoftKeyInfoFactory.CreateInstance( m_metersRbwLine );

			// expand meters key
			m_expandMeters.ButtonStyle = RotaryStyle.ToggleHorizontal;
			m_expandMeters.SetMultilineLabels( Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ExpandMeters );
			// Each key lists On (true) first and Off (false) second.
			m_expandMeters.AddElement( SoftpanelResources.On, true );
			m_expandMeters.AddElement( SoftpanelResources.Off, false );
			// SelectedBooleanParameter ties the key's selection to this dictionary boolean;
			// SafeGet looks it up by the NameStrings key.
			m_expandMeters.SelectedBooleanParameter = _dataDictionary.SafeGet< IBooleanParameter >( NameStrings.ExpandMetersFlag );
            
			// Positions 1 to 3 order the three added keys.
			m_expandMeters.Position = 1;
			m_expandMeters.HelpContext = 47633;

			// freq scan graph display
			m_freqScanGraphOn.ButtonStyle = RotaryStyle.ToggleHorizontal;
			m_freqScanGraphOn.SetMultilineLabels( Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FreqScanGraph );
			m_freqScanGraphOn.AddElement( SoftpanelResources.On, true );
			m_freqScanGraphOn.AddElement( SoftpanelResources.Off, false );
			m_freqScanGraphOn.SelectedBooleanParameter = _dataDictionary.SafeGet< IBooleanParameter >( NameStrings.FreqScanGraphOn );
			
			m_freqScanGraphOn.Position = 2;
			m_freqScanGraphOn.HelpContext = 47642;
            
			// meters rbw line
			m_metersRbwLine.ButtonStyle = RotaryStyle.ToggleVertical;
			m_metersRbwLine.SetMultilineLabels( Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MetersRBWLines );
			m_metersRbwLine.AddElement( SoftpanelResources.On, true );
			m_metersRbwLine.AddElement( SoftpanelResources.Off, false );
			m_metersRbwLine.SelectedBooleanParameter = _dataDictionary.SafeGet< IBooleanParameter >( NameStrings.MetersRBWLine );

			m_metersRbwLine.Position = 3;

			// Keys are added in the same order as their positions.
			Add( m_expandMeters );
			Add( m_freqScanGraphOn );
			Add( m_metersRbwLine );

			// Name.
			Name = "View/Display";

			// Load the title for this softpanel.
			Title = SoftpanelResources.ViewDisplayTitle;
		}
	}
}
