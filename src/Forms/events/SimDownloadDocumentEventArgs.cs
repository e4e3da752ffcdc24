using System;
namespace JalvaTor.ZalsaLio.Forms.events
{
    /// <summary>
    /// Событие получения документа через Sim.
    /// </summary>
    public class SimDownloadDocumentEventArgs : EventArgs
    {
    }
}
