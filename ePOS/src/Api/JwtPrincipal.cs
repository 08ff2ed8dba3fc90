/*
 * Immutable holder for an authenticated user's id, name and numeric level, set once by the
 * constructor.
 */
using System;

namespace ePOS.Api
{
  public sealed class JwtPrincipal
  {
    public Guid UserId { get; }
    public string UserName { get; }
    public int Level { get; }
    public JwtPrincipal(Guid userId, string userName, int level)
    {
      this.UserId = userId;
      this.UserName = userName;
      this.Level = level;
    }
  }
}
