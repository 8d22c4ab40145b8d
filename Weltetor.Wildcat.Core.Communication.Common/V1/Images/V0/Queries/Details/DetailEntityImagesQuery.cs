using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Images.V0.Queries.Details;

[ProtoContract(SkipConstructor = true)]
public record DetailEntityImagesQuery([property: ProtoMember(1)] Guid EntityId);

/// <summary>
/// The images of the entity; an empty list arrives as null.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record DetailEntityImagesQueryResponse([property: ProtoMember(1)] List<EntityImageModel> Images);
