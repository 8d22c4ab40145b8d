// Part of the stand-in for the core gRPC service (see Program.cs).
using System.Text;
using Grpc.Core;
using Grpc.Core.Interceptors;
using Newtonsoft.Json;
using ProtoBuf.Grpc.Server;
using Weltetor.Wildcat.Core.Communication.Client;

namespace CoreService;

public static class CoreServiceApp
{
    /// <summary>
    /// Builds the stand-in from appsettings.json and seed.json beside the program; args override the
    /// settings, for example --Kestrel:Endpoints:Grpc:Url=http://127.0.0.1:0 for a free port.
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.Services.AddSingleton(Seed.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        builder.Services.AddSingleton<AccountService>();
        builder.Services.AddSingleton<AdyenIntegrationService>();
        builder.Services.AddSingleton<CompanyService>();
        builder.Services.AddSingleton<ImageService>();
        builder.Services.AddSingleton<IntegrationService>();
        builder.Services.AddSingleton<OutletClientService>();
        builder.Services.AddSingleton<OrderService>();
        builder.Services.AddSingleton<CustomerService>();
        builder.Services.AddSingleton<IdentityUserService>();
        builder.Services.AddCodeFirstGrpc(options => options.Interceptors.Add<BasicAuthInterceptor>());

        var app = builder.Build();
        app.MapGrpcService<AccountService>();
        app.MapGrpcService<AdyenIntegrationService>();
        app.MapGrpcService<CompanyService>();
        app.MapGrpcService<ImageService>();
        app.MapGrpcService<IntegrationService>();
        app.MapGrpcService<OutletClientService>();
        app.MapGrpcService<OrderService>();
        app.MapGrpcService<CustomerService>();
        app.MapGrpcService<IdentityUserService>();
        return app;
    }
}

/// <summary>
/// Lets a call through only with the Basic credentials of CoreService:UserName and Password.
/// </summary>
public class BasicAuthInterceptor(IConfiguration configuration) : Interceptor
{
    public override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request,
        ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
        var credentials = $"{configuration["CoreService:UserName"]}:{configuration["CoreService:Password"]}";
        if (context.RequestHeaders.GetValue("authorization") != "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials)))
            throw Fault.Of(StatusCode.Unauthenticated, "Wrong user name or password");
        return continuation(request, context);
    }
}

/// <summary>
/// A failure as the core service reports it: the status, and the exception model as JSON in the
/// applicationexception trailer.
/// </summary>
public static class Fault
{
    public static RpcException Of(StatusCode status, string message) =>
        new(new Status(status, message),
            new Metadata { { "applicationexception", JsonConvert.SerializeObject(new ExceptionModel { Message = message }) } });
}
