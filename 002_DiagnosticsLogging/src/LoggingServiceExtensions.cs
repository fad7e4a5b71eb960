/*
 * Registers one category registration per given type as a singleton; category loggers later
 * receive these as their list of routes.
 */
using System;
using App.Strings;
using Microsoft.Extensions.DependencyInjection;

namespace Diagnostics.Logging
{
    public static class LoggingServiceExtensions
    {
        public static IServiceCollection AddServiceRegistrations(
            this IServiceCollection services,
            string category,
            params Type[] types)
        {
            // A blank category is rejected. An empty types array adds nothing and returns the
            // collection unchanged.
            ArgumentException.ThrowIfNullOrWhiteSpace(category, StringResources.CategoryParameter());
            ArgumentNullException.ThrowIfNull(types, StringResources.TypesParameter());

            foreach (var type in types)
            {
                // Calling this again for a type adds another registration instead of replacing the
                // old one, and category loggers use the last one.
                services.AddSingleton(new ICategoryRegistration(type, category));
            }

            return services;
        }
    }
}
