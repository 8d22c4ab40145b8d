/*
 * Declares the gRPC contract for reading an outlet's orders: one order, rounded or not, a page of
 * all of them, or a page of those with unhandled invoices.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.DetailedList;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.UnhandledInvoiceOrders;
using NoRounding = Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V5.Queries.DetailNoRounding;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders;

[Service]
public interface IOrderService
{
    Task<UnhandledInvoiceOrdersQueryResponse> GetInvoiceUnhandledOrdersAsync(UnhandledInvoiceOrdersQuery query, CallContext context = default);

    Task<DetailOrderQueryResponse> GetOrderDetailAsync(DetailOrderQuery query, CallContext context = default);

    Task<DetailedListOrderQueryResponse> GetOrderDetailsByOutletIdAsync(DetailedListOrderQuery query, CallContext context = default);

    /// <summary>
    /// NoRounding aliases the V5 namespace, whose message types share names and fields with the V0
    /// ones, so the alias keeps the two apart.
    /// </summary>
    Task<NoRounding.DetailOrderQueryResponse> GetOrderDetailNoRoundingAsync(NoRounding.DetailOrderQuery query, CallContext context = default);
}
