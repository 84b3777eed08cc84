/*
 * Defines a soft panel of four one-of-N keys that select the value of the Descramble parameter:
 * All, None, Preamble Only, and Preamble & Header Only. The constructor first creates the keys and
 * their selection list, then registers the list and the keys with the panel. Both steps are
 * virtual and take the constructor arguments, so a subclass can change either one. Each key
 * returns to the previous panel once it is pressed.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Commands;
using Agilent.SA.Application.Controls;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for DescramblePanelInfo.
	/// </summary>
	internal class DescramblePanelInfo : SoftPanelInfo
	{
		protected OneOfNInfoList selections;
		protected IOneOfNSelectionSoftKeyInfo _All = null;
		protected IOneOfNSelectionSoftKeyInfo _None = null;
		protected IOneOfNSelectionSoftKeyInfo _PreambleOnly = null;
		protected IOneOfNSelectionSoftKeyInfo _PreambleDataOnly = null;

		/// <summary>
		/// Forwards to the main constructor with an empty argument array.
		/// </summary>
		public DescramblePanelInfo(IDataDictionary data) : this(data, new object[]{})
		{
		}

		public DescramblePanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			Name = "Descramble";
			Title = "Descramble";
            this.HelpContext = 46373;

			CreateKeys(args);
			AddKeys(args);
		}
	
		protected virtual void CreateKeys(object[] args)
		{
			// The list is bound to the Descramble parameter; each key joins it through
			// selections.Add once that key is created below.
			selections = 
				new OneOfNInfoList(
				new IOneOfNSelectionInfo[] {_All, _None, _PreambleOnly, _PreambleDataOnly});
			selections.BindParameter = this._dataDictionary.SafeGet(NameStrings.Descramble);
			
			_All = SoftKeyInfoFactory.CreateInstance(_All);
			_All.LabelText1 = "All";
			_All.Position = 0;
		    _All.HelpContext = 46373;
			_All.ButtonStyle = ImmediateActionStyle.OneButton;
			// ButtonData holds the DescrType value this key stands for within the selection list.
			_All.ButtonData = DescrType.All;
			_All.BranchContext = SoftPanelInfo.ReturnToPrevious;
			selections.Add(_All);

			_None = SoftKeyInfoFactory.CreateInstance(_None);
			_None.LabelText1 = "None";
			_None.Position = 1;
		    _None.HelpContext = 46373;
			_None.ButtonStyle = ImmediateActionStyle.OneButton;
			_None.ButtonData = DescrType.None;
			_None.BranchContext = SoftPanelInfo.ReturnToPrevious;
			selections.Add(_None);

			_PreambleOnly = SoftKeyInfoFactory.CreateInstance(_PreambleOnly);
			_PreambleOnly.LabelText1 = "Preamble Only";
			_PreambleOnly.Position = 2;
		    _PreambleOnly.HelpContext = 46373;
			_PreambleOnly.ButtonStyle = ImmediateActionStyle.OneButton;
			_PreambleOnly.ButtonData = DescrType.PreambleOnly;
			_PreambleOnly.BranchContext = SoftPanelInfo.ReturnToPrevious;
			selections.Add(_PreambleOnly);

			_PreambleDataOnly = SoftKeyInfoFactory.CreateInstance(_PreambleDataOnly);
			_PreambleDataOnly.LabelText1 = "Preamble";
		    _PreambleDataOnly.LabelText2 = "&&Header Only";
			_PreambleDataOnly.Position = 3;
		    _PreambleDataOnly.HelpContext = 46373;
			_PreambleDataOnly.ButtonStyle = ImmediateActionStyle.TwoButton;
			_PreambleDataOnly.ButtonData = DescrType.PreDataOnly;
			_PreambleDataOnly.BranchContext = SoftPanelInfo.ReturnToPrevious;
			selections.Add(_PreambleDataOnly);
		}

		/// <summary>
		/// The list is registered before the keys are added. The null checks let a subclass
		/// CreateKeys leave any key uncreated without breaking this step.
		/// </summary>
		protected virtual void AddKeys(object[] args)
		{
			base.OneOfNInfoListCollection.Add(selections);

			if (_All != null) 
			{
				Add (_All);
			}
			
			if (_None != null) 
			{
				Add (_None);
			}

			if (_PreambleOnly != null) 
			{
				Add (_PreambleOnly);
			}
			
			if (_PreambleDataOnly != null) 
			{
				Add (_PreambleDataOnly);
			}
		}
	}
}
