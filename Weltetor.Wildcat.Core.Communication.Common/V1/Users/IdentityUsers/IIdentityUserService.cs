/*
 * Declares the gRPC contract for identity users: creating one, which returns its new id, and
 * anonymizing one by that id, which returns no value.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Anonymize;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Create;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers;

[Service]
public interface IIdentityUserService
{
    Task<CreateIdentityUserCommandResponse> CreateIdentityUserAsync(CreateIdentityUserCommand command, CallContext context = default);

    Task AnonymizeIdentityUserAsync(AnonymizeIdentityUserCommand command, CallContext context = default);
}
