/*
 * Protobuf value object for a postal address made of street, postal code and city.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Shared.ValueObjects;

[ProtoContract(SkipConstructor = true)]
public record GeneralAddress(
    [property: ProtoMember(1)] string Street,
    [property: ProtoMember(2)] string PostalCode,
    [property: ProtoMember(3)] string City);
