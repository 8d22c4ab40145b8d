/*
 * Runs the account client against an in-process gRPC host whose service fails on demand, and
 * checks how each failure reaches the caller. The first account number sent names the status code
 * the service answers with. A second number makes the service add a JSON trailer. Since the
 * service records the request headers of its latest call, the tests can also check the credentials
 * and correlation id the client sends, how many timers calls leave behind, and what a zero timeout
 * does.
 */
using System.Net;
using Grpc.Core;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Server;
using Serilog.Core;
using Weltetor.Wildcat.Core.Communication.Client.Accounts;
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts;
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts.V0.Commands.Convert;
using Weltetor.Wildcat.Shared.Exceptions;

namespace Weltetor.Wildcat.Core.Communication.Client.Tests;

/// <summary>
/// A test account service: the first account number names the status to answer with, a second one
/// adds the applicationexception trailer. It keeps the headers of the last call.
/// </summary>
public class FaultingAccountService : IAccountService
{
    /// <summary>
    /// The trailer model carries this code, and the BadRequest and NotFound rows expect to find it
    /// on the exception they get.
    /// </summary>
    public static readonly Guid ErrorCode = new("0f000000-0000-0000-0000-000000000001");

    /// <summary>
    /// Every call overwrites this, and the host shares one instance, so a test must read it
    /// straight after its own call.
    /// </summary>
    public Metadata? Headers { get; private set; }

    public Task<ConvertAccountNumbersCommandResponse> ConvertNumbersToIdsAsync(ConvertAccountNumbersCommand command, CallContext context = default)
    {
        Headers = context.ServerCallContext!.RequestHeaders;
        // The first account number must be a StatusCode name such as "OK" or "NotFound". An empty
        // list fails on the index.
        var status = Enum.Parse<StatusCode>(command.AccountNumbers[0]);
        if (status == StatusCode.OK)
            return Task.FromResult(new ConvertAccountNumbersCommandResponse([]));
        var model = new ExceptionModel
        {
            ErrorCode = ErrorCode, Message = "refused", ObjectId = Guid.NewGuid(), ObjectType = typeof(ClientOptions),
            Timeout = TimeSpan.FromSeconds(5)
        };
        // Only the count matters here: any second number turns the trailer on, whatever its value.
        var trailers = command.AccountNumbers.Count > 1
            ? new Metadata { { "applicationexception", JsonConvert.SerializeObject(model) } }
            : new Metadata();
        // "no trailer" is the status detail. The Internal row, which has no trailer, expects it as
        // the exception message.
        throw new RpcException(new Status(status, "no trailer"), trailers);
    }
}

/// <summary>
/// Hosts one FaultingAccountService on its own free port for the tests of BaseClientTests.
/// </summary>
public sealed class FaultingHost : IAsyncLifetime
{
    public FaultingHost()
    {
        // FreePort asks for port 0, so the OS picks the port.
        var builder = WebApplication.CreateBuilder(StandIn.FreePort);
        // Property initialisers run before the constructor body, so Service already exists here.
        // Registering that instance as a singleton makes the mapped gRPC service the same object
        // the tests read Headers from.
        builder.Services.AddSingleton(Service);
        builder.Services.AddCodeFirstGrpc();
        App = builder.Build();
        App.MapGrpcService<FaultingAccountService>();
    }

    public FaultingAccountService Service { get; } = new();
    public WebApplication App { get; }

    /// <summary>
    /// The real address is only known once StartAsync has bound it. ClientOptionsFor reads it from
    /// App.Urls.
    /// </summary>
    public Task InitializeAsync() => App.StartAsync();

    public Task DisposeAsync() => App.DisposeAsync().AsTask();
}

public class BaseClientTests(FaultingHost host) : IClassFixture<FaultingHost>
{
    /// <summary>
    /// Each row gives the status, whether a trailer is sent, the exact exception type, its HTTP
    /// status, and text the chosen detail must contain.
    /// </summary>
    public static TheoryData<StatusCode, bool, Type, int, string> Failures => new()
    {
        { StatusCode.Cancelled, true, typeof(RequestException), 499, "refused" },
        { StatusCode.InvalidArgument, true, typeof(BadRequestException), 400, FaultingAccountService.ErrorCode.ToString() },
        { StatusCode.Unauthenticated, true, typeof(UnauthorizedException), 401, "refused" },
        { StatusCode.NotFound, true, typeof(NotFoundException), 404, FaultingAccountService.ErrorCode.ToString() },
        { StatusCode.Unavailable, true, typeof(LockedException), 423, "00:00:05 ClientOptions" },
        { StatusCode.DataLoss, true, typeof(RequestException), 424, "model: refused" },
        { StatusCode.Internal, false, typeof(RequestException), 424, "no trailer" }
    };

    [Theory]
    [MemberData(nameof(Failures))]
    public async Task HandleRpcException_MapsStatusAndTrailer(StatusCode status, bool trailer, Type type, int httpStatus, string detail)
    {
        using var client = new AccountClient(StandIn.ClientOptionsFor(host.App, "ab", "cd", 30), Logger.None);

        // ThrowsAnyAsync also accepts subclasses of RequestException. The exact type is pinned on
        // the next lines.
        var exception = await Assert.ThrowsAnyAsync<RequestException>(() => client.ConvertAccountNumbers(Guid.NewGuid(),
            trailer ? [status.ToString(), "trailer"] : [status.ToString()], new Correlation(null), default));

        Assert.Equal(type, exception.GetType());
        Assert.Equal(httpStatus, (int)exception.StatusCode);
        // The switch tries the specific exception types before the Details pattern. For example, a
        // LockedException is checked by its timeout and object type name ("00:00:05
        // ClientOptions"), not by its Details.
        Assert.Contains(detail, exception switch
        {
            BadRequestException badRequest => badRequest.ErrorCode.ToString(),
            NotFoundException notFound => notFound.ErrorCode.ToString(),
            LockedException locked => $"{locked.Timeout} {locked.ObjectType?.Name}",
            { Details: ExceptionModel model } => $"model: {model.Message}",
            _ => exception.Message
        });
    }

    [Theory]
    [InlineData("0c000000-0000-0000-0000-000000000001")]
    [InlineData(null)]
    public async Task GetCallContext_SendsBasicCredentialsAndTheCorrelationIdItHolds(string? correlationId)
    {
        using var client = new AccountClient(StandIn.ClientOptionsFor(host.App, "ab", "cd", 30), Logger.None);

        await client.ConvertAccountNumbers(Guid.NewGuid(), ["OK"],
            new Correlation(correlationId == null ? null : Guid.Parse(correlationId)), default);

        // This is the exact authorization value expected for the "ab"/"cd" credentials.
        Assert.Equal("Basic YWI6Y2Q=", host.Service.Headers!.GetValue("authorization"));
        // In the null case the header must be absent: GetValue then returns null, which equals the
        // null parameter.
        Assert.Equal(correlationId, host.Service.Headers.GetValue("x-correlation-id"));
    }

    [Fact]
    public async Task GetCallContext_ReleasesItsTimerWhenTheCallEnds()
    {
        using var client = new AccountClient(StandIn.ClientOptionsFor(host.App, "ab", "cd", 30), Logger.None);
        using var caller = new CancellationTokenSource();
        // This warm-up call comes before the count is taken, so timers from setting up the
        // connection are not counted.
        await client.ConvertAccountNumbers(Guid.NewGuid(), ["OK"], new Correlation(null), caller.Token);
        var timers = Timer.ActiveCount;

        for (var call = 0; call < 50; call++)
            await client.ConvertAccountNumbers(Guid.NewGuid(), ["OK"], new Correlation(null), caller.Token);

        // The bound leaves room for other timers in the process, but the test still fails if each
        // of the 50 calls leaves one behind.
        Assert.True(Timer.ActiveCount - timers < 25, $"{Timer.ActiveCount - timers} timers left");
    }

    [Fact]
    public async Task ATimeOutOfZero_EndsInFailedDependency()
    {
        // A timeout of 0 seconds. Even the "OK" call is expected to fail, with 424
        // FailedDependency.
        using var client = new AccountClient(StandIn.ClientOptionsFor(host.App, "ab", "cd", 0), Logger.None);

        var exception = await Assert.ThrowsAsync<RequestException>(() =>
            client.ConvertAccountNumbers(Guid.NewGuid(), ["OK"], new Correlation(null), default));

        Assert.Equal(HttpStatusCode.FailedDependency, exception.StatusCode);
    }
}
