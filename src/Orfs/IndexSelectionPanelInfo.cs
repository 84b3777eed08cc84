/*
 * Provides a generic soft-key panel for choosing an integer index from up to 26 keys, configured
 * by an IndexSelectionPanelInfoArg given as the first constructor argument. The arg names an int
 * parameter, or one element of an int-parameter array, and sets the key count, label prefix,
 * letter or number labels, and whether the index counts from zero or one. The keys form one
 * one-of-N group bound to a private Alphabet enum parameter. The constructor copies the current
 * index into that enum, and a click converts the chosen letter back into an index, writes it and
 * calls Previous.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Orfs
{
	#region Definition of IndexSelectionPanelInfoArg
	/// <summary>
	/// Holds the panel settings unchanged after construction. The first constructor defaults
	/// IndexStartsWithZero to true; only the third targets an array element, sets
	/// UseIntParameterArray, and gives TargetIndex a value other than 0.
	/// </summary>
	public class IndexSelectionPanelInfoArg
	{
		string m_panelTitle;
		string m_indexKey;
		string m_prefix;
		int m_helpContext;
		int m_length;
		int m_targetIndex;
		bool m_showInAlphabet;
		bool m_indexStartsWithZero;
		bool m_useIntParamArray;

		public IndexSelectionPanelInfoArg(string panelTitle, int helpContext, 
			string indexIntParameterKey, int length, string prefix, bool showInAlphabet)
		{
			m_panelTitle = panelTitle;
			m_helpContext = helpContext;
			m_indexKey = indexIntParameterKey;
			m_length = length;
			m_prefix = prefix;
			m_showInAlphabet = showInAlphabet;
			m_indexStartsWithZero = true;
			m_useIntParamArray = false;
		}

		public IndexSelectionPanelInfoArg(string panelTitle, int helpContext, 
			string indexIntParameterKey, int length, string prefix, bool showInAlphabet, bool indexStartsWithZero)
		{
			m_panelTitle = panelTitle;
			m_helpContext = helpContext;
			m_indexKey = indexIntParameterKey;
			m_length = length;
			m_prefix = prefix;
			m_showInAlphabet = showInAlphabet;
			m_indexStartsWithZero = indexStartsWithZero;
			m_useIntParamArray = false;
		}
		public IndexSelectionPanelInfoArg(string panelTitle, int helpContext, 
			string indexIntParameterArrayKey, int targetIndex, int length, string prefix, bool showInAlphabet, bool indexStartsWithZero)
		{
			m_panelTitle = panelTitle;
			m_helpContext = helpContext;
			m_indexKey = indexIntParameterArrayKey;
			m_targetIndex = targetIndex;
			m_length = length;
			m_prefix = prefix;
			m_showInAlphabet = showInAlphabet;
			m_indexStartsWithZero = indexStartsWithZero;
			m_useIntParamArray = true;
		}

		public string PanelTitle { get { return m_panelTitle; } }

		public int HelpContext { get { return m_helpContext; } }

		public string IndexKey { get { return m_indexKey; } }

		public int TargetIndex { get { return m_targetIndex; } }

		public int Length { get { return m_length; } }

		public string Prefix { get { return m_prefix; } }

		public bool ShowInAlphabet { get { return m_showInAlphabet; } }

		public bool IndexStartsWithZero { get { return m_indexStartsWithZero; } }
		
		public bool UseIntParameterArray { get { return m_useIntParamArray; } }
	}
	#endregion

	public class IndexSelectionPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Letters A to Z (0 to 25) serve as each key's ButtonData and as the bridge between the
		/// key group and the integer index.
		/// </summary>
		protected enum Alphabet
		{
			A = 0, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
		}

		protected IndexSelectionPanelInfoArg m_arg;
		protected IDataDictionary m_dataDictionary;
		protected string m_prefix;
		protected int m_length;
		protected bool m_showInAlphabet;
		protected EventHandler m_clickEnventHandler;
		protected IIntParameter m_indexParameter;
		protected IEnumParameter m_enumParameter;
		protected IOneOfNSelectionSoftKeyInfo[] m_buttons;
		/// <summary>
		/// Holds the same objects as m_buttons, typed for the OneOfNInfoList constructor.
		/// </summary>
		protected IOneOfNSelectionInfo[] m_selectionInfo;

		public IndexSelectionPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			m_dataDictionary = dic;
			// Assigned before InitializeButtons runs, because every key copies this handler.
			m_clickEnventHandler = OnClick;
			// Starts at A, so the group has a value even when no index parameter is found or its
			// value is outside the checked range.
			m_enumParameter = new EnumParameter<Alphabet>(false);
			m_enumParameter.Value = Alphabet.A;

			if (constructorArgs != null)
			{
				// Only the first argument is read; if it is not an IndexSelectionPanelInfoArg, no
				// keys are made and m_indexParameter stays null.
				m_arg = constructorArgs[0] as IndexSelectionPanelInfoArg;
				if (m_arg != null)
				{
					InitializeButtons();

					Name = "IndexSelectionPanel";
					Title = m_arg.PanelTitle;
					HelpContext = m_arg.HelpContext;

					if(m_arg.UseIntParameterArray)
					{
						IIntParameterArray parameter = dic[m_arg.IndexKey] as IIntParameterArray;
						m_indexParameter = parameter[m_arg.TargetIndex];
					}
					else
					{
						m_indexParameter = dic[m_arg.IndexKey] as IIntParameter;
					}
				}
			}

			// m_arg is non-null here, since m_indexParameter is only assigned when it exists. With
			// a one-based index of 3, the enum becomes (Alphabet)2, which is C.
			if (m_indexParameter != null && m_indexParameter.Value >= 0 && m_indexParameter.Value <= 26)
			{
				if (m_arg.IndexStartsWithZero)
				{
					m_enumParameter.Value = (Alphabet)m_indexParameter.Value;
				}
				else
				{
					m_enumParameter.Value = (Alphabet)(m_indexParameter.Value - 1);
				}
			}

			// The same TargetIndex picks both the array element and the key to disable; for
			// example, TargetIndex 2 reads element 2 and greys out the third key.
			if(m_arg != null && m_arg.UseIntParameterArray)
			{
				// Dummy button which should be disabled.
				m_buttons[m_arg.TargetIndex].Enabled = false;
			}

			ActiveContext = OnActivate;
		}

		/// <summary>
		/// Relies on m_arg and m_clickEnventHandler being set by the constructor before it is
		/// called.
		/// </summary>
		protected virtual void InitializeButtons()
		{
			m_buttons = new IOneOfNSelectionSoftKeyInfo[m_arg.Length];
			m_selectionInfo = new IOneOfNSelectionInfo[m_arg.Length];

			for (int i = 0; i < m_arg.Length; i++)
			{
				m_buttons[i] = SoftKeyInfoFactory.CreateInstance(m_buttons[i]);
				m_selectionInfo[i] = m_buttons[i];

				m_buttons[i].ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.PushButton;
				m_buttons[i].KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
				m_buttons[i].Name = "m_buttons[" + i.ToString() + "]";
				m_buttons[i].UserEnabled = true;
				m_buttons[i].Click = m_clickEnventHandler;
				m_buttons[i].ButtonData = (Alphabet)i;
				m_buttons[i].HelpContext = m_arg.HelpContext;
				if (m_arg.ShowInAlphabet)
				{
					// Alphabets displayed on buttons label
					m_buttons[i].LabelText1 = m_arg.Prefix + (char)('A' + i);
				}
				else
				{
					// Number displayed on buttons label
					m_buttons[i].LabelText1 = m_arg.Prefix + (i + 1);
				}

				Add(m_buttons[i]);

				if (i >= 25) 
				{
					// At most 26 buttons, one for each letter.
					break;
				}
			}

			OneOfNInfoList list = new OneOfNInfoList(m_selectionInfo);
			list.BindParameter = m_enumParameter as IParameter;
			OneOfNInfoListCollection.Add(list);
		}


		/// <summary>
		/// Reverses the constructor's mapping: with a one-based index, choosing C (2) writes 3.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
			Alphabet result = (Alphabet)m_enumParameter.Value;
			if (m_indexParameter != null)
			{
				if (m_arg.IndexStartsWithZero)
				{
					m_indexParameter.Value = (int)result;
				}
				else
				{
					m_indexParameter.Value = (int)result + 1;
				}
			}

			Previous();
		}

		private void OnActivate(object sender, EventArgs e)
		{
		}
	}
}
