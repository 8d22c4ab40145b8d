/*
 * Sends a command that converts a tenant's account numbers over gRPC, inside the base class's
 * error handling. The caller's correlation id provider and cancellation token, plus a timeout from
 * the client options, go into the call context for each request.
 */
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts;
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts.V0.Commands.Convert;
using Weltetor.Wildcat.Shared.Services;
using Microsoft.Extensions.Options;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Accounts;

public class AccountClient : BaseClient, IAccountClient
{
    private readonly TimeSpan _timeout;

    public AccountClient(IOptions<ClientOptions> options, ILogger logger)
        : base(options, logger)
    {
        // TimeOut is read as seconds, so a value of 30 becomes a 30-second span, taken once when
        // the client is built.
        _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
    }

    public Task<ConvertAccountNumbersCommandResponse> ConvertAccountNumbers(Guid tenantId,
        List<string> accountNumbers, IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
    {
        var command = new ConvertAccountNumbersCommand(tenantId, accountNumbers);

        // A new service proxy is created on every call, over the channel inherited from the base
        // class.
        var accountService = ProtoBuf.Grpc.Client.GrpcClientFactory
            .CreateGrpcService<IAccountService>(_grpcChannel);

        // The timeout and cancellation token act through the call context built here; no gRPC
        // deadline is sent.
        return ExecuteWithErrorHandlingAsync(async () => await accountService.ConvertNumbersToIdsAsync(command,
            GetCallContext(correlationIdProvider, _timeout, cancellationToken)));
    }
}
