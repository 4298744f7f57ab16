/*
 * Widget plugin that declares a single header widget zone and maps it to the compare-products link
 * component. On install it writes its English locale resources and adds its own system name to the
 * active widget list, saving widget settings only when that list changes. Uninstall undoes both in
 * reverse order: it deactivates first, then deletes the same eight resource keys. Both lifecycle
 * methods call the base implementation last, after their own work has completed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nop.Core.Domain.Cms;
using Nop.Plugin.TeldeRio.Theme.Components;
using Nop.Services.Cms;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Nop.Services.Plugins;
using Nop.Plugin.TeldeRio.Theme.Infrastructure;

namespace Nop.Plugin.TeldeRio.Theme
{
    /// <summary>
    /// Theme widget plugin.
    /// Its purpose is to provide widgets to different widget zones.
    /// </summary>
    public class TeldeRioThemePlugin : BasePlugin, IWidgetPlugin
    {
        #region Fields

        private readonly ILocalizationService _localizationService;
        private readonly ISettingService _settingService;
        /// <summary>
        /// Shared widget settings whose ActiveWidgetSystemNames list is edited in place at install
        /// and uninstall, then saved through the setting service.
        /// </summary>
        private readonly WidgetSettings _widgetSettings;

        #endregion

        #region Ctor

        public TeldeRioThemePlugin(ILocalizationService localizationService,
            ISettingService settingService,
            WidgetSettings widgetSettings)
        {
            _localizationService = localizationService;
            _settingService = settingService;
            _widgetSettings = widgetSettings;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value that indicates whether to hide this plugin in the widget list
        /// </summary>
        public bool HideInWidgetList => false;

        #endregion

        #region Methods

        /// <summary>
        /// Gets widget zones where this widget should be rendered
        /// </summary>
        /// <returns>Widget zones</returns>
        public Task<IList<string>> GetWidgetZonesAsync()
        {
            // A fresh list is built on each call, holding one zone: the same constant that
            // GetWidgetViewComponent checks.
            return Task.FromResult<IList<string>>(new List<string>
            {
                Constants.WidgetZones.LedgerHeaderWishlistCompare,
            });
        }

        /// <summary>
        /// Gets a name of a view component for displaying widget
        /// </summary>
        /// <param name="widgetZone">Name of the widget zone</param>
        /// <returns>View component name</returns>
        public Type GetWidgetViewComponent(string widgetZone)
        {
            // A null zone throws here rather than falling through to the comparison below.
            ArgumentNullException.ThrowIfNull(widgetZone);

            // String.Equals is ordinal and case-sensitive, so a zone name differing only in letter
            // case gets no component.
            if (widgetZone.Equals(Constants.WidgetZones.LedgerHeaderWishlistCompare))
            {
                return typeof(TeldeRioThemeCompareProductsHeaderLinkViewComponent);
            }

            // Any other zone yields null, meaning this plugin supplies no component for it.
            return null;
        }

        /// <summary>
        /// Install plugin
        /// </summary>
        public override async Task InstallAsync()
        {
            //locales
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Write", "Leave a review");
            // Resources are written with add-or-update calls, so running install again overwrites
            // the texts instead of failing on existing keys.
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.Title", "Summary");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.Title.Placeholder", "Briefly summarize your experience");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.ReviewText", "Share your experience");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.ReviewText.Placeholder", "Tell other customers what you liked or didn't like");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.CompareProducts", "Compare products");
            // A format string: the count endpoint fills {0} with the compared-products count,
            // giving for example "(2)" for two products.
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.CompareProducts.HeaderQuantity", "({0})");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugin.TeldeRio.Theme.CatalogNoProducts", "There are no products available in this section yet. Explore other collections.");

            //activate widget
            if (!_widgetSettings.ActiveWidgetSystemNames.Contains(PluginDescriptor.SystemName))
            {
                // Guarded by the Contains check so the system name is never added twice here, and
                // settings are saved only when the list actually changed.
                _widgetSettings.ActiveWidgetSystemNames.Add(PluginDescriptor.SystemName);
                await _settingService.SaveSettingAsync(_widgetSettings);
            }

            await base.InstallAsync();
        }

        /// <summary>
        /// Uninstall plugin
        /// </summary>
        public override async Task UninstallAsync()
        {
            //deactivate widget
            if (_widgetSettings.ActiveWidgetSystemNames.Contains(PluginDescriptor.SystemName))
            {
                // Deactivation happens before the resources are deleted, and the settings are
                // saved only when the name was present.
                _widgetSettings.ActiveWidgetSystemNames.Remove(PluginDescriptor.SystemName);
                await _settingService.SaveSettingAsync(_widgetSettings);
            }

            //locales
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Write");
            // Each key here mirrors one written in InstallAsync and one constant in
            // Constants.Localization; a key added in one place but not the others would be left
            // behind after uninstall.
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.Title");
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.Title.Placeholder");
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.ReviewText");
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.Reviews.Fields.ReviewText.Placeholder");
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.CompareProducts");
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.CompareProducts.HeaderQuantity");
            await _localizationService.DeleteLocaleResourceAsync("Plugin.TeldeRio.Theme.CatalogNoProducts");

            await base.UninstallAsync();
        }

        #endregion
    }
}
