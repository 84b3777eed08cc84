/*
 * Builds the Sweep/Control soft panel from a sweep time key and a points key. An IF dithering key
 * and an image protection key are added only when InputOutputUtility reports support for them.
 * Each key carries an explicit Position (0, 1, 3 or 4), and AddKeys adds only the non-null keys,
 * without blanks. When stepped buckets mode is supported, the sweep time key is disabled with its
 * Auto/Man element hidden, and Points becomes the active function instead.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Toi
{
    class SweepControlPanelAuto : SoftPanelInfo
    {
        #region Initializers

        public SweepControlPanelAuto(IDataDictionary data) : this(data, new object[0])
        {

        }
        
        public SweepControlPanelAuto(IDataDictionary data, object[] args) : base(data,args)
        {
            Name = "SweepControl";
            Title = "Sweep/Control";

            CreateKeys(args);            
            AddKeys(args);

            HelpContext = ((int)Ids.SweepControlPanel);
        }
        
        #endregion


        #region KeyCreation

        protected IActiveFunctionSoftKeyInfo _SweepTime;
        protected IActiveFunctionSoftKeyInfo _SweepPoints;
        protected IRotarySoftKeyInfo _ifDitheringBtn;
        protected IRotarySoftKeyInfo _imageProtectionBtn;

        protected virtual void CreateKeys(object[] args)
        {
            _SweepTime = SoftKeyInfoFactory.CreateInstance(_SweepTime);
            _SweepTime.LabelText1 = "Sweep Time";
            _SweepTime.HelpContext = ((int)Ids.SweepTimeKey);
            _SweepTime.Position = 0;
            _SweepTime.SelectedDataParameter = _dataDictionary["Sweep Time"] as INumericParameter;
            _SweepTime.SelectedBooleanParameter = _dataDictionary["Sweep Time Auto"] as IBooleanParameter;
            _SweepTime.BinaryLeftText = "Auto";
            _SweepTime.BinaryRightText = "Man";
            _SweepTime.ButtonStyle = ActiveFunctionStyle.BinaryElement;
            // UserEnabled is set true here, while Enabled may be cleared just below, so the two
            // flags can end up different.
            _SweepTime.UserEnabled = true;

            // In stepped buckets mode the key stays on the panel but cannot be adjusted, and its
            // Auto/Man toggle is hidden.
            if (InputOutputUtility.IsSteppedBucketsModeSupported(_dataDictionary))
            {
                _SweepTime.Enabled = false;
                _SweepTime.BinaryVisible = false;
            }

            
            if (InputOutputUtility.IsIfDitheringSupported(_dataDictionary))
            {
                // This key is created only when IF dithering is supported. Otherwise the field
                // stays null and AddKeys adds nothing for it.
                _ifDitheringBtn = SoftKeyInfoFactory.CreateInstance(_ifDitheringBtn);
                _ifDitheringBtn.Name = "_ifDitheringBtn";
                _ifDitheringBtn.ButtonStyle = RotaryStyle.Automatic;
                _ifDitheringBtn.SetMultilineLabels(SoftpanelResources.IfDithering);
                _ifDitheringBtn.HelpContext = 0;
                _ifDitheringBtn.Position = 3;
				_ifDitheringBtn.SelectedBooleanParameter = _dataDictionary["IF Dithering"] as IBooleanParameter;
				// Adds the On and Off labels for the two states of the bound IF Dithering boolean.
				_ifDitheringBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            }

            if (InputOutputUtility.IsImageProtectionSupported(_dataDictionary))
            {
                _imageProtectionBtn = SoftKeyInfoFactory.CreateInstance(_imageProtectionBtn);
                _imageProtectionBtn.Name = "_imageProtectionBtn";
                _imageProtectionBtn.ButtonStyle = RotaryStyle.Automatic;
                _imageProtectionBtn.SetMultilineLabels(SoftpanelResources.ImageProtection);
                _imageProtectionBtn.HelpContext = 0;
                _imageProtectionBtn.Position = 4;
				_imageProtectionBtn.SelectedBooleanParameter = _dataDictionary["Image Protection"] as IBooleanParameter;
				// Uses the same On/Off labelling as the dithering key, here for the Image
				// Protection boolean.
				_imageProtectionBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            }

            // Points is created after the optional keys, but its Position of 1 places it second.
            _SweepPoints = SoftKeyInfoFactory.CreateInstance(_SweepPoints);
            _SweepPoints.LabelText1 = "Points";
            _SweepPoints.HelpContext = ((int)Ids.SweepPointsKey);
            _SweepPoints.Position = 1;
            _SweepPoints.SelectedDataParameter = _dataDictionary["Sweep Points"] as INumericParameter;
        }
        
        /// <summary>
        /// Unlike the Frequency and Meas Setup panels, this method skips null keys instead of
        /// adding blank keys in their place.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_SweepTime != null)
            {
                this.Add(_SweepTime);
            }


            if (_SweepPoints != null)
            {
                this.Add(_SweepPoints);
            }     

            if (_ifDitheringBtn != null)
            {
                this.Add(_ifDitheringBtn);
            }

            if (_imageProtectionBtn != null)
            {
                this.Add(_imageProtectionBtn);
            }

            // Make the active function in the period
            this.ActiveFunction = InputOutputUtility.IsSteppedBucketsModeSupported(_dataDictionary) ? _SweepPoints : _SweepTime;
        }
        #endregion
        #region EventHandlers

        #endregion
    }
}
