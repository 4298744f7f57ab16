/*
 * Renders the header link for product comparison. When comparison is enabled in catalog settings,
 * it loads the current compared products and passes only their count to a fixed plugin view.
 * Otherwise it renders empty content.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Nop.Core.Domain.Catalog;
using Nop.Services.Catalog;
using Nop.Web.Framework.Components;

namespace Nop.Plugin.TeldeRio.Theme.Components
{
    public class TeldeRioThemeCompareProductsHeaderLinkViewComponent : NopViewComponent
    {
        private readonly CatalogSettings _catalogSettings;
        private readonly ICompareProductsService _compareProductsService;

        public TeldeRioThemeCompareProductsHeaderLinkViewComponent(CatalogSettings catalogSettings,
            ICompareProductsService compareProductsService)
        {
            _catalogSettings = catalogSettings;
            _compareProductsService = compareProductsService;
        }

        public async Task<IViewComponentResult> InvokeAsync(string widgetZone, object additionalData)
        {
            // With comparison turned off nothing is output, so the header shows no link rather
            // than a zero count.
            if (!_catalogSettings.CompareProductsEnabled)
                return Content(string.Empty);

            var comparedProducts = await _compareProductsService.GetComparedProductsAsync();
            // The view's model is an int; for three compared products it receives 3.
            return View("~/Plugins/TeldeRio.Theme/Views/CompareProductsHeaderLink.cshtml", comparedProducts.Count);
        }
    }
}
