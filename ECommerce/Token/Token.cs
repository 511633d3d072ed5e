/*
 * Issues and reads HS256 JSON Web Tokens for e-commerce logins. CreateToken Base64-encodes the
 * login and password and compares them with the Login and Password of a shared static
 * ECommerceSettings. On a match it signs a Token carrying the encoded login and an expiry 14 days
 * ahead. DecodeToken checks the signature with the same key and restores the Token. IsTokenExpired
 * and IsKnownUser let callers test its fields.
 */
using Jose;
using Newtonsoft.Json;
using GALBEVIA.ECommerce.Settings;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace GALBEVIA.ECommerce.Token
{
    public class Token
    {
        public string UserName { get; set; }
        public DateTime ExpirationDateUtc { get; set; }

        public Token(string userName, DateTime expirationDateUtc)
        {
            UserName = userName;
            ExpirationDateUtc = expirationDateUtc;
        }
    }

    public static class TokenManager
    {
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly byte[] secretKey = Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER_32_BYTES!");
        /// <summary>
        /// Loaded once when the type initializes, so later changes to the table are not seen by its
        /// Login and Password.
        /// </summary>
        private static ECommerceSettings settings = new ECommerceSettings();
        public static string CreateToken(string login, string pass)
        {
            var userBase64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(login));
            var passBase64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(pass));
            // An empty login or password encodes to "" and gets null; a null one throws in
            // GetBytes before this check.
            if (string.IsNullOrWhiteSpace(userBase64) || string.IsNullOrWhiteSpace(passBase64)) return null;
            if (settings == null) settings = new ECommerceSettings();

            // The stored Login and Password must already be in Base64 form, since the encoded
            // values are compared directly.
            if (!userBase64.Equals(settings.Login) || !passBase64.Equals(settings.Password)) return null;
            else
                return Jose.JWT.Encode(new GALBEVIA.ECommerce.Token.Token(userBase64, DateTime.UtcNow.AddDays(14)), secretKey, JwsAlgorithm.HS256);
        }

        public static Token DecodeToken(string strToken)
        {
            try
            {
                // A bad signature or malformed token throws, and the catch turns that into null.
                // Expiry is not checked here.
                var tk = Jose.JWT.Decode(strToken, secretKey);
                var token = Newtonsoft.Json.JsonConvert.DeserializeObject<Token>(tk);
                return token;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsTokenExpired(DateTime utcDateTime)
        {
            // True once the current time is past the given expiry; both sides are converted to
            // local time before comparing.
            return System.DateTime.Now.ToLocalTime() > utcDateTime.ToLocalTime();
        }

        public static bool IsKnownUser(string user)
        {
            if (settings == null) settings = new ECommerceSettings();
            // The user must be the Base64-encoded form carried in a token's UserName.
            return settings.Login.Equals(user);
        }
        }
        }
