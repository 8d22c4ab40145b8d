/*
 * Declares a client contract that assigns a license to a virtual POS in one asynchronous call with
 * no result.
 */
using Weltetor.Wildcat.Shared.Services;
using System.Threading;
using System.Threading.Tasks;

namespace Weltetor.Wildcat.Core.Communication.Client.Outlets.Clients.VirtualPoses;

public interface IVirtualPosClient
{
    /// <summary>
    /// Both ids are Guids and licenseId comes first, so swapped arguments still compile.
    /// </summary>
    Task AssignLicenseCommandAsync(
        System.Guid licenseId,
        System.Guid virtualPosId,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
