/*
 * Empty interface with no members, so implementing it adds nothing callable.
 */
namespace JalvaTor.ZalsaLio.manager
{
    public interface IOkcodManager
    {
    }
}
