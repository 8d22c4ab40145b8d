/*
 * Protobuf value object holding a first and a last name; CopyOf returns a shallow copy made with a
 * with expression.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Shared.ValueObjects;

[ProtoContract(SkipConstructor = true)]
public record PersonalName([property: ProtoMember(1)] string FirstName, [property: ProtoMember(2)] string LastName)
{
    public PersonalName CopyOf() => this with { };
}
