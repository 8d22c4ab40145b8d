/*
 * Declares the gRPC contract that creates a company from a CreateCompanyCommand and returns the
 * new company's id.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands.Create;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Companies;

[Service]
public interface ICompanyService
{
    Task<CreateCompanyCommandResponse> CreateCompanyAsync(CreateCompanyCommand command, CallContext context = default);
}
