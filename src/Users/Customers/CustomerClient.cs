/*
 * Sends customer creation and activation commands to a remote gRPC customer service. The
 * constructor turns the configured TimeOut, in seconds, into a TimeSpan that both methods use.
 * Each method builds its command, creates a code-first proxy over the channel inherited from
 * BaseClient, and awaits the call inside the base class's error handling. The call context comes
 * from the correlation id provider, that timeout and the caller's token.
 */
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.Activate;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.CreateComplete;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Services;
using Weltetor.Wildcat.Shared.ValueObjects;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;

namespace Weltetor.Wildcat.Core.Communication.Client.Users.Customers;

public class CustomerClient : 
  BaseClient, 
  ICustomerClient
{
  private readonly TimeSpan _timeout;
  
  public CustomerClient(IOptions<ClientOptions> options, ILogger logger) 
    : base(options, logger)
  {
    _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
  }

  public async Task<CreateCompleteCustomerCommandResponse> CreateCompleteCustomerAsync
  (
    Guid id,
    DateTime created, 
    DateTime modified,
    Guid identityUserId, 
    PersonalName? name, 
    EmailAddress? email,
    string telephoneNumber, 
    LanguageCode? languageCode,
    DateTime dateOfBirth, 
    GenderTypes gender, 
    DateTime? deleted, 
    DateTime? disabled,
    bool companyCustomer,
    Guid? saleSourceId,
    IXCorrelationIdProvider correlationIdProvider,
    CancellationToken cancellationToken
  )
  {
    // Name, email and language code pass through CopyOf, and the null-conditional operator makes a
    // null argument stay null in the command rather than throw.
    var command = new CreateCompleteCustomerCommand
    (
      id,
      created, 
      modified,
      identityUserId, 
      name?.CopyOf(), 
      email?.CopyOf(),
      telephoneNumber, 
      languageCode?.CopyOf(), 
      dateOfBirth, 
      gender, 
      deleted, 
      disabled,
      companyCustomer,
      saleSourceId
    );

    // The proxy is created per call from the shared channel.
    var customerService = 
      GrpcClientFactory.CreateGrpcService<ICustomerService>(_grpcChannel);

    return await ExecuteWithErrorHandlingAsync(async () =>    
      await customerService.CreateCompleteCustomerAsync
      (
        command, GetCallContext(correlationIdProvider, _timeout, cancellationToken)
      )
    );    
  }
  
  /// <summary>
  /// Sends only the customer id and an email string; the email is a raw string here, not the
  /// EmailAddress value object that the creation method takes.
  /// </summary>
  public async Task<ActivateCustomerCommandResponse> ActivateCustomerAsync
  (Guid customerId
    , string email
    , IXCorrelationIdProvider correlationIdProvider
    , CancellationToken cancellationToken
  )
  {
    var command = new ActivateCustomerCommand
    (
      customerId,
      email
    );

    var customerService = 
      GrpcClientFactory.CreateGrpcService<ICustomerService>(_grpcChannel);

    // The response from the service is returned to the caller as produced by the base
    // error-handling wrapper.
    return await ExecuteWithErrorHandlingAsync(async () =>    
      await customerService.ActivateCustomerAsync
      (
        command, GetCallContext(correlationIdProvider, _timeout, cancellationToken)
      )
    );
  }
}
