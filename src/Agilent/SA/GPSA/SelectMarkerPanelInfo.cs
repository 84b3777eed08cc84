/*
 * Builds a softkey menu of twelve marker keys that picks a marker number, and a subclass that
 * reuses the same keys to pick the reference marker of the selected marker. The keys form a
 * one-of-N list bound to SelectMarker in the base class and to the selected marker's RefMarker
 * entry in RefMarkerPanelInfo. Keys past SelectMarker's MaxValue are hidden once at construction.
 * On a SelectMarker change or an ActiveContext call, the highlight is recomputed and the active
 * function is pointed at the selected marker's X position, or cleared when that marker is Off or a
 * noise marker. Marker numbers are 1-based and the marker collections are indexed from 0.
 */
using System;
using System.Collections;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.RunTimeUtilCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.GPSA
{
    #region SelectMarkerPanelInfo Class
    internal class SelectMarkerPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Twelve marker keys; AddKeys sets each ButtonData to its marker number, 1 to 12.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_btn1;
        private IOneOfNSelectionSoftKeyInfo m_btn2;
        private IOneOfNSelectionSoftKeyInfo m_btn3;
        private IOneOfNSelectionSoftKeyInfo m_btn4;
        private IOneOfNSelectionSoftKeyInfo m_btn5;
        private IOneOfNSelectionSoftKeyInfo m_btn6;
        private IOneOfNSelectionSoftKeyInfo m_btn7;
        private IOneOfNSelectionSoftKeyInfo m_btn8;
        private IOneOfNSelectionSoftKeyInfo m_btn9;
        private IOneOfNSelectionSoftKeyInfo m_btn10;
        private IOneOfNSelectionSoftKeyInfo m_btn11;
        private IOneOfNSelectionSoftKeyInfo m_btn12;

        private MarkerGroup m_markerParam;
        private Hashtable _paramGroup;
        /// <summary>
        /// One-of-N list of all twelve keys, bound to SelectMarker here and rebound to a RefMarker
        /// entry by the subclass.
        /// </summary>
        private OneOfNInfoList _keyList;

        public SelectMarkerPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, data, theParamGroup)
        {
            _paramGroup = theParamGroup;
            m_markerParam = theParamGroup["MarkerGroup"] as MarkerGroup;

            // 
            // Add All Controls to panel
            // 
            AddKeys();

            // Bind and ImplementTiering both rely on _keyList, so they must follow AddKeys.
            Bind(m_markerParam.SelectMarker);
            ImplementTiering();
            // OnSelectMarkerValueChanged is virtual, so in RefMarkerPanelInfo this handler runs
            // the override.
            this.ActiveContext = new EventHandler((sender, e) =>
            {
                OnSelectMarkerValueChanged(sender, e);
                SetMarkerXActiveFunction();
            });
        }

        protected override void ConnectEvents()
        {
            if (m_markerParam != null)
            {
                m_markerParam.SelectMarker.AfterValueChanged += OnSelectMarkerValueChanged;
            }

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            if (m_markerParam != null)
            {
                m_markerParam.SelectMarker.AfterValueChanged -= OnSelectMarkerValueChanged;
            }

            base.DisconnectEvents();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.SelectMarkerTitle;

            this.m_btn1 = SoftKeyInfoFactory.CreateInstance(m_btn1);
            this.m_btn2 = SoftKeyInfoFactory.CreateInstance(m_btn2);
            this.m_btn3 = SoftKeyInfoFactory.CreateInstance(m_btn3);
            this.m_btn4 = SoftKeyInfoFactory.CreateInstance(m_btn4);
            this.m_btn5 = SoftKeyInfoFactory.CreateInstance(m_btn5);
            this.m_btn6 = SoftKeyInfoFactory.CreateInstance(m_btn6);
            this.m_btn7 = SoftKeyInfoFactory.CreateInstance(m_btn7);
            this.m_btn8 = SoftKeyInfoFactory.CreateInstance(m_btn8);
            this.m_btn9 = SoftKeyInfoFactory.CreateInstance(m_btn9);
            this.m_btn10 = SoftKeyInfoFactory.CreateInstance(m_btn10);
            this.m_btn11 = SoftKeyInfoFactory.CreateInstance(m_btn11);
            this.m_btn12 = SoftKeyInfoFactory.CreateInstance(m_btn12);

            _keyList = new OneOfNInfoList(new IOneOfNSelectionSoftKeyInfo[] {m_btn1, m_btn2, m_btn3, m_btn4,
                                                                                             m_btn5, m_btn6, m_btn7, m_btn8,
                                                                                             m_btn9, m_btn10, m_btn11, m_btn12});

            // The list is registered before its keys are configured and added to the panel.
            OneOfNInfoListCollection.Add(_keyList);
            HelpContext = 3153;

            // Starts at 1 so labels, ButtonData and names ("Marker1" to "Marker12") carry marker
            // numbers.
            int markerIndex = 1;
            foreach (IOneOfNSelectionSoftKeyInfo btn in _keyList)
            {
                btn.ButtonStyle = ImmediateActionStyle.ImmediateAction;
                btn.SetMultilineLabels(string.Format(SoftpanelResources.MarkerFormat, markerIndex));
                btn.ButtonData = markerIndex;
                btn.Name = "Marker" + markerIndex;
                btn.HelpContext = 3153;
                btn.BranchContext = ReturnToPrevious;
                Add(btn);
                markerIndex++;
            }
                
        }

        protected MarkerGroup MarkerParam
        {
            get { return m_markerParam; }
        }

        protected OneOfNInfoList KeyList
        {
            get { return _keyList; }
            
        }

        /// <summary>
        /// Does nothing while _keyList is still null.
        /// </summary>
        protected void Bind(IIntParameter param)
        {
            if (_keyList != null)
            {
                 _keyList.BindParameter = param;
            }
        }

        /// <summary> select marker commons implementation.
        /// </summary>
        private void ImplementTiering()
        {
            // Hides every key at a position at or above MaxValue: with MaxValue 8, positions 8 to
            // 11 (Marker9 to Marker12) are hidden, and with 12 or more none are.
            int maxMarNo = m_markerParam.SelectMarker.MaxValue;
            ISoftKeyInfo tempbutton;
            for (int i = maxMarNo; i < _keyList.Count;i++)
            {
                tempbutton = _keyList[i] as ISoftKeyInfo;
                tempbutton.Visible = false;
            }
        }
        protected void UpdateMarkerNumHL(int selectNum)
        {
            // The key whose ButtonData equals selectNum becomes Selected and every other Normal; a
            // value matching no key leaves all Normal.
            for (int i = 0; i < (int)(_keyList.Count);i++)
            {
                IOneOfNSelectionSoftKeyInfo button = _keyList[i] as IOneOfNSelectionSoftKeyInfo;
                button.KeyState = ((int)button.ButtonData == selectNum) ? SoftKeyStates.Selected : SoftKeyStates.Normal;
            }
        }

        protected virtual void OnSelectMarkerValueChanged(object sender, EventArgs e)
        {
            int selectNum = m_markerParam.SelectMarker.Value - 1;
            // Passes the 1-based value because ButtonData holds marker numbers, not indices.
            UpdateMarkerNumHL(m_markerParam.SelectMarker.Value);
            SetMarkerXActiveFunction();
        }

        public void SetMarkerXActiveFunction()
        {
            if (m_markerParam != null)
            {
                // The mode is read from the selected marker's 0-based entry; marker 1 reads
                // MarkerModes[0].
                MarkerMode selectMode = (MarkerMode)m_markerParam.MarkerModes[(m_markerParam.SelectMarker.Value - 1)].Value;
                // The display name is refreshed before the X-position parameter may be handed to
                // the active function.
                UpdateMarkerXDisplayName();

                IParameter activeParam;
                // Off and NoiseMarker leave the active function with no object; every other mode
                // exposes the selected marker's X position.
                if (selectMode == MarkerMode.Off || selectMode == MarkerMode.NoiseMarker)
                {
                    activeParam = null;
                }
                else
                {
                    activeParam = m_markerParam.MarkerXPos[m_markerParam.SelectMarker.Value - 1];
                }
                // Without an attached soft panel the active function is left unchanged.
                if (this.SoftPanel != null)
                {
                    SoftPanelContainer control = ((SoftPanel)this.SoftPanel).ParentControl as SoftPanelContainer;
                    control.ActiveFunction.SelectedObject = activeParam;
                }
            }
        }

        private void UpdateMarkerXDisplayName()
        {
            int selectNum = m_markerParam.SelectMarker.Value - 1;
            MarkerMode selectMode = (MarkerMode)m_markerParam.MarkerModes[selectNum].Value;

            if (selectMode == MarkerMode.Delta)
            {
                // In Delta mode the name gains a delta sign, for example "Marker 3 Δ" for the
                // third marker; other modes give "Marker 3".
                m_markerParam.MarkerXPos[selectNum].DisplayName = "Marker " + (selectNum + 1).ToString() + " Δ";
            }
            else
            {
                m_markerParam.MarkerXPos[selectNum].DisplayName = "Marker " + (selectNum + 1).ToString();
            }
        }
    }
    #endregion
    #region RefMarkerPanelInfo Class
    /// <summary>
    /// Same twelve keys, but the choice is written into the selected marker's RefMarker entry
    /// instead of SelectMarker.
    /// </summary>
    internal class RefMarkerPanelInfo : SelectMarkerPanelInfo
    {
        public RefMarkerPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, theParamGroup)
        {
            int selectMarkerNO = MarkerParam.SelectMarker.Value - 1;
            // Replaces the SelectMarker binding made by the base constructor.
            Bind(MarkerParam.RefMarker[selectMarkerNO]);

            this.HelpContext = 3160;
            DisableRefMarkerNumBtn();           
        }

        private void DisableRefMarkerNumBtn()
        { 
            int selMarkNum = MarkerParam.SelectMarker.Value;
            for (int i = 0; i < (int)(KeyList.Count); i++)
            {
                IOneOfNSelectionSoftKeyInfo button = KeyList[i] as IOneOfNSelectionSoftKeyInfo;
                // Only the key matching the selected marker is disabled; with marker 2 selected,
                // Marker2 is greyed and the other eleven stay enabled.
                button.Enabled = ((int)button.ButtonData != selMarkNum);
            }
        }

        protected override void OnSelectMarkerValueChanged(object sender, EventArgs e)
        {
            int selectMarkerNO = MarkerParam.SelectMarker.Value - 1;
            // Rebinding comes first so the disabling and highlight below work against the new
            // marker's entry.
            Bind(MarkerParam.RefMarker[selectMarkerNO]);
            DisableRefMarkerNumBtn();
            // The highlight follows the reference marker's value, not the selected marker number
            // as in the base class.
            UpdateMarkerNumHL(MarkerParam.RefMarker[selectMarkerNO].Value);

            SetMarkerXActiveFunction();
        }
    }
    #endregion
}
