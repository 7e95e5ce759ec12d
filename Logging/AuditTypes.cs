/*
 * Kinds of audited change, Create, Update and Delete, numbered 0 to 2 by default.
 */
namespace Logging
{
    public enum AuditTypes
    {
        Create,
        Update,
        Delete
    }
}
