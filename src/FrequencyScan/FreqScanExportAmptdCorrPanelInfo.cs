/*
 * Builds a two-page soft panel for choosing one of eight amplitude corrections to export. The
 * first page holds six keys and the second holds two. The constructor creates every key through
 * the two initializer methods, with a page break between them. Only after both have run does it
 * group all eight keys into a single one-of-N list bound to the selected-correction enum
 * parameter, so a key on either page sets the same value. A click on any key returns to the
 * previous panel.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.FrameworkPresentationCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.MeasCore;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public class FreqScanExportAmptdCorrPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Keys for corrections 1 to 8. They stay null until InitializePanel1 and InitializePanel2
		/// run, which is why the selection list is built only after both calls.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo m_corr1;
		protected IOneOfNSelectionSoftKeyInfo m_corr2;
		protected IOneOfNSelectionSoftKeyInfo m_corr3;
		protected IOneOfNSelectionSoftKeyInfo m_corr4;
		protected IOneOfNSelectionSoftKeyInfo m_corr5;
		protected IOneOfNSelectionSoftKeyInfo m_corr6;
		protected IOneOfNSelectionSoftKeyInfo m_corr7;
		protected IOneOfNSelectionSoftKeyInfo m_corr8;

		public FreqScanExportAmptdCorrPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
            Name = "ExportAmptdCorrPanel";

		    Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AmptdCorr;

            HelpContext = (int)StartMeasurementResources.InternalHelpID.AmptdCorr;
            // The call order fixes the pages: keys added before AddPageBreak go on the first page
            // and keys added after it go on the second.
            InitializePanel1();
            AddPageBreak();
		    InitializePanel2();

			// The list takes all eight keys, including the two on the second page, so they act as
			// one exclusive group. Building it before the initializers would hand it null fields.
			Agilent.SA.Application.OneOfNInfoList selectionKeysInfoList = new OneOfNInfoList(m_corr1, m_corr2, m_corr3,m_corr4,m_corr5,m_corr6,m_corr7,m_corr8);
			// The group is bound to the enum parameter fetched through SafeGet. Each key's
			// ButtonData, Correction1 to Correction8, is the value that key stands for in that
			// group.
			selectionKeysInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanExportSelectedAmptdCorr);

            	// Add the OneOfNInfoList to the collection of OneOfNInfoLists for this panel
			OneOfNInfoListCollection.Add(selectionKeysInfoList);
		}

		/// <summary>
		/// Fills the first page with keys 1 to 6 at positions 0 to 5. Each label is the shared
		/// Correction resource plus a space and its number; for example, key 3 reads "Correction 3"
		/// and sits at position 2.
		/// </summary>
		private void InitializePanel1()
		{
		    m_corr1 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 1");
		    m_corr1.ButtonData = AmptdCorr.Correction1;
		    m_corr1.Position = 0;
		    m_corr1.Click += OnClick;

		    m_corr2 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 2");
		    m_corr2.ButtonData = AmptdCorr.Correction2;
		    m_corr2.Position = 1;
		    m_corr2.Click += OnClick;

		    m_corr3 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 3");
		    m_corr3.ButtonData = AmptdCorr.Correction3;
		    m_corr3.Position = 2;
		    m_corr3.Click += OnClick;

		    m_corr4 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 4");
		    m_corr4.ButtonData = AmptdCorr.Correction4;
		    m_corr4.Position = 3;
		    m_corr4.Click += OnClick;

		    m_corr5 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 5");
		    m_corr5.ButtonData = AmptdCorr.Correction5;
		    m_corr5.Position = 4;
		    m_corr5.Click += OnClick;

		    m_corr6 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 6");
		    m_corr6.ButtonData = AmptdCorr.Correction6;
		    m_corr6.Position = 5;
		    m_corr6.Click += OnClick;
		}

		/// <summary>
		/// Fills the page after the break. Positions restart at 0 here, so correction 7 takes the
		/// first slot and correction 8 the second.
		/// </summary>
		private void InitializePanel2()
		{
            m_corr7 =
                AddOneOfnSelectionKey(
                    Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
                    Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 7");
            m_corr7.ButtonData = AmptdCorr.Correction7;
            m_corr7.Position = 0;
            m_corr7.Click += OnClick;

		    m_corr8 =
		        AddOneOfnSelectionKey(
		            Agilent.SA.AppCommon.ImmediateActionStyle.OneShot,
		            Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Correction + " 8");
		    m_corr8.ButtonData = AmptdCorr.Correction8;
		    m_corr8.Position = 1;
		    m_corr8.Click += OnClick;
		}

		/// <summary>
		/// Shared by all eight keys. It calls the inherited Previous directly, unlike the
		/// measurement-result mode panels, which go through a SoftPanelContainer parent.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
		    Previous();
		}
	}
}
