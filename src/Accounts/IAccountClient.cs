/*
 * Declares the account-number conversion operation, which takes a tenant id, the numbers to
 * convert, a correlation id provider and a cancellation token.
 */
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts.V0.Commands.Convert;
using Weltetor.Wildcat.Shared.Services;

namespace Weltetor.Wildcat.Core.Communication.Client.Accounts;

public interface IAccountClient
{
    Task<ConvertAccountNumbersCommandResponse> ConvertAccountNumbers(
        Guid tenantId, List<string> accountNumbers,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
