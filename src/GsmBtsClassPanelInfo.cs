/*
 * Builds the BTS class selection panel. An Auto key is bound to the auto boolean parameter, and
 * two keys set the class parameter to Class3 or Class4; each of these three keys returns to the
 * previous panel when pressed. Four selection keys are grouped with the class parameter, but the
 * Class1 and Class2 keys are hidden and are not added to the panel. An EventHandler passed as the
 * first constructor argument is called once the panel is built. Read-only properties expose the
 * three visible keys.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class GsmBtsClassPanelInfo : SoftPanelInfo
	{
		private IAutoSoftKeyInfo _auto;
		private IOneOfNSelectionSoftKeyInfo _class1;
		private IOneOfNSelectionSoftKeyInfo _class2;
		private IOneOfNSelectionSoftKeyInfo _singleCarrier;
		private IOneOfNSelectionSoftKeyInfo _multiCarrier;

		/// <summary>
		/// Passes no constructor arguments, so no callback runs.
		/// </summary>
		public GsmBtsClassPanelInfo(IDataDictionary dic) : this(dic, null) { }

		public GsmBtsClassPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			InitializePanel();

			// These help contexts are set after InitializePanel because the keys are created
			// there.
			this.HelpContext = (int)GsmScpiHelp.PresetTypeGSM;
			_auto.HelpContext = (int)GsmScpiHelp.PresetTypeGSM;
			_singleCarrier.HelpContext = (int)GsmScpiHelp.PresetTypeGSM;
			_multiCarrier.HelpContext = (int)GsmScpiHelp.PresetTypeGSM;

			// All four keys, the hidden ones included, join the one-of-N group bound to the BTS
			// class parameter.
			OneOfNInfoList btsClassPanelInfoList = new OneOfNInfoList(_class1, _class2, _singleCarrier, _multiCarrier);
			btsClassPanelInfoList.BindParameter = (dic as IDataDictionary).SafeGet<IParameter>(GsmParameterNames.BtsClass);
			this.OneOfNInfoListCollection.Add(btsClassPanelInfoList);

			// Only a non-null first argument is used. The callback receives this panel and
			// EventArgs.Empty after the keys and the group are set up.
			if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
			{
				EventHandler eh = constructorArgs[0] as EventHandler;
				eh(this, EventArgs.Empty);
			}
		}

		private void InitializePanel()
		{
			_auto = SoftKeyInfoFactory.CreateInstance(_auto);
			_class1 = SoftKeyInfoFactory.CreateInstance(_class1);
			_class2 = SoftKeyInfoFactory.CreateInstance(_class2);
			_singleCarrier = SoftKeyInfoFactory.CreateInstance(_singleCarrier);
			_multiCarrier = SoftKeyInfoFactory.CreateInstance(_multiCarrier);

			// hide Class 1 & 2
			_class1.Visible = false;
			_class2.Visible = false;

			// The chained assignment gives the key's Name and its first label the same resource
			// text.
			_auto.Name = ((IImmediateActionSoftKeyInfo)_auto).LabelText1 = ResourceCatalog.SoftpanelResources.Auto;
			_auto.BranchContext = ReturnToPrevious;
			_auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(GsmParameterNames.BtsClassAuto);

			_singleCarrier.Name = ((IImmediateActionSoftKeyInfo)_singleCarrier).LabelText1 = EnumUtils.GetGuiName(GsmBtsClass.Class3);
			((IImmediateActionSoftKeyInfo)_singleCarrier).LabelText2 = String.Format("({0})", EnumUtils.GetScpiName(GsmBtsClass.Class3));
			((IImmediateActionSoftKeyInfo)_singleCarrier).ButtonStyle = ImmediateActionStyle.NotLinked;
			_singleCarrier.ButtonData = GsmBtsClass.Class3;
			_singleCarrier.BranchContext = ReturnToPrevious;

			_multiCarrier.Name = ((IImmediateActionSoftKeyInfo)_multiCarrier).LabelText1 = EnumUtils.GetGuiName(GsmBtsClass.Class4);
			((IImmediateActionSoftKeyInfo)_multiCarrier).LabelText2 = String.Format("({0})", EnumUtils.GetScpiName(GsmBtsClass.Class4));
			((IImmediateActionSoftKeyInfo)_multiCarrier).ButtonStyle = ImmediateActionStyle.NotLinked;
			_multiCarrier.ButtonData = GsmBtsClass.Class4;
			_multiCarrier.BranchContext = ReturnToPrevious;

			// add the keys to the panel (Class 1 & 2 are not added)
			this.Add(_auto);
			this.Add(_singleCarrier);
			this.Add(_multiCarrier);
			this.Title = this.Name = ResourceCatalog.SoftpanelResources.BTSClass;
		}

		#region Public properties

		/// <summary>
		/// Returns the _auto softkeyinfo object
		/// </summary>
		public IAutoSoftKeyInfo Auto
		{
			get { return _auto; }
		}

		/// <summary>
		/// Returns the _singleCarrier softkeyinfo object
		/// </summary>
		public IOneOfNSelectionSoftKeyInfo SingleCarrier
		{
			get { return _singleCarrier; }
		}

		/// <summary>
		/// Returns the _multiCarrier softkeyinfo object
		/// </summary>
		public IOneOfNSelectionSoftKeyInfo MultiCarrierCarrier
		{
			get { return _multiCarrier; }
		}

		#endregion
	}
}
