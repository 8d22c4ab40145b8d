/*
 * Protobuf message naming a company member by identity user id.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0;

[ProtoContract(SkipConstructor = true)]
public record CompanyMemberModel([property: ProtoMember(1)] Guid IdentityUserId);
