using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// SpectralFlatnessBWPanelInfo class is provided for displaying the BW Softkey.
    /// It is inherited from SoftPanelInfo class.You can override the
    /// methods which provides the basic implementation
    /// </summary>
    internal class SpectralFlatnessBWPanelInfo : SoftPanelInfo
    {
        #region Member variables
        /// <summary>
        /// It is for key VSA_UI_8906_Digital_Bandwidth_2011090702241 
        /// for handling the event
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _DigitalIFBw;

        /// <summary>
        /// It is for key VSA_UI_8920_Filter_Type_2011090702257 
        /// for handling the event
        /// </summary>
        protected IBranchSoftKeyInfo _FilterType;
        /// <summary>
        /// Digital IF bandwidth is displayed as information only; UserEnabled is false on its key.
        /// </summary>
        private IFrequencyParameter m_infoBw;
        #endregion

        #region Constructors

        /// <summary> SpectralFlatnessBWPanelInfo.
        /// 
        /// SpectralFlatnessBWPanelInfo.
        /// 
        /// </summary>
        /// <param name="data"> Idata.
        /// 
        /// </param>
        public SpectralFlatnessBWPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Read before CreateKeys, which binds it to the digital IF bandwidth key.
            m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.InfoBw);
            this.Name = "BwPanel";
            this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Bw);
            this.HelpContext = _helpIdOtherOffset;
            ResourceManager res = new ResourceManager(typeof(SpectralFlatnessBWPanelInfo));
            this.CreateKeys(res);
            this.AddKeys(res);
            // Makes the read-only bandwidth key the panel's active function.
            ActiveFunction = _DigitalIFBw;
            // Refreshes the filter type readback on activation, catching changes made while the
            // page was hidden.
            this.ActiveContext += OnIfFilterShapeChanged;
        }
        #endregion

        #region Public Methods
        #endregion

        #region Protected Methods

        /// <summary>
        /// CreateKeys method is provided for creating or initializing the SpectralFlatness
        /// soft keys.  In this method, each Softkey should be created one by one.        
        /// </summary>
        /// <param name="res"> A resource manager for getting the text of button label.</param>
        /// 
        protected virtual void CreateKeys(ResourceManager res)
        {
            _DigitalIFBw = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_DigitalIFBw);
            _DigitalIFBw.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.DigitalIFBw);
            _DigitalIFBw.UserEnabled = false;
            // Positions 0 and 1 fix the layout: bandwidth first, filter type second.
            _DigitalIFBw.Position = 0;
            _DigitalIFBw.SelectedDataParameter = m_infoBw;
            _DigitalIFBw.HelpContext = _helpIdOtherOffset + 1;
            _DigitalIFBw.ButtonStyle = ActiveFunctionStyle.Normal;

            // 8920_Filter_Type_2011090702257
            _FilterType = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_FilterType);
            _FilterType.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FilterType);
            _FilterType.UserEnabled = true;
            _FilterType.Position = 1;
            _FilterType.HelpContext = _helpIdOtherOffset + 2;
            _FilterType.ButtonStyle = BranchStyle.Branch;
            // Opens IFFilterPanelInfo. This panel only shows the chosen filter type as
            // IndirectText.
            _FilterType.BranchContext = new SoftPanelActivationInfo(typeof(IFFilterPanelInfo));
        }

        /// <summary>
        /// AddKeys method is provided for registering the keys to the PanelInfo 
        /// object.  
        /// </summary>
        protected virtual void AddKeys(ResourceManager res)
        {
            if (_DigitalIFBw != null)
                this.Add(_DigitalIFBw);
            if (_FilterType != null)
                this.Add(_FilterType);
        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The FilterType parameter is assumed present; there is no null check in either
            // connect or disconnect.
            IEnumParameter filterTypePara = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FilterType);
            filterTypePara.AfterValueChanged += this.OnIfFilterShapeChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter filterTypePara = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FilterType);
            filterTypePara.AfterValueChanged -= this.OnIfFilterShapeChanged;
        }

        protected void OnIfFilterShapeChanged(object sender, EventArgs e)
        {
            // Parameter events may be raised off the UI thread. The update is marshalled to the
            // soft panel's thread before the key text changes.
            MethodInvoker vdUpdate = new MethodInvoker(() => { UpdateIFFilterShape(); });
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, vdUpdate);
        }

        /// <summary>
        /// update the filter shape and modifer shape softkey's readback name
        /// </summary>
        protected void UpdateIFFilterShape()
        {
            IEnumParameter filterTypePara = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FilterType);
            _FilterType.IndirectText = filterTypePara.FormattedValue;
        }
        #endregion

        #region Private Methods
        #endregion
    }
}
