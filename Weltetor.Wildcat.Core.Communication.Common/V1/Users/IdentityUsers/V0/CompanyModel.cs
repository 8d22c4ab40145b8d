/*
 * Protobuf message naming a company by id and name.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0;

[ProtoContract(SkipConstructor = true)]
public record CompanyModel([property: ProtoMember(1)] Guid Id, [property: ProtoMember(2)] string Name);
