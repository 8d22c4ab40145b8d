/*
 * Declares the gRPC contract that returns a card token for a query naming a tenant, an outlet and
 * a terminal.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations.V0.Queries.CardDetail;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations;

[Service]
public interface IAdyenIntegrationService
{
    Task<CardDetailAdyenIntegrationQueryResponse> GetCardTokenAsync(CardDetailAdyenIntegrationQuery query, CallContext context = default);
}
