using System;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	/// <summary>
	/// Event data for a paging request on a metrics window.
	/// </summary>
	public class PagingEventArgs : System.EventArgs
	{
        /// <summary>
        /// Only PrevPage, NextPage, FirstPage and LastPage are page moves; ScrollUp and ScrollDown
        /// move within the table.
        /// </summary>
        public enum PagingType
        {
            PrevPage,
            NextPage,
            ScrollUp,
            ScrollDown,
            FirstPage,
            LastPage
        }

        private PagingType m_pagingType;
        /// <summary>
        /// Read-only, so a request cannot be changed after it is created.
        /// </summary>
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
