/*
 * Protobuf message for one image of an entity: its id and url.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;

[ProtoContract(SkipConstructor = true)]
public record EntityImageModel([property: ProtoMember(1)] Guid Id, [property: ProtoMember(2)] string Url);
