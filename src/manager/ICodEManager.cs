namespace JalvaTor.ZalsaLio.manager
{
    public interface ICodEManager
    {
        bool IsElementByTitleExists(string title);

        /// <summary>
        /// Deletes every package type code.
        /// </summary>
        void ClearReference();
    }
}
