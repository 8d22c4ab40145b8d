/*
 * Protobuf message pairing an id with the account number set for it.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;

[ProtoContract(SkipConstructor = true)]
public record AccountSettingModel([property: ProtoMember(1)] Guid Id, [property: ProtoMember(2)] string AccountNumber);
