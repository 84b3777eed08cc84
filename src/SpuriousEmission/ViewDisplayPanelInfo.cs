/*
 * Extends the shared view/display soft panel with three one-of-N view keys: Graph + Metrics, Range
 * Table and, when the LicenseZeroSpanDelayComp feature is licensed, All Ranges. The keys are
 * grouped and bound to the ViewSelection enum parameter. InitializePanel creates and adds the
 * keys, and the constructor then groups them. ChangeActiveFunction is hooked to the parameter's
 * DataTouched and AfterValueChanged events and, through ConnectEvents and DisconnectEvents, to the
 * soft panel's ActiveContext event. It queues work that flags the measurement's results as ready
 * and, in Range Table view, points the active function at the selected range number.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
    {
        // The one-of-N keys
        private IOneOfNSelectionSoftKeyInfo _resultMetrics;
        private IOneOfNSelectionSoftKeyInfo _rangeTable;
        /// <summary>
        /// This key is created in InitializePanel even without the licence, but it is then left
        /// unconfigured and not added to the panel, while it stays in the one-of-N list.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _allRanges;

        #region Constructors


        public ViewDisplayPanelInfo(IDataDictionary dict, Object[] args) : base(dict, args)
        {
            // The list reads the key fields as they stand at this point, so it holds the keys only
            // if InitializePanel has already run and created them.
            OneOfNInfoList view = new OneOfNInfoList
            {
                _resultMetrics,
                _rangeTable,
                _allRanges,
            };
            // ViewSelectionDataObject is a property that performs a lookup, not a stored field, so
            // each use here and in the handler fetches the parameter from the data dictionary
            // again.
            view.BindParameter = ViewSelectionDataObject;
            OneOfNInfoListCollection.Add(view);

            // Now connect an event handler that tells us if any data in the data dictionary has been touched
            AddEventInfo(ViewSelectionDataObject, ChangeActiveFunction, "DataTouched", false);
            AddEventInfo(ViewSelectionDataObject, ChangeActiveFunction, "AfterValueChanged", false);
        }


        #endregion

        protected override void InitializePanel()
        {
            base.InitializePanel();
            _resultMetrics = SoftKeyInfoFactory.CreateInstance( _resultMetrics );
            _rangeTable = SoftKeyInfoFactory.CreateInstance(_rangeTable);
            _allRanges = SoftKeyInfoFactory.CreateInstance(_allRanges);

            // Graph and Metrics Key
            _resultMetrics.ButtonStyle = ImmediateActionStyle.Toggle;
            _resultMetrics.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GraphPlusMetrics);
            _resultMetrics.HelpContext = FrameworkHelp.IRASoftkeyViewGraphMetrics;
            _resultMetrics.ButtonData = ViewSelection.Results;
            _resultMetrics.Name = "_resultMetrics";
            Add(_resultMetrics);

            // Range Table Key
            _rangeTable.ButtonData = ViewSelection.RangeTable;
            _rangeTable.ButtonStyle = ImmediateActionStyle.Normal;
            _rangeTable.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RangeTable);
            _rangeTable.HelpContext = FrameworkHelp.IRASoftkeyViewGraphMetrics;
            _rangeTable.Name = "_rangeTable";
            Add(_rangeTable);

            if (LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
            {
                _allRanges.ButtonData = ViewSelection.AllRanges;
                _allRanges.ButtonStyle = ImmediateActionStyle.Normal;
                _allRanges.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AllRanges);
                _allRanges.HelpContext = FrameworkHelp.IRASoftkeyViewGraphMetrics;
                _allRanges.Name = "_allRanges";
                Add(_allRanges);
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            ((Agilent.SA.AppCommon.SoftPanel)SoftPanel).ActiveContext += ChangeActiveFunction;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            ((Agilent.SA.AppCommon.SoftPanel)SoftPanel).ActiveContext -= ChangeActiveFunction;
        }

        #region Private


        #region UI Actions
        // These methods correspond to delegates that are attached to
        // control events (like clicks)


        private void ChangeActiveFunction(object sender, EventArgs e)
        {
            // The work is wrapped in a delegate and queued through SafeBeginInvoke on the soft
            // panel control, so it runs later rather than inside the event that fired; _measView
            // is checked when the delegate runs.
            MethodInvoker del = delegate
            {
                if (_measView == null)
                {
                    return;
                }
                SpuriousEmissionMeasurement measurement = _measView.Measurement as SpuriousEmissionMeasurement;
                if (measurement != null)
                {
                    // A measurement of any other type is skipped, but the range-table step below
                    // still runs.
                    measurement.IsResultsReady = true;
                }
                if (ViewSelectionDataObject.Value.Equals(ViewSelection.RangeTable))
                {
                    // Only in Range Table view does the active function get the
                    // SelectedRangeNumber parameter; other views leave it unchanged.
                    _measView.ActiveFunction.SelectedObject = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
                } 
            };
            ControlsHelper.SafeBeginInvoke((Control)SoftPanel, del);
        }
        #endregion


        private IEnumParameter ViewSelectionDataObject
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ViewSelection);
            }
        }
        #endregion
      
    }
}
