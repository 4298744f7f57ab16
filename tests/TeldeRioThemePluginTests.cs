using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Nop.Core.Domain.Cms;
using Nop.Plugin.TeldeRio.Theme.Components;
using Nop.Plugin.TeldeRio.Theme.Infrastructure;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Nop.Services.Plugins;
using Xunit;

namespace Nop.Plugin.TeldeRio.Theme.Tests
{
    public class TeldeRioThemePluginTests
    {
        private static readonly string[] _resourceKeys = typeof(Constants.Localization).GetFields()
            .Select(field => (string)field.GetValue(null)).ToArray();

        private readonly LocalizationService _localizationService = new LocalizationService();
        /// <summary>
        /// Only counts SaveSettingAsync calls and stores nothing, so the tests can tell whether the
        /// plugin persisted settings.
        /// </summary>
        private readonly CountingSettingService _settingService = new CountingSettingService();
        private readonly WidgetSettings _widgetSettings = new WidgetSettings();
        private readonly TeldeRioThemePlugin _plugin;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with no resources, no
        /// active widgets and zero saves.
        /// </summary>
        public TeldeRioThemePluginTests()
        {
            _plugin = new TeldeRioThemePlugin(_localizationService, _settingService, _widgetSettings)
            {
                PluginDescriptor = new PluginDescriptor { SystemName = "TeldeRio.Theme" }
            };
        }

        [Fact]
        public async Task InstallAddsResourcesAndActivatesWidgetOnce()
        {
            await _plugin.InstallAsync();
            // A second install must find the widget already active: the name appears once and only
            // one save is counted.
            await _plugin.InstallAsync();

            Assert.Equal("({0})", await _localizationService.GetResourceAsync(Constants.Localization.CompareProductsHeaderQuantity));
            Assert.Equal(8, _resourceKeys.Length);
            foreach (var key in _resourceKeys)
                Assert.NotEqual(key, await _localizationService.GetResourceAsync(key));
            Assert.Equal(new[] { "TeldeRio.Theme" }, _widgetSettings.ActiveWidgetSystemNames);
            Assert.Equal(1, _settingService.Saves);
        }

        [Fact]
        public async Task UninstallDeletesResourcesAndDeactivatesWidget()
        {
            await _plugin.InstallAsync();
            await _plugin.UninstallAsync();

            foreach (var key in _resourceKeys)
                Assert.Equal(key, await _localizationService.GetResourceAsync(key));
            Assert.Empty(_widgetSettings.ActiveWidgetSystemNames);
            // One save comes from install activating the widget and one from uninstall removing
            // it.
            Assert.Equal(2, _settingService.Saves);
        }

        [Fact]
        public async Task UninstallOfInactiveWidgetSavesNoSettings()
        {
            // The widget was never activated, so there is nothing to remove and no save may
            // happen.
            await _plugin.UninstallAsync();

            Assert.Equal(0, _settingService.Saves);
        }

        [Fact]
        public async Task FillsOnlyTheHeaderCompareZone()
        {
            Assert.Equal(new[] { "ledger_header_wishlist_compare" }, await _plugin.GetWidgetZonesAsync());
            Assert.Equal(typeof(TeldeRioThemeCompareProductsHeaderLinkViewComponent),
                _plugin.GetWidgetViewComponent("ledger_header_wishlist_compare"));
            // Zone matching is case-sensitive, so the upper-case name gets null, while a null zone
            // throws instead.
            Assert.Null(_plugin.GetWidgetViewComponent("LEDGER_HEADER_WISHLIST_COMPARE"));
            Assert.Throws<ArgumentNullException>(() => _plugin.GetWidgetViewComponent(null));
        }

        private class CountingSettingService : ISettingService
        {
            public int Saves { get; private set; }

            public Task SaveSettingAsync<T>(T settings)
            {
                Saves++;
                return Task.CompletedTask;
            }
        }
    }

    /// <summary>
    /// Requests through the stand-in shop, which loads the plugin from its Plugins folder and installs it.
    /// </summary>
    public class ShopTests : IClassFixture<WebApplicationFactory<Program>>
    {
        /// <summary>
        /// Through IClassFixture, one shop is started and shared by all tests in this class.
        /// </summary>
        private readonly WebApplicationFactory<Program> _shop;

        public ShopTests(WebApplicationFactory<Program> shop)
        {
            _shop = shop;
        }

        [Fact]
        public async Task HeaderZoneRendersCompareLinkWithCount()
        {
            // The cookie holds two ids, so the link shows a count of 2.
            var html = await GetAsync(_shop, "/widget?widgetZone=ledger_header_wishlist_compare", "5,7");

            Assert.Contains(">Compare products (2)</a>", html);
            // With comparison off, the widget writes nothing at all, not even an empty link.
            Assert.Equal(string.Empty, await GetAsync(ComparisonOff(), "/widget?widgetZone=ledger_header_wishlist_compare", "5,7"));
        }

        [Fact]
        public async Task CountEndpointAnswersCountAndLabel()
        {
            // Three ids give a count of 3 and the label "(3)" from the "({0})" resource; with
            // comparison off the count is 0 and the label is empty rather than "(0)".
            Assert.Equal("{\"count\":3,\"qtyText\":\"(3)\"}", await GetAsync(_shop, "/telderiotheme/compare-products-count", "1,2,3"));
            Assert.Equal("{\"count\":0,\"qtyText\":\"\"}", await GetAsync(ComparisonOff(), "/telderiotheme/compare-products-count", "1,2,3"));
        }

        private WebApplicationFactory<Program> ComparisonOff()
        {
            // Builds a separate shop whose CatalogSettings section has CompareProductsEnabled set
            // to false; the shared shop is left unchanged.
            return _shop.WithWebHostBuilder(builder => builder.UseSetting("CatalogSettings:CompareProductsEnabled", "false"));
        }

        private static async Task<string> GetAsync(WebApplicationFactory<Program> shop, string url, string comparedProductIds)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            // The ids travel as one comma-separated cookie value, set on each request rather than
            // kept by the client.
            request.Headers.Add("Cookie", "CompareProducts=" + comparedProductIds);
            var response = await shop.CreateClient().SendAsync(request);
            // A failing status throws here, so an empty-string assertion also proves the request
            // succeeded.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }
}
