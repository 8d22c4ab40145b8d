/*
 * Declares the gRPC contract that assigns a licence to a virtual POS, both by id, and returns no
 * value.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients.VirtualPoses.V0.Commands.AssignLicense;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients;

[Service]
public interface IOutletClientService
{
    Task AssignLicenseCommandAsync(AssignLicenseCommand command, CallContext context = default);
}
