/*
 * Holds the protobuf messages of the unrounded order-detail call; they match the V0 detail
 * messages name for name and tag for tag, and differ only in namespace.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V5.Queries.DetailNoRounding;

[ProtoContract(SkipConstructor = true)]
public record DetailOrderQuery([property: ProtoMember(1)] Guid OutletId, [property: ProtoMember(2)] Guid OrderId);

/// <summary>
/// An order with its total as stored, not rounded.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record DetailOrderQueryResponse(
    [property: ProtoMember(1)] Guid Id,
    [property: ProtoMember(2)] Guid OutletId,
    [property: ProtoMember(3)] DateTime Created,
    [property: ProtoMember(4)] decimal Total);
