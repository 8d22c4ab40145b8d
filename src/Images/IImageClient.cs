/*
 * Declares one asynchronous call that asks for an entity's image details.
 */
using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;
using Weltetor.Wildcat.Shared.Services;

namespace Weltetor.Wildcat.Core.Communication.Client.Images
{
    public interface IImageClient
    {
        /// <summary>
        /// The correlation-id provider and cancellation token are passed with each call.
        /// </summary>
        Task<DetailEntityImagesQueryResponse> GetEntityImageDetailsAsync(DetailEntityImagesQuery query, IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken);
    }
}
