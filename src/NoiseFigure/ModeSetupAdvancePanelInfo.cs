/*
 * Builds a one-key Advanced panel whose rotary key toggles the marker Y-type parameter between On
 * and Off when that parameter exists, and otherwise stays disabled and unbound.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

// ReSharper disable once CheckNamespace
namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>
	/// Software panel for Advanced Features
	/// </summary>
	public class ModeSetupAdvancePanelInfo : SoftPanelInfo
	{		
		#region Protected Fields
		
		// Soft Keys      
		protected IRotarySoftKeyInfo m_MarkerCompatibility;

		#endregion

		#region Constructors
		
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="dd" >a reference to the data dictionary</param>		
		public ModeSetupAdvancePanelInfo(IDataDictionary dd) : base(dd)
		{
			// The key is built before Name, Title and HelpContext are set, and a subclass override
			// of InitializeComponent runs here from the base constructor.
			InitializeComponent();
            this.Name = "Advanced";
            this.Title = SoftpanelResources.AdvancedTitle;            
            this.HelpContext = 27345;           
		}

		/// <summary>
		/// Creates and initializes softkeys contained in this panel
		/// </summary>
		protected virtual void InitializeComponent()
		{	
			//Initialize Softkeys
			m_MarkerCompatibility = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MarkerCompatibility);						
			m_MarkerCompatibility.ButtonStyle = SoftpanelStyles.Rotary;
			m_MarkerCompatibility.Enabled = false;
			m_MarkerCompatibility.KeyState = SoftKeyStates.Deselected;			
			m_MarkerCompatibility.SetMultilineLabels(SoftpanelResources.MarkerCompatibility);
			m_MarkerCompatibility.Name = "_markerCompatibility";
			m_MarkerCompatibility.Position = 0;						
			m_MarkerCompatibility.Visible = true;			
			m_MarkerCompatibility.HelpContext = 27346;

			IOnOffParameter yTypeParam = _dataDictionary.SafeGet<IOnOffParameter>(NameStrings.MarkerYType);
			
			if (yTypeParam != null)
			{

				m_MarkerCompatibility.AddElement(SoftpanelResources.On, OnOffValue.On);
				m_MarkerCompatibility.AddElement(SoftpanelResources.Off, OnOffValue.Off);
				m_MarkerCompatibility.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>(NameStrings.MarkerYType);
				m_MarkerCompatibility.Enabled = yTypeParam.Enabled;
			}			

			Add(m_MarkerCompatibility);
		}
		#endregion	
	}
}
