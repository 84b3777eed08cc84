using System;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Carries one paging request for a cdma2000 table: the page, scroll and line moves that the
    /// view settings keys send. The names each table reads stand for the keys' moves (Prev Page
    /// pages up, Scroll Up moves a line, First Page goes to the top).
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
            InitialPage = FirstPage,
            EndPage = LastPage,
            LargeUp = PrevPage,
            LargeDown = NextPage,
            SmallUp = ScrollUp,
            SmallDown = ScrollDown,
            LineUp = PrevPage,
            LineDown = NextPage,
            PageUp = ScrollUp,
            PageDown = ScrollDown,
            Top = FirstPage,
            Bottom = LastPage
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
