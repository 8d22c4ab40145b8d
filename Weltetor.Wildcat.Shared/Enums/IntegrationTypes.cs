/*
 * Enumerates integration types; None, the first, is the value 0.
 */
namespace Weltetor.Wildcat.Shared.Enums;

public enum IntegrationTypes
{
    None,
    Accounting,
    PaymentTerminal
}
