using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// SoftPanelInfo class
    /// </summary>
    internal class BasicEvmRefFilterSoftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Reference filter enum parameter data.
        /// </summary>
        private IEnumParameter refFilter;
    
        /// <summary>
        /// Softkeys
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_RaisedCosine;
        private IOneOfNSelectionSoftKeyInfo m_RootRaisedCosine;
        private IOneOfNSelectionSoftKeyInfo m_Gaussian;
        private IOneOfNSelectionSoftKeyInfo m_Rectangular;
        private IOneOfNSelectionSoftKeyInfo m_HalfSine;

        /// <summary>
        /// New instance of <see cref="BasicEvmRefFilterSoftPanelInfo"/> class.
        /// </summary>
        /// <param name="_dataDictionary">The dictionary of the data parameter</param>
        public BasicEvmRefFilterSoftPanelInfo(IDataDictionary _dataDictionary) : base(_dataDictionary)
        {
            // The dictionary key must match the stored parameter name for the menu to reflect and
            // set it.
            refFilter = _dataDictionary.SafeGet<IEnumParameter>("Basic Evm Ref Filter");

            // Keys are created first because the OneOfN list copies the field references when it
            // is built.
            InitializeSoftkeys();

            //
            // Put the references to the keys into the OneOfNInfoList collection;
            // this allows SoftPanel to handle the OneOfN selection automatically
            //
            OneOfNInfoList OneOfNInfo1 = new OneOfNInfoList();
            // All five keys form one exclusive group, so choosing one deselects the others and
            // writes its ButtonData to the parameter.
            OneOfNInfo1.AddRange(new ISoftKeyInfo[] { m_RaisedCosine,
                                                        m_RootRaisedCosine,
                                                        m_Gaussian,
                                                        m_Rectangular,
                                                        m_HalfSine
                                                      });
            // Connect the parameter data object; panel will keep it up to date and in sync with the menu
            OneOfNInfo1.BindParameter = refFilter;

            this.OneOfNInfoListCollection.Add(OneOfNInfo1);
        }

        /// <summary>
        /// The Add order here fixes the key order on the menu, from Raised Cosine down to Half
        /// Sine.
        /// </summary>
        private void InitializeSoftkeys()
        {
            m_RaisedCosine = SoftKeyInfoFactory.CreateInstance(m_RaisedCosine);
            m_RaisedCosine.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_RaisedCosine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RaisedCosine.LabelText1 = "Raised Cosine";
            m_RaisedCosine.ButtonData = ListSequencerBasicEvmRefFilter.RaisedCosine;
            m_RaisedCosine.KeyState = SoftKeyStates.Active;
            m_RaisedCosine.HelpContext = 0;
            
            // Add the items and commands into the list
            Add(m_RaisedCosine);

            m_RootRaisedCosine = SoftKeyInfoFactory.CreateInstance(m_RootRaisedCosine);
            // Two-line style, since "Root Raised Cosine" is split across two label lines.
            m_RootRaisedCosine.ButtonStyle = ImmediateActionStyle.TwoLineButton;
            m_RootRaisedCosine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RootRaisedCosine.LabelText1 = "Root Raised";
            m_RootRaisedCosine.LabelText2 = "Cosine";
            m_RootRaisedCosine.ButtonData = ListSequencerBasicEvmRefFilter.RootRaisedCosine;
            m_RootRaisedCosine.KeyState = SoftKeyStates.Active;
            m_RootRaisedCosine.HelpContext = 0;
                
            // Add the items and commands into the list
            Add(m_RootRaisedCosine);

            m_Gaussian = SoftKeyInfoFactory.CreateInstance(m_Gaussian);
            m_Gaussian.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_Gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Gaussian.LabelText1 = "Gaussian";
            m_Gaussian.ButtonData = ListSequencerBasicEvmRefFilter.Gaussian;
            m_Gaussian.KeyState = SoftKeyStates.Active;
            m_Gaussian.HelpContext = 0;
                
            // Add the items and commands into the list
            Add(m_Gaussian);

            m_Rectangular = SoftKeyInfoFactory.CreateInstance(m_Rectangular);
            m_Rectangular.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_Rectangular.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Rectangular.LabelText1 = "Rectangular";
            m_Rectangular.ButtonData = ListSequencerBasicEvmRefFilter.Rectangular;
            m_Rectangular.KeyState = SoftKeyStates.Active;
            m_Rectangular.HelpContext = 0;

            // Add the items and commands into the list
            Add(m_Rectangular);


            m_HalfSine = SoftKeyInfoFactory.CreateInstance(m_HalfSine);
            m_HalfSine.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_HalfSine.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_HalfSine.LabelText1 = "Half Sine";
            m_HalfSine.ButtonData = ListSequencerBasicEvmRefFilter.HalfSine;
            m_HalfSine.KeyState = SoftKeyStates.Active;
            m_HalfSine.HelpContext = 0;

            // Add the items and commands into the list
            Add(m_HalfSine);

            // Name and title of this soft panel
            Name = "Ref Filter";
            Title = "Ref Filter";
            // Help context 0 is used here and on every key, so no help topic is set apart for this
            // panel.
            HelpContext = 0;
        }
        
    }  // CLASS BasicEvmRefFilterSoftPanelInfo
} // Namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
