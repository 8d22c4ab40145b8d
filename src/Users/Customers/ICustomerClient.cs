/*
 * Declares a client contract for customers with two asynchronous operations. One creates a
 * complete customer from a full set of fields, and the other activates an existing customer by id
 * and email. Each returns its own typed command response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.Activate;
using Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.CreateComplete;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.Services;
using Weltetor.Wildcat.Shared.ValueObjects;

namespace Weltetor.Wildcat.Core.Communication.Client.Users.Customers;

public interface ICustomerClient
{
    /// <summary>
    /// The caller supplies the id and the created and modified timestamps. deleted, disabled and
    /// saleSourceId are nullable, while dateOfBirth is not.
    /// </summary>
    Task<CreateCompleteCustomerCommandResponse> CreateCompleteCustomerAsync(
        System.Guid id,
        DateTime created,
        DateTime modified,
        System.Guid identityUserId,
        PersonalName name,
        EmailAddress email,
        string telephoneNumber,
        LanguageCode languageCode,
        DateTime dateOfBirth,
        GenderTypes gender,
        DateTime? deleted,
        DateTime? disabled,
        bool companyCustomer,
        System.Guid? saleSourceId,
        IXCorrelationIdProvider correlationIdProvider,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes email as a plain string, unlike creation, which takes EmailAddress.
    /// </summary>
    Task<ActivateCustomerCommandResponse> ActivateCustomerAsync(System.Guid customerId,string email,IXCorrelationIdProvider correlationIdProvider, CancellationToken cancellationToken);
}
