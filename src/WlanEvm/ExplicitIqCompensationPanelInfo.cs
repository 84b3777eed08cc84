/*
 * Builds the "IQ Compensation" soft-key panel: three two-state keys that switch gain-imbalance,
 * quadrature-error and timing-skew compensation on or off, each bound to a boolean parameter
 * looked up in the data dictionary given to the constructor.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.OnlineHelp;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
	internal class ExplicitIqCompensationPanelInfo : SoftPanelInfo
	   {
		  /// <summary>
		  /// Protected, so derived panels can reach and adjust the three keys after construction.
		  /// </summary>
		  protected IRotarySoftKeyInfo m_IqCompensationTimingSkewBtn;
		  protected IRotarySoftKeyInfo m_IqCompensationQuadratureBtn;
		  protected IRotarySoftKeyInfo m_IqCompensationImbalanceBtn;


		  /// <summary>
		  /// InitializeSoftkeys reads parameters through the inherited _dataDictionary, so it runs
		  /// only after the base constructor has received dd.
		  /// </summary>
		  public ExplicitIqCompensationPanelInfo(IDataDictionary dd)
			  : base(dd)
		  {
			 Name = "ExplicitIqCompensationPanelInfo";
			 Title = "IQ Compensation";
			 HelpContext = 46359;

			 InitializeSoftkeys();
		  }

		  private void InitializeSoftkeys()
		  {

			 // Each key must be created by the factory before its properties are set; the field is
			 // passed in and then replaced with the returned instance.
			 m_IqCompensationTimingSkewBtn = SoftKeyInfoFactory.CreateInstance(m_IqCompensationTimingSkewBtn);
			 m_IqCompensationQuadratureBtn = SoftKeyInfoFactory.CreateInstance(m_IqCompensationQuadratureBtn);
			 m_IqCompensationImbalanceBtn = SoftKeyInfoFactory.CreateInstance(m_IqCompensationImbalanceBtn);


			 // Imbalance compensation button
			 m_IqCompensationImbalanceBtn.ButtonStyle = AppCommon.RotaryStyle.TwoState;
			 m_IqCompensationImbalanceBtn.Enabled = true;
			 m_IqCompensationImbalanceBtn.HelpContext = 46360;
			 m_IqCompensationImbalanceBtn.LabelText1 = "IQ Gain";
			 m_IqCompensationImbalanceBtn.LabelText2 = "Imbalance";
			 // "On" maps to true and "Off" to false, matching the bound boolean parameter's value.
			 m_IqCompensationImbalanceBtn.AddElement("On", true);
			 m_IqCompensationImbalanceBtn.AddElement("Off", false);
			 m_IqCompensationImbalanceBtn.Name = "m_IqCompensationImbalanceBtn";
			 // Binding the key to this parameter makes a key press change the gain-imbalance
			 // compensation setting.
			 m_IqCompensationImbalanceBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IqGainImbalanceCompensation);
			 m_IqCompensationImbalanceBtn.UserEnabled = true;
			 m_IqCompensationImbalanceBtn.Visible = true;

			 // Quadrature compensation button
			 m_IqCompensationQuadratureBtn.ButtonStyle = AppCommon.RotaryStyle.TwoState;
			 m_IqCompensationQuadratureBtn.Enabled = true;
			 m_IqCompensationQuadratureBtn.HelpContext = 46361;
			 m_IqCompensationQuadratureBtn.LabelText1 = "Quadrature";
			 m_IqCompensationQuadratureBtn.LabelText2 = "Error";
			 m_IqCompensationQuadratureBtn.AddElement("On", true);
			 m_IqCompensationQuadratureBtn.AddElement("Off", false);
			 m_IqCompensationQuadratureBtn.Name = "m_IqCompensationQuadratureBtn";
			 m_IqCompensationQuadratureBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IqQuadratureCompensation);
			 m_IqCompensationQuadratureBtn.UserEnabled = true;
			 m_IqCompensationQuadratureBtn.Visible = true;

			 // Timing skew compensation button
			 m_IqCompensationTimingSkewBtn.ButtonStyle = AppCommon.RotaryStyle.TwoState;
			 m_IqCompensationTimingSkewBtn.Enabled = true;
			 m_IqCompensationTimingSkewBtn.HelpContext = 46362;
			 m_IqCompensationTimingSkewBtn.LabelText1 = "Timing Skew";
			 // This key has a single label line, unlike the other two.
			 m_IqCompensationTimingSkewBtn.AddElement("On", true);
			 m_IqCompensationTimingSkewBtn.AddElement("Off", false);
			 m_IqCompensationTimingSkewBtn.Name = "m_IqCompensationTimingSkewBtn";
			 m_IqCompensationTimingSkewBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IqTimeSkewCompensation);
			 m_IqCompensationTimingSkewBtn.UserEnabled = true;
			 m_IqCompensationTimingSkewBtn.Visible = true;

			 m_IqCompensationTimingSkewBtn.Visible = true;

			 // Keys are added to the panel in this order: gain imbalance, quadrature, timing skew.
			 // This is not the order in which they were created.
			 Add(m_IqCompensationImbalanceBtn);
			 Add(m_IqCompensationQuadratureBtn);
			 Add(m_IqCompensationTimingSkewBtn);

		  }

	   }
}
