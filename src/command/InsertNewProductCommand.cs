using JalvaTor.ZalsaLio.action;

namespace JalvaTor.ZalsaLio.command
{
    /// <summary>
    /// Adds a goods title to the products reference. Execute always ends by throwing
    /// AppAddNewReferenceElement: its message is "reference_element_exists" when the title is
    /// already there and "reference_element_added" when it was added; a failed insert throws
    /// AppException.
    /// </summary>
    public class InsertNewProductCommand
    {
        private readonly string title;

        public InsertNewProductCommand(string title)
        {
            this.title = title;
        }

        public void Execute()
        {
            new ProductListAction().InsertNew(title);
        }
    }
}
