/*
 * Base for the gRPC service clients: it opens one channel per instance to the configured host and
 * builds each call's context. That context carries Basic credentials, an optional correlation id
 * and a cancellation that fires on timeout or caller request. It also wraps calls, turning gRPC
 * failures into the shared exception types. Subclasses create a service proxy from _grpcChannel,
 * then pass ExecuteWithErrorHandlingAsync a lambda that calls GetCallContext. The token sources
 * that context makes are tracked in an async-local list and disposed when the wrapper ends.
 */
using System.Net;
using System.Text;
using Serilog;
using Microsoft.Extensions.Options;
using Grpc.Core;
using Grpc.Net.Client;
using Newtonsoft.Json;
using ProtoBuf.Grpc;
using Weltetor.Wildcat.Shared.Exceptions;
using Weltetor.Wildcat.Shared.Services;
using ProtoBuf.Grpc.Client;

namespace Weltetor.Wildcat.Core.Communication.Client;

public abstract class BaseClient:IDisposable
{
   
    protected GrpcChannel _grpcChannel;
    private readonly ClientOptions _options;
    private readonly ILogger _logger;
    // The token sources that GetCallContext makes within one ExecuteWithErrorHandlingAsync, disposed
    // when that call ends.
    private static readonly AsyncLocal<List<CancellationTokenSource>?> _callTokenSources = new();


    public BaseClient(IOptions<ClientOptions> options, ILogger logger )
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }
        _options = options.Value;

        GrpcClientFactory.AllowUnencryptedHttp2 = true;
        _grpcChannel = GrpcChannel.ForAddress(_options.Host);
        _logger = logger;
    }
    
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected CallContext GetCallContext(IXCorrelationIdProvider correlationIdProvider, TimeSpan timeout,
        CancellationToken cancellationToken)
    {
        // UserName and Password are joined by a colon, turned into ASCII bytes and base64-encoded,
        // so "a" and "b" give the header "Basic YTpi".
        var base64Credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(_options.UserName + ":" + _options.Password));
        var headers = new Grpc.Core.Metadata();
        headers.Add("Authorization", $"Basic {base64Credentials}");
        if (correlationIdProvider.CorrelationId.HasValue)
            headers.Add("X-Correlation-Id", correlationIdProvider.CorrelationId.ToString());
      
        var tokenSource = new CancellationTokenSource();

      
        tokenSource.CancelAfter(timeout);
        
        // Either the timeout or the caller's token cancels the call; CallOptions is given no
        // deadline, so cancellation is the only time limit.
        var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(tokenSource.Token, cancellationToken);
        var options = new CallOptions(headers, default, linkedTokenSource.Token);
        // Outside ExecuteWithErrorHandlingAsync the list is null, so the two sources are not
        // recorded there.
        _callTokenSources.Value?.AddRange([tokenSource, linkedTokenSource]);

        return new CallContext(options);
    }

    protected async Task<T> ExecuteWithErrorHandlingAsync<T>(Func<Task<T>> call)
    {
        // A fresh list is made per call, and GetCallContext adds to this same list instance. Its
        // additions are therefore seen in finally, even though AsyncLocal assignments made in a
        // callee do not flow back to the caller.
        _callTokenSources.Value = [];
        try
        {
            return await call();
        }
        catch(RpcException rpcException)
        {
            // Throws a mapped exception when the server sent an applicationexception trailer;
            // otherwise it only logs, and the generic 424 below is thrown. An exception thrown
            // here is not caught by the following catch clause.
            HandleRpcException(rpcException);
            
            throw new RequestException(HttpStatusCode.FailedDependency, rpcException.Message);
        }
        catch(Exception ex)
        {
            _logger.Error(ex, "Error executing call");
            
            throw;
        }
        finally
        {
            _callTokenSources.Value.ForEach(source => source.Dispose());
        }
    }
    
    protected async Task ExecuteWithErrorHandlingAsync(Func<Task > call)
    {
        _callTokenSources.Value = [];
        try
        {
             await call();
        }
        catch(RpcException rpcException)
        {
            HandleRpcException(rpcException);
            
            throw new RequestException(HttpStatusCode.FailedDependency, rpcException.Message);
        }
        catch(Exception ex)
        {
            _logger.Error(ex, "Error executing call");
            
            throw;
        }
        finally
        {
            _callTokenSources.Value.ForEach(source => source.Dispose());
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _grpcChannel?.Dispose();
        }
    }

    private void HandleRpcException(RpcException rpcException)
    {
        var exceptionHeader =
            rpcException.Trailers
                .FirstOrDefault(m => m.Key == "applicationexception");

        if (exceptionHeader != null)
        {
            var exceptionModel =
                JsonConvert.DeserializeObject<ExceptionModel>(exceptionHeader.Value);

            // Cancelled becomes status 499, and Unavailable becomes a LockedException with the
            // object id, type and timeout. Any unlisted code becomes a 424 that carries the whole
            // model.
            switch (rpcException.StatusCode)
            {
                case StatusCode.Cancelled:
                    throw new RequestException((HttpStatusCode)499,exceptionModel.Message);
                case StatusCode.InvalidArgument:
                    throw new BadRequestException(exceptionModel.ErrorCode,exceptionModel.Message,exceptionModel.AdditionalData);
                case StatusCode.Unauthenticated:
                    throw new UnauthorizedException(exceptionModel.Message);
                case StatusCode.NotFound:
                    throw new NotFoundException(exceptionModel.ErrorCode,exceptionModel.Message);
                case StatusCode.Unavailable:
                    throw new LockedException(exceptionModel.ObjectId,exceptionModel.ObjectType,exceptionModel.Timeout.Value);
                default:
                    throw new RequestException(HttpStatusCode.FailedDependency,exceptionModel.Message,exceptionModel);
            }
        }
        
        _logger.Error(rpcException, "Error executing call");
    }
}
