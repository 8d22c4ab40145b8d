/*
 * A 400 Bad Request failure with an error code; its additional data is also stored as the base's
 * details.
 */
using System.Net;

namespace Weltetor.Wildcat.Shared.Exceptions;

public class BadRequestException : RequestException
{
    public BadRequestException(Guid errorCode, string message, object additionalData)
        : base(HttpStatusCode.BadRequest, message, additionalData)
    {
        ErrorCode = errorCode;
        AdditionalData = additionalData;
    }

    public Guid ErrorCode { get; }
    public object AdditionalData { get; }
}
