/*
 * Declares a client contract that sends accounting settings for one outlet of a tenant, with the
 * target chosen by integration type.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Services;

namespace Weltetor.Wildcat.Core.Communication.Client.Integrations;

public interface IIntegrationClient
{
    /// <summary>
    /// Returns a bare Task, so callers learn only of completion or failure. Product groups, taxes
    /// and fees share AccountSettingModel, while ways of payment have their own model.
    /// </summary>
    Task UpdateAccountingDetailsAsync(
        IntegrationTypes type,
        System.Guid tenantId,
        System.Guid outletId,
        List<AccountSettingWayOfPaymentModel> wayOfPayments,
        List<AccountSettingModel> productGroups,
        List<AccountSettingModel> taxes,
        List<AccountSettingModel> fees,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);
}
