/*
 * Declares a client contract that fetches card detail for one terminal, located by tenant, outlet
 * and terminal ids, as a typed query response.
 */
using System.Threading;
using System.Threading.Tasks;
using Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations.V0.Queries.CardDetail;
using Weltetor.Wildcat.Shared.Services;

namespace Weltetor.Wildcat.Core.Communication.Client.AdyenIntegrations;

public interface IAdyenIntegrationClient
{
    /// <summary>
    /// All three ids are plain Guids, so swapping outlet and terminal still compiles; argument
    /// order must be kept by hand.
    /// </summary>
    Task<CardDetailAdyenIntegrationQueryResponse> GetCardDetailAsync(
        System.Guid tenantId,
        System.Guid outletId,
        System.Guid terminalId,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
