/*
 * Declares the gRPC contract that replaces an outlet's accounting settings and returns no value.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations.Update;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;

[Service]
public interface IIntegrationService
{
    Task UpdateAccountingDetailsAsync(UpdateAccountingDetailsCommand command, CallContext context = default);
}
