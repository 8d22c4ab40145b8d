/*
 * Protobuf value object wrapping a language code; CopyOf returns a shallow copy.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Shared.ValueObjects;

[ProtoContract(SkipConstructor = true)]
public record LanguageCode([property: ProtoMember(1)] string Value)
{
    public LanguageCode CopyOf() => this with { };
}
