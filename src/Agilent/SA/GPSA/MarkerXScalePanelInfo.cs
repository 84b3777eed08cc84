/*
 * Offers the X-axis readout choices (Frequency, Period, Time, Inverse Time) and an Auto key for
 * the selected marker. The four choices form a OneOfNInfoList bound to the selected marker's
 * MarkerXReadOut entry. A SelectMarker change rebinds that list and highlights the key matching
 * the current readout. Auto sets the marker's MarkerXScaleAutoMan flag to true, and every key
 * returns to the previous panel after its click.
 */
using System;
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// MarkerXScalePanelInfo is a panel for selecting the X axis scale of the marker.
	/// </summary>
	internal class MarkerXScalePanelInfo : SoftPanelInfo
	{ 
		IOneOfNSelectionSoftKeyInfo   m_period; 
		IOneOfNSelectionSoftKeyInfo   m_time;     
		IOneOfNSelectionSoftKeyInfo   m_invTime;  
		IOneOfNSelectionSoftKeyInfo   m_freq;     
		IAutoSoftKeyInfo              m_auto;     

		/// <summary>
		/// Groups the four readout keys as one choice bound to a MarkerXReadOut entry.
		/// </summary>
		OneOfNInfoList _keyList;
		MarkerGroup m_markerParam;
        Hashtable _paramGroup;


        public MarkerXScalePanelInfo(IDataDictionary data, Hashtable theParamGroup) : base(data, new object[] { data, theParamGroup })
		{
            _paramGroup = theParamGroup;
            // Must resolve to a MarkerGroup, since AddKeys reads SelectMarker from it during
            // construction.
            m_markerParam = theParamGroup["MarkerGroup"] as MarkerGroup;

            AddKeys();
            // Rebinding runs first, so the highlight and Auto state read the marker selected when
            // the panel becomes active.
            ActiveContext = delegate(object sender, EventArgs e)
		    {
		        OnSelectMarkerValueChanged(sender, e);
                this.OnMarkerXScaleTypeAutoValueChanged(sender,e);
		    };
		}

        protected override void ConnectEvents()
        {
            // Only SelectMarker is watched; the Auto key's state is refreshed through
            // ActiveContext on activation.
            if (this.m_markerParam != null)
            {
                this.m_markerParam.SelectMarker.AfterValueChanged += new EventHandler(this.OnSelectMarkerValueChanged);
            }

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            if (this.m_markerParam != null)
            {
                // Removing a new EventHandler detaches the one added in ConnectEvents because
                // delegates compare by target and method.
                this.m_markerParam.SelectMarker.AfterValueChanged -= new EventHandler(this.OnSelectMarkerValueChanged);
            }
            base.DisconnectEvents();
        }

		private void AddKeys()
        {
            // Index of the marker selected at construction, so marker 1 gives 0; later selections
            // rebind through OnSelectMarkerValueChanged.
            int selectIndex = this.m_markerParam.SelectMarker.Value - 1;
            this.Title = SoftpanelResources.XAxisScaleTitle;
			m_auto   = (Agilent.SA.Application.IAutoSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_auto );
			m_period = (Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_period );
			m_freq   = (Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_freq );
			m_time   = (Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_time );
			m_invTime= (Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_invTime );
            this.HelpContext = 3161;
		
			// Auto 
			m_auto.HelpContext = 3066; 
			m_auto.Name        = "m_auto";
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)m_auto).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DataPushButton;
			m_auto.SetMultilineLabels(SoftpanelResources.Auto);
            // Changes only the auto flag of the marker selected at click time, then leaves the
            // panel.
            m_auto.Click = delegate(object sender, EventArgs e)
			{
                int currentIndex = m_markerParam.SelectMarker.Value - 1;
                m_markerParam.MarkerXScaleAutoMan[currentIndex].Value = true;
                this.Previous(); 
			};
			this.Add(m_auto);

			// Frequency
			m_freq.HelpContext  = 3162; 
			m_freq.Name         = "m_freq";
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)m_freq).ButtonStyle  = Agilent.SA.AppCommon.ImmediateActionStyle.DataPushButton;
			m_freq.SetMultilineLabels(SoftpanelResources.Frequency);
            // The click only navigates back; ButtonData below links this key to FREQUENCY within
            // the bound list.
            m_freq.Click = delegate(object sender, EventArgs e)
            {
                this.Previous();
            };

			((Agilent.SA.Application.IOneOfNSelectionInfo)m_freq).ButtonData = MarkerReadOutType.FREQUENCY;
			this.Add(m_freq);

			// Period
			m_period.HelpContext = 3163;
			m_period.Name        = "m_period";
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)m_period).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DataPushButton;
			m_period.SetMultilineLabels(SoftpanelResources.Period);
            m_period.Click = delegate(object sender, EventArgs e)
            {
                this.Previous();
            };
			((Agilent.SA.Application.IOneOfNSelectionInfo)m_period).ButtonData = MarkerReadOutType.PERIOD;
			this.Add(m_period);

			// Time
			m_time.HelpContext  = 3164; 
			m_time.Name         = "m_time";
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)m_time).ButtonStyle  = Agilent.SA.AppCommon.ImmediateActionStyle.DataPushButton;
			m_time.SetMultilineLabels(SoftpanelResources.Time);
            m_time.Click = delegate(object sender, EventArgs e)
            {
                this.Previous();
            };
			((Agilent.SA.Application.IOneOfNSelectionInfo)m_time).ButtonData = MarkerReadOutType.TIME;
			this.Add(m_time);
     
			// Inv-Time
			m_invTime.HelpContext = 3165;
			m_invTime.Name        = "m_invTime";
			((Agilent.SA.Application.IImmediateActionSoftKeyInfo)m_invTime).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DataPushButton;
			m_invTime.SetMultilineLabels(SoftpanelResources.InverseTime);
            m_invTime.Click = delegate(object sender, EventArgs e)
            {
                this.Previous();
            };
			((Agilent.SA.Application.IOneOfNSelectionInfo)m_invTime).ButtonData = MarkerReadOutType.INV_TIME;
			this.Add(m_invTime);

			// KeyList
			_keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_freq, m_period, m_time, m_invTime});
			this._keyList.BindParameter = m_markerParam.MarkerXReadOut[selectIndex];
			OneOfNInfoListCollection.Add(_keyList);
		}

        private void OnSelectMarkerValueChanged(object sender, EventArgs e)
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            this._keyList.BindParameter = m_markerParam.MarkerXReadOut[index];
            this.UpdateMarkerXScaleHL();
        }

		private void UpdateMarkerXScaleHL()
		{   
			ISoftKeyInfo keyInfo;
            int selectIndex = this.m_markerParam.SelectMarker.Value - 1;

            // Every key is reset to Normal first, so at most one stays InEffect after a marker
            // change.
            for (int index = 0; index < this._keyList.Count; index++)
			{
				keyInfo = this._keyList[index] as Agilent.SA.Application.ISoftKeyInfo;
				keyInfo.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;			
			}

            // A readout value outside these four cases leaves all keys Normal.
            switch ((MarkerReadOutType)this.m_markerParam.MarkerXReadOut[selectIndex].Value)
			{
                case MarkerReadOutType.FREQUENCY:
					// Frequency key
					keyInfo = this._keyList[0] as Agilent.SA.Application.ISoftKeyInfo;
					keyInfo.KeyState = Agilent.SA.AppCommon.SoftKeyStates.InEffect;	
					break;
                case MarkerReadOutType.PERIOD:
					// Period key
					keyInfo = this._keyList[1] as Agilent.SA.Application.ISoftKeyInfo;
					keyInfo.KeyState = Agilent.SA.AppCommon.SoftKeyStates.InEffect;	
					break;
                case MarkerReadOutType.TIME:
					// Time key
					keyInfo = this._keyList[2] as Agilent.SA.Application.ISoftKeyInfo;
					keyInfo.KeyState = Agilent.SA.AppCommon.SoftKeyStates.InEffect;	
					break;
                case MarkerReadOutType.INV_TIME:
					// Inverse Time key
					keyInfo = this._keyList[3] as Agilent.SA.Application.ISoftKeyInfo;
					keyInfo.KeyState = Agilent.SA.AppCommon.SoftKeyStates.InEffect;	
					break;
			}
		}
  
		private void OnMarkerXScaleTypeAutoValueChanged(object sender, EventArgs e)
		{
            int selectIndex = this.m_markerParam.SelectMarker.Value - 1;
		    // Reads the flag of the marker selected now, not the one selected when the panel was
		    // built.
		    this.m_auto.Auto = this.m_markerParam.MarkerXScaleAutoMan[selectIndex].Value;
		}   
	}
}
