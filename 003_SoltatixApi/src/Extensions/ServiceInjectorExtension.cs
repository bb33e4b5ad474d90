/*
 * Registers the SQLite database context, JWT bearer authentication, attribute-marked services and
 * settings classes into the dependency injection container. The database and auth methods read a
 * fixed file path or configuration key, while the two assembly scanners reflect over every type in
 * the assembly of a marker type. The dependency scanner maps marker attributes to scoped,
 * transient, singleton or hosted-service registrations, and the settings scanner binds each
 * IAppSettings class to its configuration section through the options system.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.IdentityModel.Tokens;
using Soltatix.Api.AppSettings;
using Soltatix.Api.Db;
using Soltatix.Utils;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Extensions;

public static class ServiceInjectorExtension
{
    public static void AddSoltatixDb(this IServiceCollection services, ConfigurationManager configuration)
    {
        var connectionString = $"Data source={SoltatixDirectories.ServerDbFilePath}";
        // Both a pooled context for injection and a pooled factory for creating contexts on demand
        // are registered against the same SQLite file; the configuration argument is not read.
        services.AddDbContextPool<SoltatixDb>(
            builder => builder.UseSqlite(connectionString));

        services.AddPooledDbContextFactory<SoltatixDb>(
            builder => builder.UseSqlite(connectionString));
    }

    public static void AddSoltatixAuth(this IServiceCollection services, ConfigurationManager configuration)
    {
        // The signing key is the UTF-8 bytes of TokenSettings:Key, and startup fails with
        // NullReferenceException if that key is missing.
        var keyBytes = Encoding.UTF8.GetBytes(configuration["TokenSettings:Key"] ?? throw new NullReferenceException("JWT key should be defined"));
        services.AddAuthentication("Bearer")
            .AddJwtBearer(options =>
            {
                // Tokens are accepted from any issuer and for any audience, but must be unexpired
                // and signed with the symmetric key above.
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    ValidateLifetime = true,
                    ValidateIssuerSigningKey = true,
                    IssuerSigningKey = new SymmetricSecurityKey(keyBytes)
                };
            });
    }

    /// <summary>
    /// Attributes are matched by exact type or exact generic definition, so attribute subclasses
    /// are ignored. A plain attribute registers the class itself and falls through to later checks,
    /// while a generic attribute with a type argument registers the class under that abstraction
    /// and skips the remaining checks.
    /// </summary>
    public static void AddAllDependenciesFromAssemblyContaining<T>(this IServiceCollection services)
    {
        var scopedType = typeof(ScopedAttribute);
        var scopedTypeWithAbstraction = typeof(ScopedAttribute<>);
        var singletonType = typeof(SingletonAttribute);
        var singletonWithAbstractionType = typeof(SingletonAttribute<>);
        var transientType = typeof(TransientAttribute);
        var transientTypeWithAbstraction = typeof(TransientAttribute<>);
        var backgroundType = typeof(BackgroundServiceAttribute);
        foreach (var myType in typeof(T).Assembly.GetTypes())
        {
            // lekerdezzuk, hogy van e a [Scoped] attributum rajta, ami annyit jelent, hogy maga az osztaly implementalja (marad a default viselkedes)
            // vagy a [Scoped(typeof(IMyInterface))]
            if (!myType.IsAbstract && myType.IsClass)
            {
                // SingleOrDefault throws InvalidOperationException if the same attribute appears
                // more than once on a class.
                var scopedAttribute = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType == scopedType);
                
                if (scopedAttribute is not null)
                {
                    // No continue here, so the same class can also be registered under an
                    // abstraction or another lifetime below.
                    services.AddScoped(myType);
                }
                
                var scopedAttributeWithAbstraction = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType.IsGenericType &&
                                          x.AttributeType.GetGenericTypeDefinition() == scopedTypeWithAbstraction);
                if (scopedAttributeWithAbstraction is not null)
                {
                    var abstractionType = scopedAttributeWithAbstraction.AttributeType.GenericTypeArguments
                        .SingleOrDefault();
                    if (abstractionType != null)
                    {
                        services.AddScoped(abstractionType, myType);
                        // Order matters: a class marked with both [Scoped<IFoo>] and
                        // [BackgroundService] gets only the scoped IFoo registration, since the
                        // background check is never reached.
                        continue;
                    }
                }

                var transientAttribute = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType == transientType);
                if (transientAttribute is not null)
                {
                    services.AddTransient(myType);
                }
                
                var transientAttributeWithAbstraction = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType.IsGenericType &&
                                          x.AttributeType.GetGenericTypeDefinition() == transientTypeWithAbstraction);
                if (transientAttributeWithAbstraction is not null)
                {
                    var abstractionType = transientAttributeWithAbstraction.AttributeType.GenericTypeArguments
                        .SingleOrDefault();
                    if (abstractionType != null)
                    {
                        services.AddTransient(abstractionType, myType);
                        continue;
                    }
                }

                var singletonAttribute = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType == singletonType );
                if (singletonAttribute is not null)
                {
                    services.AddSingleton(myType);
                }
                
                var singletonAttributeWithAbstraction = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType.IsGenericType &&
                                          x.AttributeType.GetGenericTypeDefinition() ==  singletonWithAbstractionType);
                if (singletonAttributeWithAbstraction is not null)
                {
                    var abstractionType = singletonAttributeWithAbstraction.AttributeType.GenericTypeArguments
                        .SingleOrDefault();
                    if (abstractionType != null)
                    {
                        services.AddSingleton(abstractionType, myType);
                        continue;
                    }
                }

                var backgroundServiceAttribute = myType.CustomAttributes
                    .SingleOrDefault(x => x.AttributeType == backgroundType);
                if (backgroundServiceAttribute is not null)
                {
                    // The class is added as an IHostedService implementation, which the generic
                    // host starts.
                    services.AddTransient(typeof(IHostedService), myType);
                }
            }
        }
    }

    /// <summary>
    /// Each settings class needs a public parameterless constructor, or Activator.CreateInstance
    /// throws; the instance serves only to read its SectionName.
    /// </summary>
    public static void AddAllAppSettingsFromAssemblyContaining<T>(this IServiceCollection services, [NotNull] IConfiguration configuration)
    {
        // Get all types from the calling assembly
        var types = typeof(T).Assembly.GetTypes()
            .Where(myType => myType.IsClass && !myType.IsAbstract && typeof(IAppSettings).IsAssignableFrom(myType));

        foreach (var type in types)
        {
            var instance = (IAppSettings)Activator.CreateInstance(type)!;
            if (instance is not null)
            {
                var configSection = configuration.GetSection(instance.SectionName);
                // This picks Configure<TOptions>(IServiceCollection, IConfiguration) as the only
                // two-parameter Configure overload, and Single throws if that count is ever not
                // one.
                var method = typeof(OptionsConfigurationServiceCollectionExtensions)
                    .GetMethods()
                    .Where(x => x.Name == "Configure")
                    .Single(m => m.GetParameters().Length == 2)
                    .MakeGenericMethod(type);
                // Invoking it binds the section to the settings type, so consumers can inject
                // IOptions of that type.
                method.Invoke(null, [services, configSection]);
            }
        }
    }
}
