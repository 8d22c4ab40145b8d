/*
 * A 404 Not Found failure that carries an error code beside its message.
 */
using System.Net;

namespace Weltetor.Wildcat.Shared.Exceptions;

public class NotFoundException : RequestException
{
    public NotFoundException(Guid errorCode, string message)
        : base(HttpStatusCode.NotFound, message)
    {
        ErrorCode = errorCode;
    }

    public Guid ErrorCode { get; }
}
