/*
 * Reads orders from the order service over gRPC. It covers an outlet's unhandled invoice orders
 * and its detailed order list, each paged by limit and offset, and single-order details in two
 * variants. Each method builds a query and creates a service proxy on the shared channel. It then
 * runs the call in BaseClient's wrapper, which maps gRPC failures to exceptions and disposes the
 * timeout's token sources.
 */
using Grpc.Core;
using Weltetor.Wildcat.Core.Communication.Client;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.DetailedList;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.UnhandledInvoiceOrders;
using Weltetor.Wildcat.Shared.Exceptions;
using Weltetor.Wildcat.Shared.Services;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Sales.Orders;

public class OrderClient : BaseClient, IOrderClient
{
    private readonly TimeSpan _timeout;
    
    public OrderClient(IOptions<ClientOptions> options, ILogger logger) : base(options, logger)
    {
        // Seconds from the shared TimeOut setting, applied to every call this client makes.
        _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
    }
    
    public async Task<UnhandledInvoiceOrdersQueryResponse> GetUnhandledInvoiceOrdersAsync(Guid outletId, DateTime? from,
        int limit,
        int offset,IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
    {
        // The constructor takes limit and offset before from, unlike this method's parameter
        // order; all three pass through unchecked.
        var query = new UnhandledInvoiceOrdersQuery(outletId, limit, offset, from);
        var orderService = _grpcChannel.CreateGrpcService<IOrderService>();

        return await ExecuteWithErrorHandlingAsync(async () =>
        {
            return await orderService.GetInvoiceUnhandledOrdersAsync(query,GetCallContext(correlationIdProvider,_timeout,cancellationToken));
        });
    }
    
    public async Task<DetailOrderQueryResponse> GetOrderDetailAsync(Guid outletId, Guid orderId,IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
    {
        var query = new DetailOrderQuery(outletId,orderId);
        var orderService = _grpcChannel.CreateGrpcService<IOrderService>();
        
        return await ExecuteWithErrorHandlingAsync( async () =>
        {
           return await orderService.GetOrderDetailAsync(query,GetCallContext(correlationIdProvider,_timeout,cancellationToken));
        });
    }

    public async Task<DetailedListOrderQueryResponse> GetOrderDetailsByOutletIdAsync(Guid outletId, DateTime? from, int limit,
        int offset, IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken) 
    {
        // Same argument order as the unhandled-invoice query: outlet, limit, offset, then the
        // optional from.
        var query = new DetailedListOrderQuery(outletId,limit,offset,from);
        var orderService = _grpcChannel.CreateGrpcService<IOrderService>();
        return await  ExecuteWithErrorHandlingAsync( async () =>
        {
            return await orderService.GetOrderDetailsByOutletIdAsync(query,GetCallContext(correlationIdProvider,_timeout,cancellationToken));
        });
    }
    
    public async Task<Common.V1.Sales.Orders.V5.Queries.DetailNoRounding.DetailOrderQueryResponse> GetOrderDetailNoRoundingAsync(Guid outletId, Guid orderId,IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
    {
        // Fully qualified because the imported V0 Details namespace has a DetailOrderQuery and
        // DetailOrderQueryResponse with the same names.
        var query = new Common.V1.Sales.Orders.V5.Queries.DetailNoRounding.DetailOrderQuery(outletId,orderId);
        var orderService = _grpcChannel.CreateGrpcService<IOrderService>();
        
        return await ExecuteWithErrorHandlingAsync( async () =>
        {
            // As in every method here, GetCallContext runs inside the lambda, after the wrapper
            // has created the list that tracks its token sources.
            return await orderService.GetOrderDetailNoRoundingAsync(query,GetCallContext(correlationIdProvider,_timeout,cancellationToken));
        });
    }
}
