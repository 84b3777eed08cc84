using System;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Carries one paging request for the W-CDMA demod bits table: the page, scroll, first and
    /// last moves that the view settings keys send. Each key's name stands for the move the
    /// table makes for it (Prev Page pages up, Scroll Up moves a line, First goes home).
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        public enum PagingType
        {
            LineUp,
            LineDown,
            PageUp,
            PageDown,
            Home,
            End,
            Prev = LineUp,
            Next = LineDown,
            ScrollUp = PageUp,
            ScrollDown = PageDown,
            First = Home,
            Last = End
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
