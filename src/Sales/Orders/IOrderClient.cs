/*
 * Declares four order queries for an outlet. Each takes a correlation id provider and a
 * cancellation token, and each returns a nullable response. Two queries page through orders, and
 * two fetch a single order.
 */
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.DetailedList;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.UnhandledInvoiceOrders;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V5.Queries.DetailNoRounding;

using Weltetor.Wildcat.Shared.Services;

namespace Weltetor.Wildcat.Core.Communication.Client.Sales.Orders;

public interface IOrderClient
{
    /// <summary>
    /// Paging uses limit and offset. The from value may be null.
    /// </summary>
    Task<UnhandledInvoiceOrdersQueryResponse?> GetUnhandledInvoiceOrdersAsync(
        Guid outletId,
        DateTime? from,
        int limit, int offset,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);


    /// <summary>
    /// The namespace is written out because the V5 query has a response type of the same name.
    /// </summary>
    Task<Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details.DetailOrderQueryResponse?> GetOrderDetailAsync(
        Guid outletId,
        Guid orderId,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);


    /// <summary>
    /// Pages through an outlet's detailed orders with the same from, limit and offset arguments as
    /// the unhandled-invoice query.
    /// </summary>
    Task<DetailedListOrderQueryResponse?> GetOrderDetailsByOutletIdAsync(
        Guid outletId,
        DateTime? from,
        int limit, int offset,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
    
    /// <summary>
    /// Returns the V5 response type, which is separate from the V0 detail response above.
    /// </summary>
    Task<Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V5.Queries.DetailNoRounding.DetailOrderQueryResponse?> GetOrderDetailNoRoundingAsync(
        Guid outletId,
        Guid orderId,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
