/*
 * Protobuf messages for creating an identity user from an email, names, the user's id at an
 * authentication provider and that provider, with an optional company; the response carries the
 * new id.
 */
using ProtoBuf;
using Weltetor.Wildcat.Shared.Authentication.Enums;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Create;

[ProtoContract(SkipConstructor = true)]
public record CreateIdentityUserCommand(
    [property: ProtoMember(1)] string Email,
    [property: ProtoMember(2)] string FirstName,
    [property: ProtoMember(3)] string LastName,
    [property: ProtoMember(4)] string ProviderUserId,
    [property: ProtoMember(5)] AuthenticationProviders Provider,
    [property: ProtoMember(6)] CompanyModel? Company);

[ProtoContract(SkipConstructor = true)]
public record CreateIdentityUserCommandResponse([property: ProtoMember(1)] Guid Id);
