/*
 * Declares the gRPC contract that returns the images, each with id and url, of one entity.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0;

[Service]
public interface IImageService
{
    Task<DetailEntityImagesQueryResponse> GetEntityImageDetailsAsync(DetailEntityImagesQuery query, CallContext context = default);
}
