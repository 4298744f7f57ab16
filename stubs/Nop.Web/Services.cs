// Stand-in of the shop's services: the interfaces that the plugin calls, each with a small in-memory
// implementation.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Nop.Core.Domain.Catalog;

namespace Nop.Services.Catalog
{
    /// <summary>
    /// Compare products service
    /// </summary>
    public interface ICompareProductsService
    {
        /// <summary>
        /// Gets the visitor's compared products
        /// </summary>
        Task<IList<Product>> GetComparedProductsAsync();
    }

    /// <summary>
    /// Reads the compared products from the request's CompareProducts cookie of comma-separated product ids
    /// </summary>
    public class CompareProductsService : ICompareProductsService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public CompareProductsService(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <inheritdoc />
        public Task<IList<Product>> GetComparedProductsAsync()
        {
            // The framework's cookie parser refuses a value with commas, so the header is read as it came.
            var cookie = _httpContextAccessor.HttpContext?.Request.Headers.Cookie
                .SelectMany(header => header.Split(';'))
                .Select(pair => pair.Trim().Split('=', 2))
                .FirstOrDefault(pair => pair[0] == "CompareProducts")?.ElementAtOrDefault(1) ?? string.Empty;
            IList<Product> products = cookie.Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(id => int.TryParse(id, out var productId) ? new Product { Id = productId } : null)
                .Where(product => product != null)
                .ToList();
            return Task.FromResult(products);
        }
    }
}

namespace Nop.Services.Localization
{
    /// <summary>
    /// Localization service
    /// </summary>
    public interface ILocalizationService
    {
        /// <summary>
        /// Adds a text resource, or updates it when the name is there
        /// </summary>
        Task AddOrUpdateLocaleResourceAsync(string resourceName, string resourceValue);

        /// <summary>
        /// Deletes a text resource
        /// </summary>
        Task DeleteLocaleResourceAsync(string resourceName);

        /// <summary>
        /// Gets a text resource; a name that is not there reads back as itself
        /// </summary>
        Task<string> GetResourceAsync(string resourceKey);
    }

    /// <summary>
    /// Keeps the text resources in memory
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly ConcurrentDictionary<string, string> _resources = new ConcurrentDictionary<string, string>();

        /// <inheritdoc />
        public Task AddOrUpdateLocaleResourceAsync(string resourceName, string resourceValue)
        {
            _resources[resourceName] = resourceValue;
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task DeleteLocaleResourceAsync(string resourceName)
        {
            _resources.TryRemove(resourceName, out _);
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task<string> GetResourceAsync(string resourceKey)
        {
            return Task.FromResult(_resources.TryGetValue(resourceKey, out var value) ? value : resourceKey);
        }
    }
}

namespace Nop.Services.Configuration
{
    /// <summary>
    /// Setting service
    /// </summary>
    public interface ISettingService
    {
        /// <summary>
        /// Saves the settings
        /// </summary>
        Task SaveSettingAsync<T>(T settings);
    }

    /// <summary>
    /// Keeps the saved settings in memory, as JSON by settings type
    /// </summary>
    public class SettingService : ISettingService
    {
        private readonly ConcurrentDictionary<Type, string> _settings = new ConcurrentDictionary<Type, string>();

        /// <inheritdoc />
        public Task SaveSettingAsync<T>(T settings)
        {
            _settings[typeof(T)] = JsonSerializer.Serialize(settings);
            return Task.CompletedTask;
        }
    }
}
