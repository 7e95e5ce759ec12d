/*
 * Interface with no members; implementing it adds nothing to a type.
 */
namespace Logging
{
    public interface IAuditModel
    {
    }
}
