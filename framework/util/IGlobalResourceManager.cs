namespace JalvaTor.Framework.util
{
    /// <summary>
    /// Looks up the texts of message keys.
    /// </summary>
    public interface IGlobalResourceManager
    {
        string GetString(string alias);
    }
}
