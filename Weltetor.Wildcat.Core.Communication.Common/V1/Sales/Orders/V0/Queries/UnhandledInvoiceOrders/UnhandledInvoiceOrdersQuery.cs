using ProtoBuf;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.UnhandledInvoiceOrders;

/// <summary>
/// Like the detailed list, for the outlet's orders whose invoice is not handled yet.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record UnhandledInvoiceOrdersQuery(
    [property: ProtoMember(1)] Guid OutletId,
    [property: ProtoMember(2)] int Limit,
    [property: ProtoMember(3)] int Offset,
    [property: ProtoMember(4)] DateTime? From);

[ProtoContract(SkipConstructor = true)]
public record UnhandledInvoiceOrdersQueryResponse([property: ProtoMember(1)] List<DetailOrderQueryResponse> Orders);
