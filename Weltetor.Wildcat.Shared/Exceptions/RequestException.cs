using System.Net;

namespace Weltetor.Wildcat.Shared.Exceptions;

/// <summary>
/// A failed request, with the HTTP status it stands for and, where given, its details.
/// </summary>
public class RequestException : Exception
{
    public RequestException(HttpStatusCode statusCode, string message, object? details = null)
        : base(message)
    {
        StatusCode = statusCode;
        Details = details;
    }

    public HttpStatusCode StatusCode { get; }
    public object? Details { get; }
}
