/*
 * Sends company-creation requests to a remote gRPC company service. The constructor turns the
 * configured TimeOut into a TimeSpan that is reused for every call. CreateCompanyAsync packs its
 * arguments into a CreateCompanyCommand and builds a code-first service proxy over the channel
 * inherited from BaseClient. It then runs the call through the base class's error handling, with a
 * call context built from the correlation id provider, the timeout and the cancellation token.
 */
using Weltetor.Wildcat.Core.Communication.Common;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands.Create;
using Weltetor.Wildcat.Shared.Services;
using Weltetor.Wildcat.Shared.ValueObjects;
using Microsoft.Extensions.Options;
using ProtoBuf.Grpc.Client;
using Serilog;
using CompanyIntegrationModel = Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands.CompanyIntegrationModel;

namespace Weltetor.Wildcat.Core.Communication.Client.Companies;

public class CompanyClient : 
  BaseClient, 
  ICompanyClient
{
  private readonly TimeSpan _timeout;
  
  public CompanyClient(IOptions<ClientOptions> options, ILogger logger) 
    : base(options, logger)
  {
    // TimeOut counts seconds, so 30 gives a 30-second span and 2.5 gives 2.5 seconds.
    _timeout = TimeSpan.FromSeconds(options.Value.TimeOut);
  }
	
  public async Task<CreateCompanyCommandResponse> CreateCompanyAsync
  (
    Guid tenantId,
    string name, 
    string businessNumber, 
    EmailAddress? invoiceEmail, 
    GeneralAddress? companyAddress,
    string countryCode, 
    string emailDomain, 
    string phoneNumber,
    string companyReference,
    string gLN,
    CompanyMemberModel companyMember, 
    CompanyIntegrationModel companyIntegration, 
    bool allowDuplicates,
    IXCorrelationIdProvider correlationIdProvider,
    CancellationToken cancellationToken
  )
  {
    // The arguments go to the command in the same order as this method's parameters, with
    // allowDuplicates last.
    var command = new CreateCompanyCommand
    (
      tenantId,
      name, 
      businessNumber, 
      invoiceEmail, 
      companyAddress,
      countryCode, 
      emailDomain, 
      phoneNumber,
      companyReference,
      gLN,  
      companyMember, 
      companyIntegration, 
      allowDuplicates
    );

    // A new proxy is made on each call over the shared channel and is not kept in a field.
    var companyService = 
      GrpcClientFactory.CreateGrpcService<ICompanyService>(_grpcChannel);

    return await ExecuteWithErrorHandlingAsync(async () =>    
      await companyService.CreateCompanyAsync
      (
        command, GetCallContext(correlationIdProvider, _timeout, cancellationToken)
      )
    );
  }
}
