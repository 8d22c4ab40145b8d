/*
 * Protobuf messages for creating a customer: the request carries the whole record, from id and
 * timestamps to deletion and disabling times, and the response only the id. The value objects and
 * the nullable members may be null; protobuf-net writes no field for a null member, so it arrives
 * as null.
 */
using ProtoBuf;
using Weltetor.Wildcat.Shared.Enums;
using Weltetor.Wildcat.Shared.ValueObjects;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Users.Customers.V0.Commands.CreateComplete;

/// <summary>
/// Creates a customer with every stored value given by the caller, its id included.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record CreateCompleteCustomerCommand(
    [property: ProtoMember(1)] Guid Id,
    [property: ProtoMember(2)] DateTime Created,
    [property: ProtoMember(3)] DateTime Modified,
    [property: ProtoMember(4)] Guid IdentityUserId,
    [property: ProtoMember(5)] PersonalName? Name,
    [property: ProtoMember(6)] EmailAddress? Email,
    [property: ProtoMember(7)] string TelephoneNumber,
    [property: ProtoMember(8)] LanguageCode? LanguageCode,
    [property: ProtoMember(9)] DateTime DateOfBirth,
    [property: ProtoMember(10)] GenderTypes Gender,
    [property: ProtoMember(11)] DateTime? Deleted,
    [property: ProtoMember(12)] DateTime? Disabled,
    [property: ProtoMember(13)] bool CompanyCustomer,
    [property: ProtoMember(14)] Guid? SaleSourceId);

[ProtoContract(SkipConstructor = true)]
public record CreateCompleteCustomerCommandResponse([property: ProtoMember(1)] Guid Id);
