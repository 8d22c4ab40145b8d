/*
 * A 401 Unauthorized failure with only a message and no details.
 */
using System.Net;

namespace Weltetor.Wildcat.Shared.Exceptions;

public class UnauthorizedException : RequestException
{
    public UnauthorizedException(string message)
        : base(HttpStatusCode.Unauthorized, message)
    {
    }
}
