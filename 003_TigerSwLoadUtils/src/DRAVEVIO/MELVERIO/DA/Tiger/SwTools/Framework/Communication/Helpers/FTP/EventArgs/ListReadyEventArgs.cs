/*
 * Carries a list of IListItem objects to event handlers; the constructor stores the given list
 * reference itself, so later changes to that list are seen by handlers.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    public class ListReadyEventArgs : System.EventArgs
    {
        private List<IListItem> _items;

        public ListReadyEventArgs(List<IListItem> items) 
        {
            Items = items;
        }

        public List<IListItem> Items
        {
            get { return _items; }
            private set { _items = value; }
        }
    }
}
