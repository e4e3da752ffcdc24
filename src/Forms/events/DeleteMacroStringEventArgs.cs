/*
 * Carries the MacroString to be deleted along with an event; the constructor stores it and
 * CurrentMacroString exposes it read-only.
 */
using System;
using JalvaTor.ZalsaLio.Forms.controls;

namespace JalvaTor.ZalsaLio.Forms.events
{
    public class DeleteMacroStringEventArgs : EventArgs
    {
        private MacroString currentMacroString;

        public MacroString CurrentMacroString
        {
            get { return currentMacroString; }
        }

        public DeleteMacroStringEventArgs(MacroString macroString)
        {
            this.currentMacroString = macroString;
        }
    }
}
