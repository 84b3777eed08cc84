/*
 * Shows a two-key panel for choosing a -3 dB or -6 dB filter bandwidth for the ACP measurement.
 * The constructor groups both keys into a one-of-N list bound to the AcpFilterBandwidth parameter,
 * so exactly one key is highlighted. Pressing either key returns to the previous panel. While
 * connected, the panel listens for changes of the measurement method and enables both keys only
 * for the Rms and RmsPower methods, disabling them for the other methods it lists.
 */
namespace Agilent.SA.Measurements.Acpr
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using static Agilent.SA.MAC.AclrEnum;
    using Agilent.SA.Utils;
    using System;
    using System.Windows.Forms;

    internal class FilterBwPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _minus3dB;
        private IOneOfNSelectionSoftKeyInfo _minus6dB;

        public FilterBwPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();

            // 1. There are two keys on the panel, add them to oneOfN info list.
            // 2. One of the two will be highlighted at a time.
            OneOfNInfoList inList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _minus3dB, _minus6dB });
            
            // If the dictionary holds no IEnumParameter under this name, the list is still
            // registered but has no bound parameter.
            IEnumParameter param = _dataDictionary["AcpFilterBandwidth"] as IEnumParameter;

            if (param != null)
            {
                inList.BindParameter = param;
            }

            // Registering the list with the panel is what ties the two keys to each other and to
            // the bound parameter.
            OneOfNInfoListCollection.Add(inList);
        }

        private void InitializePanel()
        {
            // The keys are created before any property is set; the fields are null until here.
            _minus3dB  = SoftKeyInfoFactory.CreateInstance(_minus3dB);
            _minus6dB  = SoftKeyInfoFactory.CreateInstance(_minus6dB);

            // Pairs this key with FilterBW.ThreeDB within the one-of-N list; the other key carries
            // SixDB.
            _minus3dB.ButtonData = FilterBW.ThreeDB;
            _minus3dB.ButtonStyle = ImmediateActionStyle.WhiteOnBlack;
            // Selecting a bandwidth leaves this panel and goes back to the one that opened it.
            _minus3dB.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _minus3dB.Enabled = true;
            _minus3dB.HelpContext = 7013;
            _minus3dB.KeyState = SoftKeyStates.Inactive;
            _minus3dB.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ThreeDB);
            _minus3dB.Name = "_minus3dB";
            _minus3dB.Position = 0;
            // Only the -3 dB key carries supplemental text.
            _minus3dB.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.NormalBraces);
            _minus3dB.UserEnabled = true;
            _minus3dB.Visible = true;
        
            _minus6dB.ButtonData = FilterBW.SixDB;
            _minus6dB.ButtonStyle = ImmediateActionStyle.WhiteOnBlack;
            _minus6dB.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _minus6dB.Enabled = true;
            _minus6dB.HelpContext = 7013;
            _minus6dB.KeyState = SoftKeyStates.Inactive;
            _minus6dB.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SixDB);
            _minus6dB.Name = "_minus6dB";
            _minus6dB.Position = 1;
            _minus6dB.UserEnabled = true;
            _minus6dB.Visible = true;

            Add(_minus3dB);
            Add(_minus6dB);

            Name = "FilterBwPanel";
            Title = ResourceCatalog.SoftpanelResources.FilterBandwidthTitle;
            HelpContext = 7013;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged += new EventHandler(OnMeasurementMethodChanged);
            }

            // Runs once with null args so the enabled state matches the current method as soon as
            // the panel connects.
            OnMeasurementMethodChanged(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged -= new EventHandler(OnMeasurementMethodChanged);
            }
        }

        /// <summary>
        /// Method values without a case leave both keys' enabled state as it was; the event args
        /// are never read, so the direct call with null works.
        /// </summary>
        private void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl,
              new System.Windows.Forms.MethodInvoker(() =>
              {
                  IEnumParameter param = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
                  if (param != null)
                  {
                      MeasurementMethod method = (MeasurementMethod)param.Value;
                      switch (method)
                      {
                          case MeasurementMethod.Rms:
                          case MeasurementMethod.RmsPower:
                              _minus3dB.Enabled = true;
                              _minus6dB.Enabled = true;
                              break;

                          // Does not apply to FftTrace, Swept, and RbwIntegrationTrace
                          case MeasurementMethod.Swept:
                          case MeasurementMethod.FftTrace:
                          case MeasurementMethod.RbwIntegrationTrace:
                              _minus3dB.Enabled = false;
                              _minus6dB.Enabled = false;
                              break;
                      }
                  }
              }));
        }
    }
}
