/*
 * Enumerates customer genders; Unknown, the first, is the value 0.
 */
namespace Weltetor.Wildcat.Shared.Enums;

public enum GenderTypes
{
    Unknown,
    Female,
    Male,
    Other
}
