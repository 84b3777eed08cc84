using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementCommon;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Apd
{
	/// <summary>
	/// Die SoftPanel-Informationen für APD
	/// </summary>
	/// <remarks>
	/// Die SoftPanel-Informationen bilden einen Baum. Nach dem Erstellen der
	/// Klasse werden keine weiteren Properties dieses Objektes geändert.
	/// </remarks>
	public class SpanPanelInfo : SoftPanelInfo
	{
		#region variables
		//soft keys
		private IActiveFunctionSoftKeyInfo m_xRefLevel;
		private IActiveFunctionSoftKeyInfo m_xScale;
		#endregion

		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		/// <remarks>
		/// Der Konstruktor erzeugt das Objekt und initialisiert alle
		/// notwendigen SoftPanel Key. Nach dem Erstellen werden
		/// keine weiteren Properties geändert.
		/// </remarks>
		public SpanPanelInfo(IDataDictionary data)
			: base(data)
		{
			//Initialize
			Title = SoftpanelResources.XScale;
			// The panel sets the APD X axis: reference level and scale per division.
			HelpContext = 48118;	//SFKY_Res_Cyclic-Dist_Level_help.htm
			//main SoftKeys
			m_xRefLevel = base.AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.RefLevel);
			// Both keys are active-function keys, so the value the user types goes to the
			// parameter bound here.
			m_xRefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ApdRefLevel);
			m_xRefLevel.Position = 0;
			m_xRefLevel.HelpContext = 48119;	//SFKY_Res_Ref_Lvl_(APD)_help.htm

			m_xScale = base.AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.ScalePerDiv);
			m_xScale.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv);
			m_xScale.Position = 1;
			m_xScale.HelpContext = 48120;	//SFKY_Res_Scale_Div_help.htm

			// The reference level key is active when the panel opens, so numeric entry goes there
			// first.
			base.ActiveFunction = m_xRefLevel;
		}
	}
}
