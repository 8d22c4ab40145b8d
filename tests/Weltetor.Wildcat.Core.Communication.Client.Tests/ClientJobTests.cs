using Serilog.Core;
using Weltetor.Wildcat.Core.Communication.Client.Accounts;
using Weltetor.Wildcat.Core.Communication.Client.AdyenIntegrations;
using Weltetor.Wildcat.Core.Communication.Client.Companies;
using Weltetor.Wildcat.Core.Communication.Client.Images;
using Weltetor.Wildcat.Core.Communication.Client.Integrations;
using Weltetor.Wildcat.Core.Communication.Client.Outlets.Clients.VirtualPoses;
using Weltetor.Wildcat.Core.Communication.Client.Sales.Orders;
using Weltetor.Wildcat.Core.Communication.Client.Users.Customers;
using Weltetor.Wildcat.Core.Communication.Client.Users.IdentityUsers;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands;
using Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;
using Weltetor.Wildcat.Core.Communication.Common.V1.Integrations;
using Weltetor.Wildcat.Shared.Authentication.Enums;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Exceptions;
using Weltetor.Wildcat.Shared.ValueObjects;

namespace Weltetor.Wildcat.Core.Communication.Client.Tests;

/// <summary>
/// One test a job: each client of src/ against the stand-in and its seed.json.
/// </summary>
public class ClientJobTests(StandIn standIn) : IClassFixture<StandIn>
{
    private static readonly Guid Outlet = new("0a000000-0000-0000-0000-000000000001");
    /// <summary>
    /// The tests expect this order to have the unrounded total 310.4567, which the rounding calls
    /// answer as 310.46.
    /// </summary>
    private static readonly Guid Order = new("0d000000-0000-0000-0000-000000000003");
    /// <summary>
    /// xUnit builds a new instance for each test, so each test sends its own correlation id with
    /// all its calls.
    /// </summary>
    private readonly Correlation _correlation = new(Guid.NewGuid());
    private readonly CancellationToken _token = CancellationToken.None;

    [Fact]
    public async Task ConvertAccountNumbers_KeepsTheIdOfANumberInTheTenant()
    {
        using var client = new AccountClient(standIn.Options, Logger.None);
        var tenant = Guid.NewGuid();

        // A fresh tenant keeps ids stored by other tests out of this one. The second call asks
        // again for "1910" alone and must get back the id it got the first time.
        var first = await client.ConvertAccountNumbers(tenant, ["1910", "3001"], _correlation, _token);
        var again = await client.ConvertAccountNumbers(tenant, ["1910"], _correlation, _token);

        Assert.NotEqual(first.AccountIds["1910"], first.AccountIds["3001"]);
        Assert.Equal(first.AccountIds["1910"], again.AccountIds["1910"]);
    }

    [Fact]
    public async Task GetCardDetail_AnswersATokenOfTheTerminal()
    {
        using var client = new AdyenIntegrationClient(standIn.Options, Logger.None);
        var terminal = Guid.NewGuid();

        var card = await client.GetCardDetailAsync(Guid.NewGuid(), Outlet, terminal, _correlation, _token);

        // "N" formats the Guid as 32 hex digits without hyphens, and the token must begin with
        // them.
        Assert.StartsWith(terminal.ToString("N"), card.CardToken);
    }

    [Fact]
    public async Task CreateCompany_ForwardsAllowDuplicates()
    {
        using var client = new CompanyClient(standIn.Options, Logger.None);
        var tenant = Guid.NewGuid();
        // A local function makes both calls send the same company data, so only allowDuplicates
        // differs between them.
        Task<Common.V1.Companies.V0.Commands.Create.CreateCompanyCommandResponse> Create(bool allowDuplicates) =>
            client.CreateCompanyAsync(tenant, "Harbour Cafe", "556677-8899", new EmailAddress("a@b.test"),
                new GeneralAddress("Quay 1", "41101", "Gothenburg"), "SE", "b.test", "+4631", "HC-1", "7300010000001",
                new CompanyMemberModel(Guid.NewGuid()), new CompanyIntegrationModel(IntegrationTypes.Accounting, "x"),
                allowDuplicates, _correlation, _token);

        // The tenant is new, so the first create succeeds even without allowDuplicates.
        var first = await Create(false);
        var duplicate = await Create(true);

        Assert.NotEqual(first.Id, duplicate.Id);
        // The same data without the flag is refused. This only holds after the first create, so
        // the order of the calls matters.
        await Assert.ThrowsAsync<BadRequestException>(() => Create(false));
    }

    [Fact]
    public async Task GetEntityImageDetails_AnswersTheImagesOfTheEntity()
    {
        using var client = new ImageClient(standIn.Options, Logger.None);

        var details = await client.GetEntityImageDetailsAsync(
            new DetailEntityImagesQuery(new Guid("0b000000-0000-0000-0000-000000000001")), _correlation, _token);

        // The order is asserted as well: front.jpg comes before side.jpg.
        Assert.Equal(["http://127.0.0.1:5000/images/front.jpg", "http://127.0.0.1:5000/images/side.jpg"],
            details.Images.Select(image => image.Url));
    }

    [Fact]
    public async Task UpdateAccountingDetails_Completes()
    {
        using var client = new IntegrationClient(standIn.Options, Logger.None);

        // The test passes if no exception is thrown.
        await client.UpdateAccountingDetailsAsync(IntegrationTypes.Accounting, Guid.NewGuid(), Outlet,
            [new AccountSettingWayOfPaymentModel(Guid.NewGuid(), "1910")], [new AccountSettingModel(Guid.NewGuid(), "3001")],
            [], [], _correlation, _token);
    }

    [Fact]
    public async Task AssignLicense_Completes()
    {
        using var client = new VirtualPosClient(standIn.Options, Logger.None);

        await client.AssignLicenseCommandAsync(Guid.NewGuid(), Guid.NewGuid(), _correlation, _token);
    }

    [Fact]
    public async Task GetUnhandledInvoiceOrders_AnswersTheOutletsUnhandledOrdersRounded()
    {
        using var client = new OrderClient(standIn.Options, Logger.None);

        // Three orders are expected, in this order, with totals rounded to two decimals. For
        // example, 310.4567 becomes 310.46.
        var orders = await client.GetUnhandledInvoiceOrdersAsync(Outlet, null, 10, 0, _correlation, _token);

        Assert.Equal([130.00m, 310.46m, 15.51m], orders.Orders.Select(order => order.Total));
    }

    [Fact]
    public async Task GetOrderDetail_RoundsTheTotal_AndAnUnknownOrderIsNotFound()
    {
        using var client = new OrderClient(standIn.Options, Logger.None);

        var order = await client.GetOrderDetailAsync(Outlet, Order, _correlation, _token);

        Assert.Equal((Order, Outlet, 310.46m), (order.Id, order.OutletId, order.Total));
        // A new random Guid matches no order, so the client must raise NotFoundException rather
        // than return an empty result.
        await Assert.ThrowsAsync<NotFoundException>(() => client.GetOrderDetailAsync(Outlet, Guid.NewGuid(), _correlation, _token));
    }

    [Fact]
    public async Task GetOrderDetailsByOutletId_PagesFromTheGivenTime()
    {
        using var client = new OrderClient(standIn.Options, Logger.None);

        // With 2 and 1 and this UTC time, exactly two orders are expected: Order (…03) followed by
        // …04.
        var page = await client.GetOrderDetailsByOutletIdAsync(Outlet, new DateTime(2026, 11, 3, 0, 0, 0, DateTimeKind.Utc),
            2, 1, _correlation, _token);

        Assert.Equal([Order, new Guid("0d000000-0000-0000-0000-000000000004")], page.Orders.Select(order => order.Id));
    }

    [Fact]
    public async Task GetOrderDetailNoRounding_KeepsTheTotal()
    {
        using var client = new OrderClient(standIn.Options, Logger.None);

        var order = await client.GetOrderDetailNoRoundingAsync(Outlet, Order, _correlation, _token);

        // Same order as GetOrderDetail, but with all four decimals kept.
        Assert.Equal(310.4567m, order.Total);
    }

    [Fact]
    public async Task CreateCompleteCustomer_StoresTheCustomerUnderTheCallersId()
    {
        using var client = new CustomerClient(standIn.Options, Logger.None);
        var id = Guid.NewGuid();

        // The id chosen by the caller, not one made by the server, must come back.
        var customer = await CreateCustomer(client, id);

        Assert.Equal(id, customer.Id);
    }

    [Fact]
    public async Task ActivateCustomer_AnswersTheActivationTime()
    {
        using var client = new CustomerClient(standIn.Options, Logger.None);
        var customer = await CreateCustomer(client, Guid.NewGuid());

        var activation = await client.ActivateCustomerAsync(customer.Id, "ada@b.test", _correlation, _token);

        Assert.Equal(customer.Id, activation.Id);
        // The host runs in this process and shares its clock, so the activation time must fall
        // within the last minute.
        Assert.InRange(activation.Activated, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
    }

    [Fact]
    public async Task CreateIdentityUser_AnswersANewId()
    {
        using var client = new IdentityUserClient(standIn.Options, Logger.None);

        var first = await CreateIdentityUser(client);
        var second = await CreateIdentityUser(client);

        // Two identical creates must still get different ids.
        Assert.NotEqual(first.Id, second.Id);
    }

    [Fact]
    public async Task AnonymizeIdentityUser_Completes()
    {
        using var client = new IdentityUserClient(standIn.Options, Logger.None);
        var user = await CreateIdentityUser(client);

        await client.AnonymizeIdentityUserAsync(user.Id, _correlation, _token);
    }

    /// <summary>
    /// Sends the same fixed customer data each time. Only the id differs, so a test can create as
    /// many customers as it needs.
    /// </summary>
    private Task<Common.V1.Users.Customers.V0.Commands.CreateComplete.CreateCompleteCustomerCommandResponse> CreateCustomer(
        CustomerClient client, Guid id) =>
        client.CreateCompleteCustomerAsync(id, DateTime.UtcNow, DateTime.UtcNow, Guid.NewGuid(), new PersonalName("Ada", "Lind"),
            new EmailAddress("ada@b.test"), "+4670", new LanguageCode("sv"), new DateTime(1990, 5, 17), GenderTypes.Female,
            null, null, false, null, _correlation, _token);

    /// <summary>
    /// Every call sends the same user data, and null fills the argument between the correlation and
    /// the token.
    /// </summary>
    private Task<Common.V1.Users.IdentityUsers.V0.Commands.Create.CreateIdentityUserCommandResponse> CreateIdentityUser(
        IdentityUserClient client) =>
        client.CreateIdentityUserAsync("ada@b.test", "Ada", "Lind", "ada-1", AuthenticationProviders.Local, _correlation,
            null, _token);
}
