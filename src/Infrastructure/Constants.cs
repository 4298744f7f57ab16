/*
 * Holds string constants inside abstract nested classes that act only as namespaces: one widget
 * zone name, which the plugin registers and maps to the header link component, and the locale
 * resource keys the plugin installs.
 */
namespace Nop.Plugin.TeldeRio.Theme.Infrastructure
{
    public abstract class Constants
    {
        public abstract class WidgetZones
        {
            /// <summary>
            /// Represents wishlist and compare widget zone in the page header
            /// </summary>
            public const string LedgerHeaderWishlistCompare = "ledger_header_wishlist_compare";
        }

        /// <summary>
        /// Each key equals a literal spelled out in the plugin's install and uninstall steps (the
        /// header quantity key also in the count endpoint), so a rename has to be made in every
        /// place.
        /// </summary>
        public abstract class Localization
        {
            public const string ReviewsWrite = "Plugin.TeldeRio.Theme.Reviews.Write";
            public const string ReviewsFieldsTitle = "Plugin.TeldeRio.Theme.Reviews.Fields.Title";
            public const string ReviewsFieldsTitlePlaceholder = "Plugin.TeldeRio.Theme.Reviews.Fields.Title.Placeholder";
            public const string ReviewsFieldsReviewText = "Plugin.TeldeRio.Theme.Reviews.Fields.ReviewText";
            public const string ReviewsFieldsReviewTextPlaceholder = "Plugin.TeldeRio.Theme.Reviews.Fields.ReviewText.Placeholder";
            public const string CompareProducts = "Plugin.TeldeRio.Theme.CompareProducts";
            public const string CompareProductsHeaderQuantity = "Plugin.TeldeRio.Theme.CompareProducts.HeaderQuantity";
            public const string CatalogNoProducts = "Plugin.TeldeRio.Theme.CatalogNoProducts";
        }
    }
}
