/*
 * Declares no members; it only marks a type by name.
 */
namespace JalvaTor.ZalsaLio.manager
{
    public interface IProducerManager
    {
    }
}
