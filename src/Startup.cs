/*
 * Wires the token server together. ConfigureServices binds the WCFConnection settings section and
 * registers the WCF client, the two user validations and the two token customizers, each pair
 * behind its factory, plus a return-URL parser. It then sets up IdentityServer4 with identity
 * resources, API resources and clients read from configuration, a custom resource-owner password
 * validator and a custom token request validator. Configure lays out the middleware that every
 * request passes through, in order.
 */
using IdentityServer4.Services;
using IdServer.Services;
using IdServer.User;
using IdServer.User.Validation;
using IdServer.Validation;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace IdServer
{
    /// <summary>
    /// Configures the services and the request pipeline of the token server.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// Initializes new instance of <see cref="Startup"/>.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public IConfiguration Configuration { get; }

        /// <summary>
        /// Registers the services.
        /// </summary>
        /// <param name="services">The service collection.</param>
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllers();
            services.AddHttpContextAccessor();

            // The tests replace WCFConnection:Address through in-memory settings to reach a port
            // with no listener, so whatever reads it must take it from this bound section.
            services.Configure<WCFConnection>(Configuration.GetSection("WCFConnection"));
            services.AddTransient<IWcfClient, WcfClient>();

            services.AddTransient<OperatorLoginValidation>();
            services.AddTransient<OperatorCheckValidation>();
            services.AddTransient<IUserValidationTypeFactory, UserValidationTypeFactory>();

            services.AddTransient<OperatorClientTokenCustomize>();
            services.AddTransient<InternalClientTokenCustomize>();
            services.AddTransient<ITokenValidatorFactory, TokenValidatorFactory>();

            // Qualified with Validation so the name does not clash with IdentityServer's own
            // ReturnUrlParser, imported through IdentityServer4.Services.
            services.AddTransient<IReturnUrlParser, Validation.ReturnUrlParser>();

            services.AddIdentityServer(options =>
                {
                    // The login page is outside this server, at the configured LoginUrl; logout
                    // and error pages are this server's api/Authenticate endpoints, which the
                    // tests follow and read as JSON.
                    options.UserInteraction.LoginUrl = Configuration["LoginUrl"];
                    options.UserInteraction.LogoutUrl = "/api/Authenticate/Logout";
                    options.UserInteraction.ErrorUrl = "/api/Authenticate/Error";
                })
                .AddDeveloperSigningCredential()
                .AddInMemoryIdentityResources(Configuration.GetSection("IdentityResources"))
                .AddInMemoryApiResources(Configuration.GetSection("ApiResources"))
                .AddInMemoryClients(Configuration.GetSection("Clients"))
                .AddResourceOwnerValidator<CustomResourceOwnerPasswordValidator>()
                .AddCustomTokenRequestValidator<CustomClientRequestValidator>();
        }

        /// <summary>
        /// Configures the request pipeline.
        /// </summary>
        /// <param name="app">The application builder.</param>
        public void Configure(IApplicationBuilder app)
        {
            // UseRouting must come first so that authorization can see the chosen endpoint, and
            // UseIdentityServer, which also runs authentication, must come before
            // UseAuthorization; endpoints come last.
            app.UseRouting();
            app.UseIdentityServer();
            app.UseAuthorization();
            app.UseEndpoints(endpoints => endpoints.MapControllers());
        }
    }
}
