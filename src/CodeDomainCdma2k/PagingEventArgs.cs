using System;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Carries one paging request for a cdma2000 table: the page, scroll and line moves that the
    /// view settings keys send.
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        public enum PagingType
        {
            PrevPage,
            NextPage,
            ScrollUp,
            ScrollDown,
            FirstPage,
            LastPage,
            InitialPage,
            EndPage,
            LargeUp,
            LargeDown,
            SmallUp,
            SmallDown,
            LineUp,
            LineDown,
            PageUp,
            PageDown,
            Top,
            Bottom
        }

        private PagingType m_pagingType;
        public PagingType PagingTypeValue
        {
            get { return m_pagingType; }
        }

        public PagingEventArgs(PagingType pagingType)
        {
            m_pagingType = pagingType;
        }
    }
}
