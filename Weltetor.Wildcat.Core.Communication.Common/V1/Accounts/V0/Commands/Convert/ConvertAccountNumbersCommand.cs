using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Accounts.V0.Commands.Convert;

[ProtoContract(SkipConstructor = true)]
public record ConvertAccountNumbersCommand(
    [property: ProtoMember(1)] Guid TenantId,
    [property: ProtoMember(2)] List<string> AccountNumbers);

/// <summary>
/// The id of each converted account number, by number.
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record ConvertAccountNumbersCommandResponse([property: ProtoMember(1)] Dictionary<string, Guid> AccountIds);
