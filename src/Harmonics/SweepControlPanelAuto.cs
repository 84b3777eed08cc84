/*
 * Builds the Sweep/Control soft panel for Harmonics. It always adds a dwell time key, and adds IF
 * dithering and image protection on/off keys only when the input reports support for them. The
 * constructor calls CreateKeys and then AddKeys. Both are virtual, so a subclass can change which
 * keys are built and which are added; any override runs before the subclass's own constructor
 * body. AddKeys adds only the keys that CreateKeys left non-null.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Harmonics
{
    class SweepControlPanelAuto : SoftPanelInfo
    {

        protected IActiveFunctionSoftKeyInfo _DwellTime;
        protected IRotarySoftKeyInfo m_ifDitheringBtn;
        protected IRotarySoftKeyInfo m_imageProtectionBtn;

        public SweepControlPanelAuto(IDataDictionary data)
            : this(data, new object[] { })
        {
        }
        /// <summary>
        /// args is passed unchanged to the base class and to both key hooks.
        /// </summary>
        public SweepControlPanelAuto(IDataDictionary data, object[] args)
            : base(data, args)
        {
            this.Name = "SweepControl";
            this.Title = "Sweep/Control";

            CreateKeys(args);
            AddKeys(args);
            HelpContext = 30632;
        }


        protected virtual void CreateKeys(object[] args)
        {

            //CREATE DWELL TIME KEY
            _DwellTime = SoftKeyInfoFactory.CreateInstance(_DwellTime);
            // Position 0. The optional keys below take positions 3 and 4.
            _DwellTime.LabelText1 = "Dwell Time";
            _DwellTime.HelpContext = 30633;
            _DwellTime.Position = 0;

            
            // If "DwellTime" or "DwellTimeAuto" is missing or has a different type, the as-cast
            // binds null instead of throwing.
            INumericParameter dwell = _dataDictionary["DwellTime"] as INumericParameter;
            _DwellTime.SelectedDataParameter = dwell;
            _DwellTime.SelectedBooleanParameter = _dataDictionary["DwellTimeAuto"] as IBooleanParameter;
            _DwellTime.BinaryLeftText = "Auto";
            _DwellTime.BinaryRightText = "Man";
            // In BinaryAuto style the numeric dwell time and the boolean auto flag share one key,
            // whose toggle is labelled Auto/Man.
            _DwellTime.ButtonStyle = ActiveFunctionStyle.BinaryAuto;

            base.ActiveFunction = _DwellTime;

            //Create If Dithering Key
            bool ifDitherSupported = Agilent.SA.Measurements.InputOutputUtility.IsIfDitheringSupported(_dataDictionary);
            // When support is absent the field stays null, and AddKeys skips it.
            if (ifDitherSupported)
            {
                m_ifDitheringBtn = SoftKeyInfoFactory.CreateInstance(m_ifDitheringBtn);
                m_ifDitheringBtn.Name = "m_ifDitheringBtn";

                m_ifDitheringBtn.ButtonStyle = RotaryStyle.OnOff;
                m_ifDitheringBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.IfDithering);
                m_ifDitheringBtn.HelpContext = 0;

                m_ifDitheringBtn.Position = 3;
                m_ifDitheringBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IF Dithering");

                // Created hidden, and nothing in this panel sets it visible again.
                m_ifDitheringBtn.Visible = false;

                //Add the On/Off elements to the IfDithering soft key.
                m_ifDitheringBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            }

            //Create Image Protection Key
            bool imgProtectionSupported = Agilent.SA.Measurements.InputOutputUtility.IsImageProtectionSupported(_dataDictionary);
            // Same pattern as IF dithering: built only when supported, bound to "Image
            // Protection", and hidden.
            if (imgProtectionSupported)
            {
                m_imageProtectionBtn = SoftKeyInfoFactory.CreateInstance(m_imageProtectionBtn);
                m_imageProtectionBtn.Name = "m_imageProtectionBtn";

                m_imageProtectionBtn.ButtonStyle = RotaryStyle.OnOff;
                m_imageProtectionBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ImageProtection);
                m_imageProtectionBtn.HelpContext = 0;

                m_imageProtectionBtn.Position = 4;
                m_imageProtectionBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Image Protection");

                m_imageProtectionBtn.Visible = false;

                //Add the On/Off elements to the ImageProtection soft key.
                m_imageProtectionBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            }
        }

        protected virtual void AddKeys(object[] args)
        {


            // Keys are added in creation order: dwell time, then IF dithering, then image
            // protection.
            if (_DwellTime != null)
            {
                Add(_DwellTime);
            }

            if (m_ifDitheringBtn != null)
            {
                Add(m_ifDitheringBtn);
            }

            if (m_imageProtectionBtn != null)
            {
                Add(m_imageProtectionBtn);
            }
        }
    }
}
