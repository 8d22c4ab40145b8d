/*
 * Declares the gRPC contract for customers: creating one from a full set of caller-given values,
 * and activating one by id and email, which returns the activation time.
 */
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Configuration;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.Activate;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.CreateComplete;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers;

[Service]
public interface ICustomerService
{
    Task<CreateCompleteCustomerCommandResponse> CreateCompleteCustomerAsync(CreateCompleteCustomerCommand command, CallContext context = default);

    Task<ActivateCustomerCommandResponse> ActivateCustomerAsync(ActivateCustomerCommand command, CallContext context = default);
}
