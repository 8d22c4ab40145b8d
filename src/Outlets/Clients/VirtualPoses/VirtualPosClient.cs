/*
 * Assigns a license to a virtual POS by sending an AssignLicenseCommand through the outlet client
 * gRPC service. The call uses BaseClient's credentials, correlation id, timeout and error mapping.
 */
using Grpc.Core;
using Weltetor.Wildcat.Core.Communication.Client;
using Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients;
using Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients.VirtualPoses.V0.Commands.AssignLicense;
using Weltetor.Wildcat.Shared.Services;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Outlets.Clients.VirtualPoses;

public class VirtualPosClient : BaseClient , IVirtualPosClient
{
    private readonly TimeSpan _timeout;
    
    public VirtualPosClient(IOptions<ClientOptions> options, ILogger logger) : base(options, logger)
    {
        // Seconds from the shared TimeOut setting; a value of 10 gives a 10-second cancellation on
        // each call.
        _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
    }
    
    public async Task AssignLicenseCommandAsync(Guid licenseId, Guid virtualPosId, IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
    {
        var command = new AssignLicenseCommand(licenseId, virtualPosId);
        var outletClientService = _grpcChannel.CreateGrpcService<IOutletClientService>();
        // A failed RPC surfaces as one of BaseClient's mapped exceptions or as a 424
        // RequestException.
        await ExecuteWithErrorHandlingAsync(async () => await outletClientService.AssignLicenseCommandAsync(command, GetCallContext(correlationIdProvider,_timeout,cancellationToken)));
    }
}
