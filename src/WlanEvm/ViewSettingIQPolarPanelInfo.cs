/*
 * Builds a "View Settings" soft-key panel for the WLAN EVM measurement with five keys. One key
 * opens the I/Q polar type panel, and the other four bind to data-dictionary parameters for I/Q
 * points, points offset, rotation and full-vector mode. The constructor first fetches two enum
 * parameters, then creates each key, configures it and adds it to the panel. ConnectEvents hooks
 * the disabled-click handlers and the vector/constellation change event, then runs that change
 * handler once so the I/Q polar readback starts out correct. DisconnectEvents removes the same
 * three handlers.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Vsa.Display.ViewEngine;
using MeasurementPanelInfo = Agilent.SA.Measurements.Common.MeasurementPanelInfo;

namespace Agilent.SA.Measurements.WlanEvm
{
    public class ViewSettingIQPolarPanelInfo : SoftPanelInfo
    {
        #region Private Delegates
        private delegate void eventDelegate();
        #endregion
        #region Protected Member Variables

        protected IOneOfNBranchSoftKeyInfo m_IQPolarBtn;
        protected IActiveFunctionSoftKeyInfo m_IQPointsBtn;
        protected IActiveFunctionSoftKeyInfo m_IQPointsOffsetBtn;
        protected IActiveFunctionSoftKeyInfo m_IQRotationBtn;
        protected IRotarySoftKeyInfo m_FullVectorBtn;

        private IEnumParameter m_RadioStd;
        /// <summary>
        /// Enum parameter whose value picks the readback text on the I/Q polar key. It must be
        /// fetched before ConnectEvents subscribes to it.
        /// </summary>
        private IEnumParameter m_VecConstln;

        #endregion
        #region Construction/Initialization
        public ViewSettingIQPolarPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            this.Name = "ViewSettingIQPolarPanelInfo";
            this.Title = "View Settings";

            this.HelpContext = 46417;

            // The parameters fetched here are not used when the keys are built. m_VecConstln is
            // only needed once events are connected.
            InitDataObjects();

            InitializeSoftkeys();
        }
        
        private void InitializeSoftkeys()
        {
            // IQPolarBtn
            m_IQPolarBtn = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_IQPolarBtn);
            m_IQPolarBtn.Name = "IQPolarBtn";
            m_IQPolarBtn.ButtonStyle = OneOfNBranchStyle.Dynamic;
            m_IQPolarBtn.LabelText1 = "I/Q Polar";
            m_IQPolarBtn.LabelText2 = "Vect/Constln";

            m_IQPolarBtn.HelpContext = 46418;
            // The key starts with UserEnabled false while Enabled stays true. Presses in that
            // state are the ones IQPolarBtnDisabledClick answers with an advisory message.
            m_IQPolarBtn.UserEnabled = false;
            m_IQPolarBtn.Enabled = true;

            // A press opens IQPolarTypePanelInfo, the panel where the vector or constellation
            // choice is made.
            m_IQPolarBtn.BranchContext = (new SoftPanelActivationInfo(typeof(IQPolarTypePanelInfo)));

            this.Add(m_IQPolarBtn);
  
            // IQ Points button
            m_IQPointsBtn = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_IQPointsBtn);
            m_IQPointsBtn.ButtonStyle = ActiveFunctionStyle.Active;
            m_IQPointsBtn.Position = 1;
            m_IQPointsBtn.HelpContext = 46419;
            m_IQPointsBtn.LabelText1 = "I/Q Points";
            m_IQPointsBtn.Name = "m_IQPointsBtn";
            // Looked up by name through SafeGet, so the key edits the shared dictionary value
            // rather than holding its own copy.
            m_IQPointsBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.ViewIQPoints);

            m_IQPointsBtn.Enabled = true;
            m_IQPointsBtn.UserEnabled = true;
            m_IQPointsBtn.Visible = true;

            this.Add(m_IQPointsBtn);
            // IQPointsOffset button
            m_IQPointsOffsetBtn = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_IQPointsOffsetBtn);
            m_IQPointsOffsetBtn.ButtonStyle = ActiveFunctionStyle.EntryDialog;
            m_IQPointsOffsetBtn.Position = 2;

            m_IQPointsOffsetBtn.HelpContext = 46420;

            m_IQPointsOffsetBtn.LabelText1 = "I/Q Points";
            m_IQPointsOffsetBtn.LabelText2 = "Offset";

            m_IQPointsOffsetBtn.Name = "m_IQPointsOffsetBtn";
            m_IQPointsOffsetBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.ViewIQPointsOffset);

            m_IQPointsOffsetBtn.Enabled = true;
            m_IQPointsOffsetBtn.UserEnabled = true;
            m_IQPointsOffsetBtn.Visible = true;

            this.Add(m_IQPointsOffsetBtn);
            // IQ Rotation button
            m_IQRotationBtn = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_IQRotationBtn);
            // In Binary style the key carries two bindings: the rotation amount as a double and
            // its On/Off state as a boolean.
            m_IQRotationBtn.ButtonStyle = ActiveFunctionStyle.Binary;
            m_IQRotationBtn.Position = 3;

            m_IQRotationBtn.LabelText1 = "I/Q Rotation";

            m_IQRotationBtn.BinaryLeftText = "On";
            m_IQRotationBtn.BinaryRightText = "Off";
            m_IQRotationBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ViewIQRotation);
            m_IQRotationBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ViewIQRotationState);

            m_IQRotationBtn.Position = 3;

            m_IQRotationBtn.HelpContext = 46421;

            this.Add(m_IQRotationBtn);
            // FullVector button
            m_FullVectorBtn = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FullVectorBtn);
            m_FullVectorBtn.ButtonStyle = RotaryStyle.Supplemental;
            m_FullVectorBtn.Position = 4;

            m_FullVectorBtn.LabelText1 = "Full Vector";
            m_FullVectorBtn.SupplementalText = "(Background)";

            // Maps the key's On and Off choices to true and false in the bound full-vector boolean
            // parameter.
            m_FullVectorBtn.AddElement("On", true);
            m_FullVectorBtn.AddElement("Off", false);

            m_FullVectorBtn.Name = "m_FullVectorBtn";
            m_FullVectorBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ViewFullVector);

            m_FullVectorBtn.Enabled = true;
            // Like the I/Q polar key, this one starts with UserEnabled false, so presses go to
            // FullVectorBtnDisabledClick.
            m_FullVectorBtn.UserEnabled = false;
            m_FullVectorBtn.Visible = true;
            m_FullVectorBtn.HelpContext = 46422;

            this.Add(m_FullVectorBtn);
        }
        
        private void InitDataObjects()
        {
            // The radio standard is fetched by a literal dictionary key, not through NameStrings.
            m_RadioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_VecConstln = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.VecConstln);
        }

        #endregion
        #region Application/Measurment Accessors
        protected IApplication Application
        {
            get
            {
                // Resolved from the service provider on every read, so a switch of the current
                // application shows up at once.
                IApplicationContainer applicationContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();

                return applicationContainer.CurrentApplication as IApplication;
            }
        }

        protected MeasurementBase Measurement
        {
            get
            {
                // Returns null when there is no current application or when the current
                // measurement is not a MeasurementBase, because the "as" cast yields null.
                if (this.Application != null)
                {
                    return this.Application.CurrentMeasurement as MeasurementBase;
                }

                return null;
            }
        }
        #endregion

        #region Event Connection
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_IQPolarBtn.DisabledClick += new EventHandler(IQPolarBtnDisabledClick);
            m_FullVectorBtn.DisabledClick += new EventHandler(FullVectorBtnDisabledClick);
            this.m_VecConstln.AfterValueChanged += new EventHandler(VecConstln_ValueChanged);
            // Runs the handler once by hand, since subscribing alone would leave the readback
            // empty until the first change.
            VecConstln_ValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Unsubscribing with a new delegate instance works because delegates compare equal
            // when their target and method match.
            m_IQPolarBtn.DisabledClick -= new EventHandler(IQPolarBtnDisabledClick);
            m_FullVectorBtn.DisabledClick -= new EventHandler(FullVectorBtnDisabledClick);
            this.m_VecConstln.AfterValueChanged -= new EventHandler(VecConstln_ValueChanged);
        }
        #endregion

        #region Event Handlers
        private void VecConstln_ValueChanged(object sender, EventArgs e)
        {
            // The three values are compared in order. A value that matches none of them leaves
            // Readback1 as it was. For example, if Vect is chosen, the key shows "Vector".
            if (this.m_VecConstln.Value.Equals(VecConstlnEnum.All))
            {
                this.m_IQPolarBtn.Readback1 = "Vec&&Constln";
            }
            else if (this.m_VecConstln.Value.Equals(VecConstlnEnum.Vect))
            {
                this.m_IQPolarBtn.Readback1 = "Vector";
            }
            else if (this.m_VecConstln.Value.Equals(VecConstlnEnum.Constln))
            {
                this.m_IQPolarBtn.Readback1 = "Constellation";
            }
        }

        /// <summary>
        /// Display an advisory msg for disabled I/Q polar button.
        /// </summary>
        private void IQPolarBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();

            // If no message service is registered, the press is ignored without any message.
            if (ims != null)
            {
                ims.PostAdvisoryMsg("IQPolar is not available for current Radio Setting");
            }
        }

        /// <summary>
        /// Display an advisory msg for disabled full vector button.
        /// </summary>

        private void FullVectorBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();

            if (ims != null)
            {
                // The text comes from the full-vector parameter's own DisabledErrorMessage,
                // fetched again from the dictionary, so any message set on the parameter shows
                // through without changes here.
                ims.PostAdvisoryMsg(_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ViewFullVector).DisabledErrorMessage);
            }
        }
        #endregion

	}
}
