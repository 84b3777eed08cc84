/*
 * Defines small edit panels that each pair one value parameter with a boolean made by
 * CreateCoupleParameter and passed with it to SetCoupling. Most panels add an active-function key
 * for the value plus a couple key, and make the value key the default active function. The OS and
 * Format panels instead add one-of-N keys. Each ShadowProperties returns the two key names, and
 * each OnActiveContext runs the base handler before moving focus to a key when IsReturning is set.
 * Several constructors require at least two entries in args and pick titles or help ids by whether
 * args[1] is an _LtePUSCH. The Format panel prunes its choices from the selected component
 * carrier's data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.Lte;
using Agilent.SA.Measurements.Lte;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Presentation;
using Agilent.SA.AppCommon;
using Agilent.SA;
using Agilent.SA.EngPlatform;
using Agilent.SA.Presentation.Common;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Common;

using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	#region UlRbStartCouplePanel

	/// <summary>
	/// Serves both the RB-start and first-RB cases, choosing title and help ids from the second
	/// constructor argument.
	/// </summary>
	class UlRbStartCouplePanel : EditMappingBase
	{
		/// <summary>
		/// This field is kept so OnActiveContext can focus it by its Key instead of by a string
		/// literal.
		/// </summary>
		IIntParameter _rbStartParam;
		IBooleanParameter _rbStartCoupleParam;

        public UlRbStartCouplePanel(IDataDictionary data, object[] args)
            : base(data, args) 
        {
			string title;
			int rbStartActiveHelpCid;
			int rbStartCoupleHelpCid;
			// args must hold at least two entries; with one or none the constructor throws
			// ArgumentException, and a null args throws on the Length access.
			if (args.Length > 1)
			{
				// An _LtePUSCH in args[1] gives the RbStart title with help ids 929225/929226. Any
				// other object, or null, gives the FirstRb title with 929313/929314.
				if (args[1] is _LtePUSCH)
				{
					title = LteResources.RbStart;
					rbStartActiveHelpCid = 929225;
					rbStartCoupleHelpCid = 929226;
				}
				else
				{
					title = LteResources.FirstRb;
					rbStartActiveHelpCid = 929313;
					rbStartCoupleHelpCid = 929314;
				}
			}
			else
			{
				throw new ArgumentException();
			}

			// The parameter key stays "RBStart" whichever title was chosen, so ShadowProperties
			// does not need to change between the two cases.
			_rbStartParam = CreateRbParameter("RBStart", title);
			_rbStartCoupleParam = CreateCoupleParameter("RBStartCouple");
			SetCoupling(_rbStartCoupleParam, new IParameter[] { _rbStartParam });
			// The returned key is kept so it can become the default active function after the
			// couple key is added.
			var rbStartKey = AddActiveFunctionSoftKey(title, _rbStartParam, rbStartActiveHelpCid);
			AddCoupleSoftKey(_rbStartCoupleParam, rbStartCoupleHelpCid);
			DefaultActiveFunction = rbStartKey;

			Title = title;
			HelpContext = 940876;
		}

		#region EditMappingBase Members

		protected override string[] ShadowProperties
		{
			get { return new string[] { "RBStart", "RBStartCouple" }; }
		}

		/// <summary>
		/// The base handler runs first. Only when the panel is being returned to does the focus
		/// move back to the RBStart parameter.
		/// </summary>
		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, _rbStartParam.Key);
			}
		}

		#endregion
	}

	#endregion

	#region UlRbEndCouplePanel

	/// <summary>
	/// Unlike the RB-start panel, this panel does not inspect args and always uses the same help
	/// ids.
	/// </summary>
	class UlRbEndCouplePanel : EditMappingBase
	{
		IIntParameter _rbEndParam;
		IBooleanParameter _rbEndCoupleParam;

		public UlRbEndCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			_rbEndParam = CreateRbParameter("RBEnd", LteResources.RbEnd);
			_rbEndCoupleParam = CreateCoupleParameter("RBEndCouple");
			SetCoupling(_rbEndCoupleParam, new IParameter[] { _rbEndParam });
			var activeFunctionSoftKeyInfo = AddActiveFunctionSoftKey(LteResources.RbEnd, _rbEndParam,
				929227);
			AddCoupleSoftKey(_rbEndCoupleParam, 929228);
			DefaultActiveFunction = activeFunctionSoftKeyInfo;

			HelpContext = 940877;
			Title = LteResources.RbEnd;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "RBEnd", "RBEndCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				// The literal "RBEnd" must match the key passed to CreateRbParameter in the
				// constructor.
				MeasViewContainer.SetFocus(Context, "RBEnd");
			}
		}
	}

	#endregion

	#region UlDmrsGroupCouplePanel

	class UlDmrsGroupCouplePanel : EditMappingBase
	{
		IIntParameter _dmrsGroupParam;
		IBooleanParameter _dmrsGroupCoupleParam;

		public UlDmrsGroupCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			_dmrsGroupParam = CreateIntParameter("DmrsGroup", LteResources.DmrsGroup);
			_dmrsGroupCoupleParam = CreateCoupleParameter("DmrsGroupCouple");
			// The parameters and their coupling already exist before the args check below, which
			// can still throw ArgumentException.
			SetCoupling(_dmrsGroupCoupleParam, new IParameter[] { _dmrsGroupParam });
			int dmrsActiveHelpCid;
			int dmrsCoupleHelpCid;
			// This follows the same rule as the RB-start panel: fewer than two args throws, and an
			// _LtePUSCH in args[1] selects 929229/929230 instead of 929317/929318.
			if (args.Length > 1)
			{
				if (args[1] is _LtePUSCH)
				{
					dmrsActiveHelpCid = 929229;
					dmrsCoupleHelpCid = 929230;
				}
				else
				{
					dmrsActiveHelpCid = 929317;
					dmrsCoupleHelpCid = 929318;
				}
			}
			else
			{
				throw new ArgumentException();
			}
			var activeFunctionSoftKeyInfo = AddActiveFunctionSoftKey(LteResources.DmrsGroup, _dmrsGroupParam,
				dmrsActiveHelpCid);
			AddCoupleSoftKey(_dmrsGroupCoupleParam, dmrsCoupleHelpCid);
			DefaultActiveFunction = activeFunctionSoftKeyInfo;

			// The panel's help id is the same as the active key's help id, so it also depends on
			// args[1].
			HelpContext = dmrsActiveHelpCid;
			Title = LteResources.DmrsGroup;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "DmrsGroup", "DmrsGroupCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "DmrsGroup");
			}
		}
	}
	#endregion

	#region UlDmrsSeqCouplePanel

	class UlDmrsSeqCouplePanel : EditMappingBase
	{
		IIntParameter _dmrsSeqParam;
		IBooleanParameter _dmrsSeqCoupleParam;

		public UlDmrsSeqCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			_dmrsSeqParam = CreateIntParameter("DmrsSeq", LteResources.DmrsSeq);
			_dmrsSeqCoupleParam = CreateCoupleParameter("DmrsSeqCouple");
			SetCoupling(_dmrsSeqCoupleParam, new IParameter[] { _dmrsSeqParam });
			// The DmrsSeq panel takes no input from args; its help ids are fixed.
			var activeFunctionSoftKeyInfo = AddActiveFunctionSoftKey(LteResources.DmrsSeq, _dmrsSeqParam,
				929231);
			AddCoupleSoftKey(_dmrsSeqCoupleParam, 929235);
			DefaultActiveFunction = activeFunctionSoftKeyInfo;

			HelpContext = 940881;
			Title = LteResources.DmrsSeq;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "DmrsSeq", "DmrsSeqCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "DmrsSeq");
			}
		}
	}
	#endregion

	#region UlDmrsCyclicShiftCouplePanel

	class UlDmrsCyclicShiftCouplePanel : EditMappingBase
	{
		IIntParameter _dmrsCyclicShiftParam;
		IBooleanParameter _dmrsCyclicShiftCoupleParam;

		public UlDmrsCyclicShiftCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			_dmrsCyclicShiftParam = CreateIntParameter("DmrsCyclicShift", LteResources.DmrsCyclicShift);
			_dmrsCyclicShiftCoupleParam = CreateCoupleParameter("DmrsCyclicShiftCouple");
			SetCoupling(_dmrsCyclicShiftCoupleParam, new IParameter[] { _dmrsCyclicShiftParam });
			// The key label comes from DmrsCyclicShiftKeyLabel, while the parameter and the panel
			// title use DmrsCyclicShift.
			var cyclicShiftKey = AddActiveFunctionSoftKey(LteResources.DmrsCyclicShiftKeyLabel, _dmrsCyclicShiftParam,
				929289);
			AddCoupleSoftKey(_dmrsCyclicShiftCoupleParam, 929290);
			DefaultActiveFunction = cyclicShiftKey;

			HelpContext = 940882;
			Title = LteResources.DmrsCyclicShift;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "DmrsCyclicShift", "DmrsCyclicShiftCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "DmrsCyclicShift");
			}
		}
	}
	#endregion

	#region UlDmrsPowerBoostCouplePanel

	class UlDmrsPowerBoostCouplePanel : EditMappingBase
	{
		IRelativeAmplitudeParameter _dmrsPowerBoostParam;
		IBooleanParameter _dmrsPowerBoostCoupleParam;

		public UlDmrsPowerBoostCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			_dmrsPowerBoostParam = CreatePowerBoostParameter("DmrsPowerBoost", LteResources.DmrsPower);
			_dmrsPowerBoostCoupleParam = CreateCoupleParameter("DmrsPowerBoostCouple");
			SetCoupling(_dmrsPowerBoostCoupleParam, new IParameter[] { _dmrsPowerBoostParam });
			int dmrsActiveHelpCid;
			int dmrsCoupleHelpCid;
			// The length test reads the base ConstructorArgs cast to object[], while the type test
			// below reads args directly. If there are fewer than two entries, ArgumentException is
			// thrown after the coupling has been set.
			if (((object[])ConstructorArgs).Length > 1)
			{
				if (args[1] is _LtePUSCH)
				{
					dmrsActiveHelpCid = 930775;
					dmrsCoupleHelpCid = 930776;
				}
				else
				{
					dmrsActiveHelpCid = 930787;
					dmrsCoupleHelpCid = 930788;
				}
			}
			else
			{
				throw new ArgumentException();
			}

			var dmrsKey = AddActiveFunctionSoftKey(LteResources.DmrsPower, _dmrsPowerBoostParam,
				dmrsActiveHelpCid);
			AddCoupleSoftKey(_dmrsPowerBoostCoupleParam, dmrsCoupleHelpCid);
			DefaultActiveFunction = dmrsKey;

			// As in the DMRS group panel, the panel help id reuses the active key's id, either
			// 930775 or 930787.
			HelpContext = dmrsActiveHelpCid;
			Title = LteResources.DmrsPower;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "DmrsPowerBoost", "DmrsPowerBoostCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "DmrsPowerBoost");
			}
		}
	}
	#endregion

	#region UlN1CouplePanel

	class UlN1CouplePanel : EditMappingBase
	{
		IIntParameter _pucchN1Param;
		IBooleanParameter _pucchN1CoupleParam;

		public UlN1CouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The key "N1" must match ShadowProperties and the focus call in OnActiveContext.
			_pucchN1Param = CreateIntParameter("N1", LteResources.N1Pucch);
			_pucchN1CoupleParam = CreateCoupleParameter("N1Couple");
			SetCoupling(_pucchN1CoupleParam, new IParameter[] { _pucchN1Param });
			var activeFunctionSoftKeyInfo = AddActiveFunctionSoftKey(LteResources.N1Pucch, _pucchN1Param,
				940819);
			AddCoupleSoftKey(_pucchN1CoupleParam, 929247);
			DefaultActiveFunction = activeFunctionSoftKeyInfo;

			HelpContext = 940902;
			Title = LteResources.N1Pucch;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "N1", "N1Couple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "N1");
			}
		}
	}


	#endregion

	#region UlN3CouplePanel

	class UlN3CouplePanel : EditMappingBase
	{
		IIntParameter _pucchN3Param;
		IBooleanParameter _pucchN3CoupleParam;

		public UlN3CouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The key "N3" must match ShadowProperties and the focus call in OnActiveContext.
			_pucchN3Param = CreateIntParameter("N3", LteResources.N3Pucch);
			_pucchN3CoupleParam = CreateCoupleParameter("N3Couple");
			SetCoupling(_pucchN3CoupleParam, new IParameter[] { _pucchN3Param });
			IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo = AddActiveFunctionSoftKey(LteResources.N3Pucch, _pucchN3Param,
				55024);
			AddCoupleSoftKey(_pucchN3CoupleParam, 0);
			DefaultActiveFunction = activeFunctionSoftKeyInfo;

			HelpContext = 55023;
			Title = LteResources.N3Pucch;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "N3", "N3Couple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "N3");
			}
		}
	}


	#endregion

	#region UlCyclicShiftCouplePanel

	class UlCyclicShiftCouplePanel : EditMappingBase
	{
		IIntParameter _cyclicShiftParam;
		IBooleanParameter _cyclicShiftCoupleParam;

		public UlCyclicShiftCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The key "CyclicShift" must match ShadowProperties and the focus call in
			// OnActiveContext.
			_cyclicShiftParam = CreateIntParameter("CyclicShift", LteResources.CyclicShift);
			_cyclicShiftCoupleParam = CreateCoupleParameter("CyclicShiftCouple");
			SetCoupling(_cyclicShiftCoupleParam, new IParameter[] { _cyclicShiftParam });
			var cyclicShiftKey = AddActiveFunctionSoftKey(LteResources.CyclicShift, _cyclicShiftParam,
				930782);
			AddCoupleSoftKey(_cyclicShiftCoupleParam, 930783);
			DefaultActiveFunction = cyclicShiftKey;

			HelpContext = 940898;
			Title = LteResources.CyclicShift;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "CyclicShift", "CyclicShiftCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				MeasViewContainer.SetFocus(Context, "CyclicShift");
			}
		}
	}
	#endregion
	#region UlOSCouplePanel
	class UlOSCouplePanel : EditMappingBase
	{
		IBooleanParameter _osCoupleParam;
		/// <summary>
		/// The constructor replaces this initial value with the parameter returned by
		/// CreateEnumParameter.
		/// </summary>
		IEnumParameter _osParam = new EnumParameter<LteOsIndexType>();

		public UlOSCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			_osParam = CreateEnumParameter("OS", LteResources.Os, typeof (LteOsIndexType));
			_osCoupleParam = CreateCoupleParameter("OSCouple");
			SetCoupling(_osCoupleParam, new IParameter[] { _osParam });
			// Adds one-of-N keys for the OS enum, with three help ids given in order.
			AddOneOfNSoftKeys(_osParam,
				930784,
				930849,
				930786);
			AddCoupleSoftKey(_osCoupleParam, 929322);

			HelpContext = 929321;
			Title = LteResources.Os;
		}

		protected override string[] ShadowProperties
		{
			get { return new string[] { "OS", "OSCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				// On return, focus goes to the couple parameter's key, not to OS.
				MeasViewContainer.SetFocus(Context, _osCoupleParam.Key);
			}
		}
	}
	#endregion
	#region UlFormatCouplePanel
	class UlFormatCouplePanel : EditMappingBase
	{
		IBooleanParameter _formatCoupleParam;
		IEnumParameter _formatParam = new EnumParameter<LtePucchFormatType>();

		public UlFormatCouplePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// Reads the selected component carrier from the shared data dictionary by its fixed
			// key.
			_SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");

			// The carrier's integer value selects an entry of LteAdvParamSet; for example, a value
			// of 1 picks the second parameter-set name, whose dictionary is then looked up.
			_dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
			// This is the PUCCH format enum held by the selected carrier's dictionary. Its
			// members' Enabled flags decide which choices the panel keeps.
			var pucchFormatEnum = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUCCH_PucchFormat");
			
			_formatParam = CreateEnumParameter("Format", LteResources.Format, typeof (LtePucchFormatType));
			// The panel's choices are pruned to match the carrier: a member disabled there, looked
			// up by LteAFormatType, is removed from the panel's own LtePucchFormatType enum.
			if (!pucchFormatEnum.Members[LteAFormatType.OneCSR].Enabled)
			{
				_formatParam.Members.Remove(LtePucchFormatType.OneCSR);
			}
			if (!pucchFormatEnum.Members[LteAFormatType.Bundling].Enabled)
			{
				_formatParam.Members.Remove(LtePucchFormatType.Bundling);
			}
			_formatCoupleParam = CreateCoupleParameter("FormatCouple");
			SetCoupling(_formatCoupleParam, new IParameter[] { _formatParam });
			// Eleven help ids are passed to the one-of-N keys for the Format enum, after any
			// removals above.
			AddOneOfNSoftKeys(_formatParam,
				940889,
				940890,
				940891,
				940892,
				940892,
				940894,
				940895,
				940896,
				940897,
				55011,
				55012);
			AddCoupleSoftKey(_formatCoupleParam, 929330);

			HelpContext = 929323;
			Title = LteResources.Format;
		}
		
		protected override string[] ShadowProperties
		{
			get { return new string[] { "Format", "FormatCouple" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			base.OnActiveContext(sender, e);
			if (IsReturning)
			{
				// On return, focus goes to the couple parameter's key, not to Format.
				MeasViewContainer.SetFocus(Context, _formatCoupleParam.Key);
			}
		}
	}
	#endregion
}//namespace
