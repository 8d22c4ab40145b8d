using ProtoBuf;
using Weltetor.Wildcat.Shared.Enums;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Integrations.Update;

/// <summary>
/// Replaces the accounting settings of one outlet for one integration type. An empty list arrives
/// as null.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record UpdateAccountingDetailsCommand(
    [property: ProtoMember(1)] IntegrationTypes Type,
    [property: ProtoMember(2)] Guid TenantId,
    [property: ProtoMember(3)] Guid OutletId,
    [property: ProtoMember(4)] List<AccountSettingWayOfPaymentModel> WayOfPayments,
    [property: ProtoMember(5)] List<AccountSettingModel> ProductGroups,
    [property: ProtoMember(6)] List<AccountSettingModel> Taxes,
    [property: ProtoMember(7)] List<AccountSettingModel> Fees);
