namespace Weltetor.Wildcat.Shared.Services;

/// <summary>
/// Gives the correlation id of the request being served, if it has one.
/// </summary>
public interface IXCorrelationIdProvider
{
    Guid? CorrelationId { get; }
}
