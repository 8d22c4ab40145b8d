/*
 * Protobuf message pairing a way of payment, by id, with its account number.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;

[ProtoContract(SkipConstructor = true)]
public record AccountSettingWayOfPaymentModel([property: ProtoMember(1)] Guid WayOfPaymentId, [property: ProtoMember(2)] string AccountNumber);
