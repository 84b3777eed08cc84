/*
 * Builds a soft panel of four keys that choose which parts of a measurement result get exported: a
 * branch key that opens the header editor, and three On/Off rotary keys bound to boolean
 * parameters in the data dictionary. Both constructors run the same setup. Only the constructor
 * taking an argument array stores the view container, which the header branch hands to its
 * sub-panel. That container sits in a static field, so every instance shares it.
 */
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
	{
	/// ----------------------------------------------
	/// <summary>
	/// This Panel is the Meas Results Soft Panel, which selects the parts
	/// of the measurement result to export.
	/// </summary>
	public class DanExportMeasResultPanelInfo : SoftPanelInfo
		{
		protected IBranchSoftKeyInfo				m_editHeader;
		protected IRotarySoftKeyInfo				m_measSetup;
		protected IRotarySoftKeyInfo				m_distList;
		protected IRotarySoftKeyInfo				m_trace;

		/// <summary>
		/// Static, so one value is shared by all instances; the constructor without arguments
		/// leaves whatever an earlier instance stored here.
		/// </summary>
		static DanViewContainer						m_vc;

		/// ----------------------------------------------
		/// <summary>
		/// Constructor of DanExportMeasResultPanelInfo
		/// </summary>
		/// <returns>none</returns>
		public DanExportMeasResultPanelInfo(IDataDictionary data, object[] args)
			: base(data)
			{
			// args[0] must be a DanViewContainer, or the cast throws. It is stored before
			// InitializeParameters because the edit-header branch context captures m_vc when it is
			// built.
			m_vc = (DanViewContainer) args[0];
			InitializeParameters();
			}

		public DanExportMeasResultPanelInfo(IDataDictionary data) : base(data)
			{
			InitializeParameters();
			}


		void InitializeParameters()
			{
			ResourceManager rm = new ResourceManager(typeof(DanExportDataPanelInfo));
			Name = "DanExportMeasResultPanel";
			Title = SoftpanelResources.MeasResults;
			HelpContext = 47077;

			m_editHeader = AddBranchKey(BranchStyle.Normal, SoftpanelResources.EditHeader);
			m_editHeader.Position = 0;
			// This container reaches MeasResultEditHeaderPanelInfo, whose argument constructor
			// reads it back from args[0].
			m_editHeader.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultEditHeaderPanelInfo), m_vc);
			m_editHeader.HelpContext = 47078;

			m_measSetup = AddRotaryKey(RotaryStyle.Normal, SoftpanelResources.MeasSetup);
			// The element values true and false map On and Off onto the bound boolean parameter.
			m_measSetup.AddElement(SoftpanelResources.On, true);
			m_measSetup.AddElement(SoftpanelResources.Off, false);
			// The key's selection follows this boolean parameter; the next two keys use the same
			// pattern with their own parameters.
			m_measSetup.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultMeasSetupState);
			m_measSetup.HelpContext = 47084;
			m_measSetup.Position = 1;

			m_distList = AddRotaryKey(RotaryStyle.Transient, SoftpanelResources.DisturbanceList);
			m_distList.AddElement(SoftpanelResources.On, true);
			m_distList.AddElement(SoftpanelResources.Off, false);
			m_distList.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultDisturbanceListState);
			m_distList.HelpContext = 47085;
			m_distList.Position = 2;

			// A multiline key with "all traces" supplemental text; its On/Off state is bound like
			// the two keys above.
			m_trace = AddRotaryKey(RotaryStyle.Multiline, SoftpanelResources.Trace);
			m_trace.SupplementalText = SoftpanelResources.AllTracesInBracket;
			m_trace.AddElement(SoftpanelResources.On, true);
			m_trace.AddElement(SoftpanelResources.Off, false);
			m_trace.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultDisturbanceTraceState);
			m_trace.HelpContext = 47086;
			m_trace.Position = 3;
			}
		}
	}
