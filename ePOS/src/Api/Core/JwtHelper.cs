using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;

namespace ePOS.Api.Core
{
    /// <summary>
    /// Bearer tokens of the REST API: issued by Login, checked by CheckUser. HMAC-SHA256 signed with the
    /// key kept in the app setting "jwt_api_key" (made on the first Login when the setting is empty).
    /// </summary>
    public static class JwtHelper
    {
        public const string KeySettingName = "jwt_api_key";
        private const string Issuer = "ePOS.Api";
        private const string ClaimLevel = "lvl";

        /// <summary>Token for the user; expUnix is its expiry in Unix seconds.</summary>
        public static string Issue(Guid userId, string userName, int level, int ttlSec, out long expUnix, DbScope dbScope)
        {
            string key = AppSetts.GetCachedStr(KeySettingName);
            if (key.IsNOE())
            {
                byte[] b = new byte[32];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(b);
                key = Convert.ToBase64String(b);
                AppSetts.SetStr(null, KeySettingName, key);    // its own transaction: the Login scope runs none, so nothing of it is written
            }

            DateTime exp = DateTime.UtcNow.AddSeconds(ttlSec);
            expUnix = new DateTimeOffset(exp).ToUnixTimeSeconds();
            JwtSecurityToken token = new JwtSecurityToken(Issuer, Issuer,
                new[]
                {
                    new Claim(JwtRegisteredClaimNames.Sub, userId.ToString()),
                    new Claim(JwtRegisteredClaimNames.UniqueName, userName ?? string.Empty),
                    new Claim(ClaimLevel, level.ToString()),
                },
                DateTime.UtcNow, exp,
                new SigningCredentials(new SymmetricSecurityKey(Convert.FromBase64String(key)), SecurityAlgorithms.HmacSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        /// <summary>The caller of a valid, unexpired token; null for a missing, forged or expired one.</summary>
        public static JwtPrincipal Validate(string token)
        {
            string key = AppSetts.GetCachedStr(KeySettingName);
            if (token.IsNOE() || key.IsNOE())
                return null;
            try
            {
                ClaimsPrincipal cp = new JwtSecurityTokenHandler { MapInboundClaims = false }.ValidateToken(token,
                    new TokenValidationParameters
                    {
                        ValidIssuer = Issuer,
                        ValidAudience = Issuer,
                        IssuerSigningKey = new SymmetricSecurityKey(Convert.FromBase64String(key)),
                        ClockSkew = TimeSpan.Zero,
                    }, out SecurityToken _);
                return new JwtPrincipal(Guid.Parse(cp.FindFirst(JwtRegisteredClaimNames.Sub).Value),
                    cp.FindFirst(JwtRegisteredClaimNames.UniqueName)?.Value,
                    int.Parse(cp.FindFirst(ClaimLevel).Value));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
