using System.Net;

namespace Weltetor.Wildcat.Shared.Exceptions;

/// <summary>
/// The object is locked by another operation; the timeout says how long the lock holds.
/// </summary>
public class LockedException : RequestException
{
    public LockedException(Guid objectId, Type? objectType, TimeSpan timeout)
        : base(HttpStatusCode.Locked, $"{objectType?.Name} {objectId} is locked for {timeout}")
    {
        ObjectId = objectId;
        ObjectType = objectType;
        Timeout = timeout;
    }

    public Guid ObjectId { get; }
    public Type? ObjectType { get; }
    public TimeSpan Timeout { get; }
}
