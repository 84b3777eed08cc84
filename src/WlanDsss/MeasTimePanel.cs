/*
 * Builds the measurement time soft key panel for the DSSS measurement, opened from the meas time
 * branch key of MeasSetupPanel, which uses this panel's help id. InitializePanel binds five active
 * function keys to numeric parameters looked up by name in the shared data dictionary and adds
 * them in turn. The result length key also carries an auto boolean. Label text comes from the
 * resources of this namespace's MeasSetupPanel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
using System.Resources;
// for access to define strings
using Agilent.Sa.Vsa;
using Agilent.Sa.Vsa.Wlan;

namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// Measurement time soft panel for the DSSS measurement.
    /// </summary>
    internal class MeasTimePanel : VsaPanelBase
    {
        IActiveFunctionSoftKeyInfo _searchLen;
        IActiveFunctionSoftKeyInfo _resultLen, _maxResLen;
        IActiveFunctionSoftKeyInfo _measOffset, _measInt;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">the passed in data interface</param>
        public MeasTimePanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// init the panel contents
        /// </summary>
        protected override void InitializePanel()
        {
            // Base setup runs before this panel sets its own help id and keys.
            base.InitializePanel();

            // ResManager doesn't work unless we pass MeasSetupPanel
            System.Resources.ResourceManager ResManager = ResourceMgr; // temp for load speed test
            HelpContext = 44028;

            // search length
            _searchLen.ButtonStyle = ActiveFunctionStyle.Standard;
            // Each numeric key follows the same steps: style, parameter fetched from the
            // dictionary by name, help id, then Add.
            _searchLen.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.SearchLen] as INumericParameter;
            _searchLen.HelpContext = 44029;
            Add(_searchLen);

            // result length
            _resultLen.ButtonStyle = ActiveFunctionStyle.OffOnBinaryActiveFunction;
            // This key has two halves: ResultLenAuto drives the binary part, labelled from
            // resources, and ResultLen holds the numeric value.
            _resultLen.BinaryLeftText = ResString(ResManager, "_resultLen_LeftLabel");
            _resultLen.BinaryRightText = ResString(ResManager, "_resultLen_RightLabel");
            _resultLen.SelectedBooleanParameter =
                _dataDictionary[NameStringWlanDsss.ResultLenAuto] as IBooleanParameter;
            _resultLen.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.ResultLen] as INumericParameter;
            _resultLen.HelpContext = 44030;
            Add(_resultLen);

            // max result length
            _maxResLen.ButtonStyle =
                ActiveFunctionStyle.ValueOnlyActiveFunction;
            // MaxResultLen uses the value-only style, unlike the other keys on this panel.
            _maxResLen.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.MaxResultLen] as INumericParameter;
            _maxResLen.HelpContext = 44031;
            Add(_maxResLen);

            // meas offset
            _measOffset.ButtonStyle = ActiveFunctionStyle.Standard;
            _measOffset.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.MeasOffset] as INumericParameter;
            _measOffset.HelpContext = 44032;
            Add(_measOffset);

            // meas interval
            _measInt.ButtonStyle = ActiveFunctionStyle.Standard;
            _measInt.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.MeasInterval] as INumericParameter;
            _measInt.HelpContext = 44033;
            Add(_measInt);
        }

        /// <summary>
        /// 
        /// </summary>
        protected System.Resources.ResourceManager ResourceMgr
        {
            // A new ResourceManager is built on each read. Here typeof(MeasSetupPanel) resolves to
            // this namespace's class, not the one in the VSA common namespace.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
    }
}
