/*
 * Builds the normalize soft panel for video measurements, with keys for normalize on/off, store
 * reference, show reference trace, reference level and reference position, plus a hidden
 * open/short calibration branch. Read-only properties expose each key so other code can bind or
 * wire it. The constructor keeps the data dictionary and reads an optional video standard name
 * from args[0]. It then creates the keys, calls the virtual BindParameters hook, and finally
 * assigns help ids chosen by that standard. The reference level key is the active function.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Localization;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ComplexSpectrum;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.MAC.ApplicationFramework.Datadictionary;
using Agilent.SA.PhysicsInterfaces;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.Applications.DialogEditor.SoftPanel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	/// <summary>
	/// Provides soft keys for the NormalizeSoftPanel for the combined SoftPanel created by the Spectrum Analyzer.
	/// </summary>
    public class VideoNormalizePanelInfo : SoftPanelInfo
    {
        #region Private Members
        protected IDataDictionary m_data;
        /// <summary>
        /// Stays null unless args[0] is a string; a non-string first argument also gives null
        /// because of the as cast.
        /// </summary>
        private string m_videoStd = null;
        protected IRotarySoftKeyInfo m_normState;
        protected IImmediateActionSoftKeyInfo m_storeRef;
        protected IRotarySoftKeyInfo m_showRefTrace;
        protected IActiveFunctionSoftKeyInfo m_normRLvl;
        protected IActiveFunctionSoftKeyInfo m_refPos;
        /// <summary>
        /// The only key that AddHelpMapID gives no help id.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo m_openShortCal;

        System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoNormalizePanelInfo"/> class.
        /// </summary>
        /// <param name="data">DataUnitStore associated with the measurement.</param>
        /// <param name="args">Constructor arguments; the first may name the video standard.</param>
        public VideoNormalizePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            // Any of these failing leaves m_videoStd null, which selects the default help ids.
            if ((args != null) && (args.Length > 0) && (args[0] != null))
            {
                m_videoStd = args[0] as string;
            }

            // Keys must exist before BindParameters and AddHelpMapID, since both work on them.
            InitializeComponent();
            BindParameters();
            AddHelpMapID();
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            m_normState = SoftKeyInfoFactory.CreateInstance(m_normState);
            m_storeRef = SoftKeyInfoFactory.CreateInstance(m_storeRef);
            m_showRefTrace = SoftKeyInfoFactory.CreateInstance(m_showRefTrace);
            m_normRLvl = SoftKeyInfoFactory.CreateInstance(m_normRLvl);
            m_refPos = SoftKeyInfoFactory.CreateInstance(m_refPos);
            m_openShortCal = SoftKeyInfoFactory.CreateInstance(m_openShortCal);

            // 
            // m_normState
            // 
            m_normState.ButtonStyle = RotaryStyle.NoElements;
            m_normState.SetMultilineLabels(SoftpanelResources.Normalize);
            m_normState.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_normState.Position = 0;

            // 
            // m_storeRef
            // 
            m_storeRef.ButtonStyle = ImmediateActionStyle.Momentary;
            m_storeRef.SetMultilineLabels(SoftpanelResources.StoreRef);
            m_storeRef.Position = 1;
            // 
            // m_showRefTrace
            // 
            m_showRefTrace.ButtonStyle = RotaryStyle.TwoElementsDtoA;
            m_showRefTrace.SetMultilineLabels(SoftpanelResources.ShowRefTrace);
            m_showRefTrace.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_showRefTrace.Position = 2;
            // 
            // m_normRLvl
            // 
            m_normRLvl.ButtonStyle = ActiveFunctionStyle.NoSupplementalText;
            m_normRLvl.SetMultilineLabels(SoftpanelResources.NormalRefLevel);
            m_normRLvl.Position = 3;
            
            m_refPos.ButtonStyle = ActiveFunctionStyle.NoSupplementalText;
            m_refPos.SetMultilineLabels(SoftpanelResources.NormalRefPosition);
            m_refPos.Position = 4;

            m_openShortCal.ButtonStyle = OneOfNBranchStyle.None;
            m_openShortCal.SetMultilineLabels(SoftpanelResources.OpenShortCal);
            m_openShortCal.Visible = false;
            m_openShortCal.Position = 5;

            // 
            // VideoNormalizePanelInfo
            // 
            Add(m_refPos);
            Add(m_normRLvl);
            Add(m_showRefTrace);
            Add(m_storeRef);
            Add(m_normState);
            Add(m_openShortCal);

            ActiveFunction = m_normRLvl;
            Name = "NormalizePanel";
            Title = SoftpanelResources.NormalizeTitle;
            if (m_normRLvl != null)
            {
                ActiveFunction = m_normRLvl;
            }
        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region protected methods
        /// <summary>
        /// Empty hook called after the keys are created, so an override can bind their parameters.
        /// </summary>
        protected virtual void BindParameters() 
        {
        }
        #endregion //protected methods

        #region private methods
        private void AddHelpMapID()
        {
            // A null or unrecognized standard falls to default, which shares the DVB-T/H branch.
            // For example, "ISDB" gives ids 40433 to 40438, while null gives 31701 to 31706.
            switch (m_videoStd)
            {
                case "DVB-T/H":
                default:
                    HelpContext = 31701;
                    m_normState.HelpContext = 31702;
                    m_storeRef.HelpContext = 31703;
                    m_showRefTrace.HelpContext = 31704;
                    m_normRLvl.HelpContext = 31705;
                    m_refPos.HelpContext = 31706;
                    break;

                case "DVB-T2":
                    HelpContext = 41558;
                    m_normState.HelpContext = 41559;
                    m_storeRef.HelpContext = 41560;
                    m_showRefTrace.HelpContext = 41561;
                    m_normRLvl.HelpContext = 41562;
                    m_refPos.HelpContext = 41563;
                    break;

                case "ISDB":
                    HelpContext = 40433; //ComplexSpec_Video_Normalize
                    m_normState.HelpContext = 40434; //ComplexSpec_Video_NormState
                    m_storeRef.HelpContext = 40435; //ComplexSpec_Video_StoreRef
                    m_showRefTrace.HelpContext = 40436; //ComplexSpec_Video_ShowRefTrace
                    m_normRLvl.HelpContext = 40437; //ComplexSpec_Video_NormRefLevel
                    m_refPos.HelpContext = 40438; //ComplexSpec_Video_RefPos
                    break;
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Each getter returns the key instance created in InitializeComponent, so changes made
        /// through it affect this panel directly.
        /// </summary>
        public IRotarySoftKeyInfo NormState
        {
            get { return m_normState; }
        }

        public IImmediateActionSoftKeyInfo StoreRef
        {
            get { return m_storeRef; }
        }

        public IRotarySoftKeyInfo ShowRefTrace
        {
            get { return m_showRefTrace; }
        }
    
        public IActiveFunctionSoftKeyInfo RefLevel
        {
            get { return m_normRLvl; }
        }

        public IActiveFunctionSoftKeyInfo RefPos
        {
            get { return m_refPos; }
        }

        public IOneOfNBranchSoftKeyInfo OpenShortCalBtn
        {
            get { return m_openShortCal; }
        }

        #endregion
    }
}
