/*
 * Protobuf message linking a company to an integration of a given type by its external id.
 */
using ProtoBuf;
using Weltetor.Wildcat.Shared.Enums;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Companies.V0.Commands;

[ProtoContract(SkipConstructor = true)]
public record CompanyIntegrationModel(
    [property: ProtoMember(1)] IntegrationTypes Type,
    [property: ProtoMember(2)] string ExternalId);
