/*
 * Protobuf message naming a licence and the virtual POS it is assigned to.
 */
using ProtoBuf;

namespace Weltetor.Wildcat.Core.Communication.Common.V1.Outlets.Clients.VirtualPoses.V0.Commands.AssignLicense;

[ProtoContract(SkipConstructor = true)]
public record AssignLicenseCommand([property: ProtoMember(1)] Guid LicenseId, [property: ProtoMember(2)] Guid VirtualPosId);
