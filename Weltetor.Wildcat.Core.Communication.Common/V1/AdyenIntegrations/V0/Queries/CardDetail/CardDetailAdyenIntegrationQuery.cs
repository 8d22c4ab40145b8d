/*
 * Holds the protobuf messages of the card-detail call: the query names a tenant, an outlet and a
 * terminal by id, and the response carries one card token.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.AdyenIntegrations.V0.Queries.CardDetail;

[ProtoContract(SkipConstructor = true)]
public record CardDetailAdyenIntegrationQuery(
    [property: ProtoMember(1)] Guid TenantId,
    [property: ProtoMember(2)] Guid OutletId,
    [property: ProtoMember(3)] Guid TerminalId);

[ProtoContract(SkipConstructor = true)]
public record CardDetailAdyenIntegrationQueryResponse([property: ProtoMember(1)] string CardToken);
