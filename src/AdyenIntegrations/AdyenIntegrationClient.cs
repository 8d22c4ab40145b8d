/*
 * Fetches card details for a payment terminal over gRPC: it builds a query from the tenant, outlet
 * and terminal ids and sends it through the channel inherited from BaseClient. BaseClient's error
 * mapping and a per-call timeout apply to the call.
 */
using Grpc.Core;
using Weltetor.Wildcat.Core.Communication.Client;
using Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations;
using Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations.V0.Queries.CardDetail;
using Weltetor.Wildcat.Shared.Services;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.AdyenIntegrations;

public class AdyenIntegrationClient : BaseClient, IAdyenIntegrationClient
{
    private readonly TimeSpan _timeout;
  
    public AdyenIntegrationClient(IOptions<ClientOptions> options, ILogger logger) : base(options, logger)
    {
        // Uses its own AdyenTerminalRequestTimeOut setting rather than TimeOut, in seconds, so a
        // value of 30 gives a 30-second cancellation.
        _timeout = TimeSpan.FromSeconds(options.Value.AdyenTerminalRequestTimeOut);
    }
    
    public async Task<CardDetailAdyenIntegrationQueryResponse> GetCardDetailAsync(Guid tenantId, Guid outletId, Guid terminalId, IXCorrelationIdProvider correlationIdProvider,CancellationToken cancellationToken)
    {
       var query = new CardDetailAdyenIntegrationQuery(tenantId, outletId, terminalId);
       var adyenIntegrationService = _grpcChannel.CreateGrpcService<IAdyenIntegrationService>();
       
       // GetCallContext runs inside the lambda so that ExecuteWithErrorHandlingAsync records its
       // token sources and disposes them.
       return await ExecuteWithErrorHandlingAsync( async () => await adyenIntegrationService.GetCardTokenAsync(query, GetCallContext(correlationIdProvider,_timeout,cancellationToken)));
    }
}
