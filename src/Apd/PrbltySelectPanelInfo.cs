/*
 * Builds a soft panel of seven keys for the probabilities 10^-1 to 10^-7, and binds the keys
 * according to the caller given in args[0]. From "LimitMethod", the keys are bound to the selected
 * limit's "Dist Level At Prblty" entry. From any other caller, they are bound to the single
 * "Prblty Enum Limit" enum. For "LimitEditor", the panel also syncs with element 1 of the limits
 * table editor's edit parameters. A key click writes the enum's matching decimal into that
 * element. When that element changes, or the panel activates, the key whose decimal equals it is
 * highlighted.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Apd;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Apd
{
	/// <summary>
	/// Die SoftPanel-Informationen für Probability select
	/// </summary>
	/// <remarks>
	/// Die SoftPanel-Informationen bilden einen Baum. Nach dem Erstellen der
	/// Klasse werden keine weiteren Properties dieses Objektes geändert.
	/// </remarks>
	public class PrbltySelectPanelInfo : SoftPanelInfo
	{
		#region variables
		/// <summary>
		/// The seven keys are listed in ascending exponent order; each one's ButtonData, label and
		/// Position follow the same order, from 0 to 6.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo m_negOne;
		private IOneOfNSelectionSoftKeyInfo m_negTwo;
		private IOneOfNSelectionSoftKeyInfo m_negThree;
		private IOneOfNSelectionSoftKeyInfo m_negFour;
		private IOneOfNSelectionSoftKeyInfo m_negFive;
		private IOneOfNSelectionSoftKeyInfo m_negSix;
		private IOneOfNSelectionSoftKeyInfo m_negSeven;
		#endregion
		/// <summary>
		/// Caller tag taken from args[0]; the constructor and handlers compare it with
		/// "LimitMethod" and "LimitEditor".
		/// </summary>
		private string parent = "";
		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		/// <remarks>
		/// Der Konstruktor erzeugt das Objekt und initialisiert alle
		/// notwendigen SoftPanel Key. Nach dem Erstellen werden
		/// keine weiteren Properties geändert.
		/// </remarks>
		public PrbltySelectPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{	
			//Initialize
			Title = "Probability";
			HelpContext = 48080;	//SFKY_Res_Probability_Sel_help.htm
			// If args is missing, or args[0] is null, parent stays "". If args[0] is not a string,
			// the as cast sets parent to null. Either way, the enum branch below is used.
			if (args != null && args.Length > 0 && args[0] != null)
				parent = args[0] as string;
			//Add SoftKeys
			//0
			m_negOne = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-1<sup>");
			m_negOne.ButtonData = Probability.OneE1;
			m_negOne.HelpContext = 48081;	//SFKY_Res_E-1_help.htm
			m_negOne.Position = 0;
			// Every key shares OnClick, so behaviour on selection depends only on parent, not on
			// which key was pressed.
			m_negOne.Click = new EventHandler(OnClick);
			//1
			m_negTwo = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-2<sup>");
			m_negTwo.ButtonData = Probability.OneE2;
			m_negTwo.HelpContext = 48082;	//SFKY_Res_E-2_help.htm
			m_negTwo.Position = 1;
			m_negTwo.Click = new EventHandler(OnClick);
			//2
			m_negThree = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-3<sup>");
			m_negThree.ButtonData = Probability.OneE3;
			m_negThree.HelpContext = 48083;	//SFKY_Res_E-3_help.htm
			m_negThree.Position = 2;
			m_negThree.Click = new EventHandler(OnClick);
			//3
			m_negFour = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-4<sup>");
			m_negFour.ButtonData = Probability.OneE4;
			m_negFour.HelpContext = 48084;	//SFKY_Res_E-4_help.htm
			m_negFour.Position = 3;
			m_negFour.Click = new EventHandler(OnClick);
			//4
			m_negFive = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-5<sup>");
			m_negFive.ButtonData = Probability.OneE5;
			m_negFive.HelpContext = 48085;	//SFKY_Res_E-5_help.htm
			m_negFive.Position = 4;
			m_negFive.Click = new EventHandler(OnClick);
			//5
			m_negSix = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-6<sup>");
			m_negSix.ButtonData = Probability.OneE6;
			m_negSix.HelpContext = 48086;	//SFKY_Res_E-6_help.htm
			m_negSix.Position = 5;
			m_negSix.Click = new EventHandler(OnClick);
			//6
			m_negSeven = base.AddOneOfnSelectionKey(ImmediateActionStyle.Instant, "10<sup>-7<sup>");
			m_negSeven.ButtonData = Probability.OneE7;
			m_negSeven.HelpContext = 48087;	//SFKY_Res_E-7_help.htm
			m_negSeven.Position = 6;
			m_negSeven.Click = new EventHandler(OnClick);

			// With "LimitMethod", the list is bound to one element of the per-limit array.
			// "SelectedLimit" is 1-based, so limit 2 binds element 1. That element is fixed when
			// the panel is built.
			if (parent == "LimitMethod")
			{
				Keysight.SA.Data.IIntParameter operateOnLimit = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedLimit");
				Keysight.SA.Data.IEnumParameterArray distAtParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("Dist Level At Prblty");
				OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_negOne, m_negTwo, m_negThree, m_negFour, m_negFive, m_negSix, m_negSeven });

				list.BindParameter = distAtParam[((Keysight.SA.Data.IParameter<int>)operateOnLimit).Value - 1];
				base.OneOfNInfoListCollection.Add(list);
				
			}
			else
			{
				// Every other parent, including "LimitEditor" and the empty default, binds the
				// keys to the shared "Prblty Enum Limit" enum. OnClick later reads this enum.
				Keysight.SA.Data.IEnumParameter distEnumParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Prblty Enum Limit");
				OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_negOne, m_negTwo, m_negThree, m_negFour, m_negFive, m_negSix, m_negSeven });
				list.BindParameter = distEnumParam;
				base.OneOfNInfoListCollection.Add(list);
			}
			//Initial Context 
			base.ActiveContext = new EventHandler(OnActiveContext);
			// Runs for every parent. The dictionary entry must be a CommonTableEditorView;
			// otherwise view is null and the next line throws.
			CommonTableEditorView view = _dataDictionary[NameStrings.LimitsTableEditorView] as CommonTableEditorView;
			System.Collections.Generic.List<Keysight.SA.Data.INumericParameter> distParam = view.TableEditorResult.EditParameter;
			// Element 1 of the edit parameter list is the value that UpdateContext reads and
			// OnClick writes. All three places must use the same index.
			base.AddEventInfo(distParam[1], OnLimitEditParameterChanged, "AfterValueChanged", true);
		}

		/// <summary>
		/// Update soft key status on change of Limit Editor
		/// </summary>
		private void UpdateContext()
		{
			CommonTableEditorView view = _dataDictionary[NameStrings.LimitsTableEditorView] as CommonTableEditorView;
			System.Collections.Generic.List<Keysight.SA.Data.INumericParameter> distParam = view.TableEditorResult.EditParameter;
			Keysight.SA.Data.IEnumParameter distEnumParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Prblty Enum Limit");
			// Exactly one key is highlighted and active for a matching decimal. For example, 0.001
			// selects m_negThree and sets the other six keys to Normal. A value matching none of
			// the seven decimals leaves all key states as they were.
			if ((double)(object)(distParam[1].Value) == 0.1)
			{
				m_negOne.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
				m_negTwo.KeyState = SoftKeyStates.Normal;
				m_negThree.KeyState = SoftKeyStates.Normal;
				m_negFour.KeyState = SoftKeyStates.Normal;
				m_negFive.KeyState = SoftKeyStates.Normal;
				m_negSix.KeyState = SoftKeyStates.Normal;
				m_negSeven.KeyState = SoftKeyStates.Normal;
			}
			else if ((double)(object)(distParam[1].Value) == 0.01)
			{
				m_negOne.KeyState = SoftKeyStates.Normal;
				m_negTwo.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
				m_negThree.KeyState = SoftKeyStates.Normal;
				m_negFour.KeyState = SoftKeyStates.Normal;
				m_negFive.KeyState = SoftKeyStates.Normal;
				m_negSix.KeyState = SoftKeyStates.Normal;
				m_negSeven.KeyState = SoftKeyStates.Normal;
			}
			else if ((double)(object)(distParam[1].Value) == 0.001)
			{
				m_negOne.KeyState = SoftKeyStates.Normal;
				m_negTwo.KeyState = SoftKeyStates.Normal;
				m_negThree.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
				m_negFour.KeyState = SoftKeyStates.Normal;
				m_negFive.KeyState = SoftKeyStates.Normal;
				m_negSix.KeyState = SoftKeyStates.Normal;
				m_negSeven.KeyState = SoftKeyStates.Normal;
			}
			else if ((double)(object)(distParam[1].Value) == 0.0001)
			{
				m_negOne.KeyState = SoftKeyStates.Normal;
				m_negTwo.KeyState = SoftKeyStates.Normal;
				m_negThree.KeyState = SoftKeyStates.Normal;
				m_negFour.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
				m_negFive.KeyState = SoftKeyStates.Normal;
				m_negSix.KeyState = SoftKeyStates.Normal;
				m_negSeven.KeyState = SoftKeyStates.Normal;
			}
			else if ((double)(object)(distParam[1].Value) == 0.00001)
			{
				m_negOne.KeyState = SoftKeyStates.Normal;
				m_negTwo.KeyState = SoftKeyStates.Normal;
				m_negThree.KeyState = SoftKeyStates.Normal;
				m_negFour.KeyState = SoftKeyStates.Normal;
				m_negFive.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
				m_negSix.KeyState = SoftKeyStates.Normal;
				m_negSeven.KeyState = SoftKeyStates.Normal;
			}
			else if ((double)(object)(distParam[1].Value) == 0.000001)
			{
				m_negOne.KeyState = SoftKeyStates.Normal;
				m_negTwo.KeyState = SoftKeyStates.Normal;
				m_negThree.KeyState = SoftKeyStates.Normal;
				m_negFour.KeyState = SoftKeyStates.Normal;
				m_negFive.KeyState = SoftKeyStates.Normal;
				m_negSix.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
				m_negSeven.KeyState = SoftKeyStates.Normal;
			}
			else if ((double)(object)(distParam[1].Value) == 0.0000001)
			{
				m_negOne.KeyState = SoftKeyStates.Normal;
				m_negTwo.KeyState = SoftKeyStates.Normal;
				m_negThree.KeyState = SoftKeyStates.Normal;
				m_negFour.KeyState = SoftKeyStates.Normal;
				m_negFive.KeyState = SoftKeyStates.Normal;
				m_negSix.KeyState = SoftKeyStates.Normal;
				m_negSeven.KeyState = SoftKeyStates.HighlightedText | SoftKeyStates.Active;
			}
		}

		/// <summary>
		/// Event handler for change of the limit editor parameter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLimitEditParameterChanged(object sender, EventArgs e)
		{
			// Runs for every parent on each change of the editor value, unlike OnActiveContext,
			// which refreshes only for "LimitEditor".
			UpdateContext();	
		}

		/// <summary>
		/// Event handler for context activation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveContext(object sender, EventArgs e)
		{
			// Only the "LimitEditor" caller refreshes key states from the table editor on
			// activation; other callers rely on the list binding made in the constructor.
			if (parent == "LimitEditor")
			{
				UpdateContext();
			}
		}

		/// <summary>
		/// The same decimal table as UpdateContext, in reverse: OneE4 writes 0.0001, and
		/// UpdateContext then highlights m_negFour.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
			// Previous is called before the value is written, so for every parent the click
			// returns from this panel first.
			Previous();
			if (parent == "LimitEditor")
			{
				CommonTableEditorView view = _dataDictionary[NameStrings.LimitsTableEditorView] as CommonTableEditorView;
				System.Collections.Generic.List<Keysight.SA.Data.INumericParameter> distParam = view.TableEditorResult.EditParameter;
				Keysight.SA.Data.IEnumParameter distEnumParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Prblty Enum Limit");

				// Reads the enum that, for non-"LimitMethod" callers, the key list is bound to. An
				// enum value outside the seven cases leaves the editor value unchanged.
				switch ((Probability)(object)(distEnumParam.Value))
				{
					case Probability.OneE1: 
						distParam[1].Value = 0.1;
						break;
					case Probability.OneE2:
						distParam[1].Value = 0.01;
						break;
					case Probability.OneE3:
						distParam[1].Value = 0.001;
						break;
					case Probability.OneE4:
						distParam[1].Value = 0.0001;
						break;
					case Probability.OneE5:
						distParam[1].Value = 0.00001;
						break;
					case Probability.OneE6:
						distParam[1].Value = 0.000001;
						break;
					case Probability.OneE7:
						distParam[1].Value = 0.0000001;
						break;		
				}
			}	
		}
	}
}
