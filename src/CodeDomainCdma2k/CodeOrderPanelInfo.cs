/*
 * Builds a two-key one-of-N panel that chooses the code order, Hadamard or Bit Reverse. The pair
 * is bound to the code order enum parameter from the data dictionary, and each key carries a
 * CodeOrderType value as ButtonData. Each key's Click also calls Previous(). ViewSettingsPanelInfo
 * opens this panel from its Code Order branch key and watches a parameter looked up under the same
 * name.
 */
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using PNameStrings = Agilent.SA.Application.PropertyNameStrings;
using TypeNameStrings = Agilent.SA.Application.TypeNameStrings;
using ResCat = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;


namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	internal class CodeOrderPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_keyHadamard = null;
		private IOneOfNSelectionSoftKeyInfo m_keyBitReverse = null;

		public CodeOrderPanelInfo(IDataDictionary data)
			: base(data)
		{
			AddKeys();
		}

		private void AddKeys()
		{
			Title = "Code Order";
			Name = "_codeOrder";
			HelpContext = 26225;

			m_keyHadamard = AddOneOfN("m_keyHadamard", "Hadamard");
			m_keyBitReverse = AddOneOfN("m_keyBitReverse", "Bit Reverse");
			// ButtonData ties each key to a CodeOrderType value of the bound parameter.
			m_keyHadamard.ButtonData = CodeOrderType.Hadamard;
			m_keyBitReverse.ButtonData = CodeOrderType.BitReverse;

			OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_keyHadamard, m_keyBitReverse });
			// DisplayNameStrings.CodeOrder is the same name ViewSettingsPanelInfo uses to update
			// its Code Order supplemental text.
			infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);
			
			OneOfNInfoListCollection.Add(infoList);
		}

		/// <summary>
		/// label2 chooses the style: null gives a single-line TypeA key, and any other value gives
		/// TypeB with two label lines. Both calls in this panel pass one label.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
		{
			IOneOfNSelectionSoftKeyInfo keyInfo = null;
			keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
			keyInfo.Name = name;
			if (label2 == null)
			{
				keyInfo.ButtonStyle = ImmediateActionStyle.TypeA;
				keyInfo.LabelText1 = label;
			}
			else
			{
				keyInfo.ButtonStyle = ImmediateActionStyle.TypeB;
				keyInfo.LabelText1 = label;
				keyInfo.LabelText2 = label2;
			}
			keyInfo.Click = (sender, e) => { Previous(); };
			Add(keyInfo);

			return keyInfo;
		}
	}
}
