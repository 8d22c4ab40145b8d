using CoreService;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Options;
using Weltetor.Wildcat.Shared.Services;

namespace Weltetor.Wildcat.Core.Communication.Client.Tests;

/// <summary>
/// The stand-in for the core service, hosted in this process on a free 127.0.0.1 port.
/// </summary>
public sealed class StandIn : IAsyncLifetime
{
    /// <summary>
    /// Settings that put a host on a free 127.0.0.1 port with HTTP/2 and keep its log short.
    /// </summary>
    public static readonly string[] FreePort =
    [
        "--Kestrel:Endpoints:Grpc:Url=http://127.0.0.1:0",
        "--Kestrel:Endpoints:Grpc:Protocols=Http2",
        "--Logging:LogLevel:Default=Warning"
    ];

    private readonly WebApplication _app =
        CoreServiceApp.Create([.. FreePort, "--CoreService:UserName=tester", "--CoreService:Password=secret"]);

    public IOptions<ClientOptions> Options => ClientOptionsFor(_app, "tester", "secret", 30);

    public Task InitializeAsync() => _app.StartAsync();

    public Task DisposeAsync() => _app.DisposeAsync().AsTask();

    public static IOptions<ClientOptions> ClientOptionsFor(WebApplication app, string userName, string password, double timeOut) =>
        Microsoft.Extensions.Options.Options.Create(new ClientOptions
        {
            Host = app.Urls.Single(),
            UserName = userName,
            Password = password,
            TimeOut = timeOut,
            AdyenTerminalRequestTimeOut = timeOut
        });
}

public record Correlation(Guid? Id) : IXCorrelationIdProvider
{
    public Guid? CorrelationId => Id;
}
