using ProtoBuf;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.DetailedList;

/// <summary>
/// The outlet's orders created from From on, by creation time, Offset skipped, at most Limit.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record DetailedListOrderQuery(
    [property: ProtoMember(1)] Guid OutletId,
    [property: ProtoMember(2)] int Limit,
    [property: ProtoMember(3)] int Offset,
    [property: ProtoMember(4)] DateTime? From);

[ProtoContract(SkipConstructor = true)]
public record DetailedListOrderQueryResponse([property: ProtoMember(1)] List<DetailOrderQueryResponse> Orders);
