/*
 * Declares the code-first gRPC contract that converts a tenant's account numbers to account ids.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Accounts.V0.Commands.Convert;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Accounts;

[Service]
public interface IAccountService
{
    Task<ConvertAccountNumbersCommandResponse> ConvertNumbersToIdsAsync(ConvertAccountNumbersCommand command, CallContext context = default);
}
