/*
 * Declares a client contract that creates a company in one asynchronous call. The call carries
 * identity, contact and address data, a member and an integration model, and returns a typed
 * create response.
 */
using System.Threading;
using System.Threading.Tasks;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands.Create;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Services;
using Weltetor.Wildcat.Shared.ValueObjects;

namespace Weltetor.Wildcat.Core.Communication.Client.Companies;

public interface ICompanyClient
{
    /// <summary>
    /// Most values are plain strings, so positional order matters. allowDuplicates is passed as a
    /// flag, and the cancellation token comes last.
    /// </summary>
    Task<CreateCompanyCommandResponse> CreateCompanyAsync(
        System.Guid tenantId,
        string name,
        string businessNumber,
        EmailAddress invoiceEmail,
        GeneralAddress companyAddress,
        string countryCode,
        string emailDomain,
        string phoneNumber,
        string companyReference,
        string gLN,
        CompanyMemberModel companyMember,
        CompanyIntegrationModel companyIntegration,
        bool allowDuplicates,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
