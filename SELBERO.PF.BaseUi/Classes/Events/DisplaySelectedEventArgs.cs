/*
 * Event data that carries the chosen display item; it is set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace SELBERO.PF.BaseUi.Classes.Events {
    public class DisplaySelectedEventArgs : EventArgs {

        public DisplaySelectedEventArgs(clsDisplayItem item) {
            this.DisplayItem = item;
        }

        public clsDisplayItem DisplayItem { get; private set; }

    }
}
