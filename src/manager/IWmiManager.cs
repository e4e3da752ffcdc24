/*
 * Memberless interface; implementers gain no operations from it.
 */
namespace JalvaTor.ZalsaLio.manager
{
    public interface IWmiManager
    {
    }
}
