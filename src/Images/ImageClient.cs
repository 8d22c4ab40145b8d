using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0;
using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;
using Weltetor.Wildcat.Shared.Services;
using Grpc.Core;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Images
{
    public class ImageClient : BaseClient, IImageClient
    {
        private readonly TimeSpan _timeout;

        public ImageClient(IOptions<ClientOptions> options, ILogger logger) : base(options, logger)
        {
            // TimeOut is read as seconds and fixed once here, so changing the option needs a
            // new client; a value of 3 gives a three second deadline on every call.
            _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
        }

        public async Task<DetailEntityImagesQueryResponse> GetEntityImageDetailsAsync(DetailEntityImagesQuery query, IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken)
        {
            // The service proxy is made on each call but rides the shared channel from the base
            // client.
            var imageService = _grpcChannel.CreateGrpcService<IImageService>();

            // Only the remote call runs inside the central error handling.
            return await ExecuteWithErrorHandlingAsync<DetailEntityImagesQueryResponse>(async () =>  {
                return await imageService.GetEntityImageDetailsAsync(query, GetCallContext(correlationIdProvider, _timeout, cancellationToken));
                
            });
        }
    }
}
