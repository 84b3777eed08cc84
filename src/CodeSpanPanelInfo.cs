using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.SAApp.Presentation;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{	
	/// <summary>
	/// Panel with start and stop code number keys and an optional On/Off expand key.
	/// </summary>
	public class CodeSpanPanelInfo : SoftPanelInfo
	{	
		protected IActiveFunctionSoftKeyInfo m_keyStartCodeNumber;
		protected IActiveFunctionSoftKeyInfo m_keyStopCodeNumber;
		protected IRotarySoftKeyInfo m_keyExpand;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeSpanPanelInfo"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="helpids">helpids for panel, startCodNumber key, stopCodeNumber key, expand key</param>
        /// <param name="startCodeNumberName">Name of the start code number.</param>
        /// <param name="stopCodeNumberName">Name of the stop code number.</param>
        /// <param name="expandName">Name of the expand.</param>
        public CodeSpanPanelInfo(IDataDictionary data, int[] helpids, string startCodeNumberName, 
            string stopCodeNumberName, string expandName): base(data, data, helpids, startCodeNumberName, stopCodeNumberName, expandName)
		{
            // Keys must exist before BindData and SetHelpIds, which set properties on them.
            AddKeys();
	        BindData(startCodeNumberName, stopCodeNumberName, expandName);
            SetHelpIds(helpids);
		}

		/// <summary>
		/// Constructor without expand data
		/// </summary>
        /// <param name="data">The data.</param>
        /// <param name="helpids">helpids for panel, startCodNumber key, stopCodeNumber key</param>
		/// <param name="startCodeNumberName">Name of the start code number.</param>
		/// <param name="stopCodeNumberName">Name of the stop code number.</param>
        public CodeSpanPanelInfo(IDataDictionary data, int[] helpids, string startCodeNumberName, 
            string stopCodeNumberName): base(data, data, helpids, startCodeNumberName, stopCodeNumberName)
		{		    
	        AddKeys();
            BindData(startCodeNumberName, stopCodeNumberName);
            SetHelpIds(helpids);
		}

        private void SetHelpIds(int[] helpids)
        {
            if (helpids != null)
            {
                // Fewer than three ids leaves all help contexts unset; exactly three sets panel,
                // start and stop.
                if (helpids.Length >= 3)
                {
                    this.HelpContext = helpids[0];
                    m_keyStartCodeNumber.HelpContext = helpids[1];
                    m_keyStopCodeNumber.HelpContext = helpids[2];
                }

                // A fourth id is for the expand key; arrays longer than four set only the first
                // three.
                if (helpids.Length == 4)
                {
                    m_keyExpand.HelpContext = helpids[3];
                }
            }
        }

        //Common part of both constructors
        private void BindData(string startCodeNumberName, string stopCodeNumberName, string expandName = null)
        {
            // The casts throw if a name is missing or has another type, so names must refer to int
            // parameters.
            m_keyStartCodeNumber.SelectedDataParameter = (IIntParameter)_dataDictionary[startCodeNumberName];
            m_keyStopCodeNumber.SelectedDataParameter = (IIntParameter)_dataDictionary[stopCodeNumberName];

            if (expandName != null)
            {
                IBooleanParameter expand = (IBooleanParameter)_dataDictionary[expandName];
                m_keyExpand.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_keyExpand.SelectedBooleanParameter = expand;
            }
            else
            {
                // Without expand data the expand key is still created but hidden, so m_keyExpand
                // is never null.
                m_keyExpand.Visible = false;
            }
        }

        private void AddKeys()
        {                       
            // title
            this.Title = SoftpanelResources.CodeSpanTitle;
            this.Name = "_codespan";

            // start code-number hotkey
            m_keyStartCodeNumber = SoftKeyInfoFactory.CreateInstance(m_keyStartCodeNumber);
            m_keyStartCodeNumber.Name = "m_keyStartCodeNumber";
            m_keyStartCodeNumber.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_keyStartCodeNumber.SetMultilineLabels(SoftpanelResources.StartCodeNumber);
            this.Add(m_keyStartCodeNumber);

            // stop code-number hotkey
            m_keyStopCodeNumber = SoftKeyInfoFactory.CreateInstance(m_keyStopCodeNumber);
            m_keyStopCodeNumber.Name = "m_keyStopCodeNumber";
            m_keyStopCodeNumber.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_keyStopCodeNumber.SetMultilineLabels(SoftpanelResources.StopCodeNumber);
            this.Add(m_keyStopCodeNumber);

            //Expand Key
            AddExpandKey();
        }

	    protected virtual void AddExpandKey()
	    {
            // Virtual so subclasses can change the expand key; it must still assign m_keyExpand,
            // which BindData always uses.
            m_keyExpand = SoftKeyInfoFactory.CreateInstance(m_keyExpand);
	        m_keyExpand.Name = "m_keyExpand";
	        m_keyExpand.ButtonStyle = RotaryStyle.Vertical2Choice;
	        m_keyExpand.SetMultilineLabels(SoftpanelResources.Expand);
	        Add(m_keyExpand);
	    }
	}
}
