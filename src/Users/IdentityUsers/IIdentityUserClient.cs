/*
 * Declares a client contract for identity users. It creates one from provider details and an
 * optional company, and it anonymizes one by its id.
 */
using System.Threading;
using System.Threading.Tasks;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Create;
using Weltetor.Wildcat.Shared.Authentication.Enums;
using Weltetor.Wildcat.Shared.Services;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0;

namespace Weltetor.Wildcat.Core.Communication.Client.Users.IdentityUsers;

public interface IIdentityUserClient
{
    /// <summary>
    /// The nullable company parameter sits between the correlation id provider and the cancellation
    /// token, so positional callers must pass it there.
    /// </summary>
    Task<CreateIdentityUserCommandResponse> CreateIdentityUserAsync(string email,
        string firstName,
        string lastName,
        string providerUserId,
        AuthenticationProviders provider,
        IXCorrelationIdProvider correlationIdProvider, CompanyModel? company, CancellationToken cancellationToken);

    /// <summary>
    /// Returns a bare Task, giving no result beyond completion or failure.
    /// </summary>
    Task AnonymizeIdentityUserAsync(System.Guid identityUserId, IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
