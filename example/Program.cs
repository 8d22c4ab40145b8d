// Calls each client operation once against the core service and prints what it returns. The host
// is the first argument, by default the stand-in of stubs/CoreService, whose credentials it uses.
using Microsoft.Extensions.Options;
using Serilog;
using Weltetor.Wildcat.Core.Communication.Client;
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
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0;
using Weltetor.Wildcat.Shared.Authentication.Enums;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Services;
using Weltetor.Wildcat.Shared.ValueObjects;

// Every client below is built from this one options instance.
var options = Options.Create(new ClientOptions
{
    Host = args.Length > 0 ? args[0] : "http://127.0.0.1:5000",
    UserName = "wildcat",
    Password = "stand-in",
    TimeOut = 30,
    AdyenTerminalRequestTimeOut = 60
});
var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
// One correlation id for the whole run, given to every call below.
var correlation = new CorrelationIdProvider(Guid.NewGuid());
var token = CancellationToken.None;
// A new tenant on each run matters wherever state is kept per tenant: CoreService's AccountService
// gives known numbers new ids under a new tenant, and its CompanyService refuses a repeated
// business number only within one tenant.
var tenantId = Guid.NewGuid();
// An outlet, one of its orders and an entity with images, from the stand-in's seed.json.
var outletId = new Guid("0a000000-0000-0000-0000-000000000001");
// Both order-detail calls below read this order; with CoreService, a total of 12.345 prints as
// 12.35 from the rounded call and as 12.345 from the other.
var orderId = new Guid("0d000000-0000-0000-0000-000000000003");
var entityId = new Guid("0b000000-0000-0000-0000-000000000001");

// Using declarations dispose the clients when the top-level statements end, in reverse order of
// declaration.
using var accounts = new AccountClient(options, logger);
var accountIds = await accounts.ConvertAccountNumbers(tenantId, ["1910", "3001"], correlation, token);
Console.WriteLine($"Account ids: {string.Join(", ", accountIds.AccountIds)}");

using var terminal = new AdyenIntegrationClient(options, logger);
Console.WriteLine(await terminal.GetCardDetailAsync(tenantId, outletId, Guid.NewGuid(), correlation, token));

using var companies = new CompanyClient(options, logger);
// This id is reused as the company member and as the customer's identity user; it is not the id
// the identity user call returns.
var identityUserId = Guid.NewGuid();
Console.WriteLine(await companies.CreateCompanyAsync(tenantId, "Harbour Cafe", "556677-8899",
    new EmailAddress("invoices@harbourcafe.test"), new GeneralAddress("Quay 1", "41101", "Gothenburg"), "SE",
    "harbourcafe.test", "+46311234567", "HC-1", "7300010000001", new CompanyMemberModel(identityUserId),
    new CompanyIntegrationModel(IntegrationTypes.Accounting, "acc-42"), false, correlation, token));

using var images = new ImageClient(options, logger);
var imageDetails = await images.GetEntityImageDetailsAsync(new DetailEntityImagesQuery(entityId), correlation, token);
// An entity without images gets null for Images, and string.Join throws on null, so ?? []
// substitutes an empty list.
Console.WriteLine($"Images: {string.Join(", ", imageDetails.Images ?? [])}");

using var integrations = new IntegrationClient(options, logger);
// The fees list is empty; an empty list reaches the service as null, which CoreService's
// IntegrationService logs as 0 fees.
await integrations.UpdateAccountingDetailsAsync(IntegrationTypes.Accounting, tenantId, outletId,
    [new AccountSettingWayOfPaymentModel(Guid.NewGuid(), "1910")], [new AccountSettingModel(Guid.NewGuid(), "3001")],
    [new AccountSettingModel(Guid.NewGuid(), "2611")], [], correlation, token);
Console.WriteLine("Accounting details updated");

using var virtualPoses = new VirtualPosClient(options, logger);
var licenseId = Guid.NewGuid();
await virtualPoses.AssignLicenseCommandAsync(licenseId, Guid.NewGuid(), correlation, token);
Console.WriteLine($"Licence {licenseId} assigned");

using var orders = new OrderClient(options, logger);
// A null From sets no lower time bound, so this asks for the first ten unhandled-invoice orders of
// the outlet, oldest first.
var unhandled = await orders.GetUnhandledInvoiceOrdersAsync(outletId, null, 10, 0, correlation, token);
Console.WriteLine($"Unhandled invoice orders: {string.Join(", ", unhandled.Orders ?? [])}");
Console.WriteLine(await orders.GetOrderDetailAsync(outletId, orderId, correlation, token));
// Example: with orders created on 2, 3, 4, 5 and 6 November, From drops the 2nd, the offset skips
// the 3rd and the limit returns the 4th and 5th.
var page = await orders.GetOrderDetailsByOutletIdAsync(outletId, new DateTime(2026, 11, 3, 0, 0, 0, DateTimeKind.Utc), 2, 1, correlation, token);
Console.WriteLine($"Orders from 3 November, the first skipped, at most two: {string.Join(", ", page.Orders ?? [])}");
Console.WriteLine(await orders.GetOrderDetailNoRoundingAsync(outletId, orderId, correlation, token));

using var customers = new CustomerClient(options, logger);
var now = DateTime.UtcNow;
// The caller picks the customer id; the three nulls leave Deleted, Disabled and SaleSourceId
// unset.
var customer = await customers.CreateCompleteCustomerAsync(Guid.NewGuid(), now, now, identityUserId,
    new PersonalName("Ada", "Lind"), new EmailAddress("ada@harbourcafe.test"), "+46701234567", new LanguageCode("sv"),
    new DateTime(1990, 5, 17), GenderTypes.Female, null, null, true, null, correlation, token);
Console.WriteLine(customer);
// This call must follow creation: CoreService's CustomerService answers NotFound for an id it has
// not stored, and it ignores the email.
Console.WriteLine(await customers.ActivateCustomerAsync(customer.Id, "ada@harbourcafe.test", correlation, token));

using var identityUsers = new IdentityUserClient(options, logger);
// Here the correlation provider comes before the optional company, not just before the token as in
// the other calls.
var identityUser = await identityUsers.CreateIdentityUserAsync("ada@harbourcafe.test", "Ada", "Lind", "ada-1",
    AuthenticationProviders.Local, correlation, new CompanyModel(Guid.NewGuid(), "Harbour Cafe"), token);
Console.WriteLine(identityUser);
// This call uses the returned id; CoreService's IdentityUserService answers NotFound for an
// unknown id and otherwise blanks the email and both names.
await identityUsers.AnonymizeIdentityUserAsync(identityUser.Id, correlation, token);
Console.WriteLine($"Identity user {identityUser.Id} anonymized");

/// <summary>
/// Holds the correlation id of this run.
/// </summary>
class CorrelationIdProvider(Guid id) : IXCorrelationIdProvider
{
    public Guid? CorrelationId => id;
}
