/*
 * Protobuf message naming, by id, the identity user to anonymize.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Anonymize;

[ProtoContract(SkipConstructor = true)]
public record AnonymizeIdentityUserCommand([property: ProtoMember(1)] Guid IdentityUserId);
