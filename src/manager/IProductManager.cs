namespace JalvaTor.ZalsaLio.manager
{
    public interface IProductManager
    {
        bool IsElementByTitleExists(string title);

        /// <summary>
        /// Deletes every product.
        /// </summary>
        void Clear();
    }
}
