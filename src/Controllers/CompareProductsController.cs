/*
 * Exposes the compared-products count as JSON at a GET endpoint, returning the raw count plus a
 * localized display text; when comparison is disabled it returns zero and empty text without
 * reading the comparison list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Nop.Core.Domain.Catalog;
using Nop.Services.Catalog;
using Nop.Services.Localization;
using Nop.Web.Controllers;

namespace Nop.Plugin.TeldeRio.Theme.Controllers
{
    /// <summary>
    /// Count has no template of its own, so this class route is its full URL.
    /// </summary>
    [Route("telderiotheme/compare-products-count")]
    public class CompareProductsController : BasePublicController
    {
        private readonly CatalogSettings _catalogSettings;
        private readonly ICompareProductsService _compareProductsService;
        private readonly ILocalizationService _localizationService;

        public CompareProductsController(CatalogSettings catalogSettings,
            ICompareProductsService compareProductsService,
            ILocalizationService localizationService)
        {
            _catalogSettings = catalogSettings;
            _compareProductsService = compareProductsService;
            _localizationService = localizationService;
        }

        [HttpGet]
        public async Task<IActionResult> Count()
        {
            // Both branches return the same JSON shape, so callers can always read count and
            // qtyText.
            if (!_catalogSettings.CompareProductsEnabled)
                return Json(new { count = 0, qtyText = string.Empty });

            var comparedProducts = await _compareProductsService.GetComparedProductsAsync();
            // With the installed format "({0})" and 4 compared products, qtyText becomes "(4)".
            var qtyText = string.Format(await _localizationService.GetResourceAsync("Plugin.TeldeRio.Theme.CompareProducts.HeaderQuantity"), comparedProducts.Count);
            return Json(new { count = comparedProducts.Count, qtyText });
        }
    }
}
