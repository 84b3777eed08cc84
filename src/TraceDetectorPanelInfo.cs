/*
 * Extends the trace-type panel with a "Detector Type" key at Position 5. The key opens
 * DetectorPanelInfo, shows the current detector as its readback, and takes its selected flag from
 * "Detector Auto". While events are connected, changes to the "Detector" parameter refresh that
 * readback. BindHelpContext stores help ids for the detector panel and rewires the key's branch so
 * that OnDetectorPanelActive can hand those ids, and the parameter names, to the detector panel
 * when it is created.
 */
using System;
using System.Linq;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    public class TraceDetectorPanelInfo : TraceTypePanelInfo
    {
        /// <summary>
        /// The base constructor receives the same arguments and reads them by its own layout. Here
        /// only args[0] is checked again, and its handler runs after InitializePanel, so the
        /// handler sees the detector key.
        /// </summary>
        public TraceDetectorPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            InitializePanel();

            // The first argument, if it is an event handler, is invoked with this panel.
            if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
            {
                EventHandler eh = constructorArgs[0] as EventHandler;
                if (eh != null)
                {
                    eh(this, EventArgs.Empty);
                }
            }
        }

        public TraceDetectorPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        private void InitializePanel()
        {
            _detectorType = SoftKeyInfoFactory.CreateInstance(_detectorType) as IAutoOneOfNSoftKeyInfo;
            _detectorType.ButtonStyle = OneOfNBranchStyle.StandardLatched;
            _detectorType.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Detector);
            _detectorType.Name = "Detector Type";
            _detectorType.Readback1 = ResourceCatalog.SoftpanelResources.Normal;
            // Position 5 follows the four base keys at Positions 1–4.
            _detectorType.Position = 5;
            _detectorType.BranchContext = new SoftPanelActivationInfo(typeof(DetectorPanelInfo));

            _detectorType.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Detector Auto");

            base.Add(_detectorType);

            Title = ResourceCatalog.SoftpanelResources.TraceDetectorTitle;
        }

        /// <summary>
        /// ids[0] is the detector key's help id, and ids[1] onward go to the detector panel. Fewer
        /// than 6 ids are ignored entirely. For example, 7 ids set the key to ids[0] and store
        /// ids[1]–ids[6] as six panel ids.
        /// </summary>
        public void BindHelpContext(params int[] ids)
        {
            // from the second on, these are the ids for the panel
            if (ids != null && ids.Length > 5)
            {
                _detectorHelpId = new int[ids.Length - 1];
                for (int i = 0; i < ids.Length - 1; i++)
                {
                    _detectorHelpId[i] = ids[i + 1];
                }
                _detectorType.HelpContext = ids[0];
                // The handler is passed as the DetectorPanelInfo constructor argument, the same
                // way this class accepts one in args[0]. Without this branch,
                // OnDetectorPanelActive is never wired and the stored ids go unused.
                _detectorType.BranchContext = new SoftPanelActivationInfo(typeof(DetectorPanelInfo), new object[] { new EventHandler(OnDetectorPanelActive) });
            }
        }

        private void OnDetectorPanelActive(object sender, EventArgs e)
        {
            // A sender that is not a DetectorPanelInfo is ignored.
            DetectorPanelInfo info = sender as DetectorPanelInfo;
            if (info != null)
            {
                info.BindParameter("Detector", "Detector Auto");
                info.BindHelpContext(_detectorHelpId);
                // The detector panel uses the same help id as the key that opens it.
                info.HelpContext = _detectorType.HelpContext;
            }
        }

        /// <summary>
        /// After subscribing, the handler runs once so the readback reflects any detector change
        /// made while events were disconnected.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter detector = this._dataDictionary.SafeGet<IEnumParameter>("Detector");
            detector.AfterValueChanged += OnDetectorChanged;

            OnDetectorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the same handler that ConnectEvents added, so repeated connect and disconnect
        /// cycles do not stack subscriptions.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter detector = this._dataDictionary.SafeGet<IEnumParameter>("Detector");
            detector.AfterValueChanged -= OnDetectorChanged;
        }

        private void OnDetectorChanged(object sender, EventArgs e)
        {
            IEnumParameter detector = this._dataDictionary.SafeGet<IEnumParameter>("Detector");
            _detectorType.Readback1 = detector.FormattedValue;
        }

        public IAutoOneOfNSoftKeyInfo DetectorType
        {
            get { return _detectorType; }
        }

        private IAutoOneOfNSoftKeyInfo _detectorType;
        private int[] _detectorHelpId;
    }
}
