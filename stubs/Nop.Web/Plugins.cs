// Stand-in of the shop's plugin types: only the members that the plugin and the stand-in shop use.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nop.Services.Plugins
{
    /// <summary>
    /// The plugin's descriptor, read from its plugin.json
    /// </summary>
    public class PluginDescriptor
    {
        /// <summary>
        /// Gets or sets the plugin's system name
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// Gets or sets the file name of the plugin's assembly
        /// </summary>
        public string FileName { get; set; }
    }

    /// <summary>
    /// Base plugin
    /// </summary>
    public abstract class BasePlugin
    {
        /// <summary>
        /// Gets or sets the plugin's descriptor
        /// </summary>
        public PluginDescriptor PluginDescriptor { get; set; }

        /// <summary>
        /// Install plugin
        /// </summary>
        public virtual Task InstallAsync() => Task.CompletedTask;

        /// <summary>
        /// Uninstall plugin
        /// </summary>
        public virtual Task UninstallAsync() => Task.CompletedTask;
    }
}

namespace Nop.Services.Cms
{
    /// <summary>
    /// A plugin that renders widgets in widget zones
    /// </summary>
    public interface IWidgetPlugin
    {
        /// <summary>
        /// Gets a value that indicates whether to hide this plugin in the widget list
        /// </summary>
        bool HideInWidgetList { get; }

        /// <summary>
        /// Gets widget zones where this widget should be rendered
        /// </summary>
        Task<IList<string>> GetWidgetZonesAsync();

        /// <summary>
        /// Gets the type of the view component that renders the widget in a zone
        /// </summary>
        Type GetWidgetViewComponent(string widgetZone);
    }
}

namespace Nop.Web.Framework.Components
{
    /// <summary>
    /// Base view component of the shop
    /// </summary>
    public abstract class NopViewComponent : Microsoft.AspNetCore.Mvc.ViewComponent
    {
    }
}

namespace Nop.Web.Controllers
{
    /// <summary>
    /// Base controller of the shop's public pages
    /// </summary>
    public abstract class BasePublicController : Microsoft.AspNetCore.Mvc.Controller
    {
    }
}
