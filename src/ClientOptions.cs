/*
 * Settings supplied to the clients through IOptions; the clients shown read TimeOut as a number of
 * seconds.
 */
namespace Weltetor.Wildcat.Core.Communication.Client;

public class ClientOptions
{
  public string? Host { get; set; }
  public string? UserName { get; set; }
  public string? Password { get; set; }
  public double TimeOut { get; set; }
  public double AdyenTerminalRequestTimeOut { get; set; }
}
