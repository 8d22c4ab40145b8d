/*
 * Protobuf value object wrapping an email string; CopyOf returns a shallow copy.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Shared.ValueObjects;

[ProtoContract(SkipConstructor = true)]
public record EmailAddress([property: ProtoMember(1)] string Value)
{
    public EmailAddress CopyOf() => this with { };
}
