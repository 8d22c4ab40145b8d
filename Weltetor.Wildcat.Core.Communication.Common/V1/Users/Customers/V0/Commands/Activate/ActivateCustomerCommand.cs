/*
 * Protobuf messages of customer activation: an id and an email go in, and the id and the
 * activation time come back.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.Activate;

[ProtoContract(SkipConstructor = true)]
public record ActivateCustomerCommand([property: ProtoMember(1)] Guid CustomerId, [property: ProtoMember(2)] string Email);

[ProtoContract(SkipConstructor = true)]
public record ActivateCustomerCommandResponse([property: ProtoMember(1)] Guid Id, [property: ProtoMember(2)] DateTime Activated);
