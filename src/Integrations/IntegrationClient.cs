/*
 * Sends an outlet's accounting details for an integration type to the integration service over
 * gRPC. The call goes through BaseClient's error mapping, with a timeout taken in seconds from the
 * TimeOut setting.
 */
using Grpc.Core;
using Weltetor.Wildcat.Core.Communication.Client;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations.Update;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Services;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Integrations;

public class IntegrationClient : BaseClient, IIntegrationClient
{
    private readonly TimeSpan _timeout;
    
    public IntegrationClient(IOptions<ClientOptions> options, ILogger logger) : base(options, logger)
    {
        _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
    }
    
    public async Task UpdateAccountingDetailsAsync(IntegrationTypes type, Guid tenantId, Guid outletId, List<AccountSettingWayOfPaymentModel> wayOfPayments, List<AccountSettingModel> productGroups, List<AccountSettingModel> taxes, List<AccountSettingModel> fees, IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
    {
        // The payment-way, product-group, tax and fee lists go into the command without any null
        // or empty checks here.
        var command = new UpdateAccountingDetailsCommand(type, tenantId, outletId, wayOfPayments, productGroups, taxes,fees);
        var integrationService = _grpcChannel.CreateGrpcService<IIntegrationService>();
        // The call context is built inside the lambda so its token sources are disposed when the
        // wrapper ends; nothing is returned on success.
        await ExecuteWithErrorHandlingAsync(async () => await integrationService.UpdateAccountingDetailsAsync(command, GetCallContext(correlationIdProvider,_timeout,cancellationToken)));
    }

}
