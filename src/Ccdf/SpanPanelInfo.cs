/*
 * Builds a one-key X-scale soft panel. Its active-function key edits the x-axis scale-per-division
 * parameter from the data dictionary and becomes the active function each time the panel becomes
 * the active context. The same key is exposed read-only through XScalePerDiv.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.Ccdf
{
   public class SpanPanelInfo : SoftPanelInfo
    {
       #region Class Variables
       IActiveFunctionSoftKeyInfo m_xScalePerDivButton;
       #endregion

      #region Constructors
      public SpanPanelInfo(IDataDictionary data)
      : base(data)
      {
         AddKeys();

         // When switching to span, make the active button to be xScalePerDiv, 
         this.ActiveContext = delegate(object sender, EventArgs e)
         {
            this.ActiveFunction = m_xScalePerDivButton;
         };
      }
      #endregion

      #region Other methods
      private void AddKeys()
      {

         Title = SoftpanelResources.XScale;
         Name = "_span";
         HelpContext = 7519;
        

         #region X Scale
         m_xScalePerDivButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_xScalePerDivButton);
         m_xScalePerDivButton.Name = "m_xScalePerDivButton";
         m_xScalePerDivButton.ButtonStyle = ActiveFunctionStyle.Top;
         m_xScalePerDivButton.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
         m_xScalePerDivButton.Position = 1;
         // The direct cast to IDoubleParameter throws if the stored entry is of another type.
         m_xScalePerDivButton.SelectedDataParameter = (IParameter)(IDoubleParameter)_dataDictionary[NameStrings.XScalePerDiv];
         m_xScalePerDivButton.HelpContext = 7501;
         this.Add(m_xScalePerDivButton);
         #endregion

      }

      #endregion

      #region Public Properties
      /// <summary>
      /// Returns the key created in AddKeys, so it is set once the constructor has run.
      /// </summary>
      public IActiveFunctionSoftKeyInfo XScalePerDiv
      {
         get { return m_xScalePerDivButton; }
      }
      #endregion

   } // class
} // namespace
