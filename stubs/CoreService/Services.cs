// Part of the stand-in for the core gRPC service (see Program.cs): the eight services, in memory.
using System.Collections.Concurrent;
using System.Text.Json;
using Grpc.Core;
using ProtoBuf.Grpc;
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts;
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts.V0.Commands.Convert;
using Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations;
using Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations.V0.Queries.CardDetail;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands.Create;
using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0;
using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations.Update;
using Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients;
using Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients.VirtualPoses.V0.Commands.AssignLicense;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.DetailedList;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.Details;
using Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V0.Queries.UnhandledInvoiceOrders;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.Activate;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.CreateComplete;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Anonymize;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Create;
using Weltetor.Wildcat.Shared.Enums;
using NoRounding = Weltetor.Wildcat.Core.Communication.Common.V1.Sales.Orders.V5.Queries.DetailNoRounding;

namespace CoreService;

public record SeedOrder(Guid Id, Guid OutletId, DateTime Created, decimal Total, bool UnhandledInvoice);

public record SeedImage(Guid Id, Guid EntityId, string Url);

/// <summary>
/// The orders and images of seed.json.
/// </summary>
public record Seed(List<SeedOrder> Orders, List<SeedImage> Images)
{
    public static Seed Load(string path) =>
        JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), JsonSerializerOptions.Web)!;
}

public class AccountService : IAccountService
{
    private readonly ConcurrentDictionary<(Guid TenantId, string Number), Guid> _ids = new();

    // A number keeps, per tenant, the id it was first given.
    public Task<ConvertAccountNumbersCommandResponse> ConvertNumbersToIdsAsync(ConvertAccountNumbersCommand command, CallContext context = default) =>
        Task.FromResult(new ConvertAccountNumbersCommandResponse((command.AccountNumbers ?? []).Distinct()
            .ToDictionary(number => number, number => _ids.GetOrAdd((command.TenantId, number), _ => Guid.NewGuid()))));
}

public class AdyenIntegrationService : IAdyenIntegrationService
{
    // The terminal is a device: each card read there gives a new token of that terminal.
    public Task<CardDetailAdyenIntegrationQueryResponse> GetCardTokenAsync(CardDetailAdyenIntegrationQuery query, CallContext context = default) =>
        Task.FromResult(new CardDetailAdyenIntegrationQueryResponse($"{query.TerminalId:N}-{Guid.NewGuid():N}"));
}

public class CompanyService : ICompanyService
{
    private readonly Dictionary<Guid, CreateCompanyCommand> _companies = new();

    public Task<CreateCompanyCommandResponse> CreateCompanyAsync(CreateCompanyCommand command, CallContext context = default)
    {
        lock (_companies)
        {
            if (!command.AllowDuplicates && _companies.Values.Any(company =>
                    company.TenantId == command.TenantId && company.BusinessNumber == command.BusinessNumber))
                throw Fault.Of(StatusCode.InvalidArgument, $"A company with business number {command.BusinessNumber} exists already");
            var id = Guid.NewGuid();
            _companies[id] = command;
            return Task.FromResult(new CreateCompanyCommandResponse(id));
        }
    }
}

public class ImageService(Seed seed) : IImageService
{
    public Task<DetailEntityImagesQueryResponse> GetEntityImageDetailsAsync(DetailEntityImagesQuery query, CallContext context = default) =>
        Task.FromResult(new DetailEntityImagesQueryResponse(seed.Images.Where(image => image.EntityId == query.EntityId)
            .Select(image => new EntityImageModel(image.Id, image.Url)).ToList()));
}

public class IntegrationService(ILogger<IntegrationService> logger) : IIntegrationService
{
    private readonly ConcurrentDictionary<(Guid OutletId, IntegrationTypes Type), UpdateAccountingDetailsCommand> _details = new();

    public Task UpdateAccountingDetailsAsync(UpdateAccountingDetailsCommand command, CallContext context = default)
    {
        _details[(command.OutletId, command.Type)] = command;
        logger.LogInformation("Accounting details of outlet {OutletId} ({Type}) replaced: {WayOfPayments} ways of payment, {ProductGroups} product groups, {Taxes} taxes, {Fees} fees",
            command.OutletId, command.Type, command.WayOfPayments?.Count ?? 0, command.ProductGroups?.Count ?? 0,
            command.Taxes?.Count ?? 0, command.Fees?.Count ?? 0);
        return Task.CompletedTask;
    }
}

public class OutletClientService(ILogger<OutletClientService> logger) : IOutletClientService
{
    private readonly ConcurrentDictionary<Guid, Guid> _licenseOfVirtualPos = new();

    public Task AssignLicenseCommandAsync(AssignLicenseCommand command, CallContext context = default)
    {
        _licenseOfVirtualPos[command.VirtualPosId] = command.LicenseId;
        logger.LogInformation("Licence {LicenseId} assigned to virtual till {VirtualPosId}", command.LicenseId, command.VirtualPosId);
        return Task.CompletedTask;
    }
}

public class OrderService(Seed seed) : IOrderService
{
    public Task<UnhandledInvoiceOrdersQueryResponse> GetInvoiceUnhandledOrdersAsync(UnhandledInvoiceOrdersQuery query, CallContext context = default) =>
        Task.FromResult(new UnhandledInvoiceOrdersQueryResponse(
            Page(query.OutletId, query.From, query.Offset, query.Limit, order => order.UnhandledInvoice)));

    public Task<DetailedListOrderQueryResponse> GetOrderDetailsByOutletIdAsync(DetailedListOrderQuery query, CallContext context = default) =>
        Task.FromResult(new DetailedListOrderQueryResponse(Page(query.OutletId, query.From, query.Offset, query.Limit, _ => true)));

    public Task<DetailOrderQueryResponse> GetOrderDetailAsync(DetailOrderQuery query, CallContext context = default) =>
        Task.FromResult(Rounded(Find(query.OutletId, query.OrderId)));

    public Task<NoRounding.DetailOrderQueryResponse> GetOrderDetailNoRoundingAsync(NoRounding.DetailOrderQuery query, CallContext context = default)
    {
        var order = Find(query.OutletId, query.OrderId);
        return Task.FromResult(new NoRounding.DetailOrderQueryResponse(order.Id, order.OutletId, order.Created, order.Total));
    }

    private SeedOrder Find(Guid outletId, Guid orderId) =>
        seed.Orders.FirstOrDefault(order => order.Id == orderId && order.OutletId == outletId)
        ?? throw Fault.Of(StatusCode.NotFound, $"Order {orderId} not found in outlet {outletId}");

    private List<DetailOrderQueryResponse> Page(Guid outletId, DateTime? from, int offset, int limit, Func<SeedOrder, bool> filter) =>
        seed.Orders.Where(order => order.OutletId == outletId && (from == null || order.Created >= from) && filter(order))
            .OrderBy(order => order.Created).Skip(offset).Take(limit).Select(Rounded).ToList();

    private static DetailOrderQueryResponse Rounded(SeedOrder order) =>
        new(order.Id, order.OutletId, order.Created, Math.Round(order.Total, 2, MidpointRounding.AwayFromZero));
}

public class CustomerService : ICustomerService
{
    private readonly ConcurrentDictionary<Guid, CreateCompleteCustomerCommand> _customers = new();
    private readonly ConcurrentDictionary<Guid, DateTime> _activated = new();

    public Task<CreateCompleteCustomerCommandResponse> CreateCompleteCustomerAsync(CreateCompleteCustomerCommand command, CallContext context = default)
    {
        _customers[command.Id] = command;
        return Task.FromResult(new CreateCompleteCustomerCommandResponse(command.Id));
    }

    public Task<ActivateCustomerCommandResponse> ActivateCustomerAsync(ActivateCustomerCommand command, CallContext context = default)
    {
        if (!_customers.ContainsKey(command.CustomerId))
            throw Fault.Of(StatusCode.NotFound, $"Customer {command.CustomerId} not found");
        var activated = _activated[command.CustomerId] = DateTime.UtcNow;
        return Task.FromResult(new ActivateCustomerCommandResponse(command.CustomerId, activated));
    }
}

public class IdentityUserService : IIdentityUserService
{
    private readonly ConcurrentDictionary<Guid, CreateIdentityUserCommand> _users = new();

    public Task<CreateIdentityUserCommandResponse> CreateIdentityUserAsync(CreateIdentityUserCommand command, CallContext context = default)
    {
        var id = Guid.NewGuid();
        _users[id] = command;
        return Task.FromResult(new CreateIdentityUserCommandResponse(id));
    }

    public Task AnonymizeIdentityUserAsync(AnonymizeIdentityUserCommand command, CallContext context = default)
    {
        if (!_users.TryGetValue(command.IdentityUserId, out var user))
            throw Fault.Of(StatusCode.NotFound, $"Identity user {command.IdentityUserId} not found");
        _users[command.IdentityUserId] = user with { Email = "", FirstName = "", LastName = "" };
        return Task.CompletedTask;
    }
}
