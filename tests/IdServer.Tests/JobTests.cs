/*
 * Runs the token server end to end through WebApplicationFactory, which hosts Startup in memory
 * and hands out HttpClients that call it without a network. Each test makes its own client with
 * redirects turned off, so it reads Location headers itself and keeps the sign-in cookie between
 * calls on that client. Tests that need other settings derive a factory through WithSettings. Post
 * and Token send the two kinds of request the server takes, JSON to the api/Authenticate
 * controller and forms to the token endpoint, and reduce each answer to what the assertions
 * compare. A password changed through the client proxy service stays changed outside this process,
 * so the password test puts it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace IdServer.Tests
{
    /// <summary>
    /// The jobs of the token server, through the program as Startup joins it. All but the first three
    /// need the client proxy stand-in running at WCFConnection:Address (stubs/with-standin).
    /// </summary>
    public class JobTests : IClassFixture<WebApplicationFactory<Startup>>
    {
        /// <summary>
        /// Authorize callbacks that the login endpoint resolves to an authorization context; one
        /// names OperatorClient and one names WebClient, and the tests below show that the named
        /// client changes what happens to the same user.
        /// </summary>
        private const string OperatorReturnUrl = "http://localhost/connect/authorize/callback?client_id=OperatorClient&redirect_uri=http%3A%2F%2Flocalhost%3A4200%2Fcallback&response_type=code&scope=openid%20api";
        private const string CheckReturnUrl = "http://localhost/connect/authorize/callback?client_id=WebClient&redirect_uri=http%3A%2F%2Flocalhost%3A4200%2Fcallback&response_type=code&scope=openid%20api";

        private readonly WebApplicationFactory<Startup> _factory;

        public JobTests(WebApplicationFactory<Startup> factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task Test_AnswersOk()
        {
            Assert.Equal("OK", await Client().GetStringAsync("/api/Test"));
        }

        [Fact]
        public async Task InternalClient_TokenCarriesInternalSessionAndExpiries()
        {
            var (status, token) = await Token(Client(), ("grant_type", "client_credentials"), ("client_id", "InternalClient"), ("client_secret", "secret"), ("scope", "api"));

            Assert.Equal(HttpStatusCode.OK, status);
            // Sessions of the internal client end in id=IC, not in a number, as operator logons do
            // in the password test below.
            Assert.Matches("^uuid:[0-9a-f-]{36};id=IC$", SessionId(token));
            Assert.Equal(3600, token.GetProperty("absolute_token_expires_in").GetInt32());
            Assert.True(token.TryGetProperty("refresh_token_expires_in", out _));
        }

        [Fact]
        public async Task RejectedAuthorizeRequest_ReachesErrorPage()
        {
            var client = Client();
            // An unknown client_id is not sent back to its unchecked redirect_uri but to the
            // ErrorUrl set in Startup; following its errorId gives the error as JSON.
            var redirect = await client.GetAsync("/connect/authorize?client_id=Unknown&redirect_uri=http%3A%2F%2Flocalhost%3A4200%2Fcallback&response_type=code&scope=openid");
            Assert.StartsWith("http://localhost/api/Authenticate/Error?errorId=", redirect.Headers.Location.ToString());

            var error = await client.GetFromJsonAsync<JsonElement>(redirect.Headers.Location);
            Assert.Equal("unauthorized_client", error.GetProperty("error").GetString());
        }

        [Fact]
        public async Task Login_SignsInForAuthorizationCode_AndLogoutSignsOut()
        {
            var client = Client();
            // Five logins may leave at most one more established connection to the client proxy,
            // so the server may not keep one open for each call.
            int connections = OpenProxyConnections();
            Assert.Equal("FAIL/WrongUsernameOrPassword", await Post(client, "", new { Username = "operator", Password = "wrong", ReturnUrl = OperatorReturnUrl }));
            // Even with the right password, a ReturnUrl that is not an authorize callback gives
            // NO_CONTEXT_FOUND, and so does the right callback on another host and port.
            Assert.Equal("FAIL/NO_CONTEXT_FOUND", await Post(client, "", new { Username = "operator", Password = "operator-pw", ReturnUrl = "http://localhost/connect/token" }));
            Assert.Equal("FAIL/NO_CONTEXT_FOUND", await Post(client, "", new { Username = "operator", Password = "operator-pw", ReturnUrl = OperatorReturnUrl.Replace("http://localhost/", "http://localhost:4200/") }));
            Assert.Equal("SUCCESS/", await Post(client, "", new { Username = "checker", Password = "checker-pw", ReturnUrl = CheckReturnUrl }));
            Assert.Equal("SUCCESS/", await Post(client, "", new { Username = "operator", Password = "operator-pw", ReturnUrl = OperatorReturnUrl }));
            Assert.InRange(OpenProxyConnections(), 0, connections + 1);

            // The sign-in cookie from the login above lets the authorize callback issue a code to
            // redirect_uri.
            var code = await client.GetAsync(OperatorReturnUrl);
            Assert.StartsWith("http://localhost:4200/callback?code=", code.Headers.Location.ToString());

            // Without an id_token_hint, endsession goes to the LogoutUrl and asks for a prompt.
            var endSession = await client.GetAsync("/connect/endsession");
            Assert.StartsWith("http://localhost/api/Authenticate/Logout", endSession.Headers.Location.ToString());
            var logout = await client.GetFromJsonAsync<JsonElement>(endSession.Headers.Location);
            Assert.True(logout.GetProperty("showSignoutPrompt").GetBoolean());

            // The callback now redirects to the outside LoginUrl, which shows that the GET on the
            // Logout endpoint ended the sign-in.
            var login = await client.GetAsync(OperatorReturnUrl);
            Assert.StartsWith("http://localhost:4200/login?ReturnUrl=", login.Headers.Location.ToString());
        }

        [Fact]
        public async Task ChangePassword_ReplacesPasswordOnlyWithTheOldOne()
        {
            var client = Client();
            Assert.Equal("CHANGE_PASSWORD_SUCCESSFUL/", await Post(client, "/ChangePassword", new { Username = "changer", OldPassword = "changer-pw", NewPassword = "changed-pw", ReturnUrl = CheckReturnUrl }));
            // The old password no longer works after the change.
            Assert.Equal("FAIL/WrongUsernameOrPassword", await Post(client, "", new { Username = "changer", Password = "changer-pw", ReturnUrl = CheckReturnUrl }));
            Assert.Equal("CHANGE_PASSWORD_FAILED/CPOldPasswordFalse", await Post(client, "/ChangePassword", new { Username = "changer", OldPassword = "changer-pw", NewPassword = "other-pw", ReturnUrl = CheckReturnUrl }));
            // Through the OperatorClient callback, the change is refused with
            // INTERNAL_SERVER_ERROR even with the right old password.
            Assert.Equal("CHANGE_PASSWORD_FAILED/INTERNAL_SERVER_ERROR", await Post(client, "/ChangePassword", new { Username = "operator", OldPassword = "operator-pw", NewPassword = "other-pw", ReturnUrl = OperatorReturnUrl }));
            // Changing back leaves the account as it was, so the test can run again against the
            // same running service.
            Assert.Equal("CHANGE_PASSWORD_SUCCESSFUL/", await Post(client, "/ChangePassword", new { Username = "changer", OldPassword = "changed-pw", NewPassword = "changer-pw", ReturnUrl = CheckReturnUrl }));
        }

        [Fact]
        public async Task PasswordToken_CarriesTheSecuritySystemSession_OrTheRejection()
        {
            var client = Client();
            var (status, token) = await Token(client, ("grant_type", "password"), ("client_id", "OperatorClient"), ("username", "operator"), ("password", "operator-pw"), ("scope", "api"));
            Assert.Equal(HttpStatusCode.OK, status);
            // An operator logon carries the session the security system made, while the WebClient
            // check below carries a bare Guid.
            Assert.Matches("^uuid:[0-9a-f-]{36};id=[0-9]+$", SessionId(token));

            (status, token) = await Token(client, ("grant_type", "password"), ("client_id", "WebClient"), ("username", "checker"), ("password", "checker-pw"), ("scope", "api"));
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.True(Guid.TryParse(SessionId(token), out _));

            (status, token) = await Token(client, ("grant_type", "password"), ("client_id", "OperatorClient"), ("username", "operator"), ("password", "wrong"), ("scope", "api"));
            // CustomExceptionHelper gives code 0 for a LogonException, which leaves the status to
            // IdentityServer's invalid_grant answer, 400; error is the exception's Error and
            // error_code is its LogonResult name.
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("LOGIN_NOT_SUCCESS", token.GetProperty("error").GetString());
            Assert.Equal("WrongUsernameOrPassword", token.GetProperty("error_code").GetString());
        }

        [Fact]
        public async Task Refresh_MovesTheSessionExpiry_UntilTheSessionIsGone()
        {
            // The session's expiry moves to now + the access token lifetime on every update.
            using var factory = WithSettings(("Clients:0:AccessTokenLifetime", "4"));
            // Clients:0 is the first entry of the Clients array in configuration; offline_access
            // is asked for so that a refresh token comes back.
            var client = factory.CreateClient();
            var (status, token) = await Token(client, ("grant_type", "password"), ("client_id", "OperatorClient"), ("username", "operator"), ("password", "operator-pw"), ("scope", "api offline_access"));
            Assert.Equal(HttpStatusCode.OK, status);

            // Trace with a 4 s lifetime: at 2.5 s the update moves the expiry forward by 4 s, and
            // so does the one 2.5 s later; the 5 s wait outlives it, but without an update the
            // refresh still succeeds; the next update then finds no session.
            foreach (var (wait, updateSession, expected) in new[] { (2500, "true", "ok"), (2500, "true", "ok"), (5000, "false", "ok"), (0, "true", "UNKNOWN_SESSION") })
            {
                await Task.Delay(wait);
                (status, token) = await Token(client, ("grant_type", "refresh_token"), ("client_id", "OperatorClient"), ("refresh_token", token.GetProperty("refresh_token").GetString()), ("UpdateSession", updateSession));
                Assert.Equal(expected, token.TryGetProperty("error", out var error) ? error.GetString() : "ok");
            }
        }

        [Fact]
        public async Task ServiceDown_AnswersWcfUnavailable()
        {
            // A port that the test expects to have no listener, so the WCF call fails with
            // EndpointNotFoundException, which CustomExceptionHelper turns into 503 and
            // WCF_UNAVAILABLE.
            using var factory = WithSettings(("WCFConnection:Address", "net.tcp://localhost:1/ClientProxy"));
            var client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            Assert.Equal("FAIL/WCF_UNAVAILABLE", await Post(client, "", new { Username = "operator", Password = "operator-pw", ReturnUrl = OperatorReturnUrl }));

            var (status, token) = await Token(client, ("grant_type", "password"), ("client_id", "OperatorClient"), ("username", "operator"), ("password", "operator-pw"), ("scope", "api"));
            Assert.Equal(HttpStatusCode.ServiceUnavailable, status);
            Assert.Equal("WCF_UNAVAILABLE", token.GetProperty("error").GetString());
        }

        // Connections to the client proxy service still open (ESTABLISHED) on this machine's side.
        private int OpenProxyConnections()
        {
            // /proc/net/tcp lists ports as four upper-case hex digits, for example 8001 as :1F41;
            // fields[2] is the remote address and state 01 is ESTABLISHED, so this counts only
            // connections out to the proxy port.
            string port = ":" + new Uri(_factory.Services.GetRequiredService<IConfiguration>()["WCFConnection:Address"]).Port.ToString("X4");
            return new[] { "/proc/net/tcp", "/proc/net/tcp6" }.SelectMany(File.ReadLines).Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Count(fields => fields[2].EndsWith(port) && fields[3] == "01");
        }

        /// <summary>
        /// Redirects are not followed so that tests can check each Location header.
        /// </summary>
        private HttpClient Client() => _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

        /// <summary>
        /// Derives a separate host whose in-memory values are added after the host's own sources
        /// and so override them; the tests dispose it with using.
        /// </summary>
        private WebApplicationFactory<Startup> WithSettings(params (string Key, string Value)[] settings) =>
            _factory.WithWebHostBuilder(builder => builder.ConfigureAppConfiguration((context, config) =>
            {
                var values = new Dictionary<string, string>();
                foreach (var (key, value) in settings)
                {
                    values[key] = value;
                }

                config.AddInMemoryCollection(values);
            }));

        /// <summary>
        /// Gives "status/error_code", for example FAIL/WrongUsernameOrPassword.
        /// </summary>
        private static async Task<string> Post(HttpClient client, string path, object request)
        {
            var result = await (await client.PostAsJsonAsync("/api/Authenticate" + path, request)).Content.ReadFromJsonAsync<JsonElement>();
            return result.GetProperty("status").GetString() + "/" + result.GetProperty("error_code").GetString();
        }

        private static async Task<(HttpStatusCode, JsonElement)> Token(HttpClient client, params (string, string)[] form)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (var (key, value) in form)
            {
                fields.Add(new KeyValuePair<string, string>(key, value));
            }

            // The token endpoint answers errors as JSON too, so the body is read whatever the
            // status.
            var response = await client.PostAsync("/connect/token", new FormUrlEncodedContent(fields));
            return (response.StatusCode, await response.Content.ReadFromJsonAsync<JsonElement>());
        }

        private static string SessionId(JsonElement token)
        {
            // The JWT payload is base64url; its characters are mapped back to base64 and the text
            // is padded to a multiple of four, for example 22 characters get (4 - 2) % 4 = 2 '='
            // and 24 characters get none.
            string payload = token.GetProperty("access_token").GetString().Split('.')[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            return JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload))).RootElement.GetProperty("SessionId").GetString();
        }
    }
}
