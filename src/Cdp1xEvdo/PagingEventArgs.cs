/*
 * Immutable event data that carries one PagingType, set once in the constructor and read through
 * PagingTypeValue.
 */
using System;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class PagingEventArgs : EventArgs
    {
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
