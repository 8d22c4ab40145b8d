/*
 * Sends identity-user creation and anonymization commands to a remote gRPC identity-user service.
 * Both methods build a command, create a code-first proxy over the channel inherited from
 * BaseClient, and await the call through the base class's error handling. The call context is
 * built from the correlation id provider, the shared timeout and the cancellation token. The
 * timeout comes from TimeOut in seconds and is fixed at construction.
 */
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Anonymize;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.IdentityUsers.V0.Commands.Create;
using Weltetor.Wildcat.Shared.Authentication.Enums;
using Weltetor.Wildcat.Shared.Exceptions;
using Weltetor.Wildcat.Shared.Services;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Users.IdentityUsers;

public class IdentityUserClient : 
  BaseClient, 
  IIdentityUserClient
{
  private readonly TimeSpan _timeout;
  
  public IdentityUserClient(IOptions<ClientOptions> options, ILogger logger) 
    : base(options, logger)
  {
    _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
  }
  
  /// <summary>
  /// The company argument is nullable and comes after correlationIdProvider, so callers that pass
  /// arguments by position must keep that order; the command takes company last.
  /// </summary>
  public async Task<CreateIdentityUserCommandResponse> CreateIdentityUserAsync
  (string email
    , string firstName
    , string lastName
    , string providerUserId
    , AuthenticationProviders provider
    , IXCorrelationIdProvider correlationIdProvider
    , CompanyModel? company
    , CancellationToken cancellationToken
  )
  {
    var command = new CreateIdentityUserCommand
    (
      email,
      firstName,
      lastName,
      providerUserId,
      provider,
      company
    );

    var identityUserService = 
      GrpcClientFactory.CreateGrpcService<IIdentityUserService>(_grpcChannel);

    return await ExecuteWithErrorHandlingAsync(async () =>    
      await identityUserService.CreateIdentityUserAsync
      (
        command, GetCallContext(correlationIdProvider, _timeout, cancellationToken)
      )
    );   
  }
  
  /// <summary>
  /// Returns only a Task, so callers get completion or an exception from the wrapper but no
  /// response object.
  /// </summary>
  public async Task AnonymizeIdentityUserAsync
  (Guid identityUserId
    , IXCorrelationIdProvider correlationIdProvider
    , CancellationToken cancellationToken
  )
  {
    var command = new AnonymizeIdentityUserCommand(identityUserId);
    
    var identityUserService = 
      GrpcClientFactory.CreateGrpcService<IIdentityUserService>(_grpcChannel);

    // This uses the same error-handling wrapper as the creation method, but the awaited result is
    // not returned.
    await ExecuteWithErrorHandlingAsync(async () =>    
      await identityUserService.AnonymizeIdentityUserAsync
      (
        command, GetCallContext(correlationIdProvider, _timeout, cancellationToken)
      )
    );   
  }
}
