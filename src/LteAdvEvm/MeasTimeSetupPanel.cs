/*
 * Builds a soft panel of time-setup keys bound to the parameters of the selected component
 * carrier: result length, measurement offset and interval in slots and symbols, and analysis start
 * boundary. InitializePanel reads the carrier selector from the global data dictionary. It picks
 * that carrier's own dictionary from LteAdvParamSet by the selector's integer value and binds each
 * key to a named parameter in it. While events are connected, a carrier change repeats the lookup,
 * rebinds every key to the new carrier's parameters and renames the current page, so the keys and
 * _dataDictionaryCC follow the same carrier.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Exceptions;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Lte;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Time Setup SoftPanel for LTE Measurement
    /// </summary>
    internal class MeasTimeSetupPanel : VsaSoftPanelInfo
    {
        #region -- Data --
        // result length
        IActiveFunctionSoftKeyInfo _ResultLen;
        // data measurement offset slot
        IActiveFunctionSoftKeyInfo _MeasOffsetSlot;
        // data measurement offset symbol
        IActiveFunctionSoftKeyInfo _MeasOffsetSymbol;
        // data measurement interval slot
        IActiveFunctionSoftKeyInfo _MeasIntervalSlot;
        // data measurement interval symbol
        IActiveFunctionSoftKeyInfo _MeasIntervalSymbol;
        // analysis start boundary
        IOneOfNMenuSoftKeyInfo _AnalysisStartBoundary;
        /// <summary>
        /// Global carrier selector; its integer value indexes LteAdvParamSet to choose the carrier
        /// dictionary.
        /// </summary>
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Parameter dictionary of the selected carrier; every key on this panel reads its
        /// parameter from here, and it is replaced when the selector changes.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;
        #endregion

        #region -- Implementation --

        protected ResourceManager ResourceMgr
        {
            get
            {
                // A new ResourceManager is built on each access, over the assembly that holds
                // LteResources.
                return new ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", (typeof(LteResources)).Assembly);
            }
        }
        #region -- Construction --
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasTimeSetupPanel"/> class.
        /// </summary>
        /// <param name="data">Global data dictionary.</param>
        public MeasTimeSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        #endregion

        #region -- Panel operations --

        /// <summary>
        /// Panel initialization
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The carrier's enum value is cast to int and used as an index, so a value of 1
            // selects LteAdvParamSet[1]; SelectedCC_ValueChanged repeats this same lookup.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            this.HelpContext = 929141;

            // The title is prefixed with the carrier value's text, so the panel name shows which
            // carrier the keys edit; SelectedCC_ValueChanged rebuilds the same string for the
            // current page.
            this.Title = _SelectedCC.Value.ToString() + " "  + LteResources.MeasTimeSetupPanel_Title;

            #region -- Result Length --
            _ResultLen.ButtonStyle = ActiveFunctionStyle.Setting;
            _ResultLen.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEResLen");
            _ResultLen.HelpContext = 929142;
            this.Add(_ResultLen);
            // The blank key leaves an empty slot after Result Length, so the four offset and
            // interval keys follow a gap.
            this.AddBlankKey();
            #endregion

            #region -- Data measurement offset slot --
            // The offset and interval keys use IntegerSetting for whole slot and symbol counts,
            // while Result Length uses the plain Setting style.
            _MeasOffsetSlot.ButtonStyle = ActiveFunctionStyle.IntegerSetting;
            _MeasOffsetSlot.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot");
            _MeasOffsetSlot.HelpContext = 929143;

            this.Add(_MeasOffsetSlot);
            #endregion

            #region -- Data measurement offset symbol --
            _MeasOffsetSymbol.ButtonStyle = ActiveFunctionStyle.IntegerSetting;
            _MeasOffsetSymbol.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym");
            _MeasOffsetSymbol.HelpContext = 929144;
            this.Add(_MeasOffsetSymbol);
            #endregion

            #region -- Data measurement interval slot --
            _MeasIntervalSlot.ButtonStyle = ActiveFunctionStyle.IntegerSetting;
            _MeasIntervalSlot.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasIntSlot");
            _MeasIntervalSlot.HelpContext = 929145;
            this.Add(_MeasIntervalSlot);
            #endregion

            #region -- Data measurement interval symbol --
            _MeasIntervalSymbol.ButtonStyle = ActiveFunctionStyle.IntegerSetting;
            _MeasIntervalSymbol.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasIntSym");
            _MeasIntervalSymbol.HelpContext = 929146;
            this.Add(_MeasIntervalSymbol);
            #endregion

            #region -- analysis start boundary --
            _AnalysisStartBoundary.ButtonStyle = OneOfNBranchStyle.Setting;
            // The as cast gives null rather than throwing when the entry is not an IEnumParameter.
            _AnalysisStartBoundary.Param = _dataDictionaryCC["DemodLTEAnalysisBoundary"] as IEnumParameter;
            // Pressing the key branches to a OneOfNMenuPanelInfo built for this same key, which
            // lists the members added below.
            _AnalysisStartBoundary.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), _AnalysisStartBoundary);
            // Labels, values and help contexts are parallel arrays matched by index, so the second
            // label, HalfFrame, pairs with LteAnalysisBound.HalfFrame and the second help context.
            AddOneOfNMembers(typeof(LteAnalysisBound), new string[] { LteResources.Frame, LteResources.HalfFrame, LteResources.Subframe, LteResources.Slot },
                new object[] { LteAnalysisBound.Frame, LteAnalysisBound.HalfFrame, LteAnalysisBound.Subframe, LteAnalysisBound.Slot },
                new int[] { 929148, 929149, 929150,
                929151 }, _AnalysisStartBoundary);

            _AnalysisStartBoundary.HelpContext = 929147;
            this.Add(_AnalysisStartBoundary);
            #endregion

        }

        #endregion

        protected override void ConnectEvents()
        {
            // Allow the base class objects to connect to events.
            base.ConnectEvents();

            // The handler is attached to the global selector rather than to a carrier parameter,
            // so it stays valid across carrier changes.
            _SelectedCC.AfterValueChanged += new EventHandler(this.SelectedCC_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            // Allow the base class objects to disconnect the events.
            base.DisconnectEvents();

            // Removing with a new delegate works because C# delegates compare equal when their
            // target and method match.
            _SelectedCC.AfterValueChanged -= new EventHandler(this.SelectedCC_ValueChanged);
        }

        #region Event handlers

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The new value is read from the sender, which is the selector subscribed in
            // ConnectEvents.
            int selectedCC = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[selectedCC]);
            // Keys are rebound before ApplyProperties, so the refreshed display shows the new
            // carrier's values.
            UpdatePanelContextParams();
            // Only the current page's PageInfo title is changed here; the Title set in
            // InitializePanel is not reassigned.
            SoftPanelInfo.PageInfo pageinfo = this.PageInfoList(this.CurrentPage);
            pageinfo.Title = _SelectedCC.Value.ToString() + " "  + LteResources.MeasTimeSetupPanel_Title;
            ApplyProperties();

        }

        #endregion

        #region Utility functions

        /// <summary>
        /// Repeats the parameter bindings of InitializePanel against the current _dataDictionaryCC;
        /// the names must stay in step with those, or a key would follow a different parameter
        /// after a carrier change.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            _ResultLen.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEResLen");

            _MeasOffsetSlot.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot");

            _MeasOffsetSymbol.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym");

            _MeasIntervalSlot.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasIntSlot");

            _MeasIntervalSymbol.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMeasIntSym");

            _AnalysisStartBoundary.Param = _dataDictionaryCC["DemodLTEAnalysisBoundary"] as IEnumParameter;
        }
        #endregion
        #endregion
    }
}
