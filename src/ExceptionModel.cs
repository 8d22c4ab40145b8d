/*
 * A plain property bag with no logic: a Guid error code, a message, extra data, an object's id and
 * type, and a nullable timeout.
 */
using Weltetor.Wildcat.Core.Communication.Common;

namespace Weltetor.Wildcat.Core.Communication.Client;

public class ExceptionModel
{
  public Guid ErrorCode { get; set; }
  public string Message { get; set; }
  public object AdditionalData { get; set; }
  public Guid ObjectId { get; set; }
  public Type ObjectType { get; set; }
  public TimeSpan? Timeout { get; set; }
}
